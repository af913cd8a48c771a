/*
 * Computes a file's MD5 hash as a Base64 string, for checking downloaded files. The file is only
 * read and closed after hashing, and any failure gives an empty string.
 */
using System;
using System.Security.Cryptography;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ZenbeNia.UpdateModule.Logic
{
    public class MD5Valid
    {
        public static string MD5ComputeHash(string fileName)
        {
            string md5Str = string.Empty;            
            try
            {
                HashAlgorithm alg = new MD5CryptoServiceProvider();
                byte[] result;
                using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                {
                    result = alg.ComputeHash(fs);
                }

                // The 16-byte MD5 digest always encodes to 24 Base64 characters ending in "==", so
                // an empty result can only mean failure.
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
