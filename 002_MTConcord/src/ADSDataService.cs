using System;
using System.Data;
using System.IO;
using Advantage.Data.Provider;

/// <summary>
/// Holds at most one AdsConnection. OpenDataSource opens it lazily, and every query method reuses
/// it until CloseDataSource. Query methods do not throw: AdsException details go to
/// CNGlobal.ExceptCode, ExceptError and the debug log, other exceptions are dropped, and the caller
/// gets a null or empty result.
/// </summary>
public class ADSDataService
{
    private string m_ConnectionString;	// The connection string attempting to connect to.
    /// <summary>
    /// This property gives you read and write capabilities for the Connection String
    /// </summary>
    public string ConnectionString
    {
        get
        {
            return m_ConnectionString;
        }
        set
        {
            m_ConnectionString = value;
        }
    }

    private AdsConnection m_Connection; // Advantage.Data.Provider Connection
    /// <summary>
    /// Default constructor.
    /// </summary>
    public ADSDataService()
    {
    }

    /// <summary>
    /// Overloaded constructor to accept a connection string.
    /// </summary>
    /// <param name="ConnectionString">Database Connection String</param>
    public ADSDataService( string ConnectionString)
    {
        //ultimately preserve connection string through the life of the class
        m_ConnectionString = ConnectionString;
    }

    /// <summary>
    /// The class destructor.
    /// </summary>
    ~ADSDataService()
    {
    }

    /// <summary>
    /// This method is used to generate the required connect string to access data on an ADS server
    /// </summary>
    /// <param name="Location"></param>
    /// <param name="user"></param>
    /// <param name="password"></param>
    /// <returns></returns>
    public string ConnectionStringADS(string Location, string user, string password)
    {
        return "TrimTrailingSpaces=True;Password=" + password + ";User ID=" + user + ";ServerType=REMOTE;Data Source = " + Location;
    }

    /// <summary>
    /// This method is used to generate the required connect string to access data in ADT, encrdb or AVLG files
    /// </summary>
    /// <param name="Location"></param>
    /// <returns></returns>
    public string ConnectionStringADS(string Location)
    {
        return "TrimTrailingSpaces=True;ServerType=REMOTE;Data Source = " + Location;
    }
    
    /// <summary>
    /// This method is used to create the ads connection
    /// </summary>
    /// <returns>AdsConnection</returns>
    public AdsConnection OpenDataSource()
    {
      // The first call creates and opens the connection. Later calls reuse it and reopen it only
      // when it is not open.
      if (m_Connection == null)
      {
        // With no string set, the whole content of DataService_.cfg becomes the connection string,
        // including any trailing newline. The relative name resolves against the current working
        // directory.
        if (m_ConnectionString == null || m_ConnectionString.Length == 0)
        {
            try
            {
                m_ConnectionString = ReadConnectionString("DataService_.cfg");
            }
            catch (Exception) { }
        }

        try
        {
            // Open failures are swallowed, so a closed connection can be returned and commands
            // built on it fail later.
            m_Connection = new AdsConnection(m_ConnectionString);
            m_Connection.Open();
        }
        catch (Exception) { }
      }
      else if (m_Connection.State != ConnectionState.Open)
      {
        // Reapplying the current string means a ConnectionString change after the first open takes
        // effect on the next reopen.
        m_Connection.ConnectionString = m_ConnectionString;
        try
        {
            m_Connection.Open();
        }
        catch (Exception) {}
      }
		
      // Null only when the AdsConnection constructor itself threw.
      return m_Connection;	
    }

    /// <summary>
    /// This method is used to read the connection string from a file
    /// </summary>
    /// <param name="FilePath"></param>
    /// <returns>The file contents, or null if it could not be read</returns>
    private string ReadConnectionString(string FilePath)
    {
        string result = null;
        try
        {
            using (StreamReader reader = File.OpenText(FilePath))
            {
                result = reader.ReadToEnd();
            }
        }
        catch (Exception) { }
        return result;
    }
    
    /// <summary>
    /// This method is used to close the ads data connection.
    /// </summary>
    public void CloseDataSource()
    {
        // m_Connection is cleared even if Close or Dispose throws, so repeated calls are harmless
        // and the next OpenDataSource builds a fresh connection.
        if( m_Connection!=null)
        {
            try
            {
                if( m_Connection.State == ConnectionState.Open)
                {
                    m_Connection.Close();
                }
                m_Connection.Dispose();
            }
            finally
            {
                m_Connection = null;
            }
        }
    }

