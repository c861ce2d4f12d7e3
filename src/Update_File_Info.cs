/*
 * Value record of one download's size, target version and MD5; create fills all three fields in a
 * single call.
 */
using UnityEngine;

public struct Update_File_Info
{
    //  下载的文件的大小
    public int file_size;

	//  下载的目标版本
	public string version; 	
	
	//  下载文件的MD5
	public string file_md5;

	#region Create function for Struct New fun to new some this struct	
	public static Update_File_Info create(string ver, int tsize, string md5)
	{  
		
		Update_File_Info my;
		my.file_size = tsize;
		my.version = ver;
		my.file_md5 = md5;
		return my;
	}
	#endregion
}
