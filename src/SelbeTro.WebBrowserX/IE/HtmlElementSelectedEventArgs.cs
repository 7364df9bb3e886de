using System;
using System.Windows.Forms;

namespace SelbeTro.WebBrowserX.IE
{
    /// <summary>
    /// Carries the page element the user selected.
    /// </summary>
    public class HtmlElementSelectedEventArgs : EventArgs
    {
        private HtmlElement _element;

        public HtmlElementSelectedEventArgs(HtmlElement element)
        {
            _element = element;
        }

        public HtmlElement SelectedHtmlElement { get { return _element; } }
    }

    /// <summary>
    /// Raised when the user selects a page element.
    /// </summary>
    public delegate void OnHtmlElementSelectedEventHandler(object sender, HtmlElementSelectedEventArgs args);
}
