namespace ObmeMex
{
    using Advantage.Data.Provider;

    /// <summary>
    /// Picks a provider from the site's DOCTORS table. Result: "CODE|LASTNAME|FULLNAME".
    /// </summary>
    public class Provider : LookupDialog
    {
        public Provider()
            : base("Provider")
        {
            string sql = "SELECT [DOCTOR], [LASTNAME], [DOCNAME] FROM " + SiteTable(CNGlobal.gSiteDocCode, "DOCTORS") + " ORDER BY [LASTNAME]";
            this.Fill(Query(RemoteConnection(), sql), "DOCTOR", "LASTNAME", "DOCNAME");
        }
    }
}
