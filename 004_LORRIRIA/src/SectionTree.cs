/*
 * Builds a tree of SectionTreeNode objects mirroring the nested sections that Cda returns, under a
 * root labelled "0". It can reorder the root's direct children to follow the priorities of the
 * document's scope bookmarks. Reordering takes two steps: gatherScopeBookmarkPriorityInfo gives
 * priorities to the first-level nodes matched by a bookmark's title or code filter, then
 * matchSectionOrderDefinition buckets the children by priority and joins the buckets in order.
 * Deeper levels keep their order.
 */
using System;
using System.Collections.Generic;

using System.Xml;

namespace LORRIRIA
{
	class SectionTree
	{
		private static Logger log_ = Logger.getLogger(typeof(MsWord));

		List<SectionTreeNode> tree_ = new List<SectionTreeNode>();
		SectionTreeNode rootNode_;

		Cda currentCda_;
		DocumentProcessing docProcessing_;

		/// <summary>
		/// The whole tree is built here. Only the root is stored in tree_; its descendants are
		/// reached through childSections.
		/// </summary>
		public SectionTree(Cda cda, DocumentProcessing docProc)
		{
			log_.debug("Entering SectionTree.Constructor");

			currentCda_ = cda;
			docProcessing_ = docProc;
			rootNode_ = new SectionTreeNode(null, null, null, "0");
			tree_.Add(rootNode_);
			buildTree(rootNode_, 1, currentCda_.getRootNode());

			log_.debug("Leaving SectionTree.Constructor");
		}

		public List<SectionTreeNode> tree { get { return tree_; } }
		public SectionTreeNode rootNode { get { return rootNode_; } }

		/// <summary>
		/// Depth-first: each section's children are built before its next sibling. Labels extend
		/// the parent's label with the child's index, so the root's second child is "0.1" and that
		/// child's first child is "0.1.0". level starts at 1 for the root's children.
		/// </summary>
		public void buildTree(SectionTreeNode secTree, int level, XmlNode sectionStartingNode)
		{
			log_.debug("Entering SectionTree.buildTree");

			int nextLevel = level + 1;
			List<Section> sectionList = currentCda_.getSections(sectionStartingNode, level);

			if (sectionList == null || sectionList.Count == 0)
			{
				return;
			}

			for (int i = 0; i < sectionList.Count; i++)
			{
				string lvlstr = string.Format("{0}.{1}", secTree.level, i);
				SectionTreeNode child = new SectionTreeNode(null, secTree, sectionList[i], lvlstr);
				secTree.childSections.Add(child);

				buildTree(child, nextLevel, child.section.sectionNode);
			}

			if (docProcessing_.deepestBookmarkLevel >= nextLevel)
			{
				return;
			}

			log_.debug("Leaving SectionTree.buildTree");
		}

		/// <summary>
		/// Only the match-section-order-definition entry, compared ignoring case, is acted on.
		/// Other entries are ignored, and a repeated entry runs the reordering again.
		/// </summary>
		public void reorderSection(List<string> sectionOrderRequest)
		{
			log_.debug("Entering SectionTree.reorderSection");

			foreach (string sectionOrder in sectionOrderRequest)
			{
				if (sectionOrder.Equals(GlobalSetting.mm_sectionOrder_MatchSectionOrderDefinition.ToString(), StringComparison.InvariantCultureIgnoreCase))
				{
					matchSectionOrderDefinition();
				}
			}

			log_.debug("Leaving SectionTree.reorderSection");
		}

		void matchSectionOrderDefinition()
		{
			log_.debug("Entering SectionTree.matchSectionOrderDefinition");

			int numPrioritySet = gatherScopeBookmarkPriorityInfo();
			List<SectionTreeNode> childSections = rootNode_.childSections;

			if (numPrioritySet == 0 || childSections.Count == 0)
			{
				return;
			}

			//New child section will be re-ordered per the task definition
			List<List<SectionTreeNode>> newChildSection = new List<List<SectionTreeNode>>();

			//Initialize it
			for (int i = 0; i < numPrioritySet; i++)
			{
				List<SectionTreeNode> subNodeList = new List<SectionTreeNode>();
				newChildSection.Add(subNodeList);
			}

			// A node with a negative priority takes the priority of the node before it, starting
			// from 0, so an unmatched section stays after the matched one it follows. Example:
			// priorities A 0, B -1, C 2, D -1, E 1 give buckets {A,B}, {E}, {C,D}, so the order
			// becomes A B E C D.
			int priority = 0;
			for (int i = 0; i < childSections.Count; i++)
			{
				SectionTreeNode secNode = childSections[i];
				if (secNode.priority >= 0)
				{
					priority = secNode.priority;
				}
				// Every carried priority must be below numPrioritySet, since it indexes the bucket
				// list directly.
				newChildSection[priority].Add(secNode);
			}

			//Merge the groups
			List<SectionTreeNode> reorderedChildSections = new List<SectionTreeNode>();
			for (int i = 0; i < newChildSection.Count; i++)
			{
				reorderedChildSections.AddRange(newChildSection[i]);
			}

			// Replaces only the root's child list; each node's own children are untouched.
			rootNode_.childSections = reorderedChildSections;
			log_.debug("Leaving SectionTree.matchSectionOrderDefinition");
		}

