/*
 * Extracts the first signed, possibly comma-grouped decimal number from text, or an empty string
 * when there is none.
 */
using System.Text.RegularExpressions;

namespace SelbeTro.WebDataExtract.TextRefine
{
	internal class DecimalTextRefine: ITextRefine
	{
		public const string REGX_DECIMAL="[-+]?\\d[\\d,]*(\\.\\d*)?";
		
		public string Name { get { return "decimal";}}
		public string Refine(string raw)
		{
			return Regex.Match(raw,REGX_DECIMAL).Value;
		}
	}
}
