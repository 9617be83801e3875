/*
 * Declares the document-store operations a provider must offer: listing folders and files,
 * totalling download size, and deleting, moving, creating and renaming files and folders. Nearly
 * every member takes a user number, a path and an integer document type, and most report success
 * as a bool.
 */
using System.Data;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace LordaRa
{
    //文档接口
    public interface SelnoRex_Document_Interface
    {
        /// <summary>
        ///企业名称或版本名称
        /// </summary>
        string Company { get;}
        /// <summary>
        /// 是否使用Web下载客户端控件进行可上传下载树形文件，而不是分布式上传下载大文件模式，如果true可上传下载树形文件，false只能上传下载普通文件
        /// </summary>
        bool IsWebDownload { get;}
        /// <summary>
        /// The total is a long, in contrast to the ulong sum the TCP client keeps. It takes an
        /// explicit file list and also a folder.
        /// </summary>
        long GetFileCountLength(string userNo, string path, int DocumentType, string[] files, string folder);
        //获取下载文件倒数所有文件夹
        string[] GetAllFolders(string userNo, string path, int DocumentType, string folder);
        //获取文件目录
        string[] GetFolders(string userNo, string path, int DocumentType);
        //获取目录中文件
        DataTable GetFiles(string userNo, string path, int DocumentType);

        //删除文件
        bool DeleteFiles(string[] fileNames, string path, string userNo, int DocumentType, string SubKey);
        //删除文件夹
        bool DeleteFolders(string path, string userNo, int DocumentType, string SubKey);
        //设置文件属性信息
        bool SetFileInfo(string fileName, string path, string userNo, int DocumentType);
        //移动文件
        bool MoveFiles(string[] files, string oldpath, string topath, string userNo, int DocumentType, string SubKey);
        //移动文件夹
        bool MoveFolder(string folder, string oldpath, string topath, string userNo, int DocumentType, string SubKey);
        //创建文件夹
        bool CreateFolder(string folder, string path, string userNo, int DocumentType);
        //重命名文件夹
        bool ModifyFolder(string folder, string toname, string path, string userNo, int DocumentType);
        //重命名文件
        bool ModifyFileName(string fileName, string tofileName, string path, string userNo, int DocumentType);

    }
}
