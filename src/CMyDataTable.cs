/*
 * Static factories that return empty generic dictionaries or lists chosen by a type-name string,
 * or object arrays of a given size.
 */
using System.Collections.Generic;
using UnityEngine;

public class CMyDataTable
{
	private static Dictionary<string,int> s_dicKeyIndex;
	
	private static Dictionary<string, int> s_dicTypeIndex;
	
	public CMyDataTable()
	{
	}
	
	
	/// <summary>
	/// Builds a dictionary with object values and a key type picked by name; an unknown name falls
	/// back to string keys.
	/// </summary>
	public static object CreateDictionary(string strKeyType)
	{
		switch (strKeyType)
		{
		case "string":
			return new Dictionary<string, object>();
		case "int":
			return new Dictionary<int, object>();
		case "float":
			return new Dictionary<float, object>();
		case "object":
			return new Dictionary<object, object>();
		case "char":
			return new Dictionary<char, object>();
		}
		return new Dictionary<string, object>();
	}
	
	public static object CreateList(string strType)
	{
		switch (strType)
		{
		case "string":
			return new List<string>();
		case "int":
			return new List<int>();
		case "float":
			return new List<float>();
		case "object":
			return new List<object>();
		case "char":
			return new List<char>();
		}
		return new List<object>();
	}
	public static object[] CreateList(int nSize)
	{
		// A negative size becomes zero, so the result is an empty array instead of an exception.
		if (nSize < 0)
			nSize = 0;
		return new object[nSize];
	}
	public static object[] CreateArray(int nSize)
	{
		if (nSize < 0)
			nSize = 0;
		return new object[nSize];
	}
	
}
