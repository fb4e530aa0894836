/*
 * Keeps a custom word list in step between a SQL Server table and a plain text file with one word
 * per line. Load writes every word from the table into the file, replacing what it held, and
 * counts them. SaveNewWords reads the file back, inserts each line that DoesWordExist does not
 * find, and then deletes the file. Edits to the file should therefore come between a Load and a
 * SaveNewWords. The static members work on the table directly by connection string and never touch
 * the file.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace LanraRel.Records.Dictionary
{
	public class Custom
	{
		private string dbString;
		private string appPath_All;
		/// <summary>
		/// Stays -1 until Load runs; Load then sets it to the number of lines it wrote.
		/// </summary>
		public int NumberOfWordsCount = -1;

		public Custom(string ConnectionString, string ApplicationPath, string CustomWords_FileName)
		{
			dbString = ConnectionString;
			// The folder goes through FilePath_RemoveLastBackslash before exactly one backslash
			// and the file name are appended, so the file sits directly in the application folder.
			appPath_All = CalvaTia.Text.TextFuncs.FilePath_RemoveLastBackslash(ApplicationPath) + @"\" + CustomWords_FileName;
		}

		#region Reading and Writing
		public void Load()
		{
			NumberOfWordsCount = 0;
			SqlCommand cmd = new SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(dbString, "CustomDictionary_GetAllWords", cmd);
			// The false argument opens the file for overwrite, so each Load replaces whatever the
			// file held before.
			StreamWriter sw = new StreamWriter(appPath_All, false);
			for(int i = 0; i < dt.Rows.Count; i++)
			{
				// Only the first column of each row is written, one word per line.
				sw.WriteLine(dt.Rows[i][0].ToString());
				NumberOfWordsCount++;
			}
			sw.Close();	//Save it all.
			cmd.Dispose(); dt.Dispose(); sw = null;	cmd = null; dt = null;
		}

		public void DisposeEverything()
		{
			dbString = null;
			appPath_All = null;
		}

		public void SaveNewWords()
		{
			string strTemp = "";
			int intCount = 0;
			// With no file present the method does nothing and the count keeps its earlier value.
			if(File.Exists(appPath_All) == true)
			{
				StreamReader sr = new StreamReader(appPath_All);
				SqlCommand cmd = new SqlCommand();
				// One VarChar(50) parameter is reused for every line; its value is reset before
				// each insert.
				cmd.Parameters.Add("@word",System.Data.SqlDbType.VarChar, 50);

				// ReadLine returns null at end of file, which ends the loop.
				while(strTemp != null)
				{
					strTemp = sr.ReadLine();
					if(strTemp != null)
					{
						cmd.Parameters["@word"].Value = strTemp;
						// Blank lines are sent as words too; a word already in the database is
						// skipped.
						if(!DoesWordExist(dbString, strTemp))
							CalvaTia.Data.AccessSP.NonQuery(dbString, "CustomDictionary_InsertWord", cmd);
					}
				} //end while
			
				sr.Close(); sr.Dispose(); sr = null;
				cmd.Dispose(); cmd = null;
				NumberOfWordsCount = intCount;
				
				// Deleting the file makes a second SaveNewWords do nothing until Load writes it
				// again; a failed delete is ignored, and a later import of the same file skips
				// words the database already holds.
				try{
					File.Delete(appPath_All);			
				}
				catch(Exception){
				}
			}
		} //end function 
		#endregion
		
		#region Extra Functions
		public static DataTable ListAllWords(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "CustomDictionary_ListAllWords", cmd);
			cmd.Dispose(); cmd = null;
			return dt;
		}
		public static void DeleteWord(string ConnectionString, string Word)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@word",System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@word"].Value = Word;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "CustomDictionary_Delete", cmd);
			cmd.Dispose(); cmd = null;
		}
		public static void ChangeWord(string ConnectionString, string Word_Before, string Word_New)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@word_before",System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@word_before"].Value = Word_Before;
			cmd.Parameters.Add("@word",System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@word"].Value = Word_New;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "CustomDictionary_ChangeWord", cmd);
			cmd.Dispose(); cmd = null;
		}
		public static void AddWord(string ConnectionString, string Word)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@word",System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@word"].Value = Word;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "CustomDictionary_InsertWord", cmd);
			cmd.Dispose(); cmd = null;
		}
		/// <summary>
		/// The answer comes from Boolean_SP on the stored procedure's result; SaveNewWords calls
		/// this once per line before each insert.
		/// </summary>
		public static bool DoesWordExist(string ConnectionString, string Word)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@word",System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@word"].Value = Word;
			bool blnRtn = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "CustomDictionary_DoesWordExist", cmd);
			cmd.Dispose(); cmd = null;
			return blnRtn;
		}
		#endregion
	} //end class
}
