/*
 * Turns a Unity system language into a two-letter uppercase country code, so the report's country
 * comes from the device language, not its location. Each language maps to one country, but several
 * languages share a country, so a code can't be turned back into a language.
 */
using UnityEngine;

namespace TELRIFEN
{
	internal class SystemLanguageToCountryCode 
	{
		/** http://en.wikipedia.org/wiki/ISO_3166-1_alpha-2
		 */
		public static string GetCountryCode(SystemLanguage language)
		{
			switch(language) 
			{
				case SystemLanguage.Afrikaans : return "ZA"; 
				case SystemLanguage.Arabic : return "AE"; 
				case SystemLanguage.Basque : return "ES"; 
				case SystemLanguage.Belarusian : return "BY"; 
				case SystemLanguage.Bulgarian : return "BG"; 
				case SystemLanguage.Catalan : return "ES"; 
				case SystemLanguage.Chinese : return "CN";  // (simplified and traditional)
				case SystemLanguage.Czech : return "CZ"; 
				case SystemLanguage.Danish : return "DK"; 
				case SystemLanguage.Dutch : return "NL"; 
				// English always gives "US", whatever the English-speaking region.
				case SystemLanguage.English : return "US"; 
				case SystemLanguage.Estonian : return "EE"; 
				case SystemLanguage.Faroese : return "FO"; 
				case SystemLanguage.Finnish : return "FI"; 
				case SystemLanguage.French : return "FR"; 
				case SystemLanguage.German : return "DE"; 
				case SystemLanguage.Greek : return "GR"; 
				case SystemLanguage.Hebrew : return "IL"; 
				case SystemLanguage.Hungarian : return "HU"; 
				case SystemLanguage.Icelandic : return "IS"; 
				case SystemLanguage.Indonesian : return "ID"; 
				case SystemLanguage.Italian : return "IT"; 
				case SystemLanguage.Japanese : return "JP"; 
				case SystemLanguage.Korean : return "KR"; 
				case SystemLanguage.Latvian : return "LV";
				case SystemLanguage.Lithuanian : return "LT"; 
				case SystemLanguage.Norwegian : return "NO"; 
				case SystemLanguage.Polish : return "PL"; 
				case SystemLanguage.Portuguese : return "PT"; 
				case SystemLanguage.Romanian : return "RO"; 
				case SystemLanguage.Russian : return "RU"; 
				case SystemLanguage.SerboCroatian : return "CS"; 
				case SystemLanguage.Slovak : return "SK"; 
				case SystemLanguage.Slovenian : return "SI"; 
				// Basque, Catalan and Spanish all give "ES".
				case SystemLanguage.Spanish : return "ES"; 
				case SystemLanguage.Swedish : return "SE"; 
				case SystemLanguage.Thai : return "TH"; 
				case SystemLanguage.Turkish : return "TR"; 
				case SystemLanguage.Ukrainian : return "UA"; 
				case SystemLanguage.Vietnamese : return "VN"; 
				// Any language not listed, including SystemLanguage.Unknown, gives "??", which is
				// not a letter code.
				default : return "??"; 
			}
		}
	}
}
