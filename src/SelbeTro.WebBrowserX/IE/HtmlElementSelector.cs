using System.Windows.Forms;

namespace SelbeTro.WebBrowserX.IE
{
    /// <summary>
    /// The element selected in a browser control.
    /// </summary>
    public class HtmlElementSelector
    {
        private HtmlElement _selected;

        public bool HasElementSelected { get { return _selected != null; } }

        public HtmlElement SelectedElement
        {
            get { return _selected; }
            internal set { _selected = value; }
        }
    }
}
