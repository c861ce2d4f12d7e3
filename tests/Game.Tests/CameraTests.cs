/*
 * Drives the camera controller, camera motion and battle grid singletons from Lua and checks the
 * poses they produce. Each test starts the game with Script, whose dispatch function appends
 * 'id=param' to the Lua table events, so camera events can be read back in order. Call runs a Lua
 * snippet as a function of a and b, so C# objects can be passed in. Near compares either a Vector3
 * or a Lua {x, y, z} table within 0.01 units. State is set through Lua, then Run.Frames advances
 * the game before Camera.main or the returned values are checked.
 */
using System.Globalization;
using System.IO;
using System.Threading;
using LuaInterface;
using UnityEngine;
using Xunit;

// The camera rig and its clips and shake, and the battle formations and fields, from Lua.
public class CameraTests
{
    /// <summary>
    /// Execute_init does nothing. Execute_eventDispatch keeps every dispatched event as
    /// 'id=tostring(param)', so a nil param reads 'id=nil'.
    /// </summary>
    public const string Script = @"
function Execute_init(p) end
events = {}
function Execute_eventDispatch(id, p) events[#events + 1] = id .. '=' .. tostring(p) end";

    /// <summary>
    /// Wraps body in a Lua function of a and b, compiles it with Run.Lua and calls the returned
    /// function with args. Arguments past the second are passed but have no name in the body.
    /// </summary>
    public static object[] Call(string body, params object[] args)
    {
        return ((LuaFunction)Run.Lua("return function(a, b) " + body + " end")[0]).Call(args);
    }

    public static void Near(Vector3 expected, object actual)
    {
        LuaTable t = actual as LuaTable;
        // Lua tables hand their numbers back as doubles, hence the double cast before float.
        // Anything that is not a table must already be a boxed Vector3, or the cast throws.
        Vector3 v = t != null ? new Vector3((float)(double)t["x"], (float)(double)t["y"], (float)(double)t["z"]) : (Vector3)actual;
        // Compares by distance, not per component, so an error of 0.006 on each of two axes (about
        // 0.0085 in all) still passes.
        Assert.True((expected - v).magnitude < 0.01f, "expected " + expected + ", got " + v);
    }


    [Fact]
    public void TheCameraFollowsATargetAndGlidesToAPoseWithACallback()
    {
        Run.Start(Script);
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(1, 0, 2);
        Transform cam = Camera.main.transform;
        // The global c keeps the controller for the later Run.Lua calls in this test.
        Call("c = TCameraController.getInstance() c:setTargetLookAt(a)", target);
        // an enum read from the camera passes back into its enum overload
        Run.Lua("t0 = c.controlType c:set_ControlType('CLAMP_ROT') t1 = c.controlType c:set_ControlType(t0)");
        // t0 held NORMAL, so passing the value read from the camera back in restores it; t1 then
        // shows that CLAMP_ROT round-trips the same way.
        Assert.Equal(TCameraController.ControlType.NORMAL, TCameraController.getInstance().controlType);
        Run.Lua("c:set_ControlType(t1)");
        Assert.Equal(TCameraController.ControlType.CLAMP_ROT, TCameraController.getInstance().controlType);
        Run.Lua("c:set_ControlType(t0)");
        Run.Frames(1);
        // pitch -45 and yaw 180 at distance 9: above and behind the target, looking at it
        Near(new Vector3(1, 6.364f, -4.364f), cam.position);
        // 9 × sin 45° is 6.364, so the camera sits 6.364 up and 6.364 back from the target at (1,
        // 0, 2), giving z 2 - 6.364 = -4.364, and its forward must point at the target.
        Near((target.transform.position - cam.position).normalized, cam.forward);
        // Moving the target 2 along x moves the camera by the same 2 within one frame.
        target.transform.position = new Vector3(3, 0, 2);
        Run.Frames(1);
        Near(new Vector3(3, 6.364f, -4.364f), cam.position);

        // The glide goes to the given position and Euler angles over 0.2 and then calls the
        // function. The counter shows whether it runs once or on every later frame.
        Run.Lua("arrived = 0 c:setToTramsform({x = 0, y = 5, z = -5}, {x = 30, y = 0, z = 0}, 0.2, function() arrived = arrived + 1 end)");
        Run.Frames(5);
        // After five frames the 0.2 glide has not finished, so the callback has not run yet.
        Assert.Equal(0.0, Run.Lua("return arrived")[0]);
        Run.Frames(40);
        Assert.Equal(1.0, Run.Lua("return arrived")[0]);
        Near(new Vector3(0, 5, -5), cam.position);
        Near(new Vector3(30, 0, 0), cam.eulerAngles);

        // A string where a GameObject is expected raises a Lua error, which pcall catches with its
        // message as the second result.
        object[] r = Run.Lua("return pcall(c.setTargetLookAt, c, 'x')");
        Assert.Equal(false, r[0]);
        Assert.Contains("GameObject expected", (string)r[1]);

        // back to the start view and into the game again: the new scene's camera follows
        CMainwork.getInstance().backToStartView();
        // The start view replaces the singletons, so the test waits until both exist again before
        // using them.
        Run.Until(() => CMainwork.getInstance() != null && CLuaMain.getInstance().luaBase != null);
        target = new GameObject("target");
        Call("TCameraController.getInstance():setTargetLookAt(a, 0)", target);
        Run.Frames(1);
        // With the target at the origin and smoothing 0, the same pitch and distance give (0,
        // 6.364, -6.364).
        Near(new Vector3(0, 6.364f, -6.364f), Camera.main.transform.position);

        // a smoothed zoom gets to the asked distance, clamped to the minimum
        Run.Lua("c = TCameraController.getInstance() c:setDistance(1, 0.1)");
        Run.Frames(30);
        // The distance comes back through Lua as a double, so 2.0 is compared, not 2f.
        Assert.Equal(2.0, Run.Lua("return c.distance")[0]);
    }

    [Fact]
    public void DraggingInSectorModeSnapsToSectorCentresAndTellsTheMainScript()
    {
        Run.Start(Script);
        // The second argument 0 to setTargetLookAt turns smoothing off, and
        // set_DurAngle_Control(3) splits the rotation range into the three sectors listed below.
        Call("c = TCameraController.getInstance() c:setTargetLookAt(a, 0) c:set_DurAngle_Control(3)", new GameObject("target"));
        // sectors of [-180, 0]: [-180,-120], [-120,-60], [-60,0]; a finger dragged 40 px left a frame turns 5 degrees a frame
        Player.Input("1 touch 0 640 360 began\n2 touch 0 600 360 moved\n3 touch 0 560 360 moved\n4 touch 0 520 360 moved\n5 touch 0 480 360 moved\n"
            + "6 touch 0 440 360 moved\n7 touch 0 400 360 moved\n8 touch 0 360 360 moved\n9 touch 0 320 360 moved\n10 touch 0 320 360 ended");
        // The input lines are numbered by frame, so ten frames play every touch, up to the one
        // that ends on frame 10.
        Run.Frames(10);
        // Eight moves of 40 px make 320 px, so 40 degrees of turning. The angle reads -100 after
        // frame 10, and the events show two sector changes, first to index 2 and then to index 1.
        Assert.Equal(new object[] { -100.0, "EVENT_CLAMP_ROT_CHANGED=2 EVENT_CLAMP_ROT_CHANGED=1" },
            Run.Lua("return c.angle_rot, table.concat(events, ' ')"));
    }

    [Fact]
    public void ACameraClipTakesTheCameraAwayThenBringsItBackAndCallsBack()
    {
        Run.Start(Script);
        // Writes a bundle whose root Animation holds cam_a, a clip 0.5 long.
        Run.Bundle("anim/anim_camera", "[anim_camera]\n. : Animation(clips=[cam_a:0.5])\n");
        GameObject target = new GameObject("target");
        Transform cam = Camera.main.transform;
        Call("c = TCameraController.getInstance() m = CCameraMotion.getInstance() c:setTargetLookAt(a, 0)", target);
        Run.Frames(1);
        // rest is the following pose before any clip. It is compared again once the clip has
        // ended.
        Vector3 rest = cam.position;

        // With stay false the camera goes back to following after the clip. done counts each
        // completion.
        Run.Lua("done = 0 m:playCameraAnimation('cam_a', {x = 10, y = 2, z = 0}, {x = 0, y = 90, z = 0}, 0.2, false, function() done = done + 1 end)");
        Run.Frames(3);
        Near(new Vector3(10, 2, 0), cam.position);
        // With yaw 90 given, the camera's forward is asserted as -x.
        Near(new Vector3(-1, 0, 0), cam.forward);
        // a shake during the clip moves the camera by the shake offset, once; its text reads the same in any locale
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // German culture writes decimals with a comma, so a culture-sensitive parse would misread
        // '0.2'. The finally block restores the culture even if the call throws.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try { Run.Lua("m:setShakeMotion('0.2;0.02;0.02')"); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        Run.Frames(2);
        // Only the shake's y offset from the clip height 2 is checked, to three decimals.
        Assert.Equal(0.16f, Mathf.Abs(cam.position.y - 2), 3);
        Run.Frames(60);
        // done at 1 shows the callback ran once, IsAnimation is cleared, and smooth is back to the
        // 0 given to setTargetLookAt.
        Assert.Equal(new object[] { 1.0, false, 0.0 }, Run.Lua("return done, m.IsAnimation, c.smooth"));
        Near(rest, cam.position);
        // Any shake offset has been cleared as well.
        Assert.Equal(Vector3.zero, TCameraController.getInstance().posOffset);
        // following again, with the smoothing it had before the clip
        target.transform.position = new Vector3(0, 0, 5);
        Run.Frames(1);
        // With smoothing 0 back in force, one frame moves the camera the full 5 along z.
        Near(rest + new Vector3(0, 0, 5), cam.position);

        // with stay the camera keeps the clip's end pose and the callback still fires
        Run.Lua("m:playCameraAnimation('cam_a', {x = 10, y = 2, z = 0}, {x = 0, y = 90, z = 0}, 0.2, true, function() done = done + 1 end)");
        Run.Frames(30);
        Assert.Equal(2.0, Run.Lua("return done")[0]);
        // The camera stays at the clip's position rather than going back to rest.
        Near(new Vector3(10, 2, 0), cam.position);

        // with no look-at target, the camera takes input again once it has recovered
        Run.Lua("c:setFree() c.lockRot = false m:playCameraAnimation('cam_a', {x = 10, y = 2, z = 0}, {x = 0, y = 90, z = 0}, 0.2) rot = c.angle_rot");
        Run.Frames(40);
        Player.Input("1 touch 0 640 360 began\n2 touch 0 600 360 moved\n3 touch 0 560 360 moved\n4 touch 0 560 360 ended");
        Run.Frames(4);
        // The angle changed, so the drag was taken once the clip had recovered.
        Assert.Equal(false, Run.Lua("return c.angle_rot == rot")[0]);

        // An unknown clip name leaves IsAnimation false.
        Assert.Equal(false, Run.Lua("m:playCameraAnimation('nope', {x = 0, y = 0, z = 0}, {x = 0, y = 0, z = 0}, 0.2) return m.IsAnimation")[0]);
        // Leaving out the position and rotation raises an 'invalid arguments' error.
        Assert.Contains("invalid arguments", (string)Run.Lua("return select(2, pcall(m.playCameraAnimation, m, 'cam_a'))")[0]);
    }

    [Fact]
    public void TheBattleGridGivesBothSidesPositionsAndFacingAtTheNearestSceneGrid()
    {
        Run.Start(Script);
        // setTo places the grid centre and facing, and resetGrid runs before the slots are read.
        object[] r = Run.Lua(@"local g = CBattleGrid.getInstance()
            g:setTo({x = 10, y = 0, z = 0}, {x = 0, y = 90, z = 0})
            g:resetGrid()
            return g:getAPos(0), g:getAPos(5), g:getBPos(1, 2), g.EularA, g.EularB, g:getAPos(99)");
        // forward +x, right -z; side A 1.8 ahead facing back, side B 1.8 behind facing forward, 1.5 apart
        Near(new Vector3(11.8f, 0, 1.5f), r[0]);
        // Slot 0 sits 1.8 ahead and 1.5 to the left: (10 + 1.8, 0, 1.5). Slot 5 sits 1.5 further
        // ahead and 1.5 to the right: (13.3, 0, -1.5).
        Near(new Vector3(13.3f, 0, -1.5f), r[1]);
        // B slot (1, 2) mirrors this behind the centre: 10 - 3.3 = 6.7, with 1.5 to the right.
        Near(new Vector3(6.7f, 0, -1.5f), r[2]);
        Near(new Vector3(0, 270, 0), r[3]);
        Near(new Vector3(0, 90, 0), r[4]);
        // Index 99 is out of range and gives the same position as slot 0.
        Near(new Vector3(11.8f, 0, 1.5f), r[5]);

        GameObject scene = new GameObject("scene");
        // Adds two children named battleGrid at x 0 and x 50, and one named other at x 46, all
        // turned to yaw 180.
        foreach (float x in new[] { 0f, 50f, 46f })
        {
            GameObject grid = new GameObject(x == 46f ? "other" : "battleGrid");
            grid.transform.parent = scene.transform;
            grid.transform.position = new Vector3(x, 0, 0);
            grid.transform.eulerAngles = new Vector3(0, 180, 0);
        }
        // From x 45 the nearest battleGrid is the one at 50. The object at 46 is nearer but is
        // skipped because of its name.
        r = Call("local g = CBattleGrid.getInstance() g:loadGridInScene(a) g:moveToLocalGrid({x = 45, y = 0, z = 0}) return g.Center, g:getAPos(0)", scene);
        Near(new Vector3(50, 0, 0), r[0]);
        // At yaw 180 forward is -z and left is +x, so slot 0 is at (50 + 1.5, 0, -1.8).
        Near(new Vector3(51.5f, 0, -1.8f), r[1]);
    }

    [Fact]
    public void ANamedBattleFieldLoadsByNameAndGivesItsGridsNodesAndFacing()
    {
        Run.Start(Script);
        // the field a designer made in the prefab: a front grid of two nodes and a back grid turned round
        Run.Bundle("bf_test", @"[bf_test]
. : CBattleGridField(gridFields=[{grid=@front; gridNodes=[@front/ng1, @front/ng2]}, {grid=@back; gridNodes=[@back/ng1]}])
front : Transform(localPosition=(0, 0, 2))
front/ng1 : Transform(localPosition=(-1, 0, 0))
front/ng2 : Transform(localPosition=(1, 0, 0))
back : Transform(localPosition=(0, 0, -2); localEulerAngles=(0, 180, 0))
back/ng1");
        // After loading, the field is moved to (10, 0, 0) and turned to yaw 90, and then a field
        // that does not exist is asked for.
        object[] r = Run.Lua(@"local mgr = CBattleGridMgr.getInstance()
            mgr:loadBattleGridField('bf_test')
            local f = mgr:getCurrentBattleGridField()
            CTransform.setPos(f.gameObject, 10, 0, 0)
            CTransform.setEul(f.gameObject, 0, 90, 0)
            mgr:loadBattleGridField('bf_missing')
            return f:getGridNodePosition('front', 0), f:getGridNodePosition('front', -1), f:getGridNodeEuler('front', 1),
                f:getGridNodePosition('back', 0), f:getGridNodeEuler('back', 0), f:getGridPosition('nope'), mgr:getCurrentBattleGridField() == f, f.name");
        // Yaw 90 turns local +z into +x and local -x into +z. So front is at (12, 0, 0) and
        // front/ng1 at (12, 0, 1).
        Near(new Vector3(12, 0, 1), r[0]);
        // Index -1 gives the last node, front/ng2, at (12, 0, -1).
        Near(new Vector3(12, 0, -1), r[1]);
        Near(new Vector3(0, 90, 0), r[2]);
        // back's local (0, 0, -2) lands at (8, 0, 0), and its extra 180 degrees give a yaw of 270.
        Near(new Vector3(8, 0, 0), r[3]);
        Near(new Vector3(0, 270, 0), r[4]);
        // An unknown grid name gives the field's own position.
        Near(new Vector3(10, 0, 0), r[5]);
        // Asking for bf_missing left bf_test as the current field.
        Assert.Equal(new object[] { true, "bf_test" }, new[] { r[6], r[7] });
    }
}
