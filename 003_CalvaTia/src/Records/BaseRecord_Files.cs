/*
 * Stores files for one related record in a per-record folder and keeps a file-name and caption row
 * for each file in a database table. The constructor fixes the table, the column names and the
 * file type, and sets up navigation by file name and related ID. Directory paths from
 * Get_Directory feed listing, copy, rename, move and delete, so Related_ID must point at the right
 * folder before any of these run. Load and AddNew fill the inherited current row, and the setters
 * write into it until Save. The static methods copy whole folders or single files and run an
 * optional query that duplicates the caption rows.
 */
using System;
using System.Data;

using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Text;

namespace CalvaTia.Records
{
	public class BaseRecord_Files : BaseRecord
	{
		/// <summary>
		/// Prefix of each per-record folder name; Get_Directory puts the related ID straight after
		/// it.
		/// </summary>
		private string						strUniqueID				= "";
		/// <summary>
		/// Holds only the first character of the location passed to the constructor, so "D:\Data"
		/// keeps "D"; the ":\" is added by Get_Directory.
		/// </summary>
		public string						MAPPED_DRIVE			= "";

		/// <summary>
		/// Decides which files are listed, which navigation filter is used and whether AddNew sets
		/// the non-picture flag.
		/// </summary>
		private Enum_Files_Types			eType;

		/// <summary>
		/// Wildcard patterns for picture files. Get_FileNames uses them to include or exclude
		/// pictures, and FileNameIsPhoto strips the "*." to compare extensions.
		/// </summary>
		private System.Collections.ArrayList	ext						= null;

		public string						SUB_FOLDER				= "GarnoDorFiles";


		private string strTableName			= "";
		private string strCaptionFieldName	= "";
		private string strLinkedField		= "";
		private string strFileNameField		= "";
		/// <summary>
		/// Name of a flag column marking a row as a non-picture file; an empty name turns off both
		/// the navigation filter and the flag in AddNew.
		/// </summary>
		private string strNotPicField		= "";
		
		public BaseRecord_Files(string ConnectionString, string Mapped_Drive_Location, string UniqueString, CalvaTia.Records.Enum_Files_Types e, string TableName, string CaptionFieldName, string LinkedFieldName, string FileNameField, string NotPicFieldName)
		{
			this.strUniqueID					= UniqueString;
			this.eType							= e;

			this.strTableName					= TableName;
			this.strCaptionFieldName			= CaptionFieldName;
			this.strLinkedField					= LinkedFieldName;
			this.strFileNameField				= FileNameField;
			this.strNotPicField					= NotPicFieldName;

			this.MAPPED_DRIVE					= CalvaTia.Text.TextFuncs.Left(Mapped_Drive_Location, 1);

			this.ext							= new System.Collections.ArrayList();
			this.ext.Add("*.BMP");
			this.ext.Add("*.JPG");
			this.ext.Add("*.GIF");
			this.ext.Add("*.TIF");

			
			this.Set_ConnectionString(ConnectionString);

			// The file-name and caption columns are passed to AddColumnName_Important.
			this.AddColumnName_Important(this.strFileNameField);
			this.AddColumnName_Important(this.strCaptionFieldName);


			// NOTE:  With this control, we cannot auto-select the ID from the combo dropdown list.
			this.Set_ForNavigation(this.strTableName, this.strFileNameField, NavigationFieldType.String, this.strLinkedField, NavigationFieldType.Int);


			// With a flag column, Files navigation only sees rows whose flag is 1 and Pictures
			// only rows whose flag is 0. All gets no extra filter, so it sees both.
			if(NotPicFieldName != "")
			{
				if(this.eType == Enum_Files_Types.Files)
					this.Set_ForNavigation_ExtraWhere(NotPicFieldName + " = 1");
				else if(this.eType == Enum_Files_Types.Pictures)
					this.Set_ForNavigation_ExtraWhere(NotPicFieldName + " = 0");
			}

			// Moving to a record loads it by primary key, and each completed load copies its file
			// name and related ID back into the navigation values.
			this.Navigate_ToRecord		+= new GeneralDelegate_Int(BaseRecord_Files_Navigate_ToRecord);
			this.Loaded_Record			+= new GeneralDelegate(Event_Loaded_Record);
		}

		public void Set_ForNavigation_CurrentID(int ID)
		{
			// Leaves the file-name value empty and sets only the related ID; Event_Loaded_Record
			// later fills both.
			this.nav_CurrentFieldValue1		= "";
			this.nav_CurrentFieldValue2		= ID.ToString();
		}

