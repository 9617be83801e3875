// Stand-in browser engine (mono-webkit, see WebBrowser.cs): lays the body out plainly, top to bottom (text
// word-wrapped, images as their bitmap or a frame, table cells side by side, hidden elements skipped), paints it
// scrolled, and finds the element at a point.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows.Forms;
using HtmlAgilityPack;
using HNode = HtmlAgilityPack.HtmlNode;

namespace Mono.WebKit
{
    public class Layout
    {
        const int Margin = 8;
        static readonly string[] Blocks = { "div", "p", "table", "tr", "ul", "ol", "li", "h1", "h2", "h3", "h4", "h5", "h6", "body", "center", "form", "hr", "pre", "blockquote" };
        static readonly Graphics Measure = Graphics.FromImage(new Bitmap(1, 1));
        static readonly Dictionary<string, Image> Pictures = new Dictionary<string, Image>();
        static readonly Dictionary<string, Font> Fonts = new Dictionary<string, Font>();

        class Item
        {
            public Rectangle R;
            public string Text;
            public Font Font;
            public Color Color;
            public Image Image;
            public HNode Node;
        }

        readonly List<Item> _items = new List<Item>();
        readonly Dictionary<HNode, Rectangle> _boxes = new Dictionary<HNode, Rectangle>();
        internal int Height;
        int _x = Margin, _y = Margin, _line, _width;

        internal static Layout Of(Document d)
        {
            lock (Measure)
            {
                if (d.Laid != null) return d.Laid;
                Layout l = new Layout { _width = Math.Max(40, d.Browser.Host.ClientSize.Width - 2 * Margin - 16) };
                Control c = d.Browser.Host;
                l.Walk(((Node)d.Body).H, c.Font, Color.Black);
                l.NewLine(c.Font);
                l.Height = l._y + Margin;
                return d.Laid = l;
            }
        }

        internal Rectangle Box(HNode n)
        {
            Rectangle r;
            return _boxes.TryGetValue(n, out r) ? r : Rectangle.Empty;
        }

        internal static Node Hit(Document d, int x, int y)
        {
            Item it = Of(d)._items.LastOrDefault(i => i.R.Contains(x, y));
            return it == null ? null : d.Wrap(it.Node);
        }

        internal static void Paint(Document d, Graphics g)
        {
            Layout l = Of(d);
            g.Clear(Color.White);
            g.TranslateTransform(0, -d.Browser.ScrollY);
            foreach (Item i in l._items)
            {
                if (i.Text != null) TextRenderer.DrawText(g, i.Text, i.Font, i.R.Location, i.Color, TextFormatFlags.NoPadding);
                else if (i.Image != null) g.DrawImage(i.Image, i.R);
                else g.DrawRectangle(Pens.Gray, i.R.X, i.R.Y, i.R.Width - 1, i.R.Height - 1);
            }
            g.ResetTransform();
        }

        internal static bool Block(string name)
        {
            return Blocks.Contains(name);
        }

        internal static bool Hidden(HNode n)
        {
            string d;
            return Css(n.GetAttributeValue("style", "")).TryGetValue("display", out d) && d.Trim().ToLowerInvariant() == "none";
        }

        internal static Dictionary<string, string> Css(string style)
        {
            Dictionary<string, string> css = new Dictionary<string, string>();
            foreach (string p in (style ?? "").Split(';'))
            {
                int c = p.IndexOf(':');
                if (c > 0) css[p.Substring(0, c).Trim().ToLowerInvariant()] = p.Substring(c + 1).Trim();
            }
            return css;
        }

        internal static string SetCss(string style, string name, string value)
        {
            Dictionary<string, string> css = Css(style);
            css.Remove(name);
            if (!string.IsNullOrEmpty(value)) css[name] = value;
            return string.Join(";", css.Select(p => p.Key + ":" + p.Value));
        }

        void Walk(HNode n, Font f, Color color)
        {
            if (n.NodeType == HtmlNodeType.Text)
            {
                Words(n, HtmlEntity.DeEntitize(n.InnerHtml), f, color);
                return;
            }
            if (n.NodeType != HtmlNodeType.Element || Hidden(n) || n.Name == "script" || n.Name == "style" || n.Name == "head") return;
            Dictionary<string, string> css = Css(n.GetAttributeValue("style", ""));
            f = FontOf(n, css, f);
            color = ColorOf(n.GetAttributeValue("color", css.ContainsKey("color") ? css["color"] : ""), color);
            int first = _items.Count, x0 = _x;
            if (Block(n.Name)) NewLine(f);
            if (n.Name == "br") NewLine(f, true);
            else if (n.Name == "img") Picture(n, css);
            else foreach (HNode c in n.ChildNodes) Walk(c, f, color);
            int w = Px(css, "width", n.GetAttributeValue("width", 0));
            if ((n.Name == "td" || n.Name == "th") && w > _x - x0)
            {
                string url = Regex.Match(css.ContainsKey("background-image") ? css["background-image"] : "", "url\\([\"']?([^\"')]*)").Groups[1].Value;
                if (_items.Count == first) Add(new Item { R = new Rectangle(x0, _y, w, f.Height), Image = Picture(url), Text = url == "" ? "" : null, Node = n }, f);
                _x = x0 + w;
            }
            if (Block(n.Name)) NewLine(f);
            for (int i = first; i < _items.Count; i++) _boxes[n] = i == first ? _items[i].R : Rectangle.Union(_boxes[n], _items[i].R);
        }

