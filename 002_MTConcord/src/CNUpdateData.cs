using System;
using System.Data;
using Advantage.Data.Provider;

/// <summary>
/// Runs one statement per call on a new ADSDataService built from the constructor's connection
/// string. Failures come back as a return value, with details left in CNGlobal.ExceptCode and
/// ExceptError.
/// </summary>
class CNUpdateData
{
    private string CNDatalocation = "";
    private string ConnString = "";

    public CNUpdateData()
    {
    }

    public CNUpdateData( String Connstring)
    {
        this.ConnString = Connstring;
    }

	~CNUpdateData()
	{
	}

    /// <summary>
    /// This function is used a single field from a single table, also must supply encryped, index and filter
    /// </summary>
    /// <param name="DBField"></param>
    /// <param name="DBTable"></param>
    /// <param name="DBPath"></param>
    /// <param name="DBFilter"></param>
    /// <param name="DBEncrypted"></param>
    /// <param name="DBIndex"></param>
    /// <returns></returns>
    public string ReadSingleFieldTableData(string DBField, string DBTable, string DBPath, string DBFilter, bool DBEncrypted, string DBIndex)
    {
        string sReturn = "";
        // A null or empty index name falls back to "PRIMARY", so the filter and the row read
        // follow that index order.
        if (string.IsNullOrEmpty(DBIndex)) { DBIndex = "PRIMARY"; }

        AdsConnection DbUtilConn;
        AdsCommand SQLCommand;
        AdsExtendedReader EReader = null;
        string sConn = "";
        if (DBEncrypted)
        {
            sConn = CNData.ConnectionStringADSFreeLocalEncrypt(DBPath);
        }
        else
        {
            sConn = CNData.ConnectionStringADSFreeLocal(DBPath);
        }

        DbUtilConn = new AdsConnection(sConn);
        try
        {
            DbUtilConn.ConnectionString = sConn;
            DbUtilConn.Open();
            SQLCommand = new AdsCommand(DBTable, DbUtilConn);
            // TableDirect opens DBTable by name instead of parsing SQL, so DBFilter acts as a
            // record filter on the opened table.
            SQLCommand.CommandType = CommandType.TableDirect;
            EReader = SQLCommand.ExecuteExtendedReader(CommandBehavior.SingleRow);
            EReader.ActiveIndex = DBIndex;
            EReader.Filter = DBFilter;
            // Only the first matching row is read. The empty string is returned both when no row
            // matches and when any step above throws.
            if (EReader.Read()) { sReturn = EReader.GetValue(EReader.GetOrdinal(DBField)).ToString(); }
        }
        catch (Exception e)
        {
            string s = e.Message;
        }
        finally
        {
            // EReader is still null when Open or ExecuteExtendedReader threw, so it is closed only
            // if it exists, and always before the connection.
            if (EReader != null) { EReader.Close(); }
            DbUtilConn.Close();
        }
        return sReturn;
    }

    /// <summary>
    /// This function is used to update CN SQL.  It will return true if ok and false if error
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    public bool UpdateCNDB(string sql)
    {
        bool result = true;
        ADSDataService ADS = new ADSDataService();
        string localSQL = this.ConnString;
        ADS.ConnectionString = localSQL;


        try
        {
            // The one-argument overload leaves the connection open; the finally block releases it.
            ADS.UpdateSQLData(sql);
        }
        catch (AdsException e)
        {
            result = false;
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + sql);
        }
        finally
        {
            ADS.CloseDataSource();
        }

        return result;
    }

    /// <summary>
    /// This function is used to return an int value from CN SQL.  If error occurs then returns -1
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    public int ExecuteScalerIntCNDB(string sql)
    {
        int result = 0;
        ADSDataService ADS = new ADSDataService();
        string localSQL = this.ConnString;
        ADS.ConnectionString = localSQL;


        try
        {
            // SQLExecuteScaler returns null on its own failures or when there are no rows, and
            // Convert.ToInt32 turns null into 0.
            result = Convert.ToInt32(ADS.SQLExecuteScaler(sql, true));
        }
        catch (AdsException e)
        {
            result = -1;
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + sql);
        }
        finally
        {
            // SQLExecuteScaler already closed the connection because MustClose is true.
            // CloseDataSource does nothing once the connection is null.
            ADS.CloseDataSource();
        }

        return result;
    }

    /// <summary>
    /// This function is used to return a string value from CN SQL.  If error occurs then returns empty string
    /// </summary>
    /// <param name="sql"></param>
    /// <returns></returns>
    public string ExecuteScalerStringCNDB(string sql)
    {
        string result = "";
        ADSDataService ADS = new ADSDataService();
        string localSQL = this.ConnString;
        ADS.ConnectionString = localSQL;

        try
        {
            // Convert.ToString turns a null scalar into the empty string.
            result = Convert.ToString(ADS.SQLExecuteScaler(sql, true));
        }
        catch (AdsException e)
        {
            result = "";
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + sql);
        }
        finally
        {
            ADS.CloseDataSource();
        }

        return result;
    }

}
