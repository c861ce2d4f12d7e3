/*
 * On play, forwards eventID and param to CLuaMain's event dispatch.
 */
using UnityEngine;

public class Efx_EventCall : BaseEffect
{
    public string eventID   = string.Empty;
    public string param     = string.Empty;

    protected override void onEffectPlay()
    {
        CLuaMain.getInstance().callEvnetDispatch(this.eventID, this.param);
    }
}
