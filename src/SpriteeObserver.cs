/*
 * On each language change, sets the SpriteRenderer's sprite from sourceSprites at the current
 * language index; the text value is ignored.
 */
using UnityEngine;

public class SpriteeObserver : Observer
{
   
    public SpriteRenderer targetImg;
    public Sprite [] sourceSprites;

    #region implemented abstract members of Observer

    public override void OnLanguageChanged (string val)
    {
        targetImg.sprite = sourceSprites[LanguageHandler.currentLanguageIndex];
    }
    #endregion
}
