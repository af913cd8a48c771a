using System;
using System.Security.Cryptography;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ZenbeNia.UpdateModule.Logic
{
    public class MD5Valid
    {
        /// <summary>
        /// Returns the Base64 MD5 of the file's bytes, or an empty string if the file can't be
        /// opened or read.
        /// </summary>
        public static string MD5ComputeHash(string fileName)
        {
            string md5Str = string.Empty;            
            try
            {
                HashAlgorithm alg = new MD5CryptoServiceProvider();
                FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                byte[] result = alg.ComputeHash(fs);
                // The stream is closed only on success; if hashing throws, it stays open until
                // collected.
                fs.Close();

                md5Str = Convert.ToBase64String(result);
            }
            catch
            {
                md5Str = string.Empty;
            }

            return md5Str;
        }
    }
}
