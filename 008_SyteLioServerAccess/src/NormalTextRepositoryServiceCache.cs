/*
 * Wraps the normal-text repository web service proxy. Get, save, delete and bundle calls are
 * passed through, each logged with its elapsed milliseconds. Content listings are kept in two
 * Hashtables keyed by ObjectIdTools.toString of the id: one holds the descriptor array and the
 * other the time it was fetched. Saves and deletes backdate the matching listing's timestamp
 * before calling the service, so the next listContent refetches it. The set of repository roots is
 * loaded once, on the first hasNormalTextRepository call.
 */
using System;
using System.Collections;
using System.Net;

using BLWebService;
using EvnoRex.ConfigurationManager;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
	public class NormalTextRepositoryServiceCache
	{
		private WSNormalTextRepositoryImplService normalTextRepository_;
	
		/// <summary>
		/// The timeout is read in milliseconds from the "Timeout" setting, with 30000 as the
		/// default, and Convert.ToInt32 throws if the setting is not a number.
		/// </summary>
		public NormalTextRepositoryServiceCache(string url, string userId, string userPwd)
		{
			normalTextRepository_ = new WSNormalTextRepositoryImplService(url);
			normalTextRepository_.Credentials = new NetworkCredential(userId, userPwd);
			normalTextRepository_.PreAuthenticate = true;
            normalTextRepository_.Timeout = Convert.ToInt32(ConfigReader.GetValue("Timeout", "30000"));
		}

		public void deleteNormalText(ObjectId oid)
		{
			// Only the opening message is guarded, so a failure while building or reporting it is
			// swallowed; the closing timing message below is not guarded.
			try
			{
				ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.deleteNormalText " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			// The listing is outdated before the delete is sent. If the service call then throws,
			// the listing stays marked stale and no timing message is written.
			outdateListContentCache(ObjectIdTools.toString(oid));
			normalTextRepository_.deleteNormalText(oid);

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.deleteNormalText: " + dt.TotalMilliseconds + "ms");
		}

		public NormalText getNormalText(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.getNormalText " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			NormalText ret = normalTextRepository_.getNormalText(oid);

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.getNormalText: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public ObjectId saveNormalText(ObjectId oid, NormalText txt)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.saveNormalText " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			outdateListContentCache(ObjectIdTools.toString(oid));
			ObjectId ret = normalTextRepository_.saveNormalText(oid, txt);

			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.saveNormalText: " + dt.TotalMilliseconds + "ms");
			return ret;
		}

		public NormalTextDescriptor[] listContent(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.listContent " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;

			// This backdates any existing entry for the key, so the age check below sees the
			// largest possible age and refetches. A key that is not cached yet is fetched by the
			// else branch.
			outdateListContentCache(ObjectIdTools.toString(oid));

			string key = ObjectIdTools.toString(oid);
			DateTime now = DateTime.Now;
			if (listContentTime_.Contains(key))
			{
				DateTime dt = (DateTime)listContentTime_[key];
				TimeSpan ts = now.Subtract(dt);
				if (ts.TotalMinutes > Cache.OutdateMin)
				{
					updateListContentCache(oid);
				}
			}
			else
			{
				updateListContentCache(oid);
			}

			// Hashtable returns null for a missing key, so this is null when the service returned
			// null. After a failed fetch it is the empty array stored by updateListContentCache.
			NormalTextDescriptor[] ret = (NormalTextDescriptor[])listContentMap_[key];

			DateTime dt1 = DateTime.Now;
			TimeSpan elapsed = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.listContent: " + elapsed.TotalMilliseconds + "ms");
			return ret;
		}

		// caches

		private Hashtable listContentTime_ = new Hashtable();
		/// <summary>
		/// Holds the listings, while listContentTime_ above holds their fetch times;
		/// updateListContentCache rewrites both for a key.
		/// </summary>
		private Hashtable listContentMap_ = new Hashtable();

		/// <summary>
		/// Stamps the key with the time taken before the call. A service exception is reported
		/// silently and an empty array is cached with a fresh time in its place. A null result
		/// removes the map entry but still restamps the time.
		/// </summary>
		private void updateListContentCache(ObjectId oid)
		{
			string key = ObjectIdTools.toString(oid);

			DateTime now = DateTime.Now;

			NormalTextDescriptor[] ret = new NormalTextDescriptor[0];
			try
			{
				ret = normalTextRepository_.listContent(oid);
			}
			catch (Exception ex)
			{
				ErrorUtil.ReportSilentException(ex);
			}

			if (listContentTime_.ContainsKey(key))
			{
				listContentTime_.Remove(key);
			}

			listContentTime_.Add(key, now);

			if (listContentMap_.ContainsKey(key))
			{
				listContentMap_.Remove(key);
			}

			if (ret != null)
			{
				listContentMap_.Add(key, ret);
			}
		}

		/// <summary>
		/// Backdates a timestamp to DateTime.MinValue. If the key is itself a cached listing, that
		/// listing is backdated; otherwise the first cached listing holding a descriptor whose
		/// objectId string matches the key is backdated. The method returns straight after changing
		/// the table, so the enumeration over Keys never continues past a change.
		/// </summary>
		private void outdateListContentCache(string key)
		{
			if (listContentTime_.Contains(key))
			{
				listContentTime_.Remove(key);
				listContentTime_.Add(key, DateTime.MinValue);
			}
			else
			{
				foreach (string key2 in listContentTime_.Keys)
				{
					NormalTextDescriptor[] ds = (NormalTextDescriptor[])listContentMap_[key2];
					if (ds == null) return;
					foreach (NormalTextDescriptor d in ds)
					{
						if (ObjectIdTools.toString(d.objectId) == key)
						{
							listContentTime_.Remove(key2);
							listContentTime_.Add(key2, DateTime.MinValue);
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Roots of the ids that the catalog lists below the configured customer under
		/// "NormalText"; filled on the first call and never cleared here.
		/// </summary>
		private System.Collections.ArrayList soids = null;

		public bool hasNormalTextRepository(ObjectId oid)
		{
			if (soids == null)
			{
				ObjectId two = ObjectIdTools.construct(ServerAccessConfigDialog.getSingleton().Customer);
				ObjectId[] ret = ServerAccessConfigDialog.getSingleton().getServerAccess().getServiceCatalog().listServicesBelow("NormalText", two);
				soids = new ArrayList();
				foreach (ObjectId oo in ret)
				{
					soids.Add(oo.root);
				}
			}

			// Only roots are compared, so any id sharing a root with a listed service matches,
			// whatever its extension.
			return soids.Contains(oid.root);
		}

		public BundleDescriptor buildBundle(ObjectId oid)
		{
			try
			{
				ErrorUtil.ReportSilentMsg(">>>NormalTextRepositoryServiceCache.buildBundle " + ObjectIdTools.toString(oid));
			}
			catch (Exception) {}

			DateTime dt0 = DateTime.Now;
			BundleDescriptor ret = normalTextRepository_.buildBundle(oid);
			DateTime dt1 = DateTime.Now;
			TimeSpan dt = dt1 - dt0;
			ErrorUtil.ReportSilentMsg(">>>>NormalTextRepositoryServiceCache.buildBundle: " + dt.TotalMilliseconds + "ms");
			return ret;
		}
	}
}
