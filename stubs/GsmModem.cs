// Stand-in for the GSM modem (the SMS device on a serial port) that the SMS server plug-in (DrabeTraServer) sends and
// receives text messages through. There is no modem here: a sent SMS is appended as the line "mobile<TAB>text" to
// GsmModem/sent.txt beside the program, and a file dropped into GsmModem/inbox/ (first line the sender's mobile, the
// rest the text) is taken as a received SMS, raised through Received and deleted.
using System;
using System.IO;
using System.Text;
using System.Threading;

namespace Stubs
{
    internal static class GsmModem
    {
        /// <summary>A received SMS: sender's mobile, text.</summary>
        internal static event Action<string, string> Received;

        private static FileSystemWatcher _Inbox;
        private static readonly object _SentLock = new object();

        private static string Folder
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "GsmModem"); }
        }

        internal static bool Open()
        {
            if (_Inbox != null) return true;
            string inbox = Directory.CreateDirectory(Path.Combine(Folder, "inbox")).FullName;
            _Inbox = new FileSystemWatcher(inbox, "*");
            _Inbox.Created += (s, e) => ThreadPool.QueueUserWorkItem(o => Receive(e.FullPath));
            _Inbox.EnableRaisingEvents = true;
            return true;
        }

        internal static void Close()
        {
            if (_Inbox == null) return;
            _Inbox.Dispose();
            _Inbox = null;
        }

        internal static bool Send(string mobile, string text)
        {
            lock (_SentLock)
            {
                File.AppendAllText(Path.Combine(Folder, "sent.txt"), mobile + "\t" + text.Replace("\r", "").Replace("\n", " ") + "\n", Encoding.UTF8);
            }
            return true;
        }

        private static void Receive(string file)
        {
            Thread.Sleep(300); // let the writer finish
            string[] lines;
            try
            {
                lines = File.ReadAllText(file, Encoding.UTF8).Replace("\r", "").Split(new[] { '\n' }, 2);
                File.Delete(file);
            }
            catch
            {
                return;
            }
            Action<string, string> h = Received;
            if (h != null && lines.Length == 2) h(lines[0].Trim(), lines[1].TrimEnd('\n'));
        }
    }
}
