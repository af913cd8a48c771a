// Stand-in for the company's server, which is not in the repository. It serves on 127.0.0.1:
//   POST /Server.asmx                 SOAP 1.1: GetDateTime, WebMethod ("0<->" upload, "1<->" trace),
//                                     WebUpload, HttpDownload ("length md5" of a zip of the tables
//                                     its param names: "[__Default|]{ClientName:user,pwd};{...}")
//   GET  /__Download/{POSID}/{zip}    the zip HttpDownload made: the tables asked for, from
//                                     <folder>/data/{ClientName}.txt as {ClientName}_{rowcount}.txt
//   GET  /pos.update?eid={id}         the newest version in <folder>/update/{id}/{version}/: headers
//                                     Result (OK or Empty) and Path, body <Files><Ver ID/><File Name MD5 Length/></Files>
//   GET  /{Path}/{Name}               a file of that version, or the part a Range asks for
// Uploaded rows are kept in <folder>/uploads.txt; a trace query answers from them.
// Usage: Server.exe <port> [folder]   (folder: ServerData beside the exe)
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using ZenbeNia.Compress;

/// <summary>
/// Accepts requests in an endless loop and hands each one to a thread-pool worker, so handlers run
/// at the same time. For that reason the store lock guards every read and append of uploads.txt and
/// each zip check and rebuild. Handle routes by the unescaped path and serves files only from the
/// __Download and update folders, refusing any path that holds "..". Errors are logged to the
/// console and answered with status 500, as a SOAP fault when they come from a SOAP method's work.
/// HttpDownload answers with the zip's byte length and the Base64 of its MD5, not with the zip
/// itself.
/// </summary>
static class Program
{
    const string Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    const string NS = "http://tempuri.org/";
    static string folder;
    static readonly object store = new object();

    static void Main(string[] args)
    {
        folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ServerData");
        var listener = new HttpListener();
        listener.Prefixes.Add(string.Format("http://127.0.0.1:{0}/", args[0]));
        listener.Start();
        Console.WriteLine("serving {0} on 127.0.0.1:{1}", folder, args[0]);
        while (true)
        {
            var context = listener.GetContext();
            System.Threading.ThreadPool.QueueUserWorkItem(_ => Handle(context));
        }
    }

    static void Handle(HttpListenerContext context)
    {
        var path = Uri.UnescapeDataString(context.Request.Url.AbsolutePath).Trim('/');
        Console.WriteLine("{0} {1}", context.Request.HttpMethod, context.Request.Url.PathAndQuery);
        try
        {
            if (path.Equals("Server.asmx", StringComparison.OrdinalIgnoreCase))
                SoapCall(context);
            else if (path == "pos.update")
                UpdateList(context, context.Request.QueryString["eid"] ?? "");
            else if ((path.StartsWith("__Download/") || path.StartsWith("update/")) && !path.Contains("..") && File.Exists(Path.Combine(folder, path)))
                SendFile(context, Path.Combine(folder, path));
            else
                Send(context, 404, "text/plain", "not found");
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            try { Send(context, 500, "text/plain", ex.Message); } catch { }
        }
    }

