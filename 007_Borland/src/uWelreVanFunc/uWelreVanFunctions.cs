/*
 * Wraps a set of web service proxies behind a WinForms form that serves as a settings holder and
 * helper object. The constructor stores a root folder and reads GlobalSettings.ini from it into
 * service URLs, a login and paths. Each Open* method rereads that file when its own URL is still
 * empty, then returns a proxy carrying network credentials. The Create* and Get* methods open
 * proxies to save or look up a customer, facility, department or author profile by external code.
 * They report failure by returning null with the message in ErrorMsg. Some steps are also appended
 * to a log file in the same root folder.
 */
#pragma warning disable 1591

namespace uWelreVanFunc
{
using System;
using Borland.Delphi;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Borland.Vcl.Units;

[Borland.Delphi.TUnitName("uWelreVanFunc")]
public class uWelreVanFunctions : System.Windows.Forms.Form
{
    private IContainer components;
    
    /// <summary>
    /// One endpoint URL per proxy type that an Open* method builds.
    /// </summary>
    internal string JobControl_WebService_URL;
    internal string Media_WebService_URL;
    internal string AuthorSet_WebService_URL;
    internal string AuthorControl_WebService_URL;
    internal string FacilitySet_WebService_URL;
    internal string CustomerSet_WebService_URL;
    internal string DepartmentSet_WebService_URL;
    internal string DocumentModel_WebService_URL;
    /// <summary>
    /// This login pair is copied into a fresh NetworkCredential by every Open* call.
    /// </summary>
    internal string UserName;
    internal string Password;
    internal string JobsPath;
    internal string StatusPath;
    internal string ReviewedPath;
    /// <summary>
    /// Shared across calls; each Open* method overwrites it just before handing it to the new
    /// proxy.
    /// </summary>
    internal System.Net.ICredentials cred;
    /// <summary>
    /// Kept after ReadIniFile so later calls can read MM_Company_No from it live. It is freed when
    /// the form closes.
    /// </summary>
    internal Borland.Vcl.TIniFile iniFile;
    /// <summary>
    /// Root folder that file names are appended to directly, so it needs a trailing separator. A
    /// root of C:\App\ gives C:\App\GlobalSettings.ini, while C:\App would give
    /// C:\AppGlobalSettings.ini.
    /// </summary>
    internal string strPath;
    /// <summary>
    /// Last failure text, cleared at the start of each Create* and Get* call and exposed read-only
    /// through ErrorMsg.
    /// </summary>
    internal string FErrorMsg;
    
