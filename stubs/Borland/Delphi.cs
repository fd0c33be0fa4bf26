// Stand-in for the Delphi for .NET runtime (Borland.Delphi): the attributes, class references,
// string and date types and TObject helpers that the kept files call.
using System;
using System.Reflection;

namespace Borland.Delphi
{
	/// <summary> Names the Delphi unit a class comes from. </summary>
	public class TUnitNameAttribute : Attribute
	{
		public TUnitNameAttribute(string UnitName)
		{
		}
	}

	/// <summary> Marks a static method that stands for a Delphi class method. </summary>
	public class TMethodAttribute : Attribute
	{
		public TMethodAttribute(uint Flags)
		{
		}
	}

	/// <summary> Names the Delphi alias type of a return value. </summary>
	public class TAliasTypeAttribute : Attribute
	{
		public TAliasTypeAttribute(Type AliasType)
		{
		}
	}

	/// <summary>
	/// Class reference (metaclass): FInstanceTypeHandle names the class it stands for.
	/// </summary>
	public class TClass
	{
		public RuntimeTypeHandle FInstanceTypeHandle;
	}

	public class DelphiObjectClass : TClass
	{
	}

	/// <summary> Opens and closes the file behind a Text record. </summary>
	public interface ITextDeviceFactory
	{
		int Open(Text t, ushort Mode);
		int Close(Text t);
	}

	public enum TTextLineBreakStyle
	{
		tlbsCRLF
	}

	/// <summary> One byte character. </summary>
	public struct AnsiChar
	{
		private byte FValue;

		public static explicit operator AnsiChar(byte Value)
		{
			AnsiChar result;
			result.FValue = Value;
			return result;
		}

		public static explicit operator byte(AnsiChar Value)
		{
			return Value.FValue;
		}
	}

	/// <summary> Byte string; Data holds the characters. </summary>
	public struct AnsiString
	{
		public byte[] Data;
	}

	/// <summary> Byte string of at most 255 characters; Data[0] holds the length. </summary>
	public struct ShortString
	{
		public byte[] Data;
	}

	/// <summary> Date and time value, convertible to and from System.DateTime. </summary>
	public struct TDateTime
	{
		private DateTime FValue;

		public static TDateTime Now()
		{
			return DateTime.Now;
		}

		public static implicit operator DateTime(TDateTime Value)
		{
			return Value.FValue;
		}

		public static implicit operator TDateTime(DateTime Value)
		{
			TDateTime result;
			result.FValue = Value;
			return result;
		}
	}

	/// <summary>
	/// The TObject methods for classes that do not derive from a Delphi base class.
	/// </summary>
	public sealed class TObjectHelper
	{
		private const BindingFlags AllMembers = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.IgnoreCase;

		/// <summary> Releases the object if it holds resources; nil is allowed. </summary>
		public static void Free(object AObject)
		{
			IDisposable disposable = AObject as IDisposable;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}

		public static DelphiObjectClass ClassType(object AObject)
		{
			return ClassOf(AObject.GetType());
		}

		public static string ClassName(TClass Self)
		{
			return ClassInfo(Self).Name;
		}

		public static bool ClassNameIs(TClass Self, string Name)
		{
			return string.Equals(ClassName(Self), Name, StringComparison.OrdinalIgnoreCase);
		}

		public static DelphiObjectClass ClassParent(TClass Self)
		{
			return ClassOf(ClassInfo(Self).BaseType);
		}

		public static Type ClassInfo(TClass Self)
		{
			return Type.GetTypeFromHandle(Self.FInstanceTypeHandle);
		}

		public static bool InheritsFrom(TClass Self, TClass AClass)
		{
			return AClass != null && ClassInfo(AClass).IsAssignableFrom(ClassInfo(Self));
		}

		public static MemberInfo MethodAddress(TClass Self, string AName)
		{
			MemberInfo[] methods = ClassInfo(Self).GetMember(AName, MemberTypes.Method, AllMembers);
			return methods.Length > 0 ? methods[0] : null;
		}

		public static string MethodName(TClass Self, MemberInfo ACode)
		{
			return ACode != null ? ACode.Name : "";
		}

		public static object FieldAddress(object AObject, string AName)
		{
			return AObject.GetType().GetField(AName, AllMembers);
		}

		/// <summary>
		/// No class here declares message methods, so every message goes to the default handler,
		/// which does nothing.
		/// </summary>
		public static void Dispatch(object AObject, ref object Message)
		{
		}

		private static DelphiObjectClass ClassOf(Type AType)
		{
			if (AType == null)
			{
				return null;
			}
			DelphiObjectClass result = new DelphiObjectClass();
			result.FInstanceTypeHandle = AType.TypeHandle;
			return result;
		}
	}
}
