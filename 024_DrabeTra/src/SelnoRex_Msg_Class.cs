/*
 * Takes commands from other local programs and passes each one to the plugin held in MT, which
 * opens a user's message form, sends a text message or sends a file. Commands arrive in two ways:
 * as *.sisenmsg files dropped into a MsgCommand subfolder, or as JSON POST requests to a listener
 * on the loopback address. Strat sets up both channels. Each HTTP request runs on its own
 * background thread, and each file runs on a thread-pool thread. MT must be assigned before any
 * command arrives, because both paths use it directly.
 */
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Text;
using Newtonsoft.Json.Linq;
using PriteTix;

namespace DrabeTra
{
    public class SelnoRex_Msg_Class
    {
        /// <summary>
        /// The plugin that every command is sent to. Both channels share it, and it is read from
        /// worker threads.
        /// </summary>
        public static SelnoRex_ASystemMsg_Plugins MT;
        public static FileSystemWatcher _MsgWatcher;
        public static HttpListener _httpListerner;
        public static void Strat()
        {
            try
            {
                // Switching off and disposing any earlier watcher lets Strat run again without two
                // watchers firing for the same file.
                if (_MsgWatcher != null)
                {
                    _MsgWatcher.EnableRaisingEvents = false;
                    _MsgWatcher.Dispose();
                }
                string folder = Path.Combine(SelnoRex_ASystemMsg_Plugins.GetMsgFolder, "MsgCommand");
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                // Only Created events are handled, so changing a file that already exists does not
                // run it again.
                _MsgWatcher = new FileSystemWatcher(folder, "*.sisenmsg");
                _MsgWatcher.Created += _MsgWatcher_Created;
                _MsgWatcher.EnableRaisingEvents = true;
            }
            catch
            {

            }
            // The listener has its own try block, so if the watcher setup fails, HTTP still
            // starts, and the other way round.
            try
            {
                _httpListerner = new HttpListener();
                _httpListerner.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                _httpListerner.Prefixes.Add("http://127.0.0.1:49876/SelnoRex_MsgService/");
                _httpListerner.Start();
                WaitingConnect();
            }
            catch
            {

            }
        }

        /// <summary>
        /// Queues one asynchronous accept. ListenerCallback calls this again after every request,
        /// so there is always one pending accept.
        /// </summary>
        private static void WaitingConnect()
        {
            try
            {
                _httpListerner.BeginGetContext(ListenerCallback, _httpListerner);
            }
            catch
            {
            }
        }

        private static void ListenerCallback(IAsyncResult result)
        {
            try
            {
                var listener = _httpListerner.EndGetContext(result);
                Thread thread = new Thread(DoWebWork) { IsBackground = true };
                thread.Start(listener);                
            }
            catch
            {
            }
            // This call sits outside the try block, so the accept loop goes on even when
            // EndGetContext throws.
            WaitingConnect();
        }

        private static void DoWebWork(object obj)
        {
            try
            {
                var context = obj as HttpListenerContext;
                // Any request that is not a POST, and any POST with an Origin header, gets an
                // empty 200 reply and runs no command.
                string methodtype = context.Request.HttpMethod.ToUpper();
                if (methodtype == "POST" && context.Request.Headers["Origin"] == null)//网页（带 Origin）发来的命令不执行
                {
                    DoPOST(context);
                    return;
                }
                ResponseResultOnlyText(context, "");
            }
            catch
            {


            }
        }

        private static void DoPOST(HttpListenerContext context)
        {
            try
            {
                var request = context.Request;
                if (!request.HasEntityBody)
                {
                    ResponseResultOnlyText(context, "");
                    return;
                }
                MemoryStream ms = new MemoryStream();
                int szread = 0;
                int s;
                // Reads the body in 5120-byte chunks until Read returns 0. The last zero-length
                // write adds nothing.
                using (Stream sm = request.InputStream)
                {
                    do
                    {
                        byte[] rt = new byte[5120];
                        s = sm.Read(rt, 0, rt.Length);
                        ms.Write(rt, 0, s);
                        szread += s;
                    } while (s > 0);
                }
                byte[] data = ms.ToArray();
                // The body is always decoded as UTF-8, whatever encoding the request declares.
                string jsonTxt = Encoding.UTF8.GetString(data, 0, data.Length);
                DoPostCommand(context, jsonTxt);
            }
            catch (Exception ex)
            {
                // Read or decode errors go back to the caller as the response text, still with
                // status 200.
                ResponseResultOnlyText(context, ex.Message);
                return;
            }
        }

