/*
 * Holds the fixed port numbers that the server, sub-servers and clients each listen on or connect
 * to, running from 9660 to 9672 with 9664 not assigned here. Because every member is a const,
 * callers compile the values in, so changing a port means rebuilding every assembly that reads it.
 */
using System;

namespace DorriLix
{
    public class DorriLix//传输客户端为了保证服务端端口不冲突进行静态分配的端口数
    {
        public const Int32 SubServerClientServicePort = 9660;        //分服务器与用户客户端服务端口
        public const Int32 ServerSubRemotingPort = 9661;             //服务器与分服务器通讯的远程端口
        public const Int32 ServerMobileConnectPort = 9662;           //手机客户端远程侦听端口
        public const Int32 ServerMsgGropuInfoPort = 9663;            //远程通讯窗体组消息记录端口
        public const Int32 ServerDocumentPort = 9665;                //远程通讯网盘文档端口
        public const Int32 ServerDocumentInfoPort = 9666;            //远程通讯网盘文档记录端口
        public const Int32 ServerMainConnectPort = 9667;             //服务器远程信道
        public const Int32 ServerMainRemotingPort = 9668;            //服务器远程通讯端口
        public const Int32 ServerSubServerConnectPort = 9669;        //分服务器与服务器连接信道
        public const Int32 ServerUDPMappingPort = 9670;              //客户端UDP映射端口
        public const Int32 ServerSubHttpServicePort = 9671;          //客户端Http服务
        public const Int32 ServerDocumentHttpServicePort = 9672;     //客户端Http文件传输服务
    }
}
