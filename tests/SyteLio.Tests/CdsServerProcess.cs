using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace SyteLio.Tests
{
	/// <summary>
	/// Runs stubs/CdsServer on a free loopback port with a seed file, and keeps the lines it prints
	/// (one "service op" line per request).
	/// </summary>
	public sealed class CdsServerProcess : IDisposable
	{
		private readonly Process process_;
		private readonly string seedFile_;
		private readonly List<string> lines_ = new List<string>();

		public readonly int Port;

		public CdsServerProcess(string seedXml)
		{
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			Port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();

			seedFile_ = Path.GetTempFileName();
			File.WriteAllText(seedFile_, seedXml);
			string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "CdsServer.exe");
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + exe + "\" " + Port + " \"" + seedFile_ + "\"");
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			process_ = Process.Start(psi);
			string first = process_.StandardOutput.ReadLine();
			if (first == null || first.IndexOf("listening") < 0)
				throw new InvalidOperationException("CdsServer did not start: " + first);
			Thread reader = new Thread(delegate()
			{
				string line;
				while ((line = process_.StandardOutput.ReadLine()) != null)
					lock (lines_) lines_.Add(line);
			});
			reader.IsBackground = true;
			reader.Start();
		}

		public string Url(string service)
		{
			return "http://127.0.0.1:" + Port + "/cds/services/" + service;
		}

		/// <summary>The lines printed so far, after the requests made until now were answered.</summary>
		public List<string> Lines()
		{
			Thread.Sleep(200);
			lock (lines_) return new List<string>(lines_);
		}

		/// <summary>How many requests of this service and op reached the server.</summary>
		public int Requests(string serviceAndOp)
		{
			return Lines().FindAll(delegate(string l) { return l == serviceAndOp; }).Count;
		}

		public void Dispose()
		{
			try { process_.Kill(); } catch (InvalidOperationException) { }
			process_.WaitForExit(5000);
			File.Delete(seedFile_);
		}
	}
}
