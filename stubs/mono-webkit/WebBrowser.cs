// Stand-in for a browser engine behind Mono's System.Windows.Forms.WebBrowser, which has none on
// these machines. Mono loads it when MONO_BROWSER_ENGINE=webkit. It fetches pages over HTTP (and
// file: URIs), parses them with HtmlAgilityPack and gives WinForms their DOM: navigation events,
// documents, elements, clicks that bubble, links and form submission. No layout and no script.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private SynchronizationContext _sync;
        private Document _document;
        private readonly List<string> _history = new List<string>();
        private int _current = -1;
        private readonly CookieContainer _cookies = new CookieContainer();
        private int _loading;

        /// <summary>
        /// Only the synchronization context is taken here: the handle and size are ignored and
        /// nothing is drawn, whereas a real Mono engine embeds its view in that window handle.
        /// </summary>
        public bool Load(IntPtr handle, int width, int height)
        {
            _sync = SynchronizationContext.Current ?? new SynchronizationContext();
            return true;
        }

        public bool Initialized { get { return _sync != null; } }

        public IDocument Document { get { return _document; } }

        public INavigation Navigation { get { return this; } }

        public IWindow Window { get { throw new NotSupportedException(); } }

        public bool Offline { get; set; }

        public void Activate() { }
        public void Deactivate() { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }

        public void ExecuteScript(string script)
        {
            throw new NotSupportedException("This browser engine runs no script.");
        }

        /// <summary>
        /// The page's new content, set from inside WinForms' load handling: no events.
        /// </summary>
        public void Render(byte[] data)
        {
            _document = new Document(this, Encoding.UTF8.GetString(data), _document != null ? _document.Url : "about:blank");
        }

        public void Render(string html)
        {
            Render(html, "about:blank", "text/html");
        }

        public void Render(string html, string uri, string contentType)
        {
            Load(uri, () => html);
        }

        #region INavigation

        public void Go(string url)
        {
            Go(url, LoadFlags.None);
        }

        /// <summary>
        /// The flags are ignored in this stub, unlike a real engine, which passes them on to its
        /// navigation.
        /// </summary>
        public void Go(string url, LoadFlags flags)
        {
            Request(Absolute(url), null);
        }

        public bool Back()
        {
            return GoTo(_current - 1);
        }

        public bool Forward()
        {
            return GoTo(_current + 1);
        }

        public void Go(int index)
        {
            Go(index, true);
        }

        public void Go(int index, bool relative)
        {
            GoTo(relative ? _current + index : index);
        }

        private bool GoTo(int index)
        {
            if (index < 0 || index >= _history.Count)
                return false;
            _current = index;
            string url = _history[index];
            Load(url, () => Fetch(url, null), false);
            return true;
        }

        public void Home() { Go("about:blank"); }

        /// <summary>
        /// Mono's WinForms drops its document and calls this when a browser control is refreshed,
        /// as when its form is enabled again around a modal dialog: the page loads again from the
        /// document it has (the same DOM), and only a full reload fetches it again.
        /// </summary>
        public void Reload()
        {
            if (_document != null)
                Load(_document.Url, null, false);
        }

        public void Reload(ReloadOption option)
        {
            if (option == ReloadOption.Full)
                GoTo(_current);
            else
                Reload();
        }

        /// <summary>
        /// Stop is empty in this stub, so a load already queued still commits its document and
        /// raises its events, whereas a real engine stops the navigation in progress.
        /// </summary>
        public void Stop() { }

        public bool CanGoBack { get { return _current > 0; } }

        public bool CanGoForward { get { return _current < _history.Count - 1; } }

        public int HistoryCount { get { return _history.Count; } }

        #endregion

        /// <summary>
        /// Loads the URL with an optional form body (a POST when given).
        /// </summary>
        internal void Request(string url, string postBody)
        {
            Load(url, () => Fetch(url, postBody));
        }

        private static string Absolute(string url)
        {
            Uri uri;
            if (Uri.TryCreate(url, UriKind.Absolute, out uri) && url.Contains(":/") || url.StartsWith("about:"))
                return uri != null ? uri.AbsoluteUri : url;
            return File.Exists(url) ? new Uri(Path.GetFullPath(url)).AbsoluteUri : "http://" + url;
        }

        private string Fetch(string url, string postBody)
        {
            Uri uri = new Uri(url);
            if (uri.IsFile)
                return File.ReadAllText(uri.LocalPath);
            if (url.StartsWith("about:"))
                return string.Empty;
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(uri);
            request.CookieContainer = _cookies;
            if (postBody != null)
            {
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                byte[] body = Encoding.UTF8.GetBytes(postBody);
                using (Stream stream = request.GetRequestStream())
                    stream.Write(body, 0, body.Length);
            }
            using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream(),
                string.IsNullOrEmpty(response.CharacterSet) ? Encoding.UTF8 : Encoding.GetEncoding(response.CharacterSet)))
                return reader.ReadToEnd();
        }

        /// <summary>
        /// Loads the page the content gives (the current document when it is null) and raises the
        /// load events.
        /// </summary>
        private void Load(string url, Func<string> content, bool record = true)
        {
            if (record)
            {
                _history.RemoveRange(_current + 1, _history.Count - _current - 1);
                _history.Add(url);
                _current = _history.Count - 1;
            }
            int load = Interlocked.Increment(ref _loading);
            Post(() => { if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(url, string.Empty)); });
            ThreadPool.QueueUserWorkItem(state =>
            {
                string html = null;
                try
                {
                    if (content != null)
                        html = content();
                }
                catch (System.Exception e)
                {
                    html = "<html><head><title>Navigation failed</title></head><body>" + WebUtility.HtmlEncode(e.Message) + "</body></html>";
                }
                Post(() =>
                {
                    if (load != _loading)
                        return;
                    if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(url));
                    if (content != null)
                        _document = new Document(this, html, url);
                    if (ProgressChanged != null) ProgressChanged(this, new ProgressChangedEventArgs(100, 100));
                    if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(url));
                });
            });
        }

        private void Post(Action action)
        {
            (_sync ?? new SynchronizationContext()).Post(state => action(), null);
        }

        public event AlertEventHandler Alert;
        public event ContextMenuEventHandler ContextMenuShown;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event EventHandler Focus;
        public event NodeEventHandler KeyDown;
        public event NodeEventHandler KeyPress;
        public event NodeEventHandler KeyUp;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event LoadStartedEventHandler LoadStarted;
        public event NodeEventHandler MouseClick;
        public event NodeEventHandler MouseDoubleClick;
        public event NodeEventHandler MouseDown;
        public event NodeEventHandler MouseEnter;
        public event NodeEventHandler MouseLeave;
        public event NodeEventHandler MouseMove;
        public event NodeEventHandler MouseUp;
        public event NavigationRequestedEventHandler NavigationRequested;
        public event ProgressChangedEventHandler ProgressChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event StatusChangedEventHandler StatusChanged;
    }
}
