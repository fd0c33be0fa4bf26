/*
 * Maps Advantage Database Server error numbers to user-facing messages through two static lookups.
 * GetADSError gives the general wording and is what CNUpdateData stores in CNGlobal.ExceptError
 * when a query fails; GetExeptionError gives different wording for a subset of the same numbers.
 * Any number without a case yields an empty string, so callers can test for empty to see whether a
 * friendly message exists.
 */
using System;

namespace LANTEBEX
{
	public class ADSErrorGuide
	{
		/// <summary>
		/// Covers 7200, 5020, 5088, 7259 and 5065. For example, 5065 yields the two-line lock
		/// message, while an unlisted number such as 9999 falls through the switch and returns "".
		/// </summary>
		public static string GetADSError(int ADSError)
		{
			string result = "";

			switch (ADSError)
			{
				case 7200:
					result = "There is a problem contacting the 32 BIT Provider for Server Side Filters." + Environment.NewLine + "Please contact your Administrator.";
					break;

				case 5020:
					// "5020-ADS_INVALID_FILE_HANDLE"
					result = "We have not been able to open flagSec and acDict tables." + Environment.NewLine + "There is a problem with your software or the Server." + Environment.NewLine + "Please contact your Administrator.";
					break;

				case 5088:
					// "5088-ADS_GENERAL_ERROR"
					result = "This can be an indication of missing data (or) some files are locked." + Environment.NewLine + "Please contact your Administrator.";
					break;

				case 7259:
					// "7259-AdsErrorLoginFailed"
					result = "Scribe Login is Invalid";
					break;

				case 5065:
					// "5065-ADS_LOCK_FAILED"
					result = "We can not lock the table. Make sure that no other user is editing the same report. \r\nTry to load this report again after some time.";
					break;
			}

			return result;
		}

		/// <summary>
		/// Handles only 5020, 5088 and 5065, so 7200 and 7259 return "" here. The 5020 text runs
		/// its last three sentences together with no line breaks between them.
		/// </summary>
		public static string GetExeptionError(int ADSError)
		{
			string result = "";

			switch (ADSError)
			{
				case 5020:
					// "5020-ADS_INVALID_FILE_HANDLE"
					result = "Please contact your Administrator." + Environment.NewLine
								+ "We have not been able to open flagSec and acDict tables."
								+ "There is a problem with your software or the Server."
								+ "Please contact your Administrator";
					break;

				case 5088:
					// "5088-ADS_GENERAL_ERROR"
					result = "Unable to update report.\r\n The Server is Down or the Scribe Logged out.";
					break;

				case 5065:
					// "5065-ADS_LOCK_FAILED"
					result = "Unable to update report.\r\n This record is locked by another user";
					break;
			}

			return result;
		}
	}
}
