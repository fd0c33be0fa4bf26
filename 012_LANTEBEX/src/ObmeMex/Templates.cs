namespace ObmeMex
{
    using System;
    using System.Data;

    /// <summary>
    /// Picks one of the templates loaded in CNGlobal.gdt. Result: its text.
    /// </summary>
    public class Templates : LookupDialog
    {
        public Templates()
            : base("Templates")
        {
            this.Fill(CNGlobal.gdt, "CODE", "GROUP", "DESCRIPTION");
        }

        protected override string Result(DataRow row)
        {
            return Convert.ToString(row["CONCORDTEXT"]);
        }
    }
}
