/*
 * Contract for a named step that turns raw text into refined text.
 */
namespace SelbeTro.WebDataExtract.TextRefine
{
    public interface ITextRefine
    {
        string Name { get; }
        string Refine(string raw);
    }
}
