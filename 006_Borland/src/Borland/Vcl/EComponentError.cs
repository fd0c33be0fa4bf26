/*
 * Defines the exception type for component errors, together with a Delphi-style class reference
 * for it. The nested MetaClass keeps one shared Instance and can build the exception through any
 * of its three constructors. The static Create* and class-query methods take that metaclass as
 * Self and pass it, with their arguments, to ExceptionHelper or TObjectHelper, while the instance
 * methods pass this. The static constructors form a chain: touching the metaclass runs this
 * class's constructor, which in turn runs the Classes unit's constructor.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Vcl;
using Borland.Delphi.System;

namespace Borland.Vcl
{
	[TUnitName("Borland.Vcl.Classes")]
	public class EComponentError : Exception
	{
		/// <summary>
		/// Metaclass for EComponentError
		/// </summary>
		[ComVisible(false)]
		[CLSCompliant(false)]
		public class MetaClass : TClass
		{
			public static MetaClass Instance;

			public MetaClass()
			{
				// Records the runtime type this metaclass stands for, so class-level queries made
				// through it resolve to EComponentError.
				FInstanceTypeHandle = typeof(EComponentError).TypeHandle;
			}

			static MetaClass()
			{
				Instance = new MetaClass();
				// Instance is assigned first. Forcing the outer class constructor then also runs
				// the Classes unit's constructor, so reaching Instance prepares the whole unit.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(EComponentError).TypeHandle);
			}
			
			virtual public Object Instantiate()
			{
				return new EComponentError();
			}
			
			virtual public Object Instantiate([In] String message)
			{
				return new EComponentError(message);
			}
			
			virtual public Object Instantiate([In] String message, Exception innerException)
			{
				return new EComponentError(message, innerException);
			}
		}

		public EComponentError() {}
		
		/// <summary>
		/// Initializes the class with an error message
		/// </summary>
		public EComponentError(String message) : base(message) {}
		
		/// <summary>
		/// Initializes the class with an error message and an inner exception
		/// </summary>
		public EComponentError(string message, Exception innerException) : base(message, innerException) {}
		
		[TMethod(4u)]
		public static new Exception CreateFmt(MetaClass Self, [In] String Msg, [In] params Object[] Args)
		{
			return ExceptionHelper.CreateFmt(Self, Msg, Args);
		}
			
		[TMethod(4u)]
		public static new Exception CreateHelp(MetaClass Self, [In] String Msg, int AHelpContext)
		{
			return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
		}
			
		[TMethod(4u)]
		public static new Exception CreateFmtHelp(MetaClass Self, [In] String Msg, [In] object[] Args, int AHelpContext)
		{
			return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
		}
		
		/// <summary>
		/// Declared with new, so calls made through an EComponentError reference reach these
		/// helper-based versions instead of the inherited members of the same names.
		/// </summary>
		public new int HResult()
		{
			return ExceptionHelper.HResult(this);
		}
			
		public new void Free()
		{
			TObjectHelper.Free(this);
		}
			
		[return: TAliasType(typeof(TClass))]
		public new TClass ClassType()
		{
			return TObjectHelper.ClassType(this);
		}
			
		[TMethod(4u)]
		public static new String ClassName(MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}
			
		[TMethod(4u)]
		public static new Boolean ClassNameIs(MetaClass Self, [In] String Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}
			
		[TMethod(4u)]
		[return: TAliasType(typeof(TClass))]
		public static new TClass ClassParent(MetaClass Self)
		{
			return TObjectHelper.ClassParent(Self);
		}
			
		[TMethod(4u)]
		public static new System.Type ClassInfo(MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}
			
		[TMethod(4u)]
		public static new Boolean InheritsFrom(MetaClass Self, TClass AClass)
		{
			return TObjectHelper.InheritsFrom(Self, AClass);
		}
			
		[TMethod(4u)]
		public static new MemberInfo MethodAddress(MetaClass Self, [In] String AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}
			
		[TMethod(4u)]
		public static new String MethodName(MetaClass Self, System.Reflection.MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}
		
		public new Object FieldAddress([In] String AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}
			
		public new void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
							
		/// <summary>
		/// Runs before this class is first used, so the Classes unit is set up before any exception
		/// of this type is built.
		/// </summary>
		static EComponentError()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Vcl.Units.Classes).TypeHandle);
		}
	}
}
