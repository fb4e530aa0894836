using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

using CalvaTia.Text;
using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Files is a central location to deal with file operations related to the WO system.
	/// All information is exposed as public members and all error catches are left to the consumer.
	/// </summary>
	public class Files
	{
		private string dbString;
		private string strUserName;
		private string MAPPED_DRIVE;
		private long loadedPicID;
		private long loadedEstID;
		private bool isDirty;
		private ArrayList ext;

        /// <summary>
        /// Determine whether Files object should use Labor Kit files as source. If false, looks at WO Estimates
        /// directories as source. Default is false.
        /// </summary>
        public bool LaborKitMode;

        /// <summary>
        /// When an update occurs via SaveInfo, this event should be raised.
        /// </summary>
        public event GeneralDelegate Updated_Record;

        /// <summary>
        /// When a delete occurs, this event should be raised.
        /// </summary>
        public event GeneralDelegate Deleted_Record;
        
        private string loadedFileName = "";
		private string loadedCaption = "";

		private string strFileDir = "";

		/// <summary>
		/// Pass in the parameters to connect.  OK if you don't specify a Username.
		/// </summary>
		/// <param name="ConnectionString">Current connection string.</param>
		/// <param name="Username">Current user logged in.</param>
		public Files(string ConnectionString, string Username, string Mapped_Drive_Location)
		{
			dbString = ConnectionString;
			strUserName = Username;
			MAPPED_DRIVE = Mapped_Drive_Location;
			// A UNC path such as "\\server\share" is kept as given apart from a trailing
			// backslash. Anything else is cut to its first character and made a drive root, so
			// "e:\foo" becomes "e:\". The Length check keeps Substring(0,2) in range for
			// one-character input.
			if(MAPPED_DRIVE.Length > 1 && MAPPED_DRIVE.Substring(0,2) == "\\\\")
			{
				// length if it's a LAN resource
				// don't touch it besides validate that it ends with a '\'
				if(MAPPED_DRIVE.Substring(MAPPED_DRIVE.Length-1,1) != "\\")
					MAPPED_DRIVE += "\\";
			}
			else
			{
				// === change to local file system
				MAPPED_DRIVE = TextFuncs.Left(MAPPED_DRIVE,1);
				MAPPED_DRIVE += ":\\";
			}

			ext = new ArrayList();
			ext.Add("*.BMP");
			ext.Add("*.JPG");
			ext.Add("*.GIF");
			ext.Add("*.TIF");
		}

		/// <summary>
		/// Destroy everything found in this object to clear memory.
		/// </summary>
		public void DisposeEverything()
		{
			dbString = ""; dbString = null;
			strUserName = ""; strUserName = null;
			loadedFileName = ""; loadedFileName = null;
			loadedCaption = ""; loadedCaption = null;
			strFileDir = ""; strFileDir = null;
			if(ext != null) ext = null;
		}

		/// <summary>
		/// Retrieves an ArrayList of file names for pictures and optionally PDFs.
		/// To retrieve file and caption stuff, use other methods.
		/// </summary>
		/// <param name="WO_Estimate_ID">WO Estimate ID</param>
		/// <param name="IsPictures">If False, then it is assumed to be PDF</param>
		/// <returns>Collection of file names.</returns>
		private ArrayList GetFileNames(long WO_Estimate_ID, bool IsPictures, bool ShowAllFiles)
		{
			//===First, get the directory.
			strFileDir = Get_Directory(WO_Estimate_ID);
			FilesInDirectory fns = new FilesInDirectory();

			if(ShowAllFiles)
				return fns.GetAllFiles(strFileDir, "*.*");
			else
			{
				if(IsPictures)
					return fns.GetAllFiles(strFileDir, ext);
				else
					return fns.GetAllFiles(strFileDir, ext, true);
			}
		}
		private ArrayList GetFileNames(long WO_Estimate_ID, bool IsPictures)
		{
			return GetFileNames(WO_Estimate_ID, IsPictures, false);
		}

		/// <summary>
		/// Gets the actual directory includes slash at the end. Example: "H:\\EBISFILES\\7654\\"
		/// </summary>
		public string Get_Directory(long WO_Estimate_ID)
		{
			// Labour kits and WO estimates share one parent folder, and the "L" prefix keeps equal
			// IDs apart. With drive "H:\" and ID 7654, kit mode gives "H:\GarnoDorFiles\L7654\"
			// and WO mode gives "H:\GarnoDorFiles\7654\".
			if(this.LaborKitMode)
				return MAPPED_DRIVE + "GarnoDorFiles\\L" + WO_Estimate_ID.ToString() + "\\";
			else
				return MAPPED_DRIVE + "GarnoDorFiles\\" + WO_Estimate_ID.ToString() + "\\";
		}

		/// <summary>
		/// Lists picture information for the specified WO Estimate ID.
		/// </summary>
		/// <param name="WO_Estimate_ID">WO_Estimate_ID</param>
		/// <returns>DataTable of picture information, including file names and caption.</returns>
		public DataTable ListPictureInfo(long WO_Estimate_ID)
		{
			return ActualListInfo(WO_Estimate_ID, true);
		}

		/// <summary>
		/// Lists PDF information for the specified WO Estimate ID.
		/// </summary>
		/// <param name="WO_Estimate_ID">WO Estimate ID</param>
		/// <returns>DataTable of PDF information, including file names and caption.</returns>
		public DataTable ListFileInfo(long WO_Estimate_ID)
		{
			return ActualListInfo(WO_Estimate_ID, false);
		}

		private DataTable ActualListInfo(long WO_Estimate_ID, bool IsPicture)
		{
			// ==== Create the datatable of file names without captions.
			DataTable dt = new DataTable("PictureInfo");
			dt.Columns.Add("FileName",Type.GetType("System.String"));
			dt.Columns.Add("Caption",Type.GetType("System.String"));

			string fileNameRelative = "";
			ArrayList allfiles = GetFileNames(WO_Estimate_ID,IsPicture);
			for(int i=0; i<allfiles.Count; i++)
			{
				DataRow dr = dt.NewRow();
				// strFileDir was set as a side effect of GetFileNames above, so that call must
				// come first. Example: "H:\GarnoDorFiles\7654\a.jpg" becomes "a.jpg", the form
				// captions are stored and looked up under.
				fileNameRelative = allfiles[i].ToString().Replace(strFileDir,"");
				dr[0] = fileNameRelative;
				dr[1] = this.GetFileCaption(WO_Estimate_ID,fileNameRelative);

				dt.Rows.Add(dr);
			}
			allfiles = null;
			return dt;
		}

		private string GetFileCaption(long WO_Estimate_ID, string FileName)
		{
			string ret = "";
			SqlCommand myCmd = new SqlCommand();
			
			myCmd.Parameters.Add("@fid", WO_Estimate_ID);
			myCmd.Parameters.Add("@filename", FileName);

			if(this.LaborKitMode)
				ret = AccessSP.String_SP(dbString, "Kits_Labor_Pics_GetFileCaption", myCmd);
			else
				ret = AccessSP.String_SP(dbString, "WO_Pics_GetFileCaption", myCmd);

			myCmd.Dispose(); myCmd = null;
			return ret;
		}

		/// <summary>
		/// Adds a new record to the WO_Pics table. This method can be used if saving a line is not desired.
		/// GOTCHA: Be sure the file already exists, as this method does not check for existence.
		/// </summary>
		/// <param name="WO_Estimate_ID">FID</param>
		/// <param name="FileName">Filename</param>
		/// <param name="Caption">Caption</param>
		/// <returns>ID of record.</returns>
		public long AddNewRecord(long WO_Estimate_ID, string FileName, string Caption)
		{
			long ret = 0;
			SqlCommand myCmd = new SqlCommand();
			
			myCmd.Parameters.Add("@fid", WO_Estimate_ID);
			myCmd.Parameters.Add("@filename", FileName);
			myCmd.Parameters.Add("@caption", Caption);

			if(this.LaborKitMode)
				ret = AccessSP.NonQuery_ReturnIdentity(dbString, "Kits_Labor_Pics_Insert", myCmd);
			else
				ret = AccessSP.NonQuery_ReturnIdentity(dbString, "WO_Pics_Insert", myCmd);
			
			myCmd.Dispose(); myCmd = null;
			return ret;
		}

		/// <summary>
		/// Loads an existing caption record.
		/// </summary>
		/// <param name="WO_Estimate_ID">WO Estimate ID (FID in WO_Pics table)</param>
		/// <param name="FileName">File Name of picture.</param>
		public void LoadCaptionInfo(long WO_Estimate_ID, string FileName)
		{
			//---Save any files first
			this.SaveInfo();

			// SaveInfo above writes any pending edits of the previous record before these fields
			// are overwritten. The reset also means a lookup that finds nothing leaves PrimaryKey
			// at 0 and keeps the requested FileName, so a later edit plus SaveInfo inserts a new
			// record instead of updating one.
			this.loadedPicID = 0;
			this.loadedEstID = WO_Estimate_ID;
			this.loadedCaption = "";
			this.loadedFileName = FileName;
			this.isDirty = false;

			SqlCommand myCmd = new SqlCommand();
			
			myCmd.Parameters.Add("@fid", WO_Estimate_ID);
			myCmd.Parameters.Add("@filename", FileName);

			DataTable dt;

			if(this.LaborKitMode)
				dt = AccessSP.Table_SP(dbString, "Kits_Labor_Pics_SelectFromFileName", myCmd);
			else
				dt = AccessSP.Table_SP(dbString, "WO_Pics_SelectFromFileName", myCmd);
			
			if(dt.Rows.Count > 0)
			{
				// something was returned from the query
				this.loadedEstID = WO_Estimate_ID;
				this.loadedPicID = Convert.ToInt64(dt.Rows[0]["id"]);
				this.loadedFileName = dt.Rows[0]["filename"].ToString();
				this.loadedCaption = dt.Rows[0]["caption"].ToString();
			}

			dt.Dispose(); dt = null; myCmd.Dispose(); myCmd = null;
		}

		/// <summary>
		/// If changes had been previously made, save those changes to database.
		/// </summary>
		public void SaveInfo()
		{
			// An empty FileName blocks the save even when edits are pending, and isDirty then
			// stays true.
			if(this.isDirty && this.FileName != "")
			{
				SqlCommand myCmd = new SqlCommand();

				// A PrimaryKey of 0 means LoadCaptionInfo found no row, so the record is inserted.
				// The returned identity is kept in loadedPicID, so later saves update that row.
				if(this.loadedPicID == 0)
				{
					this.loadedPicID = this.AddNewRecord(this.WO_Estimate_ID, this.FileName, this.Caption);
				}
				else
				{
					myCmd.Parameters.Add("@id", this.PrimaryKey);
					myCmd.Parameters.Add("@filename", this.FileName);
					myCmd.Parameters.Add("@caption", this.Caption);

					if(this.LaborKitMode)
						AccessSP.NonQuery(dbString, "Kits_Labor_Pics_Update", myCmd);
					else
						AccessSP.NonQuery(dbString, "WO_Pics_Update", myCmd);
				}
				// With no handler attached the event is null and the call throws. The empty catch
				// absorbs that and any handler exception, so notification never makes a save fail.
				try
				{
                    // Fire 'Updated_Record' event
                    Updated_Record();
				}
				catch(Exception){}
				myCmd.Dispose(); myCmd = null;

				this.isDirty = false;
			}
		}

		private void DeleteCaptionRecord(long WO_Estimate_ID, string FileName)
		{
			SqlCommand myCmd = new SqlCommand();
			
			myCmd.Parameters.Add("@fid", WO_Estimate_ID);
			myCmd.Parameters.Add("@filename", FileName);

			if(this.LaborKitMode)
				AccessSP.Manual_Query(dbString, @"DELETE FROM Kits_Labor_Pics WHERE fid = @fid AND filename = @filename", myCmd);
			else
				AccessSP.Manual_Query(dbString, @"DELETE FROM WO_Pics WHERE fid = @fid AND filename = @filename", myCmd);

			myCmd.Dispose(); myCmd = null;
		}

		/// <summary>
		/// Deletes a caption record from database based on primary key ID.
		/// </summary>
		/// <param name="ID">Primary Key. See PrimaryKey property.</param>
		public void DeleteCaptionRecord(long ID)
		{
            SqlCommand myCmd = new SqlCommand();
			
			myCmd.Parameters.Add("@id", ID);

			if(this.LaborKitMode)
				AccessSP.Manual_Query(dbString, @"DELETE FROM Kits_Labor_Pics WHERE id = @id", myCmd);
			else
				AccessSP.Manual_Query(dbString, @"DELETE FROM WO_Pics WHERE id = @id", myCmd);

			myCmd.Dispose(); myCmd = null;

            // Same guard as in SaveInfo, so a missing handler never turns a completed delete into
            // an error.
            try
            {
                // Fire 'Deleted_Record' event
                Deleted_Record();
            }
            catch (Exception) { }
		}

		/// <summary>
		/// After using LoadCaptionInfo, if a record was found, returns true.
		/// </summary>
		public bool DidFindRecord
		{
			get
			{
				if(this.loadedPicID == 0)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Returns whether changes (Filename or Caption) were made.
		/// </summary>
		public bool AreChanges
		{
			get{ return isDirty; }
		}

		/// <summary>
		/// Explicitly kills any changes that were made to current record for whatever reason.
		/// </summary>
		public void DoNotSave()
		{
			isDirty = false;
		}

		/// <summary>
		/// Returns the Mapped Drive used for the architecture.
		/// </summary>
		public string Mapped_Drive_Letter
		{
			get{ return MAPPED_DRIVE; }
		}

		/// <summary>
		/// Gets the primary key of the WO Pics table after table read.
		/// </summary>
		public long PrimaryKey
		{
			get{ return loadedPicID; }
		}

		/// <summary>
		/// Gets the loaded WO Estimate ID.
		/// </summary>
		public long WO_Estimate_ID
		{
			get{ return loadedEstID; }
		}

		/// <summary>
		/// Filename of current loaded picture.
		/// </summary>
		public string FileName
		{
			get{ return loadedFileName; }
			set{ loadedFileName = value; isDirty = true; }
		}

		/// <summary>
		/// Full Directory + Filename of current loaded picture.
		/// </summary>
		public string FileName_FullPath
		{
			get{ return this.Get_Directory(this.WO_Estimate_ID)+this.FileName; }
		}

		/// <summary>
		/// Caption of current loaded picture.
		/// </summary>
		public string Caption
		{
			get{ return loadedCaption; }
			set{ loadedCaption = value; isDirty = true; }
		}

		/// <summary>
		/// Changes WO_Pics record from one ID to another (, i.e., changes item numbers).
		/// Only changes WO_Pics record (assuming record is found!). Does not change actual
		/// file behind the scenes.
		/// </summary>
		/// <param name="Current_WO_Estimate_ID">Current ID number</param>
		/// <param name="New_WO_Estimate_ID">New ID number to switch to.</param>
		public bool ChangeCaption_ItemNumber(long Current_WO_Estimate_ID, long New_WO_Estimate_ID, string FileName)
		{
			// Only the caption record moves, and only when the new item number exists. Otherwise
			// false is returned and nothing changes.
			if(Estimate.DoesItemNumberExist(dbString,New_WO_Estimate_ID))
			{
				SqlCommand myCmd = new SqlCommand();
				myCmd.Parameters.Add("@fid_old", Current_WO_Estimate_ID);
				myCmd.Parameters.Add("@fid_new", New_WO_Estimate_ID);
				myCmd.Parameters.Add("@filename", FileName);
				if(this.LaborKitMode)
					AccessSP.Manual_Query(dbString, @"UPDATE Kits_Labor_Pics SET fid = @fid_new WHERE fid = @fid_old AND filename = @filename", myCmd);
				else
					AccessSP.Manual_Query(dbString, @"UPDATE WO_Pics SET fid = @fid_new WHERE fid = @fid_old AND filename = @filename", myCmd);
				myCmd.Dispose(); myCmd = null;
				return true;
			}
			return false;
		}

		/// <summary>
		/// Copies file directly from any path.
		/// </summary>
		/// <param name="CurrentFullPath">Current Full Path (source)</param>
		/// <param name="WO_Estimate_ID">Estimate ID (destination)</param>
		/// <returns>Whether process succeeded.</returns>
		public bool CopyOverFile(string CurrentFullPath, long WO_Estimate_ID)
		{
			bool success = false;

			// A missing source file, an empty drive or an ID of 0 returns false without throwing.
			// Only I/O failures inside the try are rethrown.
			if(System.IO.File.Exists(CurrentFullPath) &&
				this.MAPPED_DRIVE != "" &&
				WO_Estimate_ID != 0)
			{
				try
				{
					// make sure directory exists, or else, DIE!
                    if (!System.IO.Directory.Exists(this.Get_Directory(WO_Estimate_ID)))
                    {
                        System.IO.Directory.CreateDirectory(this.Get_Directory(WO_Estimate_ID));
                    }
					// The destination name is the source's bare file name, and an existing file of
					// that name is overwritten.
					System.IO.File.Copy(CurrentFullPath, this.Get_Directory(WO_Estimate_ID) + FileInfo.ReturnJustFileName(CurrentFullPath), true);
					success = true;
				}
				catch(Exception e)
				{
					throw new ApplicationException(e.Message, e.InnerException);
				}
			} // end if
			
			return success;
		}

		/// <summary>
		/// Physically deletes a file from the directory and its record from the WO_Pics table.
		/// </summary>
		/// <param name="FileName">File to delete.</param>
		/// <param name="WO_Estimate_ID">WO Estimate ID</param>
		/// <returns>Whether process succeeded.</returns>
		public bool DeleteFile(string FileName, long WO_Estimate_ID)
		{
			string toKill = this.Get_Directory(WO_Estimate_ID) + FileName;
			try
			{
				// A missing file returns false and leaves the caption record alone. Otherwise the
				// file is deleted first, and the record is removed only if that delete did not
				// throw.
				if(System.IO.File.Exists(toKill))
				{
					System.IO.File.Delete(toKill);
					this.DeleteCaptionRecord(WO_Estimate_ID, FileName);
                    try
                    {
                        // Fire 'Deleted_Record' event
                        Deleted_Record();
                    }
                    catch (Exception) { }

					return true;
				}
				else
					return false;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Renames file on the file system level, including updating the database info.  File has
		/// to be currently loaded by LoadCaptionInfo method for this to work.
		/// </summary>
		/// <param name="NewFileName">New file name.</param>
		/// <returns>Whether process succeeded.</returns>
		public bool ChangeFileName(string NewFileName)
		{
			try
			{
				bool success = false;
				string fileNameOld = this.FileName;

				// did it copy?
				// === also, don't copy if new file was taken.
				if(!System.IO.File.Exists(this.Get_Directory(this.WO_Estimate_ID) + NewFileName))
				{
					// The check above keeps an existing file from being overwritten, and false is
					// returned with nothing changed. The old file is deleted only after the copy
					// succeeds. Setting FileName marks the record dirty, so the following SaveInfo
					// writes the new name to the loaded row.
					System.IO.File.Copy(this.Get_Directory(this.WO_Estimate_ID) + fileNameOld, this.Get_Directory(this.WO_Estimate_ID) + NewFileName, true);
					System.IO.File.Delete(this.Get_Directory(this.WO_Estimate_ID) + fileNameOld);

					this.FileName = NewFileName;
					this.SaveInfo();
					success = true;
				}
				return success;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Moves file to new Work Order.
		/// </summary>
		/// <param name="FileName">Filename to move.</param>
		/// <param name="Current_WO_Estimate_ID">Current WO Estimate ID</param>
		/// <param name="New_WO_Estimate_ID">New WO Estimate ID</param>
		public void MoveFileToNewItem(string FileName, long Current_WO_Estimate_ID, long New_WO_Estimate_ID)
		{
			try
			{
				// The file is moved before the record is repointed, so a failure while moving
				// leaves the record under the old ID.
				if(!this.CopyOverFile(this.Get_Directory(Current_WO_Estimate_ID) + FileName, New_WO_Estimate_ID))
					return;
				System.IO.File.Delete(this.Get_Directory(Current_WO_Estimate_ID) + FileName);

				string query = "";
				if(this.LaborKitMode)
					query = "UPDATE Kits_Labor_Pics SET fid = @fid WHERE fid = @old_fid AND filename = @filename";
				else
					query = "UPDATE WO_Pics SET fid = @fid WHERE fid = @old_fid AND filename = @filename";

				SqlCommand myCmd = new SqlCommand();
				myCmd.Parameters.Add("@fid", New_WO_Estimate_ID);
				myCmd.Parameters.Add("@old_fid", Current_WO_Estimate_ID);
				myCmd.Parameters.Add("@filename", FileName);

				AccessSP.Manual_Query(dbString, query, myCmd);

				myCmd.Dispose(); myCmd = null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Copies all Labor Kit picture and records to their respecitve work order. This method will duplicate files if directory
		/// exists.
		/// </summary>
		/// <param name="WO_Estimate_ID">WO Estimate ID to copy to.</param>
		/// <param name="Kit_Labor_Indiv_ID">Labor Kit Individual ID to copy from.</param>
		/// <returns>Whether process succeeded or not.</returns>
		public static bool BatchCopyAll_ToWorkOrder(string ConnectionString, string MAPPED_DRIVE, long WO_Estimate_ID, long Kit_Labor_Indiv_ID)
		{
			bool success = true;
			// LaborKitMode chooses both the directory and the table, so source and destination
			// each need their own instance in the opposite mode.
			Files f_Source = new Files(ConnectionString, "", MAPPED_DRIVE);
			Files f_Dest = new Files(ConnectionString, "", MAPPED_DRIVE);
			f_Source.LaborKitMode = true;
			f_Dest.LaborKitMode = false;

			string just_filename = "";
			string source_full_path = "";
			string dest_full_path = "";

			// ShowAllFiles is true here, so every file in the kit folder is copied, not only
			// pictures.
			ArrayList all_source_files = f_Source.GetFileNames(Kit_Labor_Indiv_ID, false, true);
			for(int i=0; i<all_source_files.Count; i++)
			{
				just_filename = CalvaTia.FileIO.FileInfo.ReturnJustFileName(all_source_files[i].ToString());
				// This instance is never edited, so the SaveInfo inside LoadCaptionInfo finds
				// nothing to write. Caption stays empty when the file has no record.
				f_Source.LoadCaptionInfo(Kit_Labor_Indiv_ID, just_filename);
				// A failure on one file marks the batch unsuccessful but does not stop the
				// remaining files.
				try
				{
					source_full_path = f_Source.FileName_FullPath;
					dest_full_path = f_Dest.Get_Directory(WO_Estimate_ID) + just_filename;
					if(! System.IO.Directory.Exists(f_Dest.Get_Directory(WO_Estimate_ID)) )
						System.IO.Directory.CreateDirectory(f_Dest.Get_Directory(WO_Estimate_ID));
					System.IO.File.Copy(source_full_path, dest_full_path, true);
					// A new record is always inserted, so running the copy twice gives each file a
					// second caption row, while the file itself is overwritten.
					f_Dest.AddNewRecord(WO_Estimate_ID, just_filename, f_Source.Caption);
				}
				catch(Exception)
				{	success = false;	}
			}

			just_filename = ""; just_filename = null;
			source_full_path = ""; source_full_path = null;
			dest_full_path = ""; dest_full_path = null;
			f_Source.DisposeEverything();
			f_Dest.DisposeEverything();
			all_source_files = null;
			return success;
		}


		/// <summary>
		/// Copies all WO picture and records to their respecitve Labor Kit individual. This method will duplicate files if directory
		/// exists.
		/// </summary>
        /// <param name="MAPPED_DRIVE">Mapped drive letter (e:\)</param>
		/// <param name="WO_Estimate_ID">Work order estimate id.</param>
		/// <param name="Kit_Labor_Indiv_ID">Kit Labor Individual ID.</param>
		/// <returns>Whether process succeeded or not.</returns>
		public static bool BatchCopyAll_ToLaborKit_FromWorkOrder(string ConnectionString, string MAPPED_DRIVE, long WO_Estimate_ID, long Kit_Labor_Indiv_ID)
		{
			bool success = true;
			Files f_Dest = new Files(ConnectionString, "", MAPPED_DRIVE);
			Files f_Source = new Files(ConnectionString, "", MAPPED_DRIVE);
			f_Dest.LaborKitMode = true;
			f_Source.LaborKitMode = false;

			string just_filename = "";
			string source_full_path = "";
			string dest_full_path = "";

			// Same flow as BatchCopyAll_ToWorkOrder with the modes swapped. Every file in the WO
			// folder is copied into the kit folder.
			ArrayList all_source_files = f_Source.GetFileNames(WO_Estimate_ID, false, true);
			for(int i=0; i<all_source_files.Count; i++)
			{
				just_filename = CalvaTia.FileIO.FileInfo.ReturnJustFileName(all_source_files[i].ToString());
				f_Source.LoadCaptionInfo(WO_Estimate_ID, just_filename);
				try
				{
					source_full_path = f_Source.FileName_FullPath;
					dest_full_path = f_Dest.Get_Directory(Kit_Labor_Indiv_ID) + just_filename;
                    if (!System.IO.Directory.Exists(f_Dest.Get_Directory(Kit_Labor_Indiv_ID)))
                    {
                        System.IO.Directory.CreateDirectory(f_Dest.Get_Directory(Kit_Labor_Indiv_ID));
                    }
					System.IO.File.Copy(source_full_path, dest_full_path, true);
					f_Dest.AddNewRecord(Kit_Labor_Indiv_ID, just_filename, f_Source.Caption);
				}
				catch(Exception)
				{	success = false;	}
			}

			just_filename = ""; just_filename = null;
			source_full_path = ""; source_full_path = null;
			dest_full_path = ""; dest_full_path = null;
			f_Source.DisposeEverything();
			f_Dest.DisposeEverything();
			all_source_files = null;
			return success;
		}
	}
}
