using System;
using System.Diagnostics;

namespace SyteLio.ErrorReporting
{
	/// <summary>
	/// Silent messages and exceptions go to the trace log only; a reported exception is also
	/// written to the error output.
	/// </summary>
	public class ErrorUtil
	{
		public static void ReportSilentMsg(string msg)
		{
			Trace.WriteLine(msg);
		}

		public static void ReportSilentException(Exception e)
		{
			Trace.WriteLine(e.ToString());
		}

		public static void ReportException(Exception e)
		{
			Trace.WriteLine(e.ToString());
			Console.Error.WriteLine("Error: " + e.Message);
		}
	}
}
