using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The designer's tool scene from the player (--tool), driven by input lines.
public class ToolTests
{
    static object Field(object o, string name)
    {
        System.Type t = o is EditorToolAvatarAction ? typeof(EditorToolAvatarAction) : o.GetType();
        return t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    [Fact]
    public void TheToolPlaysANodeWithItsEffectAndMeasuresTheMapOfItsSceneFile()
    {
        Run.Clean();
        // the scene file, edited: other map corners, the readout's target at (12, 0, -7)
        string scene = Run.Data + "/Resources/tool.prefab";
        File.WriteAllText(scene, File.ReadAllText(scene).Replace("-50", "-80").Replace("-40", "-15").Replace("(0, 0, 0)", "(12, 0, -7)"));
        TextWriter console = Console.Out;
        StringWriter screen = new StringWriter();
        Console.SetOut(screen);
        Directory.CreateDirectory(Run.Persistent + "/assetbundle/ava");
        File.WriteAllText(Run.Persistent + "/assetbundle/ava/ava_tooltest.assetbundle", @"[ava_tooltest]
. : CAvatar(animationMotion={lstAniamtion=[{name=hero_slash; clipName=slash; m_animParam=""0.5;1""; m_lstClipEvent=[{m_strName=hit; m_strEventID=Anim_Hit; m_fRateTrigger=0.5; m_strParamSet=""efx_slash;2""}]}]})
avatar : Animation(clips=[slash:0.3])");
        Player.Start(Run.Data, Run.Persistent, "ava_tooltest");
        Run.Frames(2);
        EditorToolAvatarAction tool = EditorToolAvatarAction.getInstance();
        CAvatar av = tool.mainAvatar;

        Player.Input("1 gui hero_slash\n2 gui reset\n2 gui\n");
        Assert.True(Run.Logged("input line 3: cannot read: 2 gui"));
        Run.Until(() => GameObject.Find("efx_slash") != null, 5);
        // the hit plays at the centre target's focus point (4 bound radii + 6 * 0.4 ahead) with a float word
        Assert.Equal(new Vector3(0, 0, 4.4f), GameObject.Find("efx_slash").transform.position);
        Run.Until(() => av.moveMotion.IsMoveStop && av.getPosPoint() == Vector3.zero, 5);

        Player.Input("1 gui show float word\n1 menu GetPosition Calc Scene Width And Height");
        Run.Frames(1);
        Console.SetOut(console);
        Assert.False((bool)Field(tool, "mShowFloatWord"));
        Assert.Matches(@"\[GUI\] -\d+", screen.ToString());     // the hit's float word
        // the map is 160 by 60 (twice its farthest corners); the readout shows the target's server coordinates
        Assert.Contains("[GUI] " + CMathX.FixIntVector(12, 0, -7, new Vector3(2, 100, 2), new Vector3(160 / 2f, 100, 60 / 2f)), screen.ToString());
    }
}
