/*
 * On play, has CEfxManager batch-create the named effect, either at a fixed world pose or offset
 * from this object's local pose.
 */
using UnityEngine;

public class Efx_CreateEfx : BaseEffect
{
    public bool scpaceWorld = false;

    public string efxName = string.Empty;

    public Vector3 position;
    public Vector3 euler;

    protected override void onEffectPlay()
    {
        if (scpaceWorld)
        {
            CEfxManager.getInstance().batchCreateAndPlay(efxName, this.position, this.euler);
        }
        else 
        {
            // Uses local values, adding angles per axis, e.g. (0,90,0) + (0,45,0) = (0,135,0).
            CEfxManager.getInstance().batchCreateAndPlay(efxName, this.gameObject.transform.localPosition + this.position, this.gameObject.transform.localEulerAngles + this.euler);
        }
    }
}