    /// <summary>
    /// This method is used to return data based on a select statement passed
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>DataSet</returns>
    public DataSet SelectSqlData(string QueryString, string TableName, bool MustClose)
    {
        if (QueryString != null)
        {
            DataSet dsTemp = new DataSet();
            using (AdsDataAdapter AdapterTmp = new AdsDataAdapter())
            {
                try
                {				
                    AdapterTmp.SelectCommand = new AdsCommand(QueryString, OpenDataSource());
                    // 600 seconds, i.e. ten minutes; every command in this class uses the same
                    // timeout.
                    AdapterTmp.SelectCommand.CommandTimeout = 600;
                    // TableName must not be null because Trim is called on it. A blank name lets
                    // Fill use its default table name.
                    if (TableName.Trim().Length > 0)
                    {                
                        AdapterTmp.Fill(dsTemp, TableName);
                    }
                    else
                    {
                        AdapterTmp.Fill(dsTemp);
                    }
                }
                catch (AdsException e)
                {
                    CNGlobal.ExceptCode = e.Number.ToString();
                    CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
                    CNGlobal.DebugLog("ExceptError:" + e.Message);
                    CNGlobal.DebugLog("QueryString:" + QueryString);

                }
                catch (Exception e){}
                finally
                {
                    // With MustClose false the connection stays open for the next call on this
                    // instance, and the caller must call CloseDataSource.
                    if (MustClose) { CloseDataSource(); }
                    
                }
            }
            // On failure the DataSet comes back empty rather than null. Null means only that
            // QueryString was null.
            return dsTemp;
        }
        else
        {
            return null;
        }
    }
    
