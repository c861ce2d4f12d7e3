/*
 * Plays the sound named strName through the shared CSoundsManager.
 */
using UnityEngine;

public class Efx_SoundPlayer : BaseEffect
{
    public string strName = string.Empty;
    protected override void onEffectPlay()
    {
        CSoundsManager.getInstance().playSound(strName);
    }
}
