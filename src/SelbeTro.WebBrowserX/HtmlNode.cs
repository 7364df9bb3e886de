using System.Windows.Forms;

namespace SelbeTro.WebBrowserX
{
    /// <summary>
    /// A node of a page, over the browser's element.
    /// </summary>
    public class HtmlNode
    {
        private HtmlElement _element;

        public HtmlNode(HtmlElement element)
        {
            _element = element;
        }

        public HtmlElement Element { get { return _element; } }
    }
}
