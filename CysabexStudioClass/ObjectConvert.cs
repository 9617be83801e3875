using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace CysabexStudioClass
{
    /// <summary>
    /// 对象与字节数组互转（二进制序列化，网络数据包都经过这里）
    /// </summary>
    public static class ObjectConvert
    {
        /// <summary>
        /// 对象转为字节数组，失败返回 null
        /// </summary>
        public static byte[] ObjectToBytes(object obj)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream())
                {
                    new BinaryFormatter().Serialize(ms, obj);
                    return ms.ToArray();
                }
            }
            catch
            {
            }
            return null;
        }

        /// <summary>
        /// 字节数组转为对象，失败返回 null
        /// </summary>
        public static object BytesToObject(byte[] bytes)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    return new BinaryFormatter().Deserialize(ms);
                }
            }
            catch
            {
            }
            return null;
        }
    }
}
