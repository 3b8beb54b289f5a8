// Stand-in for the localisation library's LocalizationManager: the current language by English name, starting as the system's UI language, and its culture code from .NET's culture data.
using System.Globalization;
using System.Linq;

namespace I2.Loc {
	public static class LocalizationManager {
		public static string CurrentLanguage = SystemLanguage(CultureInfo.CurrentUICulture);

		/// <summary>
		/// The code of the culture whose English name is CurrentLanguage, or "" when none is.
		/// </summary>
		public static string CurrentLanguageCode {
			get {
				string code = CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.Name != "" && c.EnglishName == CurrentLanguage)?.Name ?? "";
				// The library names Traditional Chinese by its legacy code, which .NET's list leaves out.
				return code == "zh-Hant" ? "zh-CHT" : code;
			}
		}

		private static string SystemLanguage(CultureInfo culture) {
			while (!culture.IsNeutralCulture && culture.Name != "") {
				culture = culture.Parent;
			}
			return culture.Name == "" ? "English" : culture.EnglishName;
		}
	}
}
