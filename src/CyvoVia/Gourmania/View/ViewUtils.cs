using System;
using System.Collections.Generic;
using CyvoVia.Core.Serialization;
using CyvoVia.Gourmania.Model.Viral;

namespace CyvoVia.Gourmania.View
{
    /// <summary>
    /// Looks strings up in the player's language, then in English, else gives the key itself.
    /// </summary>
    public static class ViewUtils
    {
        /// <summary>
        /// The player's language; set by the game once loaded.
        /// </summary>
        public static IDictionary<string, object> Strings { get; set; }

        /// <summary>
        /// English, for keys the player's language lacks.
        /// </summary>
        public static IDictionary<string, object> DefaultStrings { get; set; }

        public static string Translate(string pKey)
        {
            return Strings.ToString(pKey) ?? DefaultStrings.ToString(pKey) ?? pKey;
        }

        public static string TranslateFormat(string pKey, params object[] pArguments)
        {
            return string.Format(Translate(pKey), pArguments);
        }

        /// <summary>
        /// Picks the singular (first) form for 1, else the plural (second), and puts the count
        /// in. Example: "point" with 3 gives "3 points".
        /// </summary>
        public static string TranslatePlural(string pKey, int pCount)
        {
            IList<object> lForms = Strings.ToList(pKey) ?? DefaultStrings.ToList(pKey);
            if (lForms == null || lForms.Count == 0) return pKey;

            string lForm = lForms[Math.Min(pCount == 1 ? 0 : 1, lForms.Count - 1)] as string;
            return string.Format(lForm ?? pKey, pCount);
        }

        /// <summary>
        /// "male", "female" or "unknown", for keys that differ by gender.
        /// </summary>
        public static string GetGenderString(ProfileGender pGender)
        {
            return pGender.ToString().ToLowerInvariant();
        }
    }
}
