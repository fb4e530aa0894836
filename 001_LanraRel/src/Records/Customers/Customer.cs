/*
 * Wraps one row of the Customers table in an editable object and adds static lookups over customer
 * data. An instance keeps its record in row 0 of the inherited DataSet ds, filled through the
 * inherited adapter da by a stored procedure chosen by id or by name. Setters check the lock and
 * edit rights, write into that row and set IsDirty. SaveInfo then pushes changes back with a
 * SqlCommandBuilder, logs them and raises events. Every load first saves pending edits, so loading
 * another record is also an implicit save.
 */
using System;
using System.Data;
using LanraRel;
using LanraRel.Security;
using CalvaTia.Records;

namespace LanraRel.Records.Customers
{
	/// <summary>
	/// Summary description for Customer.
	/// </summary>
	public class Customer : EBisGeneral_Record
	{
		/// <summary>
		/// Set to Customers in the constructor and passed through TableNameForPKeyGet when SaveInfo
		/// saves an inserted row.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Permission and logging helper for the Customers section of this user. Setters, AddNew
		/// and Delete ask it for rights, and loads, saves and deletes write their transaction logs
		/// through it. DisposeEverything sets it to null, after which any member that uses it
		/// throws a NullReferenceException.
		/// </summary>
		private Security_Base objSec;
		/// <summary>
		/// Name as it was when the record was last loaded or last renamed. SaveInfo compares it
		/// with Name to detect a rename, and sends it as the old value to Customer_ChangedName and
		/// to the logs. Delete also uses it, because Name reads empty once the row is gone.
		/// </summary>
		private string loadedName = "";

		#region Constructors & Destructors
		/// <summary>
		/// Handler for the inherited Navigate_ToRecord event. Loading by id goes through LoadInfo,
		/// so any pending edits on the current record are saved before the move.
		/// </summary>
		private void Goto_Navigate_ToRecord(long id)
		{
			Load(id);
		}

		/// <summary>
		/// Handler for ReloadInfo_ForForceSave. It reloads the current record by key. When no row
		/// is loaded, PrimaryKey is 0, so LoadInfo takes the by-name branch with an empty name.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			Load(PrimaryKey);
		}

