using SelbeTro.WebDataExtract.Design;
using SelbeTro.WebDataExtract.UI.Win.Controls;

namespace SelbeTro.WebDataExtract.UI.Win.Forms
{
    /// <summary>
    /// Extract data from URL: a single-page extraction designed on the page in the browser.
    /// </summary>
    public class WebpageDataExtract3Form : WebExtractHostForm
    {
        public WebpageDataExtract3Form()
        {
            Text = "Extract Data From URL";
            Host(new WebdataSinglePageFlowDesignerCtrl(), new WebDataSinglePageExtractDesign(SummaryShower));
        }
    }
}
