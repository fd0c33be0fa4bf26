/*
 * Checks a list of report field definitions and saves their values into the current report's row
 * of the local REPORTS table. CheckRequiredFields, CheckDateFields and VerifyData each stop at the
 * first failing field, show a message box and return false. UpdateReportData opens its own
 * connection on each call. It returns true only when the row was found and written. All four
 * methods read the shared field list, and Dispose sets that list to null.
 */
namespace ObmeMex
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Windows.Forms;
    using Advantage.Data.Provider;

    /// <summary>
    /// Checks the RDS field values and writes them back to the report's REPORTS row: fields with a
    /// DBFIELD to their column, the others as NAME=value lines of the USERFLDS memo.
    /// </summary>
    public class ConcordVerification : IDisposable
    {
        private List<CNDefFields> fields;

        public ConcordVerification(List<CNDefFields> fields)
        {
            // A null list becomes empty, so every check passes, and UpdateReportData still writes
            // the report type and description.
            this.fields = fields ?? new List<CNDefFields>();
        }

        /// <summary>
        /// A required field left empty stops with its message.
        /// </summary>
        public bool CheckRequiredFields()
        {
            foreach (CNDefFields f in this.fields)
            {
                // A null value and a value of only whitespace both count as empty.
                if (f._REQUIRED && string.IsNullOrEmpty((f._VALUE ?? string.Empty).Trim()))
                {
                    MessageBox.Show(f._PROMPT + " is required.", "Verify Report Data", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A date field must hold a date, its unknown value, or nothing.
        /// </summary>
        public bool CheckDateFields()
        {
            return CheckFields(true);
        }

        /// <summary>
        /// A time field must hold a time, its unknown value, or nothing.
        /// </summary>
        public bool VerifyData()
        {
            return CheckFields(false);
        }

        private bool CheckFields(bool dates)
        {
            DateTime d;
            foreach (CNDefFields f in this.fields)
            {
                string value = (f._VALUE ?? string.Empty).Trim();
                // In the time pass, a field flagged as both date and time is skipped, because the
                // date pass already checks it.
                bool field = dates ? f._DATEFIELD : f._TIMEFIELD && !f._DATEFIELD;
                // An empty value or the unknown value skips parsing. A time such as "14:30" is
                // parsed as "2000-01-01 14:30" and passes, while "25:00" fails.
                if (field && value.Length > 0 && value != f._UNKOWNVAL && !DateTime.TryParse(dates ? value : "2000-01-01 " + value, out d))
                {
                    MessageBox.Show(f._PROMPT + (dates ? " is not a valid date." : " is not a valid time."), "Verify Report Data", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Writes the values, the report type and description to the row of CNGlobal.gReportKey.
        /// </summary>
        public bool UpdateReportData()
        {
            bool updated = false;
            string ConnectionStringLocal = CNData.ConnectionStringADSFreeLocalEncrypt(CNGlobal.gXMLLocation);

            using (AdsConnection conn = new AdsConnection(ConnectionStringLocal))
            {
                AdsExtendedReader tableReader = null;
                try
                {
                    conn.Open();
                    AdsCommand command = new AdsCommand("REPORTS", conn);
                    // TableDirect opens REPORTS as a table whose rows can be edited in place, and
                    // the Filter then narrows it to the report key.
                    command.CommandType = CommandType.TableDirect;
                    tableReader = command.ExecuteExtendedReader();
                    tableReader.ActiveIndex = "PRIMARY";
                    // The key goes through StrAddAP before it is put between quotes; a null key
                    // becomes empty.
                    tableReader.Filter = string.Format("reportkey ='{0}'", CNGlobal.StrAddAP(CNGlobal.gReportKey ?? string.Empty));
                    // Only the first matching row is updated. With no match, nothing is written
                    // and the method returns false.
                    if (tableReader.Read())
                    {
                        // The memo is read once, changed in memory for each field without a
                        // DBFIELD, and written back once after the loop.
                        string userFields = tableReader.GetValue(tableReader.GetOrdinal("USERFLDS")).ToString();
                        foreach (CNDefFields f in this.fields)
                        {
                            string value = (f._VALUE ?? string.Empty).Trim();
                            if (string.IsNullOrEmpty(f._DBFIELD))
                            {
                                userFields = SetMemoLine(userFields, f._NAME, value);
                            }
                            else if (f._DBFIELD != "CNETJOB" && f._DBFIELD != "ORIGJOB")
                            {
                                tableReader.SetValue(tableReader.GetOrdinal(f._DBFIELD), ToColumnValue(value, f));
                            }
                        }
                        tableReader.SetValue(tableReader.GetOrdinal("USERFLDS"), userFields);
                        tableReader.SetValue(tableReader.GetOrdinal("REPT_TYPE"), CNGlobal.rRept_Type);
                        tableReader.SetValue(tableReader.GetOrdinal("REPT_DESC"), CNGlobal.rRept_Description);
                        // WriteRecord commits the SetValue changes made to the row.
                        tableReader.WriteRecord();
                        updated = true;
                    }
                }
                catch (Exception e)
                {
                    // Any failure is logged and shown, and the method returns false. Examples are
                    // a column name unknown to GetOrdinal or a value that cannot be converted.
                    CNGlobal.LogLocalFYI("Error Update Report Data:" + e.Message);
                    MessageBox.Show("Error saving the report data: " + e.Message, "Verify Report Data", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
                finally
                {
                    if (tableReader != null)
                    {
                        tableReader.Close();
                    }
                    conn.Close();
                }
            }
            return updated;
        }

        /// <summary>
        /// An empty value or the field's unknown value in a typed column is stored as null.
        /// </summary>
        private static object ToColumnValue(string value, CNDefFields f)
        {
            // _DATATYPE is taken as a .NET type name. Null or an unknown name falls back to
            // string, and a string is stored as given, even when empty.
            Type type = Type.GetType(f._DATATYPE ?? "System.String") ?? typeof(string);
            if (type == typeof(string))
            {
                return value;
            }
            if (value.Length == 0 || value == f._UNKOWNVAL)
            {
                return DBNull.Value;
            }
            // With type System.Int32, "12" gives 12, while "abc" throws and is caught in
            // UpdateReportData.
            return Convert.ChangeType(value, type);
        }

        /// <summary>
        /// Replaces the NAME= line of the memo, or adds it.
        /// </summary>
        private static string SetMemoLine(string memo, string name, string value)
        {
            List<string> lines = new List<string>();
            // Given memo "A=1\r\nB=2", name "a" and value "9", the A line is dropped because the
            // prefix match ignores case, and the result is "B=2\r\nA=9". Empty lines are dropped
            // too.
            foreach (string line in memo.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!line.StartsWith(name + "=", StringComparison.CurrentCultureIgnoreCase))
                {
                    lines.Add(line);
                }
            }
            lines.Add(name + "=" + value);
            return string.Join(Environment.NewLine, lines.ToArray());
        }

        public void Dispose()
        {
            this.fields = null;
        }
    }
}
