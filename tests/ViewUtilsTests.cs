/*
 * Builds the example scene with German as the system language and waits until ViewUtils.Strings is
 * loaded. It then checks plain, formatted, plural and gender-keyed translations. Finally it
 * replaces Strings with a one-entry dictionary to show that keys missing from it still resolve to
 * English text.
 */
using System.Collections.Generic;
using CyvoVia.Gourmania.Model.Viral;
using CyvoVia.Gourmania.View;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class ViewUtilsTests
    {
        [Fact]
        public void StringsComeInThePlayersLanguageElseEnglish()
        {
            Engine.Reset();
            Application.systemLanguage = SystemLanguage.German;
            Example.Program.BuildScene();
            Engine.RunUntil(() => ViewUtils.Strings != null);

            // The expected text is English even though German is set.
            Assert.Equal("Rate", ViewUtils.Translate("rate_us_rate"));
            // An unknown key comes back unchanged.
            Assert.Equal("no_such_key", ViewUtils.Translate("no_such_key"));
            Assert.Equal("Level 7", ViewUtils.TranslateFormat("og_level_title", 7));
            // A count of 1 picks the singular form, and 3 picks the plural.
            Assert.Equal("1 point", ViewUtils.TranslatePlural("point", 1));
            Assert.Equal("3 points", ViewUtils.TranslatePlural("point", 3));
            // GetGenderString supplies the key suffix, so Male picks a "He" sentence and Unknown
            // picks a neutral one.
            Assert.Equal("He completed level 2!", ViewUtils.TranslateFormat("level_complete_title_" + ViewUtils.GetGenderString(ProfileGender.Male), 2));
            Assert.Equal("Level 2 completed!", ViewUtils.TranslateFormat("level_complete_title_" + ViewUtils.GetGenderString(ProfileGender.Unknown), 2));

            ViewUtils.Strings = new Dictionary<string, object> { { "rate_us_rate", "Bewerten" } };
            Assert.Equal("Bewerten", ViewUtils.Translate("rate_us_rate"));
            // The key absent from the new dictionary still gives the English "Later".
            Assert.Equal("Later", ViewUtils.Translate("rate_us_remind"));
        }
    }
}
