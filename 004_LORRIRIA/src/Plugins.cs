/*
 * Turns a '|'-separated plugin description into an ordered list of items and applies them in that
 * order to a Cda document. Each item is a five-character type tag, then one separator character,
 * then a value. "#xsl#" takes a stylesheet location, "#net#" an assembly location, namespace and
 * class separated by commas, and "#blt#" a built-in function name. Malformed or unknown items are
 * dropped during parsing, and at apply time the first exception stops the remaining items.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace LORRIRIA
{
    internal class Plugins
    {
        /// <summary>
        /// Every type tag is five characters long; the value starts one character later, skipping
        /// the separator.
        /// </summary>
        private const int prefixLength_ = 5;
        private readonly string xslPrefix_ = "#xsl#";
        private readonly string dotNetPrefix_ = "#net#";
        private readonly string builtInFuncPrefix_ = "#blt#";
        private List<PluginItem> pluginItems_ = new List<PluginItem>();

        public Plugins(string pluginDesc)
        {
            log_.debug("Entering Plugins.Plugins");
            parseParameters(pluginDesc);
            log_.debug("Leaving Plugins.Plugins");
        }

        public int count
        {
            get { return pluginItems_.Count; }
        }

        private void parseParameters(string pluginDesc)
        {
            log_.debug("Entering Plugins.parseParameters");
            if (string.IsNullOrEmpty(pluginDesc))
            {
                return;
            }
            // Both paths trim each item, and empty items from "||" or a trailing '|' are dropped
            // by parsePluginItem.
            if (!pluginDesc.Contains("|"))
            {
                addPluginItemToCollection(pluginDesc.Trim());
            }
            else
            {
                string[] items = pluginDesc.Split(new char[] { '|' });
                for (int i = 0; i < items.Length; i++)
                {
                    addPluginItemToCollection(items[i].Trim());
                }
            }
            log_.debug("Leaving Plugins.parseParameters");
        }

        private void addPluginItemToCollection(string pluginDesc)
        {
            log_.debug("Entering Plugins.addPluginItemToCollection");
            PluginItem item = parsePluginItem(pluginDesc);
            if (item != null)
            {
                pluginItems_.Add(item);
            }
            log_.debug("Leaving Plugins.addPluginItemToCollection");
        }

        /// <summary>
        /// Returns null unless the text starts with '#', contains ':' somewhere and is at least six
        /// characters long. The character at index 5 is skipped whatever it is. Example:
        /// "#net#:lib.dll, My.Ns, Worker" gives location "lib.dll" and class "My.Ns.Worker", and
        /// "#xsl#:style.xsl" gives location "style.xsl".
        /// </summary>
        private PluginItem parsePluginItem(string pluginDesc)
        {
            log_.debug("Entering Plugins.parsePluginItem");
            if (string.IsNullOrEmpty(pluginDesc))
            {
                return null;
            }
            if (!pluginDesc.StartsWith("#") || pluginDesc.IndexOf(":") < 0 || pluginDesc.Length < prefixLength_ + 1)
            {
                return null;
            }
            PluginItem item = null;
            string prefix = pluginDesc.Substring(0, prefixLength_);
            PluginType type = getType(prefix);
            if (type == PluginType.XSLT)
            {
                string location = pluginDesc.Substring(prefixLength_ + 1);
                item = new PluginItem(type, location.Trim(), null);
            }
            else if (type == PluginType.DotNet)
            {
                string description = pluginDesc.Substring(prefixLength_ + 1);
                string[] parts = description.Split(new char[] { ',' });
                // Exactly three comma-separated parts are required, so a location that contains a
                // comma causes the item to be dropped.
                if (parts.Length != 3)
                {
                    return null;
                }
                string location = parts[0].Trim();
                string nameSpace = parts[1].Trim();
                string className = parts[2].Trim();
                string fullClassName = nameSpace + "." + className;
                item = new PluginItem(type, location, fullClassName);
            }
            else if (type == PluginType.BuiltInFunction)
            {
                // The function name is matched case-insensitively in apply. Names it doesn't
                // recognise do nothing there but are still logged as applied.
                string functionName = pluginDesc.Substring(prefixLength_ + 1);
                item = new PluginItem(type, functionName);
            }
            else
            {
                log_.info("Plugin Type not support :" + pluginDesc);
            }
            log_.debug("Leaving Plugins.parsePluginItem");
            return item;
        }

        /// <summary>
        /// Runs the items in list order against the same Cda and returns it. A null Cda or an empty
        /// list returns the input untouched. Any exception stops the rest and is logged at info
        /// level, so the returned Cda may carry only some of the changes.
        /// </summary>
        public Cda apply(Cda cda)
        {
            log_.debug("Entering Plugins.apply");
            if (cda == null || pluginItems_.Count == 0)
            {
                return cda;
            }
            try
            {
                foreach (PluginItem item in pluginItems_)
                {
                    if (item.PluginItemType == PluginType.XSLT)
                    {
                        cda.applyStyleSheet(item.PluginItemLocation);
                    }
                    else if (item.PluginItemType == PluginType.DotNet)
                    {
                        string fullClassName = item.PluginItemFullClassName;
                        string location = item.PluginItemLocation;
                        // The assembly is loaded from its location on every apply call. If
                        // CreateInstance finds no such class it returns null, and the next call
                        // throws, which ends the loop.
                        Assembly assembly = Assembly.LoadFile(location);
                        IPluginForPublisher plugin = (IPluginForPublisher)assembly.CreateInstance(fullClassName);
                        // The document the plugin returns replaces the Cda's XML.
                        cda.XmlDoc = plugin.preProcessingCDA(cda.XmlDoc, cda.getXmlnsManager());
                    }
                    else if (item.PluginItemType == PluginType.BuiltInFunction)
                    {
                        if (item.PluginItemName.Equals("createSectionsForPseudoSubSection", StringComparison.InvariantCultureIgnoreCase))
                        {
                            cda.createSectionsForPseudoSubSection();
                        }
                        else if (item.PluginItemName.Equals("condenseCda", StringComparison.InvariantCultureIgnoreCase))
                        {
                            cda.condenseCda();
                        }
                    }
                    log_.info("Applied plugin: " + item.ToString());
                }
            }
            catch (Exception ex)
            {
                log_.info("Failed to apply the plugins", ex);
            }
            log_.debug("Leaving Plugins.apply");
            return cda;
        }

        /// <summary>
        /// Compares the tag case-insensitively. Any other tag is Undefined, which parsePluginItem
        /// logs and then drops.
        /// </summary>
        private PluginType getType(string pluginItemType)
        {
            if (pluginItemType.Equals(xslPrefix_, StringComparison.InvariantCultureIgnoreCase))
            {
                return PluginType.XSLT;
            }
            if (pluginItemType.Equals(dotNetPrefix_, StringComparison.InvariantCultureIgnoreCase))
            {
                return PluginType.DotNet;
            }
            if (pluginItemType.Equals(builtInFuncPrefix_, StringComparison.InvariantCultureIgnoreCase))
            {
                return PluginType.BuiltInFunction;
            }
            return PluginType.Undefined;
        }

        private static Logger log_ = Logger.getLogger(typeof(Plugins));
    }
}
