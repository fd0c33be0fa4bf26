namespace ObmeMex
{
    /// <summary>
    /// Picks an address from the site's ADDRESS table. Result:
    /// "CODE|LINE1|LINE2|CITY|STATE|ZIP|PHONE".
    /// </summary>
    public class Address : LookupDialog
    {
        public Address()
            : base("Address")
        {
            string sql = "SELECT [ADDRCODE], [ADDRESS1], [ADDRESS2], [CITY], [STATE], [ZIP], [PHONE] FROM " + SiteTable(CNGlobal.gSiteAddrCode, "ADDRESS") + " ORDER BY [ADDRCODE]";
            this.Fill(Query(RemoteConnection(), sql), "ADDRCODE", "ADDRESS1", "ADDRESS2", "CITY", "STATE", "ZIP", "PHONE");
        }
    }
}
