/*
 * Runs uGetDocumentModel on a [docmodel] request against the seed, whose only document model is
 * WT1 named Letter; its .done key is lowercase status, unlike the Status of the other programs.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Borland.Tests
{
	/// <summary> 010 uGetDocumentModel: a [docmodel] request writes the job's document model. </summary>
	public class GetDocumentModelTests
	{
		[Fact]
		public void WritesTheDocumentModel()
		{
			using (JobFolder folder = new JobFolder())
			{
				folder.Write("CN10.req", "[docmodel]\r\nMM_Job_No=1.2.3:10\r\nMM_Worktype_Code=WT1\r\n");

				folder.Run("uGetDocumentModel.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("0", done["status"]);
				// The description joins the worktype code and the seed's display name: WT1 and
				// Letter give WT1: Letter.
				Assert.Equal("WT1: Letter", done["MM_DocModel_Desc"]);
				Assert.Equal("<documentModelObject>m</documentModelObject>", folder.Read("CN10.docModel"));
				Assert.Contains("Process complete", folder.Read("CN10.log"));
			}
		}

		[Fact]
		public void AnUnknownWorktypeGivesStatus1AndNoModel()
		{
			using (JobFolder folder = new JobFolder())
			{
				// WT9 is not in the seed, so the lookup fails and no model file is written.
				folder.Write("CN10.req", "[docmodel]\r\nMM_Job_No=1.2.3:10\r\nMM_Worktype_Code=WT9\r\n");

				folder.Run("uGetDocumentModel.exe", "CN10.req");

				Dictionary<string, string> done = folder.Done("CN10.done");
				Assert.Equal("1", done["status"]);
				Assert.Contains("NoSuchElement", done["ErrorMsg"]);
				Assert.False(File.Exists(folder.Dir + "CN10.docModel"));
			}
		}
	}
}
