using System;
using System.Collections.Generic;
using System.Globalization;

using Imaging.SQL;

namespace Imaging.Utility
{
	public static class MisarioSettings
	{
		/// <summary>
		/// The localized cultures and the LCIDs that suffix their columns, in column order.
		/// </summary>
		public static Dictionary<string, int> localeCultures = new Dictionary<string, int>()
		{
			{ "it-IT", 1040 },
			{ "pt-BR", 1046 },
			{ "ja-JP", 1041 },
			{ "ru-RU", 1049 },
			{ "zh-CN", 2052 },
			{ "zh-TW", 1028 },
			{ "es-ES", 1034 },
			{ "fr-FR", 1036 },
			{ "tr-TR", 1055 }
		};

		/// <summary>
		/// The column suffix of the current UI culture: empty for English or any culture that is
		/// not localized.
		/// </summary>
		public static string GetLocaleColumnID()
		{
			int lcid;
			if (localeCultures.TryGetValue(CultureInfo.CurrentUICulture.Name, out lcid))
				return lcid.ToString();
			return "";
		}

		/// <summary>
		/// The AQAlphabetizePlaylists application option: "1" lists playlists by name.
		/// </summary>
		public static bool AQAlphabetizePlaylists
		{
			get
			{
				dbApplicationOptions appopts = new dbApplicationOptions("WHERE aoKey = 'AQAlphabetizePlaylists'", "");
				return appopts.Rows.Count > 0 && appopts.Rows[0].Value == "1";
			}
		}

		public static string AQWorkingFolder
		{
			get
			{
				IniClass ini = new IniClass("Misario.ini");
				return ini.IniReadValue("Environment", "Working", "");
			}
		}
	}
}
