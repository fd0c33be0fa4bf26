/*
 * A thin pass-through to an authenticated written-form-model web-service proxy: each method
 * forwards its arguments unchanged and returns the service's result, with no caching, logging or
 * timing.
 */
using System;
using EvnoRex;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Summary description for WrittenFormModelServiceCache.
	/// </summary>
	public class WrittenFormModelServiceCache
	{
		private WSWrittenFormModelServiceImplService writtenFormModelService_;

		/// <summary>
		/// Unlike the other caches, no Timeout is read from configuration here, so the proxy keeps
		/// its default.
		/// </summary>
		public WrittenFormModelServiceCache(string url, string userId,string userPwd)
		{
			writtenFormModelService_ = new WSWrittenFormModelServiceImplService(url);
			writtenFormModelService_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
			writtenFormModelService_.PreAuthenticate = true;
		}

		public string retrieveWrittenFormModel( ObjectId serviceOid)
		{
			return writtenFormModelService_.retrieveWrittenFormModel(serviceOid);
		}

		public string retrieveHierarchicalWrittenFormModel(ObjectId serviceOid)
		{
			return writtenFormModelService_.retrieveHierarchicalWrittenFormModel(serviceOid);
		}

		public void installWrittenFormModel( ObjectId serviceOid, String wmf)
		{
			writtenFormModelService_.installWrittenFormModel(serviceOid,wmf);
		}

		public String apply( ObjectId oid, String[] sentences, String wfr)
		{
			return writtenFormModelService_.apply(oid,sentences,wfr);
		}
	}
}
