using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using System.IO;

namespace CalvaTia.Records
{
	/// <summary>
	/// Class to deal with the Dictionary_Custom
	/// </summary>
	public class Dictionary_Custom
	{
		/// <summary>
		/// Holds the connection string used by the instance methods; the static methods take their
		/// own connection string instead.
		/// </summary>
		private string dbString;
		private string appPath_Default;
		private string appPath_All;
		private string appPath_New;

		/// <summary>Constructor</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		/// <param name="ApplicationPath">The directory to store the text files in.</param>
		/// <param name="CustomWords_FileName">The filename that the automated spelling checker should read from (these are the current contents of the dictionary).</param>
		/// <param name="NewWords_FileName">The filename that denotes the custom words added since last run of the spelling checker (these are the added words in the HTML or RTF editor).</param>
		public Dictionary_Custom(string ConnectionString, string ApplicationPath, string CustomWords_FileName, string NewWords_FileName)
		{
			dbString = ConnectionString;
			appPath_Default = ApplicationPath;
			// Any trailing backslash is trimmed before joining, so "C:\App\" and "C:\App" both
			// give "C:\App\" plus the file name.
			appPath_All = CalvaTia.Text.TextFuncs.FilePath_RemoveLastBackslash(ApplicationPath) + "\\" + CustomWords_FileName;
			appPath_New = CalvaTia.Text.TextFuncs.FilePath_RemoveLastBackslash(ApplicationPath) + "\\" + NewWords_FileName;
		}

		/// <summary>Goes to the database of custom words and then rebuilds the text file needed by the spelling checker</summary>
		public void Load()
		{
			// The new-words file is cleared first, so words captured since the last Load but never
			// passed to Save are lost when the full list is rebuilt.
			DeleteCustomWords_New();

			SqlCommand command = new SqlCommand();
			DataTable table = CalvaTia.Data.AccessSP.Table_SP(dbString, "Dictionary001", command);
			// The append flag is false, so the full word file is overwritten with exactly the rows
			// returned, one word per line, taken from the first column.
			StreamWriter SW = new StreamWriter(appPath_All, false);

			for (int i = 0; i < table.Rows.Count; i++)
			{
				SW.WriteLine(table.Rows[i][0].ToString());
			}
			SW.Close();

			command.Dispose();
			table.Dispose();
			SW = null;
			command = null;
			table = null;
		}

		/// <summary>Deletes any text that exist from running a spell check.</summary>
		public void Delete_TextFiles()
		{
			try
			{
				CalvaTia.FileIO.FilesInDirectory files = new CalvaTia.FileIO.FilesInDirectory();

				ArrayList tempFiles = files.GetAllFiles(appPath_Default);

				for (int i = 0; i < tempFiles.Count; i++)
				{
					// Files match on the lower-cased full path, so a "spell_cust_" or "spell_new_"
					// anywhere in the path counts, in any letter case.
					if (tempFiles[i].ToString().ToLower().IndexOf("spell_cust_") != -1 || tempFiles[i].ToString().ToLower().IndexOf("spell_new_") != -1)
					{
						DateTime theDate = System.IO.File.GetCreationTime(tempFiles[i].ToString());
						// Only files whose creation time is at least one day from now, as measured
						// by DateDiff with "d", are removed; newer files may still be in use by a
						// running spell check.
						if (CalvaTia.Date.DateDifference.DateDiff("d", DateTime.Now, theDate) >= 1)
						{
							try
							{
								// A file that is locked or already gone is skipped, so one failure
								// does not stop the rest of the sweep.
								System.IO.File.Delete(tempFiles[i].ToString());
							}
							catch (Exception ex)
							{
								//nothing to do here
							}
						}
					}
				}

				tempFiles.Clear();
				tempFiles = null;
				files = null;
			}
			catch (Exception ex)
			{ }
		}

		/// <summary>Close out the object, and make sure no extra text files are left hanging around.</summary>
		public void DisposeEverything()
		{
			// Removes the new-words file; the full word file written by Load is left on disk.
			DeleteCustomWords_New();
			
			this.dbString = null;

			this.appPath_New = "";
			// After this the paths are null, so any later Load, Save or Create call on this
			// instance works from null paths.
			this.appPath_New = null;
			
			this.appPath_All = "";
			this.appPath_All = null;
			
			this.appPath_Default = "";
			this.appPath_Default = null;
		}

		private void DeleteCustomWords_New()
		{
			try
			{
				if (File.Exists(appPath_New))
				{
					File.Delete(appPath_New);
				}
			}
			catch (Exception ex) {}
		}

