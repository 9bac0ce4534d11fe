/*
 * Picks one StringTable page for the device language at Start and serves text and font from it.
 * The enum name is lowercased, so SystemLanguage.French asks for "french", and a missing page
 * falls back to "english". GetString and GetFont read CurrentPage, so they rely on Start having
 * run.
 */
using System;
using UnityEngine;
using TorbeDor;
using UnityEngine.UI;

    public class Localization : PersistentSingleton<Localization>
    {
        public StringTable Table;

        public StringsPage CurrentPage { get; private set; }

        // Use this for initialization
        void Start()
        {
            var sys = Application.systemLanguage;
            
            var sysName = sys.ToString();
            // GetPage also logs an error when nothing matches, in addition to the warning below.
            var page = Table.GetPage(sysName.ToLower());
            if (page == null)
            {
                Debug.LogWarning("There is no localization for " + sysName + ". Using english fallback.");
                CurrentPage = Table.GetPage("english");
            }
            else
            {
                CurrentPage = page;
            }
        }

        public string GetString(string key)
        {
            return Table.GetString(key, CurrentPage);
        }

        public Font GetFont()
        {
            return CurrentPage.Font;
        }
    }

    public static class LocalizationExt
    {
        public static void Init(this Localization loc, string key, Text text)
        {
            text.text = loc.GetString(key);
        }
    }
