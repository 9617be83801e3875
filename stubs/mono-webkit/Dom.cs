// Stand-in browser engine (mono-webkit, see WebBrowser.cs): the page's DOM, kept as an HtmlAgilityPack document; the
// nodes, elements and document that Mono's HtmlDocument/HtmlElement wrap.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using HtmlAgilityPack;
using Mono.WebBrowser.DOM;
using HNode = HtmlAgilityPack.HtmlNode;

namespace Mono.WebKit
{
    public class Node : INode
    {
        internal readonly Document Doc;
        internal readonly HNode H;

        internal Node(Document doc, HNode h)
        {
            Doc = doc ?? (Document)this;
            H = h;
        }

        public INodeList ChildNodes { get { return new Elements(H.ChildNodes.Select(Doc.Wrap)); } }
        public INode FirstChild { get { return Doc.Wrap(H.FirstChild); } }
        public INode LastChild { get { return Doc.Wrap(H.LastChild); } }
        public string LocalName { get { return H.Name; } }
        public INode Next { get { return Doc.Wrap(H.NextSibling); } }
        public IDocument Owner { get { return Doc; } }
        public INode Parent { get { return Doc.Wrap(H.ParentNode); } }
        public INode Previous { get { return Doc.Wrap(H.PreviousSibling); } }
        public NodeType Type { get { return H.NodeType == HtmlNodeType.Text ? NodeType.Text : H.NodeType == HtmlNodeType.Document ? NodeType.Document : NodeType.Element; } }

        public string Value
        {
            get { return H.NodeType == HtmlNodeType.Text ? HtmlEntity.DeEntitize(H.InnerHtml) : null; }
            set { if (H.NodeType == HtmlNodeType.Text) ((HtmlTextNode)H).Text = HtmlEntity.Entitize(value); Doc.Changed(); }
        }

        public event NodeEventHandler Click, DoubleClick, KeyDown, KeyPress, KeyUp, MouseDown, MouseEnter, MouseLeave, MouseMove, MouseOver, MouseUp, OnFocus, OnBlur;

        internal void Raise(string name)
        {
            NodeEventHandler h = name == "Click" ? Click : name == "DoubleClick" ? DoubleClick : name == "MouseDown" ? MouseDown : name == "OnFocus" ? OnFocus : null;
            if (h != null) h(this, new NodeEventArgs(this));
        }

        public INode AppendChild(INode child)
        {
            H.AppendChild(((Node)child).H);
            Doc.Changed();
            return child;
        }

        public INode InsertBefore(INode newChild, INode refChild)
        {
            H.InsertBefore(((Node)newChild).H, refChild == null ? null : ((Node)refChild).H);
            Doc.Changed();
            return newChild;
        }

        public INode RemoveChild(INode child)
        {
            H.RemoveChild(((Node)child).H);
            Doc.Changed();
            return child;
        }

        public INode ReplaceChild(INode newChild, INode oldChild)
        {
            H.ReplaceChild(((Node)newChild).H, ((Node)oldChild).H);
            Doc.Changed();
            return oldChild;
        }

        public void FireEvent(string eventName)
        {
            Doc.Bubble(this, eventName.StartsWith("on") ? char.ToUpper(eventName[2]) + eventName.Substring(3) : eventName);
        }

        // ---- what no caller here reaches: defaults ----
        public IAttributeCollection Attributes { get { return null; } }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
    }

    public class Element : Node, IElement
    {
        internal Element(Document doc, HNode h) : base(doc, h) { }

        public IElementCollection All { get { return new Elements(H.Descendants().Where(n => n.NodeType == HtmlNodeType.Element).Select(Doc.Wrap)); } }
        public IElementCollection Children { get { return new Elements(H.ChildNodes.Where(n => n.NodeType == HtmlNodeType.Element).Select(Doc.Wrap)); } }
        public string TagName { get { return H.Name.ToUpperInvariant(); } }

