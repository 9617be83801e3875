/*
 * Runs an embedded HTTP endpoint on port 9671 under the path /SelnoRex_WebService/ and routes each
 * request by its Cmd query parameter. Start creates the shared static HttpListener and arms one
 * asynchronous accept. Each finished accept hands its context to a new background thread running
 * DoWork, then arms the next accept, so requests are handled concurrently. POST bodies are read as
 * UTF-8 JSON and dispatched to PostHttpClass, whose return value is written back as text; GET
 * query strings are folded into a JSON object and dispatched to GetHttpClass, which is handed the
 * context. A GET path naming an existing file under SelnoRex-Mobile-WebService, outside its
 * UserTemp subfolder, is sent back as raw bytes instead, and most failures are answered with short
 * code strings such as "POST:ERROR00002".
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Net;
using System.Web;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;
using System.Security.Cryptography;

using IxvaVio;

namespace BribeLix
{
    /// <summary>
    /// Holds no per-instance state: the listener lives in a static field, and every handler gets
    /// what it needs through the HttpListenerContext argument, so one instance serves every request
    /// thread.
    /// </summary>
    public class SelnoRex_Sub_Http_Service
    {
        /// <summary>
        /// Static, so it is shared by every instance; each Start call replaces it, and Stop,
        /// WaitingConnect and ListenerCallback all act on whichever listener was assigned last.
        /// </summary>
        private static HttpListener _httpListerner;

        public SelnoRex_Sub_Http_Service()
        {
        }
        /// <summary>
        /// Returns the HttpServiceTemp folder under the application base directory, creating it
        /// first if it does not exist yet, so callers can write into the returned path straight
        /// away.
        /// </summary>
        private string GetTempFolder()
        {
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "HttpServiceTemp");
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            return folder;
        }
        /// <summary>
        /// Returns true once the listener is listening and the first accept is armed; any exception
        /// on the way is swallowed and reported only as false, with no detail kept.
        /// </summary>
        public bool Start()
        {
            try
            {
                // A fresh listener is created on every call and overwrites the static field, so a
                // second Start leaves the earlier listener unreachable through this class.
                _httpListerner = new HttpListener();
                // Anonymous means clients are never asked for credentials; any identity check is
                // left to the commands themselves.
                _httpListerner.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                _httpListerner.Prefixes.Add("http://*:" + 9671.ToString() + "/SelnoRex_WebService/");

                // Start throws if the prefix cannot be registered, for example when the port is in
                // use or the reservation is missing; that lands in the empty catch and the method
                // returns false.
                _httpListerner.Start();
                // Arms the first accept; from then on ListenerCallback keeps the loop going by
                // arming the next accept itself.
                this.WaitingConnect();
                return true;
            }
            catch
            {
            }
            return false;
        }
        /// <summary>
        /// Must only run after Start has assigned the static listener; with the field still null
        /// this call throws, because nothing here checks for it.
        /// </summary>
        public void Stop()
        {
            _httpListerner.Stop();
        }
        /// <summary>
        /// BeginGetContext returns at once and calls ListenerCallback on a thread-pool thread when
        /// a request arrives; only one accept is armed at a time.
        /// </summary>
        private void WaitingConnect()
        {
            try
            {
                // The listener is passed as the async state, but the callback reads the static
                // field instead. Once the listener is stopped this call throws, and the empty
                // catch ends the accept loop without a trace.
                _httpListerner.BeginGetContext(new AsyncCallback(this.ListenerCallback), _httpListerner);
            }
            catch
            {
            }
        }
        /// <summary>
        /// Completes one accept, starts a handler thread for it and re-arms the listener, so
        /// accepting never waits for a handler to finish.
        /// </summary>
        private void ListenerCallback(IAsyncResult result)
        {
            try
            {
                // After Stop, EndGetContext throws; the catch swallows that, and the re-arm below
                // then fails quietly inside WaitingConnect, which is how the loop ends.
                HttpListenerContext context1 = _httpListerner.EndGetContext(result);

                // One dedicated thread per request, so a slow handler, such as a large download or
                // a long database call in a command class, cannot hold up the next accept.
                Thread thread = new Thread(new ParameterizedThreadStart(this.DoWork));
                // Background threads do not keep the process alive, so requests still running when
                // the application exits are cut off.
                thread.IsBackground = true;
                thread.Start(context1);
            }
            catch
            {
            }
            // Sits outside the try so that the next accept is armed even when EndGetContext or
            // thread creation throws for this request.
            this.WaitingConnect();
        }

        /// <summary>
        /// Chooses between command dispatch and static file download by HTTP method and path; any
        /// exception that escapes aborts the response instead of writing an error body.
        /// </summary>
        private void DoWork(object obj)
        {
            try
            {
                // The as cast yields null for anything other than a context; the next line then
                // throws, and the catch handles that case too.
                HttpListenerContext context = obj as HttpListenerContext;

                // ToUpper makes the method test case-insensitive, so "post" and "POST" both reach
                // DoPOST.
                if (context.Request.HttpMethod.ToUpper() == "POST")
                {
                    this.DoPOST(context);
                }
                else if (context.Request.HttpMethod.ToUpper() == "GET")
                {
                    // Removes every occurrence of the service prefix, not only the leading one,
                    // and drops the query string. For example,
                    // "/SelnoRex_WebService/SelnoRex-Mobile-WebService/a%20b.html?x=1" becomes
                    // "SelnoRex-Mobile-WebService/a%20b.html".
                    string relativePath = context.Request.RawUrl.Replace("/SelnoRex_WebService/", "").Split("?".ToCharArray())[0];
                    // Decoding turns %20 into a space, giving "SelnoRex-Mobile-WebService/a
                    // b.html", which matches the file name on disk.
                    relativePath = HttpUtility.UrlDecode(relativePath);
                    string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelnoRex-Mobile-WebService");
                    // The path is joined to the base directory, not to the served folder, so a
                    // request must itself start with "SelnoRex-Mobile-WebService/" to pass the
                    // check below. A rooted relative path makes Path.Combine return it unchanged,
                    // and IsInsideFolder then judges it as given.
                    string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, relativePath);
                    // All three conditions must hold: the normalized path lies inside the served
                    // folder, it is not inside that folder's UserTemp subfolder, and it names an
                    // existing file. Anything else, including a directory or a missing file, falls
                    // through to command handling.
                    if (IsInsideFolder(folder, path) && !IsInsideFolder(Path.Combine(folder, "UserTemp"), path) && File.Exists(path))
                    {
                        this.DoDownload(context, path);
                    }
                    else
                    {
                        // A GET that carries only "?Cmd=..." with no file path ends up here,
                        // because the bare base directory is not inside the served folder.
                        this.DoGET(context);
                    }
                }
                else
                {
                    // Any other method, such as OPTIONS, PUT or HEAD, gets an empty 200 response
                    // that carries the CORS header and nothing else.
                    this.ResponseResultOnlyText(context, "");
                }
            }
            catch 
            {
                // Aborting closes the connection at once, so the client is not left waiting on a
                // response that will never be written. The inner try covers a null context or a
                // response that is already closed.
                try
                {
                    (obj as HttpListenerContext).Response.Abort();
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Reads the whole request body into memory, decodes it as UTF-8 and hands it, together
        /// with the Cmd query value, to DoPostCommand; the catch also covers every exception thrown
        /// inside DoPostCommand.
        /// </summary>
        private void DoPOST(HttpListenerContext context)
        {
            try
            {
                HttpListenerRequest request = context.Request;
                // A POST with no body is refused with POST:ERROR00001 before anything is read,
                // even for commands that need no parameters.
                if (request.HasEntityBody == false)
                {
                    ResponseResultOnlyText(context, "POST:ERROR00001");
                    return;
                }
                // Collects the body so that it can be decoded in one piece; decoding chunk by
                // chunk could split a multi-byte UTF-8 character across two reads.
                MemoryStream bodyStream = new MemoryStream();

                int readLen;

                readLen = 0;
                byte[] tbyte; int i;
                using (System.IO.Stream incomingPostStream = request.InputStream)
                {
                    // Loops until Read returns 0, which marks the end of the body. The last pass
                    // writes zero bytes, which changes nothing, and a fresh buffer is allocated on
                    // every pass.
                    do
                    {
                        //开始读取数据
                        tbyte = new byte[1024 * 5];//大小个人可以随便修改
                        i = incomingPostStream.Read(tbyte, 0, tbyte.Length);//一次最多充客户端接受1024*5字节的数据
                        bodyStream.Write(tbyte, 0, i);
                        readLen += i;
                    } while (i > 0);
                }
                // The command name comes from the URL query, not from the body, so a POST must be
                // sent to a URL such as ".../SelnoRex_WebService/?Cmd=ClientUserLogin". Without it
                // the value is null, and the switch sends null to its default case.
                string CommandStr = context.Request.QueryString["Cmd"];
                byte[] buffer = bodyStream.ToArray();
                // The body is taken to be UTF-8 JSON; a byte-order mark, if present, stays in the
                // string and can make JObject.Parse fail later.
                string incomingPostJsonStr = System.Text.Encoding.UTF8.GetString(buffer, 0, buffer.Length);
                this.DoPostCommand(context, CommandStr, incomingPostJsonStr);
            }
            catch(Exception ex)
            {
                // Reached for read failures and also for failures inside a command: a missing JSON
                // key, a failed int, bool or DateTime parse, or an exception from PostHttpClass.
                // The full exception text is logged before the generic code is returned.
                IxvaVio.IxvaVio.Write_LogFile("DoPOST:" + ex.ToString());
                ResponseResultOnlyText(context, "POST:ERROR00002");
            }

        }

        //处理GET请求的接口
        private void DoGET(HttpListenerContext context)
        {
            try
            {
                // Read here only to choose the command; the same Cmd pair is also copied into the
                // JSON text below like any other parameter.
                string CommandStr = context.Request.QueryString["Cmd"];
                string jsontxt=null;
                // ParseQueryString URL-decodes names and values, so "userNo=a%20b" arrives as "a
                // b". A key repeated in the query gives one entry whose value is the parts joined
                // by commas.
                NameValueCollection nv=HttpUtility.ParseQueryString(context.Request.Url.Query);
                // For "?Cmd=Login&userNo=7&userPass=x" the loop builds
                // "Cmd":"Login","userNo":"7","userPass":"x"; a comma goes between pairs but not
                // after the last one.
                for(int i=0;i<nv.Count;i++)
                {
                    string valuekey = nv.Keys[i];
                    // Every value becomes a JSON string, and names and values are copied as text
                    // without escaping; numbers and booleans arrive as strings and are parsed
                    // again by the command cases.
                    jsontxt += "\""+ valuekey + "\":\"" + nv.Get(valuekey)+"\"";
                    if (i < nv.Count-1)
                    {
                        jsontxt += ",";
                    }
                }
                // With no query parameters, jsontxt is still null, and concatenating null gives
                // "{}", an empty object.
                jsontxt = "{" + jsontxt + "}";
                DoGetCommand(context, CommandStr,jsontxt);
            }
            catch
            {
                // Catches exceptions from DoGetCommand as well, such as a missing key or a failed
                // parse, and answers them with Get:ERROR00003.
                ResponseResultOnlyText(context, "Get:ERROR00003");
            }
        }
        /// <summary>
        /// Decides whether a path lies strictly below a base folder after both are normalized; any
        /// failure to resolve a path counts as outside.
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            try
            {
                // The separator appended at the end stops a sibling such as
                // "SelnoRex-Mobile-WebServiceX" from matching by prefix, and it also means the
                // base folder itself does not count as inside.
                string root = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                // GetFullPath resolves "." and ".." segments, so
                // "SelnoRex-Mobile-WebService/../x.txt" becomes a path directly under the base
                // directory and fails the prefix test.
                string full = Path.GetFullPath(path);
                // The comparison ignores case, matching how Windows treats file names, so
                // "selnorex-mobile-webservice/a.html" is accepted as well.
                return full.StartsWith(root, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                // Paths that GetFullPath rejects, for example ones with invalid characters, are
                // reported as outside rather than passing the exception up.
                return false;
            }
        }
        /// <summary>
        /// Loads the entire file into memory before sending it, so memory use grows with file size.
        /// A read failure is not caught here and ends in the aborted response in DoWork.
        /// </summary>
        private void DoDownload(HttpListenerContext context, string filepath)
        {
            byte[] bytes = File.ReadAllBytes(filepath);
            ResponseResultFile(context, bytes);
        }


        /// <summary>
        /// Writes one text response and closes it; every POST result and every error code in this
        /// class goes out through this method.
        /// </summary>
        private void ResponseResultOnlyText(HttpListenerContext context, string value)
        {
            try
            {
                // Some command results may be null, and writing null is turned into an empty body
                // here, so the caller never has to check.
                if (value == null)
                {
                    value = "";
                }
                // The wildcard origin lets browser pages served from any origin read the response,
                // which the mobile web pages rely on when they call this port directly.
                context.Response.Headers.Add("Access-Control-Allow-Origin", "*");
                // The content type always says JSON, even when the body is a plain code such as
                // "Post:ERROR00005" or a bare "True".
                context.Response.ContentType = "application/Json";
                context.Response.ContentEncoding = Encoding.UTF8;
                context.Response.StatusCode = 200;
                // Closing the StreamWriter flushes it and also closes the output stream; the using
                // block then disposes that stream a second time, which has no further effect.
                using (System.IO.Stream postStream = context.Response.OutputStream)
                {
                    // StreamWriter without an encoding argument writes UTF-8 without a byte-order
                    // mark, matching the ContentEncoding set above.
                    StreamWriter w = new StreamWriter(postStream);
                    w.Write(value);//注意：这里对换行换格式都保留了；适合返回格式原样保留的
                    w.Close();
                }
                // Close sends the response and releases the context. If the response was already
                // sent, for example by a second call on the same context, the empty catch swallows
                // the resulting exception.
                context.Response.Close();
            }
            catch
            {
            }            
        }
        /// <summary>
        /// Sends raw file bytes with status 200 and the CORS header; no content type is set, so
        /// clients must work out the file type themselves.
        /// </summary>
        private void ResponseResultFile(HttpListenerContext context, byte[] value)
        {
            try
            {
                context.Response.Headers.Add("Access-Control-Allow-Origin", "*");                
                context.Response.StatusCode = 200;
                using (System.IO.Stream postStream = context.Response.OutputStream)
                {                    
                    // Writes the whole array in one call; a client that disconnects midway raises
                    // an exception that the empty catch swallows.
                    postStream.Write(value, 0, value.Length);
                }
                context.Response.Close();
            }
            catch
            {
            }
        }

        //POST请求的处理
        private void DoPostCommand(HttpListenerContext context, string cmd,string jsontxt)
        {
            // Stays null when the body is not valid JSON; commands that need no parameters still
            // work then, and any case that indexes jsondata throws, which DoPOST answers with
            // POST:ERROR00002.
            JObject jsondata=null;
            try
            {
               jsondata = JObject.Parse(jsontxt);
            }
            catch
            {
            }
            // A new command object is created for every request, so no state carries over between
            // requests through this object.
            PostHttpClass PostHttpobj = new PostHttpClass();
            string result = "";
            // Command names match exactly and case-sensitively. A missing key in jsondata yields
            // null, and calling ToString on it throws, so every key a case reads is required.
            switch (cmd)
            {
                // Parameterless commands like this one ignore the body's content, though DoPOST
                // still insists that a body is present.
                case "ClientIsCreateUser":
                    {
                        result = PostHttpobj.ClientIsCreateUser();
                        break;
                    }
                case "GetClientRegisterIsAccess":
                    {
                        result = PostHttpobj.GetClientRegisterIsAccess();
                        break;
                    }
                case "ClientUserLogin":
                    {
                        // Appending "" turns a null return into an empty string; cases that end in
                        // .ToString() instead need a non-null return and would throw on null.
                        result = PostHttpobj.ClientUserLogin(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["user_online"].ToString(), jsondata["user_mac"].ToString(), jsondata["computerName"].ToString(), jsondata["version"].ToString())+"";
                        break;
                    }
                case "ClientGetUserNo":
                    {
                        result = PostHttpobj.ClientGetUserNo(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientSetUserOutline":
                    {
                        result = PostHttpobj.ClientSetUserOutline(jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserSetIpAddress":
                    {
                        result = PostHttpobj.ClientUserSetIpAddress(jsondata["userNo"].ToString(), jsondata["ip"].ToString()).ToString();
                        break;
                    }
                case "ClientUserLogoff":
                    {
                        result = PostHttpobj.ClientUserLogoff(jsondata["userNo"].ToString(), jsondata["userPass"].ToString()).ToString();
                        break;
                    }
                case "ClientCreateNewUser":
                    {
                        // UserSex and UserAge must be whole numbers in text form; a value such as
                        // "abc" throws FormatException and the client gets POST:ERROR00002.
                        result = PostHttpobj.ClientCreateNewUser(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["UserTName"].ToString(), int.Parse(jsondata["UserSex"].ToString()), int.Parse(jsondata["UserAge"].ToString()), jsondata["UserZW"].ToString(),jsondata["WorkGroupId"].ToString()).ToString();
                        break;
                    }
                case "ClientUserTest":
                    {
                        result = PostHttpobj.ClientUserTest(jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientSetUserOnline":
                    {
                        result = PostHttpobj.ClientSetUserOnline(jsondata["userNo"].ToString(), jsondata["user_online"].ToString(), jsondata["user_mac"].ToString(), jsondata["computerName"].ToString(), jsondata["version"].ToString(),jsondata["clientIp"].ToString()).ToString();
                        break;
                    }
                case "ClientGetMyInfo":
                    {
                        result = PostHttpobj.ClientGetMyInfo(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientModifyUserDetail":
                    {
                        result = PostHttpobj.ClientModifyUserDetail(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["Detail"].ToString()).ToString();
                        break;
                    }
                case "ClientGetMyInfoModifyStr":
                    {
                        result = PostHttpobj.ClientGetMyInfoModifyStr(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientModifyUserInfo":
                    {
                        // UserSex and UserAge are passed on as strings here, unlike the
                        // ClientCreateNewUser case, which parses them to int first.
                        result = PostHttpobj.ClientModifyUserInfo(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["UserTName"].ToString(), jsondata["UserDetail"].ToString(), jsondata["UserTel"].ToString(), jsondata["UserMobile"].ToString(), jsondata["UserEmail"].ToString(), jsondata["UserSex"].ToString(), jsondata["UserZW"].ToString(), jsondata["UserRemark"].ToString(), jsondata["UserAddress"].ToString(), jsondata["UserWebSite"].ToString(), jsondata["UserAge"].ToString()).ToString();
                        break;
                    }
                case "ClientModifyUserPassword":
                    {
                        result = PostHttpobj.ClientModifyUserPassword(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["newPass"].ToString()).ToString();
                        break;
                    }
                case "ClientSearchUserList":
                    {
                        // bool.Parse accepts only "true" or "false", in any letter case; "1" or
                        // "0" throws. startNum and endNum must parse as int.
                        result = PostHttpobj.ClientSearchUserList(jsondata["userNo"].ToString(), jsondata["userName"].ToString(), bool.Parse(jsondata["userOnline"].ToString()), int.Parse(jsondata["startNum"].ToString()), int.Parse(jsondata["endNum"].ToString())) + "";
                        break;
                    }
                case "ClientSearchUserList1":
                    {
                        // This variant searches by work group and contact fields rather than by
                        // user number, and needs all nine keys to be present, even where a value
                        // is empty.
                        result = PostHttpobj.ClientSearchUserList1(jsondata["workGroup"].ToString(), int.Parse(jsondata["userSex"].ToString()), jsondata["userTel"].ToString(), jsondata["userMobile"].ToString(), jsondata["userZW"].ToString(), jsondata["userMail"].ToString(), bool.Parse(jsondata["userOnline"].ToString()), int.Parse(jsondata["startNum"].ToString()), int.Parse(jsondata["endNum"].ToString()));
                        break;
                    }
                case "ClientSearchUserList2":
                    {
                        result = PostHttpobj.ClientSearchUserList2(jsondata["workGroup"].ToString(), jsondata["userNo"].ToString(), jsondata["userName"].ToString()) + "";
                        break;
                    }
                case "ClientSearchUserList3":
                    {
                        result = PostHttpobj.ClientSearchUserList3(jsondata["searchtxt"].ToString())+"";
                        break;
                    }
                case "ClientGetAllUserList":
                    {
                        // This command reads the key "pass", not "userPass" as most other commands
                        // do.
                        result = PostHttpobj.ClientGetAllUserList(jsondata["userNo"].ToString(), jsondata["pass"].ToString())+"";
                        break;
                    }
                case "ClientGetOnlineUserList":
                    {
                        result = PostHttpobj.ClientGetOnlineUserList(int.Parse(jsondata["startNum"].ToString()), int.Parse(jsondata["endNum"].ToString())) + "";
                        break;
                    }
                case "ClientGetOnlineUserList1":
                    {
                        result = PostHttpobj.ClientGetOnlineUserList1() + "";
                        break;
                    }
                case "ClientGetOnlineUserListCount":
                    {
                        result = PostHttpobj.ClientGetOnlineUserListCount().ToString();
                        break;
                    }
                case "ClientGetUserListCount":
                    {
                        result = PostHttpobj.ClientGetUserListCount().ToString();
                        break;
                    }
                case "ClientUserFriendGetReset":
                    {
                        result = PostHttpobj.ClientUserFriendGetReset(jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientModifyFriendRemarkName":
                    {
                        result = PostHttpobj.ClientModifyFriendRemarkName(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["RemarkName"].ToString()).ToString();
                        break;
                    }
                case "ClientModifyFriendOtherSet":
                    {
                        result = PostHttpobj.ClientModifyFriendOtherSet(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["onlinePrompt"].ToString(), jsondata["stopMessage"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendGetList":
                    {
                        result = PostHttpobj.ClientUserFriendGetList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientUserFriendGetList1":
                    {
                        // Assigned without + "" or ToString, so a null return is only turned into
                        // an empty body by ResponseResultOnlyText.
                        result =PostHttpobj.ClientUserFriendGetList1(jsondata["userNo"].ToString(),jsondata["FriendGroupId"].ToString());
                        break;
                    }
                case "ClientUserFriendGetOnlineList":
                    {
                        result =PostHttpobj.ClientUserFriendGetOnlineList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientUserFriendGetSubList":
                    {
                        result = PostHttpobj.ClientUserFriendGetSubList(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString()) + "";
                        break;
                    }
                case "ClientUserFriendGetGroupList":
                    {
                        result =PostHttpobj.ClientUserFriendGetGroupList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientUserFriendAdd":
                    {
                        result =PostHttpobj.ClientUserFriendAdd(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["FriendRemarkName"].ToString(), jsondata["FriendGroupId"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendDelete":
                    {
                        result =PostHttpobj.ClientUserFriendDelete(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendDelete1":
                    {
                        // IsOtherUser goes through bool.Parse, so the client must send a JSON true
                        // or false, or the text "true" or "false".
                        result =PostHttpobj.ClientUserFriendDelete1(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(),bool.Parse(jsondata["IsOtherUser"].ToString())).ToString();
                        break;
                    }
                case "ClientUserFriendGroupAdd":
                    {
                        result =PostHttpobj.ClientUserFriendGroupAdd(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["PFriendGroupId"].ToString(), jsondata["FriendGroupName"].ToString(), jsondata["FriendGroupSort"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendGroupModify":
                    {
                        result = PostHttpobj.ClientUserFriendGroupModify(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["PFriendGroupId"].ToString(), jsondata["FriendGroupName"].ToString(), jsondata["FriendGroupSort"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendGroupDelete":
                    {
                        result =PostHttpobj.ClientUserFriendGroupDelete(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString()).ToString();
                        break;
                    }
                case "ClientGetFriendInfo":
                    {
                        result =PostHttpobj.ClientGetFriendInfo(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString())+"";
                        break;
                    }
                case "ClientGetUserOnlineState":
                    {
                        result =PostHttpobj.ClientGetUserOnlineState(jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendAddRequest":
                    {
                        // The requester's id, detail, remark name and target friend group all
                        // travel in this one request, together with the sender in userNo and the
                        // receiver in toUserNo.
                        result =PostHttpobj.ClientUserFriendAddRequest(jsondata["cid"].ToString(), jsondata["cDetail"].ToString(), jsondata["cRemarkName"].ToString(), jsondata["cFriendGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["toUserNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendSetRequest":
                    {
                        result =PostHttpobj.ClientUserFriendSetRequest(jsondata["cid"].ToString(), jsondata["cstate"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendSetRequest1":
                    {
                        result =PostHttpobj.ClientUserFriendSetRequest1(jsondata["cid"].ToString(), jsondata["cstate"].ToString(),jsondata["credetail"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendGetRequest":
                    {
                        result =PostHttpobj.ClientUserFriendGetRequest(jsondata["cid"].ToString(), jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientUserFriendGetRequest1":
                    {
                        result =PostHttpobj.ClientUserFriendGetRequest1(jsondata["userNo"].ToString(), bool.Parse(jsondata["IsSender"].ToString()))+"";
                        break;
                    }
                case "ClientUserFriendSetRequestFinish":
                    {
                        result =PostHttpobj.ClientUserFriendSetRequestFinish(jsondata["cid"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendSetRequestFinish1":
                    {
                        result =PostHttpobj.ClientUserFriendSetRequestFinish1(jsondata["cid"].ToString(),jsondata["cstate"].ToString()).ToString();
                        break;
                    }
                case "ClientUserFriendExist":
                    {
                        result = PostHttpobj.ClientUserFriendExist(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString()).ToString();
                        break;
                    }
                case "ClientModifyUserFriendGroup":
                    {
                        result = PostHttpobj.ClientModifyUserFriendGroup(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["FriendGroupId"].ToString()).ToString();
                        break;
                    }
                case "ClientGetUserServerName":
                    {
                        result = PostHttpobj.ClientGetUserServerName(jsondata["userNo"].ToString())+"";

                        break;
                    }
                case "ClientSetUserIconToImage":
                    {
                        result =PostHttpobj.ClientSetUserIconToImage(jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientGetUserIcon":
                    {
                        // Icon and photo data come back directly as the command's string result,
                        // with nothing added or changed here.
                        result = PostHttpobj.ClientGetUserIcon(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientGetUserPhoto":
                    {
                        result= PostHttpobj.ClientGetUserPhoto(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientSetUserIcon":
                    {
                        result =PostHttpobj.ClientSetUserIcon(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["icon"].ToString()).ToString();
                        break;
                    }
                case "ClientSetUserPhoto":
                    {
                        result = PostHttpobj.ClientSetUserPhoto(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["photo"].ToString()).ToString();
                        break;
                    }
                case "ClientGetUserWorkGroup":
                    {
                        result = PostHttpobj.ClientGetUserWorkGroup(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientGetUserWorkGroupId":
                    {
                        result = PostHttpobj.ClientGetUserWorkGroupId(jsondata["userNo"].ToString());
                        break;
                    }

                case "ClientGetUserWorkGroupRestrict":
                    {
                        result = PostHttpobj.ClientGetUserWorkGroupRestrict(jsondata["workGroupId"].ToString());
                        break;
                    }
                case "ClientGetUserWorkGroupInfo":
                    {
                        result = PostHttpobj.ClientGetUserWorkGroupInfo(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientGetWorkGroupList":
                    {
                        result = PostHttpobj.ClientGetWorkGroupList();
                        break;
                    }
                case "ClientGetWorkGroupUserList":
                    {
                        result = PostHttpobj.ClientGetWorkGroupUserList(jsondata["workGroupId"].ToString());
                        break;
                    }
                case "ClientGetWorkGroupUserListAll":
                    {
                        result = PostHttpobj.ClientGetWorkGroupUserListAll();
                        break;
                    }
                case "ClientGetWorkGroupOnlineUserCount":
                    {
                        result = PostHttpobj.ClientGetWorkGroupOnlineUserCount(jsondata["workGroupId"].ToString());
                        break;
                    }
                case "ClientGetUserConfig":
                    {
                        // ConfigItem names the setting to read; nothing here restricts which names
                        // are allowed, that is left to PostHttpClass.
                        result = PostHttpobj.ClientGetUserConfig(jsondata["userNo"].ToString(), jsondata["ConfigItem"].ToString())+"";
                        break;
                    }
                case "ClientSetUserConfig":
                    {
                        result =PostHttpobj.ClientSetUserConfig(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["ConfigItem"].ToString(), jsondata["ConfigItemValue"].ToString()).ToString();
                        break;
                    }
                case "ClientGetMappingPortServerList":
                    {
                        result = PostHttpobj.ClientGetMappingPortServerList();
                        break;
                    }
                case "ClientGetMsgIdList":
                    {
                        result = PostHttpobj.ClientGetMsgIdList(jsondata["userNo"].ToString(), jsondata["userPass"].ToString());
                        break;
                    }
                case "ClientGetMsgDetail":
                    {
                        result = PostHttpobj.ClientGetMsgDetail(jsondata["userNo"].ToString(), jsondata["CmdId"].ToString());
                        break;
                    }
                case "ClientDoBackMsg":
                    {
                        // This command reads the keys "username" and "pass" instead of "userNo"
                        // and "userPass", and its isMsgGroup flag goes through bool.Parse.
                        result =PostHttpobj.ClientDoBackMsg(jsondata["username"].ToString(), jsondata["pass"].ToString(), jsondata["msgid"].ToString(), bool.Parse(jsondata["isMsgGroup"].ToString())).ToString();
                        break;
                    }
                case "ClientGetDocumentServerListAll":
                    {
                        result =PostHttpobj.ClientGetDocumentServerListAll();
                        break;
                    }
                case "ClientGetDocumentServerList":
                    {
                        result =PostHttpobj.ClientGetDocumentServerList(jsondata["userNo"].ToString(),bool.Parse(jsondata["IsUserOrMsgGroup"].ToString()));
                        break;
                    }
                case "ClientGetNotifyServerList":
                    {
                        result =PostHttpobj.ClientGetNotifyServerList();
                        break;
                    }
                case "ClientUserSendFileToUser":
                    {
                        // SendIsFile and SendFileCount must parse as int, and this command, like
                        // the two below, reads "UserNo" with a capital U, not "userNo".
                        result =PostHttpobj.ClientUserSendFileToUser(jsondata["sendid"].ToString(),jsondata["ShowText"].ToString(), int.Parse(jsondata["SendIsFile"].ToString()), int.Parse(jsondata["SendFileCount"].ToString()), jsondata["UserNo"].ToString(), jsondata["FromUserNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserSendFileToGroupUser":
                    {
                        result =PostHttpobj.ClientUserSendFileToGroupUser(jsondata["sendid"].ToString(), jsondata["ShowText"].ToString(), jsondata["UserNo"].ToString(), jsondata["FromUserNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserSendFileRecv":
                    {
                        result =PostHttpobj.ClientUserSendFileRecv(jsondata["sendid"].ToString(), jsondata["UserNo"].ToString()).ToString();
                        break;
                    }
                case "ClientUserSendFileGetList":
                    {
                        result = PostHttpobj.ClientUserSendFileGetList(jsondata["UserNo"].ToString());
                        break;
                    }
                case "ClientMsgGroupCreate":
                    {
                        // msgGroupType must parse as int; the group id is chosen by the client and
                        // passed in as msgGroupId.
                        result =PostHttpobj.ClientMsgGroupCreate(jsondata["msgGroupId"].ToString(), jsondata["msgGroupName"].ToString(), jsondata["msgGroupDetail"].ToString(), int.Parse(jsondata["msgGroupType"].ToString()), jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupModify":
                    {
                        result = PostHttpobj.ClientMsgGroupModify(jsondata["msgGroupId"].ToString(), jsondata["msgGroupName"].ToString(), jsondata["msgGroupDetail"].ToString(), jsondata["msgGroupRemark"].ToString(), jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupSetName":
                    {
                        result =PostHttpobj.ClientMsgGroupSetName(jsondata["msgGroupId"].ToString(), jsondata["msgGroupName"].ToString(), jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupDel":
                    {
                        result =PostHttpobj.ClientMsgGroupDel(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupAddUserTo":
                    {
                        // userNolist is passed on unchanged as one string, and isAdmin must parse
                        // as int.
                        result =PostHttpobj.ClientMsgGroupAddUserTo(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["userNolist"].ToString(), int.Parse(jsondata["isAdmin"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupRemoveUser":
                    {
                        result =PostHttpobj.ClientMsgGroupRemoveUser(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["userNolist"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupSetUserIsAdmin":
                    {
                        result = PostHttpobj.ClientMsgGroupSetUserIsAdmin(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["userNolist"].ToString(), int.Parse(jsondata["isAdmin"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupSearchList":
                    {
                        result = PostHttpobj.ClientMsgGroupSearchList(jsondata["GroupName"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupGetListAll":
                    {
                        result =PostHttpobj.ClientMsgGroupGetListAll(int.Parse(jsondata["Grouptype"].ToString()))+"";
                        break;
                    }
                case "ClientMsgGroupGetList":
                    {
                        // The command name ClientMsgGroupGetList is served by the
                        // ClientMsgGroupGetListPro method.
                        result = PostHttpobj.ClientMsgGroupGetListPro(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupGetMsgList":
                    {
                        result =PostHttpobj.ClientMsgGroupGetMsgList(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupIsGroupUser":
                    {
                        result =PostHttpobj.ClientMsgGroupIsGroupUser(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupGetUserList":
                    {
                        result =PostHttpobj.ClientMsgGroupGetUserList(jsondata["msgGroupId"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupGetOnlineUserList":
                    {
                        result =PostHttpobj.ClientMsgGroupGetOnlineUserList(jsondata["msgGroupId"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupAddMsgTo":
                    {
                        // msgType must parse as int; the message id is supplied by the client in
                        // msgId.
                        result =PostHttpobj.ClientMsgGroupAddMsgTo(jsondata["msgGroupId"].ToString(), jsondata["msgId"].ToString(), jsondata["userNo"].ToString(), jsondata["msgDetail"].ToString(),int.Parse(jsondata["msgType"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupAddMsgToPro":
                    {
                        result =PostHttpobj.ClientMsgGroupAddMsgToPro(jsondata["msgGroupId"].ToString(), jsondata["msgId"].ToString(), jsondata["userNo"].ToString(), jsondata["msgDetail"].ToString(), int.Parse(jsondata["msgType"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupInfo":
                    {
                        result =PostHttpobj.ClientMsgGroupInfo(jsondata["msgGroupId"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupSetMsgPrompt":
                    {
                        result =PostHttpobj.ClientMsgGroupSetMsgPrompt(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), int.Parse(jsondata["ists"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupAddRequest":
                    {
                        result =PostHttpobj.ClientMsgGroupAddRequest(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["Detail"].ToString()).ToString();
                        break;
                    }
                case "ClientMsgGroupAddRequestSetState":
                    {
                        // cState must parse as int and settles the join request identified by cid.
                        result =PostHttpobj.ClientMsgGroupAddRequestSetState(jsondata["cid"].ToString(), jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["detail"].ToString(), int.Parse(jsondata["cState"].ToString())).ToString();
                        break;
                    }
                case "ClientMsgGroupAddRequestUserGet":
                    {
                        result=PostHttpobj.ClientMsgGroupAddRequestUserGet(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientMsgGroupAddRequestUserGet1":
                    {
                        result =PostHttpobj.ClientMsgGroupAddRequestUserGet1(jsondata["userNo"].ToString(),jsondata["cid"].ToString());
                        break;
                    }
                case "ClientMsgGroupAddRequestGet":
                    {
                        result = PostHttpobj.ClientMsgGroupAddRequestGet(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientRecordSoundSendTo":
                    {
                        result = PostHttpobj.ClientRecordSoundSendTo(jsondata["userNo"].ToString(), jsondata["sendToUserNo"].ToString(), jsondata["rc"].ToString()).ToString();
                        break;
                    }
                case "ClientRecordSoundGet":
                    {
                        result =PostHttpobj.ClientRecordSoundGet(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientPluginMsgGet":
                    {
                        result = PostHttpobj.ClientPluginMsgGet(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "GetSoftwareVersion":
                    {
                        result = PostHttpobj.GetSoftwareVersion();
                        break;
                    }
                case "ClientGetUpdatePort":
                    {
                        result = PostHttpobj.ClientGetUpdatePort().ToString();
                        break;
                    }
                case "ClientUserRoleGet":
                    {
                        result = PostHttpobj.ClientUserRoleGet(jsondata["userNo"].ToString());
                        break;
                    }
                // The command string is matched exactly as spelled here, so a client must send
                // "ClinetNotifyGetNewList".
                case "ClinetNotifyGetNewList":
                    {
                        result = PostHttpobj.ClinetNotifyGetNewList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientNotifyUserGetList":
                    {
                        result = PostHttpobj.ClientNotifyUserGetList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientNotifyGetList":
                    {
                        // DateTime.Parse uses the culture of the handling thread, so how StartDate
                        // and EndDate are read depends on the server's regional settings.
                        result = PostHttpobj.ClientNotifyGetList(jsondata["userNo"].ToString(), jsondata["title"].ToString(),int.Parse(jsondata["NotifyType"].ToString()),DateTime.Parse(jsondata["StartDate"].ToString()), DateTime.Parse(jsondata["EndDate"].ToString()))+"";
                        break;
                    }
                case "ClientNotifyGetMySendList":
                    {
                        result = PostHttpobj.ClientNotifyGetMySendList(jsondata["userNo"].ToString())+"";
                        break;
                    }
                case "ClientNotifyDetail":
                    {
                        result = PostHttpobj.ClientNotifyDetail(jsondata["notifyId"].ToString());
                        break;
                    }
                case "ClientNotifyGetReader":
                    {
                        result = PostHttpobj.ClientNotifyGetReader(jsondata["notifyId"].ToString());
                        break;
                    }
                case "ClientNotifyAdd":
                    {
                        // The key read is "NotifyAddrss", exactly as spelled; NotifyType and
                        // NotifyForce must parse as int.
                        result = PostHttpobj.ClientNotifyAdd(jsondata["notifyId"].ToString(), jsondata["NotifyTitle"].ToString(), jsondata["detail"].ToString(), jsondata["NotifyFiles"].ToString(), jsondata["NotifyTo"].ToString(), int.Parse(jsondata["NotifyType"].ToString()), jsondata["NotifyAddrss"].ToString(), int.Parse(jsondata["NotifyForce"].ToString()),jsondata["NotifySender"].ToString()).ToString();
                        break;
                    }
                case "ClientNotifySetReaded":
                    {
                        result = PostHttpobj.ClientNotifySetReaded(jsondata["notifyId"].ToString(),jsondata["userNo"].ToString()).ToString();
                        break;
                    }
                case "ClientNotifyDelete":
                    {
                        result = PostHttpobj.ClientNotifyDelete(jsondata["notifyId"].ToString()).ToString();
                        break;
                    }
                case "ClientLicenseGetInfo":
                    {
                        result = PostHttpobj.ClientLicenseGetInfo();
                        break;
                    }
                case "ClientLicenseGetWatchMsg":
                    {
                        result = PostHttpobj.ClientLicenseGetWatchMsg().ToString();
                        break;
                    }
                case "ClientLicenseGetIsHideTopUser":
                    {
                        result = PostHttpobj.ClientLicenseGetIsHideTopUser().ToString();
                        break;
                    }
                case "ClientLicenseGetRoamMsg":
                    {
                        result = PostHttpobj.ClientLicenseGetRoamMsg().ToString();
                        break;
                    }
                case "ClientSaveMsgToServerDatabase":
                    {
                        // MsgByte is read as a string, and msgType must parse as int.
                        result = PostHttpobj.ClientSaveMsgToServerDatabase(jsondata["cmdid"].ToString(), jsondata["userNo"].ToString(), jsondata["sender"].ToString(), jsondata["MsgByte"].ToString(), int.Parse(jsondata["msgType"].ToString())).ToString();
                        break;
                    }
                case "ClientLoadRoamMsgIdList":
                    {
                        // Both dates go through DateTime.Parse with the server's culture, as in
                        // ClientNotifyGetList above.
                        result = PostHttpobj.ClientLoadRoamMsgIdList(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), DateTime.Parse(jsondata["startDate"].ToString()), DateTime.Parse(jsondata["endDate"].ToString()));
                        break;
                    }
                case "ClientGetRoamMsgDetail":
                    {
                        result = PostHttpobj.ClientGetRoamMsgDetail(jsondata["userNo"].ToString(), jsondata["CmdId"].ToString());
                        break;
                    }
                case "ClientLoadRoamGroupMsgIdList":
                    {
                        // Same date rules as ClientLoadRoamMsgIdList, with the group id in
                        // msgGroupId.
                        result = PostHttpobj.ClientLoadRoamGroupMsgIdList(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), DateTime.Parse(jsondata["startDate"].ToString()), DateTime.Parse(jsondata["endDate"].ToString()));
                        break;
                    }
                case "ClientGetRoamGroupMsgDetail":
                    {
                        result = PostHttpobj.ClientGetRoamGroupMsgDetail(jsondata["userNo"].ToString(), jsondata["CmdId"].ToString());
                        break;
                    }
                // An unknown command, or a missing Cmd, is answered with Post:ERROR00005; the
                // early return skips the shared write below, so the response is written only once.
                default:
                    {
                        ResponseResultOnlyText(context, "Post:ERROR00005");
                        return;
                    }
            }


            // The single write for every matched POST command; exceptions thrown earlier never
            // reach it, because they leave this method and are handled in DoPOST.
            ResponseResultOnlyText(context, result);
        }

        /// <summary>
        /// Maps a GET command to a GetHttpClass method. Apart from the default case, nothing here
        /// writes a response; the command object is handed the context instead.
        /// </summary>
        private void DoGetCommand(HttpListenerContext context, string cmd, string jsontxt)
        {            
            // All values in this JSON are strings built by DoGET. Parsing fails only on text that
            // is not valid JSON, and jsondata then stays null.
            JObject jsondata = null;
            try
            {
                jsondata = JObject.Parse(jsontxt);
            }
            catch
            {
            }
            // The context is passed to the constructor, so GetHttpClass has the request and
            // response for the command it runs.
            GetHttpClass GetHttpobj = new GetHttpClass(context);
            // Exceptions thrown here, such as a missing key or a failed parse, are not caught in
            // this method and end as Get:ERROR00003 in DoGET.
            switch (cmd)
            {
                case "Login":
                    {
                        GetHttpobj.Login(jsondata["userNo"].ToString(), jsondata["userPass"].ToString());
                        break;
                    }
                case "LoginPro":
                    {
                        GetHttpobj.LoginPro(jsondata["userNo"].ToString(), jsondata["userPass"].ToString());
                        break;
                    }
                case "ClientModifyUserPassword":
                    {
                        // Many GET commands also need a "token" parameter, passed on as a string
                        // without being checked here.
                        GetHttpobj.ClientModifyUserPassword(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["newPass"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "UserInfoIsModifyFlag":
                    {
                        GetHttpobj.UserInfoIsModifyFlag(jsondata["userNo"].ToString());
                        break;
                    }
                case "UserInfoGet":
                    {
                        GetHttpobj.UserInfoGet(jsondata["userNo"].ToString(), jsondata["friendId"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "UserStateGet":
                    {
                        GetHttpobj.UserStateGet(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientModifyUserInfo":
                    {
                        GetHttpobj.ClientModifyUserInfo(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["UserTName"].ToString(), jsondata["UserDetail"].ToString(), jsondata["UserTel"].ToString(), jsondata["UserMobile"].ToString(), jsondata["UserEmail"].ToString(), jsondata["UserSex"].ToString(), jsondata["UserZW"].ToString(), jsondata["UserAddress"].ToString(), jsondata["UserWebSite"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientModifyUserInfoPattern":
                    {
                        // Same fields as ClientModifyUserInfo, except that "userPattern" is read
                        // where that case reads "userPass".
                        GetHttpobj.ClientModifyUserInfoPattern(jsondata["userNo"].ToString(), jsondata["userPattern"].ToString(), jsondata["UserTName"].ToString(), jsondata["UserDetail"].ToString(), jsondata["UserTel"].ToString(), jsondata["UserMobile"].ToString(), jsondata["UserEmail"].ToString(), jsondata["UserSex"].ToString(), jsondata["UserZW"].ToString(), jsondata["UserAddress"].ToString(), jsondata["UserWebSite"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientCreateNewUser":
                    {
                        GetHttpobj.ClientCreateNewUser(jsondata["userNo"].ToString(), jsondata["userPass"].ToString(), jsondata["UserTName"].ToString(), jsondata["UserMobile"].ToString(), jsondata["WorkGroupId"].ToString());
                        break;
                    }
                case "ClientUserFriendGetGroupList":
                    {
                        GetHttpobj.ClientUserFriendGetGroupList(jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendGetListPro":
                    {
                        GetHttpobj.ClientUserFriendGetListPro(jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientModifyFriendRemarkName":
                    {
                        GetHttpobj.ClientModifyFriendRemarkName(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["RemarkName"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendAddRequest":
                    {
                        GetHttpobj.ClientUserFriendAddRequest(jsondata["cid"].ToString(), jsondata["cDetail"].ToString(), jsondata["cRemarkName"].ToString(), jsondata["cFriendGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["toUserNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendGetRequest":
                    {
                        // This GET variant reads "senderUserNo", whereas the POST command of the
                        // same name reads "userNo".
                        GetHttpobj.ClientUserFriendGetRequest(jsondata["cid"].ToString(), jsondata["senderUserNo"].ToString());
                        break;
                    }
                
                 case "ClientUserFriendSetRequest":
                    {
                        // The GET form takes the accepting user, the friend and a friend group in
                        // addition to cid and cstate, and it reads the keys in lower case:
                        // "friendid", "friendgroupId".
                        GetHttpobj.ClientUserFriendSetRequest(jsondata["cid"].ToString(), jsondata["cstate"].ToString(),jsondata["userNo"].ToString(),jsondata["friendid"].ToString(),jsondata["friendgroupId"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendSetRequestFinish":
                    {
                        GetHttpobj.ClientUserFriendSetRequestFinish(jsondata["cid"].ToString(), jsondata["cstate"].ToString());
                        break;
                    }
                case "ClientUserFriendAdd":
                    {
                        GetHttpobj.ClientUserFriendAdd(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["FriendRemarkName"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendDel":
                    {
                        GetHttpobj.ClientUserFriendDel(jsondata["userNo"].ToString(), jsondata["FriendId"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendGroupAdd":
                    {
                        GetHttpobj.ClientUserFriendGroupAdd(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["PFriendGroupId"].ToString(), jsondata["FriendGroupName"].ToString(), jsondata["FriendGroupSort"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendGroupModify":
                    {
                        // Unlike the POST command of the same name, this one reads no
                        // PFriendGroupId.
                        GetHttpobj.ClientUserFriendGroupModify(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["FriendGroupName"].ToString(), jsondata["FriendGroupSort"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserFriendGroupDelete":
                    {
                        GetHttpobj.ClientUserFriendGroupDelete(jsondata["userNo"].ToString(), jsondata["FriendGroupId"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientGetWorkGroupUserList":
                    {
                        // JObject keys are case-sensitive, so the query must spell this
                        // "workgroupid" exactly, unlike the "workGroupId" used by the POST
                        // commands.
                        GetHttpobj.ClientGetWorkGroupUserList(jsondata["workgroupid"].ToString(), jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientGetWorkGroupList":
                    {
                        GetHttpobj.ClientGetWorkGroupList();
                        break;
                    }
                case "ClientGetUserWorkGroupRestrict":
                    {
                        GetHttpobj.ClientGetUserWorkGroupRestrict(jsondata["userNo"].ToString());
                        break;
                    }
                case "ClientLicenseGetIsHideTopUser":
                    {
                        GetHttpobj.ClientLicenseGetIsHideTopUser();
                        break;
                    }
                case "ClientGetMsgList":
                    {
                        GetHttpobj.ClientGetMsgList(jsondata["userNo"].ToString(), jsondata["password"].ToString());
                        break;
                    }
                case "ClientFindUser":
                    {
                        GetHttpobj.ClientFindUser(jsondata["findtxt"].ToString(), jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientMsgGroupCreate":
                    {
                        // msgGroupType must parse as int; no group id is sent, unlike the POST
                        // ClientMsgGroupCreate.
                        GetHttpobj.ClientMsgGroupCreate(jsondata["msgGroupName"].ToString(), jsondata["msgGroupDetail"].ToString(), int.Parse(jsondata["msgGroupType"].ToString()), jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientMsgGroupAddUser":
                    {
                        GetHttpobj.ClientMsgGroupAddUser(jsondata["userNo"].ToString(), jsondata["msgGroupId"].ToString());
                        break;
                    }
                case "ClientMsgGroupGetList":
                    {
                        GetHttpobj.ClientMsgGroupGetList(jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientMsgGroupGetUserList":
                    {
                        GetHttpobj.ClientMsgGroupGetUserList(jsondata["msgGroupId"].ToString());
                        break;
                    }
                case "ClientMsgGroupGetMobileMsgList":
                    {
                        GetHttpobj.ClientMsgGroupGetMobileMsgList(jsondata["msgGroupId"].ToString(),jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientMsgGroupSetUserName":
                    {
                        GetHttpobj.ClientMsgGroupSetUserName(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["MsgGroupUserName"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientMsgGroupQuitOrDelete":
                    {
                        GetHttpobj.ClientMsgGroupQuitOrDelete(jsondata["msgGroupId"].ToString(), jsondata["userNo"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientUserRoleGet":
                    {
                        // This GET command reads "roleId", while the POST command of the same name
                        // reads "userNo".
                        GetHttpobj.ClientUserRoleGet(jsondata["roleId"].ToString());
                        break;
                    }
                case "ClientLinkLabelGetList":
                    {
                        GetHttpobj.ClientLinkLabelGetList();
                        break;
                    }
                case "UserLoginPattern":
                    {
                        // The key is read as "patten", exactly as spelled, here and in
                        // SetUserLoginPattern.
                        GetHttpobj.UserLoginPattern(jsondata["userNo"].ToString(),jsondata["patten"].ToString());
                        break;
                    }
                case "SetUserLoginPattern":
                    {
                        GetHttpobj.SetUserLoginPattern(jsondata["userNo"].ToString(), jsondata["patten"].ToString(), jsondata["token"].ToString());
                        break;
                    }
                case "ClientGetAppList":
                    {
                        GetHttpobj.ClientGetAppList();
                        break;
                    }
                case "ClientGetWxList":
                    {
                        GetHttpobj.ClientGetWxList();
                        break;
                    }
                case "ClientGetBookList":
                    {
                        GetHttpobj.ClientGetBookList();
                        break;
                    }
                case "ClientRequestFeekback":
                    {
                        GetHttpobj.ClientRequestFeekback(jsondata["userNo"].ToString(), jsondata["detail"].ToString());
                        break;
                    }
                case "GetVersion":
                    {
                        GetHttpobj.GetVersion(jsondata["platform"].ToString());
                        break;
                    }
                case "ClientSigninGetUserPosition":
                    {
                        GetHttpobj.ClientSigninGetUserPosition(jsondata["userNo"].ToString(), jsondata["latitude"].ToString(), jsondata["longitude"].ToString());
                        break;
                    }
                case "ClientSigninDoSign":
                    {
                        GetHttpobj.ClientSigninDoSign(jsondata["userNo"].ToString(), jsondata["signinfo"].ToString());
                        break;
                    }
                case "MsgInterface":
                    {
                        // Takes the sender's number and password, a target user and the message
                        // text, all from the query string, so the password appears in the URL.
                        GetHttpobj.MsgInterface(jsondata["userNo"].ToString(), jsondata["password"].ToString(), jsondata["touserno"].ToString(), jsondata["msg"].ToString());
                        break;
                    }
                default:
                    {
                        // An unknown or missing Cmd is answered with Get:ERROR00004; the return
                        // makes it plain that nothing else is written for this request.
                        ResponseResultOnlyText(context, "Get:ERROR00004");
                        return;
                    }
            }
        }

        
    }
}
