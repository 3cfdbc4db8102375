// Stand-in for the MilaNix ESQ server (the real one cannot be had here).
// A small HTTP server on 127.0.0.1: the data bus at POST /SRB and the file store at
// /esb/ext/repository/files/<name> and /esb/ext/doc_templates/<name> (Basic auth, user "iris").
// Requests are handled one at a time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace EsqServer
{
    public static class Program
    {
        const string RepoPrefix = "/esb/ext/repository/files/";
        const string TemplatePrefix = "/esb/ext/doc_templates/";
        static string _data, _irisPassword;
        static Bus _bus;

        public static int Main(string[] args)
        {
            int port = 8090;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                else if (args[i] == "--data") _data = Path.GetFullPath(args[i + 1]);
                else if (args[i] == "--iris-password") _irisPassword = args[i + 1];
                else { Console.Error.WriteLine("Unknown option " + args[i]); return 2; }
            }
            if (_data == null || _irisPassword == null)
            {
                Console.Error.WriteLine("usage: mono EsqServer.exe --port <port> --data <folder> --iris-password <pw>");
                return 2;
            }
            var db = new Db(_data, AppDomain.CurrentDomain.BaseDirectory);
            _bus = new Bus(db, new Merger(db, _data));

            var listener = new HttpListener();
            string prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("ESQ server listening on " + prefix);
            Console.Out.Flush();
            while (true)
            {
                HttpListenerContext ctx = listener.GetContext();
                try { Handle(ctx); }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                    try { Send(ctx.Response, 500, "text/plain", Encoding.UTF8.GetBytes(e.Message)); } catch { }
                }
            }
        }

        static void Handle(HttpListenerContext ctx)
        {
            HttpListenerRequest req = ctx.Request;
            byte[] body = ReadAll(req.InputStream);
            string path = req.RawUrl;
            int q = path.IndexOf('?');
            if (q >= 0) path = path.Substring(0, q);

            if (path == "/SRB")
            {
                string xml = req.HttpMethod == "POST"
                    ? _bus.Handle(ParseForm(Encoding.UTF8.GetString(body)))
                    : Bus.ErrorXml("POST required");
                Send(ctx.Response, 200, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(xml));
                return;
            }

            string folder = null, name = null;
            if (path.StartsWith(RepoPrefix)) { folder = "repository"; name = path.Substring(RepoPrefix.Length); }
            else if (path.StartsWith(TemplatePrefix)) { folder = "doc_templates"; name = path.Substring(TemplatePrefix.Length); }
            if (folder == null) { SendText(ctx.Response, 404, "Not found"); return; }

            if (!Authorized(req))
            {
                ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"ESQ\"");
                SendText(ctx.Response, 401, "Unauthorized");
                return;
            }
            name = Uri.UnescapeDataString(name);
            if (!Db.SafeFileName(name)) { SendText(ctx.Response, 400, "Bad file name"); return; }
            string file = Path.Combine(_data, folder, name);

            if (req.HttpMethod == "GET")
            {
                if (!File.Exists(file)) SendText(ctx.Response, 404, "Not found");
                else Send(ctx.Response, 200, "application/octet-stream", File.ReadAllBytes(file));
            }
            else if (req.HttpMethod == "PUT")
            {
                File.WriteAllBytes(file, body);
                SendText(ctx.Response, 200, "OK");
            }
            else SendText(ctx.Response, 405, "Method not allowed");
        }

        static bool Authorized(HttpListenerRequest req)
        {
            string h = req.Headers["Authorization"];
            if (h == null || !h.StartsWith("Basic ", StringComparison.OrdinalIgnoreCase)) return false;
            string pair;
            try { pair = Encoding.UTF8.GetString(Convert.FromBase64String(h.Substring(6).Trim())); }
            catch (FormatException) { return false; }
            int c = pair.IndexOf(':');
            return c > 0 && pair.Substring(0, c) == "iris" && pair.Substring(c + 1) == _irisPassword;
        }

        // application/x-www-form-urlencoded; a repeated name keeps its last value.
        static Dictionary<string, string> ParseForm(string body)
        {
            var form = new Dictionary<string, string>();
            foreach (string pair in body.Split('&'))
            {
                if (pair.Length == 0) continue;
                int eq = pair.IndexOf('=');
                string k = eq < 0 ? pair : pair.Substring(0, eq);
                string v = eq < 0 ? "" : pair.Substring(eq + 1);
                form[Decode(k)] = Decode(v);
            }
            return form;
        }

        static string Decode(string s) { return Uri.UnescapeDataString(s.Replace('+', ' ')); }

        static byte[] ReadAll(Stream s)
        {
            var ms = new MemoryStream();
            s.CopyTo(ms);
            return ms.ToArray();
        }

        static void SendText(HttpListenerResponse res, int status, string text)
        {
            Send(res, status, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes(text));
        }

        static void Send(HttpListenerResponse res, int status, string type, byte[] data)
        {
            res.StatusCode = status;
            res.ContentType = type;
            res.ContentLength64 = data.Length;
            res.OutputStream.Write(data, 0, data.Length);
            res.Close();
        }
    }
}
