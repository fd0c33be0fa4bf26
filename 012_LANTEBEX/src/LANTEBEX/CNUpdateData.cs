/*
 * Runs single Advantage queries for callers, with each method creating its own connection or data
 * service and closing it before returning. ReadSingleFieldTableData opens a table directly with a
 * chosen index and filter and returns one column of the first row read. The three SQL methods run
 * through ADSDataService using the connection string given to the constructor. On an AdsException
 * they return a failure value (false, -1 or empty) and leave the error number and the
 * ADSErrorGuide text in CNGlobal.ExceptCode and ExceptError.
 */
using System;
using Advantage.Data.Provider;
using System.Data;

namespace LANTEBEX
{
    class CNUpdateData
    {
        // ConnString needs to be in local server mode else data comes back without index clauses etc...
        private string ConnString = string.Empty;

        /// <summary>
        /// Leaves ConnString empty. ReadSingleFieldTableData is unaffected because it builds its
        /// own connection string from DBPath.
        /// </summary>
        public CNUpdateData()
        {
        }

        public CNUpdateData(string Connstring)
        {
            ConnString = Connstring;
        }


        /// <summary>
        /// The local ConnString hides the field, so the constructor's value is ignored here.
        /// Returns "" when no row is read or on any error, since errors only reach
        /// CNGlobal.traceData. A null column value also becomes "", because DBNull converts to an
        /// empty string.
        /// </summary>
        public string ReadSingleFieldTableData(string DBField, string DBTable, string DBPath, string DBFilter, bool DBEncrypted, string DBIndex)
        {
            // This methods is used for a single field look up - pass a filter to retrieve only one row with a table direct option
            // Does not instantiate data service thus all connections are closed.
            string ColumnData = "";
            if (string.IsNullOrEmpty(DBIndex))
            {
                DBIndex = "PRIMARY";
            }

            string ConnString = string.Empty;
            if (DBEncrypted)
            {
                ConnString = CNData.ConnectionStringADSFreeLocalEncrypt(DBPath);
            }
            else
            {
                ConnString = CNData.ConnectionStringADSFreeLocal(DBPath);
            }

            using (AdsConnection adsConn = new AdsConnection(ConnString))
            {
                AdsCommand Command;
                AdsExtendedReader reader = null;
                try
                {
                    adsConn.ConnectionString = ConnString;
                    adsConn.Open();
                    Command = new AdsCommand(DBTable, adsConn);
                    Command.CommandType = CommandType.TableDirect;

                    reader = Command.ExecuteExtendedReader(CommandBehavior.SingleRow);

                    // The index and filter are set before the first Read so that they govern which
                    // row Read returns.
                    reader.ActiveIndex = DBIndex;
                    reader.Filter = DBFilter;

                    if (reader.Read())
                    {
                        ColumnData = reader.GetValue(reader.GetOrdinal(DBField)).ToString();
                    }
                }
                catch (Exception ex)
                {
                    CNGlobal.traceData(ex.Message);
                }
                finally
                {
                    // The reader is null when opening or executing failed, so it is closed only if
                    // it was created, and always before the connection.
                    if (reader != null)
                    {
                        reader.Close();
                    }
                    adsConn.Close();
                }
            }
            return ColumnData;
        }

        /// <summary>
        /// Only AdsException is caught. Any other exception propagates after the finally block has
        /// closed the data service.
        /// </summary>
        public bool UpdateCNDB(string sql)
        {
            bool retVal = true;
            ADSDataService ADSDataService = new ADSDataService();
            ADSDataService.ConnectionString = ConnString;

            try
            {
                retVal = ADSDataService.UpdateSQLData(sql);
            }
            catch (AdsException ex)
            {
                retVal = false;
                CNGlobal.ExceptCode = ex.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(ex.Number);
                CNGlobal.LogLocalFYI("ExceptError:" + ex.Message);
                CNGlobal.LogLocalFYI("QueryString:" + sql);
            }
            finally
            {
                ADSDataService.CloseDataSource();
            }
            return retVal;
        }

        public int ExecuteScalerIntCNDB(string sql)
        {
            int iRetVal = 0;
            ADSDataService ADSDataService = new ADSDataService();
            ADSDataService.ConnectionString = ConnString;

            try
            {
                // Convert.ToInt32 turns a null result into 0, so no row and a zero value look the
                // same. A DBNull result throws InvalidCastException, which this catch does not
                // handle.
                iRetVal = Convert.ToInt32(ADSDataService.SQLExecuteScaler(sql,true));
            }
            catch (AdsException ex)
            {
                iRetVal = -1;
                CNGlobal.ExceptCode = ex.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(ex.Number);
                CNGlobal.LogLocalFYI("ExceptError:" + ex.Message);
                CNGlobal.LogLocalFYI("QueryString:" + sql);
            }
            finally
            {
                ADSDataService.CloseDataSource();
            }
            return iRetVal;
        }

        /// <summary>
        /// A "" result can mean an AdsException, no row, or a null or empty value. ExceptCode is
        /// written only on failure, so it may still hold a value from an earlier call.
        /// </summary>
        public string ExecuteScalerStringCNDB(string sql)
        {
            string retVal = "";
            ADSDataService ADSDataService = new ADSDataService();
            ADSDataService.ConnectionString = ConnString;

            try
            {
                retVal = Convert.ToString(ADSDataService.SQLExecuteScaler(sql, true));
            }
            catch (AdsException ex)
            {
                retVal = "";
                CNGlobal.ExceptCode = ex.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(ex.Number);
                CNGlobal.LogLocalFYI("ExceptError:" + ex.Message);
                CNGlobal.LogLocalFYI("QueryString:" + sql);
            }
            finally
            {
                ADSDataService.CloseDataSource();
            }
            return retVal;
        }


    }
}
