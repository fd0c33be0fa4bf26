/*
 * Wraps web service proxies that build and look up a chain of records: a company, then customers,
 * optional facilities, departments and author profiles. The constructor reads GlobalSettings.ini
 * from a root folder into the URL, login and path fields, and keeps the TIniFile for later reads
 * of MM_Company_No. Each Open*Service method reloads the file if its URL is empty, attaches a
 * fresh NetworkCredential and returns a new proxy. The Create* and Get* methods clear FErrorMsg
 * and call one or more proxies. On any exception they store its message and return null instead of
 * throwing, so callers test the result and then read ErrorMsg.
 */
using System;
using System.Drawing;
using System.Net;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using SyteLio;
using Borland.Vcl;

namespace uWelreVanFunc
{
	[TUnitName("uWelreVanFunc")]
	public class uWelreVanFunctions : System.Windows.Forms.Form
	{
		/// <summary>
		/// Class reference for this form. Its static constructor creates the shared Instance and
		/// forces the form's class constructor, and Instantiate builds a form from a root path.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : TClass
		{
			public static MetaClass Instance;

			public MetaClass()
			{
				FInstanceTypeHandle = typeof(uWelreVanFunctions).TypeHandle;
			}

			static MetaClass()
			{
				Instance = new MetaClass();
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunctions).TypeHandle);
			}

