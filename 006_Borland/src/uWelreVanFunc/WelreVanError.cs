using System;
using System.Reflection;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Borland.Vcl;
using Borland.Vcl.Units;
using System.Windows.Forms;

namespace uWelreVanFunc
{
	/// <summary>
	/// WelreVanError is a .NET exception that also exposes the Delphi-style class members. Each one
	/// forwards to ExceptionHelper or TObjectHelper, so it can be raised and inspected through its
	/// metaclass like any other Delphi exception class.
	/// </summary>
	[TUnitName("uWelreVanFunc")]
	public class WelreVanError : Exception
	{
        /// <summary>
        /// The static "class methods" take the metaclass as Self instead of using this. The
        /// factories return Exception, so a caller that needs WelreVanError members must cast.
        /// </summary>
        [TMethodAttribute(4u)]
        public static Exception CreateFmt(MetaWelreVanError Self, [In] string Msg, [In] params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }

        [TMethodAttribute(4u)]
        public static Exception CreateHelp(MetaWelreVanError Self, [In] string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }

        [TMethodAttribute(4u)]
        public static Exception CreateFmtHelp(MetaWelreVanError Self, [In] string Msg, [In] object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }

        /// <summary>
        /// new hides the inherited HResult member behind a method. This version is reached only
        /// through a reference typed as WelreVanError.
        /// </summary>
        public new int HResult()
        {
            return ExceptionHelper.HResult(this);
        }

        public void Free()
        {
            TObjectHelper.Free(this);
        }

        [return: TAliasType(typeof (TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }

        [TMethodAttribute(4u)]
        public static string ClassName(MetaWelreVanError Self)
        {
            return TObjectHelper.ClassName(Self);
        }

        [TMethodAttribute(4u)]
        public static bool ClassNameIs(MetaWelreVanError Self, [In] string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }

        [TMethodAttribute(4u)]
        [return: TAliasType(typeof (TClass))]
        public static TClass ClassParent(MetaWelreVanError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }

        [TMethodAttribute(4u)]
        public static Type ClassInfo(MetaWelreVanError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }

        [TMethodAttribute(4u)]
        public static bool InheritsFrom(MetaWelreVanError Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }

        [TMethodAttribute(4u)]
        public static MemberInfo MethodAddress(MetaWelreVanError Self, [In] string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }

        [TMethodAttribute(4u)]
        public static string MethodName(MetaWelreVanError Self, MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }

        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }

        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }

        /// <summary>
        /// Forces the unit's class constructor to run before WelreVanError is first used, so
        /// unit-level initialization always comes first.
        /// </summary>
        static WelreVanError()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (uWelreVanFunc.Units.uWelreVanFunc).TypeHandle);
        }

        public WelreVanError()
            : base()
        {
        }

        public WelreVanError(string message)
            : base(message)
        {
            
        }

        // Initializes a new instance of the WelreVanError class with a specified error message and a reference to the inner exception that is the cause of this exception.
        public WelreVanError(string message, Exception innerException)
            : base(message, innerException)
        {
            
        }

        /// <summary>
        /// Metaclass for WelreVanError. The single shared Instance stands for the type, and each
        /// CreateInstance overload matches one public constructor.
        /// </summary>
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaWelreVanError : TClass
        {
			public static MetaWelreVanError Instance;
            
            public MetaWelreVanError()
            {
                FInstanceTypeHandle = typeof (WelreVanError).TypeHandle;
            }

            /// <summary>
            /// Instance is assigned before WelreVanError's static constructor is forced. Code reached
            /// from that constructor therefore already sees a non-null Instance.
            /// </summary>
            static MetaWelreVanError()
            {
                Instance = new MetaWelreVanError();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof (WelreVanError).TypeHandle);
            }

            /// <summary>
            /// Each overload returns object, so callers cast to WelreVanError or Exception.
            /// </summary>
            public virtual object CreateInstance()
            {
                object instance = new WelreVanError();
                return instance;
            }
            
            public virtual object CreateInstance(string message)
            {
                object instance = new WelreVanError(message);
                return instance;
            }

            // Creates an instance of the WelreVanError class with a message and InnerException
            public virtual object CreateInstance(string message, Exception innerException)
            {
                object instance = new WelreVanError(message, innerException);
                return instance;
            }
        }
    }
}
