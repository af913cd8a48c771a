/*
 * Returns the Base64 MD5 of a file's bytes, reading the file through a read-only stream.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace ZenbeNia.UpdateModule.Logic {
    /// <summary>
    ///  MD5校验
    /// </summary>
    public class MD5Valid {
        public static string MD5ComputeHash(string fileName) {
            String r = String.Empty;

            try {
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] result;
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read)) {
                    result = md5.ComputeHash(fs);
                }
                r = Convert.ToBase64String(result);
            } catch {
                // Any failure, such as a missing or locked file, gives an empty string instead of
                // an exception.
                r = String.Empty;
            }
            return r;
        }
    }
}
