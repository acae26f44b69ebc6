// Stand-in for the SmartLocalization package: reads the game's language files, Languages/<code>.txt
// beside the program, one KEY=text line each; English is loaded first.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace SmartLocalization
{
    public class SmartCultureInfo
    {
        public SmartCultureInfo(string languageCode)
        {
            this.languageCode = languageCode;
        }

        public string languageCode { get; }
    }

    /// <summary>
    /// A plain class here, unlike SmartLocalization's LanguageManager, which is a MonoBehaviour
    /// that Instance creates on a new GameObject.
    /// </summary>
    public class LanguageManager
    {
        private static LanguageManager _instance;

        private Dictionary<string, string> _texts;

        private LanguageManager()
        {
            ChangeLanguage(new SmartCultureInfo("en"));
        }

        public static LanguageManager Instance
        {
            get { return _instance ?? (_instance = new LanguageManager()); }
        }

        private static string PathOf(string languageCode)
        {
            return Path.Combine(System.AppContext.BaseDirectory, "Languages", languageCode + ".txt");
        }

        public string GetTextValue(string key)
        {
            string text;
            return _texts.TryGetValue(key, out text) ? text : null;
        }

        /// <summary>
        /// The system's language when a file holds it, else null.
        /// </summary>
        public SmartCultureInfo GetSupportedSystemLanguage()
        {
            string code = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
            return File.Exists(PathOf(code)) ? new SmartCultureInfo(code) : null;
        }

        public void ChangeLanguage(SmartCultureInfo culture)
        {
            _texts = File.ReadAllLines(PathOf(culture.languageCode))
                .Select(line => line.Split('=', 2))
                .ToDictionary(parts => parts[0], parts => parts[1].Replace("\\n", "\n"));
        }
    }
}
