/*
 * Defines the exception type for the uWelreVanFunc unit, together with a class reference object
 * and a set of forwarders to ExceptionHelper and TObjectHelper. The class-level methods take a
 * MetaWelreVanError as Self in place of an instance, while instance members pass this. Both the
 * class reference and the exception run static constructors that lead to the unit's class
 * constructor, so unit initialization happens before any use of the type.
 */
using System;

using Borland.Delphi;
using Borland.Vcl;

namespace uWelreVanFunc
{
    /// <summary>
    /// Exception for the uWelreVanFunc unit. The three constructors pass the message and inner
    /// exception straight to System.Exception.
    /// </summary>
    public class WelreVanError : System.Exception
    {
        /// <summary>
        /// Class reference for WelreVanError. It records the type's handle, and its three methods
        /// build an instance with the matching constructor overload.
        /// </summary>
        public class MetaWelreVanError : Borland.Delphi.TClass
        {
            // constants & fields
            public static MetaWelreVanError Instance = new MetaWelreVanError();
            // constructors & destructors
            public MetaWelreVanError()
            {
                // Records WelreVanError's type handle, so this reference stands for that exception
                // type when passed as Self.
                FInstanceTypeHandle = typeof(WelreVanError).TypeHandle;
            }
            static MetaWelreVanError()
            {
                // Forces WelreVanError's static constructor, and through it the unit
                // initialization, to run before this reference is first used.
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(WelreVanError).TypeHandle);
            }
            // methods
            public virtual object CreateInstance()
            {
                var error = new WelreVanError();
                return error;
            }
            public virtual object CreateInstance(string message)
            {
                var error = new WelreVanError(message);
                return error;
            }
            public virtual object CreateInstance(string message, System.Exception innerException)
            {
                var error = new WelreVanError(message, innerException);
                return error;
            }
        }
        /// <summary>
        /// Each Create method forwards the class reference, message, arguments and help context
        /// unchanged to ExceptionHelper and returns its result typed as Exception.
        /// </summary>
        public static Exception CreateFmt(WelreVanError.MetaWelreVanError Self, string Msg, params object[] Args)
        {
            return ExceptionHelper.CreateFmt(Self, Msg, Args);
        }
        public static Exception CreateHelp(WelreVanError.MetaWelreVanError Self, string Msg, int AHelpContext)
        {
            return ExceptionHelper.CreateHelp(Self, Msg, AHelpContext);
        }
        public static Exception CreateFmtHelp(WelreVanError.MetaWelreVanError Self, string Msg, object[] Args, int AHelpContext)
        {
            return ExceptionHelper.CreateFmtHelp(Self, Msg, Args, AHelpContext);
        }
        /// <summary>
        /// HResult here is a method, not the System.Exception property, and it forwards this
        /// instance to ExceptionHelper.
        /// </summary>
        public int HResult()
        {
            return ExceptionHelper.HResult(this);
        }
        /// <summary>
        /// Free, ClassType, FieldAddress and Dispatch are instance forwarders that pass this to
        /// TObjectHelper.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// The class-level queries below take the class reference as Self and pass it unchanged to
        /// TObjectHelper.
        /// </summary>
        public static string ClassName(WelreVanError.MetaWelreVanError Self)
        {
            return TObjectHelper.ClassName(Self);
        }
        public static bool ClassNameIs(WelreVanError.MetaWelreVanError Self, string Name)
        {
            return TObjectHelper.ClassNameIs(Self, Name);
        }
        public static TClass ClassParent(WelreVanError.MetaWelreVanError Self)
        {
            return TObjectHelper.ClassParent(Self);
        }
        public static System.Type ClassInfo(WelreVanError.MetaWelreVanError Self)
        {
            return TObjectHelper.ClassInfo(Self);
        }
        public static bool InheritsFrom(WelreVanError.MetaWelreVanError Self, TClass AClass)
        {
            return TObjectHelper.InheritsFrom(Self, AClass);
        }
        public static System.Reflection.MemberInfo MethodAddress(WelreVanError.MetaWelreVanError Self, string AName)
        {
            return TObjectHelper.MethodAddress(Self, AName);
        }
        public static string MethodName(WelreVanError.MetaWelreVanError Self, System.Reflection.MemberInfo ACode)
        {
            return TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress(string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            // Message is passed by ref, so the helper can replace the caller's value.
            TObjectHelper.Dispatch(this, ref Message);
        }
        static WelreVanError()
        {
            // Runs the uWelreVanFunc unit's class constructor before the first WelreVanError is
            // created or any static member is touched.
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(uWelreVanFunc.Units.uWelreVanFunc).TypeHandle);
        }
        // constructors & destructors
        public WelreVanError() { }
        public WelreVanError(string message) : base(message) { }
        public WelreVanError(string message, System.Exception innerException) : base(message, innerException) { }
    }
}
