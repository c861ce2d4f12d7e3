/*
 * Boots the main script with one sound bundle on disk and checks, from Lua and from an effect,
 * that CSoundsManager finds a sound by name, plays, stops, pools and reuses it, and sets its
 * AudioSource volume to the start volume times the global and sound volumes.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Sounds by name from placeholder wav bundles (persistent assetbundle/wav), from Lua and from effects.
public class SoundTests
{
    static void StartWithSound()
    {
        Run.Start(MainScriptTests.Script);
        Directory.CreateDirectory(Run.Persistent + "/assetbundle/wav");
        // The bundle's root object carries the AudioSource and SoundPlayer that the sound plays
        // through.
        File.WriteAllText(Run.Persistent + "/assetbundle/wav/wav_hit.assetbundle", "[wav_hit]\n. : AudioSource, SoundPlayer\n");
        Run.Lua("S = CSoundsManager.getInstance() S:setGlobalVolume(1) S:setSoundVolume(1)");
    }

    [Fact]
    public void AnEffectAndLuaPlayASoundByNameWhichStopsAndGoesBackToThePool()
    {
        StartWithSound();
        GameObject efx = new GameObject("efx");
        efx.SetActive(false);
        efx.AddComponent<Efx_SoundPlayer>().strName = "wav_hit";
        FXController fx = efx.AddComponent<FXController>();
        efx.SetActive(true);
        fx.play();
        Run.Frames(3);
        Assert.Equal(true, Run.Lua("P = S:getSound('wav_hit') return P.isPlay")[0]);
        // With recoverRate at 1, one frame is enough for the stopped sound to drop out of the name
        // lookup and be deactivated.
        Run.Lua("S:stopSound('wav_hit') S.recoverRate = 1");
        Run.Frames(1);
        Assert.Equal(new object[] { null, false }, Run.Lua("return S:getSound('wav_hit'), P.gameObject.activeSelf"));
        Run.Lua("S:playSound('wav_hit')");
        Assert.Equal(new object[] { true, true }, Run.Lua("return S:getSound('wav_hit') == P, P.isPlay"));
    }

    [Fact]
    public void TheStartVolumeIsScaledByTheGlobalAndSoundVolumesOnEveryPlay()
    {
        StartWithSound();
        Run.Lua("S:setGlobalVolume(0.5) S:playSound('wav_hit', 0.8)");
        Run.Frames(3);
        Assert.Equal(0.4, (double)Run.Lua("return S:getSound('wav_hit').audioSource.volume")[0], 5);
        Assert.Equal(0.4, (double)Run.Lua("S:playSound('wav_hit', 0.8) return S:getSound('wav_hit').audioSource.volume")[0], 5);
        // setSoundVolume rescales the sound already playing, 0.8 × 0.5 × 0.5 = 0.2; setAudioVolume
        // then replaces its start volume, 1 × 0.5 × 0.5 = 0.25.
        Assert.Equal(0.2, (double)Run.Lua("S:setSoundVolume(0.5) return S:getSound('wav_hit').audioSource.volume")[0], 5);
        Assert.Equal(0.25, (double)Run.Lua("S:setAudioVolume('wav_hit', 1) return S:getSound('wav_hit').audioSource.volume")[0], 5);
    }
}
