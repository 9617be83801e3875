// Stand-in for the Adobe Flash Player ActiveX control (CysabexFlashObj, an AxHost over Shockwave Flash), the
// meeting movie MiviLix.swf it plays, and Adobe's ExternalInterface bridge (Flash.External). There is no Flash
// player here: the control is a plain panel. LoadMovie "loads" a movie file that exists and reports
// "PageFinish"; the movie's "InputCommand" calls are kept in Commands and acted on as the meeting movie does:
// NID names this user's stream, "Connect|rtmp://..." connects to the media server (stubs/MediaServer.cs) and
// reports "Connected", then publishes the stream; "PlayUser|slot|stream|name" plays a stream in a slot;
// "Sound|True/False" turns the remote sound on or off. Reports go back as OutputInfo calls on the UI thread.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace MiviLix
{
    public class CysabexFlashObj : Panel, ISupportInitialize
    {
        internal delegate void FlashCallHandler(string functionName, object[] arguments);
        internal event FlashCallHandler FlashCall;

        /// <summary>The movie loaded by LoadMovie, or null.</summary>
        public string Movie;
        /// <summary>Every InputCommand the movie got, in order.</summary>
        public readonly List<string> Commands = new List<string>();
        /// <summary>Play slot to stream name.</summary>
        public readonly Dictionary<string, string> Players = new Dictionary<string, string>();
        /// <summary>Remote sound on.</summary>
        public bool Sound = true;

        private string _Nid;
        private string _Application;

        public AxHost.State OcxState { get; set; }

        public string AllowFullScreen { get; set; }

        public void LoadMovie(int layer, string url)
        {
            if (!File.Exists(url)) return;
            Movie = url;
            Report("PageFinish");
        }

        internal object CallFunction(string functionName, object[] arguments)
        {
            if (functionName != "InputCommand" || Movie == null) return null;
            string command = arguments[0].ToString();
            Commands.Add(command);
            string[] p = command.Split('|');
            switch (p[0])
            {
                case "NID":
                    _Nid = p[1];
                    break;
                case "Connect":
                    _Application = Stubs.MediaServer.Connect(p[1]);
                    if (_Application == null) break;
                    Stubs.MediaServer.Publish(_Application, _Nid);
                    Report("Connected");
                    break;
                case "PlayUser":
                    Players[p[1]] = p[2];
                    break;
                case "Sound":
                    Sound = bool.Parse(p[1]);
                    break;
            }
            return null;
        }

        private void Report(string info)
        {
            if (!IsHandleCreated) CreateHandle();
            BeginInvoke(new MethodInvoker(delegate
            {
                if (FlashCall != null) FlashCall("OutputInfo", new object[] { info });
            }));
        }

        protected override void Dispose(bool disposing)
        {
            if (_Application != null) Stubs.MediaServer.Unpublish(_Application, _Nid);
            _Application = null;
            base.Dispose(disposing);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}

namespace Flash.External
{
    public delegate object ExternalInterfaceCallEventHandler(object sender, ExternalInterfaceCallEventArgs e);

    public class ExternalInterfaceCall
    {
        public string FunctionName;
        public object[] Arguments;
    }

    public class ExternalInterfaceCallEventArgs : EventArgs
    {
        public ExternalInterfaceCall FunctionCall;
    }

    public class ExternalInterfaceProxy
    {
        private readonly MiviLix.CysabexFlashObj _Flash;

        public event ExternalInterfaceCallEventHandler ExternalInterfaceCall;

        public ExternalInterfaceProxy(MiviLix.CysabexFlashObj flash)
        {
            _Flash = flash;
            _Flash.FlashCall += delegate (string functionName, object[] arguments)
            {
                if (ExternalInterfaceCall == null) return;
                ExternalInterfaceCallEventArgs e = new ExternalInterfaceCallEventArgs();
                e.FunctionCall = new ExternalInterfaceCall();
                e.FunctionCall.FunctionName = functionName;
                e.FunctionCall.Arguments = arguments;
                ExternalInterfaceCall(this, e);
            };
        }

        public object Call(string functionName, params object[] arguments)
        {
            return _Flash.CallFunction(functionName, arguments);
        }
    }
}
