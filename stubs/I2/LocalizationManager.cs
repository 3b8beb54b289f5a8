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
			get { return CultureInfo.GetCultures(CultureTypes.AllCultures).FirstOrDefault(c => c.Name != "" && c.EnglishName == CurrentLanguage)?.Name ?? ""; }
		}

		private static string SystemLanguage(CultureInfo culture) {
			while (!culture.IsNeutralCulture && culture.Name != "") {
				culture = culture.Parent;
			}
			return culture.Name == "" ? "English" : culture.EnglishName;
		}
	}
}
