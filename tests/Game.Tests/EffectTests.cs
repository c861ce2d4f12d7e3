/*
 * Plays effects from the efx bundle written by ResourceTests.Boot and checks their parent, size,
 * timed event, end callback and reuse from the pool. efx_hit lasts 0.5 and has an event call at
 * 0.2; efx_word carries a floating-word label.
 */
using UnityEngine;
using Xunit;

// EfxMgr plays effects from the placeholder effect bundle: tracks run for the effect's duration, the
// callback fires, the controller goes back to the pool; delayed effects and floating text.
public class EffectTests
{
    [Fact]
    public void AnEffectPlaysItsTracksForItsDurationCallsBackAndReturnsToThePool()
    {
        ResourceTests.Boot();
        object[] r = Run.Lua(@"
            fx = EfxMgr.createAndPlay('efx_hit', {x = 1, y = 2, z = 3}, {x = 0, y = 90, z = 0}, 2, function(p) done = (done or 0) + 1 end)
            return fx.transform.parent.name, fx.transform.localPosition.z, EfxMgr.fxc_getSize(fx)");
        // The effect sits under CEfxManager, keeps the asked z of 3 and has the asked size 2.
        Assert.Equal(new object[] { "CEfxManager", 3.0, 2.0 }, r);
        Run.Frames(5);
        // The event's 0.2 delay has not passed by frame 5 but has by frame 7.
        Assert.False(Run.Logged("got EFX_HIT boom"));
        Run.Frames(2);
        Assert.True(Run.Logged("got EFX_HIT boom"));
        // The callback waits for the full 0.5 duration, not for the event.
        Assert.Null(Run.Lua("return done")[0]);
        Run.Frames(10);
        r = Run.Lua(@"
            local active = fx.gameObject.activeSelf
            local again = EfxMgr.createAndPlay('efx_hit')
            EfxMgr.fxc_stop(again)
            return done, active, again == fx, EfxMgr.fxc_getSize(again), fx.gameObject.activeSelf");
        // The finished effect is inactive, and the next request reuses the same controller with
        // its size back to 1. Stopping that reuse does not call the first callback again.
        Assert.Equal(new object[] { 1.0, false, true, 1.0, false }, r);
        Run.Frames(20);
        Assert.Equal(1.0, Run.Lua("return done")[0]);

        // a controller queued for the execute list plays its own effect again, where it is asked
        Run.Lua("EfxMgr.addToExcuteList(fx, {x = 7, y = 0, z = 0}, {x = 0, y = 0, z = 0})");
        Run.Frames(12);
        // The queued controller is active again at x 7.
        Assert.Equal(new object[] { 7.0, true }, Run.Lua("return fx.transform.localPosition.x, fx.gameObject.activeSelf"));
    }

    [Fact]
    public void DelayedEffectsTakeTheirSizeAndCallbackAndFloatingTextShowsItsText()
    {
        ResourceTests.Boot();
        Run.Lua(@"
            pooled = EfxMgr.createEfx('efx_hit', 2)
            EfxMgr.fxc_stop(pooled)
            again = EfxMgr.createEfx('efx_hit', 3)
            EfxMgr.fxc_stop(again)
            EfxMgr.createEfxDelay('efx_hit', {x = 0, y = 0, z = 5}, nil, 1.5, function() delayed = true end)
            hud = ResourceMgr.load('hud')
            EfxMgr.createScreeFloatWord(hud, 'efx_word', {x = 10, y = 20, z = 0}, '-120', 0, {x = 0, y = 5, z = 0})");
        // The second createEfx reused the stopped controller and took size 3.
        Assert.Equal(new object[] { true, 3.0 }, Run.Lua("return again == pooled, EfxMgr.fxc_getSize(again)"));
        Run.Frames(2);
        // The delayed effect, given size 1.5, also reused that pooled controller, so the size now
        // reads 1.5.
        Assert.Equal(1.5, Run.Lua("return EfxMgr.fxc_getSize(pooled)")[0]);
        Run.Frames(20);
        Assert.Equal(true, Run.Lua("return delayed")[0]);

        Transform word = GameObject.Find("hud").transform.Find("efx_word");
        Assert.Equal("-120", word.GetComponentInChildren<UILabel>().text);
        // The word lands at the asked position plus the offset (0, 5, 0), with z at -3000.
        Assert.Equal(new Vector3(10, 25, -3000), word.localPosition);
        // Something that is not a controller has nil size, and createWorldFloatWord with these
        // arguments raises no error.
        Assert.Equal(new object[] { null, true }, Run.Lua("return EfxMgr.fxc_getSize('x'), pcall(EfxMgr.createWorldFloatWord, 'hud', 5)"));
    }
}
