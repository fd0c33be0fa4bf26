/*
 * Calls the SyteLio SOAP proxies against a local CdsServer process loaded with the Seed data. The
 * server is started in a field initializer and stopped in Dispose; xUnit builds a new instance for
 * each test, so each test gets a fresh server. Proxies are set up through Open with fixed
 * credentials. The tests build a company-to-author hierarchy and look it up by external ids. They
 * check how unknown ids fail, upload audio and move a new job through its states, and read, review
 * and finalize the seeded job.
 */
using System;
using System.IO;
using System.Net;
using System.Web.Services.Protocols;
using Xunit;

namespace SyteLio.Tests
{
	/// <summary>
	/// The SyteLio proxies, called as the Borland programs call them, against the stand-in server.
	/// </summary>
	public class ProxyTests : IDisposable
	{
		/// <summary>
		/// Ids in the tests take the form root:id, so "1.2.3:1" is the seeded company and
		/// "1.2.3:10" the seeded job. The job's documents and the model content are entity-escaped,
		/// so the server keeps them as text and the tests get them back as plain XML strings.
		/// </summary>
		const string Seed =
			"<cds root='1.2.3'>" +
			"<company id='1'/>" +
			"<job id='10' externalId='CN10' state='3' expectedQuality='0.95' documentId='11'>" +
			"<editing>&lt;ClinicalDocument&gt;edited&lt;/ClinicalDocument&gt;</editing>" +
			"<typing>&lt;ClinicalDocument&gt;typed&lt;/ClinicalDocument&gt;</typing></job>" +
			"<documentModel code='WT1' codeSystem='WorktypeContext' displayName='Letter'>&lt;documentModelObject/&gt;</documentModel>" +
			"</cds>";

		/// <summary>
		/// A new server process with this seed for every test, so state changed by one test never
		/// reaches another.
		/// </summary>
		private readonly CdsServerProcess server_ = new CdsServerProcess(Seed);

		public void Dispose()
		{
			server_.Dispose();
		}

		/// <summary>
		/// Sets the credentials and PreAuthenticate on the proxy and returns the same object, so a
		/// proxy can be built and set up in one expression.
		/// </summary>
		private T Open<T>(T service) where T : SoapHttpClientProtocol
		{
			service.Credentials = new NetworkCredential("user", "pwd");
			service.PreAuthenticate = true;
			return service;
		}

		[Fact]
		public void CreatedEntitiesAreFoundByExternalIdUnderTheirParent()
		{
			ObjectId company = ObjectIdTools.construct("1.2.3:1");
			WSCustomerSetImplService customers = Open(new WSCustomerSetImplService(server_.Url("CustomerSet")));
			Customer customer = new Customer();
			customer.externalId = "S1";
			customer.name = EntityNameTools.constructOrganizationName("Clinic");
			// Each save returns the new entity's id, and that id is the parent for the next save.
			// This builds a company > customer > facility > department > author chain.
			ObjectId customerId = customers.saveCustomer(company, customer);

			WSFacilitySetImplService facilities = Open(new WSFacilitySetImplService(server_.Url("FacilitySet")));
			Facility facility = new Facility();
			facility.externalId = "F1";
			ObjectId facilityId = facilities.saveFacility(customerId, facility);

			WSDepartmentSetImplService departments = Open(new WSDepartmentSetImplService(server_.Url("DepartmentSet")));
			Department department = new Department();
			department.externalId = "D1";
			ObjectId departmentId = departments.saveDepartment(facilityId, department);

			WSAuthorSetImplService authors = Open(new WSAuthorSetImplService(server_.Url("AuthorSet")));
			AuthorProfile profile = new AuthorProfile();
			profile.externalId = "P1";
			profile.name = EntityNameTools.construct("Ann", "B", "Smith", "Dr");
			ObjectId authorId = authors.saveAuthorProfile(departmentId, profile);

			// Lookups by external id are scoped to the parent the entity was saved under.
			Customer found = customers.getCustomerForExternalId(company, "S1");
			Assert.Equal(ObjectIdTools.toString(customerId), ObjectIdTools.toString(found.objectId));
			Assert.Equal("Clinic", found.name.organization);
			Assert.Equal(ObjectIdTools.toString(facilityId), ObjectIdTools.toString(facilities.getFacilityForExternalId(customerId, "F1").objectId));
			Assert.Equal(ObjectIdTools.toString(departmentId), ObjectIdTools.toString(departments.getDepartmentForExternalId(facilityId, "D1").objectId));
			Assert.Equal("Smith", authors.getAuthorProfileForExternalId(departmentId, "P1").name.family);

			WSAuthorControlImplService control = Open(new WSAuthorControlImplService(server_.Url("AuthorControl")));
			control.setAuthorStatus(authorId, AuthorStatus.Veteran);
			// A new author reports a quality of 0.0 on this server, even after its status has been
			// set.
			Assert.Equal(0.0, control.getAuthorQuality(authorId));
		}

