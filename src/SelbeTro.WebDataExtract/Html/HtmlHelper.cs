/*
 * Compares HTML tag names without regard to case, under the current culture's casing rules.
 */
using System;

namespace SelbeTro.WebDataExtract.Html
{
    class HtmlHelper
    {
        public static bool TagEquals(string n1, string n2)
        {
            return String.Equals(n1, n2, StringComparison.CurrentCultureIgnoreCase);
        }
    }
}
