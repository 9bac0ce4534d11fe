/*
 * Builds a scene holding a Localization object with a two-key table and a Text label that carries
 * a LocalizationItem. The tests then check that the label gets the system language's page, that
 * German falls back to English, and that an unknown key or a table without English logs an error
 * and yields an empty string.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace VELVOTO.Tests
{
    public class J29LocalizationTests
    {
        // The scene's localization object with its table, and a label that asks for a key.
        static Text Scene(string key, params StringsPage[] pages)
        {
            Text label = null;
            Engine.Build(() =>
            {
                var table = ScriptableObject.CreateInstance<StringTable>();
                table.keys = new[] { "MENU_PLAY", "MENU_QUIT" };
                // The default table has English and French pages, with strings in the same order
                // as the keys.
                table.pages = pages.Length > 0 ? pages : new[] { Page("English", "Play", "Quit"), Page("French", "Jouer", "Quitter") };
                new GameObject("Localization").AddComponent<Localization>().Table = table;
                label = new GameObject("Label").AddComponent<Text>();
                label.gameObject.AddComponent<LocalizationItem>().key = key;
            });
            // The frames let the label's item look up and set its text.
            Engine.Run(0.1f);
            return label;
        }

        static StringsPage Page(string name, params string[] strings)
        {
            // The page is sized to the count and then given the strings themselves.
            return new StringsPage(name, strings.Length) { strings = strings };
        }

        [Fact]
        public void LabelShowsTheTextOfTheSystemLanguage()
        {
            // The host is reset before the language is set, so no earlier test's state remains.
            TestHost.Fresh();
            Application.systemLanguage = SystemLanguage.French;
            Assert.Equal("Quitter", Scene("MENU_QUIT").text);
            Assert.Equal("Jouer", Localization.Instance.GetString("MENU_PLAY"));
        }

        [Fact]
        public void LanguageWithoutPageFallsBackToEnglishAndUnknownKeyLogsAndGivesEmpty()
        {
            TestHost.Fresh();
            Application.systemLanguage = SystemLanguage.German;
            var log = new StringWriter();
            var console = Console.Out;
            // Console output is captured so the logged error can be checked, and it is restored in
            // finally even if an assertion fails.
            Console.SetOut(log);
            try
            {
                Assert.Equal("Quit", Scene("MENU_QUIT").text);
                Assert.Equal("", Localization.Instance.GetString("Exit"));
            }
            finally { Console.SetOut(console); }
            Assert.Contains("Error: There is no key : Exit", log.ToString());
        }

        [Fact]
        public void TableWithoutEnglishInAnotherLanguageLogsAndGivesEmpty()
        {
            TestHost.Fresh();
            Application.systemLanguage = SystemLanguage.German;
            var log = new StringWriter();
            var console = Console.Out;
            Console.SetOut(log);
            try
            {
                // With only a French page and a German system language, there is neither a
                // matching page nor an English one to fall back on.
                Scene("MENU_QUIT", Page("French", "Jouer", "Quitter"));
                Assert.Equal("", Localization.Instance.GetString("MENU_PLAY"));
            }
            finally { Console.SetOut(console); }
            Assert.Contains("Error: The page is null", log.ToString());
        }
    }
}
