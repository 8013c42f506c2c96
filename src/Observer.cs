using UnityEngine;

/// <summary>
/// Observer class provide the observer pattern for language change.
/// </summary>
public abstract class Observer : MonoBehaviour
{
    public string key;

    #region observer methods 
    ///This method is overriden by respective observer object properties.
    public abstract void OnLanguageChanged (string value);

    /// <summary>
    /// Registers with the handler and applies the current text for key immediately, unless a scene
    /// is loading.
    /// </summary>
    void OnEnable ()
    {
        LanguageHandler.observers.Add (this);
        if (!LanguageHandler.isSceneLoading) {
            OnLanguageChanged (LanguageHandler.GetCurrentLanguageText (key));
        }
    }

    /// <summary>
    /// Removed on disable, so inactive objects receive no language updates.
    /// </summary>
    void OnDisable ()
    {
        LanguageHandler.observers.Remove (this);
    }
    #endregion
}
