using System.Text.RegularExpressions;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary>
    /// Cuts out the first date, with its time when one follows: "2024-03-05", "2024/3/5 14:30",
    /// "2024年3月5日"; an empty text when there is none.
    /// </summary>
    class DateTimeTextRefine : ITextRefine
    {
        public const string REGX_DATETIME = @"\d{4}\s*[-/.年]\s*\d{1,2}\s*[-/.月]\s*\d{1,2}(\s*日)?(\s+\d{1,2}:\d{2}(:\d{2})?)?";

        public string Name => "剪切日期时间";

        public string Refine(string raw)
        {
            return Regex.Match(raw ?? string.Empty, REGX_DATETIME).Value;
        }
    }
}