    static void SoapCall(HttpListenerContext context)
    {
        var doc = new XmlDocument();
        doc.Load(context.Request.InputStream);
        var call = (XmlElement)doc.GetElementsByTagName("Body", Soap)[0].SelectSingleNode("*");
        Func<string, string> arg = name => call[name, NS] == null ? null : call[name, NS].InnerText;
        string result;
        try
        {
            switch (call.LocalName)
            {
                case "GetDateTime": result = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); break;
                case "WebMethod": result = WebMethod(arg("param")); break;
                case "WebUpload": result = WebUpload(arg("content")); break;
                case "HttpDownload":
                    var zip = Zip(arg("posid"), arg("zip"), arg("clone") == "true", arg("param") ?? "");
                    using (var md5 = MD5.Create())
                        result = new FileInfo(zip).Length + " " + Convert.ToBase64String(md5.ComputeHash(File.ReadAllBytes(zip)));
                    break;
                default: throw new InvalidOperationException("no such method: " + call.LocalName);
            }
        }
        catch (Exception ex)
        {
            Console.WriteLine(ex);
            Send(context, 500, "text/xml; charset=utf-8", Envelope(string.Format(
                "<soap:Fault><faultcode>soap:Server</faultcode><faultstring>{0}</faultstring></soap:Fault>", Escape(ex.Message))));
            return;
        }
        Send(context, 200, "text/xml; charset=utf-8", Envelope(string.Format(
            "<{0}Response xmlns=\"{1}\"><{0}Result>{2}</{0}Result></{0}Response>", call.LocalName, NS, Escape(result))));
    }

    static string Envelope(string body)
    {
        return "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"" + Soap + "\"><soap:Body>" + body + "</soap:Body></soap:Envelope>";
    }

    static string Escape(string text)
    {
        return text.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
    }

    // "0<->" + BZip2/Base64 of "user<=>SP|POSID<=>NN=>row\r\nrow\r\n<->NN=>..." stores the rows;
    // "1<->" + waybill number answers that waybill's stored rows, BZip2/Base64 the same way.
    static string WebMethod(string param)
    {
        var kind = param.Substring(0, param.IndexOf("<->"));
        var data = param.Substring(kind.Length + 3);
        if (kind == "0")
        {
            var parts = SharpZIP.BZipUnString(data).Split(new[] { "<=>" }, 3, StringSplitOptions.None);
            var rows = new List<string>();
            foreach (var code in parts[2].Split(new[] { "<->" }, StringSplitOptions.RemoveEmptyEntries))
                foreach (var row in code.Substring(code.IndexOf("=>") + 2).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries))
                    rows.Add(parts[0] + "\t" + parts[1].Split('|').Last() + "\t" + row);
            Keep(rows);
            return "true";
        }
        if (kind == "1")
        {
            var no = data.Replace("''", "'");
            var lines = new StringBuilder();
            lock (store)
                if (File.Exists(Uploads))
                    foreach (var line in File.ReadAllLines(Uploads, Encoding.UTF8))
                    {
                        var f = line.Split('\t');
                        if (f[2] == no)
                            lines.AppendFormat("{0} [{1}] {2}->{3} {4}\r\n", f[4], f[3], f[5], f[6], f[7]);
                    }
            return lines.Length == 0 ? string.Empty : SharpZIP.BZipString(lines.ToString());
        }
        throw new InvalidOperationException("unknown request " + kind);
    }

    // Tables as the client's ResultAnalysis writes them: a name line, then rows of tab-separated
    // fields, each table closed by "<*>"; the Up table's first field is the local id.
    static string WebUpload(string content)
    {
        var rows = new List<string>();
        foreach (var table in content.Split(new[] { "<*>" }, StringSplitOptions.RemoveEmptyEntries))
            foreach (var row in table.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Skip(1))
                rows.Add("\t\t" + row.Substring(row.IndexOf('\t') + 1));
        Keep(rows);
        return "true";
    }

    static string Uploads { get { return Path.Combine(folder, "uploads.txt"); } }

    static void Keep(List<string> rows)
    {
        lock (store)
            File.AppendAllLines(Uploads, rows, Encoding.UTF8);
        Console.WriteLine("stored {0} rows", rows.Count);
    }

    // The zip of the tables a handheld asks for, made again when asked, when the data changed or
    // when it holds other tables.
    static string Zip(string posid, string name, bool clone, string param)
    {
        var data = Path.Combine(folder, "data");
        var zip = Path.Combine(folder, "__Download", posid, Path.GetFileName(name));
        lock (store)
        {
            var files = Regex.Matches(param, @"\{([^:}]+)").Cast<Match>().Select(m => Path.Combine(data, Path.GetFileName(m.Groups[1].Value) + ".txt"))
                .Where(File.Exists).Distinct().ToArray();
            if (clone || !File.Exists(zip) || files.Any(f => File.GetLastWriteTimeUtc(f) > File.GetLastWriteTimeUtc(zip)) || !Tables(zip).SetEquals(files.Select(Path.GetFileNameWithoutExtension)))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(zip));
                File.Delete(zip);
                using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                    foreach (var file in files)
                    {
                        var rows = File.ReadAllText(file, Encoding.UTF8).Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).Length;
                        archive.CreateEntryFromFile(file, string.Format("{0}_{1}.txt", Path.GetFileNameWithoutExtension(file), rows));
                    }
            }
        }
        return zip;
    }

    // The ClientNames of a zip's {ClientName}_{rowcount}.txt entries.
    static HashSet<string> Tables(string zip)
    {
        using (var archive = ZipFile.OpenRead(zip))
            return new HashSet<string>(archive.Entries.Select(e => e.Name.Substring(0, e.Name.LastIndexOf('_'))));
    }

    static void UpdateList(HttpListenerContext context, string eid)
    {
        var enterprise = Path.Combine(folder, "update", Path.GetFileName(eid));
        var versions = Directory.Exists(enterprise) ? Directory.GetDirectories(enterprise) : new string[0];
        if (versions.Length == 0)
        {
            context.Response.AddHeader("Result", "Empty");
            Send(context, 200, "text/plain; charset=utf-8", "没有可用的更新: " + eid);
            return;
        }
        var ver = versions.Select(Path.GetFileName).OrderBy(v => double.Parse(v, System.Globalization.CultureInfo.InvariantCulture)).Last();
        var files = new StringBuilder();
        using (var md5 = MD5.Create())
            foreach (var file in Directory.GetFiles(Path.Combine(enterprise, ver)))
                files.AppendFormat("<File Name=\"{0}\" MD5=\"{1}\" Length=\"{2}\"/>", Escape(Path.GetFileName(file)),
                    Convert.ToBase64String(md5.ComputeHash(File.ReadAllBytes(file))), new FileInfo(file).Length);
        context.Response.AddHeader("Result", "OK");
        context.Response.AddHeader("Path", "update/" + Path.GetFileName(eid) + "/" + ver);
        Send(context, 200, "text/xml; charset=utf-8", string.Format("<?xml version=\"1.0\" encoding=\"utf-8\"?><Files><Ver ID=\"{0}\"/>{1}</Files>", ver, files));
    }

    // A file, or the part of it from a "Range: bytes=start-[end]" request.
    static void SendFile(HttpListenerContext context, string file)
    {
        var bytes = File.ReadAllBytes(file);
        long start = 0, end = bytes.Length - 1;
        var range = context.Request.Headers["Range"];
        if (range != null && range.StartsWith("bytes="))
        {
            var r = range.Substring(6).Split('-');
            start = long.Parse(r[0]);
            if (r[1].Length > 0)
                end = Math.Min(end, long.Parse(r[1]));
            context.Response.StatusCode = 206;
            context.Response.AddHeader("Content-Range", string.Format("bytes {0}-{1}/{2}", start, end, bytes.Length));
        }
        context.Response.ContentType = "application/octet-stream";
        context.Response.ContentLength64 = end - start + 1;
        context.Response.OutputStream.Write(bytes, (int)start, (int)(end - start + 1));
        context.Response.Close();
    }

    static void Send(HttpListenerContext context, int status, string type, string text)
    {
        var bytes = Encoding.UTF8.GetBytes(text);
        context.Response.StatusCode = status;
        context.Response.ContentType = type;
        context.Response.ContentLength64 = bytes.Length;
        context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        context.Response.Close();
    }
}
