/*
 * Drives uBelneLor end to end through JobFolder: each test writes a [Jobs] request, and the audio
 * file when needed, runs the program, then reads the .done keys and the service calls the seeded
 * server recorded. The first test runs twice in one folder, so the second run's calls are picked
 * out by slicing the request list after the first run's count. The failure tests check that a
 * missing audio file or an unknown audio type stops the run before JobControl saveJob is called.
 */
using System.Collections.Generic;
using Xunit;

namespace Borland.Tests
{
	/// <summary>
	/// 007 uBelneLor: a [Jobs] request creates what its MM_* numbers leave out, uploads the audio and
	/// saves and starts the job.
	/// </summary>
	public class BelneLorTests
	{
		/// <summary>
		/// Carries no MM_* numbers, so a run on it must create the customer, facility, department
		/// and author; the second run appends the numbers the first run returned.
		/// </summary>
		private const string Request = "[Jobs]\r\nCN_Provider_Code=P1\r\nProvider_FName=Ann\r\nProvider_LName=Smith\r\nAuthor_Trainee=0\r\n"
			+ "Audio_File_Name=C:\\Dictation\\a1.wav\r\nAudio_Type=WAV\r\nCN_Serial_No=S1\r\nCN_Serial_Name=Clinic\r\n"
			+ "CN_Site_Code=SITE1\r\nCN_Site_Name=Main\r\nCN_Department_Code=D1\r\nMM_Worktype_Code=WT1\r\n";

		[Fact]
		public void CreatesWhatIsMissingAndAgainNothingWhenTheNumbersAreGiven()
		{
			using (JobFolder folder = new JobFolder())
			{
				// The request names C:\Dictation\a1.wav, yet this copy in the request folder is
				// what lets the run succeed, as the missing-file test shows.
				folder.Write("a1.wav", "RIFF0000WAVE");
				folder.Write("J1.req", Request);

				folder.Run("uBelneLor.exe", "J1.req");

				Dictionary<string, string> done = folder.Done("J1.done");
				Assert.Equal("0", done["Status"]);
				Assert.Equal("", done["ErrorMsg"]);
				List<string> requests = folder.Requests();
				foreach (string op in new string[] { "CustomerSet saveCustomer", "FacilitySet saveFacility", "DepartmentSet saveDepartment",
					"AuthorSet saveAuthorProfile", "MediaRepository uploadAudio", "JobControl saveJob", "JobControl startJob" })
				{
					Assert.Contains(op, requests);
				}
				foreach (string key in new string[] { "MM_Job_No", "MM_Customer_No", "MM_Facility_No", "MM_Department_No", "MM_Provider_Code" })
				{
					Assert.StartsWith("1.2.3:", done[key]);
				}
				Assert.Contains("Process complete", folder.Read("J1.log"));

				folder.Write("J2.req", Request + "MM_Provider_Code=" + done["MM_Provider_Code"] + "\r\nMM_Customer_No=" + done["MM_Customer_No"]
					+ "\r\nMM_Facility_No=" + done["MM_Facility_No"] + "\r\nMM_Department_No=" + done["MM_Department_No"] + "\r\n");

				folder.Run("uBelneLor.exe", "J2.req");

				Dictionary<string, string> second = folder.Done("J2.done");
				Assert.Equal("0", second["Status"]);
				Assert.NotEqual(done["MM_Job_No"], second["MM_Job_No"]);
				Assert.Equal(done["MM_Customer_No"], second["MM_Customer_No"]);
				List<string> all = folder.Requests();
				// If the first run left N lines, GetRange(N, all.Count - N) holds exactly the
				// calls made by the second run.
				List<string> more = all.GetRange(requests.Count, all.Count - requests.Count);
				// No call containing "Set " means nothing was created again once its number was
				// supplied.
				Assert.DoesNotContain(more, line => line.IndexOf("Set ") >= 0);
				Assert.Contains("JobControl saveJob", more);
				Assert.Contains("JobControl startJob", more);
			}
		}

		[Fact]
		public void AMissingAudioFileGivesStatus1AndSavesNoJob()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("J3.req", Request);

				folder.Run("uBelneLor.exe", "J3.req");

				Dictionary<string, string> done = folder.Done("J3.done");
				Assert.Equal("1", done["Status"]);
				Assert.Contains("a1.wav", done["ErrorMsg"]);
				Assert.DoesNotContain("JobControl saveJob", folder.Requests());
			}
		}

		[Fact]
		public void AnUnknownAudioTypeGivesStatus1AndSavesNoJob()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("a1.wav", "RIFF0000WAVE");
				folder.Write("J4.req", Request.Replace("Audio_Type=WAV", "Audio_Type=MP3"));

				folder.Run("uBelneLor.exe", "J4.req");

				Dictionary<string, string> done = folder.Done("J4.done");
				Assert.Equal("1", done["Status"]);
				Assert.Contains("MP3", done["ErrorMsg"]);
				Assert.DoesNotContain("JobControl saveJob", folder.Requests());
			}
		}
	}
}
