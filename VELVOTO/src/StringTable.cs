/*
 * Holds translation data in which each page's strings array runs parallel to keys, so the text for
 * keys[i] is page.strings[i]. GetString finds the key's index and then reads that slot of the
 * given page. For example, keys {"play","quit"} with key "quit" gives index 1 and returns
 * page.strings[1].
 */
using System;
using UnityEngine;
using TorbeDor;

public class StringTable : ScriptableObject
{
    public string[] keys;
    public StringsPage[] pages;

    public StringsPage GetPage(string key)
    {
        foreach (var page in pages)
        {
            if (string.Equals(page.name, key, StringComparison.OrdinalIgnoreCase))
            {
                return page;
            }
        }

        Debug.LogError("There is no page named : " + key);
        return null;
    }

    int GetIndex(string key)
    {
        var i = 0;
        foreach (var item in keys)
        {
            // Key lookup is linear and case-sensitive, and with duplicate keys the first one wins.
            if (item == key)
            {
                return i;
            }
            i++;
        }
        return -1;
    }

    public string GetString(string key, StringsPage page)
    {
        // No page, as when neither the system language nor English has one, gives empty text
        // as a missing key does.
        if (page == null)
        {
            Debug.LogError("The page is null");
            return string.Empty;
        }
        var index = GetIndex(key);
        if (index == -1)
        {
            Debug.LogError("There is no key : " + key);
            return string.Empty;
        }
        
        

        // A page holding fewer strings than there are keys throws here for the later keys.
        return page.strings[index];
    }
}
