/*
 * Exposes .NET collections held as Lua userdata to Lua scripts under the name "TableData". Each
 * callback fetches the collection from stack slot 1 through CLuaCLRCommon.get_net_object and casts
 * it to ICollection, IList or IDictionary. It then reads one element, changes the collection in
 * place, or copies the whole collection into a new Lua table that carries a "Count" field.
 * Exceptions, including failed casts, are caught and logged through DebugConsole, and lookups then
 * push nil. Register must run on a Lua state before scripts there can call any of these functions.
 */
using System;
using LuaInterface;
using System.Collections;

public class CLuaTableData
{
	public CLuaTableData()
	{

	}

	//************************** static block ************************
	static Object[,] register_sub = new Object[,]
	{
		{ new LuaCSFunction(GetDictionaryTable), "GetDictionaryTable" },
		{ new LuaCSFunction(GetListTable), "GetListTable" },
		{ new LuaCSFunction(GetCount), "GetCount" },
		{ new LuaCSFunction(GetListValue), "GetListValue" },
		{ new LuaCSFunction(GetKeyValue), "GetKeyValue" },
		{ new LuaCSFunction(AddKeyValue), "AddKeyValue" },
		{ new LuaCSFunction(AddListValue), "AddListValue" },
		{ new LuaCSFunction(RemoveListValue), "RemoveListValue" },
		{ new LuaCSFunction(RemoveKeyValue), "RemoveKeyValue" },
		{ new LuaCSFunction(ClearList), "ClearList" },
		{ new LuaCSFunction(ClearDict), "ClearDict" }
	};

	/// <summary>
	/// Hands every delegate and name pair in register_sub to CLuaCLRCommon.Register under the name
	/// "TableData".
	/// </summary>
	public static void Register(IntPtr L)
	{
		CLuaCLRCommon.Register(L, register_sub, "TableData");
	}

	//***************************************************************

	static int push_empty_table(IntPtr L)
	{
		// Pushes a new table with Count preset to 0, so a null collection still gives Lua a table
		// with Count 0. It returns the table's absolute stack index, which stays valid for
		// lua_settable and lua_setfield after more values are pushed above it.
		LuaDLL.lua_newtable(L);
		int top = LuaDLL.lua_gettop(L);
		LuaDLL.lua_pushnumber(L, 0);
		LuaDLL.lua_setfield(L, top, "Count");
		return top;
	}


	public static void get_dictionary_table(IntPtr L, IDictionary dict)
	{
		int top = LuaDLL.lua_gettop(L);

		LuaDLL.lua_newtable(L);

		int ret = LuaDLL.lua_gettop(L);
	}


	//* local count = TableData.GetCount(table)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetCount(IntPtr L)
	{
		// The count is built by enumerating the collection, one increment per element. If
		// enumeration throws partway, the count reached so far is what gets pushed.
		int iCount = 0;
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			ICollection dict = (ICollection)CLuaCLRCommon.get_net_object(L, 1);

			foreach (object item in dict)
			{

				iCount = iCount + 1;
			}
			
		}
		catch (Exception ex)
		{
			DebugConsole.LogError("GetCount Exciption: " + ex.Message);
		}

		LuaDLL.lua_pushnumber(L, iCount);

