using System;
using System.Windows.Forms;

namespace SelbeTro.WebDataExtract.UI.Win
{
    /// <summary>
    /// Carries the link the user marked as the next-page link.
    /// </summary>
    public class NextPageLinkNodeUpdatedEventArgs : EventArgs
    {
        private HtmlElement _node;

        public NextPageLinkNodeUpdatedEventArgs(HtmlElement nextPageLink)
        {
            _node = nextPageLink;
        }

        public HtmlElement NextPageLinkNode { get { return _node; } }
    }
}
