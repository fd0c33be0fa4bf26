namespace ObmeMex
{
    using Advantage.Data.Provider;

    /// <summary>
    /// Picks a report type among the site's forms. Result: "TYPE|DESC".
    /// </summary>
    public class ReportType : LookupDialog
    {
        public ReportType()
            : base("Report Type")
        {
            string sql = "SELECT [FORMCODE], [DESC] FROM FORMS WHERE [SITE] = :site ORDER BY [FORMCODE]";
            this.Fill(Query(LocalConnection(), sql, new AdsParameter("site", CNGlobal.gSiteFormCode ?? string.Empty)), "FORMCODE", "DESC");
        }
    }
}