  //* Type parts *//
  [ComVisibleAttribute(false)]
  [CLSCompliantAttribute(false)]
  public class MetaClass : Borland.Delphi.TClass
  {
    public MetaClass()
      {
	FInstanceTypeHandle = typeof(uWelreVanFunctions).TypeHandle;
      }
    public static MetaClass Instance = new MetaClass();
    static MetaClass()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunctions).TypeHandle);
    }
    /// <summary>
    /// Passes the root path to the only constructor, so creating through the descriptor also reads
    /// the ini file.
    /// </summary>
    public virtual object CreateInstance(string strRootPath)
      {
	System.Object Result = new uWelreVanFunctions(strRootPath);
	return Result;
      }
  }


    /// <summary>
    /// The Closing handler wired here is what frees iniFile; the Load handler does nothing.
    /// </summary>
    private void InitializeComponent()
    {
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.ClientSize = new System.Drawing.Size(272, 70);
        this.Name = "uWelreVanFunctions";
        this.Text = "WelreVan Functions";
        this.Closing += new System.ComponentModel.CancelEventHandler(this.uWelreVanFunctions_Closing);
        this.Load += new System.EventHandler(this.uWelreVanFunctions_Load);
    }


    private void uWelreVanFunctions_Load(object sender, System.EventArgs e)
    {
    }


    /// <summary>
    /// Frees the TIniFile held at close time, which is the one made by the most recent ReadIniFile
    /// call.
    /// </summary>
    private void uWelreVanFunctions_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
      this.iniFile.Free();
    }


    protected override void Dispose(bool Disposing)
    {
        if (Disposing && this.components != null)
            this.components.Dispose();
        base.Dispose(Disposing);
    }


    internal void ReadIniFile()
    {
      // Every call builds a new TIniFile and replaces the field, so all URLs, the login and the
      // paths are reloaded together, not only the one that was empty.
      this.iniFile = new Borland.Vcl.TIniFile(this.strPath + "GlobalSettings.ini");
      // Every key lives in the WelreVan section. A missing key yields "", and the Open* methods
      // treat that as a cue to reread this file.
      this.Media_WebService_URL = this.iniFile.ReadString("WelreVan", "Media_WebService_URL", "");
      this.JobControl_WebService_URL = this.iniFile.ReadString("WelreVan", "JobControl_WebService_URL", "");
      this.AuthorSet_WebService_URL = this.iniFile.ReadString("WelreVan", "AuthorSet_WebService_URL", "");
      this.AuthorControl_WebService_URL = this.iniFile.ReadString("WelreVan", "AuthorControl_WebService_URL", "");
      this.FacilitySet_WebService_URL = this.iniFile.ReadString("WelreVan", "FacilitySet_WebService_URL ", "");
      this.CustomerSet_WebService_URL = this.iniFile.ReadString("WelreVan", "CustomerSet_WebService_URL ", "");
      this.DepartmentSet_WebService_URL = this.iniFile.ReadString("WelreVan", "DepartmentSet_WebService_URL", "");
      this.DocumentModel_WebService_URL = this.iniFile.ReadString("WelreVan", "DocumentModel_WebService_URL", "");
      this.UserName = this.iniFile.ReadString("WelreVan", "UserName", "");
      this.Password = this.iniFile.ReadString("WelreVan", "Password", "");
      this.JobsPath = this.iniFile.ReadString("WelreVan", "JobsPath", "");
      this.StatusPath = this.iniFile.ReadString("WelreVan", "StatusPath", "");
      this.ReviewedPath = this.iniFile.ReadString("WelreVan", "ReviewedPath", "");
    }
    public uWelreVanFunctions(string strRootPath)
      : base()
    {
      InitializeComponent();
      this.strPath = strRootPath;
      // Must follow the strPath assignment, because ReadIniFile builds the ini path from strPath.
      ReadIniFile();
    }


    /// <summary>
    /// Check this after a Create* or Get* method returns null, since those methods catch their
    /// exceptions instead of rethrowing.
    /// </summary>
    [BrowsableAttribute(true)]
    public string ErrorMsg
    {
      get
      {
	string Result = this.FErrorMsg;
	return Result;
      }
    }


    /// <summary>
    /// Adds one line to WelreVanFunc.log in the root folder, creating the file on first use. Each
    /// IOResult call reads and clears the pending I/O error code, and every code is discarded.
    /// </summary>
    public void AppendWelreVanLog(string str)
    {
      Borland.Delphi.Text AText = default(Borland.Delphi.Text);
      System.DateTime TimeNow;
      string strFileName;
      
      strFileName = this.strPath + "WelreVanFunc.log";
      Borland.Delphi.Units.System.AssignFile(ref AText, strFileName);
      if (Borland.Vcl.Units.SysUtils.FileExists(strFileName))
	{
	  // Append keeps existing content, while Rewrite in the else branch starts a new file, so
	  // Rewrite runs only when none exists yet.
	  Borland.Delphi.Units.System.Append(AText);
	  Borland.Delphi.Units.System.IOResult();
	}
      else
	{
	  Borland.Delphi.Units.System.Rewrite(AText);
	  Borland.Delphi.Units.System.IOResult();
	}
      TimeNow = TDateTime.Now();
      // The line is the DateTimeToStr text, then " , ", then the message. Logging "GetCustomerID:
      // Starting" writes the current date and time followed by " , GetCustomerID: Starting".
      AText.WriteWideString(Borland.Vcl.Units.SysUtils.DateTimeToStr(TimeNow) + " , " + str, 0).WriteLn();
      Borland.Delphi.Units.System.IOResult();
      // The file is closed after each line, so every call reopens it.
      Borland.Delphi.Units.System.CloseFile(AText);
      Borland.Delphi.Units.System.IOResult();
    }

    /// <summary>
    /// Saves a new author profile under the given department, using the provider code as external
    /// id and a name built from the four name parts. On success the new id is returned and also
    /// written into MM_Provider_Code as a string. On failure the result is null, MM_Provider_Code
    /// keeps its incoming value, and the message goes to ErrorMsg.
    /// </summary>
    public SyteLio.ObjectId CreateAuthorProfile(SyteLio.ObjectId objDepartment, string strCN_Provider_Code, string strProvider_FName, string strProvider_MInit, string strProvider_LName, string strProvider_Title, ref System.Object MM_Provider_Code)
    {
      SyteLio.AuthorProfile AuthorProfileObj;
      SyteLio.ObjectId Result;
      this.FErrorMsg = "";
      try
	{
	  if (Borland.Delphi.Units.System.WStrCmp(this.AuthorSet_WebService_URL, "") == 0)
	    ReadIniFile();
	  SyteLio.WSAuthorSetImplService AuthorSetService = OpenAuthorSetService();
	  AuthorProfileObj = new SyteLio.AuthorProfile();
	  AuthorProfileObj.externalId = strCN_Provider_Code;
	  AuthorProfileObj.name = SyteLio.EntityNameTools.construct(strProvider_FName, strProvider_MInit, strProvider_LName, strProvider_Title);
	  SyteLio.ObjectId NewObject = AuthorSetService.saveAuthorProfile(objDepartment, AuthorProfileObj);
	  Result = NewObject;
	  MM_Provider_Code = SyteLio.ObjectIdTools.toString(NewObject);
	}
      catch (System.Exception E)
	{
	  // Exposes E through the runtime's CurrentException while the handler runs, then clears it.
	  // The other catch blocks repeat this pattern, except that ProviderExists never clears it.
	  Borland.Delphi.Units.System.CurrentException = E;
	  System.Exception E2 = E;
	  Result = null;
	  this.FErrorMsg = E2.Message;
	  Borland.Delphi.Units.System.CurrentException = null;
	}
      return Result;
    }

    /// <summary>
    /// Saves a customer, named as an organization from CN_Serial_Name, under the company whose id
    /// is MM_Company_No in the ini file. The proxy variable starts null, so if anything before the
    /// proxy is opened throws, the finally block passes null to TObjectHelper.Free.
    /// </summary>
    public SyteLio.ObjectId CreateCustomer(string CN_Serial_No, string CN_Serial_Name, ref string MM_Customer_No)
    {
      SyteLio.Customer CustomerObj;
      SyteLio.ObjectId Result;
      SyteLio.WSCustomerSetImplService CustomerSetService = default(SyteLio.WSCustomerSetImplService);
      this.FErrorMsg = "";
      try
	{
	  try
	    {
	      if (Borland.Delphi.Units.System.WStrCmp(this.CustomerSet_WebService_URL, "") == 0)
		ReadIniFile();
	      // MM_Company_No is read from the live iniFile on each call and not cached in a field.
	      SyteLio.ObjectId objCompany = SyteLio.ObjectIdTools.construct(this.iniFile.ReadString("WelreVan", "MM_Company_No", ""));
	      CustomerSetService = OpenCustomerSetService();
	      CustomerObj = new SyteLio.Customer();
	      CustomerObj.name = SyteLio.EntityNameTools.constructOrganizationName(CN_Serial_Name);
	      CustomerObj.externalId = CN_Serial_No;
	      SyteLio.ObjectId NewObject = CustomerSetService.saveCustomer(objCompany, CustomerObj);
	      MM_Customer_No = SyteLio.ObjectIdTools.toString(NewObject);
	      Result = NewObject;
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      Result = null;
	      this.FErrorMsg = E2.Message;
	      Borland.Delphi.Units.System.CurrentException = null;
	    }
	}
      finally
	{
	  // Runs on both success and failure. The catch above swallows the error, so the null result
	  // and ErrorMsg are the only signs of failure.
	  TObjectHelper.Free(CustomerSetService);
	}
      return Result;
    }

    public SyteLio.ObjectId CreateFacility(SyteLio.ObjectId objCust, string CN_Site_Code, string CN_Site_Name, ref string MM_Facility_No)
    {
      SyteLio.Facility FacilityObj;
      SyteLio.ObjectId Result;
      SyteLio.WSFacilitySetImplService FacilitySetService = default(SyteLio.WSFacilitySetImplService);
      this.FErrorMsg = "";
      // objCust must be non-null, since ToString is called here before any try block.
      AppendWelreVanLog("Starting CreateFacility (" + objCust.ToString() + ", " + CN_Site_Code + ", " + CN_Site_Name + ", " + MM_Facility_No + ")");
      // An empty site code means there is no facility level: the customer id is returned as is, no
      // service is called, and MM_Facility_No is not changed.
      if (Borland.Delphi.Units.System.WStrCmp(CN_Site_Code, "") == 0)
	Result = objCust;
      else
	{
	  try
	    {
	      try
		{
		  if (Borland.Delphi.Units.System.WStrCmp(this.FacilitySet_WebService_URL, "") == 0)
		    ReadIniFile();
		  AppendWelreVanLog("Calling OpenFacilitySetService");
		  FacilitySetService = OpenFacilitySetService();
		  FacilityObj = new SyteLio.Facility();
		  AppendWelreVanLog("New Facility object successfully created!");
		  FacilityObj.name = SyteLio.EntityNameTools.constructOrganizationName(CN_Site_Name);
		  FacilityObj.externalId = CN_Site_Code;
		  // Saved under objCust, so the customer must already exist. GetFacilityID later finds the
		  // facility under that same customer by CN_Site_Code.
		  SyteLio.ObjectId NewObject = FacilitySetService.saveFacility(objCust, FacilityObj);
		  Result = NewObject;
		  MM_Facility_No = SyteLio.ObjectIdTools.toString(NewObject);
		}
	      catch (System.Exception E)
		{
		  Borland.Delphi.Units.System.CurrentException = E;
		  System.Exception E2 = E;
		  Result = null;
		  this.FErrorMsg = E2.Message;
		  Borland.Delphi.Units.System.CurrentException = null;
		}
	    }
	  finally
	    {
	      TObjectHelper.Free(FacilitySetService);
	    }
	}
      return Result;
    }

    /// <summary>
    /// objFacility may actually be a customer id, which is what CreateFacility returns for an empty
    /// site code. GetDepartmentID makes the same choice when looking the department up again.
    /// </summary>
    public SyteLio.ObjectId CreateDepartment(SyteLio.ObjectId objFacility, string Dept_Code, ref string MM_Department_No)
    {
      SyteLio.Department DepartmentObj;
      SyteLio.ObjectId Result;
      SyteLio.WSDepartmentSetImplService DeptSetService = default(SyteLio.WSDepartmentSetImplService);
      this.FErrorMsg = "";
      try
	{
	  try
	    {
	      if (Borland.Delphi.Units.System.WStrCmp(this.DepartmentSet_WebService_URL, "") == 0)
		ReadIniFile();
	      DeptSetService = OpenDepartmentSetService();
	      DepartmentObj = new SyteLio.Department();
	      // Name and external id both come from Dept_Code, so code CARD gives a department named
	      // CARD with externalId CARD.
	      DepartmentObj.name = SyteLio.EntityNameTools.constructOrganizationName(Dept_Code);
	      DepartmentObj.externalId = Dept_Code;
	      SyteLio.ObjectId NewObject = DeptSetService.saveDepartment(objFacility, DepartmentObj);
	      Result = NewObject;
	      MM_Department_No = SyteLio.ObjectIdTools.toString(NewObject);
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      Result = null;
	      this.FErrorMsg = E2.Message;
	      Borland.Delphi.Units.System.CurrentException = null;
	    }
	}
      finally
	{
	  TObjectHelper.Free(DeptSetService);
	}
      return Result;
    }

    /// <summary>
    /// Finds the customer whose external code is CN_Serial_No under the MM_Company_No company and
    /// returns its objectId, logging each step. The URL check is left to OpenCustomerSetService.
    /// </summary>
    public SyteLio.ObjectId GetCustomerID(string CN_Serial_No)
    {
      AppendWelreVanLog("Starting GetCustomerID (" + CN_Serial_No + ")");
      this.FErrorMsg = "";
      SyteLio.WSCustomerSetImplService CustomerSetService = default(SyteLio.WSCustomerSetImplService);
      SyteLio.ObjectId Result;
      try
	{
	  try
	    {
	      SyteLio.Customer Customer;
	      AppendWelreVanLog("GetCustomerID: Starting");
	      string strCompanyID = this.iniFile.ReadString("WelreVan", "MM_Company_No", "");
	      AppendWelreVanLog("GetCustomerID: strCompanyID = " + strCompanyID);
	      AppendWelreVanLog("GetCustomerID: Calling OpenCustomerSetService");
	      SyteLio.WSCustomerSetImplService step = OpenCustomerSetService();
	      CustomerSetService = step;
	      SyteLio.ObjectId objCompanyId = SyteLio.ObjectIdTools.construct(strCompanyID);
	      AppendWelreVanLog("svcCustomerSet.getCustomerForExternalId(" + SyteLio.ObjectIdTools.toString(objCompanyId) + ", " + CN_Serial_No + ")");
	      SyteLio.Customer step2 = CustomerSetService.getCustomerForExternalId(objCompanyId, CN_Serial_No);
	      Customer = step2;
	      AppendWelreVanLog("GetCustomerID: Temporary CustomerSet created!");
	      SyteLio.ObjectId Result2 = Customer.objectId;
	      Result = Result2;
	      AppendWelreVanLog("GetCustomerID: Closing");
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      // Of the methods here, only this lookup writes its failure to the log as well as to
	      // ErrorMsg.
	      AppendWelreVanLog("GetCustomerID: Error - " + E2.Message);
	      Result = null;
	      this.FErrorMsg = E2.Message;
	      Borland.Delphi.Units.System.CurrentException = null;
	    }
	}
      finally
	{
	  TObjectHelper.Free(CustomerSetService);
	}
      return Result;
    }

    /// <summary>
    /// Walks down the hierarchy: the customer from CN_Serial_No, then the facility from
    /// CN_Site_Code when one is given, then the department by Dept_Code under whichever of those is
    /// the parent. With an empty site code, the department is looked up directly under the
    /// customer.
    /// </summary>
    public SyteLio.ObjectId GetDepartmentID(string CN_Serial_No, string CN_Site_Code, string Dept_Code)
    {
      SyteLio.WSDepartmentSetImplService DeptSetService = default(SyteLio.WSDepartmentSetImplService);
      SyteLio.WSFacilitySetImplService FacilitySetService = default(SyteLio.WSFacilitySetImplService);
      SyteLio.ObjectId Result;
      this.FErrorMsg = "";
      try
	{
	  try
	    {
	      // GetCustomerID catches its own errors. A failed lookup returns null, leaves its message
	      // in FErrorMsg, and that null is passed on as the parent.
	      SyteLio.ObjectId objCompany = GetCustomerID(CN_Serial_No);
	      SyteLio.ObjectId objParent;
	      if (Borland.Delphi.Units.System.WStrCmp(CN_Site_Code, "") != 0)
		{
		  SyteLio.WSFacilitySetImplService step = OpenFacilitySetService();
		  FacilitySetService = step;
		  SyteLio.Facility objFacility = FacilitySetService.getFacilityForExternalId(objCompany, CN_Site_Code);
		  SyteLio.ObjectId Result2 = objFacility.objectId;
		  objParent = Result2;
		}
	      else
		{
		  SyteLio.ObjectId Result2 = objCompany;
		  objParent = Result2;
		}
	      SyteLio.WSDepartmentSetImplService step2 = OpenDepartmentSetService();
	      DeptSetService = step2;
	      SyteLio.Department DepartmentObj = DeptSetService.getDepartmentForExternalId(objParent, Dept_Code);
	      SyteLio.ObjectId Result3 = DepartmentObj.objectId;
	      Result = Result3;
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      Result = null;
	      this.FErrorMsg = E2.Message;
	      Borland.Delphi.Units.System.CurrentException = null;
	    }
	}
      finally
	{
	  // Both proxies are freed whatever path was taken; one that was never opened is still null
	  // here.
	  TObjectHelper.Free(FacilitySetService);
	  TObjectHelper.Free(DeptSetService);
	}
      return Result;
    }

    public SyteLio.ObjectId GetFacilityID(string CN_Serial_No, string CN_Site_Code)
    {
      SyteLio.WSFacilitySetImplService FacilitySetService = default(SyteLio.WSFacilitySetImplService);
      SyteLio.ObjectId Result;
      this.FErrorMsg = "";
      try
	{
	  try
	    {
	      SyteLio.ObjectId objCompany = GetCustomerID(CN_Serial_No);
	      // An empty site code returns the customer id, as CreateFacility does. Returning from
	      // inside the try still runs the finally block, where FacilitySetService is still null.
	      if (Borland.Delphi.Units.System.WStrCmp(CN_Site_Code, "") == 0)
		{
		  Result = objCompany;
		  Borland.Delphi.Units.System.CurrentException = null;
		  return Result;
		}
	      FacilitySetService = OpenFacilitySetService();
	      SyteLio.Facility objFacility = FacilitySetService.getFacilityForExternalId(objCompany, CN_Site_Code);
	      SyteLio.ObjectId Result2 = objFacility.objectId;
	      Result = Result2;
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      Result = null;
	      this.FErrorMsg = E2.Message;
	      Borland.Delphi.Units.System.CurrentException = null;
	    }
	}
      finally
	{
	  TObjectHelper.Free(FacilitySetService);
	}
      return Result;
    }

    /// <summary>
    /// All Open* methods take the same steps: reread the settings if their own URL is empty,
    /// rebuild cred from UserName and Password, build the proxy on the URL, and attach cred.
    /// PreAuthenticate lets the proxy send credentials with requests up front instead of only after
    /// an authentication challenge. The caller owns the returned proxy, and the lookup methods here
    /// free theirs in finally blocks.
    /// </summary>
    public SyteLio.WSAuthorSetImplService OpenAuthorSetService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.AuthorSet_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSAuthorSetImplService Result = new SyteLio.WSAuthorSetImplService(this.AuthorSet_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    public SyteLio.WSAuthorControlImplService OpenAuthorControlService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.AuthorControl_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSAuthorControlImplService Result = new SyteLio.WSAuthorControlImplService(this.AuthorControl_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    /// <summary>
    /// Each step is logged to WelreVanFunc.log, including the service URL.
    /// </summary>
    public SyteLio.WSCustomerSetImplService OpenCustomerSetService()
    {
      SyteLio.WSCustomerSetImplService Result;
      
	  AppendWelreVanLog("OpenCustomerSetService: Starting");
      if (Borland.Delphi.Units.System.WStrCmp(this.CustomerSet_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      AppendWelreVanLog("OpenCustomerSetService: Credential have been set.");
      AppendWelreVanLog("OpenCustomerSetService: Calling WSCustomerSetImplService(" + this.CustomerSet_WebService_URL + ")");
      // The URL is logged before the proxy is built, so the endpoint in use shows in the log even
      // if construction throws.
      Result = new SyteLio.WSCustomerSetImplService(this.CustomerSet_WebService_URL);
      AppendWelreVanLog("OpenCustomerSetService: CustomerSetService successfully created");
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      AppendWelreVanLog("OpenCustomerSetService: Credentials accepted");
      AppendWelreVanLog("OpenCustomerSetService: Closing");
      return Result;
    }

    public SyteLio.WSDepartmentSetImplService OpenDepartmentSetService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.DepartmentSet_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSDepartmentSetImplService Result = new SyteLio.WSDepartmentSetImplService(this.DepartmentSet_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    public SyteLio.WSFacilitySetImplService OpenFacilitySetService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.FacilitySet_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSFacilitySetImplService Result = new SyteLio.WSFacilitySetImplService(this.FacilitySet_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    public SyteLio.WSJobControlImplService OpenJobControlService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.JobControl_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSJobControlImplService Result = new SyteLio.WSJobControlImplService(this.JobControl_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    /// <summary>
    /// Unlike the other Open* methods, this one leaves PreAuthenticate at its default for the media
    /// proxy.
    /// </summary>
    public SyteLio.MediaTools OpenMediaService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.Media_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.MediaTools Result = new SyteLio.MediaTools(this.Media_WebService_URL);
      Result.Credentials = this.cred;
      return Result;
    }

    public SyteLio.WSDocumentModelRepositoryImplService OpenDocumentModelService()
    {
      if (Borland.Delphi.Units.System.WStrCmp(this.DocumentModel_WebService_URL, "") == 0)
	ReadIniFile();
      this.cred = new System.Net.NetworkCredential(this.UserName, this.Password);
      SyteLio.WSDocumentModelRepositoryImplService Result = new SyteLio.WSDocumentModelRepositoryImplService(this.DocumentModel_WebService_URL);
      Result.Credentials = this.cred;
      Result.PreAuthenticate = true;
      return Result;
    }

    /// <summary>
    /// Returns true when an author profile with CN_Provider_Code exists under the site's facility,
    /// or under the customer when the site code is empty. A failure whose message contains
    /// NoSuchElement counts as not found and gives false. Any other exception is rethrown to the
    /// caller after the proxy is freed. FErrorMsg is not set here.
    /// </summary>
    public bool ProviderExists(string CN_Serial_No, string CN_Site_Code, string CN_Provider_Code)
    {
      SyteLio.WSAuthorSetImplService AuthorSetService = default(SyteLio.WSAuthorSetImplService);
      bool Result;
      try
	{
	  try
	    {
	      SyteLio.ObjectId objFacility = GetFacilityID(CN_Serial_No, CN_Site_Code);
	      AuthorSetService = OpenAuthorSetService();
	      // Only whether this call throws matters; reaching the next line is what proves the
	      // profile exists.
	      SyteLio.AuthorProfile CurrentProfile = AuthorSetService.getAuthorProfileForExternalId(objFacility, CN_Provider_Code);
	      Result = true;
	    }
	  catch (System.Exception E)
	    {
	      Borland.Delphi.Units.System.CurrentException = E;
	      System.Exception E2 = E;
	      // Pos is 1-based and returns 0 when the text is absent, so a message of "x NoSuchElement
	      // y" gives 3, which counts as a match.
	      if (Borland.Delphi.Units.System.Pos("NoSuchElement", E2.Message) > 0)
		Result = false;
	      else
		throw;
	    }
	}
      finally
	{
	  TObjectHelper.Free(AuthorSetService);
	}
      return Result;
    }

    /// <summary>
    /// Checks only that both tag texts appear somewhere; it does not check their order, nesting or
    /// well-formedness. The opening test omits "&gt;" so that a tag carrying attributes also
    /// matches. Failure throws WelreVanError.
    /// </summary>
    public void VerifyDocModel(string DocModelContents)
    {
      // Pos returns 0 for absent text, so a result below 1 means the tag text is missing.
      if (Borland.Delphi.Units.System.Pos("<documentModelObject", DocModelContents) < 1)
	throw new WelreVanError("VerifyDocModel: DocModel is missing <documentModelObject");
      if (Borland.Delphi.Units.System.Pos("</documentModelObject>", DocModelContents) < 1)
	throw new WelreVanError("VerifyDocModel: DocModel is missing </documentModelObject>");
    }
    /// <summary>
    /// Initializes the uWelreVanFunc unit before the form class is first used.
    /// </summary>
    static uWelreVanFunctions()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunc.Units.uWelreVanFunc).TypeHandle);
    }
}

}

#pragma warning restore 1591
