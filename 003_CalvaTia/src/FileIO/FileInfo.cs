/*
 * Takes file path strings apart with plain string searches and never touches the file system. It
 * returns the part after the last backslash, the text after the last dot, or the name before that
 * dot.
 */
using System;

namespace CalvaTia.FileIO
{
	public class FileInfo
	{
		public FileInfo()
		{
		}

		///+doesn't fail+
		public static string ReturnJustFileName(string FullPath)
		{
			// A path with no backslash returns "" instead of the input, while "C:\dir\a.txt" gives
			// "a.txt".
			if(FullPath.IndexOf("\\")==-1)
			{
				return "";
			}
			return FullPath.Substring(FullPath.LastIndexOf("\\")).Replace("\\","");
		}

		///+doesn't fail+
		public static string ReturnFileExtension(string FileName)
		{
			int Index=FileName.LastIndexOf(".");
			if(Index==-1)
			{
				return "";
			}
			else
			{
				return FileName.Substring(Index+1);
			}
		}
		
		///+doesn't fail+
		public static string ReturnFileName_NoExtension(string FileName)
		{
			int Index=FileName.LastIndexOf(".");
			if(Index==-1)
			{
				return FileName;
			}
			else
			{
				return FileName.Substring(0,Index);
			}
		}
	}
}
