/*
 * Gathers the string keys that name each kind of service. The class has no instance state, so
 * callers read ServiceType members directly.
 */
namespace SyteLio {
  using System;
  using System.Web.Services;
  using System.Web.Services.Protocols;
  using System.Xml.Serialization;
  using System.Runtime.InteropServices;
  using System.Security.Permissions;


  [Serializable]
  [ComVisibleAttribute(true)]
  [ClassInterfaceAttribute(ClassInterfaceType.AutoDual)]
  [GuidAttribute("74A4607D-2EAE-43fc-BADE-3E9AB472D489")]
  [PermissionSet(SecurityAction.InheritanceDemand, Name = "FullTrust")]
  public class ServiceType {
    /// <summary>
    /// Const values are copied into every calling assembly at compile time, so changing a string
    /// here needs those callers to be rebuilt.
    /// </summary>
    public const string AUTHORCONTROL = "AuthorControl";
    public const string AUTHORSET = "Author";
    public const string CLINICSET = "Clinic";
    /// <summary>
    /// The stored key differs from the constant's name, so lookups must use "MtsoCustomer".
    /// </summary>
    public const string CUSTOMERSET = "MtsoCustomer";
    public const string DEPARTMENTSET = "Department";
    public const string DOCUMENTMODELREPOSITORY = "DocumentModel";
    public const string DOCUMENTREPOSITORY = "DocumentRepository";
    public const string FACILITYSET = "Facility";
    public const string MEDIAREPOSITORY = "MediaRepository";
    public const string NORMALTEXTREPOSITORY = "NormalText";
    public const string RELATEDENTITYSET = "RelatedEntity";
    public const string STATISTICSREGISTRY = "Statistics";
    /// <summary>
    /// The key is "Transcriptionist", not "Transcriber".
    /// </summary>
    public const string TRANSCRIBERSET = "Transcriptionist";
    public const string USERMANAGER = "UserManager";
    public const string VOCABULARY = "Vocabulary";
  }
}
