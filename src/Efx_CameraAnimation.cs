/*
 * Plays the named camera clip through the shared camera motion singleton, starting from this
 * object's position and rotation with the recover value. Stopping halts a running camera animation
 * before the base stop.
 */
using UnityEngine;

public class Efx_CameraAnimation : BaseEffect
{
    public string clipName = string.Empty;

    public float recover = 0.3f;

    protected override void onEffectPlay()
    {
        CCameraMotion.getInstance().playCameraAnimation(this.clipName, this.gameObject.transform.position, this.gameObject.transform.eulerAngles, recover, false,null);
    }

	#region public functions---------------------------->
	public override void stop()
	{
        if (CCameraMotion.getInstance().IsAnimation){
    		CCameraMotion.getInstance().stopAnimation();
        }
		base.stop();
	}
	#endregion
}
