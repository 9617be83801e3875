// Stand-in browser engine (mono-webkit, see WebBrowser.cs): the page's script on the Jint interpreter. It sees
// `window` (its `external` is the WebBrowser's ObjectForScripting), `document.getElementById`, `document.body`,
// `document.onkeydown` with `event`, and elements with id, src, innerHTML, attributes and style.
using System;
using Jint;

namespace Mono.WebKit
{
    public class Script
    {
        const string Prelude = "var window=this;window.focus=function(){};"
            + "Object.defineProperty(window,'external',{get:function(){return __host.external();}});"
            + "var document={getElementById:function(i){return __host.byId(i);}};"
            + "Object.defineProperty(document,'body',{get:function(){return __host.body();}});";

        readonly Document _doc;
        readonly Engine _js = new Engine();

        internal Script(Document doc)
        {
            _doc = doc;
            _js.SetValue("__host", new Host(doc));
            _js.Execute(Prelude);
        }

        /// <summary>Runs code (as the body of a handler of self, when given); a script error raises the window's Error.</summary>
        internal object Run(string code, Element self)
        {
            lock (_js)
            {
                try
                {
                    if (self == null) return _js.Execute(code).GetCompletionValue().ToObject();
                    _js.SetValue("__this", new JsElement(self));
                    return _js.Execute("(function(){" + code + "\n}).call(__this)").GetCompletionValue().ToObject();
                }
                catch (Exception)
                {
                    _doc.Browser.OnError();
                    return null;
                }
            }
        }

        /// <summary>Hands a key to document.onkeydown; false when the page cancelled it (event.returnValue=false).</summary>
        internal bool KeyDown(int code, bool shift, bool ctrl)
        {
            object r = Run("var event={keyCode:" + code + ",shiftKey:" + (shift ? "true" : "false") + ",ctrlKey:" + (ctrl ? "true" : "false")
                + ",returnValue:true};if(typeof document.onkeydown=='function')document.onkeydown();event.returnValue!==false", null);
            return !(r is bool) || (bool)r;
        }

        public class Host
        {
            readonly Document _doc;

            internal Host(Document doc)
            {
                _doc = doc;
            }

            public object external()
            {
                return ((System.Windows.Forms.WebBrowser)_doc.Browser.Host).ObjectForScripting;
            }

            public JsElement byId(string id)
            {
                Element e = (Element)_doc.GetElementById(id);
                return e == null ? null : new JsElement(e);
            }

            public JsElement body()
            {
                return new JsElement((Element)_doc.Body);
            }
        }

        public class JsElement
        {
            readonly Element _e;

            internal JsElement(Element e)
            {
                _e = e;
            }

            public string id { get { return _e.GetAttribute("id"); } set { _e.SetAttribute("id", value); } }
            public string src { get { return _e.GetAttribute("src"); } set { _e.SetAttribute("src", value); } }
            public string innerHTML { get { return _e.InnerHTML; } set { _e.InnerHTML = value; } }
            public JsStyle style { get { return new JsStyle(_e); } }
            public string getAttribute(string name) { return _e.GetAttribute(name); }
            public void setAttribute(string name, string value) { _e.SetAttribute(name, value); }
        }

        public class JsStyle
        {
            readonly Element _e;

            internal JsStyle(Element e)
            {
                _e = e;
            }

            string this[string name]
            {
                get { string v; return Layout.Css(_e.Style).TryGetValue(name, out v) ? v : ""; }
                set { _e.Style = Layout.SetCss(_e.Style, name, value); }
            }

            public string display { get { return this["display"]; } set { this["display"] = value; } }
            public string color { get { return this["color"]; } set { this["color"] = value; } }
            public string fontSize { get { return this["font-size"]; } set { this["font-size"] = value; } }
            public string fontFamily { get { return this["font-family"]; } set { this["font-family"] = value; } }
            public string fontWeight { get { return this["font-weight"]; } set { this["font-weight"] = value; } }
            public string fontStyle { get { return this["font-style"]; } set { this["font-style"] = value; } }
        }
    }
}