		[Fact]
		public void AnUnknownExternalIdFaultsWithNoSuchElement()
		{
			WSAuthorSetImplService authors = Open(new WSAuthorSetImplService(server_.Url("AuthorSet")));
			// An unknown external id gives a SOAP fault whose message contains NoSuchElement.
			SoapException fault = Assert.ThrowsAny<SoapException>(() => authors.getAuthorProfileForExternalId(ObjectIdTools.construct("1.2.3:1"), "nobody"));
			Assert.Contains("NoSuchElement", fault.Message);

			WSJobControlImplService jobControl = Open(new WSJobControlImplService(server_.Url("JobControl")));
			// An unknown job external id gives null instead of a fault.
			Assert.Null(jobControl.getJobId("CN-unknown"));
		}

		[Fact]
		public void UploadedAudioIsKeptAndANewJobMovesThroughItsStates()
		{
			string audio = Path.GetTempFileName();
			// Seven bytes, matching the "(7 bytes" text the server prints below.
			File.WriteAllBytes(audio, new byte[] { 82, 73, 70, 70, 0, 1, 2 });
			ObjectId media;
			// MediaTools is disposed by the using block. Its credentials are set directly, because
			// it does not go through Open.
			using (MediaTools mediaTools = new MediaTools(server_.Url("MediaRepository")))
			{
				mediaTools.Credentials = new NetworkCredential("user", "pwd");
				media = mediaTools.uploadAudio(audio, MediaTools.WAV, null, "CN20");
			}
			File.Delete(audio);
			// The server prints a "stored audio" line with the new media id and its size. Lines
			// waits briefly so that this line has been read before the check.
			Assert.Contains(server_.Lines(), l => l.StartsWith("stored audio " + ObjectIdTools.toString(media) + " (7 bytes"));

			WSJobControlImplService jobControl = Open(new WSJobControlImplService(server_.Url("JobControl")));
			Job job = new Job();
			job.externalId = "CN20";
			job.media = media;
			job.dictationTime = TimeTools.construct(DateTime.Now);
			job.jobInfo = new JobInfo();
			job.jobInfo.patientName = EntityNameTools.construct("Unknown", "", "Patient", "");
			JobStatus saved = jobControl.saveJob(job);
			// A newly saved job reports state 1, startJob moves it to 2 and cancelJob to 5.
			// Starting a cancelled job faults.
			Assert.Equal(1, saved.state);
			jobControl.startJob(saved.jobId);
			Assert.Equal(2, jobControl.getStatus(saved.jobId).state);

			// The job can be found again by the external id it was saved with.
			ObjectId jobId = jobControl.getJobId("CN20");
			jobControl.cancelJob(jobId);
			Assert.Equal(5, jobControl.getStatus(jobId).state);
			Assert.ThrowsAny<SoapException>(() => jobControl.startJob(jobId));
		}

		[Fact]
		public void AProcessedJobGivesItsDocumentsAndModelAndIsFinalizedAfterReview()
		{
			WSJobControlImplService jobControl = Open(new WSJobControlImplService(server_.Url("JobControl")));
			ObjectId jobId = ObjectIdTools.construct("1.2.3:10");
			JobStatus status = jobControl.getStatus(jobId);
			Assert.Equal(3, status.state);
			// Compared to 3 decimal places.
			Assert.Equal(0.95, status.expectedQuality, 3);
			Assert.Equal("<ClinicalDocument>edited</ClinicalDocument>", jobControl.getEditingDocument(jobId, null).documents[0].content);
			Assert.Equal("<ClinicalDocument>typed</ClinicalDocument>", jobControl.getTypingDocument(jobId, null).documents[0].content);

			WSDocumentModelRepositoryImplService models = Open(new WSDocumentModelRepositoryImplService(server_.Url("DocumentModelRepository")));
			CodedValue worktype = new CodedValue();
			worktype.code = "WT1";
			worktype.codeSystem = "WorktypeContext";
			CodedValue domain = new CodedValue();
			domain.code = "UnknownDomain";
			// The domain code is not in the seed, yet the model is still found by its worktype
			// WT1.
			DocumentModel model = models.getMatchingCompleteModel(status.documentId, worktype, domain);
			Assert.Equal("<documentModelObject/>", model.content);
			Assert.Equal("Letter", model.worktype.displayName);

			CdsDocument report = new CdsDocument();
			report.content = "<ClinicalDocument>reviewed</ClinicalDocument>";
			Assert.NotNull(jobControl.saveEditedDocument(jobId, report));
			jobControl.finalizeJob(jobId);
			// Finalizing the job moves it to state 6. The editing document then returns the
			// reviewed content saved just before.
			Assert.Equal(6, jobControl.getStatus(jobId).state);
			Assert.Equal(report.content, jobControl.getEditingDocument(jobId, null).documents[0].content);
		}
	}
}
