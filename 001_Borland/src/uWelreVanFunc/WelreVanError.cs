/*
 * Defines the exception type of the uWelreVanFunc unit together with its class-reference object.
 * The static factory and reflection helpers take that object as Self and forward to
 * ExceptionHelper or TObjectHelper, while the instance helpers pass the exception itself. Static
 * constructors chain from the class-reference object to the exception and on to the unit, so the
 * unit is initialized before any instance exists.
 */
namespace uWelreVanFunc
{
    #region Using directives.
    using System;
    using System.Runtime.InteropServices;
    #endregion
    
    /// <summary>
    /// Exception type of the uWelreVanFunc unit. It derives from System.Exception, so the catch
    /// (Exception) blocks in FormWelreVan also catch it.
    /// </summary>
    [global::Borland.Delphi.TUnitName("uWelreVanFunc")]
    public class WelreVanError : Exception
    {
        /// <summary>
        /// Class-reference object for WelreVanError. Each CreateObject overload builds the exception
        /// through the matching constructor, so the three overloads must stay in step with the
        /// three constructors below.
        /// </summary>
        [CLSCompliant(false)]
        [ComVisible(false)]
        public class ModalErrorClass : Borland.Delphi.TClass
        {
            /// <summary>
            /// Shared reference to pass as Self to the static helpers below.
            /// </summary>
            public static ModalErrorClass Instance = new ModalErrorClass();
            public ModalErrorClass()
            {
                FInstanceTypeHandle = typeof(WelreVanError).TypeHandle;
            }
            
            /// <summary>
            /// Forces WelreVanError's class constructor, and through it the unit's initialization, to
            /// run before this class-reference object is used.
            /// </summary>
            static ModalErrorClass()
            {
                global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WelreVanError).TypeHandle);
            }
            
            public virtual object CreateObject()
            {
                object result = new WelreVanError();
                return result;
            }
            
            public virtual object CreateObject(string message)
            {
                object result = new WelreVanError(message);
                return result;
            }
            
            public virtual object CreateObject(string message, Exception innerException)
            {
                object result = new WelreVanError(message, innerException);
                return result;
            }
        }

        /// <summary>
        /// Passes Self, Msg and Args unchanged to ExceptionHelper.CreateFmt and returns the
        /// Exception it builds. Args is a params array, so format arguments can be listed directly
        /// after Msg.
        /// </summary>
        public static Exception CreateFmt(ModalErrorClass Self, [global::System.Runtime.InteropServices.In] string Msg, [global::System.Runtime.InteropServices.In] params object[] Args)
        {
            return Borland.Vcl.ExceptionHelper.CreateFmt(Self, Msg, Args);
        }
        
        /// <summary>
        /// Same forwarding, with a help context in place of format arguments.
        /// </summary>
        public static Exception CreateHelp(ModalErrorClass Self, [global::System.Runtime.InteropServices.In] string Msg, int AHelpContext)
        {
            return Borland.Vcl.ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }
        
        /// <summary>
        /// Combines both: format arguments, passed as an explicit array, and a help context.
        /// </summary>
        public static Exception CreateFmtHelp(ModalErrorClass Self, [global::System.Runtime.InteropServices.In] string Msg, [global::System.Runtime.InteropServices.In] object[] Args, int AHelpContext)
        {
            return Borland.Vcl.ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }

        /// <summary>
        /// A method, separate from the inherited HResult property, that asks ExceptionHelper for
        /// this exception's HRESULT.
        /// </summary>
        public int HResult()
        {
            return Borland.Vcl.ExceptionHelper.HResult(this);
        }
        
        /// <summary>
        /// These instance and class members forward to TObjectHelper; the static ones take a
        /// ModalErrorClass as Self.
        /// </summary>
        public void Free()
        {
            Borland.Delphi.TObjectHelper.Free(this);
        }
        
        public Borland.Delphi.TClass ClassType()
        {
            return Borland.Delphi.TObjectHelper.ClassType(this);
        }
        
        public static string ClassName(ModalErrorClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        
        public static bool ClassNameIs(ModalErrorClass Self, [global::System.Runtime.InteropServices.In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        
        public static Borland.Delphi.TClass ClassParent(ModalErrorClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        
        public static Type ClassInfo(ModalErrorClass Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        
        public static bool InheritsFrom(ModalErrorClass Self, Borland.Delphi.TClass AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        
        public static global::System.Reflection.MemberInfo MethodAddress(ModalErrorClass Self, [global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        
        public static string MethodName(ModalErrorClass Self, global::System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        
        public object FieldAddress([global::System.Runtime.InteropServices.In] string AName)
        {
            return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
        }
        
        public void Dispatch(ref object Message)
        {
            Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
        }
        
        /// <summary>
        /// Runs the uWelreVanFunc unit's class constructor first, so the unit is initialized before
        /// any WelreVanError is created.
        /// </summary>
        static WelreVanError()
        {
            global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(global::uWelreVanFunc.Units.uWelreVanFunc).TypeHandle);
        }
        
        /// <summary>
        /// Each message and innerException goes to System.Exception unchanged, becoming Message and
        /// InnerException.
        /// </summary>
        public WelreVanError()
        {
        }
        
        public WelreVanError(string message) : base(message)
        {
        }
        
        public WelreVanError(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
