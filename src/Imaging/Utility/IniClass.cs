using System;
using System.IO;

namespace Imaging.Utility
{
	/// <summary>
	/// Reads settings from an ini file. A bare file name is looked up in the Windows folder, as
	/// GetPrivateProfileString does.
	/// </summary>
	public class IniClass
	{
		private string _path;

		public IniClass(string fileName)
		{
			_path = fileName;
			if (Path.GetFileName(fileName) == fileName)
				_path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), fileName);
		}

		/// <summary>
		/// Section and key match whatever their letter case; a missing file, section or key gives
		/// the default.
		/// </summary>
		public string IniReadValue(string section, string key, string defaultValue)
		{
			if (!File.Exists(_path))
				return defaultValue;

			bool inSection = false;
			foreach (string raw in File.ReadAllLines(_path))
			{
				string line = raw.Trim();
				if (line.StartsWith("[") && line.EndsWith("]"))
				{
					inSection = string.Equals(line.Substring(1, line.Length - 2).Trim(), section, StringComparison.OrdinalIgnoreCase);
					continue;
				}
				int eq = line.IndexOf('=');
				if (inSection && eq > 0 && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
					return line.Substring(eq + 1).Trim();
			}
			return defaultValue;
		}
	}
}
