/*
 * Sets up three static holders, each of which forces the static constructors of the units it
 * depends on to run, in a fixed order, before calling its own Init.
 * RuntimeHelpers.RunClassConstructor runs a type's static constructor at most once. So the first
 * use of Math, Win32 or IniFiles initializes the Delphi System unit first and then the other
 * listed units in turn. Math exposes numeric bounds, Win32 keeps four shared collections that Init
 * creates, and IniFiles keeps a two-entry string table.
 */
using System;
using System.Runtime.CompilerServices;

namespace Borland.Vcl.Units {

#region Math

    public sealed class Math {
		public static readonly float    MinSingle = float.MinValue;
		public static readonly float    MaxSingle = float.MaxValue;
		public static readonly double    MinDouble = double.MinValue;
		public static readonly double    MaxDouble = double.MaxValue;
		/// <summary>
		/// These use double, so they hold the same values as MinDouble and MaxDouble.
		/// </summary>
		public static readonly double MinExtended = double.MinValue;
		public static readonly double MaxExtended = double.MaxValue;
		/// <summary>
		/// This is one above long.MinValue, so MinComp equals -MaxComp and the range is symmetric.
		/// </summary>
		public static readonly long         MinComp = long.MinValue + 1;
		public static readonly long         MaxComp = long.MaxValue;
		internal static readonly double C1 = 1.0E-15;
		internal static readonly double C2 = 1.0E-12;
#region Initialization 
		static Math() {
		  // A dependency whose static constructor has already run is skipped, so this order only
		  // matters on first use.
		  RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(Types).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
          RuntimeHelpers.RunClassConstructor(typeof(SysConst).TypeHandle);
		  Init();
		}
		public static void Init(){
		}
#endregion
    }
#endregion
#region Win32

    public sealed class Win32 {
      internal static System.Collections.ArrayList    FDynamicTypes;
      internal static System.Collections.ArrayList   FDynamicClasses;
      internal static System.Collections.Hashtable    FClassInstances;
      internal static System.Collections.ArrayList          FPackages;
#region Initialization
        static Win32() {
          // The fields are cleared here and only filled by Init after the listed units have been
          // initialized.
          FDynamicTypes   = null;
          FDynamicClasses = null;
          FClassInstances = null;
          FPackages       = null;
          RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
          RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
          RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
          Init();
        }
        /// <summary>
        /// Init is public, so calling it again swaps in four new empty collections and drops
        /// whatever the previous ones held.
        /// </summary>
        public static void Init() {
              FDynamicTypes = new System.Collections.ArrayList();
              FDynamicClasses = new System.Collections.ArrayList();
              FClassInstances = new System.Collections.Hashtable();
              FPackages = new System.Collections.ArrayList();
        }
#endregion
    }
#endregion

#region IniFiles
    public sealed class IniFiles {
		internal readonly static string[] Values =
		{
		  "0"
		 ,"1"
		};
#region Initialization 
	    static IniFiles() {
		  RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(SysUtils).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(Classes).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(Windows).TypeHandle);
		  RuntimeHelpers.RunClassConstructor(typeof(RTLConsts).TypeHandle);
		  Init();
		}
		public static void Init(){
		}
#endregion
      private class fc {            // class forward
        private EIniFileException  EIniFileException = null;
        private TCustomIniFile  TCustomIniFile = null;
        private TIniFile  TIniFile = null;
      }
    }
#endregion
}
