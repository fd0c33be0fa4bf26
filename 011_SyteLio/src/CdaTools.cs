namespace SyteLio {
  using System.IO;
  using System.Xml;
  using System.Xml.Serialization;

  /// <summary>
  /// Reads a CDS document as the services exchange it (a CdsDocument whose content is the CDA XML)
  /// and gives back the CDA it carries.
  /// </summary>
  public class CdaTools {
    public enum Version { VER_1_1 }

    public CdaTools(Version version) {
    }

    /// <summary>The CDA held as text in the content of the serialized CdsDocument.</summary>
    public XmlDocument convertCdsEditToCda(Stream cdsEdit) {
      XmlSerializer serializer = new XmlSerializer(typeof(CdsDocument), "urn:cds");
      CdsDocument document = (CdsDocument)serializer.Deserialize(cdsEdit);
      XmlDocument cda = new XmlDocument();
      cda.LoadXml(document.content);
      return cda;
    }
  }
}
