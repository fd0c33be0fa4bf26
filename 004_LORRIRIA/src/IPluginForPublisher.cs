/*
 * Plugin contract: takes an XmlDocument with its namespace manager and returns an XmlDocument.
 */
using System.Xml;

namespace LORRIRIA
{
    public interface IPluginForPublisher
    {
        XmlDocument preProcessingCDA(XmlDocument xmlDoc, XmlNamespaceManager mgr);

    }
}
