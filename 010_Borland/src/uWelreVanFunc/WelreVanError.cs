using System;
using System.Windows.Forms;
namespace uWelreVanFunc
{
	/// <summary>
	/// Exception type with no state of its own beyond System.Exception, so a catch (Exception)
	/// block, like those in FormMain, also catches it.
	/// </summary>
	[Borland.Delphi.TUnitName("uWelreVanFunc")]
	public class WelreVanError : Exception
	{

		#region Borland Implementation

		/* "The class WelreVanError" */
		[System.Runtime.InteropServices.ComVisibleAttribute(false), System.CLSCompliantAttribute(false)]
		public class WelreVanErrorClass : Borland.Delphi.DelphiObjectClass
		{
			/// <summary>
			/// Touching the class reference first runs WelreVanError's static constructor, so the
			/// unit's initialization has run before any instance is made through this class.
			/// </summary>
			static WelreVanErrorClass() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WelreVanError).TypeHandle); 	}
			public WelreVanErrorClass() 
			{ 
				// Records which runtime type this class reference stands for; every CreateInstance
				// overload must build that same type.
				FInstanceTypeHandle = typeof(WelreVanError).TypeHandle; 
			}
			/// <summary>
			/// Single shared class reference, created when WelreVanErrorClass is first initialized.
			/// </summary>
			public static uWelreVanFunc.WelreVanError.WelreVanErrorClass Prototype  = new WelreVanError.WelreVanErrorClass();
			/// <summary>
			/// Each CreateInstance overload mirrors one WelreVanError constructor, so code holding
			/// only the class reference can create the error without naming the type.
			/// </summary>
			public virtual object CreateInstance ( ) // c'tor
			{
				object result = new WelreVanError();
				return result;
			}
			public virtual object CreateInstance ( string message )
			{
				object result = new WelreVanError(message);
				return result;
			}
			/// <summary>
			/// The inner exception is passed through unchanged, so the original cause stays
			/// available in InnerException.
			/// </summary>
			public virtual object CreateInstance ( string message, System.Exception innerException )
			{
				object result = new WelreVanError(message,innerException);
				return result;
			}
		}
		#endregion

		#region Constructors

		/// <summary>
		/// Runs the unit's class constructor before this type is used, so unit-level setup always
		/// precedes the first WelreVanError.
		/// </summary>
		static WelreVanError() { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunc.Units.uWelreVanFunc).TypeHandle); }

		/* "constructor WelreVanError.Create" */
		public WelreVanError() : base() { }
		/// <summary>
		/// The message becomes Exception.Message, which is what the catch blocks in FormMain log
		/// and store in ErrorMsg.
		/// </summary>
		public WelreVanError(string message) : base(message) { }
		public WelreVanError(string message, System.Exception innerException) : base(message, innerException) { }
		#endregion

		#region Constructors & destructors

		/* "constructor Exception.CreateFmt" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Exception CreateFmt(WelreVanError.WelreVanErrorClass Self, [System.Runtime.InteropServices.In]string Msg, [System.Runtime.InteropServices.In]params System.Object[] Args) { return Borland.Vcl.ExceptionHelper.CreateFmt(Self, Msg, Args); }

		/* "constructor Exception.CreateHelp" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Exception CreateHelp(WelreVanError.WelreVanErrorClass Self, [System.Runtime.InteropServices.In]string Msg, System.Int32 AHelpContext) { return Borland.Vcl.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext); }

		/* "constructor Exception.CreateFmtHelp" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Exception CreateFmtHelp(WelreVanError.WelreVanErrorClass Self, [System.Runtime.InteropServices.In]string Msg, [System.Runtime.InteropServices.In]System.Object[] Args, System.Int32 AHelpContext) { return Borland.Vcl.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext); }
		#endregion

		#region Methods

		/* "function Exception.HResult" */
		public System.Int32 HResult() { return Borland.Vcl.ExceptionHelper.HResult(this); }

		/* "procedure TObject.Free" */
		public void Free() { Borland.Delphi.TObjectHelper.Free(this); }
		#endregion

		#region Class methods

		/* "function TObject.ClassType" */
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.DelphiObjectClass))]
		public Borland.Delphi.DelphiObjectClass ClassType() { return Borland.Delphi.TObjectHelper.ClassType(this); }

		/* "function TObject.ClassName" */
		[Borland.Delphi.TMethod(4u)]
		public static System.String ClassName(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self) { return Borland.Delphi.TObjectHelper.ClassName(Self); }

		/* "function TObject.ClassNameIs" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Boolean ClassNameIs(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self, [System.Runtime.InteropServices.In]System.String Name) { return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name); }

		/* "function TObject.ClassParent" */
		[Borland.Delphi.TMethod(4u)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.DelphiObjectClass))]
		public static Borland.Delphi.DelphiObjectClass ClassParent(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self) { return Borland.Delphi.TObjectHelper.ClassParent(Self); }

		/* "function TObject.ClassInfo" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Type ClassInfo(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self) { return Borland.Delphi.TObjectHelper.ClassInfo(Self); }

		/* "function TObject.InheritsFrom" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Boolean InheritsFrom(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self, Borland.Delphi.DelphiObjectClass AClass) { return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass); }

		/* "function TObject.MethodAddress" */
		[Borland.Delphi.TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self, [System.Runtime.InteropServices.In]System.String AName) { return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName); }

		/* "function TObject.MethodName" */
		[Borland.Delphi.TMethod(4u)]
		public static System.String MethodName(uWelreVanFunc.WelreVanError.WelreVanErrorClass Self, System.Reflection.MemberInfo ACode) { return Borland.Delphi.TObjectHelper.MethodName(Self, ACode); }
		#endregion

		#region Inherited methods

		/* "function TObject.FieldAddress" */
		public object FieldAddress([System.Runtime.InteropServices.In]System.String AName) { return Borland.Delphi.TObjectHelper.FieldAddress(this, AName); }

		/* "procedure TObject.Dispatch" */
		public void Dispatch(ref object Message) { Borland.Delphi.TObjectHelper.Dispatch(this, ref Message); }
		#endregion
	}
}
