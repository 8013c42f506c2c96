/*
 * Shows the sprite from sourceSprites at the current language index on the target UI image
 * whenever the language changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageObserver : Observer
{
    public Image targetImg;
    public Sprite [] sourceSprites;

    #region implemented abstract members of Observer

    public override void OnLanguageChanged (string val)
    {
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
    #endregion
}
