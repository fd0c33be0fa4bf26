/*
 * Wraps one authenticated facility-set web-service proxy and logs each call with its elapsed time.
 * Facility reads, external-id lookups and updates, and saves go straight to the service. Only
 * listContent is cached, per ObjectId string: the first call loads the list, and later calls
 * return that same array with no expiry. Nothing in this class marks the cache stale, so
 * saveFacility does not refresh it.
 */
using System;
using System.Collections;
using EvnoRex;
using SyteLio.ErrorReporting;

namespace SyteLio.ServerAccess
{
    /// <summary>
    /// Summary description for FacilitySetServiceCache.
    /// </summary>
    public class FacilitySetServiceCache
    {
        private WSFacilitySetImplService facilityService_;
        /// <summary>
        /// Holds a load time per ObjectId string, but only the presence of a key is checked; the
        /// time itself is never read.
        /// </summary>
        private Hashtable listContentTime_ = new Hashtable();
        private Hashtable listContentMap_ = new Hashtable();

        public FacilitySetServiceCache(string url, string userId, string userPwd)
        {
            facilityService_ = new WSFacilitySetImplService(url);
            facilityService_.Credentials = new System.Net.NetworkCredential(userId, userPwd);
            facilityService_.PreAuthenticate = true;
            // The timeout in milliseconds comes from configuration and defaults to 30000.
            facilityService_.Timeout = Convert.ToInt32(EvnoRex.ConfigurationManager.ConfigReader.GetValue("Timeout", "30000"));
        }

        public Facility getFacility(ObjectId oid)
        {
            try
            {
                ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.getFacility " + ObjectIdTools.toString(oid));
            }

            catch (Exception /*e*/)
            {
            }

            Facility ret;

            DateTime before = DateTime.Now;
            // Each call reaches the service; nothing is cached.
            ret = facilityService_.getFacility(oid);
            DateTime after = DateTime.Now;
            TimeSpan ts1 = after - before;
            ErrorUtil.ReportSilentMsg(">>>>FacilitySetServiceCache.getFacility: " + ts1.TotalMilliseconds + "ms");

            return ret;
        }

        public ObjectId updateExternalId(ObjectId serviceObjectOid, string currentId, string newId)
        {
            try
            {
                ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.updateExternalId (" + currentId + ") to (" + newId + ")");
            }

            catch (Exception /*e*/)
            {
            }

            DateTime before = DateTime.Now;
            ObjectId ret = facilityService_.updateExternalId(serviceObjectOid, currentId, newId);
            DateTime after = DateTime.Now;
            TimeSpan ts = after - before;
            ErrorUtil.ReportSilentMsg(">>>>FacilitySetServiceCache.updateExternalId: " + ts.TotalMilliseconds + "ms");

            return ret;
        }

        public Facility getFacilityForExternalId(ObjectId serviceObjectOid, string id)
        {
            try
            {
                ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.getFacilityForExternalId " + ObjectIdTools.toString(serviceObjectOid) + " , " + id);
            }

            catch (Exception /*e*/)
            {
            }

            DateTime before = DateTime.Now;
            Facility ret = facilityService_.getFacilityForExternalId(serviceObjectOid, id);
            DateTime after = DateTime.Now;
            TimeSpan ts1 = after - before;
            ErrorUtil.ReportSilentMsg(">>>>FacilitySetServiceCache.getFacilityForExternalId  " + ts1.TotalMilliseconds + "ms");

            return ret;
        }


        /// <summary>
        /// Unlike AuthorServiceCache.saveAuthorProfile, this marks no cached list as stale.
        /// </summary>
        public ObjectId saveFacility(ObjectId oid, Facility facility)
        {
            try
            {
                ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.saveFacility " + ObjectIdTools.toString(oid));
            }

            catch (Exception /*e*/)
            {
            }

            DateTime before = DateTime.Now;
            ObjectId ret = facilityService_.saveFacility(oid, facility);
            DateTime after = DateTime.Now;
            TimeSpan ts1 = after - before;
            ErrorUtil.ReportSilentMsg(">>>>FacilitySetServiceCache.saveFacility  " + ts1.TotalMilliseconds + "ms");

            return ret;
        }

        public ContentDescriptor[] listContent(ObjectId oid)
        {
            try
            {
                ErrorUtil.ReportSilentMsg(">>>FacilitySetServiceCache.listContent " + ObjectIdTools.toString(oid));
            }

            catch (Exception /*e*/)
            {
            }

            DateTime before = DateTime.Now;
            String oidstr = ObjectIdTools.toString(oid);
            // Only a missing key triggers a load. Once present, the entry stays for the lifetime
            // of this instance.
            if (!this.listContentTime_.Contains(oidstr))
                updateListContentCache(oid);

            // A null list returned by the service is cached and returned as null on every later
            // call.
            ContentDescriptor[] ret = (ContentDescriptor[])this.listContentMap_[oidstr];

            DateTime after = DateTime.Now;
            TimeSpan ts1 = after - before;
            ErrorUtil.ReportSilentMsg(">>>>FacilitySetServiceCache.listContent: " + ts1.TotalMilliseconds + "ms");

            return ret;
        }

        private void updateListContentCache(ObjectId oid)
        {
            String oidstr = ObjectIdTools.toString(oid);
            DateTime now = DateTime.Now;
            // The remote call comes first, so if it throws, neither table changes and the next
            // listContent tries again.
            ContentDescriptor[] newlist = facilityService_.listContent(oid);
            // Remove comes before Add because Hashtable.Add throws on an existing key.
            if (this.listContentTime_.ContainsKey(oidstr))
                this.listContentTime_.Remove(oidstr);
            this.listContentTime_.Add(oidstr, now);
            if (this.listContentMap_.ContainsKey(oidstr))
                this.listContentMap_.Remove(oidstr);
            this.listContentMap_.Add(oidstr, newlist);
        }
    }
}
