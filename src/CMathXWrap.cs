/*
 * Exposes the static math helpers of CMathX to Lua scripts through LuaInterface. Register builds a
 * table that pairs Lua-visible names with callbacks and passes it to LuaScriptMgr.RegisterLib
 * under the library name "CMathX". Each callback reads its arguments from the Lua stack at L and
 * converts them to Unity or CLR values. It then calls the matching CMathX method, pushes the
 * result and returns how many values it pushed: one on success. Overloads are told apart by
 * argument count and, where counts collide, by LuaScriptMgr.CheckTypes on the stack slots.
 * Register must run on a Lua state before scripts there can call any of these functions.
 */
using System;
using LuaInterface;
using UnityEngine;

/// <summary>
/// Holds no instance state. Every callback is static because MonoPInvokeCallback methods are handed
/// to native Lua as plain function pointers.
/// </summary>
public class CMathXWrap
{
	public CMathXWrap()
	{
	}
	/// <summary>
	/// Set once when the class is first used; GetClassType pushes this same object to Lua.
	/// </summary>
	private static Type classType = typeof(CMathX);
	public static void Register(IntPtr L)
	{
		// Each string is the exact key a Lua script calls, and each delegate is the callback that
		// runs for it. "New" maps to _CreateCMathX rather than a CMathX method. A CMathX method
		// with no entry here cannot be reached from Lua.
		LuaMethod[] regs = new LuaMethod[]{new LuaMethod("FixIntVector", new LuaInterface.LuaCSFunction(FixIntVector)), new LuaMethod("FixFloatVector", new LuaInterface.LuaCSFunction(FixFloatVector)), new LuaMethod("VectorTranslator", new LuaInterface.LuaCSFunction(VectorTranslator)), new LuaMethod("NumberTranslator", new LuaInterface.LuaCSFunction(NumberTranslator)), new LuaMethod("GetVector", new LuaInterface.LuaCSFunction(GetVector)), new LuaMethod("GetUIPos", new LuaInterface.LuaCSFunction(GetUIPos)), new LuaMethod("getActionPosition", new LuaInterface.LuaCSFunction(getActionPosition)), new LuaMethod("SerializeVector", new LuaInterface.LuaCSFunction(SerializeVector)), new LuaMethod("UnSerializeVector", new LuaInterface.LuaCSFunction(UnSerializeVector)), new LuaMethod("RandomDirection", new LuaInterface.LuaCSFunction(RandomDirection)), new LuaMethod("RandomEularY", new LuaInterface.LuaCSFunction(RandomEularY)), new LuaMethod("Vector3Dot", new LuaInterface.LuaCSFunction(Vector3Dot)), new LuaMethod("VectorFormTo", new LuaInterface.LuaCSFunction(VectorFormTo)), new LuaMethod("DistanceOfHorizontal", new LuaInterface.LuaCSFunction(DistanceOfHorizontal)), new LuaMethod("DistanceOfVertical", new LuaInterface.LuaCSFunction(DistanceOfVertical)), new LuaMethod("GapValueBetweenEuler", new LuaInterface.LuaCSFunction(GapValueBetweenEuler)), new LuaMethod("DistanceSquare", new LuaInterface.LuaCSFunction(DistanceSquare)), new LuaMethod("DesirePoint", new LuaInterface.LuaCSFunction(DesirePoint)), new LuaMethod("Distance", new LuaInterface.LuaCSFunction(Distance)), new LuaMethod("GetEulerAngle", new LuaInterface.LuaCSFunction(GetEulerAngle)), new LuaMethod("EularOfHorizontal", new LuaInterface.LuaCSFunction(EularOfHorizontal)), new LuaMethod("EularAngle", new LuaInterface.LuaCSFunction(EularAngle)), new LuaMethod("Angle", new LuaInterface.LuaCSFunction(Angle)), new LuaMethod("Direction", new LuaInterface.LuaCSFunction(Direction)), new LuaMethod("GetEualrAngleFormDirection", new LuaInterface.LuaCSFunction(GetEualrAngleFormDirection)), new LuaMethod("GetScreemDistance", new LuaInterface.LuaCSFunction(GetScreemDistance)), new LuaMethod("GetCenter", new LuaInterface.LuaCSFunction(GetCenter)), new LuaMethod("GetIfInRectArea", new LuaInterface.LuaCSFunction(GetIfInRectArea)), new LuaMethod("New", new LuaInterface.LuaCSFunction(_CreateCMathX)), new LuaMethod("GetClassType", new LuaInterface.LuaCSFunction(GetClassType))};
		// The library exposes functions only, so the field list is empty.
		LuaField[] fields = new LuaField[0];
		LuaScriptMgr.RegisterLib(L, "CMathX", typeof(CMathX), regs, fields, typeof(object));
	}

