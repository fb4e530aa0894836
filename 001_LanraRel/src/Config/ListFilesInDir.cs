/*
 * Returns the names of files in one directory whose extension is in a fixed set, one per row of a
 * one-column DataTable called "filename". Both methods walk the same directory listing. The
 * text/CSV lister swallows any failure and hands back an empty table. The image lister rethrows
 * any failure as an ApplicationException.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Config
{
	public class ListFilesInDir
	{
		public ListFilesInDir()
		{
		}
		public static DataTable List_TxtCsv_InDirectory(string Path)
		{
			DataTable dt1 = new DataTable();
			dt1.Columns.Add("filename");

			//
			DirectoryInfo di1;
			FileSystemInfo[] fsis;
			DataRow dr1;
			//
			try
			{
				di1 = new DirectoryInfo(Path);
				//
				fsis = di1.GetFileSystemInfos();
				foreach(FileSystemInfo fsi in fsis)
				{
					// ToLower makes the match case-insensitive, so "DATA.CSV" is listed.
					// GetFileSystemInfos also returns subdirectories, and one named like "x.txt"
					// would match too.
					if (fsi.Extension.ToLower() == ".txt" || fsi.Extension.ToLower() == ".csv")
					{
						dr1 = dt1.NewRow();
						dr1["filename"] = fsi.Name;
						dt1.Rows.Add(dr1);
					}
				}
			}
			catch(Exception)
			{
				//Returns an empty datatable... that's okay!
			}

			//
			return dt1;
		}
		public static DataTable List_Logos_InDirectory(string Path)
		{
			//
			DataTable dt1 = new DataTable();
			dt1.Columns.Add("filename");
			//
			DirectoryInfo di1;
			FileSystemInfo[] fsis;
			DataRow dr1;
			//
			try
			{
				di1 = new DirectoryInfo(Path);
				//
				fsis = di1.GetFileSystemInfos();
				foreach(FileSystemInfo fsi in fsis)
				{
					if (fsi.Extension.ToLower() == ".jpg" || 
						fsi.Extension.ToLower() == ".bmp" || fsi.Extension.ToLower() == ".gif")
					{
						dr1 = dt1.NewRow();
						dr1["filename"] = fsi.Name;
						dt1.Rows.Add(dr1);
					}
				}
			}
			catch(Exception ex1)
			{
				// Only the message text is carried into the new exception; the original exception
				// type is not kept.
				throw new ApplicationException(ex1.Message);
			}
			return dt1;
			
		}

	}
}
