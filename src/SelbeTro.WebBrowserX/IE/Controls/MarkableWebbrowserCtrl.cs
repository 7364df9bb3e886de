using System.Windows.Forms;

namespace SelbeTro.WebBrowserX.IE.Controls
{
    /// <summary>
    /// A browser the user browses and marks elements in: a click on an element selects it (the
    /// first element a click reaches is the one clicked) and raises HtmlElementSelectedEvent.
    /// </summary>
    public class MarkableWebbrowserCtrl : WebBrowser, IIEWebbrowserCtrl
    {
        private readonly HtmlElementSelector _selector = new HtmlElementSelector();
        private bool _clickTaken;
        private HtmlDocument _marked;

        public event OnHtmlElementSelectedEventHandler HtmlElementSelectedEvent;

        public MarkableWebbrowserCtrl()
        {
            ScriptErrorsSuppressed = true;
            DocumentCompleted += OnDocumentCompleted;
        }

        public HtmlElementSelector HtmlSelector { get { return _selector; } }

        public void SetUrl(string url)
        {
            Navigate(url);
        }

        /// <summary>
        /// Replaces the page's context menu with the items; an item whose text is "-" is a
        /// separator.
        /// </summary>
        public void EnableCustomizedContextMenu(ToolStripMenuItem[] items)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (ToolStripMenuItem item in items)
            {
                if (item.Text == "-")
                    menu.Items.Add(new ToolStripSeparator());
                else
                    menu.Items.Add(item);
            }
            IsWebBrowserContextMenuEnabled = false;
            ContextMenuStrip = menu;
        }

        /// <summary>
        /// A new page starts with nothing selected; the same page completing again (as when the
        /// control is refreshed) keeps its selection.
        /// </summary>
        private void OnDocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            if (Document == null || Document == _marked)
                return;
            _marked = Document;
            _selector.SelectedElement = null;
            foreach (HtmlElement element in Document.All)
                element.Click += OnElementClick;
            Document.Click += (s, args) => _clickTaken = false;
        }

        private void OnElementClick(object sender, HtmlElementEventArgs e)
        {
            if (_clickTaken)
                return;
            _clickTaken = true;
            _selector.SelectedElement = (HtmlElement)sender;
            if (HtmlElementSelectedEvent != null)
                HtmlElementSelectedEvent(this, new HtmlElementSelectedEventArgs(_selector.SelectedElement));
        }
    }
}
