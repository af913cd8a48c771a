/*
 * Wraps SharpZipLib to move data between files, ZIP archives, and GZip or BZip2 compressed strings
 * and streams. The ZIP methods open a zip output or input stream over a file and copy each entry
 * through a fixed byte buffer. They finish and close that stream in finally blocks, so the archive
 * is completed or released even when copying throws. Both extracting methods pass every entry name
 * through GetEntryPath, which rejects names that resolve outside the target folder before anything
 * is written. The string methods encode text as UTF-16 (Encoding.Unicode) and return Base64, so
 * each compress method pairs only with its own decompress method, and the stream methods close
 * neither caller stream.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.BZip2;


namespace ZenbeNia.Compress
{
    /// <summary>
    /// C# 压缩解压实用类
    /// </summary>
    public class SharpZIP
    {
        /// <summary>
        /// Copy buffer size in bytes for extraction and for the GZip string and stream methods; the
        /// ZIP-writing methods use their own 4096-byte buffers.
        /// </summary>
        private const int BLOCK = 2048;

        /// <summary>
        /// 使用用ZIP方法压缩文件
        /// </summary>
        /// <param name="sourceFile">要压缩的文件</param>
        /// <param name="desPath">压缩后的存放路径</param>
        public static void ZipFile(string sourceFile, string desPath)
        {
            if (!File.Exists(sourceFile))
            {
                throw new Exception(Properties.Resource.FileNotExist);
            }
            string fileName = Path.GetFileNameWithoutExtension(sourceFile);
            // Example: sourceFile "C:\data\report.txt" with desPath "D:\out" gives the archive
            // "D:\out\report.zip", which holds one entry named "report.txt".
            string destZipName = string.Format(@"{0}\{1}.zip", desPath, fileName);
            // File.Create truncates an existing archive of the same name, and desPath must already
            // exist because nothing here creates it.
            ZipOutputStream zipStream = new ZipOutputStream(File.Create(destZipName));
            try
            {
                // 9 is the highest deflate level, giving the smallest output at the slowest speed.
                zipStream.SetLevel(9);
                
                byte[] bytes = new byte[4096];
                
                ZipEntry entry = new ZipEntry(Path.GetFileName(sourceFile));
               
                // Marks the entry name as UTF-8 so that non-ASCII file names are kept in the
                // archive.
                entry.IsUnicodeText = true;
                // The entry carries the time of zipping, not the source file's modification time.
                entry.DateTime = DateTime.Now;
                zipStream.PutNextEntry(entry);

                using (FileStream fs = File.OpenRead(sourceFile))
                {
                    int read = 0;
                    // The loop ends after a read of zero bytes; that last Write has a count of 0
                    // and adds nothing.
                    do
                    {
                        read = fs.Read(bytes, 0, bytes.Length);
                        zipStream.Write(bytes, 0, read);
                    }
                    while (read > 0);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Finish writes the central directory that makes the archive readable. Because it
                // runs in finally, a partial archive is also completed when reading the source
                // fails, and Close then releases the file.
                zipStream.Finish();
                zipStream.Close();
            }
        }

        /// <summary>
        /// 解压单个Zip文件
        /// </summary>
        /// <param name="sourceZip">待解压Zip文件的路径名</param>
        /// <param name="unZipPath">解压路径</param>
        public static void UnZipFile(string sourceZip, string unZipPath)
        {
            //首先判断该路径文件是否存在
            if (!File.Exists(sourceZip))
            {
                throw new Exception(Properties.Resource.ZipFileNotExist);
            }

            //如果该目录不存在则创建
            if (!Directory.Exists(unZipPath))
            {
                Directory.CreateDirectory(unZipPath);
            }
            //创建指向该ZIP文件的文件流
            ZipInputStream zipStream = new ZipInputStream(File.OpenRead(sourceZip));
            try
            {
                // Only the first file entry is extracted; folder entries before it are skipped
                // and any further entries in the archive are ignored.
                ZipEntry entry = zipStream.GetNextEntry();
                while (entry != null && entry.IsDirectory)
                {
                    entry = zipStream.GetNextEntry();
                }
                if (entry != null)
                {
                    entry.IsUnicodeText = true;
                    // Throws ZipException before any file is created when the entry name resolves
                    // outside unZipPath.
                    string fileName = GetEntryPath(unZipPath, entry.Name);
                    //条目在子目录中时先创建其目录
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    //如果存在该文件，则首先删除
                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    using (FileStream fs = File.Create(fileName))
                    {
                        //定义整数类型的变量
                        int read = 0;
                        // Read returns the current entry's decompressed bytes and then 0 at that
                        // entry's end, so only this one entry is copied.
                        byte[] buffer = new byte[BLOCK];
                        //当还有内容可以读取的时候读取
                        while ((read = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            //将他们写到目标文件中
                            fs.Write(buffer, 0, read);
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
                //关闭该条目
                zipStream.CloseEntry();
                zipStream.Close();
            }
        }

        /// <summary>
        /// Writes every file in fileList into one archive named zipFileName and returns the
        /// finished archive's length in bytes. Each entry is named by the bare file name, so folder
        /// structure is not kept in the archive.
        /// </summary>
        public static long ZipMutiFiles(List<string> fileList, string zipFileName, string descPath, bool deleteSourceFile)
        {
            // The folder is created before the archive that is written into it.
            if (!string.IsNullOrEmpty(descPath) && !Directory.Exists(descPath))
            {
                Directory.CreateDirectory(descPath);
            }
            // With no descPath the archive is written to the current folder, where the loop reads
            // the files too.
            string zipFile = string.IsNullOrEmpty(descPath) ? zipFileName : string.Format("{0}\\{1}", descPath, zipFileName);
            ZipOutputStream zipStream = new ZipOutputStream(File.Create(zipFile));
            try
            {
                zipStream.SetLevel(9);
                //定义一个字节数组
                byte[] bytes = new byte[4096];

                // Example: with descPath "D:\out", both "a.txt" and "sub\a.txt" are read from
                // "D:\out\a.txt", while "C:\x\b.txt" is read where it is.
                foreach (var file in fileList)
                {
                    // A full path is read where it points; any other entry is read from descPath
                    // by its bare name.
                    string desFileName = Path.IsPathRooted(file) ? file : string.IsNullOrEmpty(descPath) ? Path.GetFileName(file) : string.Format("{0}\\{1}", descPath, Path.GetFileName(file));

                    //为ZIP文件创建一个条目
                    ZipEntry entry = new ZipEntry(Path.GetFileName(desFileName));
                    //定义该条目的解码方式
                    entry.IsUnicodeText = true;
                    entry.DateTime = DateTime.Now;
                    //将该ZIP条目放到流中
                    zipStream.PutNextEntry(entry);

                    using (FileStream fs = File.OpenRead(desFileName))
                    {
                        //定义整数类型的变量
                        int read = 0;
                        do
                        {
                            read = fs.Read(bytes, 0, bytes.Length);
                            //将文件写到压缩包中
                            zipStream.Write(bytes, 0, read);
                        }
                        while (read > 0);
                        fs.Close();
                    }

                    // Each source is deleted right after it has been copied in. If a later file
                    // throws, the earlier ones are already deleted, and the finally block still
                    // finishes the archive that holds them.
                    if (deleteSourceFile)
                    {
                        File.Delete(desFileName);
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                zipStream.Finish();
                zipStream.Close();

            }
            //返回压缩包大小
            FileInfo fileInfo = new FileInfo(zipFile);

            // The length is read only after the finally block has finished and closed the archive,
            // so it includes the central directory.
            return fileInfo.Length;
        }

        /// <summary>
        /// 将ZIP文件解压
        /// </summary>
        /// <param name="zipFileName">ZIP文件名称</param>
        /// <param name="descPath">解压路径</param>
        /// <param name="deleteZipFile">解压完成后是否删除zip文件</param>
        /// <returns>解压的文件列表</returns>
        public static List<string> UnZipMutiFile(string zipFileName, string descPath, bool deleteZipFile)
        {
            List<string> unZipFileList = new List<string>();
            //首先判断该路径文件是否存在
            if (!File.Exists(zipFileName))
            {
                throw new Exception(Properties.Resource.ZipFileNotExist);
            }

            //如果该目录不存在则创建
            if (!Directory.Exists(descPath))
            {
                Directory.CreateDirectory(descPath);
            }
            //创建指向该ZIP文件的文件流
            ZipInputStream zipStream = new ZipInputStream(File.OpenRead(zipFileName));
            try
            {
                ZipEntry entry = null;

                while ((entry = zipStream.GetNextEntry()) != null)
                {
                    entry.IsUnicodeText = true;
                    // A ZipException here ends extraction; files already written stay on disk, and
                    // the finally block closes the archive.
                    string fileName = GetEntryPath(descPath, entry.Name);
                    //条目在子目录中时先创建其目录,目录条目只创建目录
                    Directory.CreateDirectory(Path.GetDirectoryName(fileName));
                    // A folder entry such as "docs/" resolves to descPath plus "docs/". Its
                    // directory name is descPath\docs, which the line above has just created, so
                    // nothing more is needed.
                    if (entry.IsDirectory)
                    {
                        continue;
                    }
                    //如果存在该文件，则首先删除

                    if (File.Exists(fileName))
                    {
                        File.Delete(fileName);
                    }

                    using (FileStream fs = File.Create(fileName))
                    {
                        //定义整数类型的变量
                        int read = 0;
                        byte[] buffer = new byte[BLOCK];
                        //当还有内容可以读取的时候读取
                        while ((read = zipStream.Read(buffer, 0, buffer.Length)) > 0)
                        {
                            //将他们写到目标文件中
                            fs.Write(buffer, 0, read);
                        }
                    }

                    //将该文件绝对路径放入集合中;
                    unZipFileList.Add(fileName);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            finally
            {
                zipStream.Close();
            }

            // This runs only when every entry was extracted without an exception, because a throw
            // leaves the method before this point.
            if (deleteZipFile)
            {
                //最后删除原ZIP文件
                File.Delete(zipFileName);
            }
            // Paths are listed in archive order and built with Path.Combine from descPath, so they
            // are relative whenever descPath is relative.
            return unZipFileList;
        }

        /// <summary>
        /// Returns basePath combined with entryName after checking that the full path lies inside
        /// basePath, ignoring case. The trailing separator added to baseFull stops a sibling such
        /// as C:\out2\x from passing a prefix check against C:\out. Example: basePath "C:\out" with
        /// entry "../x.txt" gives C:\x.txt, which does not start with C:\out\, so ZipException is
        /// thrown. A rooted entry name makes Path.Combine return it unchanged, and it is rejected
        /// the same way.
        /// </summary>
        private static string GetEntryPath(string basePath, string entryName)
        {
            string fileName = Path.Combine(basePath, entryName);
            string baseFull = Path.GetFullPath(basePath);
            if (!baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFull += Path.DirectorySeparatorChar;
            }
            string full = Path.GetFullPath(fileName);
            if (!full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase))
            {
                throw new ZipException("Entry name is outside the target folder: " + entryName);
            }
            return fileName;
        }

        /// <summary>
        /// Takes the stream's whole content, whatever its current position, reads it as UTF-16
        /// text, closes the caller's stream and compresses that text. BZipUnString therefore
        /// returns it as that UTF-16 string, not as the original bytes.
        /// </summary>
        public static string BZipString(MemoryStream sm)
        {
            var bytes = sm.ToArray();
            sm.Close();

            return BZipString(Encoding.Unicode.GetString(bytes, 0, bytes.Length));
        }

        /// <summary>
        /// BZIP2方式压缩字符串
        /// </summary>
        /// <param name="sourcestring">要压缩的字符串</param>
        /// <returns>压缩后的字符串</returns>
        public static string BZipString(string sourcestring)
        {
            byte[] result = null;

            using (MemoryStream outstream = new MemoryStream())
            {
                using (MemoryStream instream = new MemoryStream(Encoding.Unicode.GetBytes(sourcestring)))
                {
                    // Passing false leaves both memory streams to their using blocks; the last
                    // argument is the level, here the smallest BZip2 block size.
                    BZip2.Compress(instream, outstream, false, 1);
                }

                result = outstream.ToArray();
            }

            // Base64 turns the binary output into a string, and BZipUnString reverses both steps.
            return Convert.ToBase64String(result);
        }

        /// <summary>
        /// BZIP2方式解压数据流
        /// </summary>
        /// <param name="zipstring">BZIP压缩后的字符串</param>
        /// <returns>数据流</returns>
        public static string BZipUnString(string zipstring)
        {
            string result = string.Empty;

            using (MemoryStream outstream = new MemoryStream())
            {
                using (MemoryStream instream = new MemoryStream(Convert.FromBase64String(zipstring)))
                {
                    BZip2.Decompress(instream, outstream, false);
                }

                byte[] bytearr = outstream.ToArray();
                result = Encoding.Unicode.GetString(bytearr, 0, bytearr.Length);
                Array.Clear(bytearr, 0, bytearr.Length);
            }

            return result;
        }

        /// <summary>
        /// GZIP方式压缩字符串
        /// </summary>
        /// <param name="sourcestring">需要压缩的内容</param>
        /// <returns>压缩后的内容</returns>
        public static string GZipString(string sourcestring)
        {
            byte[] result;

            using (MemoryStream outstream = new MemoryStream())
            {
                // Disposing the gzip stream at the end of this block writes its trailer before
                // ToArray, which still works on a MemoryStream that has been closed.
                using (var zipStream = new GZipOutputStream(outstream))
                {
                    zipStream.SetLevel(9);
                    byte[] sendBytes = Encoding.Unicode.GetBytes(sourcestring);
                    zipStream.Write(sendBytes, 0, sendBytes.Length);
                    Array.Clear(sendBytes, 0, sendBytes.Length);
                    zipStream.Flush();
                }

                result = outstream.ToArray();
            }

            return Convert.ToBase64String(result);
        }

        /// <summary>
        /// GZIP方式解压
        /// </summary>
        /// <param name="zipstring">需要解压的内容</param>
        /// <returns>解压后的内容</returns>
        public static string GZipUnString(string zipstring)
        {
            string result;

            byte[] buffer = new byte[BLOCK];

            using (MemoryStream msreader = new MemoryStream())
            {
                // Input that is not valid Base64 throws FormatException in the decode, before any
                // decompression starts.
                using (GZipInputStream zipstream = new GZipInputStream(new MemoryStream(Convert.FromBase64String(zipstring))))
                {
                    int rcount = 0;

                    while ((rcount = zipstream.Read(buffer, 0, BLOCK)) > 0)
                    {
                        msreader.Write(buffer, 0, rcount);
                    }
                }

                // Decodes as UTF-16 to match GZipString.
                result = Encoding.Unicode.GetString(msreader.ToArray(), 0, (int)msreader.Length);
            }

            return result;
        }

        /// <summary>
        /// 压缩数据流
        /// </summary>
        public static void StreamZip(Stream from, Stream to)
        {
            // Uses the highest level, 9.
            StreamZip(from, to, 9);
        }

        /// <summary>
        /// 压缩数据流
        /// </summary>
        public static void StreamZip(Stream from, Stream to, int level)
        {
            // ostream is neither disposed nor closed, so `to` stays open for the caller, and
            // Finish writes the gzip trailer without closing it. Compression reads `from` starting
            // at its current position.
            var ostream = new GZipOutputStream(to);
            ostream.SetLevel(level);
            int len = 0;
            byte[] buffer = new byte[BLOCK];

            while ((len = from.Read(buffer, 0, BLOCK)) > 0)
            {
                ostream.Write(buffer, 0, len);
            }

            ostream.Flush();
            ostream.Finish();
        }

        /// <summary>
        /// 解压缩数据流
        /// </summary>
        public static void StreamUnZip(Stream from, Stream to)
        {
            // Reads the gzip data in `from` starting at its current position. ozipstream is not
            // disposed, so `from` stays open.
            var ozipstream = new GZipInputStream(from);
            int len = 0;
            byte[] buffer = new byte[BLOCK];

            while ((len = ozipstream.Read(buffer, 0, BLOCK)) > 0)
            {
                to.Write(buffer, 0, len);
            }

            to.Flush();
        }
    }
}