			virtual public Object Instantiate([In] String strRootPath)
			{
				return new uWelreVanFunctions(strRootPath);
			}
		}

		/// <summary>
		/// Service URLs filled by ReadIniFile. If one of them is empty, the matching Open*Service
		/// method reads the file again.
		/// </summary>
		internal String JobControl_WebService_URL;
		internal String Media_WebService_URL;
		internal String AuthorSet_WebService_URL;
		internal String AuthorControl_WebService_URL;
		internal String FacilitySet_WebService_URL;
		internal String CustomerSet_WebService_URL;
		internal String DepartmentSet_WebService_URL;
		internal String DocumentModel_WebService_URL;
		internal String UserName;
		internal String Password;
		internal String JobsPath;
		internal String StatusPath;
		internal String ReviewedPath;
		/// <summary>
		/// Holds the credential from the most recent Open*Service call; each call replaces it.
		/// </summary>
		internal ICredentials cred;
		/// <summary>
		/// A new object is created on every ReadIniFile call, and it is freed when the form closes.
		/// CreateCustomer and GetCustomerID read MM_Company_No through it.
		/// </summary>
		internal Borland.Vcl.TIniFile iniFile;
		/// <summary>
		/// GlobalSettings.ini is appended to this by plain concatenation, so the path needs its own
		/// trailing separator.
		/// </summary>
		internal String strPath;
		
		/// <summary>
		/// Holds the message of the last exception caught by a Create* or Get* method. It is reset
		/// to empty at the start of each of those methods.
		/// </summary>
		internal String FErrorMsg;

		[Browsable(true)]
		public String ErrorMsg
		{
			get
			{
				return FErrorMsg;
			}
		}

		private System.ComponentModel.IContainer components = null;
		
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
		
		private void uWelreVanFunctions_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			iniFile.Free();
		}
		
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && (components != null)) components.Dispose();
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Loads every setting from the WelreVan section, with an empty string for any absent key.
		/// Because a missing URL stays empty, later Open*Service calls for that service reread the
		/// file each time.
		/// </summary>
		internal void ReadIniFile()
		{
			iniFile = new TIniFile(strPath + "GlobalSettings.ini");
			Media_WebService_URL = iniFile.ReadString("WelreVan", "Media_WebService_URL", "");
			JobControl_WebService_URL = iniFile.ReadString("WelreVan", "JobControl_WebService_URL", "");
			AuthorSet_WebService_URL = iniFile.ReadString("WelreVan", "AuthorSet_WebService_URL", "");
			AuthorControl_WebService_URL = iniFile.ReadString("WelreVan", "AuthorControl_WebService_URL", "");
			FacilitySet_WebService_URL = iniFile.ReadString("WelreVan", @"FacilitySet_WebService_URL ", "");
			CustomerSet_WebService_URL = iniFile.ReadString("WelreVan", @"CustomerSet_WebService_URL ", "");
			DepartmentSet_WebService_URL = iniFile.ReadString("WelreVan", "DepartmentSet_WebService_URL", "");
			DocumentModel_WebService_URL = iniFile.ReadString("WelreVan", "DocumentModel_WebService_URL", "");
			UserName = iniFile.ReadString("WelreVan", "UserName", "");
			Password = iniFile.ReadString("WelreVan", "Password", "");
			JobsPath = iniFile.ReadString("WelreVan", "JobsPath", "");
			StatusPath = iniFile.ReadString("WelreVan", "StatusPath", "");
			ReviewedPath = iniFile.ReadString("WelreVan", "ReviewedPath", "");
		}

		/// <summary>
		/// strPath must be set before ReadIniFile runs, because the file name is built from it. For
		/// example, a root of C:\Data\ gives C:\Data\GlobalSettings.ini.
		/// </summary>
		public uWelreVanFunctions(String strRootPath)
		{
			//
			// Required for Windows Forms Designer support
			//
			InitializeComponent();
			strPath = strRootPath;
			ReadIniFile();
		}
		
		/// <summary>
		/// Saves an author profile under objDepartment, using the provider code as its external id
		/// and a name built from the four name parts. Returns the saved id and passes its string
		/// form out through MM_Provider_Code, or returns null with ErrorMsg set.
		/// </summary>
		public ObjectId CreateAuthorProfile(ObjectId objDepartment, String strCN_Provider_Code, String strProvider_FName, String strProvider_MInit, String strProvider_LName, String strProvider_Title, ref Object MM_Provider_Code)
		{
			FErrorMsg = "";
			AuthorProfile objAuthorProfile;
			ObjectId MM_Department_No, Result;
			WSAuthorSetImplService objService = null;

			try
			{
				if (String.IsNullOrEmpty(AuthorSet_WebService_URL))
				{
					ReadIniFile();
				}
				objService = OpenAuthorSetService();

				objAuthorProfile = new SyteLio.AuthorProfile();
				objAuthorProfile.externalId = strCN_Provider_Code;
				objAuthorProfile.name = EntityNameTools.construct(strProvider_FName, strProvider_MInit, strProvider_LName, strProvider_Title);

				MM_Department_No = objService.saveAuthorProfile(objDepartment, objAuthorProfile);
				Result = MM_Department_No;
				MM_Provider_Code = ObjectIdTools.toString(MM_Department_No);
			}
			catch (Exception e)
			{
				Result = null;
				FErrorMsg = e.Message;
			}

			return Result;
		}
		
		/// <summary>
		/// Saves a customer under the company id taken from MM_Company_No, naming it from
		/// CN_Serial_Name with CN_Serial_No as its external id. The finally block frees the proxy
		/// whether the save succeeds or fails.
		/// </summary>
		public ObjectId CreateCustomer(String CN_Serial_No, String CN_Serial_Name, ref String MM_Customer_No)
		{
			FErrorMsg = "";
			Customer objCustomer;
			ObjectId MM_Company_No, MM_Customer_No_Object, Result;
			WSCustomerSetImplService objCustomerService = null;

			try
			{
				if (String.IsNullOrEmpty(CustomerSet_WebService_URL))
				{
					ReadIniFile();
				}

				// WelreVan's Company ID, the Parent of the Customer objects
				String strCompanyID = iniFile.ReadString("WelreVan", "MM_Company_No", "");
				MM_Company_No = ObjectIdTools.construct(strCompanyID);

				objCustomerService = OpenCustomerSetService();

				objCustomer = new SyteLio.Customer();
				objCustomer.name = EntityNameTools.constructOrganizationName(CN_Serial_Name);
				objCustomer.externalId = CN_Serial_No;

				MM_Customer_No_Object = objCustomerService.saveCustomer(
					MM_Company_No, objCustomer);
				MM_Customer_No = ObjectIdTools.toString(MM_Customer_No_Object);
				Result = MM_Customer_No_Object;
			}
			catch (Exception e)
			{
				Result = null;
				FErrorMsg = e.Message;
			}
			finally
			{
				TObjectHelper.Free(objCustomerService);
			}

			return Result;
		}
		
		/// <summary>
		/// Facilities are optional. With an empty site code no service is called, objCust is
		/// returned as the parent for later steps, and MM_Facility_No keeps its incoming value.
		/// This matches GetFacilityID.
		/// </summary>
		public ObjectId CreateFacility(ObjectId objCust, String CN_Site_Code, String CN_Site_Name, ref String MM_Facility_No)
		{
			FErrorMsg = "";
			Facility objFacility;
			ObjectId MM_Facility_No_Object, Result;
			WSFacilitySetImplService objService = null;

			if (String.IsNullOrEmpty(CN_Site_Code))
			{
				Result = objCust;
			}
			else
			{
				try
				{
					if (String.IsNullOrEmpty(FacilitySet_WebService_URL))
					{
						ReadIniFile();
					}
					objService = OpenFacilitySetService();

					objFacility = new SyteLio.Facility();
					objFacility.name = EntityNameTools.constructOrganizationName(CN_Site_Name);
					objFacility.externalId = CN_Site_Code;

					MM_Facility_No_Object = objService.saveFacility(objCust, objFacility);
					Result = MM_Facility_No_Object;
					MM_Facility_No = ObjectIdTools.toString(MM_Facility_No_Object);
				}
				catch (Exception e)
				{
					Result = null;
					FErrorMsg = e.Message;
				}
				finally
				{
					TObjectHelper.Free(objService);
				}
			}

			return Result;
		}
		
		/// <summary>
		/// Dept_Code is used as both the name and the external id, so GetDepartmentID later finds
		/// the department by that same code under objFacility. That parent is a customer id when
		/// there is no facility.
		/// </summary>
		public ObjectId CreateDepartment(ObjectId objFacility, String Dept_Code, ref String MM_Department_No)
		{
			FErrorMsg = "";
			Department objDept;
			ObjectId MM_Department_No_Object, Result;
			WSDepartmentSetImplService objService = null;

			try
			{
				if (String.IsNullOrEmpty(DepartmentSet_WebService_URL))
				{
					ReadIniFile();
				}
				objService = OpenDepartmentSetService();

				objDept = new SyteLio.Department();
				objDept.name = EntityNameTools.constructOrganizationName(Dept_Code);
				objDept.externalId = Dept_Code;

				MM_Department_No_Object = objService.saveDepartment(objFacility, objDept);
				Result = MM_Department_No_Object;
				MM_Department_No = ObjectIdTools.toString(MM_Department_No_Object);
			}
			catch (Exception e)
			{
				Result = null;
				FErrorMsg = e.Message;
			}
			finally
			{
				TObjectHelper.Free(objService);
			}
 
			return Result;
		}
		
		/// <summary>
		/// Looks up a customer by external id under the company id. It reads iniFile directly,
		/// relying on the ReadIniFile call made in the constructor.
		/// </summary>
		public ObjectId GetCustomerID(String CN_Serial_No)
		{
			FErrorMsg = "";
			WSCustomerSetImplService objCustomerService = null;

			try
			{
				// Get ID number of this company when setting up Profile
				String strCompanyID = iniFile.ReadString("WelreVan", "MM_Company_No", "");

				objCustomerService = OpenCustomerSetService();
				ObjectId CompanyID = ObjectIdTools.construct(strCompanyID);
				SyteLio.Customer objCustomer = objCustomerService.getCustomerForExternalId(CompanyID, CN_Serial_No);
				ObjectId MM_Customer_No = objCustomer.objectId;
				return MM_Customer_No;
			}
			catch (Exception e)
			{
				FErrorMsg = e.Message;
				return null;
			}
			finally
			{
				// Runs after the return value has been computed, so the proxy is freed on both the
				// success path and the error path.
				TObjectHelper.Free(objCustomerService);
			}
		}
		
		/// <summary>
		/// Follows the same chain as the Create* methods: the customer by serial number, then the
		/// facility only when a site code is given, then the department by code under whichever
		/// parent was found. A failed customer lookup sets FErrorMsg and yields a null parent
		/// rather than an exception, so this walk continues past it.
		/// </summary>
		public ObjectId GetDepartmentID(String CN_Serial_No, String CN_Site_Code, String Dept_Code)
		{
			FErrorMsg = "";
			WSDepartmentSetImplService objDeptService = null;
			WSFacilitySetImplService objFacilityService = null;

			try
			{
				ObjectId Parent_ID = GetCustomerID(CN_Serial_No);
				if (!String.IsNullOrEmpty(CN_Site_Code))
				{
					objFacilityService = OpenFacilitySetService();
					Facility objFacility = objFacilityService.getFacilityForExternalId(Parent_ID, CN_Site_Code);
					Parent_ID = objFacility.objectId;
				}
				objDeptService = OpenDepartmentSetService();
				Department objDepartment = objDeptService.getDepartmentForExternalId(Parent_ID, Dept_Code);
				ObjectId MM_Department = objDepartment.objectId;
				return MM_Department;
			}
			catch (Exception e)
			{
				FErrorMsg = e.Message;
				return null;
			}
			finally
			{
				// When CN_Site_Code is empty, objFacilityService is never opened and is still null
				// at this point.
				TObjectHelper.Free(objFacilityService);
				TObjectHelper.Free(objDeptService);
			}
		}
		
		/// <summary>
		/// Returns the customer id itself when CN_Site_Code is empty, as CreateFacility does, so
		/// the result can serve as a parent id in either case.
		/// </summary>
		public ObjectId GetFacilityID(String CN_Serial_No, String CN_Site_Code)
		{
			FErrorMsg = "";
			WSFacilitySetImplService objFacilityService = null;

			try
			{
				ObjectId CN_Serial_No_ID = GetCustomerID(CN_Serial_No);
				if (String.IsNullOrEmpty(CN_Site_Code))
				{
					return CN_Serial_No_ID;
				}
				else
				{
					objFacilityService = OpenFacilitySetService();
					Facility objFacility = objFacilityService.getFacilityForExternalId(CN_Serial_No_ID, CN_Site_Code);
					ObjectId MM_Facility_No = objFacility.objectId;
					return MM_Facility_No;
				}
			}
			catch (Exception e)
			{
				FErrorMsg = e.Message;
				return null;
			}
			finally
			{
				TObjectHelper.Free(objFacilityService);
			}
		}
		
		/// <summary>
		/// Every call builds a new proxy, which the methods in this class free when done.
		/// PreAuthenticate has the client send the credentials up front instead of waiting for an
		/// authentication challenge.
		/// </summary>
		public WSAuthorSetImplService OpenAuthorSetService()
		{
			if (String.IsNullOrEmpty(AuthorSet_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSAuthorSetImplService Result = new WSAuthorSetImplService(AuthorSet_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}

		public WSAuthorControlImplService OpenAuthorControlService()
		{
			if (String.IsNullOrEmpty(AuthorControl_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSAuthorControlImplService result = new WSAuthorControlImplService(AuthorControl_WebService_URL);
			result.Credentials = cred;
			result.PreAuthenticate = true;
			return result;
		}

		public WSCustomerSetImplService OpenCustomerSetService()
		{
			if (String.IsNullOrEmpty(CustomerSet_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSCustomerSetImplService Result = new WSCustomerSetImplService(CustomerSet_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}
		
		public WSDepartmentSetImplService OpenDepartmentSetService()
		{
			if (String.IsNullOrEmpty(DepartmentSet_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSDepartmentSetImplService Result = new WSDepartmentSetImplService(DepartmentSet_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}
		
		public WSFacilitySetImplService OpenFacilitySetService()
		{
			if (String.IsNullOrEmpty(FacilitySet_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSFacilitySetImplService Result = new WSFacilitySetImplService(FacilitySet_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}
		
		public WSJobControlImplService OpenJobControlService()
		{
			if (String.IsNullOrEmpty(JobControl_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSJobControlImplService Result = new WSJobControlImplService(JobControl_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}
		
		/// <summary>
		/// Set up like the other proxies, except that PreAuthenticate is not set.
		/// </summary>
		public MediaTools OpenMediaService()
		{
			if (String.IsNullOrEmpty(Media_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			MediaTools Result = new MediaTools(Media_WebService_URL);
			Result.Credentials = cred;
			return Result;
		}
		
		public WSDocumentModelRepositoryImplService OpenDocumentModelService()
		{
			if (String.IsNullOrEmpty(DocumentModel_WebService_URL))
			{
				ReadIniFile();
			}
			cred = new NetworkCredential(UserName,Password);
			WSDocumentModelRepositoryImplService Result = new WSDocumentModelRepositoryImplService(DocumentModel_WebService_URL);
			Result.Credentials = cred;
			Result.PreAuthenticate = true;
			return Result;
		}
		
		/// <summary>
		/// Reports whether a profile with CN_Provider_Code exists under the id from GetFacilityID.
		/// Not-found is recognised only by an exception whose message contains NoSuchElement, which
		/// returns false. Any other exception is rethrown, and FErrorMsg is not cleared first.
		/// </summary>
		public Boolean ProviderExists(String CN_Serial_No, String CN_Site_Code, String CN_Provider_Code)
		{
			WSAuthorSetImplService objService = null;
			
			try
			{
				ObjectId FacilityID = GetFacilityID(CN_Serial_No, CN_Site_Code);
				objService = OpenAuthorSetService();
				AuthorProfile objProfile = objService.getAuthorProfileForExternalId(FacilityID, CN_Provider_Code);
				return true;
			}
			catch (Exception e)
			{
				// Pos gives the 1-based index of the substring, or 0 when it is absent, so > 0
				// means the text occurs anywhere in the message.
				if (Borland.Delphi.Units.System.Pos("NoSuchElement", e.Message) > 0)
				{
					return false;
				}
				throw;
			}
			finally
			{
				TObjectHelper.Free(objService);
			}
		}

		/// <summary>
		/// Checks only that the opening and closing tags both occur somewhere in the text, not
		/// their order or whether the XML is well formed. For example, text with
		/// &lt;documentModelObject&gt; but no closing tag passes the first test and fails the
		/// second.
		/// </summary>
		public void VerifyDocModel(String DocModelContents)
		{
			if (Borland.Delphi.Units.System.Pos("<documentModelObject", DocModelContents) < 1)
			{
				throw new WelreVanError("VerifyDocModel: DocModel is missing <documentModelObject");
			}
			if (Borland.Delphi.Units.System.Pos("</documentModelObject>", DocModelContents) < 1)
			{
				throw new WelreVanError("VerifyDocModel: DocModel is missing </documentModelObject>");
			}
		}
		/// <summary>
		/// Forces the uWelreVanFunc unit's class constructor to run before this form is used.
		/// </summary>
		static uWelreVanFunctions()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunc.Units.uWelreVanFunc).TypeHandle);
		}
	}
}
