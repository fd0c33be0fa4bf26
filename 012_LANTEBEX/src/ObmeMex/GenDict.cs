namespace ObmeMex
{
    using System;
    using System.Data;
    using Advantage.Data.Provider;

    /// <summary>
    /// Picks a code of one general dictionary group of the site. Result: the code.
    /// </summary>
    public class GenDict : LookupDialog
    {
        public GenDict(string gendictGroup)
            : base("General Dictionary")
        {
            string sql = "SELECT [CODE], [DESC] FROM GENDICT WHERE [SITE] = :site AND [GROUP] = :group ORDER BY [CODE]";
            this.Fill(Query(LocalConnection(), sql, new AdsParameter("site", CNGlobal.gSiteDictCode ?? string.Empty), new AdsParameter("group", gendictGroup ?? string.Empty)), "CODE", "DESC");
        }

        protected override string Result(DataRow row)
        {
            return Convert.ToString(row["CODE"]).Trim();
        }
    }
}
