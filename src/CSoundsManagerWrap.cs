/*
 * Exposes CSoundsManager to Lua scripts. Register builds a table of Lua-callable methods and a
 * table of field getter/setter pairs, then hands both to LuaScriptMgr.RegisterLib under the Lua
 * name "CSoundsManager". Each callback reads its arguments from the Lua stack, checks the argument
 * count or types, forwards the call to the C# object or class, pushes any result and returns how
 * many values it pushed. Instance calls expect the manager itself in stack slot 1, so Lua code
 * calls them with colon syntax, while getInstance and getVolume take no self. The volume,
 * music_volume and sound_volume fields are static and never touch an instance.
 */
using System;
using LuaInterface;

public class CSoundsManagerWrap
{
	public CSoundsManagerWrap()
	{

	}

	static Type classType = typeof(CSoundsManager);

	/// <summary>
	/// Must run on a Lua state before any script refers to CSoundsManager. The strings in these
	/// arrays are the names Lua code uses, so renaming an entry breaks scripts even when the C#
	/// method keeps its name. MonoBehaviour is registered as the base type.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] regs = new LuaMethod[]
		{			
			new LuaMethod("getInstance", getInstance),
			new LuaMethod("getVolume", getVolume),
			new LuaMethod("playSound", playSound),
			new LuaMethod("batchPlaySound", batchPlaySound),
			new LuaMethod("stopSound", stopSound),
			new LuaMethod("setGlobalVolume", setGlobalVolume),
			new LuaMethod("setSoundVolume", setSoundVolume),
			new LuaMethod("setMusicVolume", setMusicVolume),
			new LuaMethod("setAudioVolume", setAudioVolume),
			new LuaMethod("getSound", getSound),
			new LuaMethod("removeSound", removeSound),
			new LuaMethod("releaseNoUseSound", releaseNoUseSound),
			new LuaMethod("get_sound_lst_str", get_sound_lst_str),
			new LuaMethod("New", _CreateCSoundsManager),
			new LuaMethod("GetClassType", GetClassType),
			new LuaMethod("__eq", Lua_Eq),
		};

		// Instance fields look up the object in slot 1, while volume, music_volume and
		// sound_volume read and write static members of CSoundsManager directly.
		LuaField[] fields = new LuaField[]
		{
			new LuaField("tableAudio", get_tableAudio, set_tableAudio),
			new LuaField("tblStartVolume", get_tblStartVolume, set_tblStartVolume),
			new LuaField("recoverRate", get_recoverRate, set_recoverRate),
			new LuaField("volume", get_volume, set_volume),
			new LuaField("music_volume", get_music_volume, set_music_volume),
			new LuaField("sound_volume", get_sound_volume, set_sound_volume),
		};

