/*
 * Defines two field-only data classes that XmlSerializer maps to elements in the "urn:cds"
 * namespace and that COM clients reach through generated dual interfaces with fixed GUIDs. Callers
 * fill the public fields directly.
 */
namespace SyteLio {
  using System;
  using System.Web.Services;
  using System.Web.Services.Protocols;
  using System.Xml.Serialization;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;

  [Serializable]
  [XmlType(Namespace = "urn:cds")]
  [ComVisibleAttribute(true)]
  [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
  [GuidAttribute("8BC43811-CD08-4789-A550-5B563C5DE845")]
  [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
  public class Rate {
    public float currencyAmount;
    
    /// <summary>
    /// A null currencyCode is written as an xsi:nil element instead of being left out.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute(IsNullable = true)]
    public string currencyCode;
    
    public int unit;
  }

  [ComVisibleAttribute(true)]
  [Serializable]
  [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
  [GuidAttribute("20CFDDF7-8886-49c2-8FE8-ED4CBC16A804")]
  [XmlType(Namespace = "urn:cds")]
  [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
  public class PostalAddress {
    public bool ordered;
    
    /// <summary>
    /// Each array entry becomes its own postalAddressPart element directly under PostalAddress,
    /// with no wrapping array element.
    /// </summary>
    [System.Xml.Serialization.XmlElementAttribute("postalAddressPart", IsNullable = true)]
    public AddressPart[] postalAddressPart;
  }
}
