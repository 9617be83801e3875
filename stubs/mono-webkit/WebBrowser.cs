// Stand-in for the browser engine behind Mono's System.Windows.Forms.WebBrowser (assembly mono-webkit, class
// Mono.WebKit.WebBrowser, which Mono.WebBrowser.Manager loads when MONO_BROWSER_ENGINE=webkit). A plain engine: the page
// is parsed with HtmlAgilityPack into a DOM (Dom.cs), its script runs on Jint (Script.cs), and the body is painted as
// word-wrapped text and images on the WebBrowser control itself (Layout.cs); clicks, keys and wheel come from that control.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation, IWindow, IMessageFilter
    {
        internal Control Host;
        Document _doc;
        internal int ScrollY;

        public bool Initialized { get { return Host != null; } }
        public IWindow Window { get { return this; } }
        public IDocument Document { get { return _doc; } }
        public bool Offline { get; set; }
        public INavigation Navigation { get { return this; } }

        public event NodeEventHandler KeyDown, KeyPress, KeyUp, MouseClick, MouseDoubleClick, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseUp;
        public event EventHandler Focus;
        public event CreateNewWindowEventHandler CreateNewWindow;
        public event AlertEventHandler Alert;
        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event Mono.WebBrowser.ProgressChangedEventHandler ProgressChanged;
        public event LoadFinishedEventHandler LoadFinished;
        public event StatusChangedEventHandler StatusChanged;
        public event SecurityChangedEventHandler SecurityChanged;
        public event ContextMenuEventHandler ContextMenuShown;
        public event NavigationRequestedEventHandler NavigationRequested;

        public bool Load(IntPtr handle, int width, int height)
        {
            Host = Control.FromHandle(handle);
            if (Host == null) return false;
            _doc = new Document(this, "about:blank", "<html><body></body></html>");
            Host.Paint += (s, e) => Layout.Paint(_doc, e.Graphics);
            Host.Resize += (s, e) => Changed();
            Host.MouseDown += (s, e) => { Host.Focus(); Raise(e, "MouseDown"); };
            Host.MouseClick += (s, e) => Raise(e, "Click");
            Host.MouseDoubleClick += (s, e) => Raise(e, "DoubleClick");
            Host.MouseWheel += (s, e) => ScrollTo(0, ScrollY - e.Delta / 2);
            Host.GotFocus += (s, e) => _doc.Fire(_doc, "OnFocus");
            Host.PreviewKeyDown += (s, e) => e.IsInputKey |= _doc.Editable && e.KeyCode == Keys.Enter;
            Host.KeyDown += (s, e) => _doc.Key(e);
            Host.KeyPress += (s, e) => _doc.Type(e.KeyChar);
            Application.AddMessageFilter(this);
            Host.Disposed += (s, e) => Application.RemoveMessageFilter(this);
            return true;
        }

        /// <summary>A character typed into an editable page goes to the page, as to an engine's own window; Mono would
        /// first offer it to the form's menus, which take a mnemonic letter even without Alt.</summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg != 0x0102 || Host.IsDisposed || !Host.IsHandleCreated || m.HWnd != Host.Handle || !_doc.Editable) return false;
            Host.WindowTarget.OnMessage(ref m);
            return true;
        }

        void Raise(MouseEventArgs e, string name)
        {
            if (e.Button != MouseButtons.Left) return;
            Node n = Layout.Hit(_doc, e.X, e.Y + ScrollY);
            _doc.Bubble(n ?? _doc.Body as Node, name);
        }

        /// <summary>The layout is out of date: paint again (on the control's thread).</summary>
        internal void Changed()
        {
            if (_doc != null) _doc.Laid = null;
            if (Host == null || !Host.IsHandleCreated) return;
            if (Host.InvokeRequired) Host.BeginInvoke(new Action(Host.Invalidate));
            else Host.Invalidate();
        }

        /// <summary>Loads html as the page at url, as a browser does: after the caller's turn (or at once, now), with the
        /// navigation events.</summary>
        internal void Open(string url, string html, bool now = false)
        {
            Action open = () =>
            {
                if (LoadStarted != null) LoadStarted(this, new LoadStartedEventArgs(url, ""));
                _doc = new Document(this, url, html);
                ScrollY = 0;
                _doc.RunScripts();
                Changed();
                if (LoadCommited != null) LoadCommited(this, new LoadCommitedEventArgs(url));
                if (LoadFinished != null) LoadFinished(this, new LoadFinishedEventArgs(url));
            };
            if (now && !Host.InvokeRequired) open();
            else Host.BeginInvoke(open);
        }

        internal void OnError()
        {
            if (Error != null) Error(this, EventArgs.Empty);
        }

        /// <summary>A followed link: one for a new window asks the host (which may open it elsewhere), another loads here.</summary>
        internal void Follow(string href, string target)
        {
            Uri u;
            if (!Uri.TryCreate(new Uri(_doc.Url), href, out u)) return;
            if (target == "_blank") { if (CreateNewWindow != null) CreateNewWindow(this, new CreateNewWindowEventArgs(false)); }
            else Go(u.AbsoluteUri);
        }

        public void Go(string url)
        {
            ThreadPool.QueueUserWorkItem(o =>
            {
                string html, uri = url;
                try
                {
                    if (url == null || url.StartsWith("about:")) { uri = "about:blank"; html = ""; }
                    else if (File.Exists(url)) { uri = new Uri(Path.GetFullPath(url)).AbsoluteUri; html = File.ReadAllText(url); }
                    else if (new Uri(url).IsFile) html = File.ReadAllText(new Uri(url).LocalPath);
                    else using (WebClient w = new WebClient { Encoding = Encoding.UTF8 }) html = w.DownloadString(url);
                }
                catch (System.Exception e)
                {
                    html = WebUtility.HtmlEncode(e.Message);
                    if (!Uri.IsWellFormedUriString(uri, UriKind.Absolute)) uri = "about:blank";
                }
                Open(uri, html);
            });
        }

        public void Go(string url, LoadFlags flags) { Go(url); }
        public void Render(byte[] data) { Render(Encoding.UTF8.GetString(data)); }
        public void Render(string html) { Open("about:blank", html); }
        public void Render(string html, string uri, string contentType) { Open(uri, html); }
        public void ExecuteScript(string script) { _doc.InvokeScript(script); }

        public void ScrollTo(int x, int y)
        {
            int max = Math.Max(0, Layout.Of(_doc).Height - Host.ClientSize.Height);
            ScrollY = Math.Max(0, Math.Min(y, max));
            Changed();
        }

        void IWindow.Focus() { FocusIn(FocusOption.None); }

        public void FocusIn(FocusOption focus)
        {
            if (Host.InvokeRequired) Host.BeginInvoke(new Func<bool>(Host.Focus));
            else Host.Focus();
        }

        // ---- what no caller here reaches: defaults ----
        public void Shutdown() { }
        public void FocusOut() { }
        public void Activate() { }
        public void Deactivate() { }
        public void Resize(int width, int height) { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Home() { }

        /// <summary>Loads the page again as it is now (Mono's WebBrowser.Refresh, which Mono also calls when a parent's Enabled
        /// changes, as the chat window's do around its dialogs). At once: Mono has dropped the document until the load ends, and the caller
        /// may write to it right after the dialog.</summary>
        public void Reload()
        {
            int y = ScrollY;
            Open(_doc.Url, _doc.H.OuterHtml, true);
            ScrollY = y;
        }

        public void Reload(ReloadOption option) { Reload(); }
        public void Stop() { }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public IWindowCollection Frames { get { return null; } }
        public string Name { get; set; }
        public IWindow Parent { get { return this; } }
        public string StatusText { get { return ""; } }
        public IWindow Top { get { return this; } }
        public IHistory History { get { return null; } }
        event EventHandler IWindow.Load { add { } remove { } }
        public event EventHandler Unload, OnFocus, OnBlur, Error, Scroll;
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void Open(string url) { }
    }
}
