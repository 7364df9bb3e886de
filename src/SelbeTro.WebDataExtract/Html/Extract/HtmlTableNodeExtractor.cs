/*
 * Declares an internal class that has no members and so performs no work.
 */
namespace SelbeTro.WebDataExtract.Html.Extract
{
    class HtmlTableNodeExtractor
    {
    }
}