		public void DisposeEverything()
		{
			this.strUniqueID				= "";
			this.strUniqueID				= null;

			this.MAPPED_DRIVE				= "";
			this.MAPPED_DRIVE				= null;
		}



		private System.Collections.ArrayList Get_FileNames(int relatedID)
		{
			// Files are looked up in the folder for relatedID, not in the table, so files copied
			// in by hand are listed too.
			string strPath					= this.Get_Directory(relatedID);
			CalvaTia.FileIO.FilesInDirectory					f		= new CalvaTia.FileIO.FilesInDirectory();

			if(this.eType == Enum_Files_Types.All)
				return f.GetAllFiles(strPath, "*.*");
			else if(this.eType == Enum_Files_Types.Pictures)
				return f.GetAllFiles(strPath, this.ext);
			else
				return f.GetAllFiles(strPath, this.ext, true);		// true = take out the pictures file types
		}

		/// <summary>
		/// With UniqueString "ClientLogos" and relatedID 7, the result is
		/// "D:\GarnoDorFiles\ClientLogos7\". There is no separator between the unique string and
		/// the ID, and the trailing backslash lets a file name be appended directly.
		/// </summary>
		public string Get_Directory(int relatedID)
		{
			// D:\GarnoDorFiles\ClientLogos\#\
			if(this.SUB_FOLDER == "")
				return this.MAPPED_DRIVE + @":\" + this.strUniqueID + relatedID.ToString() + @"\";

			// With an empty SUB_FOLDER, drive "D", prefix "ClientLogos" and ID 7, the other branch
			// gives "D:\ClientLogos7\".
			return this.MAPPED_DRIVE + @":\" + this.SUB_FOLDER + @"\" + this.strUniqueID + relatedID.ToString() + @"\";
		}

		public System.Data.DataTable List_Info(int relatedID)
		{
			return ActualListInfo(relatedID);
		}

		private System.Data.DataTable ActualListInfo(int relatedID)
		{
			string strTableName				= "";
			// Both Pictures and All produce a table named "PictureInfo"; only Files gets
			// "FileInfo".
			if(this.eType == CalvaTia.Records.Enum_Files_Types.Files)
				strTableName					= "FileInfo";
			else 
				strTableName					= "PictureInfo";

			System.Data.DataTable t			= new System.Data.DataTable(strTableName);
			t.Columns.Add("FileName",		System.Type.GetType("System.String"));
			t.Columns.Add("Caption",		System.Type.GetType("System.String"));

			string strActual				= "";
			string strPath					= this.Get_Directory(relatedID);
			System.Collections.ArrayList	strList	= this.Get_FileNames(relatedID);
			for(int i = 0; i < strList.Count; i++)
			{
				System.Data.DataRow r		= t.NewRow();

				// Get_FileNames returns full paths, so removing the folder prefix leaves the bare
				// name. For example, "D:\GarnoDorFiles\ClientLogos7\a.jpg" becomes "a.jpg", which
				// matches the stored file-name column.
				strActual					= strList[i].ToString().Replace(strPath, "");

				r[0]			= strActual;
				// Each file costs one query. A file with no table row gets whatever
				// Manual_Query_String returns for an empty result.
				r[1]			= Get_FileCaption(relatedID, strActual);
				t.Rows.Add(r);
			}


			strList						= null;
			return t;
		}

		private string Get_FileCaption(int relatedID, string FileName)
		{
			// The @v2 placeholder sits inside quotes, so the file name becomes a string literal.
			string strQuery				= "SELECT " + this.strCaptionFieldName + " FROM " + this.strTableName + " WHERE " + this.strLinkedField + " = @v1 AND " + this.strFileNameField + " = '@v2'";
			strQuery					= strQuery.Replace("@v1", relatedID.ToString());
			// Doubling quotes keeps the literal closed. With relatedID 7 and "a'b.jpg", the WHERE
			// reads "= 7 AND ... = 'a''b.jpg'".
			strQuery					= strQuery.Replace("@v2", FileName.Replace("'", "''"));

			string strRet				= CalvaTia.Data.AccessSP.Manual_Query_String(this.Get_ConnectionString, strQuery, null);

			strQuery					= "";
			strQuery					= null;

			return strRet;
		}

		private void BaseRecord_Files_Navigate_ToRecord(int val)
		{
			this.Load(val);
		}

		private void Event_Loaded_Record()
		{
			// Loaded_ID is set from the row's "id" column.
			this.Loaded_ID					= this.PrimaryKey;

			this.nav_CurrentFieldValue1		= this.FileName;
			this.nav_CurrentFieldValue2		= this.Related_ID.ToString();
		}

