using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// Job 24: the designer's tool scene from the player (--tool), driven by input lines.
public class ToolTests
{
    static object Field(object o, string name)
    {
        System.Type t = o is EditorToolAvatarAction ? typeof(EditorToolAvatarAction) : o.GetType();
        return t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
    }

    [Fact]
    public void TheToolPlaysANodeWithItsEffectAndMeasuresTheMap()
    {
        Run.Clean();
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
        Assert.Single((IList)Field(Field(tool, "mSampleFloatwordMgr"), "mListFloatWord"));
        Run.Until(() => av.moveMotion.IsMoveStop && av.getPosPoint() == Vector3.zero, 5);

        Player.Input("1 gui show float word\n1 menu GetPosition Calc Scene Width And Height");
        Run.Frames(1);
        Assert.False((bool)Field(tool, "mShowFloatWord"));
        Tool_GetPosition map = GameObject.Find("GetPosition").GetComponent<Tool_GetPosition>();
        Assert.Equal(new Vector2(120, 80), new Vector2(map.Width, map.Height));
    }
}
