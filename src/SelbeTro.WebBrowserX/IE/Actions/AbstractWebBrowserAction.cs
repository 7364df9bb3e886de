/*
 * Runs a browser action in a fixed order: read the settings, fetch the WebBrowser from the
 * context, then on the browser's thread work on the page, hook DocumentCompleted and post. When a
 * post is involved, Run polls for the completion flag for up to POST_TIMEOUT_SECONDS. It then
 * unhooks the handler and fails if no page loaded in time. Subclasses supply the three steps and
 * say whether a post is involved.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using SelbeTro.Automation;

namespace SelbeTro.WebBrowserX.IE.Actions
{
    /// <summary>
    /// Base of the actions that work on the browser the plan's context holds under "WebBrowser":
    /// read the settings, work on the page, post it, and wait for the page a post loads.
    /// </summary>
    public abstract class AbstractWebBrowserAction : AbstractAction
    {
        public const string CONTEXT_WEBBROWSER = "WebBrowser";
        public const int POST_TIMEOUT_SECONDS = 60;

        protected WebBrowser _webBrowser;

        protected AbstractWebBrowserAction()
        {
        }

        public abstract bool DoesPostToServerInvolve { get; }

        protected abstract void GetDataFromContext();

        protected abstract void DealWithWebBrowser();

        protected abstract void Post();

        public override bool IsComInvolved { get { return true; } }

        public override bool DoesNeedInput { get { return false; } }

        public override bool HasOutput { get { return false; } }

        protected override void Run()
        {
            try
            {
                GetDataFromContext();
            }
            catch (Exception e)
            {
                throw new ActionFailedException(this, "GetDataFromContext", "Failed to read the action settings.", e);
            }
            _webBrowser = _context.Read(CONTEXT_WEBBROWSER) as WebBrowser;
            if (_webBrowser == null)
                throw new ActionFailedException(this, "GetDataFromContext", "No web browser in the plan's context.");

            bool loaded = false;
            WebBrowserDocumentCompletedEventHandler completed = (s, e) => loaded = true;
            OnBrowserThread(() =>
            {
                DealWithWebBrowser();
                // Hooked after DealWithWebBrowser and just before Post, so the load that Post
                // starts is not missed.
                _webBrowser.DocumentCompleted += completed;
                Post();
            });
            try
            {
                DateTime end = DateTime.Now.AddSeconds(POST_TIMEOUT_SECONDS);
                while (DoesPostToServerInvolve && !loaded && DateTime.Now < end)
                {
                    // On the browser's own thread the completion event can only fire while
                    // messages are pumped, hence DoEvents. From another thread the browser's
                    // thread raises the event itself and sleeping is enough.
                    if (!_webBrowser.InvokeRequired)
                        Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            finally
            {
                // Runs even when the wait throws, and on the browser's thread like the hooking.
                OnBrowserThread(() => _webBrowser.DocumentCompleted -= completed);
            }
            if (DoesPostToServerInvolve && !loaded)
                throw new ActionFailedException(this, "Post", "The page did not load in " + POST_TIMEOUT_SECONDS + " seconds.");
            AppendMessage("Done on " + _webBrowser.Url);
        }

        private void OnBrowserThread(MethodInvoker work)
        {
            if (_webBrowser.InvokeRequired)
                _webBrowser.Invoke(work);
            else
                work();
        }
    }
}