		public void AddNew(int relatedID, string fileName, string caption)
		{
			// An ID of 0 would give a folder such as "ClientLogos0"; CopyOverFile also refuses ID
			// 0.
			if(relatedID == 0)
				throw new System.ApplicationException("relatedID cannot be set to 0");

			// Passes Actual_InsertInfo a query for the row whose id is 0. The related ID, file
			// name and caption are then written into the current row, which is read back as
			// dt.Rows[0].
			this.Actual_InsertInfo(false, "SELECT * FROM " + this.strTableName + " WHERE id = 0", null);
			this.Related_ID															= relatedID;
			this.FileName															= fileName;
			this.Caption															= caption;

			// Make sure we can register if the file is a photo or not..
			if(this.eType == Enum_Files_Types.Files && this.strNotPicField != "" && this.FileNameIsPhoto(this.FileName) == false)
				this.dt.Rows[0][this.strNotPicField]								= 1;

			// The flag is set before Save so that it is written with the same insert.
			this.Save();
		}

		private bool FileNameIsPhoto(string fileName)
		{
			bool bRet						= false;
			// Uses the last three characters of the record's FileName property, lowercased.
			// "Logo.JPG" gives "jpg" and matches "*.JPG", but "photo.jpeg" gives "peg" and does
			// not match any pattern.
			string strExt					= CalvaTia.Text.TextFuncs.Right(this.FileName, 3).ToLower();
			// Stops at the first match; returns false when no pattern matches.
			for(int i = 0; i < this.ext.Count && bRet == false; i++)
			{
				if(this.ext[i].ToString().ToLower().Replace("*.", "") == strExt)
					bRet					= true;
			}

			return bRet;
		}

		public void Load(int MainID, string fileName)
		{
			// Finds the row by related ID and file name, with quotes in the name doubled as in
			// Get_FileCaption.
			string strQuery				= "SELECT * FROM " + this.strTableName + " WHERE " + this.strLinkedField + " = @val1 AND " + this.strFileNameField + " = '@val2'";
			strQuery					= strQuery.Replace("@val1", MainID.ToString());
			strQuery					= strQuery.Replace("@val2", fileName.Replace("'", "''"));

			this.Actual_LoadInfo(false, strQuery, null, false);
		}

		public void Load(int primaryKey)
		{
			// Looks the row up by the "id" column, which Navigate_ToRecord also uses through this
			// overload.
			string strQuery				= "SELECT * FROM " + this.strTableName + " WHERE id = @val1";
			strQuery					= strQuery.Replace("@val1", primaryKey.ToString());

			this.Actual_LoadInfo(false, strQuery, null, false);
		}

		public void Save()
		{
			this.Actual_SaveInfo();
		}

		public void Delete()
		{
			this.Actual_Delete();
		}

		public int PrimaryKey
		{
			get{	return this.Int_Read("id");		}
		}

		public int Related_ID
		{
			get{	return this.Int_Read(this.strLinkedField);							}
			set{	this.Int_Write(this.strLinkedField, System.Convert.ToInt32(value));	}
		}

