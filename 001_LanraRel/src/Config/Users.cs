/*
 * Manages one row of the Users table through a DataSet and a SqlDataAdapter, and offers static
 * queries for user lists, logins and inspector checks. Every Load overload goes through LoadInfo,
 * which first saves pending edits of any row already loaded, then fills the DataSet by username
 * and, when asked or when the name is admin, builds a default row and inserts it at once. SaveInfo
 * acts only when IsDirty is set: it encrypts passwords marked for it when the encryption option is
 * on, writes changes through a command builder made from the adapter of the latest load, logs the
 * add or update, and passes a changed username to UpdateTables_ChangedUserName. Password checks
 * branch on the same option: encrypted mode decrypts stored values in code and compares them,
 * plain mode hands the password to stored procedures.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using LanraRel.Security;
using CalvaTia.Records;

namespace LanraRel.Config
{
	public partial class Users : LanraRel.Records.EBisGeneral_Record
	{
        /// <summary>
        /// Reset to false at the end of every LoadInfo.
        /// </summary>
        private bool bHasChangedInspectPass = false;

		/// <summary>
		/// Read once in Init from the Options_PassEncrypt procedure; it chooses between the
		/// decrypt-and-compare and stored-procedure login paths, and gates the encryption step in
		/// SaveInfo.
		/// </summary>
		private bool encryptedPasswords;
		/// <summary>
		/// SaveInfo encrypts the password column only when this is true, the option is on and the
		/// row's pass_encrypt flag is still false; SetPasswordsToEncrypt sets it and LoadInfo
		/// clears it.
		/// </summary>
		private bool isDirtyPassword;
		/// <summary>
		/// Same rule as isDirtyPassword, applied to inspect_password and inspect_pass_encrypt.
		/// </summary>
		private bool isDirtyInspectPassword;

        /// <summary>
        /// Username as of the last load or rename; SaveInfo compares it with the current Username
        /// to detect a rename, and an empty value (new row) suppresses rename propagation.
        /// </summary>
        private string strPrevUserName = "";
        /// <summary>
        /// Logged-in user written into Item_Delete_Log entries; Delete throws while it is empty.
        /// </summary>
        private string userNameAccessingRecord = "";

		/// <summary>
		/// Built without an accessing user, so Delete on this instance throws.
		/// </summary>
		public Users(string ConnectionString)
		{
			Init(ConnectionString, "");
		}

		public Users(string ConnectionString, string user)
		{
			Init(ConnectionString, user);
		}

		/// <summary>
		/// Has to run before any load: it creates the empty DataSet that LoadInfo fills, stores the
		/// connection string, reads the encryption option and hooks the two force-save delegates.
		/// </summary>
		private void Init(string ConnectionString, string user)
		{
			ds  = new DataSet();
            dbString = ConnectionString;

            userNameAccessingRecord = user;

            TableNameForPKeyGet = "Users";

			// Read once per instance, so a later change to the option is not seen by an existing
			// object.
			encryptedPasswords = CalvaTia.Data.AccessSP.Boolean_SP(dbString, "Options_PassEncrypt", null);

			// Both handlers are registered with base-class delegates named for force saving; they
			// reload by PrimaryKey and call SaveInfo.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Holds no statements, so the static checks that call it release nothing by doing so.
		/// </summary>
		public void DisposeEverything()
		{

		}

		//#################################
		//#           GENERAL             #
		//#################################
		private void ReloadInfoForForceSave()
		{
			// Goes through LoadInfo, which first saves any pending edits because a row is already
			// loaded.
			Load(this.PrimaryKey);
		}
		
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		public void Load(string val)
		{
			LoadInfo(0, val, false);
		}

		public void Load(string val, bool CreateIfNotExist)
		{
			LoadInfo(0, val, CreateIfNotExist);
		}

		/// <summary>
		/// The stored procedure receives an empty username here; the number itself is kept only as
		/// loadedValue.
		/// </summary>
		public void Load(long val)
		{
			LoadInfo(val, "", false);
		}

		public void Load(long val, bool CreateIfNotExist)
		{
			LoadInfo(val, "", CreateIfNotExist);
		}
		
		/// <summary>
		/// Shared by all Load overloads and AddNew. Only sval reaches the query; lval is only
		/// remembered. The flags FoundRecord, DidAdd and IsLoaded tell the caller what happened.
		/// </summary>
		private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
		{
			bool UpdatePerms = false;
			try
			{
				// Saving before Clear keeps edits to the previous row from being lost when one
				// object is reused for another user.
				if (this.IsLoaded == true)
				{
					SaveInfo();
					ds.Clear();
				}

                JustLoadedRecord();

				// A new adapter per load; SaveInfo builds its insert, update and delete commands
				// from this adapter's select, so da must come from the latest load.
				da = new SqlDataAdapter("", dbString);
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Users_Select";

				da.SelectCommand.Parameters.Add("@username", SqlDbType.NVarChar, 50, "username");
				da.SelectCommand.Parameters["@username"].Value = sval;

				try
				{
					da.Fill(ds);
				}
				catch (SqlException ex)
				{
					// The rethrow keeps the message and the SqlException's inner exception, but
					// not the SqlException itself.
					throw new ApplicationException(ex.Message,ex.InnerException);
				}

                IsLoaded = true;

				if (ds.Tables[0].Rows.Count == 0)
				{
                    // The comparison is case-insensitive, so the "Admin" passed by the login
                    // methods matches, and admin is created even when creation was not requested.
                    if (CreateIfNotExist == true || sval.ToLower() == "admin")
					{
                        strPrevUserName = "";
                        
                        // Columns 0 and 1 are skipped by the loop, and username is set just below.
                        // The admin row calls SetField with an extra true argument.
                        LanraRel.Records.SetFieldtoBlank sfb = new LanraRel.Records.SetFieldtoBlank();
                        DataRow c = ds.Tables[0].NewRow();

                        c["username"] = sval;

                        c["link_color_blue"] = true;
                        int i;

                        //set database column to the column i is in the loop and set it to blank
                        for (i = 2; i < ds.Tables[0].Columns.Count; i++)
                        {
                            if (sval.ToLower() == "admin")
                                sfb.SetField(ds, c, i, true);
                            else
                                sfb.SetField(ds, c, i);
                        }

                        // These fixed values are assigned after the blanking loop, so they replace
                        // whatever SetField put in those columns.
                        c["tech_noaddnametoservice"] = false;
                        c["does_integration"] = false;
                        c["ac_times_only"] = false;
                        c["is_disabled"] = false;
                        c["limit_caction_use"] = false;
                        c["view_timeclock_active"] = false;
                        c["allow_login_no_tclock"] = false;
						c["is_general_account"] = false;
                        c["log_stock_chgs"] = false;
                        c["upgrade_only_notify"] = true;
						c["default_manuf_number"] = false;
                        c["allow_login_no_tclock"] = false;
                        c["no_login_only"] = false;
                        c["wo_no_billing_info"] = false;
                        c["ro_no_billing_info"] = false;
                        c["noprnt_lb_ifnotcompleted"] = false;
						c["fuel_invoice_hide_costs"] = false;
						c["fuel_invoice_limit_to_truck"] = false;
                        c["wo_login_yes_only"] = false;
                        c["default_customer_review_mode"] = false;

                        c["warn_no_backup"] = false;
                        c["limit_wo_signoffs"] = false;

                        c["wo_techlog_delete"] = false;

                        c["mparts_doall_markup"] = false;

						c["tech_noaddnametoservice"] = false;
						
						// Admin gets extra rights on top of the defaults; upgrade_only_notify, set
						// true above, is turned back to false here.
						if (sval.ToLower() == "admin")
                        {
                            c["wo_pic_access"] = true;

                            c["password"] = "admin";
                            c["pwd_unlock"] = true;
                            c["view_prefs"] = true;
                            c["admin_menu"] = true;
                            c["upgrade_only_notify"] = false;

                            c["edit_currencies"] = true;                            
                            c["warn_no_backup"] = true;

                            c["upgrade_only_notify"] = false;
                            c["wo_hideallrates_rpts"] = false;
                            c["wo_no_view_timereport_cost"] = false;
                            c["wo_general_editwheninspect_nonvit"] = false;
                            c["ro_general_editwheninspect_nonvit"] = false;

                            c["wo_techlog_delete"] = true;
							
							// Set only for the admin row. The options call runs after the try
							// block, so it happens only once the insert succeeded.
							UpdatePerms = true;
						}

                        // The new row is saved at once as an insert: WillInsert makes SaveInfo
                        // hook OnRowUpdated and copy NewPKeyVal into the id column.
                        ds.Tables[0].Rows.Add(c);

						IsDirty = true;
						WillInsert = true;
						SaveInfo();
						FoundRecord = true;
						DidAdd = true;
					}
					else
					{
						// The table stays empty here, and SetPasswordsToEncrypt and Delete, which
						// index Rows[0], throw on this state.
						FoundRecord = false;						
					}
				}
				else
				{
					FoundRecord = true;
				}

				// Cleared after both a plain load and an insert so that the next LoadInfo or
				// SaveInfo does not write the row again.
				IsDirty = false;  
				// Zero for every load by name; CancelUpdate reloads with this value.
				loadedValue = lval;
			}
			catch(Exception ex)
			{
				// Every failure, including the ApplicationException above, is rewrapped with its
				// message and inner exception.
				throw new ApplicationException(ex.Message,ex.InnerException);
			}

			if (UpdatePerms == true)
				Options.Set_WhenStartingForFirstTime(dbString);

            // Baseline for rename detection in SaveInfo; the password dirty flags are cleared so a
            // fresh row is never re-encrypted without a new request.
            strPrevUserName = this.Username;
            bHasChangedInspectPass = false;

            isDirtyPassword = false;
            isDirtyInspectPassword = false;
		}

		/// <summary>
		/// Needs a loaded row. It marks each password whose encrypt flag is still false and saves;
		/// SaveInfo encrypts only when the option is on. With the option off the marks do nothing,
		/// and the save writes nothing because the row has no changes.
		/// </summary>
		public void SetPasswordsToEncrypt()
		{
            if (Convert.ToBoolean(ds.Tables[0].Rows[0]["pass_encrypt"]) == false)
            {
                isDirtyPassword = true;
                IsDirty = true;
            }

            if (Convert.ToBoolean(ds.Tables[0].Rows[0]["inspect_pass_encrypt"]) == false)
            {
                isDirtyInspectPassword = true;
                IsDirty = true;
            }

            SaveInfo();
		}

		public void SaveInfo()
		{
			// Without IsDirty the call does nothing, which LoadInfo relies on when it saves before
			// every reload.
			if (IsDirty == true)
			{
				// For any save except a delete, the aircraft-times-only flag forces Edit_Aircraft
				// on.
				if (WillDelete == false && Update_AircraftTimes_Only == true)
				{
					Edit_Aircraft = true;
				}

                string temp;
                // The pass_encrypt check stops double encryption. Example: option on, flag false,
                // password marked; the value is encrypted and the flag set to true, so a later
                // marked save skips this block.
                if (isDirtyPassword == true && encryptedPasswords == true && Convert.ToBoolean(ds.Tables[0].Rows[0]["pass_encrypt"]) == false)
				{
					temp = EBisEncryption.DoActualWork(true, Password, "ENCRYPTION_KEY_PLACEHOLDER");

                    ds.Tables[0].Rows[0]["password"] = temp;
                    ds.Tables[0].Rows[0]["pass_encrypt"] = true;
				}

                if (isDirtyInspectPassword == true && encryptedPasswords == true && Convert.ToBoolean(ds.Tables[0].Rows[0]["inspect_pass_encrypt"]) == false)
                {
                    temp = EBisEncryption.DoActualWork(true, InspectorPassword, "ENCRYPTION_KEY_PLACEHOLDER");

                    ds.Tables[0].Rows[0]["inspect_password"] = temp;
                    ds.Tables[0].Rows[0]["inspect_pass_encrypt"] = true;
                }
				// The builder derives the update commands from da.SelectCommand, so it must exist
				// before da.Update runs.
				SqlCommandBuilder builder = new SqlCommandBuilder(da);
			
				if (WillInsert == true)
				{
					// OnRowUpdated is hooked only for inserts, and its connection is kept in cn so
					// it can be closed after the update.
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
                    cn = builder.GetUpdateCommand().Connection;
				}

				// GetChanges returns null when no row changed, and then there is no database
				// write, rename or log entry.
				DataSet ds2 = ds.GetChanges();

				if (ds2 != null)
				{
					try
                    {
                        da.Update(ds2);
						DidSave = true;

						if (WillInsert == true)
						{
							// id is filled before AcceptChanges so the row ends unchanged and
							// carries its new key.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						ds.AcceptChanges();

						// Propagates a rename only for an existing row whose previous name was
						// non-empty. The baseline is updated so a second save does not repeat it.
						if (WillDelete == false && strPrevUserName != this.Username && strPrevUserName != "")
						{
							UpdateTables_ChangedUserName(dbString, strPrevUserName, this.Username);
                            strPrevUserName = this.Username;
						}

						if (WillDelete == false)
						{
							// "Added" is logged only for an insert with a non-empty username;
							// every other successful non-delete save, including an unnamed insert,
							// logs "Updated".
							if (WillInsert == true && Username != "")
							{
								LanraRel.Records.Item_Delete_Log.AddLog(dbString, userNameAccessingRecord, LanraRel.Records.Item_Delete_Type.UserSetup, "Added User Account: " + this.Username + " (ID = " + PrimaryKey.ToString() + ")");
							}
							else
							{
								LanraRel.Records.Item_Delete_Log.AddLog(dbString, userNameAccessingRecord, LanraRel.Records.Item_Delete_Type.UserSetup, "Updated User Account: " + this.Username + " (ID = " + PrimaryKey.ToString() + ")");
							}
						}
					}
					catch(DBConcurrencyException ex)
					{
						// Choice of path matches the exception message text. A zero-row update
						// calls ForceSave, a delete conflict throws the code string "db669", and
						// anything else throws with the message and stack trace.
						IsDirty = false;
						if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (ex.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" + ex.Message + "\r\n" + ex.StackTrace);							
							}
						}
					}
				}

                // Runs even when nothing changed, so the insert handler is always unhooked and cn
                // closed once WillInsert was set.
                if (WillInsert == true)
				{
					da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn.Close(); 
					WillInsert = false;
					DidInsert = true;
				}

				IsDirty = false;
			}
		}
		
		/// <summary>
		/// An empty name does nothing. An existing name is just loaded, because LoadInfo creates a
		/// row only when the lookup finds none.
		/// </summary>
		public void AddNew(string val)
		{
			if (val.Length > 0)
			{
                strPrevUserName = "";
				this.LoadInfo(0, val, true);
			}
		}

		/// <summary>
		/// Needs a loaded row and an accessing user. The log entry is written before the row is
		/// removed, so it remains even if the following save throws.
		/// </summary>
		public void Delete()
		{
			long temppKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			DidInsert = false;
			WillInsert = false;
            WillDelete = true;

            if (userNameAccessingRecord == "")
                throw new ApplicationException("must have logged in username to delete record.");

            string tempUserName = this.Username;

            LanraRel.Records.Item_Delete_Log.AddLog(dbString, userNameAccessingRecord, LanraRel.Records.Item_Delete_Type.UserSetup, "Removed User  Account: " + tempUserName + " (ID = " + PrimaryKey.ToString() + ")");

			// Delete marks the row so GetChanges includes it; WillDelete makes SaveInfo skip
			// rename propagation and logging.
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();
			IsDirty = false;
			DidDelete = true;
		}

		/// <summary>
		/// IsDirty is cleared first so the save that LoadInfo performs before reloading writes
		/// nothing and the edits are discarded.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			this.Load(this.loadedValue);
		}
		//#################################
		//#     SPECIAL FUNCTIONS         #
		//#################################

        public ArrayList ListAllUsers(string LocationID)
		{
			return ListAllUsers(dbString, LocationID);
		}

		public static ArrayList ListAllUsers(string ConnectionString, string LocationID)
		{
            return ListAllUsers(ConnectionString, LocationID, false);
		}

		public static ArrayList ListAllUsers(string ConnectionString, string LocationID, bool HideInactiveUsers)
		{
			string sql;

			if (LocationID.ToLower() == "all" || LocationID.Length == 0)
			{
				sql = "SELECT username FROM Users" + (HideInactiveUsers ? " WHERE is_disabled = 0" : "") + " ORDER BY username ASC";
			}
			else
			{
				sql = "SELECT username FROM Users WHERE (access_all_loc = 1 OR loc_id = @loc_id) " + (HideInactiveUsers ? " AND is_disabled = 0" : "") + " ORDER BY username ASC";
			}

			SqlDataAdapter sq = new SqlDataAdapter(sql, ConnectionString);
			sq.SelectCommand.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			sq.SelectCommand.Parameters["@loc_id"].Value = LocationID;
			DataSet dsTemp = new DataSet();
			sq.Fill(dsTemp);
			sq.Dispose();

            ArrayList RetVal = new ArrayList();
			for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
			{
                RetVal.Add(dsTemp.Tables[0].Rows[i][0].ToString());
			}

			dsTemp.Dispose();

			return RetVal;
		}
		public static DataTable ListAllUsers_DataTable(string ConnectionString, string LocationID)
		{
            return ListAllUsers_DataTable(ConnectionString, LocationID, false);
		}
		/// <summary>
		/// Same location rule as ListAllUsers, with the ID placed in the SQL text with its single
		/// quotes doubled.
		/// </summary>
		public static DataTable ListAllUsers_DataTable(string ConnectionString, string LocationID, bool HideDisabled)
		{
			string sql;

            if (HideDisabled == true)
            {
                if (LocationID.ToLower() == "all" || LocationID.Length == 0)
                {
                    sql = "SELECT username FROM Users WHERE is_disabled = 0 ORDER BY username ASC";
                }
                else
                {
                    sql = "SELECT username FROM Users WHERE is_disabled = 0 AND (access_all_loc = 1 OR loc_id = '" + LocationID.Replace("'", "''") + "') ORDER BY username ASC";
                }
            }
            else
            {
                if (LocationID.ToLower() == "all" || LocationID.Length == 0)
                {
                    sql = "SELECT username FROM Users ORDER BY username ASC";
                }
                else
                {
                    sql = "SELECT username FROM Users WHERE access_all_loc = 1 OR loc_id = '" + LocationID.Replace("'", "''") + "' ORDER BY username ASC";
                }
            }

            DataSet dsTemp = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, sql);

            DataTable Results = dsTemp.Tables[0];

			dsTemp.Dispose();
			return Results;
		}
		/// <summary>
		/// Passes the location ID to the Scheduler_ListUsersAndGroups procedure and returns its
		/// table.
		/// </summary>
		public static DataTable ListAllSchedulerUsersAndGroups(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			DataTable Results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Scheduler_ListUsersAndGroups", cmd);
			cmd.Dispose();
			cmd = null;

			return Results;
		}
		/// <summary>
		/// Lists only users who are not disabled and not flagged no_login_only, with no location
		/// filter.
		/// </summary>
		public static DataTable ListAllUsers_DataTable_ForLoginToSystem(string ConnectionString)
		{
            string sql;

            sql = "SELECT username FROM Users WHERE is_disabled = 0 AND no_login_only = 0 ORDER BY username ASC";

            DataSet dsTemp = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, sql);

            DataTable Results = dsTemp.Tables[0];

            dsTemp.Dispose();
            return Results;
		}

        /// <summary>
        /// General accounts are dropped only when HideDisabled is true; with false the queries
        /// match ListAllUsers_DataTable.
        /// </summary>
        public static DataTable ListAllUsers_DataTable_ActualUserNamesOnly(string ConnectionString, string LocationID, bool HideDisabled)
        {
            string sql;

            if (HideDisabled == true)
            {
                if (LocationID.ToLower() == "all" || LocationID.Length == 0)
                {
                    sql = "SELECT username FROM Users WHERE is_disabled = 0 AND is_general_account = 0 ORDER BY username ASC";
                }
                else
                {
                    sql = "SELECT username FROM Users WHERE is_disabled = 0 AND is_general_account = 0 AND (access_all_loc = 1 OR loc_id = '" + LocationID.Replace("'", "''") + "') ORDER BY username ASC";
                }
            }
            else
            {
                if (LocationID.ToLower() == "all" || LocationID.Length == 0)
                {
                    sql = "SELECT username FROM Users ORDER BY username ASC";
                }
                else
                {
                    sql = "SELECT username FROM Users WHERE access_all_loc = 1 OR loc_id = '" + LocationID.Replace("'", "''") + "' ORDER BY username ASC";
                }
            }

            DataSet dsTemp = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, sql);

            DataTable Results = dsTemp.Tables[0];

            dsTemp.Dispose();
            return Results;
        }

        // Validates that the user's and password match and the
        // account is not set already set to disabled.
        public bool IsUserPassValid(string Username, string Password)
        {
			// The encrypted branch returns from the decrypted comparison alone; an empty stored or
			// supplied password is a failure.
			if (encryptedPasswords == true)
			{
				string p = CalvaTia.Data.AccessSP.Manual_Query_String(dbString, "SELECT TOP 1 password FROM Users WHERE username = '" + Username.Replace("'", "''") + "'");

				if (p == "" || Password == "")
					return false;

				p = EBisEncryption.DoActualWork(false, p, "ENCRYPTION_KEY_PLACEHOLDER");

				if (p == Password)
					return true;
				else
					return false;				
			}

			bool RetVal;
			int IsAccountLocked;

			// Plain mode: Users_Login returns a first result set read as IsAccountLocked and a
			// second one read as a disabled flag.
			SqlConnection SQLConnection = new SqlConnection(dbString);

			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "Users_Login";
			cmd.CommandType = CommandType.StoredProcedure;
			SQLConnection.Open();
			cmd.Connection = SQLConnection;

			cmd.Parameters.Add("@username", SqlDbType.NVarChar, 50, "username");
			cmd.Parameters["@username"].Value = Username;

			cmd.Parameters.Add("@password", SqlDbType.NVarChar, 50, "password");
			cmd.Parameters["@password"].Value = Password;

			SqlDataReader dr = cmd.ExecuteReader();
            dr.Read();

            try
            {
                IsAccountLocked = Convert.ToInt32(dr[0]);

                // Admin with a zero first value passes without reading the second result set;
                // every other user is judged by the disabled flag.
                if (IsAccountLocked == 0 && Username.ToLower() == "admin")
                {
                    RetVal = true;
                }
                else
                {
                    dr.NextResult();
                    dr.Read();
                    bool IsAccountDisabled = dr.GetBoolean(0);

                    if (IsAccountDisabled == false)
                    {
                        RetVal = true;
                    }
                    else
                        RetVal = false;
                }
            }
            catch (InvalidOperationException)
            {
                // Reached when the first result has no row to read. For admin, a zero in the next
                // result set creates the admin row via LoadInfo and grants the login; everyone
                // else fails.
                if (Username.ToLower() == "admin")
                {
                    dr.NextResult();
                    dr.Read();
                    int IsAccountDisabled = Convert.ToInt32(dr[0]);

                    if (IsAccountDisabled == 0)
                    {
                        this.LoadInfo(0, "Admin", true);
                        RetVal = true;
                    }
                    else
                        RetVal = false;
                }
                else
                    RetVal = false;
            }

			dr.Close();
			cmd.Dispose();
			SQLConnection.Close();
			SQLConnection.Dispose();
			return RetVal;
        }

        /// <summary>
        /// Passes the user, IP address and unlocking password to Users_UnlockUsersLogin and returns
        /// the string it produces.
        /// </summary>
        public static string UnlockUserAccount(string dbString, string ForUser, string AdminPassword, string IPAddress)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@ip_address", SqlDbType.VarChar, 25);
            cmd.Parameters.Add("@unlock_user_password", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = ForUser;
            cmd.Parameters["@ip_address"].Value = IPAddress;
            cmd.Parameters["@unlock_user_password"].Value = AdminPassword;

            string Results = CalvaTia.Data.AccessSP.String_SP(dbString, "Users_UnlockUsersLogin", cmd);
            cmd.Dispose();
            cmd = null;

            return Results;
        }

        /// <summary>
        /// When Users_AnyAccounts reports zero, the admin row is created first so a first login has
        /// an account to match.
        /// </summary>
        public DataTable IsUserPassValid_v2(string Username, string Password, string IPAddress)
        {
            SqlCommand cmdCheckForAny = new SqlCommand();
            int AnyAccounts = CalvaTia.Data.AccessSP.Int_SP(dbString, "Users_AnyAccounts", cmdCheckForAny);
            cmdCheckForAny.Dispose();
            cmdCheckForAny = null;

            if (AnyAccounts == 0)
            {
                this.LoadInfo(0, "Admin", true);
            }

			// Stays empty in plain mode. In encrypted mode it becomes "ok" or "fail" from the
			// comparison in code and is passed to Users_Login_v2, whose table is returned
			// unchanged.
			string encryptedPasswordStatus = "";
			if (encryptedPasswords == true)
			{
				encryptedPasswordStatus = "fail";

				string p = "";

				DataTable Results = CalvaTia.Data.AccessSP.Manual_Query_DataSet(dbString, "SELECT TOP 1 id, password FROM Users WHERE username = '" + Username.Replace("'", "''") + "'").Tables[0];
				if (Results.Rows.Count != 0)
					p = Results.Rows[0]["password"].ToString();

				if (p == "" || Password == "")
				{
					encryptedPasswordStatus = "fail";
				}
				else
				{
					p = EBisEncryption.DoActualWork(false, p, "ENCRYPTION_KEY_PLACEHOLDER");

					if (p == Password)
						encryptedPasswordStatus = "ok";
					else
						encryptedPasswordStatus = "fail";
				}
			}

			SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@password", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@ip_address", SqlDbType.VarChar, 25);
			cmd.Parameters.Add("@encrypted_result", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = Username;
            cmd.Parameters["@password"].Value = Password;
            cmd.Parameters["@ip_address"].Value = IPAddress;
			cmd.Parameters["@encrypted_result"].Value = encryptedPasswordStatus;

            DataTable dtAllExec = CalvaTia.Data.AccessSP.Table_SP(dbString, "Users_Login_v2", cmd);

            cmd.Dispose();
            cmd = null;

            return dtAllExec;
        }

        /// <summary>
        /// Loads the user with a full record and compares InspectorPassword with the given text;
        /// the account must be a tech inspector and not disabled.
        /// </summary>
        public static bool IsTechInspector(string ConnectionString, string UserName, string Password)
        {
            bool RetVal = false;

            Users user = new Users(ConnectionString, UserName);
            user.Load(UserName);

            if (user.Inspector_Technician == true && user.InspectorPassword == Password && user.AccountIsDisabled == false)
            {
                RetVal = true;
            }
            else
                RetVal = false;

            user.DisposeEverything();
            user = null;

            return RetVal;
        }

        /// <summary>
        /// Same as the overload above but without a password check.
        /// </summary>
        public static bool IsTechInspector(string ConnectionString, string UserName)
        {
            bool RetVal = false;

            Users user = new Users(ConnectionString, UserName);
            user.Load(UserName);

            if (user.Inspector_Technician == true && user.AccountIsDisabled == false)
            {
                RetVal = true;
            }
            else
                RetVal = false;

            user.DisposeEverything();
            user = null;

            return RetVal;
        }

        /// <summary>
        /// Encrypted mode decrypts every inspector password returned by the procedure and returns
        /// the first matching username, or empty when none matches.
        /// </summary>
        public static string GetTechName_FromInspectorPassword_Tech(string ConnectionString, string InspectorPassword)
        {
			if (Options_All.EncryptedPasswords(ConnectionString) == true)
			{
				string TechNameResult = "";

				SqlCommand cmd1 = new SqlCommand();
				DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_GetInspectorName_Encrypt", cmd1);
				cmd1.Dispose(); cmd1 = null;

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					string rec = EBisEncryption.DoActualWork(false, dt.Rows[i]["inspect_password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");

					if (rec == InspectorPassword)
					{
						TechNameResult = dt.Rows[i]["username"].ToString();
						break;
					}
				}

				dt.Dispose(); dt = null;

				return TechNameResult;
			}
			else
			{
	            DataSet ds1 = new DataSet();

	            SqlDataAdapter da = new SqlDataAdapter("",ConnectionString);
	            da.SelectCommand.CommandType = CommandType.StoredProcedure;
	            da.SelectCommand.CommandText = "Users_GetInspectorName";

	            da.SelectCommand.Parameters.Add("@password",SqlDbType.VarChar, 50);
	            da.SelectCommand.Parameters["@password"].Value = InspectorPassword;

	            da.Fill(ds1);
	            da.Dispose();

	            // no db record or more than one db record
	            if (ds1.Tables[0].Rows.Count == 0 || ds1.Tables[0].Rows.Count > 1)
	            {
	                return "";
	            }

	            Users user = new Users(ConnectionString,"");
	            user.Load(ds1.Tables[0].Rows[0][0].ToString());

	            if (user.Inspector_Technician == true)
	            {
	                return user.Username;
	            }
	            else
	                return "";
			}
        }

        public static BasicInspectInfo GetInspectorInfoFromPassword(string ConnectionString, string Password)
        {
			// Every field starts false or empty, so a password that matches no row yields an
			// object granting nothing.
			BasicInspectInfo RI = new BasicInspectInfo();
			RI.AlwaysInspectParts = false;
			RI.Initials = "";
			RI.InspectParts = false;
			RI.IsInspector = false;
			RI.UserName = "";
			RI.ApprovePOs = false;
			RI.IsAdministrator = false;
            RI.LimitedInspector = false;
            RI.IsRII = false;

			if (Options_All.EncryptedPasswords(ConnectionString) == true)
			{
				SqlCommand cmd1 = new SqlCommand();
				DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_GetInspectInfo_FromPass_Encrypt", cmd1);
				cmd1.Dispose(); cmd1 = null;

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					string rec = EBisEncryption.DoActualWork(false, dt.Rows[i]["inspect_password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");

					if (rec == Password)
					{
						RI.AlwaysInspectParts = Convert.ToBoolean(dt.Rows[i]["always_inspect_p"]);
						RI.Initials = dt.Rows[i]["initials"].ToString();
						RI.InspectParts = Convert.ToBoolean(dt.Rows[i]["inspect_p"]);
						RI.IsInspector = Convert.ToBoolean(dt.Rows[i]["is_inspect"]);
						RI.UserName = dt.Rows[i]["username"].ToString();
						RI.ApprovePOs = Convert.ToBoolean(dt.Rows[i]["approve_pos"]);
						RI.IsAdministrator = Convert.ToBoolean(dt.Rows[i]["admin_menu"]);
                        RI.LimitedInspector = Convert.ToBoolean(dt.Rows[i]["limit_wo_signoffs"]);
                        // A missing or non-boolean inspect_rii value leaves IsRII false instead of
                        // failing the lookup.
                        try
                        {
                            RI.IsRII = Convert.ToBoolean(dt.Rows[i]["inspect_rii"]);
                        }
                        catch (Exception)
                        {
                        }

						break;
					}
				}

				dt.Dispose(); dt = null;
				return RI;
			}
			else
			{
				SqlCommand cmd1 = new SqlCommand();
				cmd1.Parameters.Add("@password", SqlDbType.VarChar, 50);
				cmd1.Parameters["@password"].Value = Password;

				DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_GetInspectInfo_FromPass", cmd1);

				if (dt.Rows.Count > 0)
				{
					RI.AlwaysInspectParts = Convert.ToBoolean(dt.Rows[0]["always_inspect_p"]);
					RI.Initials = dt.Rows[0]["initials"].ToString();
					RI.InspectParts = Convert.ToBoolean(dt.Rows[0]["inspect_p"]);
					RI.IsInspector = Convert.ToBoolean(dt.Rows[0]["is_inspect"]);
					RI.UserName = dt.Rows[0]["username"].ToString();
					RI.ApprovePOs = Convert.ToBoolean(dt.Rows[0]["approve_pos"]);
					RI.IsAdministrator = Convert.ToBoolean(dt.Rows[0]["admin_menu"]);
                    RI.LimitedInspector = Convert.ToBoolean(dt.Rows[0]["limit_wo_signoffs"]);
                    try
                        {
                            RI.IsRII = Convert.ToBoolean(dt.Rows[0]["inspect_rii"]);
                        }
                        catch (Exception)
                        {
                        }
				}

				return RI;
			}
        }

        /// <summary>
        /// In encrypted mode, the first row for the user whose decrypted password matches gives its
        /// decrypted inspector password; otherwise empty.
        /// </summary>
        public static string GetInspectionCode_FromUserPass(string ConnectionString, string Username, string Password)
        {
			if (Options_All.EncryptedPasswords(ConnectionString) == true)
			{
				string RetVal = "";

				SqlCommand cmd1 = new SqlCommand();
				cmd1.Parameters.Add("@username", SqlDbType.VarChar, 50);
				cmd1.Parameters["@username"].Value = Username;

				DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_GetInspectFromUP_Encrypt", cmd1);
				cmd1.Dispose(); cmd1 = null;

				for (int i = 0; i < dt.Rows.Count; i++)
				{
					string rec = EBisEncryption.DoActualWork(false, dt.Rows[i]["password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");

					if (rec == Password)
					{
						RetVal = EBisEncryption.DoActualWork(false, dt.Rows[i]["inspect_password"].ToString(), "ENCRYPTION_KEY_PLACEHOLDER");
						break;
					}
				}

				dt.Dispose(); dt = null;
				return RetVal;
				
			}
			else
			{
				SqlCommand cmd1 = new SqlCommand();
				cmd1.Parameters.Add("@username", SqlDbType.VarChar, 50);
				cmd1.Parameters.Add("@password", SqlDbType.VarChar, 50);
				cmd1.Parameters["@username"].Value = Username;
				cmd1.Parameters["@password"].Value = Password;

				string RetVal = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Users_GetInspectFromUP", cmd1);

				cmd1.Dispose();
				cmd1 = null;

				return RetVal;
			}
        }

        /// <summary>
        /// Same pattern as IsTechInspector, but checks InspectParts and builds the record without
        /// an accessing user.
        /// </summary>
        public static bool IsPartsInspector(string ConnectionString, string UserName, string Password)
        {
            bool RetVal = false;

            Users user = new Users(ConnectionString,"");
            user.Load(UserName);

            if (user.InspectParts == true && user.InspectorPassword == Password && user.AccountIsDisabled == false)
            {
                RetVal = true;
            }
            else
                RetVal = false;

            user.DisposeEverything();
            user = null;

            return RetVal;
        }

        /// <summary>
        /// Requires AlwaysInspectParts in place of InspectParts; otherwise the same as
        /// IsPartsInspector.
        /// </summary>
        public static bool IsAlwaysPartsInspector(string ConnectionString, string UserName, string Password)
        {
            bool RetVal = false;

            Users user = new Users(ConnectionString, "");
            user.Load(UserName);

            if (user.AlwaysInspectParts == true && user.InspectorPassword == Password && user.AccountIsDisabled == false)
            {
                RetVal = true;
            }
            else
                RetVal = false;

            user.DisposeEverything();
            user = null;

            return RetVal;
        }

        /// <summary>
        /// Delegates to VariousLists.ReturnTable with the Users_GetInitials_PartsInspect procedure
        /// and the location.
        /// </summary>
        public static DataTable LoadUserInitials_PartsInspection(string ConnectionString, string LocationID)
        {
            return LanraRel.Records.VariousLists.ReturnTable(ConnectionString, "Users_GetInitials_PartsInspect", LocationID);
        }

		/// <summary>
		/// Returns the boolean from Users_If_Edit_ActionItems for that username.
		/// </summary>
		public static bool Access_EditActionItems(string ConnectionString, string UserName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters["@username"].Value = UserName;
			return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Users_If_Edit_ActionItems", cmd);
		}
	}
}
