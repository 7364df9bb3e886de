/*
 * Contract for any object that can display a text summary passed to it.
 */
using SelbeTro.Automation.Designer;

namespace SelbeTro.WebDataExtract.Design
{
    public interface ISummaryShower
    {
        void UpdateSummary(string summary);
    }
}
