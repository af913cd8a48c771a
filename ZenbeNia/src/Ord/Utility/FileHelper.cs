/*
 * Writes text to a file as UTF-8, appending when append is true and otherwise replacing what the
 * file held.
 */
using System.IO;
using System.Text;

namespace ZenbeNia.Ord.Utility
{
    public static class FileHelper
    {
        public static void WriteFile(string file, string text, bool append)
        {
            using (StreamWriter sw = new StreamWriter(file, append, Encoding.UTF8))
            {
                sw.Write(text);
            }
        }
    }
}
