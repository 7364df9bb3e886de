/*
 * Declares an internal class with no members, so it adds no behavior.
 */
namespace SelbeTro.WebDataExtract.Html
{
    internal class HtmlExpectedTagRegxMatchFinder 
    {
    }
}
