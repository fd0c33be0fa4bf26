/*
 * Parses a block of alternating key and value lines into a string-keyed Hashtable and serves typed
 * lookups over it. The constructor runs createConfig, which pairs the trimmed lines and, unless
 * the variable name starts with the scope bookmark prefix, adds an isSection flag. FConfig members
 * become keys through ToString, so FConfig.Filter reads the "Filter" entry. When a key is absent,
 * the typed getters return a fallback instead of throwing: null, Int32.MinValue or false.
 */
using System;
using System.Collections;
using System.Xml.XPath;

namespace LORRIRIA
{
    /// <summary>
    /// Member names are the config keys, so renaming a member changes which entry it reads.
    /// </summary>
    public enum FConfig
    {
        Name = 0,
        type,
        FilterType,
        Enumerations,
        Filter,
        ItemSpacing,
        ParaSpacing,
        ParagraphMark,
        InitCap,
        SubSectionParagraphFormat,
        Vertical,
        BoldSub,
        DefaultValue,
        isSection,
        decimalPlaces,
        Format,
        propertyGroup,
        property,
        xpath,
        GalleryIndex
    }
    public class FieldConfig
    {
        private static Logger log_ = Logger.getLogger(typeof (FieldConfig));
        private Hashtable config_ = new Hashtable();
        private string defaultValue_;

        public FieldConfig(string variableName, string variableValue)
        {
            log_.debug("Entering FieldConfig.FieldConfig");
            createConfig(variableName, variableValue);
            log_.debug("Leaving FieldConfig.FieldConfig");
        }

        /// <summary>
        /// The getter hands out a shallow clone, so adding or removing keys on it leaves config_
        /// alone; the setter stores the caller's table itself, and a default value already cached
        /// by getDefaultValue survives the swap.
        /// </summary>
        public Hashtable config {
            get {
                return (Hashtable)config_.Clone();
            }
            set {
                config_ = value;
            }
        }

        public void addConfigItem(string key, string v)
        {
            // Hashtable.Add throws on a duplicate key, so a key repeated in the parsed text fails
            // construction.
            config_.Add(key, v);
        }

        public bool hasConfigItem(string key)
        {
            return config_.Contains(key);
        }

        public bool hasConfigItem(FConfig key)
        {
            return config_.Contains(key.ToString());
        }

        public string getConfigItem(string key)
        {
            if (!hasConfigItem(key))
                return null;
            return config_[key].ToString();
        }

        public string getConfigItemInString(FConfig key)
        {
            if (!hasConfigItem(key))
                return null;
            return config_[key.ToString()].ToString();
        }

        public int getConfigItemInInt(FConfig key)
        {
            if (!hasConfigItem(key))
                return Int32.MinValue;
            // Int32.MinValue marks an absent key; a present but non-numeric value makes
            // Convert.ToInt32 throw.
            return Convert.ToInt32(config_[key.ToString()].ToString());
        }

        public bool getConfigItemInBool(FConfig key)
        {
            if (!hasConfigItem(key))
                return false;
            // Only the exact text "1" counts as true; "true" or "yes" give false.
            return config_[key.ToString()].ToString().Equals("1");
        }

        public string getDefaultValue()
        {
            // A found value is cached; an absent one leaves null cached, so the lookup repeats on
            // every call.
            if (defaultValue_ != null)
                return defaultValue_;
            if (!hasConfigItem(FConfig.DefaultValue))
            {
                defaultValue_ = null;
                return null;
            }
            defaultValue_ = (string)config_[FConfig.DefaultValue.ToString()];
            return defaultValue_;
        }

        public override string ToString()
        {
            string s = string.Empty;
            IDictionaryEnumerator it = config_.GetEnumerator();
            while (it.MoveNext())
            {
                // Empty values print as NULL, and lines follow Hashtable enumeration order, not
                // insertion order.
                string v = it.Value.ToString();
                if (string.IsNullOrEmpty(v))
                    v = "NULL";
                s += it.Key + " = " + v + "\n";
            }
            return s;
        }

        private void createConfig(string variableName, string variableValue)
        {
            log_.debug("Entering FieldConfig.createConfig");

            //remove whitespace first, then split it
            string variableValueTmp = variableValue.Trim();
            char[] delim = {'\n'};
            string[] splittedItems = variableValueTmp.Split(delim);
            bool isSect = false;

            for (int i = 0; i < splittedItems.Length - 1; i += 2)
            {
                string key = splittedItems[i].Trim();
                string v = splittedItems[i + 1].Trim();
                addConfigItem(key, v);
                // One value starting with "section" in any letter case, such as "Section" or
                // "sectionBody", marks the whole config as a section.
                if (v.ToLower().StartsWith("section"))
                    isSect = true;
            }

            // Scope bookmarks get no isSection entry, so reading it for them yields false. For
            // other names, input that already has an isSection key makes this Add throw.
            if (!variableName.StartsWith(Common.scopeTypeBookmarkPrefix, StringComparison.InvariantCultureIgnoreCase))
            {
                string isSection = isSect ? "1" : "0";
                addConfigItem(FConfig.isSection.ToString(), isSection);
            }
            log_.debug("Leaving FieldConfig.createConfig");
        }
    }
}
