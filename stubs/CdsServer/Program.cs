// Stand-in for the SyteLio server: the SOAP services at urn:cds that the SyteLio proxies
// (WSJobControlImplService and the other WS*ImplService classes) talk to. It answers SOAP 1.1
// (document/literal, wrapped) on 127.0.0.1 and keeps its entities in memory, seeded from a
// small XML file.
//
//   mono CdsServer.exe <port> [seed.xml]
//
// A service is named by the last segment of the url path (e.g. /cds/services/JobControl), the
// operation by the first element of the SOAP body. Every request is written to the console as
// "<service> <op>", so a caller can see what reached the server.
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Xml;

namespace CdsServer
{
	class Program
	{
		const string SoapNs = "http://schemas.xmlsoap.org/soap/envelope/";

		static void Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: CdsServer.exe <port> [seed.xml]");
				Environment.Exit(2);
			}
			int port = int.Parse(args[0]);
			Store store = new Store(args.Length > 1 ? args[1] : null);

			HttpListener listener = new HttpListener();
			listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
			listener.Prefixes.Add("http://localhost:" + port + "/");
			listener.Start();
			Console.WriteLine("CdsServer listening on http://127.0.0.1:" + port + "/");
			Console.Out.Flush();

			while (true)
			{
				HttpListenerContext context = listener.GetContext();
				try
				{
					Handle(store, context);
				}
				catch (Exception e)
				{
					Console.Error.WriteLine(e);
				}
			}
		}

		static void Handle(Store store, HttpListenerContext context)
		{
			string path = context.Request.Url.AbsolutePath.TrimEnd('/');
			string service = path.Substring(path.LastIndexOf('/') + 1);
			string op = "";
			int status = 200;
			string body;
			try
			{
				XmlDocument request = new XmlDocument();
				request.PreserveWhitespace = true;
				request.Load(context.Request.InputStream);
				XmlNamespaceManager ns = new XmlNamespaceManager(request.NameTable);
				ns.AddNamespace("soap", SoapNs);
				XmlElement call = (XmlElement)request.SelectSingleNode("/soap:Envelope/soap:Body/*", ns);
				if (call == null)
					throw new CdsFault("no operation in the SOAP body");
				op = call.LocalName;
				Console.WriteLine(service + " " + op);
				Console.Out.Flush();
				string result = store.Call(service, op, call);
				body = "<" + op + "Response xmlns=\"urn:cds\">" + result + "</" + op + "Response>";
			}
			catch (CdsFault f)
			{
				status = 500;
				body = "<soapenv:Fault><faultcode>soapenv:Server.userException</faultcode><faultstring>"
					+ Store.Esc(f.Message) + "</faultstring></soapenv:Fault>";
			}
			catch (XmlException e)
			{
				status = 500;
				body = "<soapenv:Fault><faultcode>soapenv:Client</faultcode><faultstring>"
					+ Store.Esc(e.Message) + "</faultstring></soapenv:Fault>";
			}
			string envelope = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
				+ "<soapenv:Envelope xmlns:soapenv=\"" + SoapNs + "\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">"
				+ "<soapenv:Body>" + body + "</soapenv:Body></soapenv:Envelope>";
			byte[] bytes = new UTF8Encoding(false).GetBytes(envelope);
			context.Response.StatusCode = status;
			context.Response.ContentType = "text/xml; charset=utf-8";
			context.Response.ContentLength64 = bytes.Length;
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.OutputStream.Close();
		}
	}

	/// <summary>A SOAP fault; the message becomes the faultstring.</summary>
	class CdsFault : Exception
	{
		public CdsFault(string message) : base(message)
		{
		}
	}
}
