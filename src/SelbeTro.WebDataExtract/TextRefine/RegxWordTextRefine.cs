using System.Text.RegularExpressions;

namespace SelbeTro.WebDataExtract.TextRefine
{
    /// <summary>
    /// Cuts out the first match of the regular expression given as the parameter; an empty text
    /// when nothing matches.
    /// </summary>
    class RegxWordTextRefine : ITextRefine
    {
        private readonly string _regx;

        public RegxWordTextRefine(string parastr)
        {
            if (string.IsNullOrEmpty(parastr))
                throw new TextRefineFailedException(this, "The regular expression is empty.");
            _regx = parastr;
        }

        public string Name => "剪切单词";

        public string Refine(string raw)
        {
            return Regex.Match(raw ?? string.Empty, _regx).Value;
        }
    }
}
