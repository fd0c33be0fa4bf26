/*
 * Tests the SyteLio.ServerAccess caches against a local CdsServer loaded with a small hierarchy:
 * company 1, customer 2, facility 3, and two services under the customer. Each cache wraps one or
 * two service URLs with a user and password. server_.Requests counts the lines the server prints,
 * one per request, which lets a test show that a repeated read was answered from the cache while
 * saves, status changes and bypassed reads still reach the server. Each test gets a fresh server,
 * but the ServerAccessConfigDialog settings are set through a static accessor.
 */
using System;
using System.Web.Services.Protocols;
using SyteLio.ServerAccess;
using Xunit;

namespace SyteLio.Tests
{
	/// <summary>
	/// The SyteLio.ServerAccess caches against the stand-in server: what they return, that saves
	/// reach the server, and that a cached read makes no second request.
	/// </summary>
	public class ServerAccessTests : IDisposable
	{
		const string Seed =
			"<cds root='1.2.3'>" +
			"<company id='1'><externalId>C1</externalId></company>" +
			"<customer id='2' parent='1'><externalId>S1</externalId></customer>" +
			"<facility id='3' parent='2'><externalId>F1</externalId></facility>" +
			"<service id='7~NormalText' root='1.2.3.7' parent='2'/>" +
			"<service id='8~Vocabulary' parent='2'/>" +
			"</cds>";

		private readonly CdsServerProcess server_ = new CdsServerProcess(Seed);
		private readonly ObjectId company_ = ObjectIdTools.construct("1.2.3:1");
		private readonly ObjectId customer_ = ObjectIdTools.construct("1.2.3:2");
		private readonly ObjectId facility_ = ObjectIdTools.construct("1.2.3:3");

		public void Dispose()
		{
			server_.Dispose();
		}

		/// <summary>
		/// Builds the BLWebService ObjectId, which is a different type from ObjectId and is taken
		/// by VocabularyCache and ServiceCatalogServiceCache.
		/// </summary>
		private static BLWebService.ObjectId OldId(string root, string extension)
		{
			BLWebService.ObjectId oid = new BLWebService.ObjectId();
			oid.root = root;
			oid.extension = extension;
			return oid;
		}

		[Fact]
		public void AuthorServiceCacheSavesCachesProfilesAndPatchesTheStatusOfACachedListing()
		{
			AuthorServiceCache authors = new AuthorServiceCache(server_.Url("AuthorSet"), server_.Url("AuthorControl"), "u", "p");
			AuthorProfile profile = new AuthorProfile();
			profile.externalId = "P1";
			ObjectId author = authors.saveAuthorProfile(facility_, profile);

			// Two reads of the same profile make only one server request.
			Assert.Equal("P1", authors.getAuthorProfile(author).externalId);
			Assert.Equal("P1", authors.getAuthorProfile(author).externalId);
			Assert.Equal(1, server_.Requests("AuthorSet getAuthorProfile"));

			AuthorDescriptor[] listed = authors.listAuthorContent(facility_);
			authors.setAuthorStatus(facility_, author, AuthorStatus.Quality);
			// After the status change, the cached listing returns the new status without fetching
			// again: still one listContent request, and one setAuthorStatus request.
			Assert.Equal(AuthorStatus.Quality, authors.listAuthorContent(facility_)[0].authorStatus);
			Assert.Equal(1, server_.Requests("AuthorSet listAuthorContent"));
			Assert.Equal(1, server_.Requests("AuthorControl setAuthorStatus"));

			// a later listContent after a delete fetches again and no longer holds the author
			authors.deleteAuthorProfile(author);
			// After the delete, listContent returns an empty listing, and a lookup by the old
			// external id faults with NoSuchElement.
			Assert.Empty(authors.listContent(facility_));
			SoapException fault = Assert.ThrowsAny<SoapException>(() => authors.getAuthorProfileForExternalId(facility_, "P1"));
			Assert.Contains("NoSuchElement", fault.Message);
		}

