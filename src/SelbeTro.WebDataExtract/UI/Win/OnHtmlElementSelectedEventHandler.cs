/*
 * Delegate for handlers that receive the sender and HtmlElementSelectedEventArgs.
 */
using SelbeTro.WebBrowserX.IE;

namespace SelbeTro.WebDataExtract.UI.Win
{
    public delegate void OnHtmlElementSelectedEventHandler(object sender, HtmlElementSelectedEventArgs args);
}
