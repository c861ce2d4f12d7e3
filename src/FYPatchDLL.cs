using UnityEngine;
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Bindings to the native "fypatch" library. Every string returned by it is read as ANSI.
/// </summary>
public class FYPatchDLL
{
	#region Interface
	/// <summary>
	/// This delegate's signature has to match the native progress callback.
	/// </summary>
	public delegate void EVENT_PROGRESS_FUNC(int p1, int p2, string FileName );
	 
	/* try to get the plain data from a encrypted file, the plain file data should be less than 4G ! */
	/* return value : 0, success.  1, failed.  */ 
	const string fyPathDLL = "fypatch";
	/// <summary>
	/// The In and Out buffers are passed by reference to their first byte, so callers pass element
	/// 0 of arrays sized to InLen and to the output capacity.
	/// </summary>
	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl)]
	public static extern int fy_decrypt(String  UserKey,
	                                    ref  byte In,
	                                    int  InLen,
	                                    ref  byte  Out,
	                                    ref  int  OutLen);
	 
	/* 
	 ** make a patch from "OldFileName"  "NewFileName"  to "PatchFileName"
	 ** if failed , use  "geterror_msg()"  to get the error message .
	 ** return 0 , success .
	 ** return 1, failed .
	 */
	[DllImport(fyPathDLL)]
	public static extern int patch_file(String OldFileName,
	                                    String NewFileName,
	                                    String PatchFileName); //20110705加上长文件名支持.
	 
	/* decrypt patch from "PatchFileName" to memroy first */
	/* merge the "OldFileName" and the patch memory to "NewFileName" */ 
	/* return the 0 : OK  else  return the err type code, use  "geterro_msg" to get the error msg . */
	[DllImport(fyPathDLL)]
	public static extern int patch_encfile(String OldFileName,
	                                       String NewFileName,
	                                       String PatchFileName,
	                                       String  UserKey); //20110705加上长文件名早版本支持.
	 
	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_decrypt_freemem")]
	private static extern void fy_decrypt_freemem(IntPtr Mem);
	 
	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_decrypt_file2mem")]
	private static extern IntPtr fy_decrypt_file2mem(String UserKey, String FileName, ref int Retval);
	 
	[DllImport(fyPathDLL, EntryPoint = "geterror_msg")]
	private static extern IntPtr geterror_msg();
	 
	//ERR CODE :
	//define E_OPENFILE 1
	//define E_MALLOCFAIL 2 
	//define E_READ	3
	//define E_CHECKSUM	4
	//define E_ENCRYPT	5
	static public string fy_decrypt_file(string UserKey, string FileName, ref int Retval)
	{
		// DLL (AS3 code) will malloc a memeory . after bye-bye from native AS3 CODE, we have to free it!  "fy_decrypt_freemem" .
		IntPtr pt = fy_decrypt_file2mem(UserKey, FileName, ref Retval);
		// On failure the native buffer is not read or freed here, and an empty string is returned.
		if (Retval != 0)
		{
			return string.Empty;
		}
		string strVal = Marshal.PtrToStringAnsi(pt);
		// The text is copied into a managed string before the native memory is released, so it
		// remains valid afterwards.
		fy_decrypt_freemem(pt);
		return strVal;
	}
	static public string geterror_msg_wrap()
	{
		IntPtr pt = geterror_msg();
		string stTmpMsg = Marshal.PtrToStringAnsi(pt);
		return stTmpMsg;
	}

	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_unzip_init")]
	public static extern IntPtr fy_unzip_init(String FileName, String DestDir, String PassWord, int BufferSize);

	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_unzip_get_errmsg")]
	private static extern IntPtr fy_unzip_get_errmsg();

	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_unzip_next")]
	private static extern int fy_unzip_next(IntPtr P, IntPtr CallBack);

	/// <summary>
	/// The native side only receives a raw pointer, so the caller must keep the delegate referenced
	/// for as long as the native side may invoke it.
	/// </summary>
	static public int fy_unzip_next_wrap(IntPtr P, EVENT_PROGRESS_FUNC function)
	{
		IntPtr call_back_ptr = Marshal.GetFunctionPointerForDelegate(function);
		return fy_unzip_next(P, call_back_ptr);
	}

	/// <summary>
	/// Pairs with fy_unzip_init. The handle must not be used after cleanup.
	/// </summary>
	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_unzip_cleanup")]
	public static extern void fy_unzip_cleanup(IntPtr P);

	static public string fy_unzip_get_errmsg_wrap()
	{
		IntPtr pt = fy_unzip_get_errmsg();
		string stTmpMsg = Marshal.PtrToStringAnsi(pt);
		return stTmpMsg;
	}

	[DllImport(fyPathDLL, CallingConvention = CallingConvention.Cdecl, EntryPoint = "fy_unzip_find")]
	public static extern int fy_unzip_find(IntPtr P, String FileName, int isCaseSensitivity);

	#endregion
}
