namespace SelbeTro.WebBrowserX.IE
{
    /// <summary>
    /// A browser control the user browses and selects page elements in.
    /// </summary>
    public interface IIEWebbrowserCtrl
    {
        HtmlElementSelector HtmlSelector { get; }

        void SetUrl(string url);

        event OnHtmlElementSelectedEventHandler HtmlElementSelectedEvent;
    }
}
