/*
 * Walks the caches in an order where later steps use ids found by earlier ones: the service
 * catalog yields the company and a vocabulary service, the catalog yields the customer and the
 * normal-text and written-form services, and a facility saved under the customer then holds the
 * author. Repeated calls with the same arguments are printed under a cached label, and only a
 * SoapException from the last lookup is caught; any other failure ends the program.
 */
using System;
using System.Web.Services.Protocols;
using SyteLio;
using SyteLio.ServerAccess;

namespace ServerAccessExample
{
	/// <summary>
	/// Does a caller's part for the SyteLio.ServerAccess caches: builds each cache against the
	/// services below the url given and calls its operations once, printing what comes back.
	///   ServerAccess.exe http://127.0.0.1:PORT/cds/services [user] [password]
	/// </summary>
	class Program
	{
		static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: ServerAccess.exe <services url> [user] [password]");
				return 2;
			}
			// Trimming and re-adding the slash means a url given with or without trailing slashes
			// ends in exactly one before a service name such as Catalog is appended.
			string url = args[0].TrimEnd('/') + "/";
			// Without further arguments the user is "user" and the password is empty.
			string user = args.Length > 1 ? args[1] : "user";
			string pwd = args.Length > 2 ? args[2] : "";

			// ServiceCatalogServiceCache (the older BLWebService proxy)
			ServiceCatalogServiceCache serviceCatalog = new ServiceCatalogServiceCache(url + "ServiceCatalog", user, pwd);
			BLWebService.ObjectId company = serviceCatalog.getCompanyObjectId();
			Console.WriteLine("company: " + ObjectIdTools.toString(company));
			BLWebService.ContentDescriptor[] at = serviceCatalog.getDataPartitionContentAt(company);
			Print("content at company", at);
			// The call is repeated with the same company and labelled cached, then made through
			// the BypassCache variant, so the three lines can be compared.
			Print("content at company (cached)", serviceCatalog.getDataPartitionContentAt(company));
			Print("content at company (bypass)", serviceCatalog.getDataPartitionContentAtBypassCache(company));
			Print("content below company", serviceCatalog.getDataPartitionContentBelow(company));
			Print("partitions at company", serviceCatalog.listDataPartitionsAt(company));
			// The first argument is null here and "Text" further down; listMultipleServicesBelow
			// takes several such names at once.
			Print("services at company", serviceCatalog.listServicesAt(null, company));
			Print("services below company", serviceCatalog.listServicesBelow(null, company));
			Print("services below company, \"Text\"", serviceCatalog.listServicesBelow("Text", company));
			Print("NormalText and Vocabulary services below company", serviceCatalog.listMultipleServicesBelow(new string[] { "NormalText", "Vocabulary" }, company));
			// Indexing with [0] assumes at least one Vocabulary service below the company; an
			// empty array throws IndexOutOfRangeException.
			BLWebService.ObjectId vocabularyService = serviceCatalog.listServicesBelow("Vocabulary", company)[0];

			// CatalogServiceCache
			CatalogServiceCache catalog = new CatalogServiceCache(url + "Catalog", user, pwd);
			// The company id is carried from the BLWebService ObjectId type to SyteLio's through
			// its string form.
			ObjectId companyId = ObjectIdTools.construct(ObjectIdTools.toString(company));
			// The first data partition at the company is taken as the customer under which the
			// facility is saved.
			ObjectId customer = catalog.listDataPartitionsAt(companyId)[0];
			Console.WriteLine("customer: " + ObjectIdTools.toString(customer));
			Print("content below company", catalog.getDataPartitionContentBelow(companyId));
			Print("services at customer", catalog.listServicesAt(null, customer));
			Print("all services below company", catalog.listAllServicesBelow(null, companyId));
			ObjectId normalTextRepository = catalog.listServicesBelow("NormalText", companyId)[0];
			ObjectId writtenFormService = catalog.listServicesBelow("WrittenFormModel", companyId)[0];
			Print("NormalText services below company (cached)", catalog.listServicesBelow("NormalText", companyId));

			// FacilitySetServiceCache
			FacilitySetServiceCache facilities = new FacilitySetServiceCache(url + "FacilitySet", user, pwd);
			Facility facility = new Facility();
			facility.externalId = "F1";
			facility.name = EntityNameTools.constructOrganizationName("North Site");
			// The saved facility's id is then used to read it back, to find it by external id F1
			// and to rename F1 to F2.
			ObjectId facilityId = facilities.saveFacility(customer, facility);
			Console.WriteLine("saved facility: " + ObjectIdTools.toString(facilityId));
			Console.WriteLine("facility: " + facilities.getFacility(facilityId).name.organization);
			Console.WriteLine("facility F1: " + ObjectIdTools.toString(facilities.getFacilityForExternalId(customer, "F1").objectId));
			Console.WriteLine("renamed F1 to F2: " + ObjectIdTools.toString(facilities.updateExternalId(customer, "F1", "F2")));
			Print("facilities of customer", facilities.listContent(customer));
			Print("facilities of customer (cached)", facilities.listContent(customer));

