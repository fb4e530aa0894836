using System;
using System.IO;
using System.Collections;
using System.Data;
using CalvaTia.Text;

namespace CalvaTia.FileIO
{
	/// <summary>
	/// Lists and copies files, either in a single folder or across a whole folder tree.
	/// </summary>
	public class FilesInDirectory
	{
		public FilesInDirectory()
		{
		}

		///<summary>Returns a table with .txt and .csv files</summary>
		public static System.Data.DataTable List_TxtCsv_InDirectory(string Path)
		{
			System.Data.DataTable dt=new System.Data.DataTable();
			dt.Columns.Add("filename");
			try
			{
				DirectoryInfo di = new DirectoryInfo(Path);
				foreach(System.IO.FileSystemInfo CurFile in di.GetFileSystemInfos())
				{
					if(CurFile.Extension.ToLower()==".txt" || CurFile.Extension.ToLower()==".csv")
					{
						System.Data.DataRow dr=dt.NewRow();
						dr["filename"]=CurFile.Name;
						dt.Rows.Add(dr);
					}
				}
			}
			catch(Exception)
			{
			}
			return dt;
		}

		///<summary>Returns a table with .jpg and .bmp and other logo/picture files</summary>
		public static System.Data.DataTable List_Logos_InDirectory(string Path)
		{
			System.Data.DataTable dt=new System.Data.DataTable();
			dt.Columns.Add("filename");
			try
			{
				DirectoryInfo di = new DirectoryInfo(Path);
				foreach(System.IO.FileSystemInfo CurFile in di.GetFileSystemInfos())
				{
					if(CurFile.Extension.ToLower()==".jpg" || CurFile.Extension.ToLower()==".bmp" || CurFile.Extension.ToLower()==".gif")
					{
						System.Data.DataRow dr=dt.NewRow();
						dr["filename"]=CurFile.Name;
						dt.Rows.Add(dr);
					}
				}
			}
			catch(Exception)
			{
			}
			return dt;
		}


		/// Main way to get files...will return all files including subfolders.
		/// give in a string path, and the extension wanted
		///+doesn't fail+
		public ArrayList GetAllFiles(string StartingPath)
		{
			return GetAllFiles(StartingPath,"*.*");
		}
		/// <summary>
		/// The extension is a Directory.GetFiles search pattern such as "*.txt".
		/// </summary>
		public ArrayList GetAllFiles(string StartingPath, string FileExtentionWanted)
		{
			ArrayList al=new ArrayList();
			al.Add(FileExtentionWanted);
			return GetAllFiles(StartingPath,al);
		}

		public ArrayList GetAllFiles(string StartingPath, ArrayList ExtensionList)
		{
			return GetAllFiles(StartingPath,ExtensionList,false);
		}

		/// <summary>
		/// Flattens the tree. Every file goes straight into NewPath, so same-named files from
		/// different subfolders overwrite each other and the last one wins. Errors are not caught.
		/// </summary>
		public int CopyAllFiles(string ExistingPath, string NewPath)
		{
			ArrayList a=GetAllFiles(ExistingPath);
			return CopyAllFiles(a,NewPath);
		}
		public int CopyAllFiles(ArrayList FilesToCopy, string NewPath)
		{
			int NumberCopied=0;
			string CurFile="";
			//create the folder if doesn't exist
			if(NewPath!="" && !System.IO.Directory.Exists(NewPath))
			{
				System.IO.Directory.CreateDirectory(NewPath);
			}

			for(int i=0;i<FilesToCopy.Count;i++)
			{
				CurFile=FilesToCopy[i].ToString();

				System.IO.File.Copy(CurFile,System.IO.Path.Combine(NewPath,CalvaTia.FileIO.FileInfo.ReturnJustFileName(FilesToCopy[i].ToString())),true);

				NumberCopied++;
			}
			return NumberCopied;
		}


		///Be careful not to pass Null Strings
		/// Used by GetAllFiles ArrayList functions, gets all files in a directory and subdirectories
		///+doesn't fail+
		public ArrayList GetAllFiles(string StartingPath, ArrayList ExtensionList, bool ExtensionListIsExceptions)
		{			
			ArrayList Extensions=new ArrayList();
			
			if(ExtensionListIsExceptions)
			{
				Extensions.Add("*.*");
			}
			else
			{
				Extensions=ExtensionList;
			}


			ArrayList FileList=new ArrayList();


			if(System.IO.Directory.Exists(StartingPath))
			{

				int i;
				ArrayList DirList=new ArrayList();
				ArrayList ShortList=new ArrayList();
				string[] d;
				DirList.Add(StartingPath);
				// DirList grows while it is walked, so the loop ends only when no new subfolders
				// turn up. That is why the test is != rather than a fixed count.
				for(i=0;i!=DirList.Count;i++)
				{
					d=System.IO.Directory.GetDirectories(DirList[i].ToString());
					DirList.AddRange(d);
				}
				// Sorting groups the files by folder path.
				DirList.Sort();
				foreach(string s in DirList)
				{	
					ShortList.Add(new DirectoryInfo(s));
					for(int j=0;j<Extensions.Count;j++)
					{
						FileList.AddRange(System.IO.Directory.GetFiles(s,Extensions[j].ToString()));
					}
				}
			}

			if(ExtensionListIsExceptions)
			{
				//we go through it again...probably not real efficient, but the first
				//part was how we originally did it, and we know it works, and we need to sort by extension anyway
				string Extensions2="";
				for(int i=0;i<ExtensionList.Count;i++)
				{
					Extensions2=Extensions2+ExtensionList[i];
				}
				//7/7/06
				Extensions2=Extensions2.ToLower();

				ArrayList Return=new ArrayList();
				string CurValue="";
				// A file is dropped when its last four characters appear anywhere in the joined
				// exception text. For example, {".txt",".csv"} becomes ".txt.csv", so "a.txt" is
				// dropped.
				foreach (string x in FileList)
				{
					//7/7/06
					CurValue=TextFuncs.Right(x,4).ToLower();
					if(Extensions2.IndexOf(CurValue)==-1)
					{
						Return.Add(x);
					}
				}
				return Return;
			}
			else
			{
				return FileList;
			}

		} 

	}
}
