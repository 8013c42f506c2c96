/*
 * Writes the localized string for its key into a 3D TextMesh whenever the language changes.
 */
using UnityEngine;

public class TextObserver : Observer
{
    public TextMesh textHolder;

    #region implemented abstract members of Observer

    public override void OnLanguageChanged (string value)
    {
        textHolder.text = value;

    }
    #endregion
}
