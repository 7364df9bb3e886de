using System.Windows.Forms;

using SelbeTro.WebDataExtract.Html.Source;
using SelbeTro.WebDataExtract.Templates;

namespace SelbeTro.WebDataExtract.Html.Extract
{
	internal class TabularHtmlNodeExtractor
	{
		
	}
}
