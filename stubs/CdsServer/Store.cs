// Stand-in for the SyteLio server's services (see Program.cs): the in-memory entities, jobs,
// documents, document models and media, and the operations on them.
//
// Seed file (all ids are extensions under the root named on <cds>; parent names the owner):
//   <cds root="1.2.3">
//     <company id="1"/>
//     <customer id="2" parent="1"><externalId>S1</externalId><name><organization>Clinic</organization></name></customer>
//     <facility .../> <department .../> <author id="5" parent="4" quality="0.9"><externalId>P1</externalId></author>
//     <job id="10" externalId="CN10" state="3" expectedQuality="0.95" documentId="11">
//       <editing>CDA text</editing><typing>CDA text</typing></job>
//     <documentModel code="WT1" codeSystem="WorktypeContext" displayName="Letter">model text</documentModel>
//   </cds>
// The children of an entity are its fields as they go over the wire.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security;
using System.Xml;

namespace CdsServer
{
	class Entity
	{
		public string Id;
		public string Kind;
		public string Parent;
		public string ExternalId;
		public string Fields;
		public int Status;
		public double Quality;
	}

	class Job
	{
		public string Id;
		public string ExternalId;
		public int State;
		public double ExpectedQuality;
		public string DocumentId;
		public string Editing;
		public string Typing;
	}

	class Model
	{
		public string Code;
		public string CodeSystem;
		public string DisplayName;
		public string Content;
	}

	class Media
	{
		public string Id;
		public string ExternalId;
		public int Format;
		public byte[] Audio;
	}

	partial class Store
	{
		// job states as the clients read them
		const int DEFINED = 1, SCHEDULED = 2, PROCESSED = 3, REVIEWED = 4, CANCELLED = 5, FINALIZED = 6;

		string root = "1.2.3";
		int nextId = 1000;
		Dictionary<string, Entity> entities = new Dictionary<string, Entity>();
		Dictionary<string, Job> jobs = new Dictionary<string, Job>();
		Dictionary<string, Media> media = new Dictionary<string, Media>();
		List<Model> models = new List<Model>();

		public Store(string seedFile)
		{
			if (seedFile == null)
				return;
			XmlDocument seed = new XmlDocument();
			seed.Load(seedFile);
			if (seed.DocumentElement.HasAttribute("root"))
				root = seed.DocumentElement.GetAttribute("root");
			foreach (XmlNode node in seed.DocumentElement.ChildNodes)
			{
				XmlElement e = node as XmlElement;
				if (e == null)
					continue;
				string id = e.HasAttribute("id") ? (e.HasAttribute("root") ? e.GetAttribute("root") : root) + ":" + e.GetAttribute("id") : null;
				switch (e.LocalName)
				{
					case "job":
						Job job = new Job();
						job.Id = id;
						job.ExternalId = e.GetAttribute("externalId");
						job.State = int.Parse(e.GetAttribute("state"));
						job.ExpectedQuality = e.HasAttribute("expectedQuality") ? double.Parse(e.GetAttribute("expectedQuality"), CultureInfo.InvariantCulture) : 0;
						job.DocumentId = e.HasAttribute("documentId") ? SeedId(e.GetAttribute("documentId")) : null;
						job.Editing = Text(e, "editing");
						job.Typing = Text(e, "typing");
						jobs[id] = job;
						break;
					case "documentModel":
						Model model = new Model();
						model.Code = e.GetAttribute("code");
						model.CodeSystem = e.GetAttribute("codeSystem");
						model.DisplayName = e.GetAttribute("displayName");
						model.Content = e.InnerText;
						models.Add(model);
						break;
					default:
						Entity entity = new Entity();
						entity.Id = id;
						entity.Kind = e.LocalName;
						entity.Parent = e.HasAttribute("parent") ? SeedId(e.GetAttribute("parent")) : null;
						entity.ExternalId = Text(e, "externalId");
						entity.Fields = e.InnerXml;
						entity.Quality = e.HasAttribute("quality") ? double.Parse(e.GetAttribute("quality"), CultureInfo.InvariantCulture) : 0;
						entities[id] = entity;
						break;
				}
			}
		}

		/// <summary>A seed id: "root:extension", or an extension under the seed's root.</summary>
		string SeedId(string id)
		{
			return id.IndexOf(':') > 0 ? id : root + ":" + id;
		}

