/*
 * Wraps a .NET Remoting document service. ConnectToServcer resolves the host, gets a TCP proxy on
 * port 9666 and keeps it only if the remote Company property matches an expected string; every
 * later call goes through that proxy. Each operation retries the remote call up to _ForNum times
 * and sleeps _WaitTime ms after each thrown exception. When the tries run out it returns a failure
 * value (-1, null or false) instead of throwing. With the defaults, a call that keeps failing
 * blocks the calling thread for about 10 seconds, so callers on the UI thread will freeze for that
 * long.
 */
using System;
using LordaRa;
using System.Data;

namespace SelnoRex
{
    /// <summary>
    /// 文档服务客户端类
    /// </summary>
    public class ClientDocumentServiceClass
    {
        /// <summary>
        /// The remoting proxy; null before the first successful connect and after a failed one.
        /// </summary>
        private SelnoRex_Document_Interface _Document;


        /// <summary>
        /// 是否已经连接
        /// </summary>
        public bool IsConnected = false;

        #region 连接到服务器
        /// <summary>
        /// 连接到服务器
        /// </summary>
        /// <param name="serverIp"></param>
        /// <returns></returns>
        public bool ConnectToServcer(string serverIp)
        {
            // Reset first, so a failed reconnect leaves IsConnected false even if an earlier
            // connect had succeeded.
            IsConnected = false;
            string serverip = serverIp;
            try
            {
                // Uses the first address DNS returns. If resolution throws, the given string is
                // used unchanged, so a plain IP address still works.
                System.Net.IPAddress address = System.Net.Dns.GetHostAddresses(serverip)[0];
                serverip = address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6 ? "[" + address.ToString() + "]" : address.ToString();
            }
            catch { }
            // Drops any earlier proxy, so after a failed reconnect the methods that check for null
            // return failure at once.
            _Document = null;
            // Two attempts with a 1.5 s pause after each failure, including the last one, so a
            // failed connect takes at least about 3 s.
            for (int i = 0; i < 2; i++)
            {
                try
                {
                    // Activator.GetObject only builds a proxy and does not contact the server.
                    // Reading Company is the first real remote call, so an unreachable server
                    // shows up as an exception on that line and is caught below.
                    _Document = (SelnoRex_Document_Interface)Activator.GetObject(typeof(SelnoRex_Document_Interface), "tcp://" + serverip + ":" + 9666.ToString() + "/SelnoRexDocumentClass");
                    // A server that answers with a different Company string is rejected in the
                    // same way as one that cannot be reached.
                    if (_Document.Company != "quarotec(CysabexStudio)")
                    {
                        _Document = null;
                    }
                }
                catch
                {

                    _Document = null;
                }
                if (_Document != null)
                {
                    IsConnected = true;
                    return true;
                }
                else
                {
                    System.Threading.Thread.Sleep(1500);
                }

            }
            return false;
        }

        #endregion

        #region 是否支持Web下载
        /// <summary>
        /// 是否支持Web下载
        /// </summary>
        public bool IsWebDownload
        {
            get
            {
                try
                {
                    // Reads the property once with no retry. Any exception, including one from a
                    // null proxy, gives false.
                    return _Document.IsWebDownload;
                }
                catch { }
                return false;
            }
        }
        #endregion




        /// <summary>
        /// Number of attempts per remote call.
        /// </summary>
        int _ForNum = 10;
        /// <summary>
        /// Pause in milliseconds after each failed attempt, including the last one, so ten failures
        /// cost about 10 s plus the time each failed call takes.
        /// </summary>
        int _WaitTime = 1000;



        #region 客户端调用文档服务端

        #region 计算文件大小
        /// <summary>
        /// 计算文件大小
        /// </summary>
        /// <returns></returns>
        public long GetFileCountLength(string userNo, string path, int DocumentType, string[] files, string folder)
        {
            // There is no proxy check here. With no connection each attempt throws, the exception
            // is caught, and the method returns only after all ten tries.
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    return _Document.GetFileCountLength(userNo, path, DocumentType, files, folder);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            // -1 lets callers tell a failure apart from a real total of zero.
            return -1;

        }
        #endregion