	/// <summary>
	/// The attribute lets native Lua call this static method under ahead-of-time compilation; the
	/// int returned is the number of results left on the stack.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int _CreateCMathX(IntPtr L)
	{
		// lua_gettop gives the number of arguments the script passed, since the callback's stack
		// holds only those arguments.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		// New takes no arguments, so CMathX.New(1) skips this branch and reaches the error below.
		if (count == 0)
		{
			CMathX obj = new CMathX();
			LuaScriptMgr.PushObject(L, obj);
			return 1;
		}
		// Reports the bad call to the script as a Lua error naming the method.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CMathX.New");
		// Reached only if luaL_error returns, and reports no results.
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetClassType(IntPtr L)
	{
		LuaScriptMgr.Push(L, classType);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FixIntVector(IntPtr L)
	{
		// Both FixIntVector overloads take five arguments and differ only in slot 4, so the count
		// alone cannot choose between them. CheckTypes, starting at slot 1, compares each slot
		// with the listed types. FixIntVector(1, 2, 3, v, w), with v a vector table, matches here.
		// FixIntVector(1, 2, 3, 4, w) matches the next branch.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(float), typeof(float), typeof(LuaInterface.LuaTable), typeof(LuaInterface.LuaTable)))
		{
			// lua_tonumber is read directly because CheckTypes has already confirmed a number in
			// this slot; the double is narrowed to float.
			float first = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float third = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			// A Vector3 arrives from Lua as a table, which GetVector3 turns into the struct.
			UnityEngine.Vector3 fourth = LuaScriptMgr.GetVector3(L, 4);
			UnityEngine.Vector3 fifth = LuaScriptMgr.GetVector3(L, 5);
			UnityEngine.Vector3 result = CMathX.FixIntVector(first, second, third, fourth, fifth);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(float), typeof(float), typeof(float), typeof(LuaInterface.LuaTable)))
		{
			float first = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float third = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			float fourth = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
			UnityEngine.Vector3 fifth = LuaScriptMgr.GetVector3(L, 5);
			UnityEngine.Vector3 result = CMathX.FixIntVector(first, second, third, fourth, fifth);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CMathX.FixIntVector");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int FixFloatVector(IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		// Mirrors FixIntVector's dispatch: slot 4 as a vector table selects this branch, and slot
		// 4 as a number selects the next.
		if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(float), typeof(float), typeof(LuaInterface.LuaTable), typeof(LuaInterface.LuaTable)))
		{
			float first = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float third = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			UnityEngine.Vector3 fourth = LuaScriptMgr.GetVector3(L, 4);
			UnityEngine.Vector3 fifth = LuaScriptMgr.GetVector3(L, 5);
			UnityEngine.Vector3 result = CMathX.FixFloatVector(first, second, third, fourth, fifth);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (count == 5 && LuaScriptMgr.CheckTypes(L, 1, typeof(float), typeof(float), typeof(float), typeof(float), typeof(LuaInterface.LuaTable)))
		{
			float first = (float)LuaInterface.LuaDLL.lua_tonumber(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float third = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			float fourth = (float)LuaInterface.LuaDLL.lua_tonumber(L, 4);
			UnityEngine.Vector3 fifth = LuaScriptMgr.GetVector3(L, 5);
			UnityEngine.Vector3 result = CMathX.FixFloatVector(first, second, third, fourth, fifth);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CMathX.FixFloatVector");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int VectorTranslator(IntPtr L)
	{
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		// Three overloads share this name. Two take three arguments and differ in slot 3, so
		// CheckTypes separates them. VectorTranslator(v, 2, w) with w a vector table matches here.
		if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(LuaInterface.LuaTable), typeof(float), typeof(LuaInterface.LuaTable)))
		{
			UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			UnityEngine.Vector3 third = LuaScriptMgr.GetVector3(L, 3);
			UnityEngine.Vector3 result = CMathX.VectorTranslator(first, second, third);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (count == 3 && LuaScriptMgr.CheckTypes(L, 1, typeof(LuaInterface.LuaTable), typeof(float), typeof(float)))
		{
			UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
			float second = (float)LuaInterface.LuaDLL.lua_tonumber(L, 2);
			float third = (float)LuaInterface.LuaDLL.lua_tonumber(L, 3);
			UnityEngine.Vector3 result = CMathX.VectorTranslator(first, second, third);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (count == 5)
		{
			float first = (float)LuaScriptMgr.GetNumber(L, 1);
			float second = (float)LuaScriptMgr.GetNumber(L, 2);
			float third = (float)LuaScriptMgr.GetNumber(L, 3);
			float fourth = (float)LuaScriptMgr.GetNumber(L, 4);
			float fifth = (float)LuaScriptMgr.GetNumber(L, 5);
			UnityEngine.Vector3 result = CMathX.VectorTranslator(first, second, third, fourth, fifth);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		// Also reached by a three-argument call whose types match neither three-argument branch.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CMathX.VectorTranslator");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int NumberTranslator(IntPtr L)
	{
		// CheckArgsCount checks that exactly three arguments were passed before any slot is read,
		// since this name has a single overload.
		LuaScriptMgr.CheckArgsCount(L, 3);
		float first = (float)LuaScriptMgr.GetNumber(L, 1);
		float second = (float)LuaScriptMgr.GetNumber(L, 2);
		float third = (float)LuaScriptMgr.GetNumber(L, 3);
		float result = CMathX.NumberTranslator(first, second, third);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetVector(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Both arguments are read as Lua strings and passed to CMathX.GetVector unchanged.
		string first = LuaScriptMgr.GetLuaString(L, 1);
		string second = LuaScriptMgr.GetLuaString(L, 2);
		UnityEngine.Vector3 result = CMathX.GetVector(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetUIPos(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// GetUnityObject fetches the userdata at slot 1 as a Camera, and the cast gives it the
		// type CMathX.GetUIPos expects.
		UnityEngine.Camera camera = (UnityEngine.Camera)LuaScriptMgr.GetUnityObject(L, 1, typeof(UnityEngine.Camera));
		UnityEngine.Vector3 position = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.GetUIPos(camera, position);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int getActionPosition(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 3);
		// Slots 1 and 2 are fetched as CAvatar objects and slot 3 as a number, in the parameter
		// order of CMathX.getActionPosition.
		CAvatar first = (CAvatar)LuaScriptMgr.GetUnityObject(L, 1, typeof(CAvatar));
		CAvatar second = (CAvatar)LuaScriptMgr.GetUnityObject(L, 2, typeof(CAvatar));
		float third = (float)LuaScriptMgr.GetNumber(L, 3);
		UnityEngine.Vector3 result = CMathX.getActionPosition(first, second, third);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int SerializeVector(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.Vector3 vector = LuaScriptMgr.GetVector3(L, 1);
		// The string returned by CMathX goes back to Lua as a Lua string; its format is set by
		// CMathX.SerializeVector.
		string result = CMathX.SerializeVector(vector);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int UnSerializeVector(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 1);
		// Takes the text form handled by CMathX.UnSerializeVector and returns the Vector3 it
		// yields.
		string text = LuaScriptMgr.GetLuaString(L, 1);
		UnityEngine.Vector3 result = CMathX.UnSerializeVector(text);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RandomDirection(IntPtr L)
	{
		// Takes no arguments, so a call such as RandomDirection(1) is rejected by CheckArgsCount.
		LuaScriptMgr.CheckArgsCount(L, 0);
		UnityEngine.Vector3 result = CMathX.RandomDirection();
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int RandomEularY(IntPtr L)
	{
		// Same shape as RandomDirection: no arguments, and one Vector3 pushed back.
		LuaScriptMgr.CheckArgsCount(L, 0);
		UnityEngine.Vector3 result = CMathX.RandomEularY();
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Vector3Dot(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The two vector tables are converted before the call, and the float result is pushed as a
		// Lua number.
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.Vector3Dot(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int VectorFormTo(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Slot 1 must hold a rotation, read with GetQuaternion, and slot 2 a vector.
		UnityEngine.Quaternion rotation = LuaScriptMgr.GetQuaternion(L, 1);
		UnityEngine.Vector3 vector = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.VectorFormTo(rotation, vector);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DistanceOfHorizontal(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// Distance-style wrappers from here to GetCenter share one shape: two vector tables in and
		// one value out. They differ only in the CMathX method called.
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.DistanceOfHorizontal(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DistanceOfVertical(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.DistanceOfVertical(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GapValueBetweenEuler(IntPtr L)
	{
		// Takes two Vector3 values, the same argument kinds as the distance wrappers, and pushes
		// back one float.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.GapValueBetweenEuler(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DistanceSquare(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.DistanceSquare(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int DesirePoint(IntPtr L)
	{
		// The third argument is a plain number read after the two vectors.
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float third = (float)LuaScriptMgr.GetNumber(L, 3);
		UnityEngine.Vector3 result = CMathX.DesirePoint(first, second, third);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Distance(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		float result = CMathX.Distance(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetEulerAngle(IntPtr L)
	{
		// Unlike the distance wrappers, this one pushes a Vector3 rather than a float.
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.GetEulerAngle(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EularOfHorizontal(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.EularOfHorizontal(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EularAngle(IntPtr L)
	{
		// The two EularAngle overloads differ in argument count, so the count alone chooses
		// between them and no type check is made. EularAngle(a) calls the one-vector form, and
		// EularAngle(a, b) calls the two-vector form.
		int count = LuaInterface.LuaDLL.lua_gettop(L);
		if (count == 1)
		{
			UnityEngine.Vector3 vector = LuaScriptMgr.GetVector3(L, 1);
			UnityEngine.Vector3 result = CMathX.EularAngle(vector);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		else if (count == 2)
		{
			UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
			UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
			UnityEngine.Vector3 result = CMathX.EularAngle(first, second);
			LuaScriptMgr.Push(L, result);
			return 1;
		}
		// Zero arguments, or three or more, end here.
		LuaInterface.LuaDLL.luaL_error(L, "invalid arguments to method: CMathX.EularAngle");
		return 0;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Angle(IntPtr L)
	{
		// Takes three vectors, all read with GetVector3 in slot order, and pushes a float.
		LuaScriptMgr.CheckArgsCount(L, 3);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 third = LuaScriptMgr.GetVector3(L, 3);
		float result = CMathX.Angle(first, second, third);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Direction(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.Direction(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetEualrAngleFormDirection(IntPtr L)
	{
		// One vector in and one Vector3 out; the Lua name keeps the spelling CMathX uses.
		LuaScriptMgr.CheckArgsCount(L, 1);
		UnityEngine.Vector3 direction = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 result = CMathX.GetEualrAngleFormDirection(direction);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetScreemDistance(IntPtr L)
	{
		// All four arguments are plain numbers, narrowed from double to float before the call.
		LuaScriptMgr.CheckArgsCount(L, 4);
		float first = (float)LuaScriptMgr.GetNumber(L, 1);
		float second = (float)LuaScriptMgr.GetNumber(L, 2);
		float third = (float)LuaScriptMgr.GetNumber(L, 3);
		float fourth = (float)LuaScriptMgr.GetNumber(L, 4);
		float result = CMathX.GetScreemDistance(first, second, third, fourth);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetCenter(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		UnityEngine.Vector3 first = LuaScriptMgr.GetVector3(L, 1);
		UnityEngine.Vector3 second = LuaScriptMgr.GetVector3(L, 2);
		UnityEngine.Vector3 result = CMathX.GetCenter(first, second);
		LuaScriptMgr.Push(L, result);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetIfInRectArea(IntPtr L)
	{
		LuaScriptMgr.CheckArgsCount(L, 2);
		// The point is read as a Vector2, not a Vector3 like the other wrappers use.
		UnityEngine.Vector2 point = LuaScriptMgr.GetVector2(L, 1);
		// Rect has no dedicated getter here, so it is fetched as a .NET object and unboxed by the
		// cast.
		UnityEngine.Rect rect = (UnityEngine.Rect)LuaScriptMgr.GetNetObject(L, 2, typeof(UnityEngine.Rect));
		bool result = CMathX.GetIfInRectArea(point, rect);
		// The bool result becomes a Lua boolean, so scripts can test it directly.
		LuaScriptMgr.Push(L, result);
		return 1;
	}
}