		/// <summary>Creates the Spell_New.txt file to capture new words added to the editor (HTML or RTF).  This is done so that any custom words added by the user are stored and the spell checker
		/// will know to ignore them from here on out.</summary>
		public void CreateCustomWords_New()
		{
			try
			{
				// An existing file is left as is, so words already captured in it are kept.
				if (!File.Exists(appPath_New))
				{
					FileStream customFile = File.Create(appPath_New);
					customFile.Close();
				}
			}
			catch (Exception ex) {}
		}

		/// <summary>Reads through the new text file (if it exists) and saves the words to the database - then deletes the text file.</summary>
		public void Save()
		{
			string originalContents = "";
			string appendedContents = "";

			if (File.Exists(appPath_New))
			{
				StreamReader SR = new StreamReader(appPath_New);
				SqlCommand command = new SqlCommand();
				// Words longer than 50 characters are cut to the parameter size when sent.
				command.Parameters.Add("@word", SqlDbType.VarChar, 50);

				try
				{
					// The loop ends when ReadLine returns null at end of file; a blank line gives an
					// empty string, which is still sent as a word.
					while (originalContents != null)
					{
						originalContents = SR.ReadLine();
						if (originalContents != null)
						{
							appendedContents = CalvaTia.Formatting.Formatting.AddLineToString(appendedContents, originalContents, false);
							command.Parameters["@word"].Value = originalContents;
							// Each word is saved with its own call; a word already in the database is
							// skipped, and a failing word throws out of Save and leaves the new-words file in place.
							if (!DoesWordExist(dbString, originalContents))
							{
								CalvaTia.Data.AccessSP.NonQuery(dbString, "Dictionary002", command);
							}
						}
					}
				}
				finally
				{
					SR.Close();
					command.Dispose();
				}

				StreamWriter SW = new StreamWriter(appPath_All, true);
				// The collected words are appended to the full word file so the spell checker sees
				// them without a fresh Load.
				SW.WriteLine(appendedContents);
				SW.Close();
				SW = null;

				// The file is only deleted after every word has been written to the database and
				// the full file.
				this.DeleteCustomWords_New();

				command.Dispose();
				command = null;
			}
		}

		/// <summary>Lists all of the custom words (needed for the Custom Dictionary Manager).</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		public static DataTable ListAllWords(string ConnectionString)
		{
			SqlCommand command = new SqlCommand();
			DataTable table = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Dictionary003", command);
			command.Dispose();
			command = null;
			return table;
		}

		/// <summary>Delete a word from the custom dictionary.</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		/// <param name="Word">The word to delete from the custom dictionary.</param>
		public static void DeleteWord(string ConnectionString, string Word)
		{
			SqlCommand command = new SqlCommand();
			command.Parameters.Add("@word", SqlDbType.VarChar, 50);
			command.Parameters["@word"].Value = Word;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Dictionary004", command);
			command.Dispose();
			command = null;
		}

		/// <summary>Change a word in the custom dictionary.</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		/// <param name="Word_Before">The word to be changed.</param>
		/// <param name="Word_New">The new replacement word.</param>
		public static void ChangeWord(string ConnectionString, string Word_Before, string Word_New)
		{
			SqlCommand command = new SqlCommand();
			command.Parameters.Add("@word_before", SqlDbType.VarChar, 50);
			command.Parameters.Add("@word", SqlDbType.VarChar, 50);

			command.Parameters["@word_before"].Value = Word_Before;
			command.Parameters["@word"].Value = Word_New;

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Dictionary005", command);
			command.Dispose();
			command = null;
		}

		/// <summary>Adds a word to the custom dictionary.</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		/// <param name="Word">The word to add to the custom dictionary.</param>
		public static void AddWord(string ConnectionString, string Word)
		{
			SqlCommand command = new SqlCommand();
			command.Parameters.Add("@word", SqlDbType.VarChar, 50);
			command.Parameters["@word"].Value = Word;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Dictionary002", command);
			command.Dispose();
			command = null;
		}

		/// <summary>See if a word already exists (to avoid a primary key violation), used for testing before adding a word to the custom dictionary.</summary>
		/// <param name="ConnectionString">The ADO.NET database connection string to use.</param>
		/// <param name="Word">The word to test against the custom dictionary.</param>
		public static bool DoesWordExist(string ConnectionString, string Word)
		{
			SqlCommand command = new SqlCommand();
			command.Parameters.Add("@word", SqlDbType.VarChar, 50);
			command.Parameters["@word"].Value = Word;
			bool returnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Dictionary006", command);
			command.Dispose();
			command = null;
			return returnValue;
		}
	}
}