		/// <summary>
		/// Handler for SaveInfo_ForForceSave. SaveInfo does nothing unless IsDirty is set.
		/// </summary>
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}


		/// <summary>
		/// Sets up an empty record bound to one connection and user. No row exists until Load or
		/// AddNew runs, so getters return blanks and setters fail on the missing table until then.
		/// </summary>
		public Customer(string ConnectionString, string UserName)
		{
			// The DataSet starts with no tables, which is why every getter checks Tables.Count
			// before touching Tables[0].
			ds = new DataSet();
			dbString = ConnectionString;
			Set_UserID(UserName);
			// Security is scoped to the Customers section for this user. Its answers decide every
			// setter's permission check and the create and delete checks.
			objSec = new Security_Base(ConnectionString, UserName, EBis_Sections.Customers);
			tblName = "Customers";
			Set_ForNavigation("Customers", "name");



			// These hooks let the inherited record logic navigate, reload and save through this
			// class's own Load and SaveInfo.
			this.Navigate_ToRecord += new NavigateToRecord(Goto_Navigate_ToRecord);
			this.ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			this.SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		/// <summary>
		/// Releases the strings and the security helper, then the inherited resources. Afterwards
		/// the instance can't be used, because members that consult objSec would hit null.
		/// </summary>
		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;
			loadedName = "";
			loadedName = null;
			objSec.DisposeEverything();
			objSec = null;

			this.Dispose_Everything();
		}
		#endregion

		#region Methods
		/// <summary>
		/// Loads by customer name without creating a record. FoundRecord tells whether a row came
		/// back.
		/// </summary>
		public void Load(string val)
		{
			LoadInfo(0, val, false);
		}

		/// <summary>
		/// With CreateIfNotExist true, a name that isn't found is inserted as a new customer with
		/// that name and then loaded.
		/// </summary>
		public void Load(string val, bool CreateIfNotExist)
		{
			LoadInfo(0, val, CreateIfNotExist);
		}

		/// <summary>
		/// LoadInfo uses the id only when it is above 0. Load(0) or a negative id therefore falls
		/// to the by-name branch with an empty name.
		/// </summary>
		public void Load(long val)
		{
			LoadInfo(val, "", false);
		}

		/// <summary>
		/// If the id is missing and CreateIfNotExist is true, the new row gets an empty name,
		/// because the name comes from the empty string passed along.
		/// </summary>
		public void Load(long val, bool CreateIfNotExist)
		{
			LoadInfo(val, "", CreateIfNotExist);
		}

		/// <summary>
		/// Reads the loaded customer again from the database, so the address fields hold what is
		/// stored now. Pending edits are saved first, as with every load.
		/// </summary>
		public void LoadLatestAddressInfo()
		{
			// When nothing is loaded PrimaryKey reads 0, so the call does nothing.
			if (PrimaryKey > 0)
			{
				Load(PrimaryKey);
			}
		}

		/// <summary>
		/// Core loader behind every Load overload and AddNew. It saves and clears the current
		/// record, selects by id when lval is above 0 and by name otherwise, and sets FoundRecord.
		/// When nothing is found and CreateIfNotExist is true, it builds a blank row, inserts it,
		/// and reloads it by name and then by key. Unless integration logging is off, it logs an
		/// add or a view. It finishes by remembering the loaded key and name for CancelUpdate and
		/// SaveInfo.
		/// </summary>
		private void LoadInfo(long lval, string sval, bool CreateIfNotExist)
		{
			// Pending edits are saved before Clear, so moving to another record never discards
			// them silently.
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
			};

			JustLoadedRecord();

			// One adapter is kept per instance and reused. Clearing its old parameters leaves only
			// those of the procedure chosen below.
			if (da == null)
			{
				// The empty command text is replaced just below with the procedure name.
				da = new System.Data.SqlClient.SqlDataAdapter("", dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			};

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// Example: Load(42) runs Customers_SELECT_ID with @id 42. Load("Smith") or Load(0)
			// runs Customers_SELECT with @name set to "Smith" or to an empty string.
			if (lval > 0)
			{
				da.SelectCommand.CommandText = "Customers_SELECT_ID";
				da.SelectCommand.Parameters.Add("@id", SqlDbType.BigInt, 8, "id");
				da.SelectCommand.Parameters["@id"].Value = lval;
			}
			else
			{
				da.SelectCommand.CommandText = "Customers_SELECT";
				da.SelectCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50, "name");
				da.SelectCommand.Parameters["@name"].Value = sval;
			};




			// Row 0 of ds.Tables[0] becomes the record that every property reads and writes.
			da.Fill(ds);
			// IsLoaded is set even when no row was found. The next load still calls SaveInfo,
			// which does nothing while IsDirty is false.
			IsLoaded = true;

			// No row means the id or name was not found.
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist == true)
				{
					// Every column from index 1 onward gets a blank value from SetFieldtoBlank.
					// Column 0 keeps the new row's default.
					SetFieldtoBlank sfb = new SetFieldtoBlank();

					DataRow dr;
					dr = ds.Tables[0].NewRow();
					int i, j;
					i = 0;
					j = ds.Tables[0].Columns.Count;

					/*Start at 1*/
					i = 1;
					for (; i < j; i++)
					{
						sfb.SetField(ds, dr, i);
					};


					// The requested name becomes the new customer's name. Apart from the tax flag
					// and start date set next, every other field keeps its blank.
					dr["name"] = sval;


					// The option sets the new customer's tax flag: taxable is false when customers
					// are not taxable by default, and true otherwise.
					if (Config.Options_All.Customer_NotTaxableByDefault(dbString) == true)
					{
						dr["taxable"] = false;
					}
					else
					{
						dr["taxable"] = true;
					};

					// cust_since holds today's date as a short date string in the current
					// culture's format.
					dr["cust_since"] = DateTime.Now.ToShortDateString();

					ds.Tables[0].Rows.Add(dr);


					// WillInsert makes SaveInfo hook the row-updated handler and copy NewPKeyVal
					// into the id column once the insert is done.
					IsDirty = true;
					WillInsert = true;
					SaveInfo();
					// SaveInfo cleared IsDirty, so this nested load saves nothing. It clears the
					// table and fills it again by name, giving the row as stored.
					Load(sval);
					// FoundRecord and DidAdd are set after the nested load, so they describe this
					// add rather than whatever the nested load set.
					FoundRecord = true;
					DidAdd = true;
				}
				else
				{
					// The table stays empty, so getters return blanks and PrimaryKey returns 0.
					FoundRecord = false;
				};
			}

			else
			{
				FoundRecord = true;
				try
				{
					// Tells listeners whether the notes field has text. A NullReferenceException,
					// such as the one from raising the event with no subscribers, is ignored.
					if (this.Notes.Length == 0)
					{
						Notes_HasInfo(false);
					}
					else
					{
						Notes_HasInfo(true);
					};
				}
				catch (NullReferenceException)
				{
				};
			};


			// A fresh load has no pending edits, whichever branch ran above.
			IsDirty = false;


			/*Log Information*/
			if (FoundRecord == true)
			{
				// An add is logged with the name as the new value; any other load is logged as a
				// view. Both use the id in row 0.
				if (TurnOffIntegrationLogging == false)
				{
					if (DidAdd == true)
					{
						objSec.LogDatabaseTransaction("customers", ds.Tables[0].Rows[0]["id"].ToString(), sval, "", "", "", "", (int)ActionTaken.Add, "");
					}
					else
					{
						objSec.LogDatabaseTransaction("customers", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.View, "");
					};
				};
			}

			// CancelUpdate reloads by loadedValue, and SaveInfo compares against loadedName. After
			// a miss, loadedValue is 0 and loadedName is empty.
			loadedValue = PrimaryKey;
			loadedName = Name;

			// After an add, the record was loaded by name. Reloading by PrimaryKey with logging
			// off records the real id without writing a second log entry.
			if (DidAdd == true)
			{
				// The logging flag is saved and restored, so the reload's suppression doesn't
				// carry over to later calls.
				bool OldLog;
				OldLog = this.TurnOffIntegrationLogging;

				this.TurnOffIntegrationLogging = true;
				Load(PrimaryKey);
				// DidAdd is set again after the reload, so callers still see that this load
				// created the record.
				this.DidAdd = true;

				/*Reset to whatever it was*/
				this.TurnOffIntegrationLogging = OldLog;
			}
		}

		/// <summary>
		/// Writes the pending edits in ds when IsDirty is set, then clears IsDirty. It stamps the
		/// modification fields and lets a SqlCommandBuilder generate commands from da's select. It
		/// sends only the changed rows, then logs the change, handles a rename and raises the
		/// inserted, deleted or updated event. A concurrency error either goes to ForceSave or is
		/// rethrown as an ApplicationException.
		/// </summary>
		public void SaveInfo()
		{
			long id;

			if (IsDirty)
			{
				// The stamp is skipped for a delete, because writing a field of a row marked
				// deleted throws in ADO.NET. It is also skipped when the table has no row.
				if (WillDelete == false)
				{
					/*YES, we want this 1 if not empty*/
					if (ds.Tables[0].Rows.Count != 0)
					{
						/*YES, we want this 1 if not empty*/
						this.Last_Modified = DateTime.Now;
						this.Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
						this.Last_Modified_User = lngUserID;
					};
				};

				// This flag is set just before the update is attempted, and it gates the event and
				// cleanup steps further down.
				bool SaveOnlyIfWill = false;
				// The builder derives the insert, update and delete commands from da's select
				// command. It is disposed at the end of the save.
				System.Data.SqlClient.SqlCommandBuilder cmbld = new System.Data.SqlClient.SqlCommandBuilder(da);

				if (WillInsert == true)
				{
					/*this is a hack but i get errors
					(Incorrect syntax near @p2.) when saving new (inserted) rows. The insert works perfectly fine though.*/
					TableNameForPKeyGet = tblName;
					// The inherited OnRowUpdated handler runs during the insert. It is removed
					// again after the update, below.
					da.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
					// GetUpdateCommand makes the builder generate its commands now. Their
					// connection is kept in cn so it can be closed after the insert.
					cn = cmbld.GetUpdateCommand().Connection;
				};

				// GetChanges returns only added, modified or deleted rows, or null when nothing
				// changed. In that case no update, log, rename or event happens.
				DataSet tmp = ds.GetChanges();
				if(tmp != null)
				{
					// Because this is set before the update, it stays true even when a concurrency
					// error is handled below.
					SaveOnlyIfWill = true;
					try
					{
					
						// Updating the copy from GetChanges leaves ds itself unmarked. That is why
						// the new key is copied into ds and AcceptChanges is called on ds
						// afterwards.
						da.Update(tmp);
						DidSave = true;

						if (WillInsert == true)
						{
							// Example: if the insert yields key 57 in NewPKeyVal, row 0's id
							// becomes 57, and PrimaryKey then reads 57.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						// AcceptChanges marks ds as unchanged, so the same edits are not sent
						// again. For a delete it removes the deleted row from the table.
						ds.AcceptChanges();
					
						if (WillDelete == false)
						{
							/*Log Information*/
							if ((ds.Tables[0].Rows.Count > 0) && (TurnOffIntegrationLogging == false))
							{
								if (WillInsert == false)
								{
									// Modify is logged with the loaded name as the old value and
									// Name as the new one. Inserts are logged by LoadInfo instead.
									objSec.LogDatabaseTransaction("customers", ds.Tables[0].Rows[0]["id"].ToString(), loadedName, Name, "", "", "", (int)ActionTaken.Modify, "");
								};
							}

							/*Check and see if we changed the name */
							if ((Name != this.loadedName) && (WillInsert == false) && (WillDelete == false))
							{
								/*Changed the name, lets change it in the database for other fields*/
								System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();

								// Parameters.Add with a name and a value infers the SQL type from
								// the string.
								Cmd.Parameters.Add("@old", loadedName);
								Cmd.Parameters.Add("@new", Name);

								CalvaTia.Data.AccessSP.NonQuery(dbString, "Customer_ChangedName", Cmd);

								try
								{
									// The name change also goes to the item log. A failure there
									// is ignored, so the rename still completes.
									Item_Delete_Log.AddLog(dbString, objSec.UserName, Item_Delete_Type.Customer_NameChange, "From: " + loadedName + ", To: " + Name);
								}
								catch (Exception)
								{
								};

								/*let others know we changed the Customers name*/
								try
								{
									// Subscribers get the old and new names. Any exception,
									// including the one from an event with no subscribers, is
									// swallowed.
									Renamed_Customer(loadedName, Name);
								}
								catch (Exception)
								{
								}

								// Moving loadedName forward keeps a later save of the same record
								// from running the rename again.
								loadedName = Name;

								Cmd.Dispose();
								Cmd = null;
							}

						}
					}
					catch (DBConcurrencyException e)
					{
						/*bacause we soft delete, this error is new.
						It happens becuase they check to make sure it is still there.
                        The record is still there, but in a deleted state.
                        Lets just set it to not dirty, so it will not attempt another save.*/
						IsDirty = false;

						// The message text decides the handling. An update that affected no rows
						// goes to ForceSave. A failure in the delete command becomes code db669.
						// Anything else is rethrown with the original message and stack trace.
						// IsDirty is cleared first in every case.
						if (e.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (e.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}

							throw new ApplicationException("Error Saving Customers\r\n" + e.Message + "\r\n" + e.StackTrace);
						}
					}
				}

				if (SaveOnlyIfWill == true)
				{
					if (WillInsert == true)
					{
						// A handler is added on every insert save, so removing it here keeps one
						// insert's handler from running on later inserts.
						da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
						/*We need to close the connection from the command builder generating code*/
						cn.Close();

						// With WillInsert cleared, later saves of this row run as updates.
						// DidInsert reports the insert to callers.
						WillInsert = false;
						DidInsert = true;

						try
						{
							// Inserted_Record receives the new key. A NullReferenceException, as
							// from an event with no subscribers, is ignored.
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
						};
					}
					else if (WillDelete == true)
					{
                        // Deleted_Record receives NewPKeyVal, which Delete set to the row's id
                        // before saving.
                        WillDelete = false;
						try
						{
							Deleted_Record(NewPKeyVal);
						}
						catch (NullReferenceException)
						{
						};
                    }
					else
					{
						try
						{
							// For an update the row is still in the table after AcceptChanges, so
							// its id can be read for the Updated_Record event.
							id = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
							Updated_Record(id);
						}
						catch (NullReferenceException)
						{
						};
					}
				};

				cmbld.Dispose();
				cmbld = null;

				tmp.Dispose();
				tmp = null;
				// IsDirty ends false whether the update succeeded or a concurrency error was
				// handled above.
				IsDirty = false;

			}
		}

		/// <summary>
		/// Creates a customer named val if none exists, or loads the existing customer with that
		/// name. A user without create rights gets sec102 before any lookup. An empty name does
		/// nothing at all.
		/// </summary>
		public void AddNew(string val)
		{
			if (this.objSec.CanCreate == false)
			{
				throw new ApplicationException("sec102");
			}

			if (val.Length > 0)
			{
				// lval 0 forces the by-name lookup, and CreateIfNotExist true inserts the name
				// when it is missing.
				LoadInfo(0, val, true);
			}
		}

		/// <summary>
		/// Deletes the loaded customer. Row 0 is read without a check, so a record must be loaded.
		/// Rights are checked first. The name and id are captured before the row is marked deleted,
		/// since a deleted row can't be read. SaveInfo then sends the delete and raises
		/// Deleted_Record. Logging and DidDeleteRecord follow.
		/// </summary>
		public void Delete()
		{
			string name;
			long DeletedRecord_ID;

			// The name is copied now, because the row can no longer be read once it is deleted.
			name = this.Name;

			if (this.objSec.CanDelete == false)
			{
				throw new ApplicationException("sec101");
			};

			// NewPKeyVal carries the id to SaveInfo's Deleted_Record call. The local copy serves
			// the logging and DidDeleteRecord.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			DeletedRecord_ID = NewPKeyVal;

			// With the insert flags cleared and WillDelete set, SaveInfo takes its delete branch
			// and skips the modification stamp.
			this.DidInsert = false;
			this.WillInsert = false;
			this.WillDelete = true;

			/*Delete this account and all others associated to it*/
			ds.Tables[0].Rows[0].Delete();
            // Delete only marks the row. IsDirty makes SaveInfo actually send it.
            IsDirty = true;
			SaveInfo();


			/*Log Information*/
			if (TurnOffIntegrationLogging == false)
			{
				// loadedName is the old value here, because Name now reads empty after
				// AcceptChanges removed the row.
				objSec.LogDatabaseTransaction("customers", DeletedRecord_ID.ToString(), loadedName, "", "", "", "", (int)ActionTaken.Delete, "");
			}

			/*Record Deleted*/
			try
			{
				Item_Delete_Log.AddLog(dbString, objSec.UserName, Item_Delete_Type.Customer, name);
			}
			catch (Exception)
			{
			}

			// The object is left without a record: FoundRecord is false and the table is empty, so
			// getters return blanks.
			IsDirty = false;
			FoundRecord = false;


			DidDeleteRecord(DeletedRecord_ID);
		}

		/// <summary>
		/// Clearing IsDirty first means LoadInfo's save step writes nothing, so edits are dropped.
		/// The reload then uses the key from the last load; after a failed lookup that key is 0,
		/// which reloads by an empty name.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(loadedValue);
		}


		#region ListView
		public enum CustomerListType
		{
			JustRegNum = 0,
			ShowAll = 1,
			ShowName2 = 2,
			ACExtended = 3,
			JustOTC = 4
		};

		public static DataTable ListView_v2(string ConnectionString, CustomerListType ListType, string Find)
		{
			string ProcessList = "";

			if (ListType == CustomerListType.ACExtended)
			{
				ProcessList = "ext";
			}
			else if (ListType == CustomerListType.JustOTC)
			{
				ProcessList = "otc";
			}
			else if (ListType == CustomerListType.ShowAll)
			{
				ProcessList = "all";
			}
			else if (ListType == CustomerListType.ShowName2)
			{
				ProcessList = "name2";
			}
			else /*Default to JustRegNum*/
			{
				ProcessList = "justreg";
			}

			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@list", SqlDbType.VarChar, 50);
			Cmd.Parameters.Add("@find", SqlDbType.VarChar, 50);
			Cmd.Parameters["@list"].Value = ProcessList;
			Cmd.Parameters["@find"].Value = Find;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_List_v2", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		/// <summary>
		/// These wrappers fix the list type and otherwise pass straight through to ListView_v2.
		/// </summary>
		public static DataTable ListView_JustRegNum(string ConnectionString, string Find)
		{
			return ListView_v2(ConnectionString, CustomerListType.JustRegNum, Find);
		}

		public static DataTable ListView_JustOTC(string ConnectionString, string Find)
		{
			return ListView_v2(ConnectionString, CustomerListType.JustOTC, Find);
		}

		public static DataTable ListView_All(string ConnectionString, string Find)
		{
			return ListView_v2(ConnectionString, CustomerListType.ShowAll, Find);
		}

		public static DataTable ListView_ExtendedAC(string ConnectionString, string Find)
		{
			return ListView_v2(ConnectionString, CustomerListType.ACExtended, Find);
		}

		public static DataTable ListView_All_WithName2(string ConnectionString, string Find)
		{
			return ListView_v2(ConnectionString, CustomerListType.ShowName2, Find);
		}
		#endregion

		/// <summary>
		/// The static lookups from here on share one shape. A SqlCommand carries any parameters,
		/// AccessSP runs the named procedure or query on the given connection, and the command is
		/// disposed before the result is returned.
		/// </summary>
		public static DataTable ListAllCustomerIDs(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_List_OTCIds", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		public static DataTable ListAllCustomerIDsAndNames(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_List_OTCIdsNames", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		public static DataTable ListAllCustomerNames(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_List_JustNames", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		public static DataTable ListAllCustomerNames_NonOTC(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_List_JustNames_NoOTC", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		/// <summary>
		/// The parameter type is inferred from the string. The result is whatever long
		/// Customers_GetIDFromName yields through Long_SP.
		/// </summary>
		public static long GetCustomerID(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			long TheID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Customers_GetIDFromName", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return TheID;
		}

		/// <summary>
		/// Unlike its neighbours, this runs an inline query. It joins OTC_Info to Customers through
		/// o.fid and returns the customer id of the OTC_Info row with the given id.
		/// </summary>
		public static long GetCustomerID_FromOTC_IDField(string ConnectionString, long ID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", ID);
			long TheID = CalvaTia.Data.AccessSP.Manual_Query_Int64(ConnectionString, "SELECT c.id FROM Customers as c, OTC_Info as o WHERE o.id = @id AND c.id = o.fid", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return TheID;
		}

		/// <summary>
		/// This overload takes a string identifier and resolves it with a stored procedure instead
		/// of the inline join.
		/// </summary>
		public static long GetCustomerID_FromOTC_IDField(string ConnectionString, string OTC_CustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@cust_id", SqlDbType.VarChar, 50);
			Cmd.Parameters["@cust_id"].Value = OTC_CustomerID;
			long TheID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Customers_GetIDFromOTCStringID", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return TheID;
		}

		/// <summary>
		/// Returns the single double that Customer_GetAmountSpent yields for the name.
		/// </summary>
		public static double GetAmountSpent_ACs(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = CustomerName;

			double Amount = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "Customer_GetAmountSpent", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Amount;
		}

		/// <summary>
		/// Same name parameter as the total, but the procedure returns a table broken down by year.
		/// </summary>
		public static DataTable GetAmountSpent_ACs_ByYear(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = CustomerName;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customer_GetAmountSpent_YearBreakdown", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		public static string GetCustomerName_FromID(string ConnectionString, long ID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", ID);
			string Name = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetNameFromID", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Name;
		}

		/// <summary>
		/// Sends both the id and the name to Customers_GetIfOwnerAuthRequired and returns its
		/// boolean answer.
		/// </summary>
		public static bool AlwaysRequire_OwnerAuthorization(string ConnectionString, long ID, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 100);
			Cmd.Parameters["@id"].Value = ID;
			Cmd.Parameters["@name"].Value = CustomerName;
			bool boolResults = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_GetIfOwnerAuthRequired", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return boolResults;
		}

		/// <summary>
		/// Checks to see if tax exemption expired
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="Name"></param>
		/// <returns>If no expiration, blank string, if expired, returns short date string</returns>
		public static string HasTaxExemptionExpired(string ConnectionString, string Name)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = Name;
			string Results = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customer_IsTaxExemptOver", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Results;
		}

		public static string GetCustomerTerms(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			string Terms = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetTerms", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Terms;
		}

		public static string GetCurrencyOverride(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = CustomerName;
			string currency = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetCurrencyOverride", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return currency;
		}

		public static string GetAccountNumber(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = CustomerName;
			string account_number = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetAccountNumber", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return account_number;
		}

		public static string GetTranslateTo(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@customer_name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@customer_name"].Value = CustomerName;
			string translateTo = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetLanguage", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return translateTo;
		}

		public static string GetSalesPerson(string ConnectionString, long CustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@cust_id", SqlDbType.BigInt, 8);
			Cmd.Parameters["@cust_id"].Value = CustomerID;
			string SalesPerson = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetSalesPerson", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return SalesPerson;
		}

		public static string GetCustomerName_FromOTCId(string ConnectionString, string OTCCustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@cust_id", OTCCustomerID);
			string TheName = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetNamefromCustID", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return TheName;
		}

		/// <summary>
		/// Username and password start as empty strings and are replaced by the first two columns
		/// of the first result row. A missing customer therefore yields two blanks rather than
		/// nulls.
		/// </summary>
		public static OnlineApproval_Info GetOnlineApprovalInfo(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
			Cmd.Parameters["@name"].Value = CustomerName;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_GetApprovalInfo", Cmd);
			Cmd.Dispose();
			Cmd = null;

			OnlineApproval_Info TheApprovalInfo;
			TheApprovalInfo = new OnlineApproval_Info();
			TheApprovalInfo.Username = "";
			TheApprovalInfo.Password = "";

			if (dt.Rows.Count > 0)
			{
				TheApprovalInfo.Username = dt.Rows[0][0].ToString();
				TheApprovalInfo.Password = dt.Rows[0][1].ToString();
			}

			return TheApprovalInfo;
		}

		/// <summary>
		/// Sends the current customer's name along with the candidate username to
		/// Customers_IsApprovalUsernameUnique and returns its answer.
		/// </summary>
		public static bool OnlineApproval_IsUserNameUnique(string ConnectionString, string Current_CustomerName, string UserName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@current_customer", SqlDbType.VarChar, 50);
			Cmd.Parameters["@current_customer"].Value = Current_CustomerName;
			Cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			Cmd.Parameters["@username"].Value = UserName;
			bool Results = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_IsApprovalUsernameUnique", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Results;
		}

		/// <summary>
		/// Sends the id and the two bit flags to Customers_NotifyNotes and returns its boolean
		/// answer.
		/// </summary>
		public static bool Notify__NotesOnCreate(string ConnectionString, long ID, bool IsRO, bool IsOTC)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			Cmd.Parameters.Add("@is_ro", SqlDbType.Bit, 1);
			Cmd.Parameters.Add("@is_otc", SqlDbType.Bit, 1);
			Cmd.Parameters["@id"].Value = ID;
			Cmd.Parameters["@is_ro"].Value = IsRO;
			Cmd.Parameters["@is_otc"].Value = IsOTC;

			bool Results = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_NotifyNotes", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Results;
		}

		public static string GetCountyForCustomer(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			string county = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetCounty", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return county;
		}

		/// <summary>
		/// Loads a full Customer and collects the non-empty work, home and cell numbers in that
		/// order; pager and fax are not included. The temporary instance uses an empty user name,
		/// and its load runs the usual view logging.
		/// </summary>
		public static DataTable GetPhoneNumbers(string ConnectionString, string CustomerName)
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("phone", Type.GetType("System.String"));

			DataRow dr;
			Customer C = new Customer(ConnectionString, "");
			// Loading by name without the create flag never inserts a record here.
			C.Load(CustomerName);

			if (C.DidFindRecord == true)
			{
				if (C.Phn_work != "")
				{
					dr = dt.NewRow();
					dr["phone"] = C.Phn_work;
					dt.Rows.Add(dr);
				};

				if (C.Phn_home != "")
				{
					dr = dt.NewRow();
					dr["phone"] = C.Phn_home;
					dt.Rows.Add(dr);
				};

				if (C.Phn_cell != "")
				{
					dr = dt.NewRow();
					dr["phone"] = C.Phn_cell;
					dt.Rows.Add(dr);
				};
			}
			// The temporary instance is released whether or not a record was found.
			C.DisposeEverything();
			return dt;
		}

		/// <summary>
		/// Returns the first non-empty entry from GetPhoneNumbers, so the order is work, then home,
		/// then cell. It returns an empty string when none exist.
		/// </summary>
		public static string GetOnePhoneNumber(string ConnectionString, string CustomerName)
		{
			bool Found = false;
			string PhoneNo = "";
			DataTable dt = new DataTable();
			dt = GetPhoneNumbers(ConnectionString, CustomerName);

			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (Found == false)
				{
					if (dt.Rows[i][0].ToString() != "")
					{
						PhoneNo = dt.Rows[i][0].ToString();
						Found = true;
					}
				}
			}

			dt.Dispose();
			dt = null;

			return PhoneNo;
		}

		public static bool DoesCustomerNameExist(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			bool Results = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_DoesNameExist", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Results;
		}

		public static bool IsDealerPrice(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			bool Results = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_IsDealerPrice", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return Results;
		}

		/// <summary>
		/// The name is resolved to an id first, and that id is passed on as it comes back from
		/// Customers_GetIDFromName.
		/// </summary>
		public static DataTable GetRegistrationNumbers(string ConnectionString, string CustomerName)
		{
			long cid = GetCustomerID(ConnectionString, CustomerName);
			return GetRegistrationNumbers(ConnectionString, cid);
		}

		public static string GetOTCResaleForCustomer(string ConnectionString, long CustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@customer_id", SqlDbType.BigInt, 8);
			Cmd.Parameters["@customer_id"].Value = CustomerID;
			string TheResaleId = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_OTC_GetResale", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return TheResaleId;
		}

		public static DataTable GetRegistrationNumbers(string ConnectionString, long CustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", CustomerID);
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_GetAllNumbers", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		/// <summary>
		/// Returns column 0 of the first row only when column 1 converts to true. An empty table or
		/// a false flag gives an empty string. Example: a row (CAD, true) gives CAD, while (CAD,
		/// false) gives blank.
		/// </summary>
		private static string ProcessCurrencyInfo(DataTable dt)
		{
			if (dt.Rows.Count == 0)
			{
				return "";
			}

			if (Convert.ToBoolean(dt.Rows[0][1]) == false)
			{
				return "";
			}

			return dt.Rows[0][0].ToString();
		}

		/// <summary>
		/// Used for admin purposes, to allow them to change customer users setting that have more than one ownership listed
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns>
		public static DataTable List_MultipleOwned_Aircraft(string ConnectionString)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_ListJustMultiOwnerACs", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return dt;
		}

		/// <summary>
		/// Looks up tax details by id with an empty OTC identifier.
		/// </summary>
		public static TaxInfo GetTaxableInfo(string ConnectionString, long Customer_ID)
		{
			return GetTaxableInfo(ConnectionString, Customer_ID, "");
		}

		/// <summary>
		/// Starts from a blank county, not taxable and no county override, and the first result row
		/// replaces all three. A DBNull in taxable or county_always_use would make
		/// Convert.ToBoolean throw.
		/// </summary>
		public static TaxInfo GetTaxableInfo(string ConnectionString, long Customer_ID, string OTC_CustomerID)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			Cmd.Parameters.Add("@otc_id", SqlDbType.VarChar, 50);
			Cmd.Parameters["@id"].Value = Customer_ID;
			Cmd.Parameters["@otc_id"].Value = OTC_CustomerID;


			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_TaxableInfo_FromID", Cmd);
			TaxInfo I;

			I = new TaxInfo();
			I.County = "";
			I.IsTaxable = false;
			I.CountyAlwaysUse = false;
			if (dt.Rows.Count > 0)
			{
				I.County = dt.Rows[0]["county"].ToString();
				I.IsTaxable = Convert.ToBoolean(dt.Rows[0]["taxable"]);
				I.CountyAlwaysUse = Convert.ToBoolean(dt.Rows[0]["county_always_use"]);
			}

			Cmd.Dispose();
			Cmd = null;
			dt.Dispose();
			dt = null;

			return I;
		}

		/// <summary>
		/// Resolves the name to an id and reuses the id-based lookup.
		/// </summary>
		public static TaxInfo GetTaxableInfo(string ConnectionString, string CustomerName)
		{
			long cid = GetCustomerID(ConnectionString, CustomerName);
			return GetTaxableInfo(ConnectionString, cid);
		}

		public static string GetRepairOrderRate(string ConnectionString, string CustomerName)
		{
			System.Data.SqlClient.SqlCommand Cmd = new System.Data.SqlClient.SqlCommand();
			Cmd.Parameters.Add("@name", CustomerName);
			string RO_Rate = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Customers_GetRORate", Cmd);
			Cmd.Dispose();
			Cmd = null;
			return RO_Rate;
		}

		/// <summary>
		/// Builds the tax settings for a customer at a location. The customer supplies the county
		/// and the taxable flag; a missing customer gives a blank county and not taxable. Rates
		/// come from the county when the location uses individual rates, or when the customer has a
		/// county and always uses the county rate. A blank or unknown county then gives zero rates
		/// with the Standard method. Otherwise the location's own rates apply.
		/// </summary>
		public static LanraRel.Config.TaxedInfo GetTaxInfo_ForCustomer(string ConnectionString, string CustomerName, string LocationID)
		{
			string County = "";
			LanraRel.Config.Tax objTax;
			LanraRel.Config.County objCounty;
			Customer objCust;
			LanraRel.Config.TaxedInfo TInfo;

			TInfo = new LanraRel.Config.TaxedInfo();
			objCust = new Customer(ConnectionString, "");
			objCust.Load(CustomerName);
			if (objCust.DidFindRecord == true)
			{
				County = objCust.County;
				TInfo.Taxable = objCust.Taxable;
			}
			else
			{
				County = "";
				TInfo.Taxable = false;
			};

			objTax = new LanraRel.Config.Tax(ConnectionString, LocationID);
			objTax.Load();

			/* We are using the county tax information instead of the defau;t */
			if ((objTax.UseIndividualTaxRate == true) || ((County != "") && (objCust.AlwaysUseCountyTaxRate == true)))
			{
				// This branch is reached with a blank county only when the location uses
				// individual rates.
				if (County == "")
				{
					SetTaxRateInfo_ToNothing(ref TInfo);
				}
				else
				{
					objCounty = new Config.County(ConnectionString, LocationID);
					objCounty.Load(County);
					if (objCounty.DidFindRecord == true)
					{
						TInfo.TaxMethod = objCounty.TaxMethod;
						TInfo.TaxRate = objCounty.TaxRate_Standard;
						TInfo.TaxRate_Above = objCounty.TaxRate_Above;
						TInfo.TaxRate_Below = objCounty.TaxRate_Below;
						TInfo.TaxRate_Break = objCounty.TaxRate_Breakoff;
					}
					else
					{
						SetTaxRateInfo_ToNothing(ref TInfo);
					}
					objCounty.DisposeEverything();
				}
			}
			else
			{
				TInfo.TaxMethod = objTax.TaxMethod;
				TInfo.TaxRate = objTax.TaxRate;
				TInfo.TaxRate_Above = objTax.TaxRate_Above;
				TInfo.TaxRate_Below = objTax.TaxRate_Below;
				TInfo.TaxRate_Break = objTax.TaxRate_BreakoffAmount;
			}

			objCust.DisposeEverything();
			objTax.DisposeEverything();
			return TInfo;
		}

		/// <summary>
		/// Maps the OTC identifier to a name, then follows the name-based path.
		/// </summary>
		public static LanraRel.Config.TaxedInfo GetTaxInfo_FromCustomerOTCID(string ConnectionString, string OTCCustomerID, string LocationID)
		{
			string CustomerName = GetCustomerName_FromOTCId(ConnectionString, OTCCustomerID);
			return GetTaxInfo_ForCustomer(ConnectionString, CustomerName, LocationID);
		}

		/// <summary>
		/// Zeroes every rate and sets the method to Standard. The ref parameter lets it update the
		/// caller's variable directly.
		/// </summary>
		private static void SetTaxRateInfo_ToNothing(ref LanraRel.Config.TaxedInfo t)
		{
			t.TaxMethod = "Standard";
			t.TaxRate = 0;
			t.TaxRate_Above = 0;
			t.TaxRate_Below = 0;
			t.TaxRate_Break = 0;
		}
		#endregion

		#region Events
		/* Inserted Record */
		public event InsertedRecord Inserted_Record;
		/* Updated Record */
		public event UpdatedRecord Updated_Record;
		/* Deleted Record */
		public event DeletedRecord Deleted_Record;
		/* Notes has low-ro info */
		public event NotesHasValue Notes_HasInfo;
		/* Rename Customer */
		public event RenamedCustomer Renamed_Customer;
		#endregion

		#region Properties
		/// <summary>
		/// See if we have edit permissions for that user to this section
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return this.objSec.CanEdit;
			}
		}

		/// <summary>
		/// See if we have view permissions for that user to this section
		/// </summary>
		public bool CanView
		{
			get
			{
				return this.objSec.CanView;
			}
		}

		/// <summary>
		/// See if we have create permissions for that user to this section
		/// </summary>
		public bool CanCreate
		{
			get
			{
				return this.objSec.CanCreate;
			}
		}

		/// <summary>
		/// See if we have delete permissions for that user to this section
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return this.objSec.CanDelete;
			}
		}

		/// <summary>
		/// SetAllSecurity(true) grants every right for this instance, which lifts the permission
		/// checks in the setters, AddNew and Delete.
		/// </summary>
		public void OverrideSecurity()
		{
			this.objSec.SetAllSecurity(true);
		}

		/// <summary>
		/// Most boolean getters share this pattern. They return false without a table or row, and
		/// otherwise convert the column. A value that can't be converted, such as DBNull, is
		/// overwritten with false in the row and false is returned. That write does not set
		/// IsDirty, so it is saved only along with a later edit.
		/// </summary>
		public bool NoShopSuppliesByDefault
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_noshopsupp"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["woro_noshopsupp"] = false;
					return false;
				}
			}
			// Setters check the lock first, then edit rights, then write row 0 and set IsDirty.
			// They need a loaded row, or the table or row indexer throws.
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["woro_noshopsupp"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// String getters return an empty string when there is no table or row. A DBNull column
		/// also reads as empty, because its ToString is empty.
		/// </summary>
		public string Name
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["name"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				// The length is checked before trimming, so 50 characters fail even when trailing
				// spaces would bring the stored value below 50. Up to 49 characters pass.
				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				// A changed name is noticed by the next SaveInfo, which then runs the rename
				// procedure and the Renamed_Customer event.
				ds.Tables[0].Rows[0]["name"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Name2
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["name2"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["name2"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Title
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["title"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["title"] = value.Trim();

				IsDirty = true;
			}
		}

		public string CurrencyOverride
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["currency_override"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["currency_override"] = value.Trim();

				IsDirty = true;
			}
		}

		public string TaxID
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["tax_id"].ToString();

			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["tax_id"] = value.Trim();

				IsDirty = true;
			}
		}

		public bool Show_name2
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_name2"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["show_name2"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["show_name2"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Notify for Notes on Work-Order Create
		/// </summary>
		public bool Notify_NotesOnWOCreate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_notes"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["notify_notes"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["notify_notes"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Notify for Notes on Repair-Order Create
		/// </summary>
		public bool Notify_NotesOnROCreate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["notify_notes_ro"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["notify_notes_ro"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["notify_notes_ro"] = value;
				IsDirty = true;
			}
		}

		public string Address
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["address"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				// Address lines accept up to 99 characters before trimming.
				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["address"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Address2
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["address2"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["address2"] = value.Trim();

				IsDirty = true;
			}
		}

		public string City
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["city"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["city"] = value.Trim();

				IsDirty = true;
			}
		}

		public string State
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["state"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				// State accepts up to 19 characters before trimming, like the zip fields.
				if (value.Length >= 20)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["state"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Zip
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["zip"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 20)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["zip"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Country
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["country"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["country"] = value.Trim();

				IsDirty = true;
			}
		}

		public bool Use_country
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_country"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["use_country"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["use_country"] = value;
				IsDirty = true;
			}
		}

		public string Ship_address
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_address"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_address"] = value.Trim();

				IsDirty = true;
			}
		}

		/// <summary>
		/// Return blank if set to it or does not exist
        /// Return a date string if over and dated
		/// Returns "1" if does not expire and is checked
		/// </summary>
		public string Tax_Exempt_Expires
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return LoadSaveDate.GetDate(ds, 0, "tax_exempt_expires");
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				/*Check to see if date is correct*/
				LoadSaveDate.SetDate(ds, 0, "tax_exempt_expires", value);

				IsDirty = true;
			}
		}

		public string Translate_To
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["translate_to"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				// This check uses greater-than, so exactly 50 characters are accepted, unlike the
				// fields that reject 50.
				if (value.Length > 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["translate_to"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Ship_address2
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_address2"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 100)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_address2"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Ship_city
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_city"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_city"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Ship_state
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_state"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 20)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_state"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Ship_zip
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_zip"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 20)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_zip"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Ship_country
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ship_country"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["ship_country"] = value.Trim();

				IsDirty = true;
			}
		}

		public bool Ship_use_country
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ship_use_country"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ship_use_country"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["ship_use_country"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Returns the account number to tie into a record
		/// </summary>
		public string AccountNumber
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["account_number"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				// As with Translate_To, 50 characters are accepted here.
				if (value.Length > 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["account_number"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Get_OnePhoneNumber
		{
			get
			{
                // The option is read from the database on every get. Unless it is on, a non-empty
                // cell number wins outright; otherwise work, home, cell, pager and fax are tried
                // in that order. Example: the option is on, work is empty and home is set, so home
                // is returned. With no number at all the result is empty.
                bool noCellPriority = Config.Options_All.NoCellPhonePriority(dbString);
                if (noCellPriority == false && Phn_cell != "")
                {
                    return Phn_cell;
                }

                if (Phn_work != "")
                {
                    return Phn_work;
                }
                else if (Phn_home != "")
                {
                    return Phn_home;
                }
                else if (Phn_cell != "")
                {
                    return Phn_cell;
                }
                else if (Phn_pager != "")
                {
                    return Phn_pager;
                }
                else if (Phn_fax != "")
                {
                    return Phn_fax;
                }
                else
                {
                    return "";
                }
			}
		}

		public string Phn_work
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["phn_work"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["phn_work"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Phn_home
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["phn_home"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["phn_home"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Phn_cell
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["phn_cell"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["phn_cell"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Phn_fax
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["phn_fax"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["phn_fax"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Phn_pager
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["phn_pager"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["phn_pager"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Email
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["email"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["email"] = value.Trim();

				IsDirty = true;
			}
		}

		public bool Use_dealer
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_dealer"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["use_dealer"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["use_dealer"] = value;
				IsDirty = true;
			}
		}

		public bool Inactive
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["inactive"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["inactive"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["inactive"] = value;
				IsDirty = true;
			}
		}

		public bool Taxable
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["taxable"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["taxable"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["taxable"] = value;
				IsDirty = true;
			}
		}

		public string Customer_Since
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["cust_since"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 20)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["cust_since"] = value.Trim();

				IsDirty = true;
			}
		}

		public string County
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["county"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["county"] = value.Trim();

				IsDirty = true;
			}
		}

		public string SalesPerson
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["sales_person"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["sales_person"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Terms
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["terms"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["terms"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Notes
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};



				// Notes have no length check. Listeners learn whether the trimmed text is
				// non-empty, and the NullReferenceException from an event with no subscribers is
				// ignored.
				ds.Tables[0].Rows[0]["notes"] = value.Trim();

				try
				{
					if (value.Trim().Length > 0)
					{
						Notes_HasInfo(true);
					}
					else
					{
						Notes_HasInfo(false);
					}
				}
				catch (NullReferenceException)
				{
				}

				IsDirty = true;
			}
		}

		public string RepairOrder_Notes
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ro_notes"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};



				// Repair-order notes have no length check either; the value is only trimmed.
				ds.Tables[0].Rows[0]["ro_notes"] = value.Trim();

				IsDirty = true;
			}
		}

		public string RepairOrder_Rate
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["ro_acrate"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};


				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				if (value.Trim().Length >= 50)
				{
					value = value.Trim().Substring(0, 49);
				};

				ds.Tables[0].Rows[0]["ro_acrate"] = value.Trim();

				IsDirty = true;
			}
		}

		/// <summary>
		/// Any failure reads as 0, including a missing table or a DBNull column. Unlike the boolean
		/// getters, nothing is written back to the row.
		/// </summary>
		public double RepairOrder_LaborDiscount
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToDouble(ds.Tables[0].Rows[0]["ro_dis_labor"]);
				}
				catch (Exception)
				{
					return 0;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (IsNumeric(value) != true)
				{
					throw new ApplicationException("ui102");
				};

				// The value is stored as given, with no range check beyond IsNumeric.
				ds.Tables[0].Rows[0]["ro_dis_labor"] = value;

				IsDirty = true;
			}
		}

		public bool RepairOrder_LaborDiscount_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_dis_labor_use"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ro_dis_labor_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["ro_dis_labor_use"] = value;
				IsDirty = true;
			}
		}

		public bool AlwaysRequireOwnerAuthorization
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ownerauth_alwaysopen"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ownerauth_alwaysopen"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["ownerauth_alwaysopen"] = value;
				IsDirty = true;
			}
		}

		public bool AlwaysUseCountyTaxRate
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					// This also needs a loaded record. GetTaxInfo_ForCustomer reads it only when the
					// customer has a county.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["county_always_use"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["county_always_use"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["county_always_use"] = value;
				IsDirty = true;
			}
		}

		public double RepairOrder_PartsDiscount
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToDouble(ds.Tables[0].Rows[0]["ro_dis_parts"]);
				}
				catch (Exception)
				{
					return 0;
				}
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (IsNumeric(value) != true)
				{
					throw new ApplicationException("ui102");
				};

				ds.Tables[0].Rows[0]["ro_dis_parts"] = value;

				IsDirty = true;
			}
		}

		public bool RepairOrder_PartsDiscount_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_dis_parts_use"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ro_dis_parts_use"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["ro_dis_parts_use"] = value;
				IsDirty = true;
			}
		}

		public bool RepairOrder_PartsDiscount_OverCost
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return false;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return false;
					}
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_dis_parts_cost"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["ro_dis_parts_cost"] = false;
					return false;
				}
			}
			set
			{
				if (this.IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};
				ds.Tables[0].Rows[0]["ro_dis_parts_cost"] = value;
				IsDirty = true;
			}
		}

		public string OnlineApproval_Username
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["approval_username"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["approval_username"] = value.Trim();

				IsDirty = true;
			}
		}

		public string OnlineApproval_Password
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				};

				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				};

				return ds.Tables[0].Rows[0]["approval_password"].ToString();
			}
			set
			{
				if (IsLocked == true)
				{
					throw new ApplicationException("ui100");
				};

				if (this.objSec.CanEdit == false)
				{
					throw new ApplicationException("sec100");
				};

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				};

				ds.Tables[0].Rows[0]["approval_password"] = value.Trim();

				IsDirty = true;
			}
		}

		/// <summary>
		/// Unlike the other setters, this has no lock, permission or row check. SaveInfo stamps it
		/// on every non-delete save, even for users without edit rights.
		/// </summary>
		public DateTime Last_Modified
		{
			get
			{
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// This is also free of lock and permission checks, so SaveInfo can stamp the saving user's
		/// id.
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) != true)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_user"] = value;

				IsDirty = true;
			}
		}

		/// <summary>
		/// Like the user stamp, this is written by SaveInfo with the program constant and has no
		/// lock or permission guard.
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}
					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) != true)
				{
					throw new ApplicationException("ui102");
				}
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}

		/// <summary>
		/// Returns 0 when nothing is loaded. LoadLatestAddressInfo and the force-save reload rely
		/// on that value. A DBNull id fails the conversion with an InvalidCastException and also
		/// reads as 0.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0)
					{
						return 0;
					}

					if (ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (System.InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion
	}
}