			// AuthorServiceCache
			AuthorServiceCache authors = new AuthorServiceCache(url + "AuthorSet", url + "AuthorControl", user, pwd);
			AuthorProfile profile = new AuthorProfile();
			profile.externalId = "P1";
			profile.name = EntityNameTools.construct("Ann", "B", "Smith", "Dr");
			ObjectId authorId = authors.saveAuthorProfile(facilityId, profile);
			Console.WriteLine("saved author: " + ObjectIdTools.toString(authorId));
			Console.WriteLine("author P1: " + authors.getAuthorProfileForExternalId(facilityId, "P1").name.given);
			Console.WriteLine("author: " + authors.getAuthorProfile(authorId).name.family);
			Console.WriteLine("author (cached): " + authors.getAuthorProfile(authorId).name.family);
			Console.WriteLine("renamed P1 to P2: " + ObjectIdTools.toString(authors.updateExternalId(facilityId, "P1", "P2")));
			Print("authors of facility", authors.listContent(facilityId));
			// The facility's list cache, passed the id's string form, is marked outdated before
			// listAuthorContent reads the list.
			authors.outdateListContentCache(ObjectIdTools.toString(facilityId));
			AuthorDescriptor[] authorList = authors.listAuthorContent(facilityId);
			authors.setAuthorStatus(facilityId, authorId, AuthorStatus.Veteran);
			// authorList was read before setAuthorStatus, so this prints the status of the first
			// entry as listed at that time.
			Console.WriteLine("author status: " + authorList[0].authorStatus);
			authors.deleteAuthorProfile(authorId);
			Print("authors of facility after delete", authors.listContent(facilityId));

			// NormalTextRepositoryServiceCache
			ServerAccessConfigDialog.getSingleton().Customer = ObjectIdTools.toString(customer);
			ServerAccessConfigDialog.getSingleton().CatalogUrl = url + "Catalog";
			ServerAccessConfigDialog.getSingleton().UserName = user;
			ServerAccessConfigDialog.getSingleton().Password = pwd;
			NormalTextRepositoryServiceCache normalTexts = new NormalTextRepositoryServiceCache(url + "NormalTextRepository", user, pwd);
			Console.WriteLine("has normal text repository: " + normalTexts.hasNormalTextRepository(normalTextRepository));
			NormalText text = new NormalText();
			text.content = "Chest clear.";
			ObjectId textId = normalTexts.saveNormalText(normalTextRepository, text);
			Console.WriteLine("normal text: " + normalTexts.getNormalText(textId).content);
			Print("normal texts", normalTexts.listContent(normalTextRepository));
			Console.WriteLine("bundle: " + ObjectIdTools.toString(normalTexts.buildBundle(normalTextRepository).objectId));
			normalTexts.deleteNormalText(textId);
			Print("normal texts after delete", normalTexts.listContent(normalTextRepository));

			// VocabularyCache
			VocabularyCache vocabulary = new VocabularyCache(url + "Vocabulary", user, pwd);
			BLWebService.VocabularyEntry entry = new BLWebService.VocabularyEntry();
			entry.code = "WT1";
			entry.codeSystem = "WorktypeContext";
			entry.displayName = "Letter";
			vocabulary.saveVocabularyEntries(vocabularyService, "WorktypeContext", new BLWebService.VocabularyEntry[] { entry });
			// getContent, getCodedValues and getCodedValuesLocal all read the WorktypeContext
			// entries saved just above; [0] assumes the list is not empty.
			Console.WriteLine("vocabulary entries: " + vocabulary.getContent(vocabularyService, "WorktypeContext").Length);
			Console.WriteLine("coded values: " + vocabulary.getCodedValues(vocabularyService, "WorktypeContext")[0].displayName);
			Console.WriteLine("local coded values: " + vocabulary.getCodedValuesLocal(vocabularyService, "WorktypeContext").Length);
			BLWebService.SimpleCode code = new BLWebService.SimpleCode();
			code.code = "WT1";
			code.codeSystem = "WorktypeContext";
			Console.WriteLine("vocabulary entry WT1: " + vocabulary.getVocabularyEntry(vocabularyService, code).displayName);

			// WrittenFormModelServiceCache
			WrittenFormModelServiceCache writtenForms = new WrittenFormModelServiceCache(url + "WrittenFormModelService", user, pwd);
			// The model is installed, read back in two forms and then applied to one input line
			// along with a second string.
			writtenForms.installWrittenFormModel(writtenFormService, "two=2");
			Console.WriteLine("written form model: " + writtenForms.retrieveWrittenFormModel(writtenFormService));
			Console.WriteLine("hierarchical model: " + writtenForms.retrieveHierarchicalWrittenFormModel(writtenFormService));
			Console.WriteLine("applied: " + writtenForms.apply(writtenFormService, new string[] { "take two tablets" }, "tablets=tabs"));

			// an unknown id: the fault as the cache hands it on
			try
			{
				// The id is built from a fixed string; only SoapException is caught, so any other
				// exception type ends the program.
				facilities.getFacility(ObjectIdTools.construct("1.2.3:404"));
			}
			catch (SoapException e)
			{
				Console.WriteLine("unknown facility: " + e.Message);
			}
			return 0;
		}

		/// <summary>
		/// Array covariance lets each typed result array be passed as object[]; a null list prints
		/// (none).
		/// </summary>
		static void Print(string what, object[] list)
		{
			Console.Write(what + ":");
			if (list == null)
				Console.Write(" (none)");
			else
				foreach (object o in list)
				{
					// Items are written by type: ObjectIds and most descriptors as the id's string
					// form, the BLWebService ContentDescriptor as its externalId; an item of any
					// other type adds nothing to the line.
					if (o is ObjectId)
						Console.Write(" " + ObjectIdTools.toString((ObjectId)o));
					else if (o is BLWebService.ObjectId)
						Console.Write(" " + ObjectIdTools.toString((BLWebService.ObjectId)o));
					else if (o is ContentDescriptor)
						Console.Write(" " + ObjectIdTools.toString(((ContentDescriptor)o).objectId));
					else if (o is BLWebService.ContentDescriptor)
						Console.Write(" " + ((BLWebService.ContentDescriptor)o).externalId);
					else if (o is NormalTextDescriptor)
						Console.Write(" " + ObjectIdTools.toString(((NormalTextDescriptor)o).objectId));
				}
			// The line ends even when nothing was written, so each call prints exactly one line.
			Console.WriteLine();
		}
	}
}