        public string InnerHTML
        {
            get { return H.InnerHtml; }
            set { H.InnerHtml = value ?? ""; Doc.Changed(); }
        }

        public string OuterHTML
        {
            get { return H.OuterHtml; }
            set
            {
                if (H == Doc.Root) { Doc.Browser.Open(Doc.Url, value); return; }
                HNode holder = HNode.CreateNode("<div></div>");
                holder.InnerHtml = value ?? "";
                foreach (HNode n in holder.ChildNodes.ToArray()) H.ParentNode.InsertBefore(n, H);
                H.Remove();
                Doc.Changed();
            }
        }

        /// <summary>The text as shown: white space collapsed, a line per line break and block; null when there is none.</summary>
        public string InnerText
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                Text(H, sb);
                string t = sb.ToString().Trim(' ', '\r', '\n');
                return t == "" ? null : t;
            }
            set { H.InnerHtml = HtmlEntity.Entitize(value ?? ""); Doc.Changed(); }
        }

        static void Text(HNode n, StringBuilder sb)
        {
            if (n.NodeType == HtmlNodeType.Text)
            {
                string t = Regex.Replace(HtmlEntity.DeEntitize(n.InnerHtml), "[ \t\r\n]+", " ");
                if (sb.Length == 0 || sb[sb.Length - 1] == ' ' || sb[sb.Length - 1] == '\n') t = t.TrimStart(' ');
                sb.Append(t);
                return;
            }
            if (n.Name == "script" || n.Name == "style" || Layout.Hidden(n)) return;
            if (n.Name == "br") { sb.Append("\r\n"); return; }
            foreach (HNode c in n.ChildNodes) Text(c, sb);
            if (Layout.Block(n.Name) && sb.Length > 0 && sb[sb.Length - 1] != '\n') sb.Append("\r\n");
        }

        public string OuterText
        {
            get { return InnerText; }
            set { OuterHTML = HtmlEntity.Entitize(value ?? ""); }
        }

        public string Style
        {
            get { return GetAttribute("style"); }
            set { SetAttribute("style", value); }
        }

        public bool HasAttribute(string name)
        {
            return H.Attributes[name] != null;
        }

        public string GetAttribute(string name)
        {
            HtmlAttribute a = H.Attributes[name];
            return a == null ? "" : HtmlEntity.DeEntitize(a.Value);
        }

        public void SetAttribute(string name, string value)
        {
            H.SetAttributeValue(name, value);
            Doc.Changed();
        }

        public IElementCollection GetElementsByTagName(string id)
        {
            return new Elements(H.Descendants(id.ToLowerInvariant()).Select(Doc.Wrap));
        }

        public IElement AppendChild(IElement child)
        {
            return (IElement)base.AppendChild(child);
        }

        public void Focus()
        {
            Doc.Browser.FocusIn(Mono.WebBrowser.FocusOption.None);
        }

        Rectangle Box { get { return Layout.Of(Doc).Box(H); } }
        public int ClientWidth { get { return Box.Width; } }
        public int ClientHeight { get { return Box.Height; } }
        public int OffsetHeight { get { return Box.Height; } }
        public int OffsetWidth { get { return Box.Width; } }
        public int OffsetLeft { get { return Box.X; } }
        public int OffsetTop { get { return Box.Y; } }
        public int ScrollHeight { get { return H.Name == "body" ? Layout.Of(Doc).Height : Box.Height; } }
        public int ScrollWidth { get { return Box.Width; } }
        public int ScrollLeft { get { return 0; } set { } }

        public int ScrollTop
        {
            get { return H.Name == "body" ? Doc.Browser.ScrollY : 0; }
            set { if (H.Name == "body") Doc.Browser.ScrollTo(0, value); }
        }

        // ---- what no caller here reaches: defaults ----
        public IElement OffsetParent { get { return null; } }
        public int TabIndex { get; set; }
        public bool Disabled { get; set; }
        public Stream ContentStream { get { return null; } }
        public void Blur() { }
        public void ScrollIntoView(bool alignWithTop) { }
    }

    /// <summary>The page: parsed html whose body (made when the html has none) holds what is shown.</summary>
    public class Document : Element, IDocument
    {
        internal readonly WebBrowser Browser;
        internal readonly HNode Root;
        internal readonly string Url;
        internal Layout Laid;
        Script _script;
        readonly ConditionalWeakTable<HNode, Node> _nodes = new ConditionalWeakTable<HNode, Node>();

        internal Document(WebBrowser browser, string url, string html) : base(null, Parse(html))
        {
            Browser = browser;
            Url = url;
            Root = H.SelectSingleNode("//html");
            _script = new Script(this);
        }

        static HNode Parse(string html)
        {
            HtmlAgilityPack.HtmlDocument d = new HtmlAgilityPack.HtmlDocument();
            d.LoadHtml(html ?? "");
            HNode root = d.DocumentNode.SelectSingleNode("//html");
            if (root == null)
            {
                root = d.CreateElement("html");
                foreach (HNode n in d.DocumentNode.ChildNodes.ToArray())
                {
                    n.Remove();
                    root.AppendChild(n);
                }
                d.DocumentNode.AppendChild(root);
            }
            if (d.DocumentNode.SelectSingleNode("//body") == null)
            {
                HNode b = d.CreateElement("body");
                foreach (HNode n in root.ChildNodes.Where(n => n.Name != "head").ToArray())
                {
                    n.Remove();
                    b.AppendChild(n);
                }
                root.AppendChild(b);
            }
            return d.DocumentNode;
        }

        internal Node Wrap(HNode h)
        {
            if (h == null) return null;
            if (h == H) return this;
            return _nodes.GetValue(h, x => x.NodeType == HtmlNodeType.Element ? new Element(this, x) : new Node(this, x));
        }

        internal void Changed()
        {
            Browser.Changed();
        }

        public IElement Body { get { return (IElement)Wrap(H.SelectSingleNode("//body")); } }
        public IElement DocumentElement { get { return (IElement)Wrap(Root); } }
        public IElementCollection Images { get { return new Elements(H.Descendants("img").Select(Wrap)); } }
        public IElementCollection Links { get { return new Elements(H.Descendants().Where(n => (n.Name == "a" || n.Name == "area") && n.Attributes["href"] != null).Select(Wrap)); } }
        public IElementCollection Anchors { get { return new Elements(H.Descendants("a").Where(n => n.Attributes["name"] != null).Select(Wrap)); } }
        public IElementCollection Forms { get { return new Elements(H.Descendants("form").Select(Wrap)); } }
        public IWindow Window { get { return Browser; } }
        string IDocument.Url { get { return Url; } }
        internal bool Editable { get { return string.Equals(Body.GetAttribute("contenteditable"), "true", StringComparison.OrdinalIgnoreCase); } }

        public string Title
        {
            get { HNode t = H.SelectSingleNode("//title"); return t == null ? "" : HtmlEntity.DeEntitize(t.InnerText); }
            set { }
        }

        public IElement GetElementById(string id)
        {
            return (IElement)Wrap(H.Descendants().FirstOrDefault(n => n.Id == id));
        }

        public IElement GetElement(int x, int y)
        {
            return Layout.Hit(this, x, y + Browser.ScrollY) as IElement;
        }

        public IElement CreateElement(string tagName)
        {
            return (IElement)Wrap(H.OwnerDocument.CreateElement(tagName));
        }

        public void Write(string text)
        {
            ((Node)Body).H.AppendChild(HNode.CreateNode("<span>" + text + "</span>"));
            Changed();
        }

        internal void RunScripts()
        {
            foreach (HNode s in H.Descendants("script").ToArray()) _script.Run(s.InnerText, null);
        }

        public string InvokeScript(string script)
        {
            object r = _script.Run(script, null);
            return r == null ? null : r.ToString();
        }

        /// <summary>Raises the event on the node and its parents; a click also runs the nearest onclick and follows a link.</summary>
        internal void Bubble(Node n, string name)
        {
            Node clicked = n;
            for (; n != null; n = n == this ? null : Wrap(n.H.ParentNode)) n.Raise(name);
            if (name != "Click" || clicked == null) return;
            HNode h = clicked.H.AncestorsAndSelf().FirstOrDefault(x => x.Attributes["onclick"] != null);
            if (h != null) _script.Run(HtmlEntity.DeEntitize(h.Attributes["onclick"].Value), (Element)Wrap(h));
            HNode a = clicked.H.AncestorsAndSelf().FirstOrDefault(x => x.Name == "a" && x.Attributes["href"] != null);
            if (a != null) Browser.Follow(HtmlEntity.DeEntitize(a.Attributes["href"].Value), a.GetAttributeValue("target", ""));
        }

        internal void Fire(Node n, string name)
        {
            n.Raise(name);
        }

        // ---- typing into an editable body: text, Backspace, a line break, paste, at the end ----

        HNode BodyNode { get { return ((Node)Body).H; } }

        internal void Type(char c)
        {
            if (!Editable || c < ' ') return;
            Append(c.ToString());
        }

        internal void Key(KeyEventArgs e)
        {
            if (!Editable) return;
            if (e.KeyCode == Keys.Back)
            {
                HNode last = BodyNode.LastChild;
                while (last != null && last.NodeType == HtmlNodeType.Text && HtmlEntity.DeEntitize(last.InnerHtml).Length == 0) { last.Remove(); last = BodyNode.LastChild; }
                if (last == null) return;
                string t = last.NodeType == HtmlNodeType.Text ? HtmlEntity.DeEntitize(last.InnerHtml) : null;
                if (t != null && t.Length > 1) ((HtmlTextNode)last).Text = HtmlEntity.Entitize(t.Substring(0, t.Length - 1));
                else last.Remove();
                Changed();
            }
            else if (e.KeyCode == Keys.Enter && _script.KeyDown(13, e.Shift, e.Control))
            {
                BodyNode.AppendChild(H.OwnerDocument.CreateElement("br"));
                Changed();
            }
            else if (e.Control && e.KeyCode == Keys.V && Clipboard.ContainsText()) Append(Clipboard.GetText());
        }

        void Append(string text)
        {
            HNode last = BodyNode.LastChild;
            if (last != null && last.NodeType == HtmlNodeType.Text) ((HtmlTextNode)last).Text += HtmlEntity.Entitize(text);
            else BodyNode.AppendChild(H.OwnerDocument.CreateTextNode(HtmlEntity.Entitize(text)));
            Changed();
        }

        // ---- what no caller here reaches: defaults ----
        public IElement Active { get { return null; } }
        public string ActiveLinkColor { get; set; }
        public IElementCollection Applets { get { return new Elements(new Node[0]); } }
        public string Background { get; set; }
        public string BackColor { get; set; }
        public string Charset { get; set; }
        public string Cookie { get; set; }
        public IDocumentType DocType { get { return null; } }
        public string Domain { get { return ""; } }
        public string ForeColor { get; set; }
        public IDOMImplementation Implementation { get { return null; } }
        public string LinkColor { get; set; }
        public IStylesheetList Stylesheets { get { return null; } }
        public string VisitedLinkColor { get; set; }
        public event EventHandler LoadStopped;
        public IAttribute CreateAttribute(string name) { return null; }
    }

    public class Elements : ArrayList, IElementCollection
    {
        internal Elements(IEnumerable<Node> nodes) : base(nodes.ToArray()) { }
        IElement IElementCollection.this[int index] { get { return (IElement)this[index]; } set { this[index] = value; } }
        INode INodeList.this[int index] { get { return (INode)this[index]; } set { this[index] = value; } }
    }
}
