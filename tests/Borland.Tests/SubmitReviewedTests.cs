/*
 * Runs MM_SubmitReviewed on [Reviewed] requests: a CDA file found in the request folder is saved
 * to the job and the job finalized, and a missing file stops the run before any server call. The
 * .done and .log files are named after CN_Job_No, not after the request file.
 */
using System.Collections.Generic;
using Xunit;

namespace Borland.Tests
{
	/// <summary> 001 MM_SubmitReviewed: a [Reviewed] request uploads the CDA file and finalizes the job. </summary>
	public class SubmitReviewedTests
	{
		[Fact]
		public void SavesTheDocumentAndFinalizesTheJob()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("note.xml", "<ClinicalDocument>\r\n  <title>Note</title>\r\n</ClinicalDocument>");
				// The CDA file is named with a Windows path; only its bare name counts.
				folder.Write("R1.req", "[Reviewed]\r\nMM_Job_No=1.2.3:10\r\nCN_Job_No=CN10\r\nCDA_File_Name=C:\\Dictation\\note.xml\r\n");

				folder.Run("MM_SubmitReviewed.exe", "R1.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("0", done["Status"]);
				Assert.Equal("", done["ErrorMsg"]);
				Assert.StartsWith("1.2.3:", done["MM_Job_No"]);
				// Finalizing hands back a job number other than the 1.2.3:10 that was sent.
				Assert.NotEqual("1.2.3:10", done["MM_Job_No"]);
				Assert.Equal(new string[] { "JobControl saveEditedDocument", "JobControl finalizeJob" }, folder.Requests().ToArray());
				// The request file is renamed to .inprocess rather than left in place or deleted.
				Assert.False(System.IO.File.Exists(folder.Dir + "R1.req"));
				Assert.True(System.IO.File.Exists(folder.Dir + "R1.inprocess"));
				Assert.Contains("Process complete", folder.Read("CN10.log"));
			}
		}

		[Fact]
		public void AMissingCdaFileGivesStatus1AndTheError()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("R2.req", "[Reviewed]\r\nMM_Job_No=1.2.3:10\r\nCN_Job_No=CN10\r\nCDA_File_Name=missing.xml\r\n");

				folder.Run("MM_SubmitReviewed.exe", "R2.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("1", done["Status"]);
				Assert.Contains("missing.xml", done["ErrorMsg"]);
				// The error is raised before the server is contacted at all.
				Assert.Empty(folder.Requests());
			}
		}
	}
}