		public string FileName
		{
			get{	return this.String_Read(this.strFileNameField);	}
			set
			{
				try
				{
					// Passes 100 to String_Write along with the value. Any failure is rethrown as
					// ApplicationException with the same message and the caught exception's own
					// inner exception.
					this.String_Write(this.strFileNameField, value, 100);
				}
				catch(System.Exception ex)
				{
					throw new System.ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}

		public string FileName_FullPath
		{
			// Built from the current Related_ID, so it changes as soon as Related_ID is set, even
			// before Save.
			get{	return this.Get_Directory(this.Related_ID) + this.FileName;		}
		}

		public string Caption
		{
			get{	return this.String_Read(this.strCaptionFieldName);	}
			set
			{
				try {	this.String_Write(this.strCaptionFieldName, value);			}
				catch(System.Exception ex)
				{
					throw new System.ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}

		public void ChangeCaption_ItemNumber(int NewID)
		{
			// Only relinks the row and saves it; the file stays in the old folder, whereas
			// MoveFileToNewItem moves it too.
			this.Related_ID			= NewID;
			this.Save();
		}

		public bool CopyOverFile(string CurrentFullPath, int ID)
		{
			// Returns false without touching anything if the source is missing, no drive letter is
			// set or the target ID is 0.
			if(System.IO.File.Exists(CurrentFullPath) == false)
				return false;


			if(this.MAPPED_DRIVE == "")
				return false;


			if(ID == 0)
				return false;


			try
			{
				if(System.IO.Directory.Exists(this.Get_Directory(ID)) == false)
					System.IO.Directory.CreateDirectory(this.Get_Directory(ID));


				// The file keeps its own name in the target folder, and a same-named file there is
				// overwritten.
				System.IO.File.Copy(CurrentFullPath, this.Get_Directory(ID) + CalvaTia.FileIO.FileInfo.ReturnJustFileName(CurrentFullPath), true);

				return true;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		}

		public bool DeleteFile()
		{
			// The path comes from the loaded row, so a record must be loaded first.
			string strActualFilePath		= this.Get_Directory(this.Related_ID) + this.FileName;

			try
			{
				if(System.IO.File.Exists(strActualFilePath))
				{
					// The file is deleted before the row. If the file delete throws, the row
					// stays.
					System.IO.File.Delete(strActualFilePath);
					this.Delete();

					return true;
				}


				// The directory has since been deleted, just remove information
				if(this.Get_FoundRecord == true)
				{
					this.Delete();
					return true;
				}

				return false;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		}


		public bool ChangeFileName(string NewFileName)
		{
			try
			{
				bool bRet						= false;

				string strOldFile				= this.FileName;

				// Returns false if a file with the new name already exists in the folder. The copy
				// then delete in the same folder acts as a rename, and the row is updated only
				// after both succeed.
				if(System.IO.File.Exists(this.Get_Directory(this.Related_ID) + NewFileName) == false)
				{
					System.IO.File.Copy(this.Get_Directory(this.Related_ID) + strOldFile, this.Get_Directory(this.Related_ID) + NewFileName, true);
					System.IO.File.Delete(this.Get_Directory(this.Related_ID) + strOldFile);

					this.FileName				= NewFileName;
					this.Save();

					bRet						= true;
				}

				return bRet;
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		}


		public void MoveFileToNewItem(int New_RelatedID)
		{
			try
			{
				// Copy over...
				if(this.CopyOverFile(this.Get_Directory(this.Related_ID) + this.FileName, New_RelatedID) == false)
					return;

				// Delete current.
				System.IO.File.Delete(this.Get_Directory(this.Related_ID) + this.FileName);

				this.Related_ID			= New_RelatedID;
				this.Save();
			}
			catch(System.Exception ex)
			{
				throw new System.ApplicationException(ex.Message, ex.InnerException);
			}
		}


		/// <summary>
		/// With table "Pics", linked field "ItemID", file field "FName", caption field "Cap",
		/// CurrentID 3 and NewID 9, the result is "INSERT INTO Pics (ItemID, FName, Cap ) SELECT 9,
		/// FName, Cap FROM Pics WHERE ItemID = 3". The query is only built here; running it is up
		/// to the caller, for example BatchCopy.
		/// </summary>
		public static string Get_QueryForDuplicatingCaptions(string TableName, string LinkedFieldName, string FileNameField, string CaptionFieldName, int CurrentID, int NewID)
		{
			string strQuery					= "";

			strQuery						+= "INSERT INTO " + TableName + " (";
			strQuery						+= LinkedFieldName + ", " + FileNameField + ", " + CaptionFieldName;
			strQuery						+= " ) SELECT @NewID, " + FileNameField + ", " + CaptionFieldName + " FROM " + TableName + " WHERE " + LinkedFieldName + " = @CurrentID";

			strQuery						= strQuery.Replace("@CurrentID", CurrentID.ToString());
			strQuery						= strQuery.Replace("@NewID", NewID.ToString());

			return strQuery;
		}

		/// <summary>
		/// Like the other overload, but rows come from one table and go into another.
		/// LinkedFieldName must exist in both tables because it names the target column and the
		/// source filter.
		/// </summary>
		public static string Get_QueryForDuplicatingCaptions(string TableName_From, string FileNameField_From, string CaptionFieldName_From, int FieldValueID_From, string LinkedFieldName, string TableName_To, string FileNameField_To, string CaptionFieldName_To, int FieldValueID_To)
		{
			string strQuery					= "";

			strQuery						+= "INSERT INTO " + TableName_To + " (";
			strQuery						+= LinkedFieldName + ", " + FileNameField_To + ", " + CaptionFieldName_To;
			strQuery						+= " ) SELECT @NewID, " + FileNameField_From + ", " + CaptionFieldName_From + " FROM " + TableName_From + " WHERE " + LinkedFieldName + " = @CurrentID";

			strQuery						= strQuery.Replace("@CurrentID", FieldValueID_From.ToString());
			strQuery						= strQuery.Replace("@NewID", FieldValueID_To.ToString());

			return strQuery;
		}


		public static bool BatchCopy(string ConnectionString, string MainPath, string From_FolderID, string To_FolderID, string QueryToDuplicate)
		{
			// Passes false, so a missing source folder throws instead of returning false.
			return BatchCopy(ConnectionString, MainPath, From_FolderID, To_FolderID, QueryToDuplicate, false);
		}

		public static bool BatchCopy(string ConnectionString, string MainPath, string From_FolderID, string To_FolderID, string QueryToDuplicate, bool IgnoreErrors_IfSourcePathNoExist)
		{
			bool bRet					= true;

			// Setup..
			if(MainPath.Length == 2)
				MainPath				= MainPath.Substring(0, 1) + ":\\GarnoDorFiles";


			// Check paths...
			if(System.IO.Directory.Exists(MainPath) == false)					// Main Path
				throw new System.ApplicationException("The main path specified (" + MainPath + ") does not exist.");

			// The source check comes before the target folder is created, so a missing source
			// leaves no empty target folder behind.
			if(System.IO.Directory.Exists(MainPath + "\\" + From_FolderID) == false)	// From Path
			{
				if(IgnoreErrors_IfSourcePathNoExist == true)
					return false;
				else
					throw new System.ApplicationException("The sourch path specified (" + MainPath + "\\" + From_FolderID + ") does not exist.");
			}

			if(System.IO.Directory.Exists(MainPath + "\\" + To_FolderID) == false)		// To, create it...
				System.IO.Directory.CreateDirectory(MainPath + "\\" + To_FolderID);		// To Path


			// We can safely now get files..
			System.IO.DirectoryInfo d	= new System.IO.DirectoryInfo(MainPath + "\\" + From_FolderID);
			// GetFiles without options returns only files directly in the source folder;
			// subfolders are not copied.
			System.IO.FileInfo [] f		= d.GetFiles();

			// Now, we are ready to copy...
			try
			{
				for(int i = 0; i < f.Length; i++)
				{
					// CopyTo does not overwrite, so a same-named file in the target throws. The
					// catch returns false, and files copied before it stay in place.
					f[i].CopyTo(MainPath + "\\" + To_FolderID + "\\" + f[i].Name);
				}

				// The query runs only after every file has copied. If a copy fails, no caption
				// rows are duplicated, and a failing query also yields false.
				if(QueryToDuplicate != "")
					CalvaTia.Data.AccessSP.Manual_Query(ConnectionString, QueryToDuplicate, null);
			}
			catch(System.Exception)
			{
				bRet			= false;
			}

			return bRet;
		}


		public static bool SingleFileCopy(string ConnectionString, string MainPath, string FileToCopy, string To_FolderID, string QueryToDuplicate, bool IgnoreErrors_IfSourcePathNoExist)
		{
			bool bRet					= true;
			string strFromFile			= FileToCopy;

			// Setup..
			if(MainPath.Length >= 1)
				MainPath				= MainPath.Substring(0, 1) + ":\\GarnoDorFiles";


			// Check paths...
			if(System.IO.Directory.Exists(MainPath) == false)					// Main Path
				throw new System.ApplicationException("The main path specified (" + MainPath + ") does not exist.");

			// FileToCopy is used as a full path and is not joined with MainPath.
			if(System.IO.File.Exists(strFromFile) == false)
			{
				if(IgnoreErrors_IfSourcePathNoExist == true)
					return false;
				else
					throw new System.ApplicationException("The file '" + FileToCopy + "' does not exist.");
			}

			if(System.IO.Directory.Exists(MainPath + "\\" + To_FolderID) == false)		// To, create it...
				System.IO.Directory.CreateDirectory(MainPath + "\\" + To_FolderID);		// To Path


			// Now, we are ready to copy...
			try
			{
				System.IO.FileInfo f		= new System.IO.FileInfo(strFromFile);

				// Copies without overwriting; an existing file of the same name ends in the catch
				// and returns false.
				System.IO.File.Copy(strFromFile, MainPath + "\\" + To_FolderID + "\\" + f.Name);

				if(QueryToDuplicate != "")
					CalvaTia.Data.AccessSP.Manual_Query(ConnectionString, QueryToDuplicate, null);
			}
			catch(System.Exception)
			{
				bRet			= false;
			}

			return bRet;
		}
	}
}