		int gatherScopeBookmarkPriorityInfo()
		{
			log_.debug("Entering SectionTree.gatherScopeBookmarkPriorityInfo");

			int lvl = 1;
			//Get the 2nd tier of the nodes and set the priority
			List<SectionTreeNode> astLevelNodes = rootNode_.childSections;
			List<SectionTreeNode> prioritySetNodes = new List<SectionTreeNode>();

			int numPrioritySet = 0;

			if (astLevelNodes.Count == 0)
			{
				return 0;
			}
			//Reorder the scope bookmark to the CDA section that this matches
			List<ScopeBookmark> reorderedScopeBookmark = docProcessing_.reorderScopeBookmark(lvl, docProcessing_.doc.Bookmarks);

			for (int i = 0; i < reorderedScopeBookmark.Count; i++)
			{
				ScopeBookmark curSb = reorderedScopeBookmark[i];
				if (curSb.priority < 0)
				{
					continue;
				}

				string filter = curSb.filter;
                string filterType = curSb.filterType;
                List<SectionTreeNode> matchingSectionNodes = findSections(astLevelNodes, filterType, filter);
				if (matchingSectionNodes.Count == 0)
				{
					//Description required to match a scope bookmark with respective clinical document section was not found
					continue;
				}

				// When several sections match, only the first receives the bookmark's priority.
				SectionTreeNode foundSecNode = matchingSectionNodes[0];
				foundSecNode.priority = curSb.priority;
				prioritySetNodes.Add(foundSecNode); 
				numPrioritySet++;
			}

			//The first child node is a preface section if the priority is less than 0
			if (astLevelNodes[0].priority < 0)
			{
				//Set the priority to the beginning so that it will change the order of sections and put the preface at the beginning.
				astLevelNodes[0].priority = 0;

				//Adjust the priority of other section nodes so that each has different priority
				foreach (SectionTreeNode stn in prioritySetNodes)
				{
					stn.priority = stn.priority + 1;
				}
				// Example: bookmarks with priorities 0 and 1 match C and E while the first child A
				// is unmatched; this leaves A 0, C 1, E 2 and returns 3.
				numPrioritySet++;
			}
			
			log_.debug("Leaving SectionTree.gatherScopeBookmarkPriorityInfo");
			return numPrioritySet;
		}

		public List<SectionTreeNode> findSections(List<SectionTreeNode> sectionNodes, string filterType, string filter)
		{
			List<SectionTreeNode> foundSection = new List<SectionTreeNode>();
			if (sectionNodes == null)
			{
				return foundSection;
			}

			// filterType is compared ignoring case; any value other than title or code returns an
			// empty list.
			if (filterType.Equals("title", StringComparison.InvariantCultureIgnoreCase))
			{
				foundSection = findSectionsByTitle(sectionNodes, filter);
			}
			else if (filterType.Equals("code", StringComparison.InvariantCultureIgnoreCase))
			{
				foundSection = findSectionsByCode(sectionNodes, filter);
			}

			return foundSection;
		}

        List<SectionTreeNode> findSectionsByTitle(IList<SectionTreeNode> sectionNodes, string title)
		{
            List<SectionTreeNode> foundSection = new List<SectionTreeNode>();
			if (sectionNodes == null || string.IsNullOrEmpty(title))
			{
				return foundSection;
			}


			//Ignore cases and spaces at the head or tail
			char[] separator = {'&', ';', ','};
			// The filter may list alternative titles separated by &, ; or , so "Allergies;
			// Medications" matches a section titled " allergies ".
			string[] titleArray = title.Split(separator);
			
			for (int i = 0; i < sectionNodes.Count; i++)
			{
				Section secn = sectionNodes[i].section;

				string cdaSectionTitle = secn.Title;
				if (cdaSectionTitle != null)
				{
					for (int j = 0; j < titleArray.Length; j++)
					{
						string desiredSectionTitle = titleArray[j].ToLower().Trim();
						if (desiredSectionTitle == cdaSectionTitle.ToLower().Trim())
						{
							foundSection.Add(sectionNodes[i]);
							// Stops at the first matching part, so each section is added at most
							// once.
							break;
						}
					}
				}
			}

			return foundSection;
		}

        List<SectionTreeNode> findSectionsByCode(List<SectionTreeNode> sectionNodes, string code)
		{
            List<SectionTreeNode> foundSection = new List<SectionTreeNode>();
			if (sectionNodes == null || string.IsNullOrEmpty(code))
			{
				return foundSection;
			}

			for (int i = 0; i < sectionNodes.Count; i++)
			{
                Section secn = (Section)sectionNodes[i].section;
				string curSectionCode = secn.Code;
				if (curSectionCode != null)
				{
					// Codes must match exactly, including case, and sections without a code are
					// skipped.
					if (code == curSectionCode)
					{
						foundSection.Add(sectionNodes[i]);
					}
				}
			}

			return foundSection;
		}
	}
}
