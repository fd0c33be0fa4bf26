/*
 * Declares an attribute that can be placed on an assembly or module more than once, each use
 * naming a type, and a nested MetaClass that builds instances of it. The first use of either class
 * runs the System unit's class constructor.
 */
#pragma warning disable 1591

namespace Borland.Delphi
{

using System;
using System.Runtime.InteropServices;

[Delphi.TUnitName("Borland.Delphi.System")]
[AttributeUsageAttribute((System.AttributeTargets.Assembly | System.AttributeTargets.Module), AllowMultiple = true)]
public class RuntimeRequiredAttribute : System.Attribute
{

  /// <summary>
  /// AType is accepted but not stored, so an instance holds no data of its own.
  /// </summary>
  public RuntimeRequiredAttribute(System.Type AType)
    : base()
  {
  }

  static RuntimeRequiredAttribute()
  {
    System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
  }


  //* Type parts *//
  [ComVisibleAttribute(false)]
  [CLSCompliantAttribute(false)]
  public class MetaClass : Borland.Delphi.TClass
  {
    public MetaClass()
      {
	FInstanceTypeHandle = typeof(RuntimeRequiredAttribute).TypeHandle;
      }

    public static RuntimeRequiredAttribute.MetaClass Instance = new RuntimeRequiredAttribute.MetaClass();

    /// <summary>
    /// Running the attribute's static constructor here also initializes the System unit before Instance
    /// is used.
    /// </summary>
    static MetaClass()
      {
	System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RuntimeRequiredAttribute).TypeHandle);
      }
    /// <summary>
    /// Forwards AType to the only constructor, which ignores it.
    /// </summary>
    public virtual System.Object CreateInstance(System.Type AType)
      {
	System.Object Result = new RuntimeRequiredAttribute(AType);
	return Result;
      }
  }
}
}

#pragma warning restore 1591
