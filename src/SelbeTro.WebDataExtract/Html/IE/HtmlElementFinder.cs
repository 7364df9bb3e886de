using System.Windows.Forms;
using SelbeTro.WebDataExtract.Html;

namespace SelbeTro.WebDataExtract.Html.IE
{
    /// <summary>
    /// Finds elements in the page a browser shows.
    /// </summary>
    public class HtmlElementFinder
    {
        /// <summary>
        /// The first element the chain finds from the page's body; null when nothing matches.
        /// </summary>
        public static HtmlElement TrytoFindFirst(WebBrowser browser, TargetFindRuleChain chain)
        {
            if (browser == null || browser.Document == null || chain == null)
                return null;
            return new HtmlWebDataExtractor().TrytoFindTarget(TargetFindRuleChain.AdjustFindRule(chain.Rules), browser.Document.Body);
        }
    }
}
