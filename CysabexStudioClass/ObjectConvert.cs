using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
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
        /// 字节数组转为对象，失败或含有套件不发送的类型时返回 null
        /// </summary>
        public static object BytesToObject(byte[] bytes)
        {
            try
            {
                using (MemoryStream ms = new MemoryStream(bytes))
                {
                    return new BinaryFormatter { Binder = new ObjectConvertBinder() }.Deserialize(ms);
                }
            }
            catch
            {
            }
            return null;
        }
    }

    /// <summary>
    /// 反序列化只允许套件自己发送的类型：本套件程序集的 [Serializable] 类型，及消息里带的基本框架类型
    /// </summary>
    internal sealed class ObjectConvertBinder : SerializationBinder
    {
        private static readonly string[] OwnAssemblies = { "CysabexStudioClass", "BelreRio", "DorriLix", "SelnoRex" };

        private static readonly Type[] FrameworkTypes =
        {
            typeof(string), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Guid), typeof(Version),
            typeof(System.Data.DataTable), typeof(System.Data.SerializationFormat),
            typeof(System.Drawing.Point), typeof(System.Windows.Forms.Keys)
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            Type t = Type.GetType(typeName + ", " + assemblyName, true);
            if (!IsAllowed(t))
            {
                throw new SerializationException("Type not allowed: " + t.FullName);
            }
            return t;
        }

        private static bool IsAllowed(Type t)
        {
            if (t.HasElementType)
            {
                return IsAllowed(t.GetElementType());
            }
            if (t.IsGenericType)
            {
                return t.GetGenericTypeDefinition() == typeof(List<>) && IsAllowed(t.GetGenericArguments()[0]);
            }
            return t.IsPrimitive || Array.IndexOf(FrameworkTypes, t) >= 0 || Array.IndexOf(OwnAssemblies, t.Assembly.GetName().Name) >= 0;
        }
    }
}
