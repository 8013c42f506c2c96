/*
 * Sets the language dropdown to the current language index on Awake. On selection, it passes the
 * caption text to LanguageHandler.
 */
using UnityEngine;
using UnityEngine.UI;

public class SelectLanguageHandler : MonoBehaviour {

    public Dropdown dropDownListMultiLanguage;

    void Awake ()
    {
        dropDownListMultiLanguage.value = LanguageHandler.currentLanguageIndex;
    }

    public void SelectLanguage () {

        LanguageHandler.Instance.SetLanguageIndex (dropDownListMultiLanguage.captionText.text);
    }
}
