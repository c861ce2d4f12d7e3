/*
 * Lets Lua scripts read and write Unity Transform data through functions registered as
 * "CTransform". Each call that takes an object resolves stack slot 1 with getTransform, which
 * accepts a GameObject, a Transform or a MonoBehaviour userdata and otherwise yields null. When
 * that resolution fails, the callback returns no results. Vectors come in through popVector3,
 * either as three numbers or as a table with x, y and z fields, and go out through
 * CLuaCLRCommon.push_vector3. getWorldToUIPos maps a world point into the UI camera's world space
 * by way of screen coordinates.
 */
using System;
using LuaInterface;
using UnityEngine;
/*
* lua API !
 
local parent = CTransform:getParent(trans)
local trans = CTransform:getChild(ref,strChildName)
local go = CTransform:getGameObject(ref)
local v3 = CTransform:getPos(ref)
local v3 = CTransform:getlPos(ref)
local v3 = CTransform:getEul(ref)
local v3 = CTransform:getlEul(ref)
local v3 = CTransform:getScale(ref)
local v3 = CTransform:getWorldToUIPos(v3)
CTransform:setParent(trans,trans)
CTransform:setScale(ref,v3)
CTransform:setPos(ref,v3)
CTransform:setlPos(ref,v3)
CTransform:setEul(ref,v3)
CTransform:setlEul(ref,v3)
CTransform:setActive(ref,bool)

*/
public class CLuaTransform
{

	//************************** static block ************************
	static object[,] register_sub = new object[,]
	{
	
		{ new LuaCSFunction(getPosition), "getPos" },
		{ new LuaCSFunction(setPosition), "setPos" },
		{ new LuaCSFunction(getLocalPositon), "getlPos" },
		{ new LuaCSFunction(setLocalPositon), "setlPos" },
		{ new LuaCSFunction(getEuler), "getEul" },
		{ new LuaCSFunction(setEuler), "setEul" },
		{ new LuaCSFunction(getLocalEuler), "getlEul" },
		{ new LuaCSFunction(setLocalEuler), "setlEul" },
		{ new LuaCSFunction(getScale), "getScale" },
		{ new LuaCSFunction(setScale), "setScale" },
		{ new LuaCSFunction(getWorldToUIPos), "getWorldToUIPos" },
		{ new LuaCSFunction(getParent), "getParent" },
		{ new LuaCSFunction(setParent), "setParent" },
		{ new LuaCSFunction(getGameObject), "getGameObject" },
		{ new LuaCSFunction(getChild), "getChild" },
		{ new LuaCSFunction(setActive), "setActive" },
		{ new LuaCSFunction(setLayer), "setLayer" },
	};

	/// <summary>
	/// Hands every delegate and name pair in register_sub to CLuaCLRCommon.Register under
	/// "CTransform". The Lua-side names are the short forms such as "getlPos", not the C# method
	/// names.
	/// </summary>
	public static void Register(IntPtr L)
	{
		CLuaCLRCommon.Register(L, register_sub, "CTransform");



	}

	//***************************************************************
	//* 根据lua的栈获取经过userdata封装的component和gameobject
	public static Transform getTransform(IntPtr L, int index)
	{
		try
		{
			// Returns -1 when the slot does not hold a wrapped .NET object, in which case null
			// comes back without any log.
			int udata = LuaDLL.luanet_rawnetobj(L, index);

			if (udata != -1)
			{
				ObjectTranslator objtranslator = ObjectTranslator.FromState(L);
				// The reference indexes the translator's object table. "as" yields null for
				// anything that is not a UnityEngine.Object.
				UnityEngine.Object uObject = objtranslator.objects[udata] as UnityEngine.Object;
				
				// UnityEngine.Object overloads ==, so a destroyed object also counts as null here
				// and is logged with a Lua traceback.
				if (uObject == null)
				{
					string strTraceBack = LuaStatic.getTraceback(L);
					DebugConsole.LogError("Transform Object is null : ref -> " + udata, 2, "kfc", "kfc");
					DebugConsole.LogError(strTraceBack);
					return null;
				}
					

				if (uObject.GetType() == typeof(GameObject))
					return ((GameObject)uObject).transform;

				if (uObject is Transform)
					return (Transform)uObject;

				// Any class deriving from MonoBehaviour, directly or indirectly, is accepted.
				if (uObject is MonoBehaviour)
					return ((MonoBehaviour)uObject).transform;

				// Other Component types, such as a Collider or Renderer, reach this point and
				// produce null.
				DebugConsole.LogError("CLuaTransform.getTransform():   invalid userdata type !! ");
			}
			return null;
		}
		catch (Exception ex)
		{
			DebugConsole.LogError("Exception getTransform : " + ex.Message);
			DebugConsole.LogError(ex.StackTrace);
			return null;
		}
	}


