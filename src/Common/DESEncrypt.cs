/*
 * Encrypts text to Base64 DES ciphertext under one fixed key that also serves as the IV, so equal
 * inputs give equal output and stored passwords can be matched by SQL equality.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Common
{
    // DES 加密（Base64 输出），用于用户密码
    public class DESEncrypt
    {
        private static readonly byte[] Key = Encoding.ASCII.GetBytes("SiteMgr8");

        public static string Encrypt(string text)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            using (MemoryStream ms = new MemoryStream())
            {
                using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(Key, Key), CryptoStreamMode.Write))
                {
                    byte[] data = Encoding.UTF8.GetBytes(text);
                    cs.Write(data, 0, data.Length);
                }
                return Convert.ToBase64String(ms.ToArray());
            }
        }
    }
}
