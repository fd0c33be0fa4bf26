-- Tables ObmeMex reads and writes, in their plainest form. Each "-- folder:" line names where the
-- tables after it are created (one <TABLE>.ADT file each); <root> is the folder above BIN,
-- <host> is ADS.ini [ixdelio] RootPath, <scribe> and <private> are /SCRIBE= and /XMLLOCATION=,
-- <site> is each site code of SITES.

-- folder: <root>/system/shared
CREATE TABLE SYS ([MISC] Memo, [ABBREV] Memo);
CREATE TABLE SITES ([SITE] Char(6), [DOCSITE] Char(6), [FORMSITE] Char(6), [ADDRSITE] Char(6), [MPISITE] Char(6), [ORDERSITE] Char(6), [DICTSITE] Char(6), [TEMPSITE] Char(6), [INCMARKER] Char(20));
CREATE TABLE USERS ([SCRIBE] Char(10), [LOGINID] Char(20), [NAME] Char(40));
CREATE TABLE FORMS ([FORMCODE] Char(15), [SITE] Char(6), [DESC] Char(40), [FIELDS] Memo, [FONTNAME] Char(40));
CREATE TABLE FIELDS ([NAME] Char(20), [DBFIELD] Char(20), [LENGTH] Integer, [PROMPT] Char(40), [MASK] Char(20), [REQUIRED] Logical, [EDITCHECK] Char(20), [FORMATTING] Char(20), [LOOKUPTBL] Char(20), [GENDICT] Char(20), [DEFAULT] Char(40), [UPPERCASE] Logical, [SHOWDESC] Logical, [NOCOUNT] Logical, [AUTOLOOK] Logical, [ALLOWFREE] Logical, [MPIFIELD] Char(20), [ORDERFIELD] Char(20), [DICTFIELD] Char(20), [UNKNOWNVAL] Char(20), [LOOKINDEX] Char(20), [LOOKFILTER] Char(40), [FILTERMSG] Char(40), [AUTOPOPNA] Logical, [OVERRIDE] Char(20), [MAPFILTER] Char(40), [STRINGEXPR] Char(40), [PROTECT] Logical, [HINT] Char(60));
CREATE TABLE GENDICT ([SITE] Char(6), [GROUP] Char(20), [CODE] Char(20), [DESC] Char(60));

-- folder: <host>/system/shared
CREATE TABLE TEMPLATE ([TEMPLATE_ID] Integer, [CODE] Char(20), [GROUP] Char(20), [DESC] Char(60), [CONCORDTEXT] Memo, [SITE] Char(6), [INACTIVE] Logical);

-- folder: <host>/system/sites/<site>
CREATE TABLE DOCTORS ([DOCTOR] Char(10), [LASTNAME] Char(30), [DOCNAME] Char(60));
CREATE TABLE ADDRESS ([ADDRCODE] Char(10), [NAME] Char(60), [ADDRESS1] Char(60), [ADDRESS2] Char(60), [CITY] Char(30), [STATE] Char(2), [ZIP] Char(10), [PHONE] Char(20));
CREATE TABLE MPI ([FACILITY] Char(6), [PTNAME] Char(40), [ACCTNO] Char(20), [MRUN] Char(20), [BIRTHDT] Date, [VISITDT] Date, [DISDT] Date, [PATTYPE] Char(6), [PATSERV] Char(6), [LOCATION] Char(20), [OTHERID] Char(20), [SEX] Char(1), [ADDRESS] Char(120));

-- folder: <root>/system/users/<scribe>
CREATE TABLE LOG ([SERVERNAME] Char(20), [DATE] Date, [TIME] Char(10), [ROUTINE] Char(25), [LEVEL] Char(1), [MSG] Char(200), [USER] Char(10), [SITE] Char(6), [BAD] Logical);
CREATE TABLE EXPANDTYPE ([ABBREV] Char(20), [SHORTTEXT] Char(60), [KEEPFORMAT] Logical, [TEXT] Memo, [GROUP] Char(20));

-- folder: <root>/system/users/<scribe>/<private>
CREATE TABLE REPORTS ([REPORTKEY] Char(30), [CNETJOB] Char(12), [ORIGJOB] Char(12), [DOCTOR] Char(10), [DOCNAME] Char(60), [REPT_TYPE] Char(15), [REPT_DESC] Char(40), [PTNAME] Char(40), [ACCTNO] Char(20), [MRUN] Char(20), [SITE] Char(6), [SCRIBE] Char(10), [DICTRECVDT] Date, [DICTRECVTM] Char(8), [BIRTHDT] Date, [AGE] Char(4), [SEX] Char(1), [LOCATION] Char(20), [PATTYPE] Char(6), [PATSERV] Char(6), [OTHER_ID] Char(20), [VISITDT] Date, [DISDT] Date, [ADDRCODE] Char(10), [ADDRESS] Memo, [USERFLDS] Memo, [EDITORTYPE] Char(4), [MODIFIED] Logical, [SPLITDOC] Logical, [RENDER] Logical, [VRCODE] Char(10), [VRREPORT] Logical, [XMLEDITED] Logical, [XMLDATE] Date, [XMLTIME] Char(8), [EDITDATE] Date, [EDITTIME] Char(8), [EDITBY] Char(10), [XMLSCRIBE] Char(10), [VBCHARS] Integer, [SPACES] Integer, [RETURNS] Integer, [TABS] Integer, [PROTECTED] Integer, [INCMARKERS] Integer, [INCMKRREV] Integer, [INCOMPLETE] Logical);