	static Vector3 popVector3(IntPtr L, int startIndex)
	{
		Vector3 pos = Vector3.zero;


		// Any type other than number or table, for example nil, leaves the result at Vector3.zero.
		LuaTypes luatype = LuaDLL.lua_type(L, startIndex);
		if (luatype == LuaTypes.LUA_TNUMBER)
		{

			// Three consecutive numbers are read, and a missing one reads as 0. Passing (1, 2)
			// gives (1, 2, 0).
			pos.x = (float)LuaDLL.lua_tonumber(L, startIndex);
			pos.y = (float)LuaDLL.lua_tonumber(L, startIndex + 1);
			pos.z = (float)LuaDLL.lua_tonumber(L, startIndex + 2);
		}
		else if (luatype == LuaTypes.LUA_TTABLE)
		{
			int top = LuaDLL.lua_gettop(L);
			// Copying the table to top + 1 gives it a known absolute index while each lua_getfield
			// pushes a field that is then read at -1.
			LuaDLL.lua_pushvalue(L, startIndex);
			int table = top + 1;


			LuaDLL.lua_getfield(L, table, "x");
			pos.x = (float)LuaDLL.lua_tonumber(L, -1);

			LuaDLL.lua_getfield(L, table, "y");
			pos.y = (float)LuaDLL.lua_tonumber(L, -1);

			LuaDLL.lua_getfield(L, table, "z");
			pos.z = (float)LuaDLL.lua_tonumber(L, -1);



			// Restores the stack height from before the call, removing the table copy and the
			// three fields. A missing field, as in {x = 1, y = 2}, reads as 0.
			LuaDLL.lua_settop(L, top);

		}

		return pos;
	}

	//*****************************************************************************
	//* 压入Vector3
	public static int pushVector3(IntPtr L, Vector3 vec)
	{
		return CLuaCLRCommon.push_vector3(L, vec);
	}

	//**********************************************************************************
	//* get position !

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getPosition(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		// Unity's bool conversion is false for null and for destroyed objects. Returning 0 gives
		// Lua no value.
		if (!t)
		{
			return 0;
		}

		CLuaTransform.pushVector3(L, t.position);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setPosition(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}

		// Sets the world-space position; setlPos sets the position relative to the parent.
		Vector3 pos = popVector3(L, 2);
		t.position = pos;
		return 0;
	}

	//* get local position !
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getLocalPositon(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		CLuaTransform.pushVector3(L, t.localPosition);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setLocalPositon(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		t.localPosition = CLuaTransform.popVector3(L, 2);
		return 0;

	}


	//* get local scale !
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getScale(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		// Reads and writes act on localScale, not the world-space lossy scale.
		CLuaTransform.pushVector3(L, t.localScale);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setScale(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		t.localScale = CLuaTransform.popVector3(L, 2);
		return 0;

	}

	//* get euler angles.
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getEuler(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		// Angles are in degrees in world space; getlEul and setlEul use the rotation relative to
		// the parent.
		CLuaTransform.pushVector3(L, t.eulerAngles);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setEuler(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		t.eulerAngles = CLuaTransform.popVector3(L, 2);
		return 0;
	}

	//* get local euler angles.
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getLocalEuler(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		CLuaTransform.pushVector3(L, t.localEulerAngles);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setLocalEuler(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		t.localEulerAngles = CLuaTransform.popVector3(L, 2);
		return 0;
	}


	//* world to ui position
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getWorldToUIPos(IntPtr L)
	{
		Vector3 worldPos = popVector3(L, 1);
		// Camera.main is null when no enabled camera is tagged MainCamera. The point becomes pixel
		// coordinates plus a depth.
		Vector3 screenPos = Camera.main.WorldToScreenPoint(worldPos);

		// The same screen x, y and depth are projected back through the UI camera, so the result
		// lives in that camera's world space.
		Vector3 uiPos = UICamera.currentCamera.ScreenToWorldPoint(screenPos);


		// Clearing the stack first leaves the pushed vector as the only value on the stack.
		LuaDLL.lua_settop(L, 0); // clear lua stack

		CLuaTransform.pushVector3(L, uiPos);
		return 1;
	}


	//* get the gameobject.
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getGameObject(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		CLuaCLRCommon.push_clr_object(L, t.gameObject);
		return 1;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setParent(IntPtr L)
	{
		// Slot 1 is the Transform being moved, and slot 2 becomes its new parent. If slot 2 does
		// not resolve, the parent becomes null and the object moves to the scene root. Assigning
		// Transform.parent keeps the world position.
		Transform parent = CLuaTransform.getTransform(L, 1);
		if (parent != null)
		{
			Transform parentParent = CLuaTransform.getTransform(L, 2);
			parent.parent = parentParent;
		}
		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getParent(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}

		CLuaCLRCommon.push_clr_object(L, t.parent);
		return 1;
	}

	//* get child with name
	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int getChild(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}

		// A missing or empty name returns no results.
		string name = CLuaCLRCommon.get_lua_string(L, 2, string.Empty);

		if (name == string.Empty)
		{
			return 0;
		}

		// Transform.Find searches only direct children unless the name is a path such as "a/b".
		Transform child = t.Find(name);
		if (!child)
		{
			return 0;
		}

		CLuaCLRCommon.push_clr_object(L, child);
		return 1;

	}




	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setActive(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}

		// The current activeSelf is passed as the fallback for the boolean argument.
		bool active = CLuaCLRCommon.get_lua_boolean(L, 2, t.gameObject.activeSelf);
		t.gameObject.SetActive(active);

		return 0;
	}

	[MonoPInvokeCallback(typeof(LuaCSFunction))]
	public static int setLayer(IntPtr L)
	{
		Transform t = CLuaTransform.getTransform(L, 1);
		if (!t)
		{
			return 0;
		}
		// -1 is the fallback and means leave the layer alone. Any other negative value is made
		// positive, so -5 sets layer 5. Unity only accepts layers 0 to 31.
		int layer = (int)CLuaCLRCommon.get_lua_number(L, 2, -1);

		if (layer != -1)
			t.gameObject.layer = Math.Abs(layer);


		return 0;
	}


}
