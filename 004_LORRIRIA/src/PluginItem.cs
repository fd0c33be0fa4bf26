namespace LORRIRIA
{
    //it is a container for storing plugin code file location, class name or function name 
    //and the type of the plugin
    class PluginItem
    {
        private PluginType pluginItemType_;
        private string pluginItemLocation_;//location of file
        private string pluginItemFullClassName_;//DelimClass.DelimMethod for .NET or EmbeddedFunction or PluginFileName for an XSLT file
        private string pluginItemName_;//PluginFileName when the type is builtin function;

        /// <summary>
        /// Location-based plugin: pluginItemName_ stays null, so the name getter returns null for
        /// items built here.
        /// </summary>
        public PluginItem(PluginType pluginItemType, string pluginItemLocation, string pluginItemFullClassName)
        {
            pluginItemType_ = pluginItemType;
            pluginItemLocation_ = pluginItemLocation;
            pluginItemFullClassName_ = pluginItemFullClassName;
        }

        /// <summary>
        /// Name-only plugin: location and full class name stay null.
        /// </summary>
        public PluginItem(PluginType pluginItemType, string pluginItemName)
        {
            pluginItemType_ = pluginItemType;
            pluginItemName_ = pluginItemName;
        }

        public PluginType PluginItemType
        {
            get
            {
                return pluginItemType_;
            }
        }

        public string PluginItemLocation
        {
            get
            {
                return pluginItemLocation_;
            }
        }

        public string PluginItemFullClassName
        {
            get
            {
                return pluginItemFullClassName_;
            }
        }

        public string PluginItemName
        {
            get
            {
                return pluginItemName_;
            }
        }

        public override string ToString()
        {
            // Name and location are joined with no separator. Each constructor leaves one of them
            // null, which string.Format renders as empty, so only the one that was set appears.
            string itemDescription = string.Format("{0} {1}{2}", pluginItemType_, pluginItemName_, pluginItemLocation_);
            return itemDescription;
        }
    }
}
