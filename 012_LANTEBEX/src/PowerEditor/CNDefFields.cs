/*
 * Builds one editor field description from an input such as "STNAME,R". The constructor loads that
 * name's FIELDS dictionary row, then derives the control type, the required flag, the default MPI
 * and order mappings, the date, time and name flags and the data type, the current report value
 * and a lookup display text, in that order. The order matters: the later steps read DBFIELD,
 * EDITCHECK, MASK and NAME from the row load. GetLookupDesc also depends on VALUE and on
 * LOOKUPTBL, which GetFieldTypes may rewrite. Callers read the results through the properties, and
 * only VALUE, LOOKUPDESC, CTRLNAME and CTRLID can be set.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using Advantage.Data.Provider;

namespace PowerEditor
{
    public class CNDefFields
    {
        private string NAME = "";
        private string CTRLTYPE = "";
        private string DBFIELD = "";
        private int LENGTH = 0;
        private string PROMPT = "";
        private string MASK = "";
        private bool REQUIRED = false;
        private string EDITCHECK = "";
        private string FORMATTING = "";
        private string LOOKUPTBL = "";
        private string GENDICT ="";
        private string DEFAULT = "";
        private bool UPPERCASE = false;
        private bool SHOWDESC = false;
        private bool NOCOUNT = false;
        private bool AUTOLOOK = false;
        private bool ALLOWFREE = false;
        private string MPIFIELD = "";
        private string ORDERFIELD = "";
        private string DICTFIELD = "";
        private string UNKOWNVAL = "";
        private string LOOKUPINDEX = "";
        private string LOOKUPFILTER = "";
        private string FILTERMSG = "";
        private bool AUTOPOPNA = false;
        private string OVERRIDE = "";
        private string MAPFILTER = "";
        private string STRINGEXPR = "";
        private string VALUE = "";
        private bool PROTECT = false;
        private string HINT = "";

        private bool DATEFIELD = false;             //Data validation for Date Fields
        private bool TIMEFIELD = false;             //Data validation for Time Fields
        private bool NAMEFIELD = false;             //Data validation for Name Fields
        /// <summary>
        /// Stays "System.String" for fields with no DBFIELD, because GetFieldTypes only replaces it
        /// when DBFIELD is non-empty.
        /// </summary>
        private string DATATYPE = "System.String";           //DataType of the DBFIELD.  XML Dataset Domain
        private string LOOKUPDESC = "";

        private string CTRLNAME = "";
        private string CTRLID = "";


        /// <summary>
        /// Each step below reads fields set by the step before it, so reordering the calls changes
        /// the results.
        /// </summary>
        public CNDefFields(string FieldData)
        {
            //Iterate through the datum, parsing out the Field and it's required coding
            //Example:  "STNAME,R"
            string localFieldName = "";
            string localRequired = "";
            // Splitting on a comma gives ["STNAME","R"] for "STNAME,R" and a single element when
            // there is no comma.
            string[] split = System.Text.RegularExpressions.Regex.Split(FieldData, ",");

            localFieldName = split[0];
            // Only an input with exactly two parts supplies a required code. "STNAME" or "A,B,C"
            // leaves it empty.
            if (split.Length == 2)
                localRequired = split[1];

            FillFieldsRecord(localFieldName);

            // When no dictionary row matched, DBFIELD is still "" here, so an unknown name becomes
            // a "U" field.
            if (DBFIELD == "")
            {
                CTRLTYPE = "U";     //User input field not tied to dictionary						
                DATATYPE = "System.String";
            }
            else if (DBFIELD == "ORDERS")
            {
                CTRLTYPE = "M";     // entry for Multiple Order exams
                UPPERCASE = true;                      //Force to upper case
                DATATYPE = "System.String";
            }
            else if (DBFIELD == "ADDRESS")
            {
                CTRLTYPE = "M";     // entry for Multiple Address
                DATATYPE = "System.String";
            }
            else
            {
                CTRLTYPE = "E";     //Regular entry type
            }


            // "R" and "NR" override the dictionary's required flag. Any other code, including
            // empty, keeps the value parsed from the row.
            if (localRequired == "R")
                REQUIRED = true;
            else if (localRequired == "NR")
                REQUIRED = false;

            


            SetDefaultMappingFields();
            GetFieldTypes();

            GetDataValues();

            GetLookupDesc();
        }



        /// <summary>
        /// Reads the Fields dictionary record for the current Field passed 
        /// and populates the object class
        /// </summary>
        /// <param name="FldName"></param>
        private void FillFieldsRecord(string FldName)
        {
            // The GetValue indexes 0 to 27 in the read loop depend on this exact column order, so
            // a column inserted here shifts every index after it.
            string sqlReport = "SELECT [dbfield], [length], [prompt], [mask], [required], [editcheck], [formatting], [lookuptbl], [gendict], [default]";
            sqlReport = sqlReport + ", [uppercase], [showdesc], [nocount], [autolook], [allowfree], [mpifield], [orderfield], [dictfield], [unknownval], [lookindex]";
            sqlReport = sqlReport + ", [lookfilter], [filtermsg], [autopopna], [override], [mapfilter], [stringexpr], [protect], [hint]";
            sqlReport = sqlReport + " FROM [FIELDS]";
            // Apostrophes are doubled so that a name such as O'X is sent as 'O''X'.
            sqlReport = sqlReport + string.Format(" WHERE [name] = '{0}'", FldName.Replace("'", "''"));

            //read from shared free table ADS connection
            string connshared = CNData.ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);

            ADSDataService Dataservice = new ADSDataService(connshared);

            AdsDataReader reader = Dataservice.SqlDataReader(sqlReport);
            try
            {
                // With several matching rows, the last row's values win. With none, every field
                // keeps its initializer and NAME stays "", which later affects the NAMEADDR check
                // and the memo lookup.
                while (reader.Read())
                {
                    NAME = FldName;
                    DBFIELD = Convert.ToString(reader.GetValue(0));
                    // Text that is not an integer leaves LENGTH at 0.
                    Int32.TryParse(Convert.ToString(reader.GetValue(1)), out LENGTH);

                    PROMPT = Convert.ToString(reader.GetValue(2));
                    MASK = Convert.ToString(reader.GetValue(3));
                    // Boolean.TryParse accepts only "True" or "False", ignoring case. Any other
                    // stored text yields false.
                    Boolean.TryParse(Convert.ToString(reader.GetValue(4)), out REQUIRED);
                    EDITCHECK = Convert.ToString(reader.GetValue(5));
                    FORMATTING = Convert.ToString(reader.GetValue(6));
                    LOOKUPTBL = Convert.ToString(reader.GetValue(7));
                    GENDICT = Convert.ToString(reader.GetValue(8));
                    DEFAULT = Convert.ToString(reader.GetValue(9));
                    Boolean.TryParse(Convert.ToString(reader.GetValue(10)), out UPPERCASE);
                    Boolean.TryParse(Convert.ToString(reader.GetValue(11)), out SHOWDESC);
                    Boolean.TryParse(Convert.ToString(reader.GetValue(12)), out NOCOUNT);
                    Boolean.TryParse(Convert.ToString(reader.GetValue(13)), out AUTOLOOK);
                    Boolean.TryParse(Convert.ToString(reader.GetValue(14)), out ALLOWFREE);
                    MPIFIELD = Convert.ToString(reader.GetValue(15));
                    ORDERFIELD = Convert.ToString(reader.GetValue(16));
                    DICTFIELD = Convert.ToString(reader.GetValue(17));
                    UNKOWNVAL = Convert.ToString(reader.GetValue(18));
                    LOOKUPINDEX = Convert.ToString(reader.GetValue(19));
                    LOOKUPFILTER = Convert.ToString(reader.GetValue(20));
                    FILTERMSG = Convert.ToString(reader.GetValue(21));
                    Boolean.TryParse(Convert.ToString(reader.GetValue(22)), out AUTOPOPNA);
                    OVERRIDE = Convert.ToString(reader.GetValue(23));
                    MAPFILTER = Convert.ToString(reader.GetValue(24));
                    STRINGEXPR = Convert.ToString(reader.GetValue(25));
                    Boolean.TryParse(Convert.ToString(reader.GetValue(26)), out PROTECT);
                    HINT = Convert.ToString(reader.GetValue(27));
                }
            }
            catch
            {
            }
            finally
            {
                // Closing in finally releases the reader even when reading fails partway.
                if (reader != null)
                {
                    reader.Close();
                }
            }

        } //FillFieldsRecord





        /// <summary>
        /// Sets defaults for MPI, Order, and LookupField
        /// </summary>
        private void SetDefaultMappingFields()
        {
            //Set DefaultValues
            if (MPIFIELD == "")
            {
                // These patient-level DBFIELD names become their own MPI mapping only when the
                // dictionary left MPIFIELD blank. For example, DBFIELD "SEX" gives MPIFIELD "SEX",
                // while a non-blank MPIFIELD is kept.
                switch (DBFIELD)
                {
                    case "PTNAME":
                        MPIFIELD = DBFIELD;
                        break;
                    case "ACCTNO":
                        MPIFIELD = DBFIELD;
                        break;
                    case "MRUN":
                        MPIFIELD = DBFIELD;
                        break;
                    case "VISITDT":
                        MPIFIELD = DBFIELD;
                        break;
                    case "DISDT":
                        MPIFIELD = DBFIELD;
                        break;
                    case "LOCATION":
                        MPIFIELD = DBFIELD;
                        break;
                    case "SEX":
                        MPIFIELD = DBFIELD;
                        break;
                    case "BIRTHDT":
                        MPIFIELD = DBFIELD;
                        break;
                    case "PATTYPE":
                        MPIFIELD = DBFIELD;
                        break;
                    case "PATSERV":
                        MPIFIELD = DBFIELD;
                        break;
                    case "FACILITY":
                        MPIFIELD = DBFIELD;
                        break;
                    case "ATTDR":
                        MPIFIELD = DBFIELD;
                        break;
                    case "REFDR":
                        MPIFIELD = DBFIELD;
                        break;
                    case "CONSULT":
                        MPIFIELD = DBFIELD;
                        break;
                    case "ADMDR":
                        MPIFIELD = DBFIELD;
                        break;
                    case "OTHERID":
                        MPIFIELD = DBFIELD;
                        break;
                }
            }

            if (ORDERFIELD == "")
            {
                // The same defaulting applies to order-level names. For example, "EXAMCODE" gives
                // ORDERFIELD "EXAMCODE" when it is blank.
                switch (DBFIELD)
                {
                    case "ORDERNO":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "EXAMDATE":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "EXAMTIME":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "EXAMCODE":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "EXAMDESC":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "ORDERDATE":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "ORDERTIME":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "ORDERDR":
                        ORDERFIELD = DBFIELD;
                        break;
                    case "ORDERNM":
                        ORDERFIELD = DBFIELD;
                        break;
                }
            }
        }//SetDefaultMappingFields





        /// <summary>
        /// Sets data types, value formatting, and format masks
        /// </summary>
        private void GetFieldTypes()
        {
            string datatype;

            // Fields without a DBFIELD get no schema type and no date, time or name flags.
            if (DBFIELD != "")
            {
                datatype = CNData.ReadDataTypesFromSchema(DBFIELD);
                DATATYPE = datatype;
             
                // These tests only ever set flags and never clear them, so any single match is
                // enough. For example, EDITCHECK "VISITDATE" matches "DATE", and MASK "99:99" sets
                // TIMEFIELD.
                if (datatype == "System.DateTime")
                    DATEFIELD = true;

                // string.Contains is case-sensitive, so "date" in EDITCHECK would not match.
                if (EDITCHECK.Contains("DATE"))
                    DATEFIELD = true;

                if (EDITCHECK.Contains("VISITDT"))
                    DATEFIELD = true;

                if (MASK == "##//##//####")
                    DATEFIELD = true;

                if (EDITCHECK.Contains("TIME"))
                    TIMEFIELD = true;

                if (MASK.Contains("##:##"))
                    TIMEFIELD = true;

                if (MASK.Contains("99:99"))
                    TIMEFIELD = true;

                if (EDITCHECK.Contains("NAME"))
                    NAMEFIELD = true;

                // This overrides the dictionary's LOOKUPTBL so that GetLookupDesc fetches the
                // display text from the ADDRESS table.
                if (NAME == "NAMEADDR")     //A persons name which is main address field
                    LOOKUPTBL = "ADDRESS";
            }
        }//GetFieldTypes





        /// <summary>
        /// Loads the field's current content for the report identified by CNGlobal.gReportKey, from
        /// its own column or from the USERFLDS memo.
        /// </summary>
        private void GetDataValues()
        {
            if (!string.IsNullOrEmpty(DBFIELD))
            { //Read the value as a member of Reports.DBF        
                CNUpdateData UpdData = new CNUpdateData();
                string where = string.Format("reportkey ='{0}'", CNGlobal.gReportKey);
                VALUE = UpdData.ReadSingleFieldTableData(DBFIELD, "Reports", CNGlobal.gXMLLocation, where, true,"");
            }
            else
            { //Since no DB is specified, read the value from the MEMO
                CNUpdateData UpdData = new CNUpdateData();
                string where = string.Format("reportkey ='{0}'", CNGlobal.gReportKey);
                // Fields not tied to a column keep their values inside the USERFLDS memo, and
                // ReadMemoField extracts the entry for NAME.
                VALUE = UpdData.ReadSingleFieldTableData("USERFLDS", "Reports", CNGlobal.gXMLLocation, where, true,"");

                string rtnValue = CNGlobal.ReadMemoField(NAME, VALUE);

                if (rtnValue == "")
                {
                    VALUE = "";
                }
                int ln = rtnValue.Length;
                int pos = rtnValue.IndexOf("=");

                if (ln == pos + 1)
                {
                    VALUE = "";
                }


                // VALUE becomes the text after the first "=". "X=ABC" gives "ABC" and "X=" gives
                // "". With no "=", pos is -1, so the whole string is kept.
                VALUE = rtnValue.Substring(pos + 1);

            }
        }//GetDataValues



        /// <summary>
        /// For ADDRESS and DOCTOR fields, we need to get the display text
        /// </summary>
        private void GetLookupDesc()
        {
            string sqlDesc = "";
            bool tbl = false;
            // DOCTORS and ADDRESS lookups use this remote connection. GENERIC replaces it with the
            // local shared one.
            string connshared = CNData.ConnectionStringADSRemoteInternet(CNGlobal.gHostRoot_ADS_Path);
            // A null VALUE is treated as "", and apostrophes are doubled before the value is
            // placed in the WHERE clause.
            string safeValue = (VALUE ?? "").Replace("'", "''");

            if (LOOKUPTBL == "DOCTORS")
            {
                // The table path combines the host root, "system\sites\", the site doctor code and
                // DOCTORS, and the query takes the first matching docname.
                sqlDesc = string.Format("SELECT TOP 1 [docname] from [{0}{1}\\DOCTORS] WHERE DOCTOR = '{2}'", CNGlobal.gHostRoot_Path + "system\\sites\\", CNGlobal.gSiteDocCode, safeValue);
                tbl = true;
            }

            if (LOOKUPTBL == "ADDRESS")
            {
                sqlDesc = string.Format("SELECT TOP 1 [name] from [{0}{1}\\ADDRESS] WHERE addrcode = '{2}'", CNGlobal.gHostRoot_Path + "system\\sites\\", CNGlobal.gSiteAddrCode, safeValue);
                tbl = true;
            }

            if (LOOKUPTBL == "GENERIC")
            {
                connshared = CNData.ConnectionStringADSFreeLocal(CNGlobal.gShared_Path);
       
               // Generic dictionary descriptions are filtered by both the site dictionary code and
               // the stored code.
               sqlDesc = string.Format("SELECT TOP 1 [desc] from GENDICT WHERE [site] = '{0}' AND [code] = '{1}'", CNGlobal.gSiteDictCode, safeValue);
                
                tbl = true;
            }


            // Any LOOKUPTBL other than these three skips the query, and LOOKUPDESC stays "".
            if (tbl)
            {
                CNUpdateData dataService = new CNUpdateData(connshared);
                // The scalar result becomes the display text that a caller can later override
                // through the _LOOKUPDESC setter.
                LOOKUPDESC = dataService.ExecuteScalerStringCNDB(sqlDesc);
            }
        }//GetLookupDesc()
    

        //Public properties from the Field object
        public string _NAME { get { return NAME; } }
        public string _CTRLTYPE { get { return CTRLTYPE; } }
        public string _DBFIELD { get { return DBFIELD; } }
        public int _LENGTH { get { return LENGTH; } }
        public string _PROMPT { get { return PROMPT; } }
        public string _MASK { get { return MASK; } }
        public bool _REQUIRED { get { return REQUIRED; } }
        public string _EDITCHECK { get { return EDITCHECK; } }
        public string _FORMATTING { get { return FORMATTING; } }
        public string _LOOKUPTBL { get { return LOOKUPTBL; } }
        public string _GENDICT { get { return GENDICT; } }
        public string _DEFAULT { get { return DEFAULT; } }
        public bool _UPPERCASE { get { return UPPERCASE; } }
        public bool _SHOWDESC { get { return SHOWDESC; } }
        public bool _NOCOUNT { get { return NOCOUNT; } }
        public bool _AUTOLOOK { get { return AUTOLOOK; } }
        public bool _ALLOWFREE { get { return ALLOWFREE; } }
        public string _MPIFIELD { get { return MPIFIELD; } }
        public string _ORDERFIELD { get { return ORDERFIELD; } }
        public string _DICTFIELD { get { return DICTFIELD; } }
        public string _UNKOWNVAL { get { return UNKOWNVAL; } }
        public string _LOOKUPINDEX { get { return LOOKUPINDEX; } }
        public string _LOOKUPFILTER { get { return LOOKUPFILTER; } }
        public string _FILTERMSG { get { return FILTERMSG; } }
        public bool _AUTOPOPNA { get { return AUTOPOPNA; } }
        public string _OVERRIDE { get { return OVERRIDE; } }
        public string _MAPFILTER { get { return MAPFILTER; } }
        public string _STRINGEXPR { get { return STRINGEXPR; } }
        /// <summary>
        /// VALUE is settable so callers can store edited content back into the field object.
        /// </summary>
        public string _VALUE { get { return VALUE; } set { VALUE = value; } }
        public bool _PROTECT { get { return PROTECT; } }
        public string _HINT { get { return HINT; } }

        public bool _DATEFIELD { get { return DATEFIELD; } }
        public bool _TIMEFIELD { get { return TIMEFIELD; } }
        public bool _NAMEFIELD { get { return NAMEFIELD; } }
        public string _DATATYPE { get { return DATATYPE; } }
        public string _LOOKUPDESC { get { return LOOKUPDESC; } set { LOOKUPDESC = value; } }
        /// <summary>
        /// CTRLNAME and CTRLID are never filled inside this class. They stay "" until a caller
        /// assigns them.
        /// </summary>
        public string _CTRLNAME { get { return CTRLNAME; } set { CTRLNAME = value; } }
        public string _CTRLID { get { return CTRLID; } set { CTRLID = value; } }
    }//class CNDefFields
}//end namespace
