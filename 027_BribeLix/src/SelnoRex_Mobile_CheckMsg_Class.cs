using System;
using System.IO;
using BelreRio;

namespace SelnoRex_Mobile_CheckMsg_Class
{
    public class CheckMsgClass
    {
        /// <summary>
        /// 将客户端消息转为手机端显示的内容：消息里的图片保存到手机服务目录 UserData\发送者 下，
        /// 消息中的图片路径换成该文件在服务目录下的相对路径（可由HTTP文件下载取得）
        /// </summary>
        /// <param name="msg">客户端消息</param>
        /// <param name="path">手机服务目录</param>
        /// <returns>消息内容</returns>
        public static string CheckUserMsgPro(SelnoRex_UserMsg_Sturct msg, string path)
        {
            string sDetail = msg.Detail;
            if (sDetail == null)
                return "";
            if (msg.ImageList == null || msg.ImagePathList == null)
                return sDetail;

            string sFolder = Path.Combine(path, "UserData", msg.UserNo);
            for (int i = 0; i < msg.ImageList.Count && i < msg.ImagePathList.Count; i++)
            {
                string sFileName = Guid.NewGuid().ToString("N") + Path.GetExtension(msg.ImagePathList[i]);
                Directory.CreateDirectory(sFolder);
                File.WriteAllBytes(Path.Combine(sFolder, sFileName), msg.ImageList[i]);
                sDetail = sDetail.Replace(msg.ImagePathList[i], Path.GetFileName(path) + "/UserData/" + msg.UserNo + "/" + sFileName);
            }
            return sDetail;
        }
    }
}
