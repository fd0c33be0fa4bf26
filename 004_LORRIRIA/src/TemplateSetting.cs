/*
 * Reads a Word template's document variables once, in the constructor, and exposes them as
 * read-only flags, section lists, a title renaming table and a plugin string. readGlobalConfig
 * walks every variable and skips those whose names start with one of three bookmark prefixes from
 * Common. It matches the rest case-insensitively against GlobalSetting names and stores their
 * values in the fields below. Multi-line values are split on CR and LF into lowercased lists or a
 * key-to-title table. removeDocumentVariable then deletes the "mm_" variables from the same
 * document, leaving the values already copied into the fields.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Office.Interop.Word;

namespace LORRIRIA
{
    /// <summary>
    /// TemplateSetting reads the document variables which are predefined when creator creates a template.
    /// </summary>
    public class TemplateSetting
    {
        /// <summary>
        /// Set by either the keep-section-order variable or the match-section-order variable, so
        /// which one wins depends on the order Word enumerates them in.
        /// </summary>
        private bool keepSectionOrder_ = false;

        /// <summary>
        /// Lowercased section names; lines are appended in order with no duplicate check.
        /// </summary>
        private List<string> excludeSecList_ = new List<string>();

        private List<string> negativeSecList_ = new List<string>();

        /// <summary>
        /// Keys are lowercased and trimmed section titles, and values are the replacement text
        /// exactly as written after the colon, untrimmed.
        /// </summary>
        private Hashtable titleRenamingTable_ = new Hashtable();

        private bool delEmptyBodySec_ = false;

        private bool delEmptyTitleSec_ = false;
        private bool multiDocPageBreak_ = false;

        private bool singleSpacePeriod_ = false;
        private bool singleSpaceColon_ = false;
        private string pluginDesciption_ = string.Empty;
        /// <summary>
        /// Receives the name of the match-section-order setting when that variable is "True"; no
        /// other entries are added.
        /// </summary>
        private List<string> sectionOrder_ = new List<string>();

        private static Logger log_ = Logger.getLogger(typeof(TemplateSetting));
        private Document template_;

        /// <summary>
        /// All settings are parsed here, so the document must already carry its variables when this
        /// object is built.
        /// </summary>
        public TemplateSetting(Document template)
        {
            log_.debug("Entering TemplateSetting.TemplateSetting");
            this.template_ = template;

            readGlobalConfig(template_);
            log_.debug("Leaving TemplateSetting.TemplateSetting");
        }

        public bool KeepSectionOrder
        {
            get
            {
                return keepSectionOrder_;
            }
        }
     
        public bool DelEmptyBodySec
        {
            get
            {
                return this.delEmptyBodySec_;
            }
        }

        public bool DelEmptyTitleSec
        {
            get
            {
                return delEmptyTitleSec_;
            }
        }
        public bool MultiDocPageBreak
        {
            get
            {
                return multiDocPageBreak_;
            }
        }
        public bool SingleSpacePeriod
        {
            get
            {
                return singleSpacePeriod_;
            }
        }
        public bool SingleSpaceColon
        {
            get
            {
                return singleSpaceColon_;
            }
        }
        /// <summary>
        /// Returns the live list rather than a copy, so callers that change it change this object's
        /// state.
        /// </summary>
        public List<string> NegativeSecList
        {
            get
            {
                return negativeSecList_;
            }
        }
        public List<string> ExcludeSecList
        {
            get
            {
                return excludeSecList_;
            }
        }

        public Hashtable TitleRenamingTable
        {
            get
            {
                return titleRenamingTable_;
            }
        }

        public string PluginDesciption
        {
            get
            {
                return pluginDesciption_;
            }
        }
        public List<string> SectionOrder
        {
            get
            {
                return sectionOrder_;
            }
        }
        /// <summary>
        /// Matching is case-insensitive, so "MM_x" is removed as well as "mm_x"; fields filled by
        /// the constructor keep their values.
        /// </summary>
        public void removeDocumentVariable()
        {
            log_.debug("Entering TemplateSetting.removeDocumentVariable");
            Variables dps = template_.Variables;
            System.Collections.IEnumerator i = dps.GetEnumerator();
            i.Reset();
            List<Variable> toDelete = new List<Variable>();
            while (i.MoveNext())
            {
                Variable p = (Variable)i.Current;

                if (p.Name.StartsWith("mm_", StringComparison.InvariantCultureIgnoreCase))
                {
                    toDelete.Add(p);
                }
            }
            // Deletion is deferred to this second loop so the Variables collection is not changed
            // while its enumerator is still walking it.
            foreach (Variable v in toDelete)
            {
                log_.debug("Delete Document Variable : " + v.Name);
                v.Delete();
            }
            log_.debug("Leaving TemplateSetting.removeDocumentVariable");
        }

        private void readGlobalConfig(Document doc)
        {
            log_.debug("Entering TemplateSetting.readGlobalConfig");
            Variables dps = doc.Variables;
            // Each character splits separately, so "a\r\nb" yields "a", "" and "b"; the builders
            // drop the empty entries.
            char[] lineSep = new char[] { '\r', '\n' };
            foreach (Variable p in dps)
            {
              
                string name = p.Name;
                // Variables with these prefixes are skipped before any setting name is compared.
                if (!name.StartsWith(Common.complexFieldTyBookmarkpePrefix) && !name.StartsWith(Common.fieldTyBookmarkpePrefix)
                    && !name.StartsWith(Common.scopeTypeBookmarkPrefix))
                {
                    if (name.Equals(GlobalSetting.mm_keepSectionOrder.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                       
                        // The comparison with "True" is exact and case-sensitive, so "true" or
                        // "TRUE" leaves the flag false.
                        keepSectionOrder_ = p.Value == "True";
                    }
                    else if (name.Equals(GlobalSetting.mm_delEmptyBodySec.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        delEmptyBodySec_ = p.Value == "True";

                    }
                    else if (name.Equals(GlobalSetting.mm_delEmptyTitleSec.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        delEmptyTitleSec_ = p.Value == "True";

                    }
                    else if (name.Equals(GlobalSetting.mm_multiDocPageBreak.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        multiDocPageBreak_ = p.Value == "True";

                    }
                    else if (name.Equals(GlobalSetting.mm_singleSpacePeriod.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        singleSpacePeriod_ = p.Value == "True";

                    }
                    else if (name.Equals(GlobalSetting.mm_singleSpaceColon.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        singleSpaceColon_ = p.Value == "True";

                    }
                    else if (name.Equals(GlobalSetting.mm_ignoreSections.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {

                        // "header" is appended so it is always ignored once this variable exists;
                        // for example "Intro\r\nAppendix" gives "intro", "appendix", "header".
                        createNegativeSecList(p.Value + "\r\nheader", lineSep);
                    }
                    else if (name.Equals(GlobalSetting.mm_excludeSectionsFromDocumentOrder.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {

                        createExcludeSecList(p.Value, lineSep);
                    }
                    else if (name.Equals(GlobalSetting.mm_mapSections.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        // Each line is split on colons; for example "Summary : Overview" stores
                        // key "summary" with value " Overview", leading space kept.
                        char[] mappingSep = new char[] { ':' };
                        createTitleRenamingTable(p.Value, lineSep, mappingSep);
                    }
                    else if (name.Equals(GlobalSetting.mm_plugins.ToString(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        pluginDesciption_ = p.Value;
                    }
                    else if (name.Equals(GlobalSetting.mm_sectionOrder_MatchSectionOrderDefinition.ToString(), StringComparison.InvariantCultureIgnoreCase) && p.Value =="True")
                    {
                        keepSectionOrder_ = true;
                        sectionOrder_.Add(GlobalSetting.mm_sectionOrder_MatchSectionOrderDefinition.ToString());
                    }
                    
                }


            }

            log_.debug("Leaving TemplateSetting.readGlobalConfig");
        }

        /// <summary>
        /// Appends to the existing list, so a second call adds entries instead of replacing them.
        /// </summary>
        private void createExcludeSecList(string txt, char[] separator)
        {
            log_.debug("Entering TemplateSetting.createExcludeSecList");
            string[] sections = txt.Split(separator);
            for (int i = 0; i < sections.Length; ++i)
            {
                if (sections[i] != null && sections[i].Length > 0)
                {
                    excludeSecList_.Add(sections[i].ToLower());
                }

            }
            log_.debug("Leaving TemplateSetting.createExcludeSecList");
        }

        /// <summary>
        /// Same splitting as createExcludeSecList, but it feeds the negative list, which
        /// readGlobalConfig fills with "header" appended.
        /// </summary>
        private void createNegativeSecList(string txt, char[] separator)
        {
            log_.debug("Entering TemplateSetting.createNegativeSecList");
            string[] sections = txt.Split(separator);
            for (int i = 0; i < sections.Length; ++i)
            {
                if (sections[i] != null && sections[i].Length > 0)
                {
                    negativeSecList_.Add(sections[i].ToLower());
                }

            }
            log_.debug("Leaving TemplateSetting.createNegativeSecList");
        }

        /// <summary>
        /// Builds the renaming table from lines of the form "old:new"; later lines for the same
        /// title overwrite earlier ones.
        /// </summary>
        private void createTitleRenamingTable(string txt, char[] lineSep, char[] mappingSep)
        {
            log_.debug("Entering TemplateSetting.createTitleRenamingTable");
            string[] mappings = txt.Split(lineSep);
            for (int i = 0; i < mappings.Length; ++i)
            {
                if (mappings[i] != null && mappings[i].Length > 0)
                {
                    string mapping = mappings[i];
                    string[] mm = mapping.Split(mappingSep);
                    // Lines without a colon are ignored, and for "a:b:c" only "b" is kept as the
                    // new title.
                    if (mm.Length >= 2)
                    {

                        // The key is lowercased and trimmed the same way both here and on insert,
                        // so "Intro" and " intro " map to one entry.
                        if (titleRenamingTable_.ContainsKey(mm[0].ToLower().Trim()))
                        {
                            titleRenamingTable_[mm[0].ToLower().Trim()] = mm[1];
                        }
                        else
                        {
                            titleRenamingTable_.Add(mm[0].ToLower().Trim(), mm[1]);
                        }
                    }
                }
            }
            log_.debug("Leaving TemplateSetting.createTitleRenamingTable");
        }


    }
}