        #region 遍历目录
        /// <summary>
        /// 遍历
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string[] GetAllFolders(string userNo, string path, int DocumentType, string folder)
        {
            // Like GetFileCountLength, this runs all retries when no proxy is held before
            // returning null.
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    return _Document.GetAllFolders(userNo, path, DocumentType, folder);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return null;

        }
        #endregion



        #region 获取文件夹
        /// <summary>
        /// 获取文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public string[] GetFolders(string userNo, string path, int DocumentType)
        {
            // Returns at once without a proxy, unlike the two methods above.
            if (_Document == null)
            {
                return null;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // A null returned by the server is passed straight through and looks the same
                    // as a failure after all retries.
                    return _Document.GetFolders(userNo, path, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return null;
        }
        #endregion

        #region 获取指定路径的文档列表
        /// <summary>
        /// 获取指定路径的文档列表
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public System.Data.DataTable GetFiles(string userNo, string path, int DocumentType)
        {
            if (_Document == null)
            {
                return null;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Returns the server's DataTable as is; the caller gets null both when not
                    // connected and when every try fails.
                    return _Document.GetFiles(userNo, path, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return null;
        }

        #endregion


        #region 删除文件


        /// <summary>
        /// 删除文件
        /// </summary>
        /// <param name="fileNames"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool DeleteFiles(string[] fileNames, string path, string userNo, int DocumentType, string SubKey)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Only exceptions are retried. A false returned by the server comes back at
                    // once, so false can mean either a refusal or that every attempt failed.
                    return _Document.DeleteFiles(fileNames, path, userNo, DocumentType, SubKey);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion


        #region 删除文件夹
        /// <summary>
        /// 删除文件夹
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool DeleteFolders(string path, string userNo, int DocumentType, string SubKey)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Same pattern as DeleteFiles: only exceptions lead to another try.
                    return _Document.DeleteFolders(path, userNo, DocumentType, SubKey);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion


        #region 设置文件描述
        /// <summary>
        /// 设置文件描述
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="path"></param>
        /// <param name="userNo"></param>
        /// <param name="DocumentType"></param>
        /// <returns></returns>
        public bool SetFileInfo(string fileName, string path, string userNo, int DocumentType)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Returns the server's answer from the first call that does not throw.
                    return _Document.SetFileInfo(fileName, path, userNo, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;


        }
        #endregion

        #region 移动文件到其他目录
        /// <summary>
        /// 移动文件到其他目录
        /// </summary>
        /// <param name="files"></param>
        /// <param name="oldpath"></param>
        /// <param name="topath"></param>
        /// <returns></returns>
        public bool MoveFiles(string[] files, string oldpath, string topath, string userNo, int DocumentType, string SubKey)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Returns the first answer that does not throw; a false from the server is not
                    // retried.
                    return _Document.MoveFiles(files, oldpath, topath, userNo, DocumentType, SubKey);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;

        }
        #endregion


        #region 创建一个文件夹
        /// <summary>
        /// 创建一个文件夹
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool CreateFolder(string folder, string path, string userNo, int DocumentType)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // After ten thrown attempts this returns false, the same value as a refusal
                    // from the server.
                    return _Document.CreateFolder(folder, path, userNo, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;

        }
        #endregion


        #region 修改一个文件夹
        /// <summary>
        /// 修改一个文件夹
        /// </summary>
        /// <param name="folder"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public bool ModifyFolder(string folder, string toname, string path, string userNo, int DocumentType)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // Passes both the current folder name and the new one along with the parent
                    // path.
                    return _Document.ModifyFolder(folder, toname, path, userNo, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;
        }
        #endregion


        #region 修改文件名称
        /// <summary>
        /// 修改文件名称
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="tofileName"></param>
        /// <param name="path"></param>
        /// <param name="userNo"></param>
        /// <param name="DocumentType"></param>
        /// <returns></returns>
        public bool ModifyFileName(string fileName, string tofileName, string path, string userNo, int DocumentType)
        {
            if (_Document == null)
            {
                return false;
            }
            for (int i = 0; i < _ForNum; i++)
            {
                try
                {
                    // As with the other bool methods, false covers not connected, a refusal, and
                    // ten failed tries alike.
                    return _Document.ModifyFileName(fileName, tofileName, path, userNo, DocumentType);
                }
                catch { }
                System.Threading.Thread.Sleep(_WaitTime);
            }
            return false;
        }

        #endregion



        #endregion



    }

}
