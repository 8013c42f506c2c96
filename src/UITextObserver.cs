/*
 * Writes the localized string for its key into a UI Text whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class UITextObserver : Observer {

    public Text textHolder;

    #region implemented abstract members of Observer

    public override void OnLanguageChanged (string value)
    {
        textHolder.text = value;
    }
    #endregion
}
