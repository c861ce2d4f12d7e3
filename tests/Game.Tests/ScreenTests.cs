using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;
using Xunit;

// The screen mask, slow motion, the image effects and the effect tracks that drive them.
public class ScreenTests
{
    // frames in which the value is strictly between its two resting values, once it has left `from`
    static int Moving(System.Func<float> value, float from, float to, int frames)
    {
        int n = 0;
        for (int i = 0; i < frames; i++)
        {
            Run.Frames(1);
            float v = value();
            if (v > Mathf.Min(from, to) + 0.001f && v < Mathf.Max(from, to) - 0.001f) n++;
        }
        return n;
    }

    [Fact]
    public void TheMaskSpriteTweensWithCallbacksAndTheScreenQuadFlashes()
    {
        Run.Start(CameraTests.Script);
        UISprite sprite = new GameObject("mask").AddComponent<UISprite>();
        CameraTests.Call("s = CScreenMasker.getInstance() s:setMaskSprite(a) done = '' s:play(0, 1, 0.5, function() done = done .. 'fill ' end)", sprite);
        Run.Frames(8);
        Assert.InRange(sprite.fillAmount, 0.4f, 0.6f);
        Run.Frames(8);
        Assert.Equal(1f, sprite.fillAmount);
        Run.Lua("s:tweenMaskAlpha(0.5, 0.1, 0.3, function() done = done .. 'alpha' end)");
        Run.Frames(12);
        Assert.Equal(0.1f, sprite.alpha, 4);
        Assert.Equal("fill alpha", Run.Lua("return done")[0]);

        // "grey;in;hold;out": to 0.5 in 0.1 s, held 0.2 s, back to 1 in 0.3 s, then hidden
        MeshRenderer quad = CScreenMasker.getInstance().getEfxScreen();
        Run.Lua("s:playViewMask('0.5;0.1;0.2;0.3')");
        Run.Frames(5);
        Assert.True(quad.enabled);
        Assert.Equal(0.5f, quad.material.GetColor("_Color").r);
        Run.Frames(4);
        Assert.InRange(Moving(() => quad.material.GetColor("_Color").r, 0.5f, 1f, 20), 8, 9);
        Assert.False(quad.enabled);
        Assert.Equal(1f, quad.material.GetColor("_Color").a);

        // a static mask holds until closed; timed masks are ignored meanwhile
        Run.Lua("s:openStaticViewMask(0.3, 0) s:playViewMask(0.8, 0, 0, 0)");
        Run.Frames(30);
        Assert.Equal(0.3f, quad.material.GetColor("_Color").r);
        Run.Lua("s:closeStaticViewMask(0.2)");
        Run.Frames(10);
        Assert.False(quad.enabled);
        Assert.Contains("number expected", (string)Run.Lua("return select(2, pcall(s.play, s, 'a', 1))")[0]);
    }

    [Fact]
    public void SlowMotionEasesInHoldsAndEasesBackToTheBaseScale()
    {
        Run.Start(CameraTests.Script);
        // ease in 0.3 s, hold 0.5 s, ease out 0.3 s, on unscaled time; the text reads the same in any locale
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try { Run.Lua("t = CTimeScale.getInstance() t:setScaleMotion('0.2;0.5;0.3')"); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        List<float> seen = new List<float>();
        for (int i = 0; i < 40; i++) { Run.Frames(1); seen.Add(Time.timeScale); }
        Assert.Equal(0.2f, seen[12], 4);
        Assert.Equal(1f, seen[39]);
        Assert.InRange(seen.FindAll(s => s > 0.201f && s < 0.999f).Count, 15, 18);

        // relative to the base scale, at once with no cross time, and back to the base
        Run.Lua("t:setScaleValue(0.5) t:setScaleMotion(0.5, 0.2, 0)");
        Run.Frames(2);
        Assert.Equal(0.25f, Time.timeScale);
        Run.Frames(8);
        Assert.Equal(new object[] { 0.5, 0.5 }, Run.Lua("return t.scaleValue, t:getScaleValue()"));
        Assert.Equal(0.5f, Time.timeScale);
        Assert.Contains("FormatException", (string)Run.Lua("return select(2, pcall(t.setScaleMotion, t, 'slow;1;1'))")[0]);
    }

    [Fact]
    public void TheImageEffectsTweenAndSwitchOffAsEachOneShould()
    {
        Run.Start(CameraTests.Script);
        Run.Lua(@"i = ImageEffectManager.getInstance() done = 0
            i.bloom:tween(0, 1, 0.5, 1, function() done = done + 1 end)
            i.radialBlur:tween(0, 1, 0.5)
            i.vortex:tween(0, 90, 0.5, 0)
            i.viewReveral:setActive(true)");
        ImageEffectManager m = ImageEffectManager.getInstance();
        Run.Frames(8);
        Assert.InRange(m.bloom.intensity_bloom, 0.95f, 1f);
        Assert.InRange(m.radialBlur.m_sampleStrength, 0.5f, 0.6f);
        Assert.InRange(m.vortex.m_angle, 45f, 54f);
        Run.Frames(8);
        // bloom goes out and back and stays on; radial blur and vortex switch off at their end
        Assert.Equal(new object[] { 1.0, 0.0, true }, Run.Lua("return done, i.bloom.intensity_bloom, i.bloom.m_isActive"));
        Assert.Equal(new[] { false, false, true }, new[] { m.radialBlur.m_isActive, m.vortex.m_isActive, m.viewReveral.m_isActive });
        Assert.Equal(1f, m.radialBlur.m_sampleStrength);
    }

    [Fact]
    public void EffectTracksTintTheScreenSlowTimeAndShakeTheCameraThenPutThemBack()
    {
        Run.Start(CameraTests.Script);
        GameObject efx = new GameObject("efx");
        efx.SetActive(false);
        Efx_ScreenColor color = efx.AddComponent<Efx_ScreenColor>();
        color.to = Color.red;
        color.duration = 0.5f;
        Efx_TimeScale slow = efx.AddComponent<Efx_TimeScale>();
        slow.scaleCure = AnimationCurve.Linear(0, 0.5f, 1, 0.5f);
        efx.AddComponent<Efx_ScreenShake>();
        FXController fx = efx.AddComponent<FXController>();
        fx.duration = 1f;
        efx.SetActive(true);
        fx.play();
        MeshRenderer quad = CScreenMasker.getInstance().getEfxScreen();

        Run.Frames(4);
        Assert.Equal(0.5f, Time.timeScale);
        Assert.True(quad.enabled);
        // from white toward red, a fifth of the way
        Assert.InRange(quad.material.GetColor("_Color").g, 0.75f, 0.85f);
        Assert.NotEqual(0f, TCameraController.getInstance().posOffset.y);
        Run.Frames(70);
        Assert.False(fx.IsPlay);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(quad.enabled);
        Assert.Equal(Color.white, quad.material.GetColor("_Color"));
        Assert.Equal(Vector3.zero, TCameraController.getInstance().posOffset);
    }
}