    /// <summary>
    /// This method is used to return a SQL data reader
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>AdsDataReader</returns>
    public AdsDataReader SqlDataReader(string QueryString, bool MustClose)
    {
        if (QueryString != null)
        {
            AdsCommand objCommand = new AdsCommand();
            AdsDataReader sqlReader = null;
            try
            {				
                objCommand = new AdsCommand(QueryString, OpenDataSource());
                    objCommand.CommandTimeout = 600;
                    // The reader needs the connection open. With MustClose the connection
                    // closes when the reader is closed; without it, call CloseDataSource after reading.
                    sqlReader = objCommand.ExecuteReader(MustClose ? CommandBehavior.CloseConnection : CommandBehavior.Default);
            }
            catch (AdsException e)
            {
                CNGlobal.ExceptCode = e.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
                CNGlobal.DebugLog("ExceptError:" + e.Message);
                CNGlobal.DebugLog("QueryString:" + QueryString);
            }
            catch (Exception e)
            {
            }
            finally
            {
              if (MustClose && sqlReader == null) { CloseDataSource(); }
              
            }

            return sqlReader;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// This method is used to return a SQL data reader
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>AdsDataReader</returns>
    public AdsDataReader SqlDataReader(string QueryString)
    {
        return SqlDataReader(QueryString, false);
    }

    /// <summary>
    /// This method is used to return a SQL data reader for Schema return
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>AdsDataReader</returns>
    public AdsDataReader SqlDataSchemaReader(string QueryString, bool MustClose)
    {
        if (QueryString != null)
        {
            AdsCommand objCommand = new AdsCommand();
            AdsDataReader sqlReader = null;
            try
            {				
                objCommand = new AdsCommand(QueryString, OpenDataSource());
                    objCommand.CommandTimeout = 600;
                    // SchemaOnly returns column metadata without fetching rows.
                    sqlReader = objCommand.ExecuteReader(MustClose ? CommandBehavior.SchemaOnly | CommandBehavior.CloseConnection : CommandBehavior.SchemaOnly);
            }
            catch (AdsException e)
            {
                CNGlobal.ExceptCode = e.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
                CNGlobal.DebugLog("ExceptError:" + e.Message);
                CNGlobal.DebugLog("QueryString:" + QueryString);
            }
            catch (Exception e)
            {
            }
            finally
            {
                if (MustClose && sqlReader == null) { CloseDataSource(); }
              
            }

            return sqlReader;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// This method is used to return a SQL data reader for Schema Return
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>AdsDataReader</returns>
    public AdsDataReader SqlDataSchemaReader(string QueryString)
    {
        return SqlDataSchemaReader(QueryString, false);
    }

    /// <summary>
    /// This method is used to return a SQL Execut Scaler
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>object</returns>
    public object SQLExecuteScaler(string QueryString, bool MustClose)
    {
        object o = null;
        if (QueryString != null)
        {
            AdsCommand objCommand = new AdsCommand();
            try
            {
                objCommand = new AdsCommand(QueryString, OpenDataSource());
                    objCommand.CommandTimeout = 600;
                    // ExecuteScalar gives the first column of the first row, or null when there
                    // are no rows. Caught failures also leave null.
                    o = objCommand.ExecuteScalar();

            }
            catch (AdsException e)
            {
                CNGlobal.ExceptCode = e.Number.ToString();
                CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
                CNGlobal.DebugLog("ExceptError:" + e.Message);
                CNGlobal.DebugLog("QueryString:" + QueryString);
            }
            catch (Exception e)
            {
            }
            finally
            {
                if (MustClose) { CloseDataSource(); }
              
            }
            return o;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// This method is used to return data based on a select statement passed
    /// </summary>
    /// <param name="QueryString"></param>
    /// <param name="TableName"></param>
    /// <returns>DataSet</returns>
    public DataSet SelectSqlData(string QueryString, string TableName)
    {
        return SelectSqlData(QueryString, TableName, false);
    }

    /// <summary>
    /// This method is used to return data based on a select statement passed
    /// </summary>
    /// <param name="QueryString"></param>
    /// <returns>DataSet</returns>
    public DataSet SelectSqlData(string QueryString)
    {
        return SelectSqlData(QueryString, "", false); 
    }

    /// <summary>
    /// This method is used to make gain to the data source
    /// </summary>
    /// <param name="InsertString"></param>
    public void InsertSqlData(string InsertString, bool MustClose)
    {
        AdsDataAdapter AdapterInsert = new AdsDataAdapter();
        try
        {
            // The adapter only holds the command. ExecuteNonQuery runs it directly, and the
            // affected row count is discarded.
            AdapterInsert.InsertCommand = new AdsCommand(InsertString, OpenDataSource());
                AdapterInsert.InsertCommand.CommandTimeout = 600;
                AdapterInsert.InsertCommand.ExecuteNonQuery();
        }
        catch (AdsException e)
        {
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + InsertString);
        }
        catch (Exception e)
        {
        }
        finally
        {
           if (MustClose) { CloseDataSource(); }
        }
    }
    /// <summary>
    /// This method is used to make gain to the data source
    /// </summary>
    /// <param name="InsertString"></param>
    public void InsertSqlData(string InsertString)
    {
        InsertSqlData(InsertString, false);
    }

    /// <summary>
    /// This method is used to  delete a row from the data source
    /// </summary>
    /// <param name="DeleteString"></param>
    public void DeleteSQLData(string DeleteString, bool MustClose)
    {
        AdsDataAdapter AdapterDelete = new AdsDataAdapter();

        try
        {
            AdapterDelete.DeleteCommand =  new AdsCommand(DeleteString, OpenDataSource());
                AdapterDelete.DeleteCommand.CommandTimeout = 600;
                // As with inserts, the adapter only holds the command, and the row count is not
                // returned.
                AdapterDelete.DeleteCommand.ExecuteNonQuery();
        }
        catch (AdsException e)
        {
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + DeleteString);
        }
        catch (Exception e)
        {
        }
        finally
        {
           if (MustClose) { CloseDataSource(); }
        }
    }
    /// <summary>
    /// This method is used to  delete a row from the data source
    /// </summary>
    /// <param name="DeleteString"></param>
    public void DeleteSQLData(string DeleteString)
    {
        DeleteSQLData(DeleteString, false);
    }
    /// <summary>
    /// This method is used to make an update to the data source
    /// </summary>
    /// <param name="UpdateString"></param>
    public bool UpdateSQLData(string UpdateString, bool MustClose)
    {
        AdsDataAdapter AdapterUpdate = new AdsDataAdapter();
        bool result = false;

        try
        {
            AdapterUpdate.UpdateCommand = new AdsCommand(UpdateString, OpenDataSource());
                AdapterUpdate.UpdateCommand.CommandTimeout = 600;
                // The number of updated rows is discarded, so zero matched rows looks the same as
                // success.
                AdapterUpdate.UpdateCommand.ExecuteNonQuery();
                result = true;
        }
        catch (AdsException e)
        {
            CNGlobal.ExceptCode = e.Number.ToString();
            CNGlobal.ExceptError = ADSErrorGuide.GetADSError(e.Number);
            CNGlobal.DebugLog("ExceptError:" + e.Message);
            CNGlobal.DebugLog("QueryString:" + UpdateString);
        }
        catch (Exception e)
        {
        }
        finally
        {
           if (MustClose) { CloseDataSource();}
        }
        return result;
    }
    /// <summary>
    /// This method is used to make an update to the data source
    /// </summary>
    /// <param name="UpdateString"></param>
    public bool UpdateSQLData(string UpdateString)
    {
        return UpdateSQLData(UpdateString, false);
    }
}
