/*
 * Converts loosely typed values, usually text from data files, into the Type a caller asks for.
 * getOneValue picks a converter by the target type. Enums are parsed by name or number, ignoring
 * case. Numbers and bools go through Convert-based helpers that turn null into 0 or false and wrap
 * any conversion error in a new Exception. Vector2/3/4, Quaternion and Color are read from
 * comma-separated text. Type names it does not handle give null, and a null type returns the input
 * unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
class CDataRead
{
	private static Dictionary<string,int> s_dicKeyIndex;
	
	
	public static object getOneValue(Type type, object objValue)
	{
		if(type==null)
			return objValue;
		object oValue = null;
		
		// Enum targets are detected by their base type and parsed ignoring case, so "red", "RED"
		// and "1" can all match a member Red = 1.
		if(type.BaseType == typeof(Enum))
			return castEnum(objValue,type);
		
		// Matching uses Type.Name, which for built-in types is the CLR name, for example "Int32"
		// for int.
		switch(type.Name)
		{
		case "byte":
		case "Byte":
			// castByte returns an int, but Convert.ToByte has already limited it to 0..255; text
			// such as "300" throws OverflowException, which is wrapped.
			oValue = (byte)CDataRead.castByte(objValue);
			break;
		case "bool":
		case "Boolean":
			oValue = castBool(objValue);
			break;
		case "int":
		case "Int32":
			oValue = castInt32(objValue);
			break;
		case "float":
		case "Single":
			oValue = castFloat(objValue);
			break;
		case "double":
		case "Double":
			oValue = castDouble(objValue);
			break;
		case "Vector2":
			// objValue must be a string here, otherwise the cast throws InvalidCastException
			// before any parsing happens.
			oValue = readVector2((string)objValue);
			break;
		case "Vector3":
			oValue = readVector3((string)objValue);
			break;
		case "Vector4":
			oValue = readVector4((string)objValue);
			break;
		case "Quaternion":
			oValue = readQuaternion((string)objValue);
			break;
		case "Color":
			// An existing Color value is passed through as is; objValue must not be null, because
			// GetType is called on it.
			if (objValue.GetType() == typeof(Color))
				oValue = objValue;
			else
				oValue = readColor((string)objValue);
			break;
		case "String":
		case "string":
		case "char":
			// A null string value is only logged, so the method returns null.
			if (objValue == null)
				UnityEngine.Debug.Log(objValue);
			else
				oValue = objValue.ToString();
			break;
		default:
			oValue = null;
			break;
		}
		return oValue;
	}
	private static float castFloat(object objTarget)
	{
		if (objTarget == null)
		return 0f;
		try
		{
		return Convert.ToSingle(objTarget);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to float. Expected float, got " + objTarget.GetType(), e);
	}
}
	
	private static double castDouble(object objTarget)
	{
		if (objTarget == null)
		return 0.0;
		try
		{
		return Convert.ToDouble(objTarget);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to double. Expected double, got " + objTarget.GetType(), e);
	}
}
	
	private static int castByte(object objTarget)
	{
		if (objTarget == null)
		return 0;
		try
		{
		return Convert.ToByte(objTarget);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to int32. Expected int32, got " + objTarget.GetType(), e);
	}
}
	
	private static int castInt32(object objTarget)
	{
		if (objTarget == null)
		return 0;
		try
		{
		return Convert.ToInt32(objTarget);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to int32. Expected int32, got " + objTarget.GetType(), e);
	}
}
	
	/// <summary>
	/// Only text equal to "true", in any letter case, gives true; "1", "yes" and "" all give false.
	/// </summary>
	public static bool castBool(object objTarget)
	{
		if (objTarget == null)
		return false;
		try
		{
		string strValue = Convert.ToString(objTarget);
		return (strValue.ToLower() == "true");
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to bool. Expected bool, got " + objTarget.GetType(), e);
	}
}
	
	private static string castString(object objTarget)
	{
		if (objTarget == null)
		return string.Empty;
		try
		{
		return Convert.ToString(objTarget);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to string. Expected string, got " + objTarget.GetType(), e);
	}
}
	
	private static T castEnum<T>(object objTarget)
	{
		try
		{
		return (T)Enum.Parse(typeof(T), objTarget.ToString(), true);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to string. Expected string, got " + objTarget.GetType(), e);
	}
}
	
	private static object castEnum(object objTarget, Type type)
	{
		try
		{
		return Enum.Parse(type, objTarget.ToString() , true);
	}
		catch (Exception e)
		{
		throw new Exception("Cannot cast object to string. Expected string, got " + objTarget.GetType(), e);
	}
}
	
	private static Vector2 readVector2(string strValue)
	{
		Vector2 vector;
		vector = new Vector2();
		// Parts beyond the second are ignored, and fewer than two parts throw
		// IndexOutOfRangeException; the 3- and 4-part readers below follow the same rule.
		string[] xyz = strValue.Split(',');
		vector.x = castFloat(xyz[0]);
		vector.y = castFloat(xyz[1]);
		return vector;
	}
	
	private static Vector3 readVector3(string strValue)
	{
		Vector3 vector;
		vector = new Vector3();
		string[] xyz = strValue.Split(',');
		vector.x = castFloat(xyz[0]);
		vector.y = castFloat(xyz[1]);
		vector.z = castFloat(xyz[2]);
		return vector;
	}
	
	private static Vector4 readVector4(string strValue)
	{
		Vector4 vector;
		vector = new Vector4();
		string[] xyz = strValue.Split(',');
		vector.x = castFloat(xyz[0]);
		vector.y = castFloat(xyz[1]);
		vector.z = castFloat(xyz[2]);
		vector.w = castFloat(xyz[3]);
		return vector;
	}
	
	private static Quaternion readQuaternion(string strValue)
	{
		Quaternion vector;
		vector = new Quaternion();
		string[] xyz = strValue.Split(',');
		vector.x = castFloat(xyz[0]);
		vector.y = castFloat(xyz[1]);
		vector.z = castFloat(xyz[2]);
		vector.w = castFloat(xyz[3]);
		return vector;
	}
	
	/// <summary>
	/// Reads alpha first: "1,0.5,0,0" gives a=1, r=0.5, g=0, b=0.
	/// </summary>
	private static Color readColor(string strValue)
	{
		Color vector;
		vector = new Color();
		string[] xyz = strValue.Split(',');
		vector.a = castFloat(xyz[0]);
		vector.r = castFloat(xyz[1]);
		vector.g = castFloat(xyz[2]);
		vector.b = castFloat(xyz[3]);
		return vector;
	}
}
