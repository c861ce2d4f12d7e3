/*
 * Makes the game's C# classes usable from Lua scripts by passing one native Lua state pointer to
 * the Register method of 48 wrap classes, one after another. Bind does nothing else and returns
 * nothing. The state must already be open when it runs. Every script that uses these class names
 * depends on it having run first.
 */
using System;

/// <summary>
/// Registers every generated *Wrap library in a new Lua state. LuaScriptMgr calls Bind when it
/// opens a state, so the wrapped classes are there before any script runs.
/// </summary>
public static class LuaBinder
{
	public static void Bind(IntPtr L)
	{
		// The calls are in ordinal order of the wrap names, so IMGE_Blur comes before
		// ImageEffectManager and TCameraController before TimerBase. A new wrap goes in its sorted
		// place, which keeps a missing or doubled entry easy to spot.
		AvatarAnimationWrap.Register(L);
		AvatarMarkPointWrap.Register(L);
		AvatarMotionWrap.Register(L);
		AvatarRenderWrap.Register(L);
		CAvatarWrap.Register(L);
		CBaseRefreshWrap.Register(L);
		CBattleGridMgrWrap.Register(L);
		CBattleGridWrap.Register(L);
		CCameraMotionWrap.Register(L);
		CCopyTargetWrap.Register(L);
		CEfxManagerWrap.Register(L);
		CFaceManagerWrap.Register(L);
		CGameUIStartViewWrap.Register(L);
		CGameVersionWrap.Register(L);
		CHttpHelperWrap.Register(L);
		CMathXWrap.Register(L);
		CModelViewWrap.Register(L);
		CMonGridWrap.Register(L);
		CMonUIManagerWrap.Register(L);
		CMonViewBaseWrap.Register(L);
		CMotionWrap.Register(L);
		CNavigationPathWrap.Register(L);
		CPlayerStepWrap.Register(L);
		CRayCastManagerWrap.Register(L);
		CRefreshItemWrap.Register(L);
		CRefreshViewWrap.Register(L);
		CScreenMaskerWrap.Register(L);
		CSoundsManagerWrap.Register(L);
		CTimeScaleWrap.Register(L);
		CViewManagerWrap.Register(L);
		DebugConsoleWrap.Register(L);
		GlobalConfigureWrap.Register(L);
		GlobalLanguageWrap.Register(L);
		GlobalPathWrap.Register(L);
		HelperWrap.Register(L);
		IMGE_BaseWrap.Register(L);
		IMGE_BloomWrap.Register(L);
		IMGE_BlurWrap.Register(L);
		ImageEffectManagerWrap.Register(L);
		IniFileWrap.Register(L);
		RenderToolsWrap.Register(L);
		SDKEnterWrap.Register(L);
		TButtonClickDataWrap.Register(L);
		TCameraControllerWrap.Register(L);
		TimerBaseWrap.Register(L);
		UIPartAssetLoadingViewWrap.Register(L);
		UIProgressBarWrap.Register(L);
		UIWidgetContainerWrap.Register(L);
	}
}