		[Fact]
		public void AuthorServiceCacheSendsTheStatusAndListsAuthorsAfterAPlainListing()
		{
			AuthorServiceCache authors = new AuthorServiceCache(server_.Url("AuthorSet"), server_.Url("AuthorControl"), "u", "p");
			AuthorProfile profile = new AuthorProfile();
			profile.externalId = "P1";
			ObjectId author = authors.saveAuthorProfile(facility_, profile);

			// When only the plain listing has been cached, setAuthorStatus is still sent, and the
			// later listAuthorContent shows the new status.
			Assert.Single(authors.listContent(facility_));
			authors.setAuthorStatus(facility_, author, AuthorStatus.Quality);
			Assert.Equal(1, server_.Requests("AuthorControl setAuthorStatus"));
			Assert.Equal(AuthorStatus.Quality, authors.listAuthorContent(facility_)[0].authorStatus);
		}

		[Fact]
		public void CatalogServiceCacheKeepsServicesBelowAndGivesNoneForAnUnknownPartition()
		{
			CatalogServiceCache catalog = new CatalogServiceCache(server_.Url("Catalog"), "u", "p");
			// The data partition below company 1 is customer 2.
			Assert.Equal("1.2.3:2", ObjectIdTools.toString(catalog.listDataPartitionsAt(company_)[0]));
			Assert.Equal("7~NormalText", catalog.listServicesBelow("NormalText", company_)[0].extension);
			Assert.Single(catalog.listServicesBelow("NormalText", company_));
			// The repeated listServicesBelow call was answered from the cache.
			Assert.Equal(1, server_.Requests("Catalog listServicesBelow"));
			// A partition the server does not know gives an empty array, while listServicesAt with
			// a null first argument gives null.
			Assert.Empty(catalog.listServicesBelow("NormalText", ObjectIdTools.construct("1.2.3:404")));
			Assert.Null(catalog.listServicesAt(null, ObjectIdTools.construct("1.2.3:8~Transcriptionist")));
		}

		[Fact]
		public void FacilitySetServiceCacheSavesAndKeepsItsListing()
		{
			FacilitySetServiceCache facilities = new FacilitySetServiceCache(server_.Url("FacilitySet"), "u", "p");
			Facility facility = new Facility();
			facility.externalId = "F2";
			ObjectId saved = facilities.saveFacility(customer_, facility);
			Assert.Equal(ObjectIdTools.toString(saved), ObjectIdTools.toString(facilities.getFacilityForExternalId(customer_, "F2").objectId));
			// updateExternalId changes F2 to F3 and returns the id of the facility saved above.
			Assert.Equal(ObjectIdTools.toString(saved), ObjectIdTools.toString(facilities.updateExternalId(customer_, "F2", "F3")));
			Assert.Equal("F3", facilities.getFacility(saved).externalId);

			// Two facilities: the seeded F1 and the one saved here. The second listing comes from
			// the cache, so only one listContent request is made.
			Assert.Equal(2, facilities.listContent(customer_).Length);
			Assert.Equal(2, facilities.listContent(customer_).Length);
			Assert.Equal(1, server_.Requests("FacilitySet listContent"));
			Assert.Contains("NoSuchElement", Assert.ThrowsAny<SoapException>(() => facilities.getFacility(ObjectIdTools.construct("1.2.3:404"))).Message);
		}

		[Fact]
		public void NormalTextRepositoryServiceCacheStoresTextsAndFindsItsRepositoryInTheCatalogue()
		{
			NormalTextRepositoryServiceCache normalTexts = new NormalTextRepositoryServiceCache(server_.Url("NormalTextRepository"), "u", "p");
			ObjectId repository = ObjectIdTools.construct("1.2.3.7:7~NormalText");
			NormalText text = new NormalText();
			text.content = "Chest clear.";
			ObjectId saved = normalTexts.saveNormalText(repository, text);
			Assert.Equal("Chest clear.", normalTexts.getNormalText(saved).content);
			Assert.Equal(ObjectIdTools.toString(saved), ObjectIdTools.toString(normalTexts.listContent(repository)[0].objectId));
			// buildBundle returns an object with an id for a repository that holds texts.
			Assert.NotNull(normalTexts.buildBundle(repository).objectId);
			normalTexts.deleteNormalText(saved);
			Assert.Empty(normalTexts.listContent(repository));

			// The customer and catalog URL are set on the object getSingleton returns before the
			// repository checks below. A normal text's id is recognized as having a repository,
			// while the customer's id is not.
			ServerAccessConfigDialog.getSingleton().Customer = "1.2.3:2";
			ServerAccessConfigDialog.getSingleton().CatalogUrl = server_.Url("Catalog");
			Assert.True(normalTexts.hasNormalTextRepository(saved));
			Assert.False(normalTexts.hasNormalTextRepository(customer_));
		}

