/*
 * Sends a GET request to the given URL and returns the whole response body as text.
 */
using System.Text;
using System.Net;
using Tallafen.Bll;
using System.IO;

namespace Tallafen.Bll.OnLine
{
    public class PDAValid
    {
        /// <summary>
        /// 验证命令
        /// </summary>
        /// <param name="URL"></param>
        /// <returns></returns>
        public static string Valid(string URL)
        {

            int bufferSize = 512;

            HttpWebRequest httpRequest = (HttpWebRequest)WebRequest.Create(URL);
            HttpWebResponse httpResponse = (HttpWebResponse)httpRequest.GetResponse();

            string result = string.Empty;
            using (MemoryStream ms = new MemoryStream())
            {
                using (Stream rs = httpResponse.GetResponseStream())
                {
                    byte[] buffer = new byte[bufferSize];
                    int bytesRead;
                    // Copies the body in 512-byte chunks until Read returns 0, so a body of any
                    // length is collected before decoding.
                    while ((bytesRead = rs.Read(buffer, 0, bufferSize)) > 0)
                    {
                        ms.Write(buffer, 0, bytesRead);
                    }
                    rs.Close();
                }
               
                ms.Flush();
                // Decodes as ASCII, so bytes above 127 become '?'. An empty body returns empty
                // text, and request or network errors are not caught here.
                if (ms.Length > 0)
                    result = Encoding.ASCII.GetString(ms.ToArray(), 0, (int)ms.Length);
                ms.Close();
            }
            return result;
        }

    }
}