		return 1;
	}

	
	//* local value = TableData.GetListValue(ref table,1)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetListValue(IntPtr L)
	{

		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			// The index is zero-based and truncated from the Lua number. For a list [a, b, c], pos
			// 1 returns b. A negative or too-large pos never matches, so the loop ends and nil is
			// pushed.
			int pos = (int)LuaDLL.lua_tonumber(L, 2);
			IList dict = (IList)CLuaCLRCommon.get_net_object(L, 1);
			

			int i = 0;
			foreach (object item in dict)
			{
				if (i == pos)
				{
					objtranslator.push(L, item);

					return 1;
				}

				i++;
			}

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("GetListValue Exciption: " + ex.Message);
		}

		LuaDLL.lua_pushnil(L);

		return 1;
	}


	//* local value = TableData.GetKeyValue(ref table,key)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetKeyValue(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			  
			object key = objtranslator.getObject(L, 2);
			IDictionary dict = (IDictionary)CLuaCLRCommon.get_net_object(L, 1);
			

			// Matching is a linear scan using the stored key's Equals, not the dictionary indexer.
			// The first equal key wins, and no match pushes nil.
			foreach (DictionaryEntry item in dict)
			{
				if (item.Key.Equals(key))
				{
					objtranslator.push(L, item.Value);

					return 1;
				}
			}

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("GetKeyValue Exciption: " + ex.Message);
		}

		LuaDLL.lua_pushnil(L);

		return 1;
	}

	//* TableData.AddKeyValue(ref table,key,value)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddKeyValue(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			object key = objtranslator.getObject(L, 2);
			object value = objtranslator.getObject(L, 3);
			IDictionary dict = (IDictionary)CLuaCLRCommon.get_net_object(L, 1);

			

			// The Contains check turns this into an insert-or-overwrite, so an existing key gets
			// the new value instead of Add throwing on a duplicate.
			if (dict.Contains(key))
				dict[key] = value;
			else
				dict.Add(key, value);

			

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("AddKeyValue Exciption: " + ex.Message);
		}

	   
		return 0;
	}


	//* function TableData.AddListValue(ref table,value)=> 
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int AddListValue(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			object value = objtranslator.getObject(L, 2);
			IList dict = (IList)CLuaCLRCommon.get_net_object(L, 1);

			

			// Appends at the end of the list. A list that rejects Add throws, and the exception is
			// only logged.
			dict.Add(value);

			

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("AddListValue Exciption: " + ex.Message);
		}


		return 0;
	}


	//* TableData.RemoveKeyValue(ref table,key)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveKeyValue(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			object key = objtranslator.getObject(L, 2);
			

			IDictionary dict = (IDictionary)CLuaCLRCommon.get_net_object(L, 1);

			// A missing key is a no-op.
			if (dict.Contains(key))
				dict.Remove(key);

			

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("RemoveKeyValue Exciption: " + ex.Message);
		}

	   
		return 0;
	}

	//* TableData.RemoveListValue(ref table,int16)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int RemoveListValue(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			// The position is zero-based and truncated. An index outside the list makes RemoveAt
			// throw, which is logged, and the list is left unchanged.
			int value = (int)LuaDLL.lua_tonumber(L, 2);

			

			IList dict = (IList)CLuaCLRCommon.get_net_object(L, 1);

			dict.RemoveAt(value);

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("RemoveListValue Exciption: " + ex.Message);
		}

		
		return 0;
	}

	//* TableData.ClearList(ref table)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearList(IntPtr L)
	{

		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);

			IList dict = (IList)CLuaCLRCommon.get_net_object(L, 1);


			dict.Clear();

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("ClearList Exciption: " + ex.Message);
		}


		return 0;

	}


	//* TableData.ClearDict(ref table)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int ClearDict(IntPtr L)
	{
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			
			IDictionary dict = (IDictionary)CLuaCLRCommon.get_net_object(L, 1);


			dict.Clear();

		}
		catch (Exception ex)
		{
			DebugConsole.LogError("ClearDict Exciption: " + ex.Message);
		}


		return 0;

	}





	//* local t = TableData.GetDictionaryTable(table)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetDictionaryTable(IntPtr L)
	{
		// The result table is pushed before anything can fail, so the caller always receives a
		// table.
		int top = push_empty_table(L);

		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			IDictionary dict = (IDictionary)CLuaCLRCommon.get_net_object(L, 1);
			if(dict != null)
			{

				int count = 0;
				foreach (DictionaryEntry item in dict)
				{
					// Key then value are pushed, and lua_settable pops both to store t[key] =
					// value at the fixed index top.
					objtranslator.push(L,item.Key);
					objtranslator.push(L,item.Value);
					LuaDLL.lua_settable(L, top);

					count++;
				}

				// Overwrites the placeholder 0 with the number of entries copied.
				LuaDLL.lua_pushnumber(L, count);
				LuaDLL.lua_setfield(L, top, "Count");
			}

			

			// Drops anything above the result table, so the table is the topmost value that the
			// single returned result refers to.
			LuaDLL.lua_settop(L, top);


		}
		catch(Exception ex)
		{
			DebugConsole.LogError("GetDictionaryTable Exciption: " + ex.Message);
		}

		return 1;
	}

	//* local t = TableData.GetListTable(table)
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int GetListTable(IntPtr L)
	{
		int top = push_empty_table(L);
		try
		{
			ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
			IList list = (IList)CLuaCLRCommon.get_net_object(L, 1);
			if(list != null)
			{
				int count = 0;
				foreach (object item in list)
				{

					objtranslator.push(L, item);

					// Elements go to integer keys starting at 0, so [a, b] becomes t[0] = a, t[1]
					// = b and Count = 2. Lua code should loop from 0 to Count - 1 and read Count
					// rather than relying on #, which ignores index 0.
					LuaDLL.lua_rawseti(L, top, count);

					count++;
				}
				
				LuaDLL.lua_pushnumber(L, count);
				LuaDLL.lua_setfield(L, top, "Count");
			}

			LuaDLL.lua_settop(L, top);

			return 1;
		}
		catch (Exception ex)
		{
			DebugConsole.LogError("GetListTable Exciption: " + ex.Message);
		}
		return 1;
	}


}
