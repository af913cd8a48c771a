/*
 * Writes timestamped lines to a per-day text file in per-month folders under a Log directory
 * beside the executing assembly. The one-argument overload forwards with an empty param to the
 * synchronized two-argument WriteLog, which purges old month folders after every write.
 */
using System;
using System.IO;
using System.Reflection;
namespace ZenbeNia
{
   public class Log
   {
       public static void WriteLog(Object content)
       {
           WriteLog(string.Empty, content);
       }
       /// <summary>
       /// Appends one line to Log/yyyy.MM/yyyy-MM-dd.txt under the program folder, then deletes
       /// last year's month folders. One thread writes at a time: the file is opened unshared.
       /// </summary>
       [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
       public static void WriteLog(String param, object content)
       {

           // The assembly's CodeBase URI is turned into a local path, and its folder becomes the
           // log root.
           String localdir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);
           String logdir = String.Format("{0}{1}Log{1}{2}", localdir, Path.DirectorySeparatorChar, DateTime.Now.ToString("yyyy.MM"));
           // Strips any leading run of the characters f, i, l, e, ':' and '\' and a trailing '/'.
           logdir = logdir.TrimStart("file:\\".ToCharArray()).TrimEnd('/');
           if (!Directory.Exists(logdir))
           {
               Directory.CreateDirectory(logdir);
           }

           String logfile = String.Format("{0}{1}{2}.txt", logdir, Path.DirectorySeparatorChar, DateTime.Now.ToString("yyyy-MM-dd"));
           // The file is opened in append mode before the try, so a failure to open reaches the
           // caller and skips the purge.
           StreamWriter sw = new StreamWriter(logfile, true);
           try
           {
               // Lines look like "timestamp-->param-->content"; with the one-argument overload the
               // param part is empty. Write errors are swallowed by the catch below.
               sw.WriteLine(String.Format("{0}-->{1}-->{2}", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss"), param, content));
               sw.Flush();
           }
           catch (Exception)
           { 
           }
           finally
           {
               try
               {
                   String hislogdir = String.Format("{0}{1}Log", localdir, Path.DirectorySeparatorChar).TrimStart("file:\\".ToCharArray()).TrimEnd('/');
                   // The pattern matches folders named with last year's four digits, a dot and two
                   // characters, such as every month of that year. Current-year folders and older
                   // years are not matched.
                   String[] dirs = Directory.GetDirectories(hislogdir,
                       String.Format("{0}.??", DateTime.Now.AddYears(-1).ToString("yyyy")));

                   foreach (String m in dirs)
                   {
                       Directory.Delete(m, true);
                   }
               }
               catch
               {
                   // A failed purge is noted in the same log file before it is closed.
                   sw.WriteLine(String.Format("{0}-->清除历史日志失败!", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss")));
                   sw.Flush();
               }
               sw.Close();
           }
       }
   }
}
