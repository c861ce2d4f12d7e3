/*
 * Static file helpers for voice data: reading a whole file into bytes, writing bytes to a path,
 * checking whether files exist, creating a directory and emptying the voice cache directory.
 * Reading returns null for a missing file. Writing does nothing for null bytes or an empty path.
 */
using System;
using System.IO;

public class CVoiceFile
{
	public CVoiceFile(){}
	
	public static string getPathVoiceCache ()
	{
		return GlobalPath.PATH_VOICE_CACHE;
	}
	
	public static byte[] fileToBytes(string filePath)
	{
		FileInfo fInfo = new FileInfo(filePath);
		byte[] output  = null;
		if (fInfo.Exists)
		{
			FileStream   fileStream = fInfo.OpenRead();
			BinaryReader binReader  = new BinaryReader(fileStream);
			// Convert.ToInt32 throws OverflowException for files longer than int.MaxValue bytes.
			int nLength = Convert.ToInt32(binReader.BaseStream.Length);
			output = binReader.ReadBytes(nLength);
			binReader.Close();
			fileStream.Close();
		}
		return output;
	}
	
	public static void BytesToFile(byte[] bytes, string outPath)
	{
		if (bytes != null && !string.IsNullOrEmpty(outPath))
		{
			// FileMode.Create overwrites and truncates any existing file at outPath.
			FileStream  fileStream   = File.Open(outPath, FileMode.Create);
			BinaryWriter binaryWriter = new BinaryWriter(fileStream);
			binaryWriter.Write(bytes);
			binaryWriter.Flush();
			binaryWriter.Close();
			fileStream.Close();
		}
	}
	
	public static bool checkFileExists(string filePath)
	{
		FileInfo fInfo = new FileInfo(filePath);
		return fInfo.Exists;
	}
	
	public static void checkDirectoryAndCreate(string dirPath)
	{
		if(!Directory.Exists(dirPath))
			Directory.CreateDirectory(dirPath);
	}
	
	public static void clearVoiceCache()
	{
		DirectoryInfo dirInfo = new DirectoryInfo( GlobalPath.PATH_VOICE_CACHE );
		if (dirInfo.Exists)
		{
			// GetFiles lists only files directly in the cache directory, so subdirectories and
			// their contents are kept.
			FileInfo[] fileInfo = dirInfo.GetFiles();
			foreach (FileInfo f in fileInfo)
			{
				if(f.Exists)
					f.Delete();
			}
		}
	}
}
