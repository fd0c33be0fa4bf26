using System.ComponentModel;
using System.Configuration.Install;
using System.IO;
using System.Text;

namespace LORRIRIA {
	[RunInstaller(true)]
	public class CreateWordConfigFile : Installer {
		private const string wordExeName_ = "WinWord.exe";
		private const string wordConfigFileName_ = "Winword.exe.config";
		private const string defaultWordLocation_ = @"C:\Program Files\Microsoft Office\OFFICE11\winword.exe";

		private IContainer components;

		/// <summary>
		/// The work runs in the constructor, not in an Install override, so it happens whenever
		/// this installer is created.
		/// </summary>
		public CreateWordConfigFile() {
			try {
				string wordPath = findWordPath();
				// File.Exists is false for the empty string returned when nothing is found.
				if (string.IsNullOrEmpty(wordPath) || !File.Exists(wordPath)) {
					return;
				}
				// The runtime reads a config file named after the executable plus ".config" from
				// the same folder.
				string configFilePath = Path.GetDirectoryName(wordPath) + "\\" + wordConfigFileName_;
				if (File.Exists(configFilePath)) {
					return; // Don't overwrite anything. Just stop now
				}
				TextWriter file = new StreamWriter(configFilePath);
				file.WriteLine(getConfigContent());
				file.Close();
			}
			catch {
				// Don't hold up the Installation for anything.
			}
		}

		/// <summary>
		/// Look for the Word Executable recursively in the Program Files folders on C: and D:
		/// </summary>
		/// <returns>Path to the Executable</returns>
		static string findWordPath() {
			if (File.Exists(defaultWordLocation_)) {
				return defaultWordLocation_;
			}
			// GetFiles throws if a folder is missing or unreadable. Such a folder yields no
			// match and the next folder is tried. The Office folder is searched
			// before all of Program Files, and the first match wins.
			var searchResults = searchFolder(@"C:\Program Files\Microsoft Office");
			if (searchResults != null && searchResults.Length > 0) {
				return searchResults[0];
			}
			searchResults = searchFolder(@"C:\Program Files");
			if (searchResults != null && searchResults.Length > 0) {
				return searchResults[0];
			}
			searchResults = searchFolder(@"D:\Program Files\Microsoft Office");
			if (searchResults != null && searchResults.Length > 0) {
				return searchResults[0];
			}
			searchResults = searchFolder(@"D:\Program Files");
			if (searchResults != null && searchResults.Length > 0) {
				return searchResults[0];
			}
			return string.Empty;
		}

		private static string[] searchFolder(string folder) {
			try {
				return Directory.GetFiles(folder, wordExeName_, SearchOption.AllDirectories);
			}
			catch {
				return new string[0];
			}
		}

		/// <summary>
		/// Create a config file
		/// </summary>
		/// <returns>The contents of the file to be created</returns>
		private static string getConfigContent() {
			var sb = new StringBuilder();
			sb.AppendLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			sb.AppendLine("<configuration>");
			sb.AppendLine("<startup>");
			// Only this runtime version is listed, so Word is started on it.
			sb.AppendLine("<supportedRuntime version=\"v2.0.50727\" />");
			sb.AppendLine("</startup>");
			sb.AppendLine("</configuration>");
			return sb.ToString();
		}

		private void InitializeComponent() {
			components = new Container();
		}
	}
}
