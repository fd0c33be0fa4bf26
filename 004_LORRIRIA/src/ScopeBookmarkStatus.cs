/*
 * Holds per-bookmark state for a scope bookmark and its section node, plus Section, a value object
 * for one document section's index, title, codes, id and XML nodes. The ScopeBookmarkStatus
 * constructor inspects the prefixed bookmarks nested in the scope bookmark's range to find its
 * parent and whether deeper ones exist. Its remaining flags start at fixed defaults for callers to
 * update.
 */
using System;

using System.Xml;
using Word = Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
	class ScopeBookmarkStatus
	{
		private static Logger log_ = Logger.getLogger(typeof(ScopeBookmarkStatus));

		public int level;
		public Word.Bookmark scopeBookmark;
		public string parentBookmarkName = string.Empty;
		public SectionTreeNode sectionNode;

		public bool noMatch = true;

		public bool hasSubSectionBookmark = false;
		public bool emptySubSectionBody = true;
		public bool emptyBody = false;
		public bool emptyTitle = false;
		public bool groupEmpty = false;
		public bool delScopeRange = false;

		/// <summary>
		/// levelInfo maps bookmark names to levels. Example with lvl 2: a nested prefixed bookmark
		/// at level 3 sets hasSubSectionBookmark, and one at level 1 becomes parentBookmarkName.
		/// Prefixed bookmarks at level 2, or below level 1, change nothing, as do names missing
		/// from levelInfo.
		/// </summary>
		public ScopeBookmarkStatus(int lvl, Word.Bookmark bookmark, SectionTreeNode secNode, System.Collections.Hashtable levelInfo)
		{
			log_.debug("Entering GroupBookmarkStatus.GroupBookmarkStatus");

			level = lvl;
			scopeBookmark = bookmark;
			sectionNode = secNode;

			foreach (Word.Bookmark bm in bookmark.Range.Bookmarks)
			{
				string bmName = bm.Name;

				if (bmName.StartsWith(Common.scopeTypeBookmarkPrefix))
				{
                    if(levelInfo.ContainsKey(bmName))
                    {
                        // The level is read through ToString, so stored ints and numeric strings
                        // both work; a non-numeric value makes Convert throw.
                        int bmLvl = Convert.ToInt32(levelInfo[bmName].ToString());
                        if (bmLvl > lvl)
                        {
                            hasSubSectionBookmark = true;
                        }
                        else if (bmLvl == lvl - 1)
                        {
                            // If several bookmarks at level lvl-1 are nested here, the last one
                            // enumerated wins.
                            parentBookmarkName = bmName;
                        }
                    }
				}
			}
			log_.debug("Leaving GroupBookmarkStatus.GroupBookmarkStatus");
		}
	}

	public class Section
	{
		static Logger log_ = Logger.getLogger(typeof(Section));
		int index_;
		string title_;
		string code_;
		string confidentialityCode_;
		string languageCode_;
		string id_;
		string bmScopeName_;
		XmlNode body_;

		bool hasSubSection_;
		bool isBodyBolded_;
		XmlNode section_;

		/// <summary>
		/// Parameter order: languageCode comes before confidentialityCode.
		/// </summary>
		public Section(int index, string title, string code, string languageCode, string confidentialityCode, string id, XmlNode body, XmlNode section, bool hasSubSection)
		{
			log_.debug("Entering Section.Section");
			index_ = index;
			title_ = title;
			code_ = code;
			languageCode_ = languageCode;
			confidentialityCode_ = confidentialityCode;
			id_ = id;
			body_ = body;
			section_ = section;
			hasSubSection_ = hasSubSection;
			log_.debug("Leaving Section.Section");
		}
		public int Index
		{
			get
			{
				return index_;
			}
		}
		public string Title
		{
			get
			{
				return title_;
			}
		}
		public string Code
		{
			get
			{
				return code_;
			}
		}
		public string LanguageCode
		{
			get
			{
				return languageCode_;
			}
		}
		public string ConfidentialityCode
		{
			get
			{
				return confidentialityCode_;
			}
		}
		public string id
		{
			get
			{
				return id_;
			}
		}

		/// <summary>
		/// Section never sets this itself; it stays null until a caller assigns it.
		/// </summary>
		public string bmScopeName
		{
			get
			{
				return bmScopeName_;
			}

			set
			{
				bmScopeName_ = value;
			}
		}

		/// <summary>
		/// Hold the content of the section element
		/// </summary>
		public XmlNode Body
		{
			get
			{

				return body_;
			}
		}

		public bool isBodyBolded
		{
			set
			{
				isBodyBolded_ = value;
			}

			get
			{
				return isBodyBolded_;
			}
		}

		/// <summary>
		/// Original section element
		/// </summary>
		public XmlNode sectionNode
		{
			get
			{
				return section_;
			}
		}

		/// <summary>
		/// True if this section has at least one subsection
		/// </summary>
		public bool hasSubSection
		{
			get
			{
				return hasSubSection_;
			}
		}
	}
}
