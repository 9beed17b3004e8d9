/*
 * Sets this object's Text to the localized string for localeStringCode each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour {

    public string localeStringCode;

    private void OnEnable() {
        UpdateText();
    }

    public void UpdateText() {
        string localized = LocaleLoader.GetString(localeStringCode);
        if (localized != null && GetComponent<Text>() != null) {
            GetComponent<Text>().text = localized;
        }
    }
}
