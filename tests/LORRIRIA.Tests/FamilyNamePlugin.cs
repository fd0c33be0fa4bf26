using System.Xml;

namespace LORRIRIA.Tests
{
    /// <summary>A #net# plugin for the tests: upper-cases the patient's family name.</summary>
    public class FamilyNamePlugin : IPluginForPublisher
    {
        public XmlDocument preProcessingCDA(XmlDocument xmlDoc, XmlNamespaceManager mgr)
        {
            foreach (XmlNode family in xmlDoc.SelectNodes("//cda:recordTarget//cda:family", mgr))
            {
                family.InnerText = family.InnerText.ToUpper();
            }
            return xmlDoc;
        }
    }
}
