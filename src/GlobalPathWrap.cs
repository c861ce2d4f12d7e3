/*
 * Exposes GlobalPath's static path strings, tag constants, settings object and helper methods to
 * Lua scripts through the LuaInterface binding. Register builds a method table and a field table
 * and hands both to LuaScriptMgr.RegisterLib under the Lua name "GlobalPath". Every entry points
 * at a static callback here that reads arguments from the Lua stack, calls into GlobalPath and
 * pushes any result back. Getters push one value and return 1, and setters write straight into
 * GlobalPath's static members, so a change made from Lua is seen by C# code that reads those
 * members, and the reverse.
 */
using System;
using LuaInterface;

public class GlobalPathWrap
{
	/// <summary>
	/// Cached once per process and handed back unchanged by GetClassType, so Lua can get the CLR
	/// Type of GlobalPath without reflection on each call.
	/// </summary>
	private static Type classType = typeof(GlobalPath);

	/// <summary>
	/// Must run against a live Lua state before any script touches GlobalPath, because until then
	/// the name is not bound in that state.
	/// </summary>
	public static void Register(IntPtr L)
	{
		// Each entry pairs the name Lua calls with the callback that runs. "New" maps to
		// _CreateGlobalPath, so Lua builds an instance with GlobalPath.New() rather than by a
		// method named after the class.
		LuaMethod[] regs = new LuaMethod[]
		{
			new LuaMethod("getSelectionSection", getSelectionSection),
			new LuaMethod("GetBackupUpgradeURL", GetBackupUpgradeURL),
			new LuaMethod("GetBackupUpgradeURLHostName", GetBackupUpgradeURLHostName),
			new LuaMethod("ParseBackupUpgradeURL", ParseBackupUpgradeURL),
			new LuaMethod("init_global_path", init_global_path),
			new LuaMethod("init_user_path", init_user_path),
			new LuaMethod("GetPlatformName", GetPlatformName),
			new LuaMethod("New", _CreateGlobalPath),
			new LuaMethod("GetClassType", GetClassType),
		};

		// Entries with a null third argument get no setter: the tag constants, Settings,
		// ASSET_UPGRADE_PATH and APK_NAME_VER. The rest are paired with set_ callbacks that
		// overwrite the shared static value.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("TAG_EFFECT", get_TAG_EFFECT, null),
			new LuaField("TAG_AVATAR", get_TAG_AVATAR, null),
			new LuaField("TAG_OBJECT", get_TAG_OBJECT, null),
			new LuaField("TAG_SCENE", get_TAG_SCENE, null),
			new LuaField("TAG_CONFIGURE", get_TAG_CONFIGURE, null),
			new LuaField("TAG_TEX", get_TAG_TEX, null),
			new LuaField("TAG_SKY", get_TAG_SKY, null),
			new LuaField("TAG_UI", get_TAG_UI, null),
			new LuaField("TAG_WAV", get_TAG_WAV, null),
			new LuaField("TAG_RES", get_TAG_RES, null),
			new LuaField("TAG_ANIM", get_TAG_ANIM, null),
			new LuaField("Extension", get_Extension, set_Extension),
			new LuaField("PATH_PERSISIONTENTDATA", get_PATH_PERSISIONTENTDATA, set_PATH_PERSISIONTENTDATA),
			new LuaField("PATH_STREAMINGASSETS", get_PATH_STREAMINGASSETS, set_PATH_STREAMINGASSETS),
			new LuaField("PATH_DATA", get_PATH_DATA, set_PATH_DATA),
			new LuaField("Network_Selection", get_Network_Selection, set_Network_Selection),
			new LuaField("USER_SERVER_SESSION", get_USER_SERVER_SESSION, set_USER_SERVER_SESSION),
			new LuaField("FILE_PATH", get_FILE_PATH, set_FILE_PATH),
			new LuaField("FILE_CACHE_PATH", get_FILE_CACHE_PATH, set_FILE_CACHE_PATH),
			new LuaField("PATH_LUA", get_PATH_LUA, set_PATH_LUA),
			new LuaField("PATH_LUA_SHARE", get_PATH_LUA_SHARE, set_PATH_LUA_SHARE),
			new LuaField("PATH_LUA_COMMON", get_PATH_LUA_COMMON, set_PATH_LUA_COMMON),
			new LuaField("PATH_LUA_DATA", get_PATH_LUA_DATA, set_PATH_LUA_DATA),
			new LuaField("PATH_LUA_ASSETBUNDLE", get_PATH_LUA_ASSETBUNDLE, set_PATH_LUA_ASSETBUNDLE),
			new LuaField("PATH_ASSETBUNDLE", get_PATH_ASSETBUNDLE, set_PATH_ASSETBUNDLE),
			new LuaField("PATH_AVATAR", get_PATH_AVATAR, set_PATH_AVATAR),
			new LuaField("PATH_OBJECT", get_PATH_OBJECT, set_PATH_OBJECT),
			new LuaField("PATH_SCENE", get_PATH_SCENE, set_PATH_SCENE),
			new LuaField("PATH_EFFECT", get_PATH_EFFECT, set_PATH_EFFECT),
			new LuaField("PATH_WAV", get_PATH_WAV, set_PATH_WAV),
			new LuaField("PATH_TEX", get_PATH_TEX, set_PATH_TEX),
			new LuaField("PATH_RES", get_PATH_RES, set_PATH_RES),
			new LuaField("PATH_SKY", get_PATH_SKY, set_PATH_SKY),
			new LuaField("PATH_UI", get_PATH_UI, set_PATH_UI),
			new LuaField("PATH_CONFIGURE", get_PATH_CONFIGURE, set_PATH_CONFIGURE),
			new LuaField("PATH_ANIM", get_PATH_ANIM, set_PATH_ANIM),
			new LuaField("PATH_VOICE_CACHE", get_PATH_VOICE_CACHE, set_PATH_VOICE_CACHE),
			new LuaField("Settings", get_Settings, null),
			new LuaField("ASSET_UPGRADE_PATH", get_ASSET_UPGRADE_PATH, null),
			new LuaField("APK_NAME_VER", get_APK_NAME_VER, null),
		};

