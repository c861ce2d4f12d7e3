/*
 * Drives the hero from AvatarTests with CMotion tweens, CNavigationPath, CPlayerStep,
 * CRayCastManager and a CJoySystem loaded from a bundle. Each test steps frames and reads results
 * back through Run.Lua, where numbers arrive as doubles. The navigation test swaps network.lua and
 * the thread culture and restores both in finally, because the data folder is shared by the whole
 * test run.
 */
using System.IO;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

// Tweens, the navigation path, step reports, ray hits and the joystick, driven from Lua and the input state.
public class MotionTests
{
    [Fact]
    public void LuaTweensPositionScaleAndAngles()
    {
        Run.Start(AvatarTests.Script);
        AvatarTests.Hero(false);
        Run.Lua(@"tr, done = av.transform, {}
            CTransform.setPos(tr, {x = 5, y = 6, z = 7})
            local m = CMotion.getInstance()
            m:addPositionMotion(tr, {x = 1, y = 6, z = 7}, 0.5, 1, function() done[#done + 1] = 'pos' end)
            m:addEulerMotion(tr, {x = 0, y = 90, z = 0}, 0.5, function() done[#done + 1] = 'euler' end)
            m:addScaleMotion(tr, {x = 2, y = 2, z = 2}, 0.5)");
        // All three tweens last 0.5; the test expects them half done after eight frames and
        // finished after sixteen.
        Run.Frames(8);
        // half way: hopping above the line, turning about y only
        Assert.Equal(new object[] { true, true, true, 0.0 }, Run.Lua(@"local p, e = CTransform.getPos(tr), CTransform.getEul(tr)
            return p.x > 1 and p.x < 5, p.y > 6.9, e.y > 0 and e.y < 90 and math.abs(e.x) + math.abs(e.z) < 1e-3, #done"));
        Run.Frames(8);
        // Rounding to three places absorbs float error; done lists pos before euler, and the scale
        // tween has no callback.
        Assert.Equal(new object[] { "pos,euler", 1.0, 6.0, 90.0, 2.0 }, Run.Lua(@"local r = function(v) return math.floor(v * 1000 + 0.5) / 1000 end
            return table.concat(done, ','), r(CTransform.getPos(tr).x), r(CTransform.getPos(tr).y), r(CTransform.getEul(tr).y), r(CTransform.getScale(tr).x)"));
    }

    [Fact]
    public void AnAvatarFollowsTheNavigationPathAndItsStepsReachTheNetworkState()
    {
        string net = Run.Data + "/StreamingAssets/lua/network.lua";
        // This network.lua loads each event's payload as a Lua chunk and prints the id, the number
        // of steps and the last step's z to one decimal.
        File.WriteAllText(net, @"function Execute_init() end function Execute_protocol() end
            function Execute_eventDispatch(id, p) local t = loadstring(p)() print(string.format('net %s %d %.1f', id, #t, t[#t].z)) end");
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        // de-DE writes a comma as the decimal separator, yet the steps must still reach Lua as a
        // chunk that loadstring can read.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Run.Start(AvatarTests.Script);
            AvatarTests.Hero();
            Run.Lua(@"local nav = CNavigationPath.getInstance()
                nav:setSpeed(3)
                reached = 0
                nav:setDestination({x = 0, y = 0, z = 0}, {x = 0, y = 0, z = 2}, 0.01, function()
                    reached = reached + 1
                    -- a move chained from the arrival callback runs and calls back too
                    nav:setNavDestination({x = 0, y = 0, z = 2.5}, 0.01, function() reached = reached + 1 end)
                end)
                CLAvatar.Motion_trackToNavigation(av)
                CPlayerStep.getInstance():setAvatar(av)
                CLTimer.addTimer(0.01, function() CPlayerStep.getInstance():onUpdate() end, false, 0)");
            Run.Frames(10);
            // At speed 3 the avatar should be part way along the 2-unit leg after ten frames.
            Assert.Equal(true, Run.Lua("local z = CLAvatar.getPosPoint(av).z return z > 0.5 and z < 1.5")[0]);
            Run.Frames(20);
            // reached within 0.1 (the offset is a squared distance)
            Assert.Equal(new object[] { 2.0, true }, Run.Lua("return reached, CLAvatar.getPosPoint(av).z > 2.39"));

            // once the tracking is left, a run reports its steps in twos, then the stop
            Run.Lua("CLAvatar.Motion_setStay(av) CLAvatar.Motion_setRunSpeed(av, 3) CLAvatar.Motion_setMoveTo(av, {x = 0, y = 0, z = 5})");
            Run.Frames(40);
            // The stop at z 5 is given five seconds instead of the default twenty.
            Run.Until(() => Run.Logged("net GW_PLAYER_MOVE 1 5.0"), 5);
            Assert.True(Run.Logged("net GW_PLAYER_MOVE 2 "));
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            // Copies the shipped network.lua back over the shared copy so later tests get that
            // script.
            File.Copy(Path.Combine(Run.Root, "data/StreamingAssets/lua/network.lua"), net, true);
        }
    }

    [Fact]
    public void TouchesGiveRayHitsAndJoystickMoves()
    {
        Run.Start(AvatarTests.Script);
        AvatarTests.Hero();
        // Writes the bundle file under the persistent assetbundle folder that
        // ResourceMgr.load('ui_avtestjoy') is expected to open.
        Run.Bundle("ui/ui_avtestjoy", "[ui_avtestjoy]\n. : CJoySystem\n");
        // The avatar stands at z 5, a ray from the origin is expected to hit nothing and leave
        // miss nil, and the joystick callbacks record the press, each move and the release.
        Run.Lua(@"CLAvatar.Motion_setPosition(av, {x = 0, y = 0, z = 5})
            hits, joy = {}, {}
            local rc = CRayCastManager.getInstance()
            rc:addEventCall_RayHit(function(h) hits[#hits + 1] = h.collider.name .. ' ' .. h.point.z end)
            miss = rc:getRayHit({x = 0, y = 0, z = 0})
            local stick = ResourceMgr.getComponent(ResourceMgr.load('ui_avtestjoy'), 'CJoySystem')
            stick:set_EventCall_JoyDown(function(p) joy[#joy + 1] = 'down ' .. p.x end)
            stick:set_EventCall_JoyPressMove(function(v) joy[#joy + 1] = v.x .. ' ' .. v.z end)
            stick:set_EventCall_JoyRelease(function() joy[#joy + 1] = 'up' end)");
        // The touch begins at frame 1, is dragged 200 pixels in y at frame 16 and ends at frame
        // 21, so 22 frames cover it.
        Player.Input("1 touch 0 640 360 began\n16 touch 0 640 560 moved\n21 touch 0 640 560 ended");
        Run.Frames(22);
        // the down hit and one repeat while held; the stick goes down, moves (away from the drag), and is let go
        Assert.Equal(new object[] { "ava_avtest 4.5,ava_avtest 4.5", null, "down 640;0 -1;up" },
            Run.Lua("return table.concat(hits, ','), miss, joy[1] .. ';' .. joy[2] .. ';' .. joy[#joy]"));
    }
}
