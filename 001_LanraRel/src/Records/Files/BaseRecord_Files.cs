/*
 * Links rows of a file table to files kept on disk, with one folder per related record under a
 * drive or UNC root. The constructor normalises that root, gives the BaseRecord base class the
 * table and the columns for file name, caption and link, and sets navigation on file name plus
 * linked ID. It also hooks the base class events, so every load refreshes the current ID and the
 * navigation values. Instance methods load, add, rename, move and delete one record and keep its
 * file in step, and every path they use comes from Get_Directory. Static helpers copy folders or
 * single files and build INSERT…SELECT text that copies captions from one related ID to another.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using LanraRel;
using CalvaTia.FileIO;
using System.Collections;
using CalvaTia.Records;
using CalvaTia.Data;
using CalvaTia.Text;
using FileInfo = System.IO.FileInfo;

namespace LanraRel.Records.Files
{
	public class BaseRecord_Files:BaseRecord
	{
		private string strUniqueID;
		/// <summary>
		/// Wildcard patterns for picture extensions. They filter folder listings, and with "*."
		/// removed they decide in FileNameIsPhoto whether a file counts as a photo.
		/// </summary>
		private ArrayList ext;
		public string MAPPED_DRIVE;
		private Enum_Files_Types eType;
		/// <summary>
		/// Folder placed between the root and the per-record folders; setting it to an empty string
		/// drops it from Get_Directory.
		/// </summary>
		public string SUB_FOLDER = "GarnoDorFiles";
		
		private string strTableName = "";
		private string strCaptionFieldName = "";
		private string strLinkedField = "";
		private string strFileNameField = "";
		private string strNotPicField = "";

		public BaseRecord_Files(string ConnectionString, string Mapped_Drive_Location, string UniqueString, Enum_Files_Types e, 
			string TableName, string CaptionFieldName, string LinkedFieldName, string FileNameField, string NotPicFieldName):base()
		{
			strUniqueID = UniqueString;
			eType = e;
			strTableName = TableName;
			strCaptionFieldName = CaptionFieldName;
			strLinkedField = LinkedFieldName;
			strFileNameField = FileNameField;
			strNotPicField = NotPicFieldName;
			MAPPED_DRIVE = Mapped_Drive_Location;
			
			// A root starting with two backslashes is kept and given a trailing backslash. Any
			// other value keeps only its first character plus ":\", so "F:" and "F:\Data" both
			// become "F:\".
			if(MAPPED_DRIVE.Length > 1 && MAPPED_DRIVE.Substring(0,2) == @"\\")	//if we need to detect if it is a UNC path.
			{
				if(MAPPED_DRIVE.Substring(MAPPED_DRIVE.Length-1,1)!= "\\")
					MAPPED_DRIVE +=	"\\";
			}
			else
			{
				MAPPED_DRIVE = TextFuncs.Left(MAPPED_DRIVE,1);
				MAPPED_DRIVE += ":\\";
			}
			ext = new ArrayList();
			ext.Add("*.BMP");
			ext.Add("*.JPG");
			ext.Add("*.GIF");
			ext.Add("*.TIF");
			
			this.Set_ConnectionString(ConnectionString);
			base.AddColumnName_Important(strFileNameField);
			base.AddColumnName_Important(strCaptionFieldName);
			base.AddColumnName_NoAutoSet("fid");	//will be added later on in the queries.

			//Setup the Base Record to Allow Navigation - id identity
				base.Set_ForNavigation(strTableName,strFileNameField,NavigationFieldType.StringType, strLinkedField, NavigationFieldType.IntType);
			
			//Adding Extra WHERE statements is possible.
				if(NotPicFieldName != "")
					if(eType == Enum_Files_Types.Files)
						base.Set_ForNavigation_ExtraWhere(NotPicFieldName + " = 1");
					else if(eType == Enum_Files_Types.Pictures)
						base.Set_ForNavigation_ExtraWhere(NotPicFieldName + " = 0");

			// The base class raises navigation with an int, which is widened and loaded as a
			// primary key; Loaded_Record then updates the navigation values.
			base.Navigate_ToRecord += new GeneralDelegate_Int(BaseRecord_Files_Navigate_ToRecordInt);
			base.Loaded_Record += new CalvaTia.Records.GeneralDelegate(Event_Loaded_Record);
		}

		/// <summary>
		/// Clears the file-name navigation value and keeps only the linked ID, so navigation
		/// restarts from that ID alone.
		/// </summary>
		public void Set_ForNavigation_CurrentID(long ID)
		{
			nav_CurrentFieldValue1 = "";
			nav_CurrentFieldValue2 = ID.ToString();
		}
		public void DisposeEverything()
		{
			strUniqueID = "";	strUniqueID = null;
			MAPPED_DRIVE = "";	MAPPED_DRIVE = null;
		}
		/// <summary>
		/// All lists every file; Pictures lists files that match ext; any other type passes ext
		/// with a third argument of true.
		/// </summary>
		private ArrayList Get_FileNames(long relatedID)
		{
			string FullPath = this.Get_Directory(relatedID);
			FilesInDirectory fi = new FilesInDirectory();
			if(this.eType == Enum_Files_Types.All)
				return fi.GetAllFiles(FullPath, "*.*");
			else if(this.eType == Enum_Files_Types.Pictures)
				return fi.GetAllFiles(FullPath, ext);
			else
				return fi.GetAllFiles(FullPath, ext, true);
		}

		/// <summary>
		/// The folder is the drive, the optional sub folder, then the unique prefix joined to the
		/// ID with no separator, so "P" and 12 give "F:\GarnoDorFiles\P12\".
		/// </summary>
		public string Get_Directory(long relatedID)
		{
			//Check Case - \\x\GarnoDorFiles
			// This only happens if the oriignal dos path was F:\ and the MAppedDrive was therefore F:
			// Since this is a submit path it will try to create a directory F:.
			if(SUB_FOLDER == "")
				return MAPPED_DRIVE + this.strUniqueID + relatedID.ToString() + "\\";
			else
				return MAPPED_DRIVE + this.SUB_FOLDER + @"\"  + this.strUniqueID + relatedID.ToString() + "\\";
		}

		public DataTable List_Info(long relatedID)
		{
			//This is meant to act as a wrapper function to the ActualListInfo()
			return ActualListInfo(relatedID);
		}
		/// <summary>
		/// The table is named FileInfo for the Files type and PictureInfo for any other, including
		/// All. Each file found gets one row with its bare name and a caption read from the
		/// database, so the database is queried once per file.
		/// </summary>
		private DataTable ActualListInfo(long relatedID)
		{
			/* ACTUALLY LISTS ALL THE FILES.
			**		NOTE: THIS FUNCTION IS CALLED BY LIST_INFO().
			*/

			// DETERMINE NEW TABLE NAME
				string TableName = "";
				if(this.eType == Enum_Files_Types.Files)
					TableName = "FileInfo";
				else
					TableName = "PictureInfo";

			DataTable dt = new DataTable(TableName);

			//Create Column
			dt.Columns.Add("FileName",System.Type.GetType("System.String"));
			dt.Columns.Add("Caption",System.Type.GetType("System.String"));
			string strFileName = "";
			string FullPath = this.Get_Directory(relatedID);

			ArrayList strList = this.Get_FileNames(relatedID);
			for(int i = 0;i<strList.Count; i++)
			{
				DataRow dr = dt.NewRow();
				// The folder prefix is removed by text replacement, so
				// "F:\GarnoDorFiles\P12\a.jpg" becomes "a.jpg". This depends on the listing
				// returning paths that begin with exactly the text Get_Directory builds.
				strFileName = strList[i].ToString().Replace(FullPath, "");
				// Rows are indexed by these enum values cast to int, so they must be the positions
				// of the FileName and Caption columns added above.
				dr[(int)EnumRowRecord_FileInfo.colFileName] = strFileName;
				dr[(int)EnumRowRecord_FileInfo.colFileCaption] = this.Get_FileCaption(relatedID, strFileName);
				dt.Rows.Add(dr);	//Place it into the Table
			} //end for
			
			strList = null;
			return dt;
		}

		/// <summary>
		/// Both values are put straight into the SQL text. The ID goes in as a number, and the file
		/// name goes inside quotes with each single quote doubled, so O'Neil.jpg becomes
		/// 'O''Neil.jpg'.
		/// </summary>
		private string Get_FileCaption(long relatedID, string FileName)
		{
			string q = "SELECT " + this.strCaptionFieldName + " FROM " +  this.strTableName + 
				" WHERE " + this.strLinkedField + " = @v1 AND " + this.strFileNameField + " = '@v2'";
			q = q.Replace("@v1", relatedID.ToString());
			q = q.Replace("@v2", FileName.Replace("'","''"));
			//Retrieve Only the Caption
			string strReturn = CalvaTia.Data.AccessSP.Manual_Query_String(base.Get_ConnectionString, q, null);
			q = "";	q = null;
			return strReturn;
		}
		#region Event Handlers
		private void BaseRecord_Files_Navigate_ToRecordInt(int val)
		{
				Load(Convert.ToInt64(val));
		}
		private void BaseRecord_Files_Navigate_ToRecord(long val)
		{
			Load(val);
		}
		/// <summary>
		/// Once a row loads, Loaded_ID and both navigation values are copied from it, so next and
		/// previous navigation starts from this record.
		/// </summary>
		private void Event_Loaded_Record()
		{
			Loaded_ID = this.PrimaryKey;
			nav_CurrentFieldValue1 = this.FileName;
			nav_CurrentFieldValue2 = this.Related_ID.ToString();
		}
		#endregion
		
		#region Actual Database Operations
		public void AddNew(long relatedID, string fileName, string caption)
		{
			AddNew(relatedID, fileName, caption, "");
		} //end function
		/// <summary>
		/// A related ID of 0 is refused unless an override value is given.
		/// </summary>
		public void AddNew(long relatedID, string fileName, string caption, string relatedField_Override)
		{
			if(relatedID == 0 && relatedField_Override == "")
			{
				throw new ApplicationException("relatedID cannot be set to 0");
			}
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tablename",SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@filename",SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@caption",SqlDbType.VarChar, 100);
			cmd.Parameters.Add("@related_id",SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@is_not_photo",SqlDbType.Bit, 1);
			cmd.Parameters.Add("@related_id_fieldname_override",SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@related_id_fieldvalue_override",SqlDbType.VarChar, 50);
			cmd.Parameters["@tablename"].Value = strTableName;
			cmd.Parameters["@filename"].Value = fileName;
			cmd.Parameters["@caption"].Value = caption;
			cmd.Parameters["@related_id"].Value = relatedID;
			
			// Only the last three characters decide this, so "a.JPG" is a photo while "a.jpeg"
			// ends in "peg" and is stored as not a photo.
			if(FileNameIsPhoto(fileName) == true)
			{
				cmd.Parameters["@is_not_photo"].Value = false;
			}
			else
			{
				cmd.Parameters["@is_not_photo"].Value = true;
			}
			// When the link column is not "fid", the procedure gets that column name and the
			// override value; otherwise both parameters are empty strings.
			if(this.strLinkedField != "fid")
			{
				cmd.Parameters["@related_id_fieldname_override"].Value = strLinkedField;
				cmd.Parameters["@related_id_fieldvalue_override"].Value = relatedField_Override;
			}
			else
			{
				cmd.Parameters["@related_id_fieldname_override"].Value = "";
				cmd.Parameters["@related_id_fieldvalue_override"].Value = "";
			}

			// FILES_INSERT returns the new identity, and loading it at once leaves this object
			// holding the row just inserted.
			long lngRec = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentityLONG(this.Get_ConnectionString,"FILES_INSERT", cmd);
			cmd.Dispose();	cmd = null;
			this.Load(lngRec);
		} //end function
		private bool FileNameIsPhoto(string fileName)
		{
			bool blnReturn = false;
			// For example "photo.JPG" gives "jpg", which matches "*.JPG" once lowercased and
			// stripped of "*.", so the loop stops with true.
			string ext = TextFuncs.Right(fileName, 3).ToLower();
			for(int i = 0; i < this.ext.Count && blnReturn == false; i++)
			{
				if(this.ext[i].ToString().ToLower().Replace("*.", "") == ext)
					blnReturn = true;
			} // end for
			return blnReturn;
		} //end function
		public void Load(long MainID, string fileName)
		{
			// The file name is quoted with single quotes doubled, as in Get_FileCaption, and the
			// linked ID is inlined as a number.
			string q = "SELECT * FROM " + strTableName + " WHERE " + strLinkedField + " = @val1 AND " + 
				strFileNameField + " = '@val2'";
			q = q.Replace("@val1", MainID.ToString());
			q = q.Replace("@val2", fileName.Replace("'", "''"));
			Actual_LoadInfo(false, q, null, false);
		}
		public void Load(long primaryKey)
		{
			// The primary key column is taken to be "id", as PrimaryKey also reads it.
			string q = "SELECT * FROM " + strTableName + " WHERE id = @val1";
			q = q.Replace("@val1", primaryKey.ToString());
			Actual_LoadInfo(false, q, null, false);
		}
		public void Save()
		{
			Actual_SaveInfo();
		}
		public void Delete()
		{
			this.Actual_Delete();
		}
		#endregion

		#region Getter/Setter Procedures
		public int PrimaryKey
		{
			get
			{
				return Int_Read("id");
			}
		}
		public long Related_ID
		{
			get
			{
				return Long_Read(this.strLinkedField);
			}
			set
			{
				Long_Write(this.strLinkedField, Convert.ToInt64(value));
			}
		}
		public string FileName
		{
			get
			{
				return String_Read(strFileNameField);
			}
			set
			{
				try{
					// The limit of 100 passed here matches the VarChar(100) size of @filename in
					// AddNew. A failure is rethrown with its message and inner exception only.
					String_Write(strFileNameField, value, 100);
				}
				catch(Exception ex){
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		public string FileName_FullPath
		{
			get
			{
				// The folder for the current related ID plus the stored bare file name.
				return Get_Directory(this.Related_ID) + FileName;
			}
		}
		public string Caption
		{
			get
			{
				return String_Read(strCaptionFieldName);
			}
			set
			{
				try{
					String_Write(strCaptionFieldName, value);
				}
				catch(Exception ex){
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		#endregion
		
		#region Extra Procedures
		
		public void ChangeCaption_ItemNumber(long NewID)
		{
			//This assumes that the data is already loaded.
			Related_ID = NewID;
			Save();
		} //end function
		public bool CopyOverFile(string CurrentFullPath, long ID)
		{
			// Returns false without copying when the source is missing, the root is empty or ID is
			// 0. Otherwise it creates the target folder if needed and overwrites any file of the
			// same name.
			bool blnReturn = false;
			//Only process these if needed.
			if(File.Exists(CurrentFullPath) == true && MAPPED_DRIVE != "" && ID != 0)
			{
				try{
					
					if(Directory.Exists(Get_Directory(ID)) == false)
					{
						Directory.CreateDirectory(Get_Directory(ID));
					}
					File.Copy(CurrentFullPath, Get_Directory(ID) + 
						CalvaTia.FileIO.FileInfo.ReturnJustFileName(CurrentFullPath), true);
					blnReturn = true;
				}
				catch(Exception ex){
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
			return blnReturn;
		} //end function
		/// <summary>
		/// Removes the file and then the row. If the file is gone but a record was found, only the
		/// row is deleted. If neither exists it returns false.
		/// </summary>
		public bool DeleteFile()
		{
			string Full = this.Get_Directory(this.Related_ID) + this.FileName;
			try{
				if(File.Exists(Full))
				{
					File.Delete(Full);
					Delete();
					return true;
				}
				else if(this.Get_FoundRecord == true)
				{
					Delete();	//just delete from DB.
					return true;
				}
				else
					return false;
			}
			catch(Exception ex){
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}
		/// <summary>
		/// The new name must resolve inside the current folder. If a file with that name already
		/// exists, it returns false and changes nothing. Otherwise it copies the file, deletes the
		/// old one, and saves the row only after both steps succeed.
		/// </summary>
		public bool ChangeFileName(string NewFileName)
		{
			try{
				bool blnReturn = false;
				string strOldName = this.FileName;
				if(IsInsideDirectory(this.Get_Directory(this.Related_ID), NewFileName) == false)
					throw new ApplicationException("The file name '" + NewFileName + "' is not valid.");
				if(File.Exists(this.Get_Directory(this.Related_ID) + NewFileName) == false)
				{
					File.Copy(this.Get_Directory(this.Related_ID) + strOldName, 
						this.Get_Directory(this.Related_ID) + NewFileName, true);
					File.Delete(this.Get_Directory(this.Related_ID) + strOldName);
					FileName = NewFileName;
					Save();
					blnReturn = true;
				}
				return blnReturn;
			}
			catch(Exception ex)
			{
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		} //end function

		/// <summary>
		/// Both paths are made absolute, and the combined path must be strictly longer than the
		/// folder and start with the folder plus a separator, ignoring case. So "..\x.jpg" under
		/// "F:\G\P12\" resolves to "F:\G\x.jpg" and is rejected. An empty name resolves to the
		/// folder itself and fails the length test.
		/// </summary>
		private static bool IsInsideDirectory(string directory, string fileName)
		{
			string baseFull = Path.GetFullPath(directory);
			if(baseFull.EndsWith(Path.DirectorySeparatorChar.ToString()) == false)
				baseFull += Path.DirectorySeparatorChar;
			string full = Path.GetFullPath(Path.Combine(directory, fileName));
			return full.Length > baseFull.Length && full.StartsWith(baseFull, StringComparison.OrdinalIgnoreCase);
		}

		public void MoveFileToNewItem(long New_RelatedID)
		{
			try{
				// A skipped copy stops the move, so the source is kept and the row is not relinked.
				if(CopyOverFile(Get_Directory(this.Related_ID) + this.FileName, New_RelatedID) == false)
					return;
				// The order is copy, delete the source, then relink and save, so a failed save
				// leaves the file in the new folder while the row still points to the old one.
				File.Delete(Get_Directory(this.Related_ID) + this.FileName);
				this.Related_ID = New_RelatedID;
				Save();
			}
			catch(Exception ex){
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		} //end function
		/// <summary>
		/// Builds an INSERT…SELECT that copies every file name and caption row linked to CurrentID
		/// into new rows linked to NewID in the same table. Table and column names are inlined as
		/// given.
		/// </summary>
		public static string Get_QueryForDuplicatingCaptions(string TableName, string LinkedFieldName, string FileNameField,
			string CaptionFieldName, int CurrentID, int NewID)
		{
			string q = "";
			q = "INSERT INTO " + TableName + " (" + LinkedFieldName + ", " + FileNameField + ", " + CaptionFieldName + 
				" ) SELECT @NewID, " + FileNameField + ", " + CaptionFieldName +
				" FROM " + TableName + " WHERE " + LinkedFieldName + " = @CurrentID";
			q = q.Replace("@CurrentID", CurrentID.ToString());
			q = q.Replace("@NewID", NewID.ToString());
			return q;
		}

		/// <summary>
		/// Same copy across two tables; the link column name is used on both sides.
		/// </summary>
		public static string Get_QueryForDuplicatingCaptions(string TableName_From, 
			string FileNameField_From, string CaptionFieldName_From,
			int FieldValueID_From, string LinkedFieldName, 
			string TableName_To, string FileNameField_To, 
			string CaptionFieldName_To, int FieldValueID_To)
		{
			string q = "";
			q = "INSERT INTO " + TableName_To + " (" + LinkedFieldName + ", " + FileNameField_To + ", " + CaptionFieldName_To + 
				" ) SELECT @NewID, " + FileNameField_From + ", " + CaptionFieldName_From +
				" FROM " + TableName_From + " WHERE " + LinkedFieldName + " = @CurrentID";
			q = q.Replace("@CurrentID", FieldValueID_From.ToString());
			q = q.Replace("@NewID", FieldValueID_To.ToString());
			return q;
		}

		public static bool BatchCopy(string ConnectionString, string MainPath, string From_FolderID, string To_FolderID, string QueryToDuplicate)
		{
			return BatchCopy(ConnectionString, MainPath, From_FolderID, To_FolderID, QueryToDuplicate, false);
		}
		public static bool BatchCopy(string ConnectionString, string MainPath, string From_FolderID, string To_FolderID, 
			string QueryToDuplicate, bool IgnoreErrors_IfSourcePathNoExist)
		{
			//Intialize and Check 
			bool blnRtn = true;
			
			// Only a two-character root such as "F:" is turned into "F:\GarnoDorFiles"; longer
			// values are used as given, with folders joined by one backslash.
			if(MainPath.Length == 2)
			{
				//This should only happen is the MainPath does not use a MAPPED_DRIVE location.
				MainPath = MainPath.Substring(0,1) + @":\GarnoDorFiles";
			}

			// Unable to locate a \\Main Path
			if(Directory.Exists(MainPath) == false)
				throw new ApplicationException("The main path specified (" + MainPath + ") does not exist.");
			
			// Unable to locate any From_FolderID path.
			if(Directory.Exists(MainPath + @"\" + From_FolderID) == false)
			{
				if(IgnoreErrors_IfSourcePathNoExist == true)
					return false;	//abort this with no errors.
				else
					throw new ApplicationException("The sourch path specified (" + MainPath + @"\" + From_FolderID + ") does not exist.");
			}

			//Create To_FolderID directory if needed
			if(Directory.Exists(MainPath + @"\" + To_FolderID) == false)
			{
				Directory.CreateDirectory(MainPath + @"\" + To_FolderID);
			}

			// Actually Tranfer Directories
			DirectoryInfo di = new DirectoryInfo(MainPath + @"\" + From_FolderID);
			// Only files directly in the source folder are copied, not subfolders.
			FileInfo[] fi = di.GetFiles();
			// CopyTo without an overwrite flag throws when a target name exists. The method then
			// returns false, files already copied stay, and the query does not run.
			try{
			
				// QueryToDuplicate to accompany the directory transfer
				foreach (FileInfo fiCurr in fi)
					fiCurr.CopyTo(MainPath + @"\" + To_FolderID + @"\" + fiCurr.Name);
				
				// The duplicating query runs only after every file has copied.
				if(QueryToDuplicate != "")
					CalvaTia.Data.AccessSP.Manual_Query(ConnectionString, QueryToDuplicate, null);
			}
			catch(Exception)
			{
				blnRtn = false;
			}
			return blnRtn;
		} //end function
		public static bool SingleFileCopy(string ConnectionString, string MainPath, string FileToCopy, string To_FolderID, 
			string QueryToDuplicate, bool IgnoreErrors_IfSourcePathNoExist)
		{
			bool blnRtn = true;
			string From_FolderID = FileToCopy;
			// A UNC root loses its trailing backslash. Any other non-empty root is cut to its
			// drive letter plus ":\GarnoDorFiles", unlike BatchCopy, which rewrites only
			// two-character roots.
			if(MainPath.Length > 1 && MainPath.Substring(0,2) == @"\\")	//if we need to detect if it is a UNC path.
			{
				if(MainPath.Substring(MainPath.Length-1,1) == @"\")
					MainPath = MainPath.Substring(0, MainPath.Length-1);
			}
			else if(MainPath.Length >= 1)
			{
				MainPath = MainPath.Substring(0,1) + @":\GarnoDorFiles";	
			}
			
			// Unable to locate a \\Main Path
			if(Directory.Exists(MainPath) == false)
				throw new ApplicationException("The main path specified (" + MainPath + ") does not exist.");
			
			// Unable to locate any From_FolderID path.
			if(File.Exists(FileToCopy)==false)
			{
				if(IgnoreErrors_IfSourcePathNoExist == true)
					return false;	//abort this with no errors.
				else
					throw new ApplicationException("The file '" + FileToCopy + "' does not exist.");
			}

			//Create To_FolderID directory if needed
			if(Directory.Exists(MainPath + @"\" + To_FolderID) == false)
			{
				Directory.CreateDirectory(MainPath + @"\" + To_FolderID);
			}
			
			try{
				// FileToCopy is a full path of its own, not under MainPath; only its bare name is
				// used at the destination.
				FileInfo fi = new FileInfo(From_FolderID);
				File.Copy(From_FolderID, MainPath + @"\" + To_FolderID + @"\" + fi.Name);
			
				// QueryToDuplicate to accompany the directory transfer
				if(QueryToDuplicate != "")
					CalvaTia.Data.AccessSP.Manual_Query(ConnectionString, QueryToDuplicate, null);
			}
			catch(Exception)
			{
				blnRtn = false;
			}
			return blnRtn;
		} //end function
		/// <summary>
		/// Returns [has pictures, has other files] for the given fid, read from two counts sent in
		/// one batch. The column names fid and not_pic are fixed here, not taken from constructor
		/// settings, and any failure leaves both values false.
		/// </summary>
		public static bool[] HasMedia(string ConnectionString, string TableName, long UniqueID)
		{
			/* CALLED FROM OTHER APPLICATION.*/
			bool[] blnReturn = new Boolean[2];	//false == no photo, no files
			blnReturn[0] = false;
			blnReturn[1] = false;
			try{
				string q = "SELECT count(*) FROM " + TableName  + " WHERE fid = " + UniqueID.ToString() + " AND not_pic = 0; "
							+ "SELECT count(*) FROM " + TableName  + " WHERE fid = " + UniqueID.ToString() + " AND not_pic = 1";
				SqlCommand cmd = new SqlCommand();
				DataSet ds = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, q, cmd);
				cmd.Dispose();	cmd = null;

				if(Convert.ToInt32(ds.Tables[0].Rows[0][0]) > 0)
					blnReturn[0] = true;

				if(Convert.ToInt32(ds.Tables[1].Rows[0][0]) > 0)
					blnReturn[1] = true;

				ds.Dispose(); ds = null;
			}
			catch(Exception){
			}
			return blnReturn;
		}
		#endregion
	} //end class
} //end namespace
