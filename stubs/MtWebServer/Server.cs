// Stand-in for the host web server (mtwebsvr.dll). On 127.0.0.1:<port> it answers
// POST /mtwebsvr.dll/request with <request command="GETDSFFILE"><site/><string1/>...</request>
// by naming the layout file for the site and report type (string1): <SITE>_<TYPE>.dsf, else
// <SITE>.dsf, else DEFAULT.dsf in its layout folder; GET /files/<name> serves that file.
// Start: mono MtWebServer.exe <port> <layout folder>  (stops on Enter or when stdin closes).
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;

namespace MtWebServer
{
    public class Server
    {
        private HttpListener listener = new HttpListener();
        private string folder;
        private string prefix;

        public Server(int port, string layoutFolder)
        {
            folder = layoutFolder;
            prefix = "http://127.0.0.1:" + port + "/";
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext ctx;
                try
                {
                    ctx = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                try
                {
                    Answer(ctx);
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine(ex.Message);
                }
                finally
                {
                    ctx.Response.Close();
                }
            }
        }

        private void Answer(HttpListenerContext ctx)
        {
            string path = ctx.Request.Url.AbsolutePath;
            if (ctx.Request.HttpMethod == "POST" && path.Equals("/mtwebsvr.dll/request", StringComparison.OrdinalIgnoreCase))
            {
                string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
                Write(ctx, "text/xml", Encoding.UTF8.GetBytes(Respond(body)));
            }
            else if (ctx.Request.HttpMethod == "GET" && path.StartsWith("/files/"))
            {
                string file = Path.Combine(folder, Path.GetFileName(Uri.UnescapeDataString(path.Substring(7))));
                if (File.Exists(file))
                {
                    Write(ctx, "application/octet-stream", File.ReadAllBytes(file));
                }
                else
                {
                    ctx.Response.StatusCode = 404;
                }
            }
            else
            {
                ctx.Response.StatusCode = 404;
            }
        }

        private string Respond(string body)
        {
            XmlDocument answer = new XmlDocument();
            XmlElement response = answer.CreateElement("response");
            answer.AppendChild(response);
            try
            {
                XmlDocument request = new XmlDocument();
                request.LoadXml(body);
                XmlElement r = request.DocumentElement;
                if (r.GetAttribute("command") != "GETDSFFILE")
                {
                    throw new InvalidOperationException("Unknown command " + r.GetAttribute("command"));
                }
                string site = Text(r, "site");
                string type = Text(r, "string1");
                string name = null;
                foreach (string candidate in new string[] { site + "_" + type + ".dsf", site + ".dsf", "DEFAULT.dsf" })
                {
                    if (name == null && File.Exists(Path.Combine(folder, candidate)))
                    {
                        name = candidate;
                    }
                }
                if (name == null)
                {
                    throw new FileNotFoundException("No layout for " + site + " " + type);
                }
                response.SetAttribute("status", "OK");
                Add(response, "filename", name);
                Add(response, "fileurl", prefix + "files/" + Uri.EscapeDataString(name));
            }
            catch (Exception ex)
            {
                response.SetAttribute("status", "ERROR");
                Add(response, "error", ex.Message);
            }
            return answer.OuterXml;
        }

        private static string Text(XmlElement parent, string name)
        {
            XmlNode n = parent.SelectSingleNode(name);
            return n == null ? "" : n.InnerText.Trim();
        }

        private static void Add(XmlElement parent, string name, string value)
        {
            XmlElement e = parent.OwnerDocument.CreateElement(name);
            e.InnerText = value;
            parent.AppendChild(e);
        }

        private static void Write(HttpListenerContext ctx, string type, byte[] data)
        {
            ctx.Response.ContentType = type;
            ctx.Response.ContentLength64 = data.Length;
            ctx.Response.OutputStream.Write(data, 0, data.Length);
        }

        static void Main(string[] args)
        {
            Server server = new Server(int.Parse(args[0]), args[1]);
            server.Start();
            Console.WriteLine("MtWebServer listening on 127.0.0.1:" + args[0]);
            Console.ReadLine();
            server.Stop();
        }
    }
}
