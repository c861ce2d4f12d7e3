/*
 * A floating word that also swaps a sprite by name; the sprite must be assigned.
 */
using UnityEngine;

public class Efx_UIHolyBoard : Efx_UIFloatWord
{
    public UISprite sprite;

    public void setSprite(string spriteName)
    {
        sprite.spriteName = spriteName;
    }
}
