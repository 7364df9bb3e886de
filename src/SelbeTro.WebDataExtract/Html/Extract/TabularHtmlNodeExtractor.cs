/*
 * Declares an internal class that has no fields, properties or methods.
 */
using System.Windows.Forms;


namespace SelbeTro.WebDataExtract.Html.Extract
{
	internal class TabularHtmlNodeExtractor
	{
		
	}
}