		/// <summary>Runs one operation and gives the inside of its response element.</summary>
		public string Call(string service, string op, XmlElement call)
		{
			switch (service + "." + op)
			{
				case "JobControl.getJobId":
					foreach (Job j in jobs.Values)
						if (j.ExternalId == Text(call, "externalId"))
							return OidXml("getJobIdReturn", j.Id);
					return "<getJobIdReturn xsi:nil=\"true\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"/>";
				case "JobControl.getStatus":
					return StatusXml("getStatusReturn", FindJob(call));
				case "JobControl.saveJob":
					return StatusXml("saveJobReturn", SaveJob(call));
				case "JobControl.startJob":
					Move(FindJob(call), SCHEDULED, DEFINED);
					return "";
				case "JobControl.cancelJob":
					Move(FindJob(call), CANCELLED, DEFINED, SCHEDULED, PROCESSED, REVIEWED);
					return "";
				case "JobControl.finalizeJob":
				{
					Job job = FindJob(call);
					Move(job, FINALIZED, PROCESSED, REVIEWED);
					return OidXml("finalizeJobReturn", job.Id);
				}
				case "JobControl.saveEditedDocument":
				{
					Job job = FindJob(call);
					Move(job, REVIEWED, PROCESSED, REVIEWED);
					job.Editing = Text(Param(call, "report"), "content");
					job.DocumentId = NewId("Document");
					return OidXml("saveEditedDocumentReturn", job.DocumentId);
				}
				case "JobControl.getEditingDocument":
					return DocumentSetXml("getEditingDocumentReturn", FindJob(call).Editing);
				case "JobControl.getTypingDocument":
					return DocumentSetXml("getTypingDocumentReturn", FindJob(call).Typing);
				case "DocumentModelRepository.getMatchingCompleteModel":
				{
					string code = Text(Param(call, "worktype"), "code");
					foreach (Model m in models)
						if (m.Code == code)
							return "<getMatchingCompleteModelReturn><content>" + Esc(m.Content) + "</content><worktype>"
								+ CodeXml(m.Code, m.CodeSystem, m.DisplayName) + "</worktype></getMatchingCompleteModelReturn>";
					throw new CdsFault("java.util.NoSuchElementException: no document model for worktype " + code);
				}
				case "CustomerSet.saveCustomer":
					return OidXml("saveCustomerReturn", SaveEntity(call, "customer", "customer"));
				case "CustomerSet.getCustomerForExternalId":
					return EntityXml("getCustomerForExternalIdReturn", FindForExternalId(call, "customer"));
				case "FacilitySet.saveFacility":
					return OidXml("saveFacilityReturn", SaveEntity(call, "facility", "facility"));
				case "FacilitySet.getFacilityForExternalId":
					return EntityXml("getFacilityForExternalIdReturn", FindForExternalId(call, "facility"));
				case "DepartmentSet.saveDepartment":
					return OidXml("saveDepartmentReturn", SaveEntity(call, "department", "department"));
				case "DepartmentSet.getDepartmentForExternalId":
					return EntityXml("getDepartmentForExternalIdReturn", FindForExternalId(call, "department"));
				case "AuthorSet.saveAuthorProfile":
					return OidXml("saveAuthorProfileReturn", SaveEntity(call, "profile", "author"));
				case "AuthorSet.getAuthorProfileForExternalId":
					return EntityXml("getAuthorProfileForExternalIdReturn", FindForExternalId(call, "author"));
				case "AuthorControl.setAuthorStatus":
					FindEntity(Key(Param(call, "authorId")), "author").Status = int.Parse(Text(call, "status"));
					return "";
				case "AuthorControl.getAuthorQuality":
					return "<getAuthorQualityReturn>" + FindEntity(Key(Param(call, "authorId")), "author").Quality.ToString(CultureInfo.InvariantCulture)
						+ "</getAuthorQualityReturn>";
				case "MediaRepository.uploadAudio":
				{
					Media m = new Media();
					m.Id = NewId("Media");
					m.ExternalId = Text(call, "externalId");
					m.Format = int.Parse(Text(call, "format"));
					m.Audio = Convert.FromBase64String(Text(call, "audio") ?? "");
					media[m.Id] = m;
					Console.WriteLine("stored audio " + m.Id + " (" + m.Audio.Length + " bytes, format " + m.Format + ") for " + m.ExternalId);
					return OidXml("uploadAudioReturn", m.Id);
				}
			}
			return CallServerAccess(service, op, call);
		}

		Job SaveJob(XmlElement call)
		{
			XmlElement fields = Param(call, "job");
			string mediaId = Key(Param(fields, "media"));
			if (mediaId != null && !media.ContainsKey(mediaId))
				throw new CdsFault("java.util.NoSuchElementException: no media " + mediaId);
			Job job = new Job();
			job.Id = NewId("Job");
			job.ExternalId = Text(fields, "externalId");
			job.State = DEFINED;
			jobs[job.Id] = job;
			return job;
		}

