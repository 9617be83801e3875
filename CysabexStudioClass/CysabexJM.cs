using System;
using System.Security.Cryptography;
using System.Text;

namespace CysabexStudioClass
{
    /// <summary>
    /// 加密/解密工具
    /// </summary>
    public static class CysabexJM
    {
        /// <summary>
        /// MD5 摘要（UTF-8），小写十六进制，与 SQL 的 MD5() 结果相同
        /// </summary>
        /// <param name="str">原文</param>
        /// <param name="is32">true: 32 位; false: 16 位（32 位的第 9 到 24 位）</param>
        public static string MD5String(string str, bool is32)
        {
            byte[] hash;
            using (MD5 md5 = MD5.Create())
            {
                hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            }
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("x2"));
            }
            string result = sb.ToString();
            return is32 ? result : result.Substring(8, 16);
        }

        /// <summary>
        /// 用密钥加密文本，结果为一行 Base64 文本
        /// </summary>
        public static string JMout(string text, string key)
        {
            return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(text), key));
        }

        /// <summary>
        /// 用密钥解密 JMout 的结果；密钥不对或内容被改动时抛出 CryptographicException
        /// </summary>
        public static string JMin(string text, string key)
        {
            return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(text.Trim()), key));
        }

        #region AES-256-CBC + HMAC-SHA256，密钥由字符串派生；格式 [IV 16][密文][HMAC 32]
        private static readonly byte[] _Salt = Encoding.UTF8.GetBytes("CysabexStudio.CysabexJM");

        private static void GetKeys(string key, out byte[] aesKey, out byte[] macKey)
        {
            using (Rfc2898DeriveBytes db = new Rfc2898DeriveBytes(Encoding.UTF8.GetBytes(key), _Salt, 1000))
            {
                aesKey = db.GetBytes(32);
                macKey = db.GetBytes(32);
            }
        }

        private static byte[] Encrypt(byte[] data, string key)
        {
            byte[] aesKey, macKey;
            GetKeys(key, out aesKey, out macKey);
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                aes.GenerateIV();
                byte[] cipher;
                using (ICryptoTransform ct = aes.CreateEncryptor())
                {
                    cipher = ct.TransformFinalBlock(data, 0, data.Length);
                }
                byte[] result = new byte[aes.IV.Length + cipher.Length + 32];
                Array.Copy(aes.IV, 0, result, 0, aes.IV.Length);
                Array.Copy(cipher, 0, result, aes.IV.Length, cipher.Length);
                using (HMACSHA256 hmac = new HMACSHA256(macKey))
                {
                    byte[] mac = hmac.ComputeHash(result, 0, aes.IV.Length + cipher.Length);
                    Array.Copy(mac, 0, result, aes.IV.Length + cipher.Length, mac.Length);
                }
                return result;
            }
        }

        private static byte[] Decrypt(byte[] data, string key)
        {
            if (data.Length < 16 + 16 + 32)
            {
                throw new CryptographicException("数据长度不对");
            }
            byte[] aesKey, macKey;
            GetKeys(key, out aesKey, out macKey);
            int bodyLength = data.Length - 32;
            using (HMACSHA256 hmac = new HMACSHA256(macKey))
            {
                byte[] mac = hmac.ComputeHash(data, 0, bodyLength);
                int diff = 0;
                for (int i = 0; i < mac.Length; i++)
                {
                    diff |= mac[i] ^ data[bodyLength + i];
                }
                if (diff != 0)
                {
                    throw new CryptographicException("密钥不对或数据已被改动");
                }
            }
            using (Aes aes = Aes.Create())
            {
                aes.Key = aesKey;
                byte[] iv = new byte[16];
                Array.Copy(data, 0, iv, 0, iv.Length);
                aes.IV = iv;
                using (ICryptoTransform ct = aes.CreateDecryptor())
                {
                    return ct.TransformFinalBlock(data, iv.Length, bodyLength - iv.Length);
                }
            }
        }
        #endregion
    }
}
