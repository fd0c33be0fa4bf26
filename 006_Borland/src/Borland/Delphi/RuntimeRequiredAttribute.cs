/*
 * Declares an attribute that may appear several times on an assembly or module and takes a Type
 * argument. Its metaclass singleton and static constructors make sure the Borland.Delphi.System
 * unit's class constructor has run.
 */
using System;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.System;

namespace Borland.Delphi
{
	[AttributeUsage(global::System.AttributeTargets.Assembly | global::System.AttributeTargets.Module,
		AllowMultiple = true)]
	[TUnitName("Borland.Delphi.System")]
	public class RuntimeRequiredAttribute : global::System.Attribute
	{
		/// <summary>
		/// Metaclass for RuntimeRequiredAttribute
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : TClass
		{
			public static MetaClass Instance;

			public MetaClass()
			{
				FInstanceTypeHandle = typeof(RuntimeRequiredAttribute).TypeHandle;
			}

			static MetaClass()
			{
				Instance = new MetaClass();
				global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(RuntimeRequiredAttribute).TypeHandle);
			}

			virtual public Object Instantiate([In] Type AType)
			{
				return new RuntimeRequiredAttribute(AType);
			}
		}

		/// <summary>
		/// AType is neither stored nor exposed, so nothing can read it back from an instance.
		/// </summary>
		public RuntimeRequiredAttribute(Type AType)
		{}
		
		static RuntimeRequiredAttribute()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		}
	}

}