		Job FindJob(XmlElement call)
		{
			string id = Key(Param(call, "jobId"));
			Job job;
			if (id == null || !jobs.TryGetValue(id, out job))
				throw new CdsFault("java.util.NoSuchElementException: no job " + id);
			return job;
		}

		/// <summary>Moves the job to a new state, if it is in one of the states given.</summary>
		static void Move(Job job, int to, params int[] from)
		{
			if (Array.IndexOf(from, job.State) < 0)
				throw new CdsFault("java.lang.IllegalStateException: job " + job.Id + " is in state " + job.State);
			job.State = to;
		}

		/// <summary>Creates the entity under its parent, or updates it when it names its own id.</summary>
		string SaveEntity(XmlElement call, string param, string kind)
		{
			return SaveEntity(call, "parentId", param, kind);
		}

		string SaveEntity(XmlElement call, string parentParam, string param, string kind)
		{
			string parent = Key(Param(call, parentParam));
			FindEntity(parent, null);
			XmlElement fields = Param(call, param);
			string id = Key(Param(fields, "objectId"));
			Entity entity;
			if (id == null || !entities.TryGetValue(id, out entity))
			{
				entity = new Entity();
				entity.Id = NewId(char.ToUpper(kind[0]) + kind.Substring(1), kind == "normalText" ? parent.Substring(0, parent.IndexOf(':')) : root);
				entity.Kind = kind;
				entities[entity.Id] = entity;
			}
			XmlElement oid = Param(fields, "objectId");
			if (oid != null)
				fields.RemoveChild(oid);
			entity.Parent = parent;
			entity.ExternalId = Text(fields, "externalId");
			entity.Fields = fields.InnerXml;
			return entity.Id;
		}

		Entity FindForExternalId(XmlElement call, string kind)
		{
			return FindForExternalId(call, "externalId", kind);
		}

		Entity FindForExternalId(XmlElement call, string idParam, string kind)
		{
			string parent = Key(Param(call, "parentId"));
			string externalId = Text(call, idParam);
			foreach (Entity e in entities.Values)
				if (e.Kind == kind && e.Parent == parent && e.ExternalId == externalId)
					return e;
			throw new CdsFault("java.util.NoSuchElementException: no " + kind + " " + externalId + " below " + parent);
		}

		/// <summary>The entity with this id (of this kind, unless kind is null).</summary>
		Entity FindEntity(string id, string kind)
		{
			Entity e;
			if (id == null || !entities.TryGetValue(id, out e) || (kind != null && e.Kind != kind))
				throw new CdsFault("java.util.NoSuchElementException: no " + (kind ?? "object") + " " + id);
			return e;
		}

		string NewId(string type)
		{
			return NewId(type, root);
		}

		string NewId(string type, string idRoot)
		{
			return idRoot + ":" + (nextId++) + "~" + type;
		}

		// ---- reading requests ----

		internal static XmlElement Param(XmlElement parent, string name)
		{
			if (parent == null)
				return null;
			foreach (XmlNode n in parent.ChildNodes)
				if (n is XmlElement && n.LocalName == name)
					return (XmlElement)n;
			return null;
		}

		internal static string Text(XmlElement parent, string name)
		{
			XmlElement e = Param(parent, name);
			return e == null ? null : e.InnerText;
		}

		/// <summary>"root:extension" of an ObjectId element, or null.</summary>
		internal static string Key(XmlElement oid)
		{
			if (oid == null || Param(oid, "root") == null)
				return null;
			return Text(oid, "root") + ":" + Text(oid, "extension");
		}

		// ---- writing responses ----

		public static string Esc(string s)
		{
			return s == null ? "" : SecurityElement.Escape(s);
		}

		internal static string OidXml(string tag, string id)
		{
			int at = id.IndexOf(':');
			return "<" + tag + "><root>" + Esc(id.Substring(0, at)) + "</root><extension>" + Esc(id.Substring(at + 1)) + "</extension></" + tag + ">";
		}

		static string StatusXml(string tag, Job job)
		{
			return "<" + tag + ">" + OidXml("jobId", job.Id) + "<state>" + job.State + "</state><expectedQuality>"
				+ job.ExpectedQuality.ToString(CultureInfo.InvariantCulture) + "</expectedQuality>"
				+ (job.DocumentId == null ? "" : OidXml("documentId", job.DocumentId)) + "</" + tag + ">";
		}

		static string DocumentSetXml(string tag, string content)
		{
			return "<" + tag + ">" + (content == null ? "" : "<documents><content>" + Esc(content) + "</content></documents>") + "</" + tag + ">";
		}

		static string EntityXml(string tag, Entity e)
		{
			return "<" + tag + ">" + OidXml("objectId", e.Id) + e.Fields + "</" + tag + ">";
		}
	}
}
