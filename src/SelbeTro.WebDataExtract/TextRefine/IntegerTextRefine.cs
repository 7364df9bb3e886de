/*
 * Cuts the first signed integer, including any comma-separated groups, out of text.
 */
using System.Text.RegularExpressions;

namespace SelbeTro.WebDataExtract.TextRefine
{
    class IntegerTextRefine : ITextRefine
    {
        public const string REGX_INT = @"[+-]?\d+[,\d]*";

        public string Name => "剪切数值";

        public string Refine(string raw)
        {
            // "Price: 1,234" gives "1,234"; with no match the result is an empty string.
            var m = Regex.Match(raw, REGX_INT);
            return m.Value;
        }
    }
}
