// Stand-in for the SyteLio server's services (see Program.cs): the operations that the
// server-access caches of SyteLio.ServerAccess call, over the same in-memory store.
//
// Data partitions are the company, customers, facilities and departments; a service object is
// seeded as <service id="7~NormalText" root="1.2.3.7" parent="2"/> (its type follows the '~').
// Normal texts live under a repository and take the repository's root. Written form models hold
// one "spoken=written" rule per line.
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace CdsServer
{
	class VocabularyItem
	{
		public string Service;
		public string CodeSystem;
		public string Code;
		public string DisplayName;
	}

	partial class Store
	{
		static readonly string[] Partitions = { "company", "customer", "facility", "department" };

		List<VocabularyItem> vocabulary = new List<VocabularyItem>();
		Dictionary<string, string> writtenFormModels = new Dictionary<string, string>();

		string CallServerAccess(string service, string op, XmlElement call)
		{
			string parent = Key(Param(call, "parentId"));
			string partition = Key(Param(call, "partitionId"));
			string name = Text(call, "name");
			switch (service + "." + op)
			{
				case "AuthorSet.updateExternalId":
				case "FacilitySet.updateExternalId":
				{
					Entity e = FindForExternalId(call, "currentId", service == "AuthorSet" ? "author" : "facility");
					e.ExternalId = Text(call, "newId");
					XmlDocument doc = new XmlDocument();
					XmlElement fields = doc.CreateElement("f");
					fields.InnerXml = e.Fields;
					XmlElement eid = Param(fields, "externalId");
					if (eid != null)
						eid.InnerText = e.ExternalId;
					e.Fields = fields.InnerXml;
					return OidXml(op + "Return", e.Id);
				}
				case "AuthorSet.getAuthorProfile":
					return EntityXml("getAuthorProfileReturn", FindEntity(Key(Param(call, "authorId")), "author"));
				case "AuthorSet.deleteAuthorProfile":
					entities.Remove(FindEntity(Key(Param(call, "authorId")), "author").Id);
					return "";
				case "AuthorSet.listContent":
					return DescriptorsXml("listContentReturn", Children(parent, "author"), false);
				case "AuthorSet.listAuthorContent":
					return DescriptorsXml("listAuthorContentReturn", Children(parent, "author"), true);
				case "FacilitySet.getFacility":
					return EntityXml("getFacilityReturn", FindEntity(Key(Param(call, "facilityId")), "facility"));
				case "FacilitySet.listContent":
					return DescriptorsXml("listContentReturn", Children(parent, "facility"), false);

				case "Catalog.listServicesAt":
				case "ServiceCatalog.listServicesAt":
					return IdsXml(op + "Return", Services(Children(FindEntity(partition, null).Id, null), name));
				case "Catalog.listServicesBelow":
				case "ServiceCatalog.listServicesBelow":
					return IdsXml(op + "Return", Services(Below(partition), name));
				case "ServiceCatalog.listMultipleServicesBelow":
				{
					List<Entity> found = new List<Entity>();
					foreach (XmlNode n in call.ChildNodes)
						if (n.LocalName == "names")
							found.AddRange(Services(Below(partition), n.InnerText));
					return IdsXml(op + "Return", found);
				}
				case "Catalog.listAllServicesBelow":
				{
					List<Entity> all = Below(partition);
					all.Insert(0, FindEntity(partition, null));
					return IdsXml(op + "Return", Services(all, name));
				}
				case "Catalog.listDataPartitionsAt":
				case "ServiceCatalog.listDataPartitionsAt":
					FindEntity(partition, null);
					return IdsXml(op + "Return", DataPartitions(Children(partition, null)));
				case "ServiceCatalog.getDataPartitionContentAt":
					FindEntity(partition, null);
					return DescriptorsXml(op + "Return", Content(Children(partition, null)), false);
				case "Catalog.getDataPartitionContentBelow":
				case "ServiceCatalog.getDataPartitionContentBelow":
					return DescriptorsXml(op + "Return", Content(Below(partition)), false);
				case "ServiceCatalog.getCompanyObjectId":
					foreach (Entity e in entities.Values)
						if (e.Kind == "company")
							return OidXml(op + "Return", e.Id);
					throw new CdsFault("java.util.NoSuchElementException: no company");

				case "NormalTextRepository.saveNormalText":
					FindEntity(Key(Param(call, "repositoryId")), "service");
					return OidXml(op + "Return", SaveEntity(call, "repositoryId", "normalText", "normalText"));
				case "NormalTextRepository.getNormalText":
					return EntityXml(op + "Return", FindEntity(Key(Param(call, "normalTextId")), "normalText"));
				case "NormalTextRepository.deleteNormalText":
					entities.Remove(FindEntity(Key(Param(call, "normalTextId")), "normalText").Id);
					return "";
				case "NormalTextRepository.listContent":
					return DescriptorsXml(op + "Return", Children(FindEntity(Key(Param(call, "repositoryId")), "service").Id, "normalText"), false);
				case "NormalTextRepository.buildBundle":
				{
					Entity repository = FindEntity(Key(Param(call, "repositoryId")), "service");
					string bundle = NewId("Bundle", repository.Id.Substring(0, repository.Id.IndexOf(':')));
					Console.WriteLine("bundle " + bundle + " of " + Children(repository.Id, "normalText").Count + " normal texts");
					return "<" + op + "Return>" + OidXml("objectId", bundle) + "</" + op + "Return>";
				}

				case "WrittenFormModelService.installWrittenFormModel":
					writtenFormModels[FindEntity(Key(Param(call, "serviceId")), null).Id] = Text(call, "writtenFormModel");
					return "";
				case "WrittenFormModelService.retrieveWrittenFormModel":
				{
					string model;
					string id = Key(Param(call, "serviceId"));
					if (id == null || !writtenFormModels.TryGetValue(id, out model))
						throw new CdsFault("java.util.NoSuchElementException: no written form model at " + id);
					return "<" + op + "Return>" + Esc(model) + "</" + op + "Return>";
				}
				case "WrittenFormModelService.retrieveHierarchicalWrittenFormModel":
					return "<" + op + "Return>" + Esc(HierarchicalModel(Key(Param(call, "serviceId")))) + "</" + op + "Return>";
				case "WrittenFormModelService.apply":
				{
					string rules = HierarchicalModel(Key(Param(call, "serviceId"))) + "\n" + Text(call, "writtenFormRules");
					List<string> sentences = new List<string>();
					foreach (XmlNode n in call.ChildNodes)
						if (n.LocalName == "sentences")
							sentences.Add(Apply(rules, n.InnerText));
					return "<" + op + "Return>" + Esc(string.Join("\n", sentences.ToArray())) + "</" + op + "Return>";
				}

				case "Vocabulary.saveVocabularyEntries":
				{
					string id = FindEntity(Key(Param(call, "serviceId")), "service").Id;
					string codeSystem = Text(call, "codeSystem");
					foreach (XmlNode n in call.ChildNodes)
						if (n.LocalName == "entries")
						{
							XmlElement entry = (XmlElement)n;
							vocabulary.RemoveAll(delegate(VocabularyItem v) { return v.Service == id && v.CodeSystem == codeSystem && v.Code == Text(entry, "code"); });
							VocabularyItem item = new VocabularyItem();
							item.Service = id;
							item.CodeSystem = codeSystem;
							item.Code = Text(entry, "code");
							item.DisplayName = Text(entry, "displayName");
							vocabulary.Add(item);
						}
					return "";
				}
				case "Vocabulary.getContent":
				case "Vocabulary.getCodedValuesLocal":
				case "Vocabulary.getCodedValues":
				{
					Entity at = FindEntity(Key(Param(call, "serviceId")), "service");
					List<string> partitions = op == "getCodedValues" ? Ancestors(at.Parent) : new List<string>();
					StringBuilder sb = new StringBuilder();
					foreach (VocabularyItem v in vocabulary)
						if (v.CodeSystem == Text(call, "codeSystem")
							&& (v.Service == at.Id || partitions.Contains(entities[v.Service].Parent)))
							sb.Append("<" + op + "Return>" + CodeXml(v.Code, v.CodeSystem, v.DisplayName) + "</" + op + "Return>");
					return sb.ToString();
				}
				case "Vocabulary.getVocabularyEntry":
				{
					string id = FindEntity(Key(Param(call, "serviceId")), "service").Id;
					XmlElement code = Param(call, "code");
					foreach (VocabularyItem v in vocabulary)
						if (v.Service == id && v.Code == Text(code, "code") && v.CodeSystem == Text(code, "codeSystem"))
							return "<" + op + "Return>" + CodeXml(v.Code, v.CodeSystem, v.DisplayName) + "</" + op + "Return>";
					throw new CdsFault("java.util.NoSuchElementException: no vocabulary entry " + Text(code, "code") + " at " + id);
				}
			}
			throw new CdsFault("no operation " + op + " in service " + service);
		}

		/// <summary>The entities directly under the parent (of the kind, unless kind is null).</summary>
		List<Entity> Children(string parent, string kind)
		{
			List<Entity> list = new List<Entity>();
			foreach (Entity e in entities.Values)
				if (e.Parent == parent && (kind == null || e.Kind == kind))
					list.Add(e);
			return list;
		}

		/// <summary>Every entity below the partition, nearest first.</summary>
		List<Entity> Below(string partition)
		{
			FindEntity(partition, null);
			List<Entity> list = new List<Entity>();
			List<string> level = new List<string>(new string[] { partition });
			while (level.Count > 0)
			{
				List<string> next = new List<string>();
				foreach (string id in level)
					foreach (Entity e in Children(id, null))
					{
						list.Add(e);
						next.Add(e.Id);
					}
				level = next;
			}
			return list;
		}

		/// <summary>The id and the ids of its parents, up to the top.</summary>
		List<string> Ancestors(string id)
		{
			List<string> list = new List<string>();
			Entity e;
			while (id != null && entities.TryGetValue(id, out e))
			{
				list.Add(id);
				id = e.Parent;
			}
			return list;
		}

		/// <summary>The services among the entities, of the named type unless name is null.</summary>
		static List<Entity> Services(List<Entity> among, string name)
		{
			List<Entity> list = new List<Entity>();
			foreach (Entity e in among)
				if (e.Kind == "service" && (name == null || e.Id.Substring(e.Id.IndexOf('~') + 1) == name))
					list.Add(e);
			return list;
		}

		static List<Entity> DataPartitions(List<Entity> among)
		{
			return among.FindAll(delegate(Entity e) { return Array.IndexOf(Partitions, e.Kind) >= 0; });
		}

		static List<Entity> Content(List<Entity> among)
		{
			return among.FindAll(delegate(Entity e) { return e.Kind != "service" && e.Kind != "normalText"; });
		}

		/// <summary>The models installed at the object and above it, the topmost first.</summary>
		string HierarchicalModel(string id)
		{
			FindEntity(id, null);
			List<string> models = new List<string>();
			foreach (string at in Ancestors(id))
				if (writtenFormModels.ContainsKey(at))
					models.Insert(0, writtenFormModels[at]);
			return string.Join("\n", models.ToArray());
		}

		static string Apply(string rules, string sentence)
		{
			foreach (string line in rules.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0)
					sentence = sentence.Replace(line.Substring(0, eq), line.Substring(eq + 1).TrimEnd('\r'));
			}
			return sentence;
		}

		static string IdsXml(string tag, List<Entity> list)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Entity e in list)
				sb.Append(OidXml(tag, e.Id));
			return sb.ToString();
		}

		static string DescriptorsXml(string tag, List<Entity> list, bool withStatus)
		{
			StringBuilder sb = new StringBuilder();
			foreach (Entity e in list)
				sb.Append("<" + tag + ">" + OidXml("objectId", e.Id) + "<externalId>" + Esc(e.ExternalId) + "</externalId>"
					+ (withStatus ? "<authorStatus>" + e.Status + "</authorStatus>" : "") + "</" + tag + ">");
			return sb.ToString();
		}

		static string CodeXml(string code, string codeSystem, string displayName)
		{
			return "<code>" + Esc(code) + "</code><codeSystem>" + Esc(codeSystem) + "</codeSystem><displayName>" + Esc(displayName) + "</displayName>";
		}
	}
}
