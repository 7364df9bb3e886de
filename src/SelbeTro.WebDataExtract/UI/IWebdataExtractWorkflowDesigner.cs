/*
 * Declares a URL-change event delegate and a designer contract. The designer holds a plan design,
 * links a markable browser control and raises URL-change events.
 */
using SelbeTro.WebBrowserX;
using SelbeTro.Automation.Designer;
using SelbeTro.WebBrowserX.IE.Controls;

namespace SelbeTro.WebDataExtract.UI
{
    public delegate void OnWebpageUrlChangedEventHandler(object sender, WebpageUrlChangedEventArgs args);
    interface IWebdataExtractWorkflowDesigner
    {
        IPlanDesign Design { get; set; }
        void LinkWebBrowser(MarkableWebbrowserCtrl wb);
        event OnWebpageUrlChangedEventHandler WebpageUrlChanged;
    }
}
