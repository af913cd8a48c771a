/*
 * Wraps SharpZipLib for three jobs: packing files into zip archives and unpacking them to disk,
 * compressing strings to byte arrays with BZip2 or GZip and back, and gzip-compressing between
 * caller-owned streams. Both extract methods pass each entry name through GetEntryPath, which
 * rejects rooted or parent-relative names before building a path under the target folder. The
 * string methods encode text as UTF-16 (Encoding.Unicode), so each compressor pairs only with its
 * own decompressor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ICSharpCode.SharpZipLib.Zip;
using System.IO;
using ICSharpCode.SharpZipLib.BZip2;
using ICSharpCode.SharpZipLib.GZip;

namespace ZenbeNia.UpdateModule.Logic
{
    public class SharpZIP
    {
        /// <summary>
        /// Buffer size in bytes for reading decompressed data and for StreamZip; the zip writers
        /// use their own 4096-byte buffers.
        /// </summary>
        const int BLOCK = 2048;

        /// <summary>
        /// Builds the output path for a zip entry and throws instead of returning one when the name
        /// is empty, rooted, holds a drive colon, or has a ".." segment.
        /// </summary>
        private static string GetEntryPath(string basePath, string entryName)
        {
            if (string.IsNullOrEmpty(entryName) || Path.IsPathRooted(entryName) || entryName.IndexOf(':') >= 0)
            {
                throw new Exception("zip文件中的文件名无效!");
            }

            // Both separators are checked because entry names may use either; "bin/../x.dll" and
            // "bin\..\x.dll" are both rejected, while "bin/app.exe" under basePath "\Temp" becomes
            // "\Temp\bin/app.exe".
            foreach (string part in entryName.Split('/', '\\'))
            {
                if (part == "..")
                {
                    throw new Exception("zip文件中的文件名无效!");
                }
            }

            // The name keeps its folders; UnZipMutiFile creates them under basePath.
            return string.Format(@"{0}\{1}", basePath, entryName);
        }

        /// <summary>
        /// Writes one file into a new zip in DesPath named after the source without its extension;
        /// "\Data\log.txt" with DesPath "\Out" gives "\Out\log.zip" holding the entry "log.txt". An
        /// existing zip of that name is overwritten.
        /// </summary>
        public static void ZipFile(string SourceFile, string DesPath)
        {
            if (!File.Exists(SourceFile))
            {
                throw new Exception("指定的源文件不存在!");
            }

            string fileName = Path.GetFileNameWithoutExtension(SourceFile);
            string descFile = string.Format(@"{0}\{1}.zip", DesPath, fileName);

            ZipOutputStream outStream = new ZipOutputStream(File.Create(descFile));
            try
            {
                // Level 9 is the strongest Deflate setting, trading speed for a smaller archive.
                outStream.SetLevel(9);
                byte[] buffer = new byte[4096];
                ZipEntry entry = new ZipEntry(Path.GetFileName(SourceFile));

                entry.DateTime = DateTime.Now;
                outStream.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(SourceFile))
                {
                    int sourceBytes = 0;
                    // The last pass reads 0 bytes and writes nothing, which ends the loop; a
                    // 5000-byte file takes passes of 4096, 904 and 0.
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        outStream.Write(buffer, 0, sourceBytes);
                    }
                    while (sourceBytes > 0);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Finish writes the central directory, without which the archive cannot be opened,
                // and then Close releases the file.
                outStream.Finish();
                outStream.Close();
            }
        }

        /// <summary>
        /// Extracts a zip that is expected to hold a single file, creating UnZipPath first if
        /// needed.
        /// </summary>
        public static void UnZipFile(string SourceZip, string UnZipPath)
        {
            if (!File.Exists(SourceZip))
            {
                throw new Exception("指定的zip文件不存在!");
            }

            if (!Directory.Exists(UnZipPath))
            {
                Directory.CreateDirectory(UnZipPath);
            }

            ZipInputStream zInStream = new ZipInputStream(File.OpenRead(SourceZip));

            try
            {
                // Only the first entry is extracted; any later entries are left in the archive,
                // and an empty archive writes nothing.
                ZipEntry entry = zInStream.GetNextEntry();

                if (entry != null)
                {
                    // Unlike UnZipMutiFile, this method creates no subfolders, so an entry stored
                    // inside a folder needs that folder to exist already.
                    string name = GetEntryPath(UnZipPath, entry.Name);

                    if (File.Exists(name))
                    {
                        File.Delete(name);
                    }

                    using (FileStream fs = File.Create(name))
                    {
                        int size = 0;
                        byte[] buffer = new byte[BLOCK];

                        while (true)
                        {
                            // Read returns 0 at the end of the current entry, not of the whole
                            // archive, which ends the copy.
                            size = zInStream.Read(buffer, 0, buffer.Length);

                            if (size > 0)
                            {
                                fs.Write(buffer, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                zInStream.CloseEntry();
                zInStream.Close();
            }
        }       

        /// <summary>
        /// 压缩多个文件
        /// </summary>
        /// <param name="fileList">要压缩的文件</param>
        /// <param name="ZipFileName">生成压缩文件名称</param>
        /// <param name="DescPath">压缩文件存放路径</param>
        /// <param name="deleteSourceFile">删除源文件</param>
        /// <returns>返回压缩文件的大小，单位：字节</returns>
        public static long ZipMutiFiles(List<string> fileList, string ZipFileName, string DescPath, bool deleteSourceFile)
        {
            // The archive path is DescPath and ZipFileName joined by a backslash, so "\Out" and
            // "pack.zip" give "\Out\pack.zip"; an existing file of that name is overwritten.
            ZipOutputStream outStream = new ZipOutputStream(File.Create(string.Format(@"{0}\{1}", DescPath, ZipFileName)));
                        
            try
            {
                outStream.SetLevel(9);
                byte[] buffer = new byte[4096];

                foreach (string path in fileList)
                {
                    if (!string.IsNullOrEmpty(DescPath) && !Directory.Exists(DescPath))
                    {
                        Directory.CreateDirectory(DescPath);
                    }
                                        
                    // Entries take only the file name, so the folder structure of the listed paths
                    // is not kept in the archive.
                    ZipEntry entry = new ZipEntry(Path.GetFileName(path));
                    entry.DateTime = DateTime.Now;
                    outStream.PutNextEntry(entry);

                    using (FileStream fs = File.OpenRead(path))
                    {
                        int sourceBytes = 0;
                        do
                        {
                            sourceBytes = fs.Read(buffer, 0, buffer.Length);
                            outStream.Write(buffer, 0, sourceBytes);
                        }
                        while (sourceBytes > 0);

                        fs.Close();
                    }

                    // The source is deleted only after its bytes are written and its stream
                    // closed; if an exception occurs, files already processed are gone but later
                    // ones remain.
                    if (deleteSourceFile)
                    {
                        File.Delete(path);
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                outStream.Finish();
                outStream.Close();
            }

            // Measured after Close, so the returned size covers the finished archive including its
            // central directory; an empty fileList still yields a valid, non-zero-length zip.
            FileInfo fileInfo = new FileInfo(string.Format(@"{0}\{1}", DescPath, ZipFileName));
            return fileInfo.Length;
        }

        /// <summary>
        /// 解压zip文件(支持多个文件)
        /// </summary>
        /// <param name="ZipFileName">压缩文的件名,含路径</param>
        /// <param name="DescPath">解压后文件存放的目标路径</param>
        /// <param name="deleteZipFile">是否删除压缩文件</param>
        /// <returns>解压后的文件列表</returns>
        public static List<string> UnZipMutiFile(string ZipFileName, string DescPath, bool deleteZipFile)
        {
            // Collects the full paths of the extracted files in archive order; folder entries are
            // not added.
            List<string> fileList = new List<string>();

            if (!File.Exists(ZipFileName))
            {
                throw new Exception("指定的zip文件不存在!");
            }

            if (!Directory.Exists(DescPath))
            {
                Directory.CreateDirectory(DescPath);
            }

            ZipInputStream zInStream = new ZipInputStream(File.OpenRead(ZipFileName));

            try
            {
                ZipEntry entry = null;

                // GetNextEntry returns null after the last entry, which ends the loop.
                while ((entry = zInStream.GetNextEntry()) != null)
                {
                    string name = GetEntryPath(DescPath, entry.Name);
                    // Runs for folder entries too: "bin/" becomes "D\bin/", whose directory name
                    // "D\bin" is created before the entry is skipped.
                    Directory.CreateDirectory(Path.GetDirectoryName(name));
                    if (entry.IsDirectory)
                    {
                        continue;
                    }

                    if (File.Exists(name))
                    {
                        File.Delete(name);
                    }

                    using (FileStream fs = File.Create(name))
                    {
                        int size = 0;
                        byte[] buffer = new byte[BLOCK];

                        while (true)
                        {
                            size = zInStream.Read(buffer, 0, buffer.Length);

                            if (size > 0)
                            {
                                fs.Write(buffer, 0, size);
                            }
                            else
                            {
                                break;
                            }
                        }
                    }

                    fileList.Add(name);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                zInStream.Close();
            }

            // Reached only when every entry extracted without an exception, so a failed extraction
            // keeps the zip for another attempt.
            if (deleteZipFile)
            {
                File.Delete(ZipFileName);
            }

            return fileList;
        }

        /// <summary>
        /// 字符串压缩
        /// </summary>
        public static byte[] BZipString(string sourcestring)
        {
            // Encodes the text as UTF-16 and BZip2-compresses it; a null string makes GetBytes
            // throw.
            byte[] str = null;

            using (MemoryStream destStream = new MemoryStream())
            {
                using (MemoryStream sourceStream = new MemoryStream(UnicodeEncoding.Unicode.GetBytes(sourcestring)))
                {
                    // false leaves both memory streams open so ToArray can run afterwards; the
                    // final 1 sets the smallest BZip2 block size.
                    BZip2.Compress(sourceStream, destStream, false, 1);
                }

                str = destStream.ToArray();
            }

            return str;
        }

        /// <summary>
        /// 字符串解压
        /// </summary>
        public static string BZipUnString(byte[] zipstring)
        {
            string sourcestr = string.Empty;

            using (MemoryStream destStream = new MemoryStream())
            {
                using (MemoryStream sourceStream = new MemoryStream(zipstring))
                {
                    BZip2.Decompress(sourceStream, destStream, false);
                }

                byte[] bytes = destStream.ToArray();
                // Must decode as UTF-16 to match BZipString; text compressed with another encoding
                // comes back garbled.
                sourcestr = UnicodeEncoding.Unicode.GetString(bytes, 0, bytes.Length);
                // The decompressed bytes are zeroed once the string is built, so no extra copy of
                // the plain text is kept in this array.
                Array.Clear(bytes, 0, bytes.Length);                 
            }

            return sourcestr;
        }
       
        public static byte[] GZipString(string sourcestring)
        {
            byte[] str = null;

            using (MemoryStream destStream = new MemoryStream())
            {
                // Disposing the gzip stream at the end of this block finishes it, so destStream
                // holds the complete gzip data, trailer included, when ToArray runs.
                using (GZipOutputStream gzOutStream = new GZipOutputStream(destStream))
                {
                    gzOutStream.SetLevel(9);
                    byte[] buffer = UnicodeEncoding.Unicode.GetBytes(sourcestring);
                    gzOutStream.Write(buffer, 0, buffer.Length);
                    // Clearing is done after Write has consumed the bytes, so it wipes only this
                    // copy of the plain text.
                    Array.Clear(buffer, 0, buffer.Length);                    
                    gzOutStream.Flush();                    
                }

                str = destStream.ToArray();
            }

            return str;
        }

        public static string GZipUnString(byte[] zipstring)
        {
            string sourstring = string.Empty;
            byte[] buffer = new byte[BLOCK]; 
            using (MemoryStream destStream = new MemoryStream())
            {
                // The input is read BLOCK bytes at a time until Read returns 0, then the whole
                // output is decoded at once.
                using (GZipInputStream gzInStream = new GZipInputStream(new MemoryStream(zipstring)))
                {
                    int length = 0;
                    while ((length = gzInStream.Read(buffer, 0, BLOCK)) > 0)
                    { 
                        destStream.Write(buffer, 0, length);
                    }      
                }

                // Decodes as UTF-16 to match GZipString; the cast assumes the output fits in an
                // int.
                sourstring = UnicodeEncoding.Unicode.GetString(destStream.ToArray(), 0, (int)destStream.Length);
            }

            return sourstring;
        }

        /// <summary>
        /// 得到指定文件的压缩流
        /// </summary>
        public static void StreamZip(Stream from, Stream to)
        {
            // Uses level 9, the strongest compression.
            StreamZip(from, to, 9);
        }

        /// <summary>
        /// 得到指定文件的压缩流
        /// </summary>
        public static void StreamZip(Stream from, Stream to, int Level)
        {
            // Copies from into to, gzip-compressing as it goes, starting from the current position
            // of from.
            GZipOutputStream gzOutStream = new GZipOutputStream(to);
            gzOutStream.SetLevel(Level);

            int length = 0;
            byte[] buffer = new byte[BLOCK];
            while ((length = from.Read(buffer, 0, BLOCK)) > 0)
            {
                gzOutStream.Write(buffer, 0, length);
            }

            gzOutStream.Flush();
            // Finish writes the remaining compressed data and the gzip trailer; the gzip stream is
            // not closed here, so to stays with the caller to close.
            gzOutStream.Finish();
        }

        /// <summary>
        /// 得到指定文件的解压缩流
        /// </summary>
        public static void StreamUnZip(Stream from, Stream to)
        {
            // Reads gzip data from from and writes the plain bytes to to; neither stream is
            // closed, so the caller owns both.
            GZipInputStream gzInStream = new GZipInputStream(from);
            int length = 0;
            byte[] buffer = new byte[BLOCK];

            while ((length = gzInStream.Read(buffer, 0, BLOCK)) > 0)
            {
                to.Write(buffer, 0, length);
            }

            to.Flush();
        }
    }
}
