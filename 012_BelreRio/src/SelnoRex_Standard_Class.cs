/*
 * Wraps object serialization and RSA public-key decoding for a messaging program, and declares the
 * serializable message structs and result enum it exchanges. ObjectToBytes and BytesToObject both
 * pass through CysabexToJm, which returns its input unchanged, around ObjectConvert. Rese_IIIII
 * turns a byte payload into text and hands each line to DecryptPublicKeyJava, so a long message is
 * a newline-separated list of Base64 blocks. Errors are swallowed rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using Org.BouncyCastle;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Engines;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.X509;

using CysabexStudioClass;
using System.Security.Cryptography;

namespace BelreRio
{
    public class SelnoRex_Standard_Class
    {
        public static string ClientVesion
        {
            get
            {
                string strV = "12.18";
                return strV;
            }
        }

        public static string ServerVesion
        {
            get
            {
                string strV = "12.18";
                return strV;
            }
        }

        public static string GetSelnoRexFolder
        {
            get
            {
                // The path is joined with a literal backslash under the user's Personal folder.
                // The folder is created on first read, and if creation throws the path is still
                // returned, so it may not exist.
                string strDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal) + @"\SelnoRex";
                try
                {
                    if (Directory.Exists(strDir) == false)
                    {
                        Directory.CreateDirectory(strDir);
                    }
                }
                catch { }

                return strDir;
            }
        }

        public static byte[] ObjectToBytes(object obj)
        {
            byte[] bytes = ObjectConvert.ObjectToBytes(obj);
            return CysabexToJm(bytes);
        }

        private static byte[] CysabexToJm(byte[] bytes)
        {
            return bytes;
        }

        public static Object BytesToObject(byte[] bytes)
        {
            byte[] byss = CysabexToJm(bytes);
            return ObjectConvert.BytesToObject(byss);
        }

        public static string Rese_IIIII(byte[] byss,string publicKey)
        {
            System.Text.StringBuilder str = new StringBuilder();
            try
            {
                // If BytesToObject returns null, this line throws and the catch returns an empty
                // string.
                string msgSt = SelnoRex_Standard_Class.BytesToObject(byss).ToString();
                // Removing carriage returns first lets CRLF and LF input split alike: "A\r\nB\n"
                // becomes "A\nB\n", which yields A, B and an empty entry that the check below
                // skips.
                msgSt = msgSt.Replace("\r", "");
               
                string[] ss = msgSt.Split(new char[] { '\n' });
                foreach (string st in ss)
                {
                    if (st != "")
                    {
                        // Each line is decoded on its own, so the output has one line per block. A
                        // block that fails gives null, which AppendLine writes as an empty line.
                        str.AppendLine(DecryptPublicKeyJava(publicKey, st));
                    }
                }
            }
            catch { }
            return str.ToString();
        }

        public static string DecryptPublicKeyJava(string publicKeyJava,string data)
        {
            try
            {
                ////convert base64 to byte
                var publicKeyBytes = Convert.FromBase64String(publicKeyJava);
                // PublicKeyFactory expects the decoded bytes to be a DER-encoded X.509
                // SubjectPublicKeyInfo, the form Java's PublicKey.getEncoded produces.
                RsaKeyParameters publicKeyParam = (RsaKeyParameters)PublicKeyFactory.CreateKey(publicKeyBytes);
                ////已经分割好了的数据转成字节数组
                byte[] sByte = Convert.FromBase64String(data);
                var engine = new RsaEngine();
                // RsaEngine is raw RSA with no padding. Passing false selects the decrypt
                // direction, which with a public key computes block^e mod n and reverses a
                // private-key operation.
                engine.Init(false, publicKeyParam);

                // The whole input is processed as one block, so each Base64 line must hold at most
                // one modulus-sized block.
                sByte = engine.ProcessBlock(sByte, 0, sByte.Length);

                return Encoding.UTF8.GetString(sByte);
            }
            catch { }

            // Reached only when any step above throws.
            return null;
        }
        
    }

    /// <summary>
    /// SelnoRex交易结构，该结构的唯一性实例
    /// </summary>
    [Serializable]
    public struct SelnoRex_Msg_Sturct
    {
        /// <summary>
        /// 主键，唯一实例名称，一般以日期时间来命令
        /// </summary>
        public string Id;
        
        public string DataHead;

        public string UserNo;
        public string ToUserNo;

        /// <summary>
        /// 详细部份，SelnoRex格式流
        /// </summary>
        public byte[] Detail;

        public object OtherData;
    }

    /// <summary>
    /// SelnoRex交易聊天，处理客户端聊天通信
    /// </summary>
    [Serializable]
    public struct SelnoRex_UserMsg_Sturct
    {
        /// <summary>
        /// 消息编号（撤回、已读回执、本地记录以此查找）
        /// </summary>
        public string ID;

        public string UserNo;
        public string ToUserNo;

        /// <summary>
        /// 详细消息
        /// </summary>
        public string Detail;

        /// <summary>
        /// 聊天日期时间
        /// </summary>
        public string MsgDateTime;

        /// <summary>
        /// 消息图片
        /// </summary>
        public List<byte[]> ImageList;

        /// <summary>
        /// 消息图片路径
        /// </summary>
        public List<string> ImagePathList;

        public object OtherData;
    }

    /// <summary>
    /// SelnoRex 处理结果
    /// </summary>
    public enum SelnoRex_UserMsg_Type
    {
        /// <summary>
        /// Values run explicitly from 0 to 13. Warning and Warn, and None and NoneType, are
        /// separate members, so a value stored as a number keeps its meaning only while these
        /// assignments stay fixed.
        /// </summary>
        None = 0,
        Info = 1,
        Error = 2,
        Wait = 3,
        Warning = 4,
        Normal = 5,
        Warn = 6,
        UserConect = 7,
        Tip = 8,
        NoneType = 9,
        Doing = 10,
        History = 11,
        SendFile = 12,
        系统消息 = 13
    }
}
