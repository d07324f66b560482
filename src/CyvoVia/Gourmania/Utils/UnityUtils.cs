/*
 * Maps the engine's SystemLanguage to two-letter codes for thirteen languages, with English as the
 * fallback for all other values.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CyvoVia.Gourmania.Utils
{
    public static class UnityUtils
    {
        /// <summary>
        /// Built once when the class is first used and never changed afterwards; only these
        /// thirteen keys get their own code.
        /// </summary>
        private static readonly IDictionary<SystemLanguage, string> LanguageCodes = new Dictionary<SystemLanguage, string>
        {
            { SystemLanguage.English, "en" },
            { SystemLanguage.Russian, "ru" },
            { SystemLanguage.German, "de" },
            { SystemLanguage.French, "fr" },
            { SystemLanguage.Spanish, "es" },
            { SystemLanguage.Italian, "it" },
            { SystemLanguage.Portuguese, "pt" },
            { SystemLanguage.Japanese, "ja" },
            { SystemLanguage.Korean, "ko" },
            { SystemLanguage.Chinese, "zh" },
            { SystemLanguage.Turkish, "tr" },
            { SystemLanguage.Polish, "pl" },
            { SystemLanguage.Dutch, "nl" },
        };

        /// <summary>
        /// The ISO 639-1 code, "en" for a language without one here.
        /// </summary>
        public static string GetLanguageCode(SystemLanguage pLanguage)
        {
            string lCode;
            // Example: SystemLanguage.Russian gives "ru", while SystemLanguage.Unknown, which has
            // no entry, gives "en".
            return LanguageCodes.TryGetValue(pLanguage, out lCode) ? lCode : "en";
        }
    }
}