        private static void DoPostCommand(HttpListenerContext context, string jsontxt)
        {
            JObject jobj = null;
            try
            {
                jobj = JObject.Parse(jsontxt);
            }
            catch (Exception ex)
            {
                ResponseResultOnlyText(context, ex.Message);
                return;
            }
            // Cmd is lowercased, so "Msg" and "MSG" both pick the msg case. An example body is
            // {"Cmd":"msg","ToUserNo":"1001","Msg":"hi"}.
            string cmd = jobj["Cmd"].ToString().ToLower();
            switch (cmd)
            {
                case "openuserno":
                    {
                        string touserno = jobj["ToUserNo"].ToString();
                        MT.OpenUserMsgForm(touserno);
                    }
                    break;
                case "msg":
                    {
                        string touserno = jobj["ToUserNo"].ToString();
                        string msg = jobj["Msg"].ToString();
                        // Builds a direct user-to-user message from the current user. The same
                        // text is carried as UTF-8 bytes and as Detail.
                        CysabexSendEventArgs sendmsg = new CysabexSendEventArgs();
                        sendmsg.ToUserID = touserno;
                        sendmsg.SenderID = MT._UserNo;
                        sendmsg.SendBytes = Encoding.UTF8.GetBytes(msg);
                        sendmsg.SendToType = CysabexSendtoType.SendToUser;
                        sendmsg.IsMsg = true;
                        sendmsg.Detail = msg;
                        MT.SendMsg(sendmsg);
                    }
                    break;
                case "file":
                    {
                        string touserno = jobj["ToUserNo"].ToString();
                        string file = jobj["File"].ToString();
                        MT.SendFile(touserno, file);
                    }
                    break;
            }
            // "0" is sent after any command that reaches this point, including a Cmd that matches
            // no case.
            ResponseResultOnlyText(context, "0");
        }

        /// <summary>
        /// Every reply has status 200 and a JSON content type, with the given text as the body. A
        /// null value becomes an empty body, and write errors are ignored.
        /// </summary>
        private static void ResponseResultOnlyText(HttpListenerContext context, string value)
        {
            try
            {
                if (value == null) { value = ""; }
                context.Response.ContentType = "application/Json";
                context.Response.ContentEncoding = System.Text.Encoding.UTF8;
                context.Response.StatusCode = (int)HttpStatusCode.OK;
                using (Stream sm = context.Response.OutputStream)
                {
                    StreamWriter sw = new StreamWriter(sm);
                    sw.Write(value);
                    // Closing the writer flushes the text into the output stream before the
                    // response itself is closed.
                    sw.Close();
                }
                context.Response.Close();
            }
            catch { }
        }

        public static void Stop()
        {

        }

        private static void _MsgWatcher_Created(object sender, FileSystemEventArgs e)
        {
            try
            {
                // The work is moved off the watcher's event thread so the one-second wait in
                // DoWork does not hold it up.
                ThreadPool.QueueUserWorkItem(DoWork, e.FullPath);
            }
            catch { }
        }

        private static void DoWork(object obj)
        {
            try
            {
                // Created fires as soon as the file appears, so this pause gives the writer time
                // to finish before the file is read.
                Thread.Sleep(1000);
                string file = obj.ToString();
                // Line one is the command code, line two the user number, and line three the file
                // path or message text. Carriage returns are removed so CRLF and LF files split
                // the same way. For example, "3\r\n1001\r\nhello" becomes ["3","1001","hello"] and
                // sends "hello" to 1001.
                string[] cmds = File.ReadAllText(file, Encoding.UTF8).Replace("\r", "").Split('\n');
                // The file is deleted before the command is dispatched. If it has fewer lines than
                // the code needs, the indexing throws, the catch ends the work, and the file is
                // already gone.
                File.Delete(file);
                string usrno = cmds[1];
                switch (cmds[0])
                {
                    case "1"://Open User Msg Form
                        MT.OpenUserMsgForm(usrno);
                        break;
                    case "2"://SendFile
                        string sendfile = cmds[2];
                        MT.SendFile(usrno, sendfile);
                        break;
                    case "3"://SendMsg
                        CysabexSendEventArgs sendmsg = new CysabexSendEventArgs();
                        sendmsg.ToUserID = usrno;
                        sendmsg.SenderID = MT._UserNo;
                        sendmsg.SendBytes = Encoding.UTF8.GetBytes(cmds[2]);
                        sendmsg.SendToType = CysabexSendtoType.SendToUser;
                        sendmsg.IsMsg = true;
                        sendmsg.Detail = cmds[2];
                        MT.SendMsg(sendmsg);
                        break;
                    // Unknown codes do nothing, but their file has already been deleted.
                    default:
                        break;
                }
            }
            catch
            {

            }
        }

    }
}
