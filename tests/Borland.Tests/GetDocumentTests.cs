/*
 * Runs uGetDocument on [Status] requests for the seeded job CN10, varying the minimum quality,
 * trainee flag and cancel flag through the Request helper. The seed's expected quality of 0.85
 * decides which document comes back: the editing one when the minimum is met, the typing one when
 * it is not or when the author is a trainee. A cancel flag makes the program cancel the job on the
 * server and write no document.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Borland.Tests
{
	/// <summary>
	/// 006 uGetDocument: a [Status] request reads the job's status and writes the document and the
	/// document model (the seeded job is PROCESSED with an expected quality of 0.85).
	/// </summary>
	public class GetDocumentTests
	{
		/// <summary>
		/// Every key is always present; an empty argument leaves the key blank rather than missing.
		/// </summary>
		private static string Request(string minimumQuality, string authorTrainee, string cancelFlag)
		{
			return "[Status]\r\nCN_Job_No=CN10\r\nMM_Job_No=1.2.3:10\r\nMinimum_Quality=" + minimumQuality
				+ "\r\nAuthor_Trainee=" + authorTrainee + "\r\nCancel_Flag=" + cancelFlag + "\r\nMM_Worktype_Code=WT1\r\n";
		}

		[Fact]
		public void AboveTheMinimumQualityWritesTheEditingDocument()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("CN10.req", Request("0.8", "0", ""));

				folder.Run("uGetDocument.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("0", done["Status"]);
				Assert.Equal("PROCESSED", done["Status_Desc"]);
				Assert.Equal("0.85", done["MM_Expected_Job_Quality"]);
				Assert.Equal("WT1: Letter", done["MM_Docmodel_Desc"]);
				Assert.Equal("<doc>edited</doc>", folder.Read("CN10.xml"));
				Assert.Equal("<documentModelObject>m</documentModelObject>", folder.Read("CN10.docModel"));
				Assert.Contains("Process complete", folder.Read("CN10.log"));
			}
		}

		[Fact]
		public void BelowTheMinimumQualityWritesTheTypingDocumentWithQualityFailure()
		{
			using (JobFolder folder = new JobFolder())
			{
				// 0.85 is below 0.9, so the typing document is written and Status becomes 1.
				folder.Write("CN10.req", Request("0.9", "0", ""));

				folder.Run("uGetDocument.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("1", done["Status"]);
				Assert.Equal("QUALITY_FAILURE", done["Status_Desc"]);
				Assert.Equal("<doc>typed</doc>", folder.Read("CN10.xml"));
			}
		}

		[Fact]
		public void ATraineeGetsTheTypingDocumentWithoutAQualityCheck()
		{
			using (JobFolder folder = new JobFolder())
			{
				// The blank minimum is no number, yet this run succeeds, so the trainee path never
				// reads it; the next test shows the same blank failing for a non-trainee.
				folder.Write("CN10.req", Request("", "1", ""));

				folder.Run("uGetDocument.exe", "CN10.req");

				Assert.Equal("0", folder.Done("CN10.done")["Status"]);
				Assert.Equal("<doc>typed</doc>", folder.Read("CN10.xml"));
			}
		}

		[Fact]
		public void AMinimumQualityThatIsNoNumberGivesStatus1()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("CN10.req", Request("", "0", ""));

				folder.Run("uGetDocument.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("1", done["Status"]);
				Assert.NotEqual("", done["ErrorMsg"]);
				Assert.False(File.Exists(folder.Dir + "CN10.xml"));
			}
		}

		[Fact]
		public void CancelFlagCancelsTheJobOnTheServer()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("CN10.req", Request("0.8", "0", "TRUE"));

				folder.Run("uGetDocument.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("1", done["Status"]);
				Assert.Equal("CANCELLED", done["Status_Desc"]);
				// The exact call order: the job id is looked up, the job cancelled, then its
				// status read back as CANCELLED, with no document call after.
				Assert.Equal(new string[] { "JobControl getJobId", "JobControl cancelJob", "JobControl getStatus" }, folder.Requests().ToArray());
				Assert.False(File.Exists(folder.Dir + "CN10.xml"));
			}
		}
	}
}
