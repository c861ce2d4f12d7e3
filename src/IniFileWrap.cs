/*
 * Exposes the IniFile class to Lua scripts as a library named IniFile, with no fields and object
 * as its base type. New builds an empty IniFile from zero arguments. Every other callback expects
 * that instance in stack slot 1, fetched with GetNetObjectSelf, followed by its arguments in
 * order. Most wrappers fix the argument count exactly; open and save instead branch on the count
 * and argument types to pick among IniFile overloads. Values returned by the instance are pushed
 * back, and each callback returns the number of values pushed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using MonoPInvokeCallbackAttribute = LuaInterface.MonoPInvokeCallbackAttribute;

public class IniFileWrap
{
	public IniFileWrap() { }

	private static Type classType = typeof(IniFile);

	/// <summary>
	/// The method names registered here are the names scripts call. The instance methods all read
	/// the object from slot 1, so scripts call them with a colon.
	/// </summary>
	public static void Register(IntPtr L)
	{
		LuaMethod[] methods = new LuaMethod[]
		{
			new LuaMethod("setString", setString),
			new LuaMethod("getString", getString),
			new LuaMethod("setInt", setInt),
			new LuaMethod("getInt", getInt),
			new LuaMethod("open_string", open_string),
			new LuaMethod("open", open),
			new LuaMethod("checkSection", checkSection),
			new LuaMethod("getSection", getSection),
			new LuaMethod("setSection", setSection),
			new LuaMethod("serialize", serialize),
			new LuaMethod("clean", clean),
			new LuaMethod("save", save),
			new LuaMethod("New", _CreateIniFile),
			new LuaMethod("GetClassType", GetClassType),
		};

		LuaField[] fields = new LuaField[]
		{
		};

		LuaScriptMgr.RegisterLib(L, "IniFile", typeof(IniFile), methods, fields, typeof(object));
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int _CreateIniFile(IntPtr L)
	{
		// lua_gettop gives the number of arguments on the stack; New accepts only zero, so
		// IniFile.New(x) raises an error.
		int count = LuaDLL.lua_gettop(L);

		if (count == 0)
		{
			IniFile obj = new IniFile();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		else
		{
			LuaDLL.luaL_error(L, "invalid arguments to method: IniFile.New");
		}

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setString(IntPtr L)
	{
		// The count of 4 includes the instance in slot 1, so three strings follow in slots 2 to 4
		// and are passed in that order.
		LuaScriptMgr.CheckArgsCount(L, 4);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		obj.setString(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getString(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		string arg2 = LuaScriptMgr.GetLuaString(L, 4);
		string o = obj.getString(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// The Lua number is cast to int, dropping any fraction toward zero, so 3.7 becomes 3 and
		// -3.7 becomes -3.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		obj.setInt(arg0, arg1, arg2);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getInt(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 4);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		string arg1 = LuaScriptMgr.GetLuaString(L, 3);
		// Slot 4 is converted the same way as in setInt before being passed to getInt.
		int arg2 = (int)LuaScriptMgr.GetNumber(L, 4);
		int o = obj.getInt(arg0, arg1, arg2);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int open_string(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		obj.open_string(arg0);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int open(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// Overloads are tried in the order StreamReader, FileStream, then string, and the first
		// match wins. CheckTypes starts at slot 1, so it checks the instance and the argument
		// together.
		if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(IniFile), typeof(StreamReader)))
		{
			IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
			StreamReader arg0 = (StreamReader)LuaScriptMgr.GetLuaObject(L, 2);
			obj.open(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(IniFile), typeof(FileStream)))
		{
			IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
			FileStream arg0 = (FileStream)LuaScriptMgr.GetLuaObject(L, 2);
			obj.open(arg0);
			return 0;
		}
		else if (count == 2 && LuaScriptMgr.CheckTypes(L, 1, typeof(IniFile), typeof(string)))
		{
			IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
			string arg0 = LuaScriptMgr.GetString(L, 2);
			obj.open(arg0);
			return 0;
		}

		// Reached when no branch matched, for example with a wrong argument count.
		LuaDLL.luaL_error(L, "invalid arguments to method: IniFile.open");
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int checkSection(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		bool o = obj.checkSection(arg0);
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int getSection(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		Dictionary<string, string> o = obj.getSection(arg0);
		// The dictionary is pushed with PushObject, the same call New uses for the IniFile
		// instance, rather than with Push.
		LuaScriptMgr.PushObject(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int setSection(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string arg0 = LuaScriptMgr.GetLuaString(L, 2);
		// Slot 3 is fetched as a Dictionary<string, string>, such as the object getSection pushes,
		// so a script can read a section, change it and write it back.
		Dictionary<string, string> arg1 = (Dictionary<string, string>)LuaScriptMgr.GetNetObject(L, 3, typeof(Dictionary<string, string>));
		obj.setSection(arg0, arg1);
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int serialize(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		string o = obj.serialize();
		LuaScriptMgr.Push(L, o);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int clean(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
		obj.clean();
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	static int save(IntPtr L)
	{
		int count = LuaDLL.lua_gettop(L);

		// One argument means only the instance, which calls the parameterless save. Two arguments
		// add a string for the overload that takes one. Any other count raises an error.
		if (count == 1)
		{
			IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
			obj.save();
			return 0;
		}
		else if (count == 2)
		{
			IniFile obj = (IniFile)LuaScriptMgr.GetNetObjectSelf(L, 1, "IniFile");
			string arg0 = LuaScriptMgr.GetLuaString(L, 2);
			obj.save(arg0);
			return 0;
		}

		LuaDLL.luaL_error(L, "invalid arguments to method: IniFile.save");
		return 0;
	}
}
