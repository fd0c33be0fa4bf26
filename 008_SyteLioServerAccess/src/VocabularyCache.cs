/*
 * Wraps the vocabulary web service proxy. Each method forwards its arguments to the service once,
 * logs a silent message before the call and the elapsed milliseconds after it, and returns the
 * result unchanged. No result is kept between calls.
 */
using System;
using System.Net;

using EvnoRex.ConfigurationManager;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	public class VocabularyCache
	{
		private BLWebService.WSVocabularyImplService vocabularyService_;

		/// <summary>
		/// No Timeout is set here, so this proxy keeps its default, unlike the catalog and
		/// normal-text wrappers, which read the "Timeout" setting.
		/// </summary>
		public VocabularyCache(string url, string userId, string userPwd)
		{
			vocabularyService_ = new BLWebService.WSVocabularyImplService(url);
            vocabularyService_.Credentials = new NetworkCredential(userId, userPwd);
            vocabularyService_.PreAuthenticate = true;
		}

		public StructureSuite.ClinicalStatement.CodedValue[] getCodedValues(BLWebService.ObjectId serviceOid, System.String codeSystem)
		{
			// The message is not guarded by try/catch, so an exception while building or reporting
			// it propagates before the service is called.
			ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getCodedValues " + ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime dt0 = DateTime.Now;
			StructureSuite.ClinicalStatement.CodedValue[] ret = vocabularyService_.getCodedValues(serviceOid, codeSystem);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getCodedValues: " + dt.TotalMilliseconds + "ms");
			return ret;
		}


		public BLWebService.VocabularyEntry getVocabularyEntry(BLWebService.ObjectId serviceOid, BLWebService.SimpleCode code)
		{
			// code.code is read for the message, so a null code throws a NullReferenceException
			// before the service is called.
			ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getVocabularyEntry " + ObjectIdTools.toString(serviceOid)+"'"+code.code+"'");
			DateTime dt0 = DateTime.Now;
			BLWebService.VocabularyEntry ret = vocabularyService_.getVocabularyEntry(serviceOid, code);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getVocabularyEntry: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public void saveVocabularyEntries(BLWebService.ObjectId serviceOid, System.String codeSystem, BLWebService.VocabularyEntry[] entries)
		{
			ErrorUtil.ReportSilentMsg(">>>VocabularyCache.saveVocabularyEntries " + ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime dt0 = DateTime.Now;
			// If the service call throws, the exception reaches the caller and no timing message
			// is written.
			vocabularyService_.saveVocabularyEntries(serviceOid, codeSystem, entries);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.saveVocabularyEntries: " + dt.TotalMilliseconds + "ms");
		}

		public StructureSuite.ClinicalStatement.CodedValue[] getCodedValuesLocal(BLWebService.ObjectId serviceOid, System.String codeSystem)
		{
			ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getCodedValuesLocal " + ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime dt0 = DateTime.Now;
			StructureSuite.ClinicalStatement.CodedValue[] ret = vocabularyService_.getCodedValuesLocal(serviceOid, codeSystem);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getCodedValuesLocal: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public BLWebService.VocabularyEntry[] getContent(BLWebService.ObjectId serviceOid, System.String codeSystem)
		{
			ErrorUtil.ReportSilentMsg(">>>VocabularyCache.getContent " + ObjectIdTools.toString(serviceOid)+"'"+codeSystem+"'");
			DateTime dt0 = DateTime.Now;
			BLWebService.VocabularyEntry[] ret = vocabularyService_.getContent(serviceOid, codeSystem);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>VocabularyCache.getContent: " + dt.TotalMilliseconds + "ms");
			return ret;
		}
	}
}
