/*
 * Fills the Text on this GameObject with the localized string for key.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TorbeDor;

public class LocalizationItem : MonoBehaviour
{
    public string key;

    // Use this for initialization
    IEnumerator Start()
    {
        // Waiting one frame gives Localization's Start the chance to set CurrentPage first.
        yield return null;
        var text = gameObject.GetComponent<Text>();
        PersistentSingleton<Localization>.Instance.Init(key, text);
    }

}
