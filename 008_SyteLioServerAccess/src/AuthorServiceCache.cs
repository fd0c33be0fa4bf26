/*
 * Wraps two authenticated web-service proxies, one for author sets and one for author control, and
 * keeps three in-memory Hashtables in front of them. Profiles are cached per ObjectId with no
 * expiry. Content lists are cached per ObjectId string together with a load time, and are reloaded
 * once they are older than Cache.OutdateMin minutes. listContent and listAuthorContent share the
 * same two list tables, so one entry holds either ContentDescriptor[] or AuthorDescriptor[]. Saves
 * and deletes first mark the affected lists stale through outdateListContentCache, then call the
 * service, then update the profile cache.
 */
using System;
using System.Collections;
using EvnoRex;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Summary description for AuthorServiceCache.
	/// </summary>
	public class AuthorServiceCache
	{
		/// <summary>
		/// Holds the load time for each list key; a value of DateTime.MinValue marks that entry as
		/// stale.
		/// </summary>
		private Hashtable listContentTime_ = new Hashtable();
		/// <summary>
		/// Holds the list for each key, either ContentDescriptor[] or AuthorDescriptor[] depending
		/// on which method loaded it; a null array from the service is stored as is.
		/// </summary>
		private Hashtable listContentMap_ = new Hashtable();
		/// <summary>
		/// Profiles are keyed by the ObjectId instance itself, so cache hits rely on ObjectId's own
		/// equality; entries never expire.
		/// </summary>
		private Hashtable authorHash_ = new Hashtable();
        private WSAuthorSetImplService authorService_;
        private WSAuthorControlImplService authorControl_;

		public AuthorServiceCache(string AuthorSetUrl,string AuthorControlUrl,string userId,string userPwd)
		{
			authorService_ = new WSAuthorSetImplService(AuthorSetUrl);
			authorService_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
			authorService_.PreAuthenticate = true;
			// The timeout in milliseconds comes from configuration and defaults to 30000 (30 s); a
			// non-numeric setting makes Convert.ToInt32 throw, so the constructor fails.
			authorService_.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
			authorControl_ = new WSAuthorControlImplService(AuthorControlUrl);
			authorControl_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
			authorControl_.PreAuthenticate = true;
			authorControl_.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));

		}

        public WSAuthorControlImplService getAuthorControl() {
            return this.authorControl_;
        }

		public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId)
		{
			// Any exception raised while building or sending the opening log message is swallowed,
			// so the remote call still runs; most methods below open the same way.
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.updateExternalId ("+currentId+") to ("+newId+")");
			}

			catch (Exception /*e*/)
			{
			}

			// Wall-clock time around the remote call is logged in milliseconds; if the call
			// throws, no closing message is written.
			DateTime before = DateTime.Now;
			ObjectId ret = authorService_.updateExternalId(serviceObjectOid,currentId,newId);
			DateTime after = DateTime.Now;
			TimeSpan ts = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.updateExternalId: "+ts.TotalMilliseconds+"ms");

			return ret;
		}


		public ObjectId saveAuthorProfile(ObjectId oid, AuthorProfile profile)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.saveAuthorProfile "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;

			// Lists are marked stale before the save, so the next list call reloads them even if
			// the save throws.
			outdateListContentCache(ObjectIdTools.toString(oid));
			ObjectId ret = authorService_.saveAuthorProfile(oid,profile);

			if (authorHash_.Contains(oid))
				authorHash_.Remove(oid);
			// The cached profile becomes the object passed in, not one read back from the service;
			// it is removed first because Hashtable.Add throws on an existing key.
			authorHash_.Add(oid,profile);

			DateTime after = DateTime.Now;
			TimeSpan ts = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.saveAuthorProfile: "+ts.TotalMilliseconds+"ms");

			return ret;
		}

		public AuthorProfile getAuthorProfile(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.getAuthorProfile "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;

			AuthorProfile ret;

			// A hit returns the cached instance. A miss fetches the profile and stores the result,
			// including null, so a null profile is also served from the cache afterwards.
			if (authorHash_.Contains(oid)) {
				ret = (AuthorProfile) authorHash_[oid];
			}

			else {
				ret = authorService_.getAuthorProfile(oid);
				authorHash_.Add(oid,ret);
			}


			DateTime after = DateTime.Now;
			TimeSpan ts = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.getAuthorProfile: "+ts.TotalMilliseconds+"ms");

			return ret;
		}

		public void deleteAuthorProfile(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.deleteAuthorProfile "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;

			// The profile is dropped only after the remote delete returns, so if the delete
			// throws, the profile stays cached while the lists are already stale.
			outdateListContentCache(ObjectIdTools.toString(oid));
			authorService_.deleteAuthorProfile(oid);
			if (authorHash_.Contains(oid))
				authorHash_.Remove(oid);

			DateTime after = DateTime.Now;
			TimeSpan ts = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.deleteAuthorProfile: "+ts.TotalMilliseconds+"ms");
		}

		public void setAuthorStatus(ObjectId serviceOid, ObjectId authorOid, int status)
		{
			// The as cast yields null when the entry is missing or holds ContentDescriptor[]; in
			// that case only the remote call happens.
			AuthorDescriptor[] list = this.listContentMap_[ObjectIdTools.toString(serviceOid)] as AuthorDescriptor[];
			if (list!=null) {
				foreach (AuthorDescriptor ad in list) {
					// The match compares root and extension separately, and the cached descriptor
					// is patched in place. Its load time is left unchanged, so no reload is
					// triggered.
					if (ad.objectId.root.Equals(authorOid.root) && ad.objectId.extension.Equals(authorOid.extension)) {
						ad.authorStatus = status;
						break;
					}
				}
			}
            // The remote update runs after the local patch, so if it throws, the cached status
            // already shows the new value.
            authorControl_.setAuthorStatus(authorOid,status);
		}

		public AuthorProfile getAuthorProfileForExternalId(ObjectId serviceObjectOid, string eid)
		{
			// This call is a pass-through with no caching and no logging.
			return authorService_.getAuthorProfileForExternalId(serviceObjectOid,eid);
		}

		public ContentDescriptor[] listContent(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.listContent "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			String oidstr = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			// A missing key loads the list. An existing key reloads only when its age exceeds
			// Cache.OutdateMin minutes. An entry set to DateTime.MinValue has an age of roughly a
			// billion minutes, so it is reloaded.
			if (!this.listContentTime_.Contains(oidstr))
				updateListContentCache(oid);
			else
			{
				DateTime lastmod = (DateTime)this.listContentTime_[oidstr];
				TimeSpan ts = now.Subtract(lastmod);
				if (ts.TotalMinutes>Cache.OutdateMin)
					updateListContentCache(oid);
			}

			// A null list stored from the service comes back here as null.
			ContentDescriptor[] ret = (ContentDescriptor[])this.listContentMap_[oidstr];

			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.listContent: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}

		public AuthorDescriptor[] listAuthorContent(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>AuthorServiceCache.listAuthorContent "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			String oidstr = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			// Same freshness rules and same tables as listContent, but the entry is filled with
			// AuthorDescriptor[]; an entry that listContent filled is reloaded.
			if (!this.listContentTime_.Contains(oidstr) || (this.listContentMap_[oidstr] != null && !(this.listContentMap_[oidstr] is AuthorDescriptor[])))
				updateListAuthorContentCache(oid);
			else
			{
				DateTime lastmod = (DateTime)this.listContentTime_[oidstr];
				TimeSpan ts = now.Subtract(lastmod);
				if (ts.TotalMinutes>Cache.OutdateMin)
					updateListAuthorContentCache(oid);
			}

			// After the check above, the entry is AuthorDescriptor[] or null, so this cast
			// succeeds.
			AuthorDescriptor[] ret = (AuthorDescriptor[])this.listContentMap_[oidstr];

			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>AuthorServiceCache.listAuthorContent: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}

		private void updateListAuthorContentCache(ObjectId oid)
		{
			String oidstr = ObjectIdTools.toString(oid);
			// The timestamp is taken before the remote call, so the age counts from the start of
			// the request; if the call throws, both tables keep their old entries.
			DateTime now = DateTime.Now;
			AuthorDescriptor[] newlist = null;
			newlist = authorService_.listAuthorContent(oid);

			if (this.listContentTime_.ContainsKey(oidstr))
				this.listContentTime_.Remove(oidstr);
			this.listContentTime_.Add(oidstr,now);

			if (this.listContentMap_.ContainsKey(oidstr))
				this.listContentMap_.Remove(oidstr);
			this.listContentMap_.Add(oidstr,newlist);
		}

		private void updateListContentCache(ObjectId oid)
		{
			String oidstr = ObjectIdTools.toString(oid);
			// Follows the same steps as updateListAuthorContentCache but stores
			// ContentDescriptor[], replacing whatever type the key held before.
			DateTime now = DateTime.Now;
			ContentDescriptor[] newlist = null;
			newlist = authorService_.listContent(oid);

			if (this.listContentTime_.ContainsKey(oidstr))
				this.listContentTime_.Remove(oidstr);
			this.listContentTime_.Add(oidstr,now);

			if (this.listContentMap_.ContainsKey(oidstr))
				this.listContentMap_.Remove(oidstr);
			this.listContentMap_.Add(oidstr,newlist);
		}

		/// <summary>
		/// The key is an ObjectId string. If it names a cached list, that list is marked stale.
		/// Otherwise the first cached list containing a descriptor with that id is marked stale. At
		/// most one entry changes per call.
		/// </summary>
		public void outdateListContentCache(string key)
		{

			if (this.listContentTime_.Contains(key))
			{
				this.listContentTime_.Remove(key);
				// Replacing the time with DateTime.MinValue keeps the cached array but makes its
				// age exceed Cache.OutdateMin in practice, so the next list call reloads it.
				this.listContentTime_.Add(key,DateTime.MinValue);
			}
			else
			{
				foreach (string oidstr in this.listContentTime_.Keys)
				{
					try {
						// The cast to AuthorDescriptor[] is tried first. A ContentDescriptor[]
						// entry throws InvalidCastException and is searched in the catch block
						// instead, while a null entry casts fine and is skipped.
						AuthorDescriptor[] ads = (AuthorDescriptor[])this.listContentMap_[oidstr];
						if (ads == null)
							continue;
						foreach (AuthorDescriptor ad in ads)
						{
							if (ObjectIdTools.toString(ad.objectId)==key)
							{
								this.listContentTime_.Remove(oidstr);
								this.listContentTime_.Add(oidstr,DateTime.MinValue);
								// Returning right after changing listContentTime_ ends the loop
								// over its Keys, which would otherwise fail on the next step
								// because the collection changed.
								return;
							}
						}
					}
					catch (InvalidCastException /*e*/) {
						ContentDescriptor[] cds = (ContentDescriptor[])this.listContentMap_[oidstr];
						foreach (ContentDescriptor cd in cds)
						{
							if (ObjectIdTools.toString(cd.objectId)==key)
							{
								this.listContentTime_.Remove(oidstr);
								this.listContentTime_.Add(oidstr,DateTime.MinValue);
								return;
							}
						}
					}
				}
			}
		}
	}
}
