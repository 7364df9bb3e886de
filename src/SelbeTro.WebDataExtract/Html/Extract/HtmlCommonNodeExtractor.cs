/*
 * Declares an internal class in this namespace that has no members.
 */
using System.Windows.Forms;

using SelbeTro.Common;

namespace SelbeTro.WebDataExtract.Html.Extract
{
    class HtmlCommonNodeExtractor
    {
    }
}
