/*
 * Wraps one authenticated catalog web-service proxy, adds per-call logging and timing, and caches
 * two of its queries. listDataPartitionsAt results are kept per ObjectId string with a load time
 * and reloaded after Cache.OutdateMin minutes. listServicesBelow results are kept per ObjectId and
 * name with no expiry. The other queries go straight to the service, and the three service-listing
 * methods return null without a remote call when the ObjectId's extension is "8~Transcriptionist".
 */
using System;
using SyteLio.ErrorReporting;
using System.Collections;
using EvnoRex;

namespace SyteLio.ServerAccess
{
	/// <summary>
	/// Summary description for CatalogServiceCache.
	/// </summary>
	public class CatalogServiceCache
	{
		/// <summary>
		/// Holds the load time for each ObjectId string used by listDataPartitionsAt.
		/// </summary>
		private Hashtable listDataPartitionsAtTime_ = new Hashtable();
		private Hashtable listDataPartitionsAtMap_ = new Hashtable();
		/// <summary>
		/// The outer table is keyed by the ObjectId instance, and each value is a Hashtable mapping
		/// name (null stored as "") to the ObjectId[] result.
		/// </summary>
		private Hashtable listServiceBelowHash = new Hashtable();
		private WSCatalogImplService serviceCat_;

		public CatalogServiceCache(string url,string userId, string userPwd)
		{
			serviceCat_ = new WSCatalogImplService(url);
			serviceCat_.Credentials = new System.Net.NetworkCredential(userId,userPwd);
			serviceCat_.PreAuthenticate = true;
			// The timeout in milliseconds comes from configuration and defaults to 30000.
			serviceCat_.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout","30000"));
		}

		public ContentDescriptor[] getDataPartitionContentBelow(ObjectId root)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.getDataPartitionContentBelow "+ObjectIdTools.toString(root));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			// Every call reaches the service; nothing here is cached.
			ContentDescriptor[] ret = serviceCat_.getDataPartitionContentBelow(root);
			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.getDataPartitionContentBelow: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}

		public ObjectId[] listServicesAt(string name, ObjectId oid)
		{
			try
			{
				if (name==null)
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+ObjectIdTools.toString(oid));
				else
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesAt "+name+" "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			// This early return also skips the closing timing message.
			if (oid.extension == "8~Transcriptionist") {
				return null; // no sub-services for a transcriptionist
			}
			ObjectId[] ret = serviceCat_.listServicesAt(name, oid);
			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesAt: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}

		
		public ObjectId[] listAllServicesBelow(string name, ObjectId oid)
		{
			try
			{
				if (name==null)
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+ObjectIdTools.toString(oid));
				else
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listAllServicesBelow "+name+" "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			if (oid.extension == "8~Transcriptionist") {
				return null; // no sub-services for a transcriptionist
			}
			ObjectId[] ret = serviceCat_.listAllServicesBelow(name, oid);
			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listAllServicesBelow: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}
		

		public ObjectId[] listServicesBelow(string name, ObjectId oid)
		{
			try
			{
				if (name==null)
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+ObjectIdTools.toString(oid));
				else
					ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listServicesBelow "+name+" "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			try
			{
				if (oid.extension == "8~Transcriptionist") {
					return null; // no sub-services for a transcriptionist
				}
				// A null name becomes "" because Hashtable keys cannot be null, while the service
				// still receives the original null; null and "" therefore share one cached result.
				object n = name;
				if (n==null)
					n = "";

				ObjectId[] ret = null;
				// The first visit to an oid creates its empty inner table here, so the store step
				// below can always find it.
				if (this.listServiceBelowHash.ContainsKey(oid)) {
					Hashtable h = (Hashtable)this.listServiceBelowHash[oid];
					if (h.ContainsKey(n))
						ret = (ObjectId[])h[n];
				}
				else 
					this.listServiceBelowHash.Add(oid,new Hashtable());

				// A cached null result cannot be told apart from a miss, so it leads to a new
				// remote call.
				if (ret==null)
				{ 
					ret = serviceCat_.listServicesBelow(name, oid);

					Hashtable h = (Hashtable)this.listServiceBelowHash[oid];
					h.Add(n,ret);			
				}

				DateTime after = DateTime.Now;
				TimeSpan ts1 = after - before;
				ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listServicesBelow: "+ts1.TotalMilliseconds+"ms");

				return ret;
			}
			catch (Exception exc)
			{
				// Any failure, remote or in the cache, is reported and turned into an empty array
				// rather than null, unlike the transcriptionist case.
				ErrorUtil.ReportException(exc);
				return new ObjectId[0];
			}
		}

		public ObjectId[] listDataPartitionsAt(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>CatalogServiceCache.listDataPartitionAt "+ObjectIdTools.toString(oid));
			}

			catch (Exception /*e*/)
			{
			}

			DateTime before = DateTime.Now;
			String oidstr = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			// A missing key loads the list; an existing key reloads only when it is older than
			// Cache.OutdateMin minutes.
			if (this.listDataPartitionsAtTime_.ContainsKey(oidstr))
			{
				DateTime lastmod = (DateTime)this.listDataPartitionsAtTime_[oidstr];
				TimeSpan ts = now.Subtract(lastmod);
				if (ts.TotalMinutes>Cache.OutdateMin)
					updateListDataPartitionsAtCache(oid);
			}
			else
				updateListDataPartitionsAtCache(oid);

			// If loading failed, this returns the previous list, whose old time makes the next
			// call retry, or null when nothing was ever stored.
			ObjectId[] ret = (ObjectId[])this.listDataPartitionsAtMap_[oidstr];

			DateTime after = DateTime.Now;
			TimeSpan ts1 = after - before;
			ErrorUtil.ReportSilentMsg(">>>>CatalogServiceCache.listDataPartitionsAt: "+ts1.TotalMilliseconds+"ms");

			return ret;
		}

		private void updateListDataPartitionsAtCache(ObjectId oid)
		{
			try
			{
				String oidstr = ObjectIdTools.toString(oid);
				DateTime now = DateTime.Now;
				ObjectId[] newlist = null;
				newlist = serviceCat_.listDataPartitionsAt(oid);

				if (this.listDataPartitionsAtTime_.ContainsKey(oidstr))
					this.listDataPartitionsAtTime_.Remove(oidstr);
				this.listDataPartitionsAtTime_.Add(oidstr,now);

				if (this.listDataPartitionsAtMap_.ContainsKey(oidstr))
					this.listDataPartitionsAtMap_.Remove(oidstr);
				this.listDataPartitionsAtMap_.Add(oidstr,newlist);
			}
			catch (Exception exc)
			{
				// The exception is reported and swallowed. Both Adds come after the remote call,
				// so the tables are left as they were.
				ErrorUtil.ReportException(exc);
			}
		}
	}
}
