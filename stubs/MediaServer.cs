// Stand-in for the RTMP media server (Flash Media Server, application "CysabexMeeting" on port 1935) that the
// meeting movie publishes its camera/microphone stream to and plays the other participants' streams from.
// There is no media server here and nothing goes over the network: Connect accepts an rtmp:// address and
// names the application, and the streams published per application are kept in memory.
using System;
using System.Collections.Generic;

namespace Stubs
{
    internal static class MediaServer
    {
        private static readonly Dictionary<string, HashSet<string>> _Streams = new Dictionary<string, HashSet<string>>();

        /// <summary>Connects to "rtmp://host[:port]/application"; returns "host:port/application", or null.</summary>
        internal static string Connect(string url)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.Scheme != "rtmp" || uri.AbsolutePath.Trim('/') == "") return null;
            return uri.Host + ":" + (uri.Port > 0 ? uri.Port : 1935) + "/" + uri.AbsolutePath.Trim('/');
        }

        internal static void Publish(string application, string stream)
        {
            lock (_Streams)
            {
                if (!_Streams.ContainsKey(application)) _Streams[application] = new HashSet<string>();
                _Streams[application].Add(stream);
            }
        }

        internal static void Unpublish(string application, string stream)
        {
            lock (_Streams)
            {
                if (_Streams.ContainsKey(application)) _Streams[application].Remove(stream);
            }
        }
    }
}
