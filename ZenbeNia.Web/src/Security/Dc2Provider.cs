using System;

namespace ZenbeNia.Web.Security
{
    /// <summary>
    /// The connection string's decryption. Its cipher is not in the repository and is not written
    /// here: it decrypts nothing. The shipped ClientTableSchema.cfg has no Password, so it is not
    /// reached.
    /// </summary>
    public static class Dc2Provider
    {
        public static string Decryptor(string cipher, string password)
        {
            throw new NotSupportedException("连接串解密不可用");
        }
    }
}
