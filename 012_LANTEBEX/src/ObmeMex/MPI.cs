/*
 * A lookup dialog over the site's MPI table, ordered by patient name. Its filter box starts with
 * the MRUN or account number being looked up. Choosing a row copies that patient's fields into the
 * CNGlobal m* values and returns the MRUN.
 */
namespace ObmeMex
{
    using System;
    using System.Data;
    using Advantage.Data.Provider;

    /// <summary>
    /// Master patient index search in the site's MPI table. It opens on the MRUN or account number
    /// being looked up; the chosen patient goes to the CNGlobal m* values and the result is its
    /// MRUN.
    /// </summary>
    public class MPI : LookupDialog
    {
        public MPI()
            : base("Master Patient Index")
        {
            string sql = "SELECT [FACILITY], [PTNAME], [ACCTNO], [MRUN], [BIRTHDT], [VISITDT], [DISDT], [PATTYPE], [PATSERV], [LOCATION], [OTHERID], [SEX] FROM " + SiteTable(CNGlobal.gSiteMPICode, "MPI") + " ORDER BY [PTNAME]";
            this.Fill(Query(RemoteConnection(), sql), "PTNAME", "MRUN", "ACCTNO", "BIRTHDT", "VISITDT");
            // The MRUN wins when both values are set; with neither set, the filter starts empty.
            this.txtFilter.Text = !string.IsNullOrEmpty(CNGlobal.mDoMRUN) ? CNGlobal.mDoMRUN : (CNGlobal.mDoACCTNO ?? string.Empty);
        }

        private static string DateText(object value)
        {
            // A DateTime becomes short date text in the current culture. Anything else, DBNull
            // included, becomes trimmed text, so a missing date gives an empty string.
            return value is DateTime ? ((DateTime)value).ToShortDateString() : Convert.ToString(value).Trim();
        }

        protected override string Result(DataRow row)
        {
            CNGlobal.mPTName = Convert.ToString(row["PTNAME"]).Trim();
            CNGlobal.mAcctNo = Convert.ToString(row["ACCTNO"]).Trim();
            CNGlobal.mMRUN = Convert.ToString(row["MRUN"]).Trim();
            CNGlobal.mDOB = DateText(row["BIRTHDT"]);
            CNGlobal.mVisitDt = DateText(row["VISITDT"]);
            CNGlobal.mDisDt = DateText(row["DISDT"]);
            CNGlobal.mPatType = Convert.ToString(row["PATTYPE"]).Trim();
            CNGlobal.mPatServ = Convert.ToString(row["PATSERV"]).Trim();
            CNGlobal.mLocation = Convert.ToString(row["LOCATION"]).Trim();
            CNGlobal.mOtherID = Convert.ToString(row["OTHERID"]).Trim();
            CNGlobal.mSex = Convert.ToString(row["SEX"]).Trim();
            // The pending lookup values are cleared, so the next MPI dialog opens with an empty
            // filter unless they are set again.
            CNGlobal.mDoMRUN = string.Empty;
            CNGlobal.mDoACCTNO = string.Empty;
            return CNGlobal.mMRUN;
        }
    }
}
