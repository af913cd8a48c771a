/*
 * Computes an MD5 digest of a file or a byte array and returns it Base64-encoded, or an empty
 * string when anything throws. Both methods wrap the input in a stream and pass it to ComputeHash.
 */
#region Using

using System.IO;
using System.Security.Cryptography;

#endregion

namespace Tallafen.PlatForm.Common.Utility {
    public class MD5Valid {
        #region Methods

        #region MD5FileHash

        /// <summary>
        /// The file is opened with read sharing. A 16-byte digest becomes a 24-character Base64
        /// string. A missing or unreadable file returns empty.
        /// </summary>
        public static string MD5FileHash(string fileName) {
            var FileMD5 = string.Empty;

            try {
                // MD5对象
                var md5 = new MD5CryptoServiceProvider();

                var fs = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                var hash = md5.ComputeHash(fs);
                fs.Close();

                FileMD5 = System.Convert.ToBase64String(hash);
            } catch {
                FileMD5 = string.Empty;
            }

            return FileMD5;
        }

        #endregion

        #region MD5StringHash

        /// <summary>
        /// A null array makes the MemoryStream constructor throw, so the result is empty.
        /// </summary>
        public static string MD5StringHash(byte[] sourceBytes) {
            var stringMD5 = string.Empty;

            try {
                // MD5对象
                var md5 = new MD5CryptoServiceProvider();
                var stream = new MemoryStream(sourceBytes);
                var stringbyte = md5.ComputeHash(stream);
                stream.Close();
                stringMD5 = System.Convert.ToBase64String(stringbyte);
            } catch {
                stringMD5 = string.Empty;
            }

            return stringMD5;
        }

        #endregion

        #endregion
    }
}