		// Passing typeof(object) as the last argument registers GlobalPath with object as its base
		// type.
		LuaScriptMgr.RegisterLib(L, "GlobalPath", typeof(GlobalPath), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute lets native Lua call this static method through a function pointer on
	/// AOT-compiled Mono targets. Every callback below carries it for the same reason.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateGlobalPath(IntPtr L)
	{
		// lua_gettop returns how many values are on the stack, which on entry is the number of
		// arguments Lua passed.
		int count = LuaDLL.lua_gettop(L);

		// Only the parameterless form is accepted. GlobalPath.New() gives count 0 and pushes a new
		// instance, while GlobalPath.New(1) gives count 1 and falls through to the error.
		if (count == 0)
		{
			GlobalPath obj = new GlobalPath();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			// luaL_error raises a Lua error with this message. The return 0 after it only gives
			// this path a result count.
			LuaDLL.luaL_error(L, "invalid arguments to method: GlobalPath.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		// Returning 1 tells Lua that one value, the Type object, was pushed as the call's result.
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_EFFECT(IntPtr L)
	{
		// Tag getters push fixed literals instead of reading GlobalPath, and with no setters
		// registered Lua has no assignment path to change them.
		LuaScriptMgr.Push(L, "efx");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_AVATAR(IntPtr L)
	{
		LuaScriptMgr.Push(L, "ava");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_OBJECT(IntPtr L)
	{
		LuaScriptMgr.Push(L, "obj");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_SCENE(IntPtr L)
	{
		LuaScriptMgr.Push(L, "sce");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_CONFIGURE(IntPtr L)
	{
		LuaScriptMgr.Push(L, "cfg");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_TEX(IntPtr L)
	{
		LuaScriptMgr.Push(L, "tex");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_SKY(IntPtr L)
	{
		LuaScriptMgr.Push(L, "sky");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_UI(IntPtr L)
	{
		LuaScriptMgr.Push(L, "ui");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_WAV(IntPtr L)
	{
		LuaScriptMgr.Push(L, "wav");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_RES(IntPtr L)
	{
		LuaScriptMgr.Push(L, "res");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_TAG_ANIM(IntPtr L)
	{
		LuaScriptMgr.Push(L, "anim");
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Extension(IntPtr L)
	{
		// Each getter reads the static member at call time, so Lua always sees the latest value,
		// including one assigned from C# after Register ran.
		LuaScriptMgr.Push(L, GlobalPath.Extension);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_PERSISIONTENTDATA(IntPtr L)
	{
		// The member name is used exactly as GlobalPath declares it. Renaming it here alone would
		// break the build, and the Lua-facing name in Register would also have to change for
		// scripts.
		LuaScriptMgr.Push(L, GlobalPath.PATH_PERSISIONTENTDATA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_STREAMINGASSETS(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_STREAMINGASSETS);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_DATA(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_DATA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Network_Selection(IntPtr L)
	{
		// Network_Selection is read-write from Lua, and set_Network_Selection below overwrites the
		// same static value.
		LuaScriptMgr.Push(L, GlobalPath.Network_Selection);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_USER_SERVER_SESSION(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.USER_SERVER_SESSION);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FILE_PATH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.FILE_PATH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_FILE_CACHE_PATH(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.FILE_CACHE_PATH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_LUA(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_LUA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_LUA_SHARE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_LUA_SHARE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_LUA_COMMON(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_LUA_COMMON);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_LUA_DATA(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_LUA_DATA);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_LUA_ASSETBUNDLE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_LUA_ASSETBUNDLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_ASSETBUNDLE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_ASSETBUNDLE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_AVATAR(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_AVATAR);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_OBJECT(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_OBJECT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_SCENE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_SCENE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_EFFECT(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_EFFECT);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_WAV(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_WAV);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_TEX(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_TEX);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_RES(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_RES);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_SKY(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_SKY);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_UI(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_UI);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_CONFIGURE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_CONFIGURE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_ANIM(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_ANIM);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_PATH_VOICE_CACHE(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.PATH_VOICE_CACHE);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_Settings(IntPtr L)
	{
		// Settings goes through PushObject, the call also used for the new instance and for the
		// dictionary, rather than the typed Push used for strings.
		LuaScriptMgr.PushObject(L, GlobalPath.Settings);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_ASSET_UPGRADE_PATH(IntPtr L)
	{
		// ASSET_UPGRADE_PATH and APK_NAME_VER are registered without setters, so Lua has only
		// these read paths to them.
		LuaScriptMgr.Push(L, GlobalPath.ASSET_UPGRADE_PATH);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_APK_NAME_VER(IntPtr L)
	{
		LuaScriptMgr.Push(L, GlobalPath.APK_NAME_VER);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Extension(IntPtr L)
	{
		// Setters take the value from stack index 3, the value slot of a Lua assignment t.key =
		// value, where the table and key fill slots 1 and 2. Returning 0 tells Lua that nothing
		// was pushed.
		GlobalPath.Extension = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_PERSISIONTENTDATA(IntPtr L)
	{
		// Whatever string GetString yields from slot 3 replaces the shared static outright, and
		// later reads from Lua or C# see the new path.
		GlobalPath.PATH_PERSISIONTENTDATA = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_STREAMINGASSETS(IntPtr L)
	{
		GlobalPath.PATH_STREAMINGASSETS = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_DATA(IntPtr L)
	{
		GlobalPath.PATH_DATA = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_Network_Selection(IntPtr L)
	{
		// Writing Network_Selection from Lua changes the value that get_Network_Selection and any
		// C# reader of GlobalPath.Network_Selection return afterwards.
		GlobalPath.Network_Selection = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_USER_SERVER_SESSION(IntPtr L)
	{
		GlobalPath.USER_SERVER_SESSION = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FILE_PATH(IntPtr L)
	{
		GlobalPath.FILE_PATH = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_FILE_CACHE_PATH(IntPtr L)
	{
		GlobalPath.FILE_CACHE_PATH = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_LUA(IntPtr L)
	{
		// Assigning one path does not touch the others. If PATH_LUA_SHARE, PATH_LUA_COMMON and the
		// rest depend on PATH_LUA, each must be set on its own.
		GlobalPath.PATH_LUA = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_LUA_SHARE(IntPtr L)
	{
		GlobalPath.PATH_LUA_SHARE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_LUA_COMMON(IntPtr L)
	{
		GlobalPath.PATH_LUA_COMMON = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_LUA_DATA(IntPtr L)
	{
		GlobalPath.PATH_LUA_DATA = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_LUA_ASSETBUNDLE(IntPtr L)
	{
		GlobalPath.PATH_LUA_ASSETBUNDLE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_ASSETBUNDLE(IntPtr L)
	{
		GlobalPath.PATH_ASSETBUNDLE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_AVATAR(IntPtr L)
	{
		GlobalPath.PATH_AVATAR = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_OBJECT(IntPtr L)
	{
		GlobalPath.PATH_OBJECT = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_SCENE(IntPtr L)
	{
		GlobalPath.PATH_SCENE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_EFFECT(IntPtr L)
	{
		GlobalPath.PATH_EFFECT = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_WAV(IntPtr L)
	{
		GlobalPath.PATH_WAV = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_TEX(IntPtr L)
	{
		GlobalPath.PATH_TEX = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_RES(IntPtr L)
	{
		GlobalPath.PATH_RES = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_SKY(IntPtr L)
	{
		GlobalPath.PATH_SKY = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_UI(IntPtr L)
	{
		GlobalPath.PATH_UI = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_CONFIGURE(IntPtr L)
	{
		GlobalPath.PATH_CONFIGURE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_ANIM(IntPtr L)
	{
		GlobalPath.PATH_ANIM = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_PATH_VOICE_CACHE(IntPtr L)
	{
		// This is the last setter, and it follows the same slot-3 pattern as the others.
		GlobalPath.PATH_VOICE_CACHE = LuaScriptMgr.GetString(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSelectionSection(IntPtr L)
	{
		// CheckArgsCount(L, 0) rejects any call that passes arguments. Lua must call
		// GlobalPath.getSelectionSection() with a dot, since a colon call would pass the table as
		// an extra argument and fail the count.
		LuaScriptMgr.CheckArgsCount(L, 0);
		System.Collections.Generic.Dictionary<string, string> o = GlobalPath.getSelectionSection();
		// The dictionary is handed to Lua with PushObject as an object reference, the same way the
		// constructor pushes a new instance.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBackupUpgradeURL(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Takes no arguments and pushes the returned string with the typed string Push.
		string o = GlobalPath.GetBackupUpgradeURL();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetBackupUpgradeURLHostName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Same zero-argument shape as GetBackupUpgradeURL, pushing the host-name string GlobalPath
		// returns.
		string o = GlobalPath.GetBackupUpgradeURLHostName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int ParseBackupUpgradeURL(IntPtr L)
	{
		// Exactly one argument is required. ParseBackupUpgradeURL("x") has count 1 and passes,
		// while a call with no argument or two fails here before GlobalPath is reached.
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Argument slot 1 is read with GetLuaString and handed unchanged to
		// GlobalPath.ParseBackupUpgradeURL.
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		string o = GlobalPath.ParseBackupUpgradeURL(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init_global_path(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// The wrapper only pushes the returned enumerator and never advances it. Any steps it
		// holds run only when the Lua side or a coroutine runner moves it forward.
		System.Collections.IEnumerator o = GlobalPath.init_global_path();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int init_user_path(IntPtr L)
	{
		// One argument, read from slot 1 as a string, is required, in the same pattern as
		// ParseBackupUpgradeURL.
		LuaScriptMgr.CheckArgsCount(L, 1);
		string arg0 = LuaScriptMgr.GetLuaString(L, 1);
		System.Collections.IEnumerator o = GlobalPath.init_user_path(arg0);
		// As with init_global_path, the enumerator is pushed unstarted, so calling init_user_path
		// from Lua alone does nothing until the result is stepped.
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetPlatformName(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		// Zero arguments are required, and the platform name string from GlobalPath is pushed as
		// the single result.
		string o = GlobalPath.GetPlatformName();
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
