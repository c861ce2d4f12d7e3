/*
 * Starts the game with a main script whose dispatch prints every event, then raises one event from
 * a view and one from an effect and checks the printed lines. A second test checks that a Lua
 * error caught by pcall leaves the state usable.
 */
using UnityEngine;
using Xunit;

// The player starts scene 1, CMainwork runs the main script, and events reach its dispatch.
public class MainScriptTests
{
    public const string Script = @"
function Execute_init(p) print('init ran') end
function Execute_eventDispatch(id, p)
    if type(p) == 'string' then print('got ' .. id .. ' ' .. p)
    else print('got ' .. id .. ' ' .. p.m_strBtnKey .. ' ' .. p.m_strViewName .. ' ' .. tostring(p.param) .. ' ' .. p.pos) end
end";

    [Fact]
    public void InitRunsAndViewAndEffectEventsReachTheDispatch()
    {
        Run.Start(Script);
        Assert.True(Run.Logged("init ran"));

        GameObject view = new GameObject("LoginView");
        view.transform.parent = GameObject.Find("UI Root").transform;
        GameObject button = new GameObject("btn_ok");
        button.transform.parent = view.transform;
        view.AddComponent<CMonViewBase>().sendEvent("CLICK_OK", button.transform, "hello", 2, "MAIN");
        // The line carries the button name, the view name, the param and the pos, in that order.
        Assert.True(Run.Logged("got CLICK_OK btn_ok LoginView hello 2"));

        GameObject efx = new GameObject("efx");
        efx.SetActive(false);
        Efx_EventCall call = efx.AddComponent<Efx_EventCall>();
        call.eventID = "EFX_HIT";
        call.param = "boom";
        FXController fx = efx.AddComponent<FXController>();
        // eventID and param are set while the object is inactive, before it is switched on and
        // played.
        efx.SetActive(true);
        fx.play();
        Run.Frames(3);
        Assert.True(Run.Logged("got EFX_HIT boom"));
    }

    [Fact]
    public void ALuaErrorInsideAWrappedCallIsReportedAndTheStateGoesOn()
    {
        Run.Start(Script);
        object[] r = Run.Lua("local ok, err = pcall(TimerBase.New, 1) return ok, err");
        Assert.Equal(false, r[0]);
        Assert.False(string.IsNullOrEmpty((string)r[1]));
        // Lua numbers come back as doubles, hence 3.0.
        Assert.Equal(3.0, Run.Lua("return 1 + 2")[0]);
    }
}