		LuaScriptMgr.RegisterLib(L, "CSoundsManager", typeof(CSoundsManager), regs, fields, typeof(UnityEngine.MonoBehaviour));
	}

	/// <summary>
	/// Bound to "New" and always raises a Lua error, so scripts must get the manager through
	/// getInstance. The MonoPInvokeCallback attribute on every callback lets these static methods
	/// be passed to native Lua as function pointers under ahead-of-time compilation.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateCSoundsManager(IntPtr L)
	{
		LuaDLL.luaL_error(L, "CSoundsManager class does not have a constructor function");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	/// <summary>
	/// Getter: slot 1 holds the value being indexed. When it does not resolve to a CSoundsManager,
	/// the message depends on its Lua type: a table is reported as an unknown member name, and
	/// anything else as indexing a nil value.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_tableAudio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name tableAudio");
			else
				LuaDLL.luaL_error(L, "attempt to index tableAudio on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.tableAudio);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_tblStartVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name tblStartVolume");
			else
				LuaDLL.luaL_error(L, "attempt to index tblStartVolume on a nil value");
		}

		LuaScriptMgr.PushObject(L, obj.tblStartVolume);
		return 1;
	}

	/// <summary>
	/// Same lookup and error path as get_tableAudio, but the float goes through Push instead of
	/// PushObject.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_recoverRate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name recoverRate");
			else
				LuaDLL.luaL_error(L, "attempt to index recoverRate on a nil value");
		}

		LuaScriptMgr.Push(L, obj.recoverRate);
		return 1;
	}

	/// <summary>
	/// Static field, so the stack is not read and no instance check is made; music_volume and
	/// sound_volume below work the same way.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_volume(IntPtr L)
	{
		LuaScriptMgr.Push(L, CSoundsManager.volume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_music_volume(IntPtr L)
	{
		LuaScriptMgr.Push(L, CSoundsManager.music_volume);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sound_volume(IntPtr L)
	{
		LuaScriptMgr.Push(L, CSoundsManager.sound_volume);
		return 1;
	}

	/// <summary>
	/// Setter: slot 1 is the target object and slot 3 the assigned value, following Lua's (object,
	/// key, value) order for assignment. Slot 2, the field name, is not read, and the value is
	/// converted with GetNetObject as a Dictionary&lt;string, SoundPlayer&gt;.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_tableAudio(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name tableAudio");
			else
				LuaDLL.luaL_error(L, "attempt to index tableAudio on a nil value");
		}

		obj.tableAudio = (System.Collections.Generic.Dictionary<System.String,SoundPlayer>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.String,SoundPlayer>));
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_tblStartVolume(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name tblStartVolume");
			else
				LuaDLL.luaL_error(L, "attempt to index tblStartVolume on a nil value");
		}

		obj.tblStartVolume = (System.Collections.Generic.Dictionary<System.String,System.Single>)LuaScriptMgr.GetNetObject(L, 3, typeof(System.Collections.Generic.Dictionary<System.String,System.Single>));
		return 0;
	}

	/// <summary>
	/// The Lua number is read as a double and narrowed to float, so 0.1 is stored as about
	/// 0.100000001.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_recoverRate(IntPtr L)
	{
		object o = LuaScriptMgr.GetLuaObject(L, 1);
		CSoundsManager obj = (CSoundsManager)o;

		if (obj == null)
		{
			LuaTypes types = LuaDLL.lua_type(L, 1);

			if (types == LuaTypes.LUA_TTABLE)
			    LuaDLL.luaL_error(L, "unknown member name recoverRate");
			else
				LuaDLL.luaL_error(L, "attempt to index recoverRate on a nil value");
		}

		obj.recoverRate = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Writes a static, so the new value applies no matter which object the script assigned
	/// through; it is again read from slot 3.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_volume(IntPtr L)
	{
		CSoundsManager.volume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_music_volume(IntPtr L)
	{
		CSoundsManager.music_volume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int set_sound_volume(IntPtr L)
	{
		CSoundsManager.sound_volume = (float)LuaScriptMgr.GetNumber(L, 3);
		return 0;
	}

	/// <summary>
	/// Accepts exactly zero arguments, so call it as CSoundsManager.getInstance() with a dot. A
	/// colon call passes the class table as an extra argument and fails the count check.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInstance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 0);
		CSoundsManager o = CSoundsManager.getInstance();
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	/// <summary>
	/// Also static: slot 1 holds a SoundPlayer.SoundType value, not the manager.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		SoundPlayer.SoundType arg0 = (SoundPlayer.SoundType)LuaScriptMgr.GetNetObject(L, 1, typeof(SoundPlayer.SoundType));
		float o = CSoundsManager.getVolume(arg0);
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	/// <summary>
	/// Picks an overload by the total argument count including self: 2 calls playSound(name), and 3
	/// calls playSound(name, number). Any other count raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int playSound(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2)
		{
			CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.playSound(arg0);
			return 0;
		}
		else if (count == 3)
		{
			CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
			System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
			System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
			obj.playSound(arg0, arg1);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CSoundsManager.playSound");
		}

		return 0;
	}

	/// <summary>
	/// Both overloads take two arguments, so the type in slot 2 decides. The string-array form is
	/// tested first, then a single string. A count of two with any other type, or any other count,
	/// raises a Lua error.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int batchPlaySound(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(CSoundsManager), typeof(string[])))
		{
			CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
			string[] arg0 = LuaScriptMgr.GetArrayString(L, 2);
			obj.batchPlaySound(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(CSoundsManager), typeof(string)))
		{
			CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
			System.String arg0 = LuaScriptMgr.GetString(L, 2);
			obj.batchPlaySound(arg0);
			return 0;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: CSoundsManager.batchPlaySound");
		}

		return 0;
	}

	/// <summary>
	/// The remaining instance methods share this shape: CheckArgsCount counts self,
	/// GetUnityObjectSelf fetches the manager from slot 1 using the given type name, and real
	/// arguments start at slot 2.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int stopSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.stopSound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setGlobalVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setGlobalVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSoundVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setSoundVolume(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setMusicVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.Single arg0 = (float)LuaScriptMgr.GetNumber(L, 2);
		obj.setMusicVolume(arg0);
		return 0;
	}

	/// <summary>
	/// Three arguments: self, a sound name string and a float volume.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setAudioVolume(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		System.Single arg1 = (float)LuaScriptMgr.GetNumber(L, 3);
		obj.setAudioVolume(arg0,arg1);
		return 0;
	}

	/// <summary>
	/// Pushes the SoundPlayer returned for the name as the single result.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		SoundPlayer o = obj.getSound(arg0);
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int removeSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		System.String arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.removeSound(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int releaseNoUseSound(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		obj.releaseNoUseSound();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int get_sound_lst_str(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		CSoundsManager obj = (CSoundsManager)LuaScriptMgr.GetUnityObjectSelf(L, 1, "CSoundsManager");
		string o = obj.get_sound_lst_str();
		LuaScriptMgr.Push(L,o);
		return 1;
	}

	/// <summary>
	/// Bound to the __eq metamethod. Both operands are cast with as, so a value that is not a
	/// UnityEngine.Object becomes null before the comparison. Unity's overloaded == then applies,
	/// which treats a destroyed object as equal to null.
	/// </summary>
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int Lua_Eq(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Object obj1 = LuaScriptMgr.GetLuaObject(L, 1) as UnityEngine.Object;
		UnityEngine.Object obj2 = LuaScriptMgr.GetLuaObject(L, 2) as UnityEngine.Object;
		bool o = obj1 == obj2;
		LuaScriptMgr.Push(L, o);
		return 1;
	}
}