		[Fact]
		public void ServiceCatalogServiceCacheKeepsContentUntilBypassedAndFiltersServicesByName()
		{
			ServiceCatalogServiceCache catalog = new ServiceCatalogServiceCache(server_.Url("ServiceCatalog"), "u", "p");
			// The company id comes from the server's seed, extension "1".
			BLWebService.ObjectId company = catalog.getCompanyObjectId();
			Assert.Equal("1", company.extension);
			Assert.Equal("S1", catalog.getDataPartitionContentAt(company)[0].externalId);
			catalog.getDataPartitionContentAt(company);
			Assert.Equal(1, server_.Requests("ServiceCatalog getDataPartitionContentAt"));
			// Each cached read adds no request, while the bypass call always goes to the server,
			// so the count rises from 1 to 2.
			catalog.getDataPartitionContentAtBypassCache(company);
			Assert.Equal(2, server_.Requests("ServiceCatalog getDataPartitionContentAt"));

			// "Vocab" matches the service named Vocabulary. listMultipleServicesBelow finds one
			// service for each of the two names.
			Assert.Equal("8~Vocabulary", catalog.listServicesBelow("Vocab", company)[0].extension);
			Assert.Equal(2, catalog.listMultipleServicesBelow(new string[] { "NormalText", "Vocabulary" }, company).Length);
			Assert.Equal("F1", catalog.getDataPartitionContentBelow(company)[1].externalId);
		}

		[Fact]
		public void VocabularyCacheSavesEntriesAndReadsThemBack()
		{
			VocabularyCache vocabulary = new VocabularyCache(server_.Url("Vocabulary"), "u", "p");
			BLWebService.ObjectId service = OldId("1.2.3", "8~Vocabulary");
			BLWebService.VocabularyEntry entry = new BLWebService.VocabularyEntry();
			entry.code = "WT1";
			entry.codeSystem = "WorktypeContext";
			entry.displayName = "Letter";
			// Entries are saved per service and code system, and every read below asks for the
			// same pair.
			vocabulary.saveVocabularyEntries(service, "WorktypeContext", new BLWebService.VocabularyEntry[] { entry });

			Assert.Equal("Letter", vocabulary.getCodedValues(service, "WorktypeContext")[0].displayName);
			Assert.Single(vocabulary.getCodedValuesLocal(service, "WorktypeContext"));
			Assert.Single(vocabulary.getContent(service, "WorktypeContext"));
			BLWebService.SimpleCode code = new BLWebService.SimpleCode();
			code.code = "WT1";
			code.codeSystem = "WorktypeContext";
			// A single entry is found by its code and code system.
			Assert.Equal("Letter", vocabulary.getVocabularyEntry(service, code).displayName);
		}

		[Fact]
		public void WrittenFormModelServiceCacheInstallsAndAppliesAModel()
		{
			WrittenFormModelServiceCache writtenForms = new WrittenFormModelServiceCache(server_.Url("WrittenFormModelService"), "u", "p");
			ObjectId service = ObjectIdTools.construct("1.2.3:8~Vocabulary");
			// One model is installed at the customer and one at the service below it.
			writtenForms.installWrittenFormModel(customer_, "two=2");
			writtenForms.installWrittenFormModel(service, "tablets=tabs");
			Assert.Equal("tablets=tabs", writtenForms.retrieveWrittenFormModel(service));
			// The plain retrieve gives only the service's own model. The hierarchical one joins
			// the customer's model and the service's model with a newline, parent first.
			Assert.Equal("two=2\ntablets=tabs", writtenForms.retrieveHierarchicalWrittenFormModel(service));
			// The installed rules and the extra "once=daily" are applied word by word: "take two
			// tablets once" becomes "take 2 tabs daily".
			Assert.Equal("take 2 tabs daily", writtenForms.apply(service, new string[] { "take two tablets once" }, "once=daily"));
			// No model was installed at the facility, so retrieving it faults with NoSuchElement
			// even though its customer has one.
			Assert.Contains("NoSuchElement", Assert.ThrowsAny<SoapException>(() => writtenForms.retrieveWrittenFormModel(facility_)).Message);
		}
	}
}
