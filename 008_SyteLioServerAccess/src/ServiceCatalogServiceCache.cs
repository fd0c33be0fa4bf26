/*
 * Wraps the service catalog web service proxy and logs each call with its elapsed milliseconds,
 * keeping results in Hashtables keyed by ObjectIdTools.toString of the id. Content at and below a
 * partition is cached with no expiry. The "at" cache can be refreshed by the bypass method or
 * patched by the add and update methods, which only touch keys already present. Services below an
 * id are cached first per id and then per name, and a named lookup is filtered from the cached
 * unnamed list. Partition listings are refetched once they are older than Cache.OutdateMin
 * minutes.
 */
using System;
using System.Collections;
using System.Net;

using EvnoRex.ConfigurationManager;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{

	public class ServiceCatalogServiceCache
	{
		private BLWebService.WSServiceCatalogImplService serviceCat_;

		public ServiceCatalogServiceCache(string url, string userId, string userPwd)
		{
			serviceCat_ = new BLWebService.WSServiceCatalogImplService(url);
			serviceCat_.Credentials = new NetworkCredential(userId, userPwd);
			serviceCat_.PreAuthenticate = true;
			serviceCat_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
		}

		/// <summary>
		/// The first result for a root, even a null one, is cached and never expires here. After
		/// that, only the bypass, add and update methods change the entry.
		/// </summary>
		public BLWebService.ContentDescriptor[] getDataPartitionContentAt(BLWebService.ObjectId root)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentAt " + ObjectIdTools.toString(root));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;
			BLWebService.ContentDescriptor[] cds = null;
			bool cacheHit = false;

			if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(root)))
			{
				cds = (BLWebService.ContentDescriptor[]) dataPartitionContentAt[ObjectIdTools.toString(root)];
				cacheHit = true;
			}
			else
			{
				cds = serviceCat_.getDataPartitionContentAt(root);
				dataPartitionContentAt.Add(ObjectIdTools.toString(root), cds);
			}

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentAt: " + dt.TotalMilliseconds + "ms cachHit=" + cacheHit);
			return cds;
		}

		/// <summary>
		/// Appends cd by copying into an array one longer: a cached entry of 3 descriptors becomes
		/// 4, with cd at index 3, and a null entry becomes a one-element array. Nothing happens if
		/// the parent was never cached, and any exception is swallowed.
		/// </summary>
		public void addToGetDataPartitionContentAtCache(BLWebService.ObjectId parentOid, BLWebService.ContentDescriptor cd)
		{
			try
			{
				if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(parentOid)))
				{
					BLWebService.ContentDescriptor[] cds = (BLWebService.ContentDescriptor[]) dataPartitionContentAt[ObjectIdTools.toString(parentOid)];
					BLWebService.ContentDescriptor[] newone;

					if (cds == null) newone = new BLWebService.ContentDescriptor[1];
					else
					{
						newone = new BLWebService.ContentDescriptor[cds.Length+1];
						for (int ix=0; ix<cds.Length; ix++)
						{
							newone[ix] = cds[ix];
						}
					}

					newone[newone.Length-1] = cd;
					dataPartitionContentAt[ObjectIdTools.toString(parentOid)] = newone;
				}
			}
			catch {}
		}

		/// <summary>
		/// Replaces, inside the cached array itself, the first descriptor whose externalId equals
		/// cd's; nothing is added if none matches. A null cached array or externalId throws, and
		/// the catch swallows it.
		/// </summary>
		public void updateGetDataPartitionContentAtCache(BLWebService.ObjectId parentOid, BLWebService.ContentDescriptor cd)
		{
			try
			{
				if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(parentOid)))
				{
					BLWebService.ContentDescriptor[] cds = (BLWebService.ContentDescriptor[]) dataPartitionContentAt[ObjectIdTools.toString(parentOid)];

					for (int ix=0; ix<cds.Length; ix++)
					{
						if (cds[ix].externalId.Equals(cd.externalId))
						{
							cds[ix] = cd;
							break;
						}
					}
				}
			}
			catch {}
		}

		/// <summary>
		/// Always queries the service and overwrites the cache entry; the logged label shows
		/// whether an entry already existed.
		/// </summary>
		public BLWebService.ContentDescriptor[] getDataPartitionContentAtBypassCache(BLWebService.ObjectId root)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentAtBypassCache " + ObjectIdTools.toString(root));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;
			BLWebService.ContentDescriptor[] cds = null;
			string cacheHit = "ByPassed/Added";

			cds = serviceCat_.getDataPartitionContentAt(root);

			if (dataPartitionContentAt.ContainsKey(ObjectIdTools.toString(root)))
			{
				cacheHit = "ByPassed/Updated";
				dataPartitionContentAt.Remove(ObjectIdTools.toString(root));
				dataPartitionContentAt.Add(ObjectIdTools.toString(root), cds);
			}
			else
			{
				dataPartitionContentAt.Add(ObjectIdTools.toString(root), cds);
			}

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentAtBypassCache: " + dt.TotalMilliseconds + "ms cachHit=" + cacheHit);
			return cds;
		}

		/// <summary>
		/// This is a separate table from dataPartitionContentAt. It is filled on the first call for
		/// a root, and the add, update and bypass methods leave it alone.
		/// </summary>
		public BLWebService.ContentDescriptor[] getDataPartitionContentBelow(BLWebService.ObjectId root)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.getDataPartitionContentBelow " + ObjectIdTools.toString(root));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			BLWebService.ContentDescriptor[] cds = null;
			if (dataPartitionContentBelow.ContainsKey(ObjectIdTools.toString(root)))
			{
				cds = (BLWebService.ContentDescriptor[]) dataPartitionContentBelow[ObjectIdTools.toString(root)];
			}
			else
			{
				cds = serviceCat_.getDataPartitionContentBelow(root);
				dataPartitionContentBelow.Add(ObjectIdTools.toString(root), cds);
			}
			
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.getDataPartitionContentBelow: " + dt.TotalMilliseconds + "ms");
			return cds;
		}

		public BLWebService.ObjectId[] listServicesAt(string name, BLWebService.ObjectId oid)
		{
			try
			{
				if (name == null)
					ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesAt " + ObjectIdTools.toString(oid));
				else
					ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesAt " + name + " " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			// An id with exactly this extension returns null without contacting the service;
			// listServicesAt keeps no cache.
			if (oid.extension == "8~Transcriptionist")
			{
				ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesAt: 0ms (Transcriptionist!))");
				return null;
			}

			BLWebService.ObjectId[] ret = serviceCat_.listServicesAt(name, oid);

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesAt: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public BLWebService.ObjectId[] listMultipleServicesBelow(string[] name, BLWebService.ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listMultipleServicesBelow " + ObjectIdTools.toString(oid));
				// A null name array throws in this loop, but the catch swallows it and the service
				// call below still runs.
				for (int i=0; i<name.Length; i++)
				{
					ErrorUtil.ReportSilentMsg("--> " + name[i]);
				}
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			BLWebService.ObjectId[] ret = null;
			try
			{
				ret = serviceCat_.listMultipleServicesBelow(name, oid);
			}
			catch (Exception ex)
			{
				// Failures go through ReportException rather than a silent report, and callers get
				// an empty array rather than null. On success the timing line is logged under the
				// listServicesBelow label.
				ErrorUtil.ReportException(ex);
				return new BLWebService.ObjectId[0];
			}

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public BLWebService.ObjectId[] listServicesBelow(string name, BLWebService.ObjectId oid)
		{
			try
			{
				if (name == null)
					ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesBelow " + ObjectIdTools.toString(oid));
				else
					ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listServicesBelow " + name + " " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;
			try
			{
				if (oid.extension == "8~Transcriptionist")
				{
					ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: 0ms (Transcriptionist)");
					return null;
				}
				
				string n = name;
				// A null name is stored under the empty-string key, which is also where the full
				// unfiltered list is kept.
				if (n == null) n = "";

				BLWebService.ObjectId[] ret = null;

				if (listServiceBelowHash.ContainsKey(ObjectIdTools.toString(oid)))
				{
					Hashtable h = (Hashtable)listServiceBelowHash[ObjectIdTools.toString(oid)];

					if (h.ContainsKey(n))
					{
						ret = (BLWebService.ObjectId[])h[n];
						ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: 0ms (Hash)");
                        return ret;
					}
				}
				else
				{
					// The inner table is created before the fetch, so both the recursive call and
					// the store below find it.
					listServiceBelowHash.Add(ObjectIdTools.toString(oid), new Hashtable());
				}

				if (ret == null)
				{
					if (name == null)
					{
						ret = serviceCat_.listServicesBelow(name, oid);
						System.Console.WriteLine("---------> count=" + ret.Length);					
					}
					else
					{
						// A named query is answered from the unnamed list, itself cached under "",
						// by keeping ids whose extension contains name as a substring; for
						// example, "Text" keeps an id with extension "NormalText". If the
						// recursive call fails it returns an empty array, and that empty result is
						// then cached under name.
						BLWebService.ObjectId[] all = listServicesBelow(null, oid);

						ArrayList aloids = new ArrayList();
						foreach (BLWebService.ObjectId ooid in all)
						{
							if (ooid.extension.IndexOf(name) >= 0)
								aloids.Add(ooid);
						}

						ret = new BLWebService.ObjectId[aloids.Count];
						for (int i=0; i<aloids.Count; i++)
							ret[i] = (BLWebService.ObjectId) aloids[i];
					}

					Hashtable h = (Hashtable)listServiceBelowHash[ObjectIdTools.toString(oid)];
					h.Add(n, ret);
				}

				DateTime ddt1 = DateTime.Now;
				TimeSpan ddt = ddt1 - dt0;
				ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listServicesBelow: " + ddt.TotalMilliseconds + "ms");
				return ret;
			}
			catch (Exception ex)
			{
				ErrorUtil.ReportException(ex);
				return new BLWebService.ObjectId[0];
			}
		}

		public BLWebService.ObjectId[] listDataPartitionsAt(BLWebService.ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>ServiceCatalogServiceCache.listDataPartitionAt " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;
			string key = ObjectIdTools.toString(oid);

			DateTime now = DateTime.Now;
			// A missing entry, or one older than Cache.OutdateMin minutes, is refetched. The test
			// is strictly greater, so an entry exactly that old is still served.
			if (listDataPartitionsAtTime_.ContainsKey(key))
			{
				DateTime dt = (DateTime)listDataPartitionsAtTime_[key];
				TimeSpan ts = now.Subtract(dt);
				if (ts.TotalMinutes > Cache.OutdateMin)
				{
					updateListDataPartitionsAtCache(oid);
				}
			}
			else
			{
				updateListDataPartitionsAtCache(oid);
			}

			// This is null if the key was never fetched successfully, since Hashtable returns null
			// for a missing key.
			BLWebService.ObjectId[] ret = (BLWebService.ObjectId[])listDataPartitionsAtMap_[key];
			DateTime dt1 = DateTime.Now;
			TimeSpan elapsed = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>ServiceCatalogServiceCache.listDataPartitionsAt: " + elapsed.TotalMilliseconds + "ms");
			return ret;
		}

		public BLWebService.ObjectId getCompanyObjectId()
		{
			return serviceCat_.getCompanyObjectId();
		}

		// caches
		private Hashtable listDataPartitionsAtTime_ = new Hashtable();
		/// <summary>
		/// Holds the fetch times and results for listDataPartitionsAt, which
		/// updateListDataPartitionsAtCache replaces together.
		/// </summary>
		private Hashtable listDataPartitionsAtMap_ = new Hashtable();

		private Hashtable dataPartitionContentBelow = new Hashtable();
		private Hashtable dataPartitionContentAt = new Hashtable();

		/// <summary>
		/// Maps an id string to an inner Hashtable that maps a service name, or "" for none, to the
		/// ObjectId array; no entry is ever removed here.
		/// </summary>
		private Hashtable listServiceBelowHash = new Hashtable();

		/// <summary>
		/// The time is taken before the service call. If the call throws, neither table changes:
		/// the old result and its time remain, and the next call after expiry tries again.
		/// </summary>
		private void updateListDataPartitionsAtCache(BLWebService.ObjectId oid)
		{
			try
			{
				string key = ObjectIdTools.toString(oid);

				DateTime now = DateTime.Now;

				BLWebService.ObjectId[] ret = serviceCat_.listDataPartitionsAt(oid);

				if (listDataPartitionsAtTime_.ContainsKey(key))
				{
					listDataPartitionsAtTime_.Remove(key);
				}

				listDataPartitionsAtTime_.Add(key, now);

				if (listDataPartitionsAtMap_.ContainsKey(key))
				{
					listDataPartitionsAtMap_.Remove(key);
				}

				listDataPartitionsAtMap_.Add(key, ret);
			}
			catch (Exception ex)
			{
				ErrorUtil.ReportException(ex);
			}
		}

	}
}
