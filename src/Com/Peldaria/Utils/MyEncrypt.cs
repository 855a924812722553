/*
 * Decrypts a base64 CDKEY with DES under the fixed 8-byte Key and IV, using the provider's default
 * mode and padding, and turns every failure into null instead of an exception.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace T3Kindoms.Com.Peldaria.Utils
{
    public class MyEncrypt
    {
        /// <summary>
        /// DES takes exactly 8 bytes for both the key and the IV.
        /// </summary>
        private static readonly byte[] Key = { 0x35, 0x0B, 0x74, 0x54, 0x2E, 0x3D, 0x28, 0x49 };
        private static readonly byte[] IV = { 0x12, 0x34, 0x56, 0x78, 0x90, 0xAB, 0xCD, 0xEF };

        /// <summary>
        /// DES 解密 base64 文本为 UTF-8 字符串。不能解密的文本以及解出空串的文本都返回 null，
        /// 因此错误或空的 CDKEY 不会与任何 QQ 号相等。
        /// </summary>
        public static string DecryptDES(string text)
        {
            try
            {
                byte[] data = Convert.FromBase64String(text);
                DESCryptoServiceProvider des = new DESCryptoServiceProvider();
                MemoryStream ms = new MemoryStream();
                CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(Key, IV), CryptoStreamMode.Write);
                cs.Write(data, 0, data.Length);
                // FlushFinalBlock handles the last block and its padding; bad padding throws here
                // and lands in the catch below.
                cs.FlushFinalBlock();
                string plain = Encoding.UTF8.GetString(ms.ToArray());
                return plain.Length > 0 ? plain : null;
            }
            catch (Exception)
            {
                // 不是 base64、长度不是整块或填充不对(Mono 对不完整的块抛出 ArgumentException)。
                return null;
            }
        }
    }
}
