using System.Text.RegularExpressions;

namespace SelbeTro.Common.Extension
{
    /// <summary>
    /// Extension methods on strings and string arrays.
    /// </summary>
    public static class StringExtension
    {
        /// <summary>
        /// Joins the items with the separator.
        /// </summary>
        public static string Contactnate(this string[] items, string separator)
        {
            return string.Join(separator, items);
        }

        /// <summary>
        /// True for an optionally signed whole number such as "-12" or "7".
        /// </summary>
        public static bool IsInteger(this string text)
        {
            return text != null && Regex.IsMatch(text, @"^[+-]?\d+$");
        }

        /// <summary>
        /// True for a whole number that is not negative, such as the 0-based index "0".
        /// </summary>
        public static bool IsPositiveInteger(this string text)
        {
            return text != null && Regex.IsMatch(text, @"^\+?\d+$");
        }
    }
}
