using System;

namespace EvnoRex.ConfigurationManager
{
	/// <summary>
	/// Reads a setting from the appSettings of the program's .config file.
	/// </summary>
	public class ConfigReader
	{
		public static string GetValue(string key, string defaultValue)
		{
			string value = System.Configuration.ConfigurationManager.AppSettings[key];
			if (value == null)
				return defaultValue;
			return value;
		}
	}
}