        void Words(HNode n, string text, Font f, Color color)
        {
            foreach (Match m in Regex.Matches(Regex.Replace(text, "[ \t\r\n]+", " "), "[\u2E80-\uFFFF]|[^ \u2E80-\uFFFF]+| "))
            {
                if (m.Value == " " && _x == Margin) continue;
                Size s = m.Value == " " ? new Size(f.Height / 3, f.Height) : TextRenderer.MeasureText(Measure, m.Value, f, Size.Empty, TextFormatFlags.NoPadding);
                if (_x + s.Width > Margin + _width && _x > Margin)
                {
                    NewLine(f);
                    if (m.Value == " ") continue;
                }
                Add(new Item { R = new Rectangle(new Point(_x, _y), s), Text = m.Value, Font = f, Color = color, Node = n.ParentNode }, f);
            }
        }

        void Picture(HNode n, Dictionary<string, string> css)
        {
            Image img = Picture(n.GetAttributeValue("src", ""));
            int w = n.GetAttributeValue("width", 0), h = n.GetAttributeValue("height", 0);
            w = Px(css, "width", w);
            h = Px(css, "height", h);
            if (w == 0) w = img != null ? (h > 0 ? img.Width * h / img.Height : img.Width) : 16;
            if (h == 0) h = img != null ? img.Height * w / img.Width : 16;
            if (w > _width) { h = h * _width / w; w = _width; }
            if (_x + w > Margin + _width && _x > Margin) NewLine(null);
            Add(new Item { R = new Rectangle(_x, _y, w, h), Image = img, Node = n }, null);
        }

        /// <summary>The bitmap of a local src (file:/// url or path), or null (drawn as a frame).</summary>
        static Image Picture(string src)
        {
            string path = HttpUtility.UrlDecode(Regex.Replace(src, "^file:///", "", RegexOptions.IgnoreCase)).Replace('\\', '/');
            if (!File.Exists(path)) path = "/" + path;
            Image img;
            lock (Pictures)
            {
                if (!Pictures.TryGetValue(path, out img) && File.Exists(path))
                {
                    try { img = Pictures[path] = new Bitmap(path); }
                    catch { }
                }
            }
            return img;
        }

        int Px(Dictionary<string, string> css, string name, int otherwise)
        {
            string v;
            if (!css.TryGetValue(name, out v)) return otherwise;
            Match m = Regex.Match(v, "^([0-9.]+)(px|%)?");
            if (!m.Success) return otherwise;
            double d = double.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            return (int)(m.Groups[2].Value == "%" ? _width * d / 100 : d);
        }

        static Font FontOf(HNode n, Dictionary<string, string> css, Font f)
        {
            string size, weight;
            float px = css.TryGetValue("font-size", out size) && Regex.IsMatch(size, "^[0-9.]+px") ? float.Parse(Regex.Match(size, "^[0-9.]+").Value, System.Globalization.CultureInfo.InvariantCulture) : f.Height * 0.85f;
            bool bold = f.Bold || n.Name == "b" || n.Name == "strong" || n.Name.Length == 2 && n.Name[0] == 'h' || css.TryGetValue("font-weight", out weight) && weight.ToLowerInvariant() == "bold";
            string key = f.FontFamily.Name + px + bold;
            lock (Fonts)
            {
                Font r;
                if (!Fonts.TryGetValue(key, out r)) r = Fonts[key] = new Font(f.FontFamily, Math.Max(px, 6), bold ? FontStyle.Bold : FontStyle.Regular, GraphicsUnit.Pixel);
                return r;
            }
        }

        static Color ColorOf(string v, Color otherwise)
        {
            Match rgb = Regex.Match(v, "rgb\\(\\s*(\\d+)\\s*,\\s*(\\d+)\\s*,\\s*(\\d+)", RegexOptions.IgnoreCase);
            if (rgb.Success) return Color.FromArgb(int.Parse(rgb.Groups[1].Value), int.Parse(rgb.Groups[2].Value), int.Parse(rgb.Groups[3].Value));
            try { return v == "" ? otherwise : ColorTranslator.FromHtml(v); }
            catch { return otherwise; }
        }

        void Add(Item i, Font f)
        {
            _items.Add(i);
            _x = i.R.Right;
            _line = Math.Max(_line, i.R.Height);
        }

        void NewLine(Font f, bool always = false)
        {
            if (_x > Margin || always) _y += _line > 0 ? _line : f != null ? f.Height : 16;
            _x = Margin;
            _line = 0;
        }
    }
}
