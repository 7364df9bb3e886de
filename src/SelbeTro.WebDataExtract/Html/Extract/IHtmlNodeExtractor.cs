/*
 * Contract for turning an HTML node into rows, either in a new table or appended to an existing
 * one.
 */
using SelbeTro.WebBrowserX;
using System.Data;

namespace SelbeTro.WebDataExtract.Html.Extract
{
    internal interface IHtmlNodeExtractor
    {
        DataTable GenerateDatatable(HtmlNode node);
        int ExtractTo(HtmlNode node, DataTable table);
    }
}
