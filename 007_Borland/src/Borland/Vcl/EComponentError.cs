/*
 * Declares an exception type that Delphi-style code can treat as a class with a class reference.
 * The nested MetaClass plays the class-reference role, and its shared Instance is what callers
 * pass as Self. Class-level members are static methods that take that descriptor and forward it to
 * ExceptionHelper or TObjectHelper. Instance members forward this. Touching either class triggers
 * the Classes unit's class constructor.
 */
#pragma warning disable 1591

namespace Borland.Vcl
{

using System;
using Borland.Delphi;
using System.Runtime.InteropServices;
using Borland.Vcl.Units;

/// <summary>
/// Exception raised by the Classes unit. The static helpers below take the MetaClass type descriptor as
/// Self, not an instance.
/// </summary>
[Borland.Delphi.TUnitName("Borland.Vcl.Classes")]
public class EComponentError : Exception
{
    //* Type parts *//
    [ComVisibleAttribute(false)]
    [CLSCompliantAttribute(false)]
    public class MetaClass : Borland.Delphi.TClass
    {
      public MetaClass()
	{
	  // Ties this descriptor to EComponentError's runtime type handle.
	  FInstanceTypeHandle = typeof(EComponentError).TypeHandle;
	}
      /// <summary>
      /// One shared descriptor instance, created when MetaClass is first touched.
      /// </summary>
      public static EComponentError.MetaClass Instance = new EComponentError.MetaClass();
      /// <summary>
      /// In C# the Instance field initializer runs before this body. The body then forces
      /// EComponentError's static constructor, so the unit is initialized by the time the
      /// descriptor is first used.
      /// </summary>
      static MetaClass()
	{
	  System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EComponentError).TypeHandle);
	}
      /// <summary>
      /// The three CreateInstance overloads match the three public constructors one for one and
      /// return the new exception typed as object.
      /// </summary>
      public virtual System.Object CreateInstance()
	{
	  System.Object Result = new EComponentError();
	  return Result;
	}
      public virtual System.Object CreateInstance(string message)
	{
	  System.Object Result = new EComponentError(message);
	  return Result;
	}
      public virtual System.Object CreateInstance(string message, System.Exception innerException)
	{
	  System.Object Result = new EComponentError(message, innerException);
	  return Result;
	}
    }


    /// <summary>
    /// Returns what ExceptionHelper.CreateFmt gives for this descriptor, typed as System.Exception
    /// rather than EComponentError.
    /// </summary>
    [TMethod(4u)]
    public static System.Exception CreateFmt(EComponentError.MetaClass Self, [In] string Msg, [In] params object[] Args)
    {
      System.Exception Result = ExceptionHelper.CreateFmt(Self, Msg, Args);
      return Result;
    }


    /// <summary>
    /// CreateHelp and CreateFmtHelp follow the same forwarding pattern and add a help context
    /// number.
    /// </summary>
    [TMethod(4u)]
    public static System.Exception CreateHelp(EComponentError.MetaClass Self, [In] string Msg, int AHelpContext)
    {
      System.Exception Result = ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
      return Result;
    }


    /// <summary>
    /// Args is a plain array here, not params, so callers must build the array themselves.
    /// </summary>
    [TMethod(4u)]
    public static System.Exception CreateFmtHelp(EComponentError.MetaClass Self, [In] string Msg, [In] object[] Args, int AHelpContext)
    {
      System.Exception Result = ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
      return Result;
    }


    public int HResult()
    {
      int Result = ExceptionHelper.HResult(this);
      return Result;
    }
    public EComponentError()
      : base()
    {
    }


    public EComponentError(string message)
      : base(message)
    {
    }


    public EComponentError(string message, System.Exception innerException)
      : base(message, innerException)
    {
    }


    //* Object destructor and cleanup *//
    public void Free()
    {
      // Delphi-style Free on this instance, routed through TObjectHelper, which decides what
      // freeing an exception object means.
      Borland.Delphi.TObjectHelper.Free(this);
    }


    /// <summary>
    /// The result is typed as the alias class TClass, not as System.Type.
    /// </summary>
    [return: TAliasType(typeof(Borland.Delphi.TClass))]
    public Borland.Delphi.TClass ClassType()
    {
      Borland.Delphi.TClass Result = Borland.Delphi.TObjectHelper.ClassType(this);
      return Result;
    }


    /// <summary>
    /// The class-level queries below all pass the MetaClass descriptor to TObjectHelper.
    /// </summary>
    [TMethod(4u)]
    public static string ClassName(EComponentError.MetaClass Self)
    {
      string Result = Borland.Delphi.TObjectHelper.ClassName(Self);
      return Result;
    }


    [TMethod(4u)]
    public static bool ClassNameIs(EComponentError.MetaClass Self, [In] string Name)
    {
      bool Result = Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
      return Result;
    }


    [TMethod(4u)]
    [return: TAliasType(typeof(Borland.Delphi.TClass))]
    public static Borland.Delphi.TClass ClassParent(EComponentError.MetaClass Self)
    {
      Borland.Delphi.TClass Result = Borland.Delphi.TObjectHelper.ClassParent(Self);
      return Result;
    }


    [TMethod(4u)]
    public static System.Type ClassInfo(EComponentError.MetaClass Self)
    {
      System.Type Result = Borland.Delphi.TObjectHelper.ClassInfo(Self);
      return Result;
    }


    [TMethod(4u)]
    public static bool InheritsFrom(EComponentError.MetaClass Self, Borland.Delphi.TClass AClass)
    {
      bool Result = Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
      return Result;
    }
    /// <summary>
    /// Yields reflection MemberInfo where Delphi would give a code address. MethodName below
    /// accepts that same MemberInfo type back.
    /// </summary>
    [TMethod(4u)]
    public static System.Reflection.MemberInfo MethodAddress(EComponentError.MetaClass Self, [In] string AName)
    {
      System.Reflection.MemberInfo Result = Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
      return Result;
    }


    [TMethod(4u)]
    public static string MethodName(EComponentError.MetaClass Self, System.Reflection.MemberInfo ACode)
    {
      string Result = Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
      return Result;
    }
    /// <summary>
    /// FieldAddress and Dispatch are instance members that pass this, unlike the static class
    /// queries above, which pass the MetaClass. Dispatch takes Message by ref, so TObjectHelper may
    /// replace it.
    /// </summary>
    public object FieldAddress([In] string AName)
    {
      object Result = Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
      return Result;
    }

    public void Dispatch(ref object Message)
    {
      Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
    }

    /// <summary>
    /// Runs the Classes unit's class constructor the first time EComponentError is touched,
    /// including the indirect touch from MetaClass's static constructor.
    /// </summary>
    static EComponentError()
    {
      System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
    }
  }  
}

#pragma warning restore 1591
