/*
 * Exercises the Lua CLAvatar functions and the avatar wraps on one hero avatar built from a
 * placeholder bundle. Each test starts the runtime with Script and builds the avatar through Hero.
 * It then runs Lua chunks with Run.Lua, advances time with Run.Frames or Run.Until, and checks
 * Unity components and Lua globals. Script records each ANIMA_EVENT in the Lua table events, so
 * tests can count and compare the clip events that fired.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Lua CLAvatar and the avatar wraps.
public class AvatarTests
{
    /// <summary>
    /// Only ANIMA_EVENT is recorded, as eventType:param:avatar name. Other ids and Execute_init do
    /// nothing, so events holds clip events alone.
    /// </summary>
    internal const string Script = @"
events = {}
function Execute_init(p) end
function Execute_eventDispatch(id, p)
    if id == 'ANIMA_EVENT' then events[#events + 1] = p.eventType .. ':' .. p.param .. ':' .. CLAvatar.getName(p.entity) end
end";


    // Lua global av: an avatar loaded from a placeholder bundle: its model's clips (art is missing) and its
    // animation nodes idle and hero_run (looping) and hero_slash, whose hit event is at half its length.
    internal static CAvatar Hero(bool model = true)
    {
        // Every clip is 0.3 long. hero_slash carries one clip event, hit, at rate 0.5, whose ID
        // and parameter string reappear in the recorded event text.
        Run.Bundle("ava/ava_avtest", @"[ava_avtest]
. : CAvatar(animationMotion={lstAniamtion=[{name=idle; clipName=idle; wrapMode=Loop}, {name=hero_run; clipName=run; wrapMode=Loop}, {name=hero_slash; clipName=hero_slash; m_animParam=""0.5;1""; m_lstClipEvent=[{m_strName=hit; m_strEventID=Anim_Hit; m_fRateTrigger=0.5; m_strParamSet=""efx_slash;2""}]}]})
avatar : Animation(clips=[idle:0.3, run:0.3, hero_slash:0.3]), SkinnedMeshRenderer
avatar/head");
        // Assigns the Lua global av, which later chunks use, and returns the same component to C#.
        CAvatar av = (CAvatar)Run.Lua("av = ResourceMgr.getComponent(ResourceMgr.loadAvatar('ava_avtest'), 'CAvatar') return av")[0];
        // Passing false leaves the avatar without a model, so a test can play a node before
        // createModel runs.
        if (model) Run.Lua("CLAvatar.createModel(av)");
        return av;
    }

    /// <summary>
    /// Returns the chunk's first result. Lua numbers come back as double, which is why callers cast
    /// to double and compare with 1.0 or 2.0.
    /// </summary>
    static object Lua(string chunk) { return Run.Lua(chunk)[0]; }

    [Fact]
    public void LuaPlaysNodesByTagAndQueueWithEventsAndCallbacks()
    {
        Run.Start(Script);
        CAvatar av = Hero();
        Animation anim = av.model.GetComponent<Animation>();
        // a clip named without an underscore is its own tag
        Run.Lua("CLAvatar.Animation_play(av, 'idle')");
        Assert.True(anim.IsPlaying("idle"));
        Run.Lua(@"done = 0
            CLAvatar.Animation_play(av, 'slash', true, function() done = done + 1 end)");
        Assert.True(anim.IsPlaying("hero_slash"));
        // Extra frames after the finish callback let late dispatches land. The expected state is
        // exactly one callback and one hit event, named with the bundle's avatar ava_avtest.
        Run.Until(() => (double)Lua("return done") > 0);
        Run.Frames(3);
        Assert.Equal(new object[] { 1.0, "Anim_Hit:efx_slash;2:ava_avtest" }, Run.Lua("return done, table.concat(events, ',')"));

        // A semicolon-separated list queues nodes: slash plays first and idle follows it.
        Run.Lua("CLAvatar.Animation_playAsyn(av, 'slash;idle')");
        Run.Until(() => anim.IsPlaying("hero_slash"), 3);
        Run.Until(() => anim.IsPlaying("idle"), 3);

        // pause and continue act on the node's clip, which goes on from where it was paused, and so does a speed change
        Run.Lua("CLAvatar.Animation_play(av, 'hero_slash', false)");
        // Two frames move the clip time above zero, so the later equality shows continue resumed
        // from the paused time rather than from the start.
        Run.Frames(2);
        float paused = anim["hero_slash"].time;
        Run.Lua("CLAvatar.Animation_pause(av)");
        Assert.False(anim.IsPlaying("hero_slash"));
        Run.Lua("CLAvatar.Animation_continue(av) av.animationMotion:setAnimationSpeed('slash', 2)");
        Assert.True(anim.IsPlaying("hero_slash"));
        Assert.True(paused > 0 && anim["hero_slash"].time == paused);
        Assert.Equal(2f, anim["hero_slash"].speed);
        // The third argument false was passed to this play, and only two events are expected in
        // total: the earlier slash and the queued slash.
        Run.Until(() => !(bool)Lua("return CLAvatar.Animation_checkIfPlay(av, 'slash')"), 3);
        Assert.Equal(2.0, Lua("return #events")); // the queued slash, not the silent one
    }

    [Fact]
    public void AFinishCallbackFiresOnceForAMissingClipAndForAPlayBeforeTheModel()
    {
        Run.Start(Script);
        CAvatar av = Hero(false);
        Run.Lua(@"done = 0
            CLAvatar.Animation_play(av, 'slash', true, function() done = done + 1 end)");
        // The slash requested before the model existed still finishes once after createModel.
        Run.Lua("CLAvatar.createModel(av)");
        Run.Until(() => (double)Lua("return done") == 1, 3);

        // a node whose tag an earlier node has already is mapped by its name only, and the mapping goes on
        Run.Lua(@"av.animationMotion:addAnimationNode('boss_idle')
            av.animationMotion:addAnimationNode('hero_ghost').clipName = 'ghost'
            CLAvatar.Animation_resetMapping(av)
            CLAvatar.Animation_play(av, 'idle')
            missing = 0
            CLAvatar.Animation_play(av, 'ghost', true, function() missing = missing + 1 end)");
        // Five frames pass, yet the callback for the node whose clip the model lacks has fired
        // exactly once.
        Run.Frames(5);
        Assert.Equal(1.0, Lua("return missing"));
    }

    [Fact]
    public void LuaRunsTurnsAndResetsTheMotionOnly()
    {
        Run.Start(Script);
        Hero();
        Run.Lua(@"arrived = 0
            CLAvatar.Animation_play(av, 'idle')
            CLAvatar.Motion_setRunSpeed(av, 10)
            CLAvatar.Motion_setDestination(av, {x = -3, y = 0, z = 0}, function() arrived = arrived + 1 end)");
        // At run speed 10, a 3-unit trip fits well within 60 frames. Arriving at x = -3 means
        // facing the negative x direction, a yaw of 270, and rounding absorbs float error.
        Run.Frames(60);
        object[] r = Run.Lua(@"local p, e = CLAvatar.getPosPoint(av), CLAvatar.getEulerPoint(av)
            return arrived, p.x, e.y, CLAvatar.Motion_checkMoveStop(av), CLAvatar.Motion_checkTurnStop(av)");
        Assert.Equal(new object[] { 1.0, -3.0, 270.0, true, true }, new object[] { r[0], System.Math.Round((double)r[1], 3), System.Math.Round((double)r[2]), r[3], r[4] });

        // waypoints through the AvatarMotion wrap: the callback and its value come at the last one
        Run.Lua(@"av.moveMotion:setRunPoint({x = 0, y = 0, z = 0}, function(p) got = p end, 'end')
            av.moveMotion:setRunPoint({x = 0, y = 0, z = 2})");
        // The callback and its value 'end' arrive only at the second, last waypoint, which leaves
        // z at 2.
        Run.Frames(30);
        Assert.Equal(new object[] { "end", 2.0 }, Run.Lua("return got, CLAvatar.getPosPoint(av).z"));

        // The reset cancels the move toward x = 5, so x stays near its previous 0 and idle is
        // playing again.
        Run.Lua("CLAvatar.Motion_setMoveTo(av, {x = 5, y = 0, z = 2}) CLAvatar.Motion_reset(av)");
        Run.Frames(3);
        Assert.Equal(new object[] { true, true, true }, Run.Lua("return CLAvatar.Motion_checkMoveStop(av), math.abs(CLAvatar.getPosPoint(av).x) < 1e-3, CLAvatar.Animation_checkIfPlay(av, 'idle')"));
    }

    [Fact]
    public void MarkPointsWidgetsLooksSizeAndCapsule()
    {
        Run.Start(Script);
        CAvatar av = Hero();
        Run.Bundle("avtestbuff", "[avtestbuff]\n. : ParticleSystem\n");
        Run.Bundle("tex/tex_hero", "[tex_hero]\n. : TexturePackage(lstTexture=[hero_red, hero_blue])\n");
        object[] r = Run.Lua(@"local head = CTransform.getChild(av.model, 'head')
            CTransform.setlPos(head, {x = 0, y = 1, z = 0})
            av.avatarMarkPoint:addMarkPoint(head.gameObject, 'head')
            CLAvatar.reSizeAvatar(av, 2)
            CLAvatar.MarkPoint_addWidget(av, 'avtestbuff', 'head')
            local p = CLAvatar.MarkPoint_getPos(av, 'head')
            CLAvatar.Render_displayAvatar(av, false)
            CLAvatar.Render_setColor(av, {r = 1, g = 0, b = 0, a = 1})
            CLAvatar.Render_setTexture(av, 'tex_hero', 'hero_blue', '')
            return p.y, CLAvatar.getSize(av), CLAvatar.Capsule_getTopHeight(av), CLAvatar.MarkPoint_getPos('x', 'head')");
        // The head sits at local y 1, so a size of 2 puts the mark point at y 2. The capsule top
        // height reads 1.0. A non-avatar first argument yields nil.
        Assert.Equal(new object[] { 2.0, 2.0, 1.0, null }, r);
        GameObject buff = av.model.transform.Find("head/avtestbuff").gameObject;
        // A widget hung after the resize takes the avatar's size as its particle start size.
        Assert.Equal(2f, buff.GetComponent<ParticleSystem>().startSize);
        SkinnedMeshRenderer skin = av.model.GetComponent<SkinnedMeshRenderer>();
        Assert.False(skin.enabled);
        Assert.Equal(Color.red, skin.material.GetColor("_Color"));
        Assert.Equal("hero_blue", skin.material.GetTexture("_MainTex").name);
        Assert.Equal(1f, ((CapsuleCollider)av.avatarCapsule.capsuleController).radius);

        // resized after they were hung, widgets on a model point and on the avatar's root go back to the pool at unit size
        Run.Lua("CLAvatar.MarkPoint_addWidget(av, 'avtestbuff', 'root') CLAvatar.reSizeAvatar(av, 4)");
        // The widget hung on 'root' is parented to the avatar's own transform, not to the model.
        GameObject onRoot = av.transform.Find("avtestbuff").gameObject;
        Run.Lua("CLAvatar.MarkPoint_removeWidget(av, 'avtestbuff', 'head') CLAvatar.MarkPoint_removeWidget(av, 'avtestbuff', 'root')");
        // On removal the widget is deactivated, detached from the head, and set back to start size
        // 1 and unit scale, even after the resize to 4.
        Assert.False(buff.activeSelf);
        Assert.Null(av.model.transform.Find("head/avtestbuff"));
        Assert.Equal(1f, buff.GetComponent<ParticleSystem>().startSize);
        Assert.Equal(new[] { Vector3.one, Vector3.one }, new[] { buff.transform.localScale, onRoot.transform.localScale });

        // pcall returning false shows that an unknown drive type raises a Lua error.
        Assert.Equal(false, Lua("return (pcall(function() av.moveMotion:setDriveType('bogus') end))"));
    }
}
