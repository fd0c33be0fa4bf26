/*
 * Lists the user's expand types from CNGlobal.dExpanders in a LookupDialog, one row for each
 * abbreviation and its text.
 */
namespace ObmeMex
{
    using System;
    using System.Collections.Generic;
    using System.Data;

    /// <summary>
    /// Picks one of the user's expand types. Result: its abbreviation.
    /// </summary>
    public class ExpandType : LookupDialog
    {
        public ExpandType()
            : base("ExpandType")
        {
            DataTable table = new DataTable();
            table.Columns.Add("ABBREV");
            table.Columns.Add("TEXT");
            // Rows come in the dictionary's enumeration order; the list is not sorted.
            foreach (KeyValuePair<string, string> kv in CNGlobal.dExpanders)
            {
                table.Rows.Add(kv.Key, kv.Value);
            }
            this.Fill(table, "ABBREV", "TEXT");
        }

        protected override string Result(DataRow row)
        {
            // Returned untrimmed, unlike the base class's joined result.
            return Convert.ToString(row["ABBREV"]);
        }
    }
}
