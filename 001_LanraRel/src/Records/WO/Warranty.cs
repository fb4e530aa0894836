/*
 * Wraps one row of the WO_Warranty table as an editable record. LoadInfo fills a DataSet through
 * the WO_Warranty_Select stored procedure, the properties read and write columns of the first row
 * of its first table, and SaveInfo sends changes back through an SqlCommandBuilder on the same
 * adapter. Each setter checks IsLocked and a length or numeric rule before writing, then marks the
 * record dirty; loading another name or cancelling goes back through LoadInfo. Inserts, edits and
 * deletes are written to the integration log and raise the matching event, and a rename is passed
 * on to Estimate.ChangeWarrantyName. Static helpers call other stored procedures directly for
 * lists, existence, ids, currency LCID, tax id and server details.
 */
using System;
using System.Windows.Forms;
using System.Web;
using System.Data;
using System.Data.SqlClient;
using CalvaTia;
using CalvaTia.Data;
using LanraRel.Security;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	public class Warranty : EBisGeneral_Record
	{
		/// <summary>
		/// Holds the name the current row was loaded under. SaveInfo compares it with CompanyName
		/// to detect a rename, and CancelUpdate reloads by it.
		/// </summary>
		private string strLoadedName = "";
		/// <summary>
		/// Assigned to TableNameForPKeyGet in SaveInfo before an insert; it is fixed in the
		/// constructor and only cleared by DisposeEverything.
		/// </summary>
		private string tblName;
		private LanraRel.Security.Security_Base objSec;
		
		/// <summary>
		/// Each event is raised inside a try that catches NullReferenceException, so raising one
		/// with no handler attached is silently ignored; an NullReferenceException thrown inside a
		/// handler is swallowed the same way.
		/// </summary>
		public event InsertedRecord Inserted_Record;	// Delegate - event holder - add your own handler for the event
		public event UpdatedRecord  Updated_Record;	// Delegate - event holder - add your own handler for the event
        public event DeletedRecord Deleted_Record;	// Delegate - event holder - add your own handler for the event

        /// <summary>
        /// Only prepares an empty DataSet and stores the connection string; no query runs until
        /// Load or AddNew. The two subscriptions hook this record's reload and save methods into
        /// the base class's force-save delegates.
        /// </summary>
        public Warranty(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			tblName = "WO_Warranty";
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

        /// <summary>
        /// Clears the name fields, disposes objSec only when it was set, then hands off to the base
        /// Dispose_Everything; afterwards tblName is null, so the record is not fit for another
        /// insert.
        /// </summary>
        public void DisposeEverything()
        {
            tblName = "";
            tblName = null;
            strLoadedName = "";
            strLoadedName = null;
            if (objSec != null)
            {
                objSec.DisposeEverything();
                objSec = null;
            }
            Dispose_Everything();
        }
		/// <summary>
		/// Reloads by the current CompanyName, so after an in-memory rename it looks up the row
		/// under the new name.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			Load(CompanyName);
		}
		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		/// <summary>
		/// Loads without creating: if the name is not found, FoundRecord is false and the getters
		/// return empty, false or zero values.
		/// </summary>
		public void Load(string CompanyName)
		{
			LoadInfo(CompanyName, false);
		}

		public void Load(string CompanyName, bool CreateIfNotExist)
		{
			LoadInfo(CompanyName, CreateIfNotExist);
		}

		/// <summary>
		/// Shared by both Load overloads and AddNew. If a record is already loaded, pending edits
		/// are saved and the DataSet emptied before the new select, so switching records keeps
		/// changes unless IsDirty was cleared first, as CancelUpdate and AddNew do.
		/// </summary>
		private void LoadInfo(string sval, bool CreateIfNotExist)
		{
			if (IsLoaded)
			{
				SaveInfo(); //Save current record
				ds.Clear();
			}
			JustLoadedRecord();

			// The adapter is created once and reused; on later loads only its select parameters
			// are cleared, so the single @name parameter is not added twice.
			if (da == null)
			{
				da = new SqlDataAdapter("", dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}

			da.SelectCommand.CommandType = CommandType.StoredProcedure;

			// get the select command
			da.SelectCommand.CommandText = "WO_Warranty_Select";

			// add the parameters
			da.SelectCommand.Parameters.Add("@name", SqlDbType.NVarChar, 50, "name");
			// assign the values
			da.SelectCommand.Parameters["@name"].Value = sval;

			// open & execute selection
			da.Fill(ds);
			IsLoaded = true;

			// if no records to exist, then add a new one
			if (ds.Tables[0].Rows.Count == 0)
			{
				// Creating a missing record: a new row has every column except index 0 passed to
				// SetField, then gets the name and the scheme text "Regular Part Pricing", which
				// PartPriceScheme_ConvertToEnum maps to RegularPricing. WillInsert and IsDirty
				// make the immediate SaveInfo insert it.
				if (CreateIfNotExist)
				{
					SetFieldtoBlank objSetBlank = new SetFieldtoBlank();
					DataRow row = ds.Tables[0].NewRow();
					int intCount = 0;
					int count = ds.Tables[0].Columns.Count;
					// Starts at 1, so column 0 is never passed to SetField.
					for (intCount = 1; intCount < count; intCount++)
					{
						objSetBlank.SetField(ds, row, intCount);
					}
					strLoadedName = sval;
					row["name"] = sval;
					row["part_price_scheme"] = "Regular Part Pricing";
					ds.Tables[0].Rows.Add(row);
                    IsDirty = true;
                    WillInsert = true;
                    SaveInfo();
					FoundRecord = true;
					DidAdd = true;
				}
				else
				{
					FoundRecord = false;
				}
			}
			else
			{
				FoundRecord = true;
			}
            // Cleared on every path, including after the insert, so a freshly loaded or created
            // record starts clean.
            IsDirty = false;
            // Takes the name from the loaded row rather than from sval; when nothing was found or
            // created, CompanyName is an empty string and so is strLoadedName.
            strLoadedName = CompanyName;
            // After an insert, the nested Load re-reads the saved row with
            // TurnOffIntegrationLogging forced on for its duration. DidAdd is set again after the
            // nested call, and the previous logging flag is restored.
            if (DidAdd)
            {
                // reload DataSet with primary key
                bool o = TurnOffIntegrationLogging;
                TurnOffIntegrationLogging = true;
                Load(strLoadedName, false);
                DidAdd = true;
                TurnOffIntegrationLogging = o;
            }
		}

		/// <summary>
		/// Does nothing unless IsDirty. The SqlCommandBuilder derives insert, update and delete
		/// commands from the adapter's WO_Warranty_Select command, and da.Update applies only the
		/// rows returned by GetChanges.
		/// </summary>
		public void SaveInfo()
		{
			if (IsDirty == true)
			{
				SqlCommandBuilder cb;
				cb = new SqlCommandBuilder(da);

				bool DidUpdate;
				DataSet ds2;
				DidUpdate = false;
				// For an insert, OnRowUpdated is attached and the builder's connection is kept in
				// cn, so both can be released once the update has run.
				if (WillInsert)
				{
					TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}

				//Update DataSet
				ds2 = ds.GetChanges();
				if (ds2 != null)
				{
					DidUpdate = true;
					try
					{
						da.Update(ds2);
						DidSave = true;
                        if (WillInsert)
                        {
                            // Copies the key obtained during the insert into the in-memory row
                            // before AcceptChanges, so PrimaryKey and the Add log entry both see
                            // it.
                            ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                        }

						// Marks all rows unchanged so the same edits are not sent again by the
						// next save.
						ds.AcceptChanges();
                        // Captured before any rename so the Modify log entry can record both the
                        // old and the new name.
                        string strPriorName = strLoadedName;
                        if (WillDelete == false)
                        {
                            // A rename is pushed to Estimate.ChangeWarrantyName with old and new
                            // names: loaded as "Old" and saved as "New" passes ("Old", "New") and
                            // then tracks "New". An empty strLoadedName skips this step.
                            if (strLoadedName != CompanyName && strLoadedName != "")
                            {
                                Estimate.ChangeWarrantyName(dbString, strLoadedName, CompanyName);
                                strLoadedName = CompanyName;
                            }
                        }

                        // An insert logs Add with the new key and name; a plain update logs Modify
                        // with the prior and current names. Deletes are not logged here, because
                        // Delete logs them itself after SaveInfo returns.
                        if (WillInsert)
                        {
                            Security_Base.LogToIntegrationTable(dbString, "wo_warranty", PrimaryKey.ToString(), CompanyName, "", "", "", "", (int)ActionTaken.Add, "", "");
                        }
                        else if (WillDelete == false)
                        {
                            Security_Base.LogToIntegrationTable(dbString, "wo_warranty", PrimaryKey.ToString(), strPriorName, CompanyName, "", "", "", (int)ActionTaken.Modify, "", "");
                        }
					}
                    catch (DBConcurrencyException dbcException)
                    {
                        IsDirty = false;
                        if (dbcException.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                        {
                            ForceSave();
                        }
                        else if (dbcException.Message.IndexOf("DeleteCommand") >= 0)
                        {
                            throw new ApplicationException("db669"); // the system cannot perform this delete because someone else modified this information.
                        }
                        else
                        {
                            throw new ApplicationException("Error Saving Record\r\n" + dbcException.Message + "\r\n" + dbcException.StackTrace);
                        }
                    }
				}
				// DidUpdate is set before da.Update, so once changes existed this block still runs
				// after a concurrency exception that ForceSave handled.
				if (DidUpdate)
				{
					// After an insert, the row handler is detached and cn is closed before
					// Inserted_Record receives the new key; clearing WillInsert turns later saves
					// into updates.
					if (WillInsert)
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;
						try 
						{
							Inserted_Record(NewPKeyVal);
						}
						catch (NullReferenceException err) 
						{
							err.GetBaseException();
						}
					}
                    else if (WillDelete == true)
                    {
                        WillDelete = false;
                        try
                        {
                            Deleted_Record(NewPKeyVal);
                        }
                        catch (NullReferenceException err)
                        {
                            err.GetBaseException();
                        }
                    }
					else
					{
						try 
						{
							// The updated row's id is read back from the DataSet and converted to
							// long for the handler.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException err) 
						{
							err.GetBaseException();
						}
					}
				}
				// The builder and the change copy are disposed after each save; the next save
				// builds a fresh pair.
				cb.Dispose();
				cb = null;
				if (ds2 != null)
				{
					ds2.Dispose();
					ds2 = null;
				}
				IsDirty = false;
			}
		}

		/// <summary>
		/// An empty name is ignored. Clearing IsDirty discards pending edits, so LoadInfo's
		/// save-before-switch does nothing. The name is then loaded and created only if absent; an
		/// existing record of that name is simply loaded.
		/// </summary>
		public void AddNew(string WarrantyName)
		{
			if (WarrantyName != "")
			{
				if (IsDirty)
				{
					IsDirty = false;
					strLoadedName = "";
				}
				LoadInfo(WarrantyName, true);
			}
		}

		/// <summary>
		/// Requires a loaded row. The id and name are read before Rows[0].Delete() because a
		/// deleted DataRow's current values can no longer be read. WillDelete makes SaveInfo skip
		/// the rename and Modify log and raise Deleted_Record instead.
		/// </summary>
		public void Delete()
		{
            NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long intID = NewPKeyVal;
            string strCompany = CompanyName;

			DidInsert = false;
			WillInsert = false;
			WillDelete = true;

            ds.Tables[0].Rows[0].Delete();
            // It is dirty - Save Now
			IsDirty = true;
			SaveInfo();

            // Logged with the id and name captured above, after SaveInfo has sent the delete.
            Security_Base.LogToIntegrationTable(dbString, "wo_warranty", intID.ToString(), strCompany, "", "", "", "", (int)ActionTaken.Delete, "", "");
            IsDirty = false;
            this.DidDeleteRecord(intID);
        }

		/// <summary>
		/// Clearing IsDirty first stops LoadInfo from saving the edits. Reloading by strLoadedName
		/// restores the stored values even when the name itself was edited.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(strLoadedName);
		}

		/// <summary>
		/// Like the other text properties, the getter returns an empty string when nothing is
		/// loaded, while the setter assumes row 0 exists. The length check runs on the untrimmed
		/// value: 49 characters pass and 50 raise ui101, even when trailing spaces would trim the
		/// value to 48.
		/// </summary>
		public string CompanyName
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["name"].ToString();
			}
			set
			{
				// IsLocked is checked before any validation, so a locked record raises ui100 even
				// for an over-long value.
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					// Stored trimmed, so "Name " reads back as "Name", and that trimmed value is
					// what SaveInfo compares with strLoadedName.
					ds.Tables[0].Rows[0]["name"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Contact
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["contact"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["contact"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Terms
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["terms"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["terms"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		
		public string TaxID
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["tax_id"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

                    ds.Tables[0].Rows[0]["tax_id"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Customer_ID
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["cust_id"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["cust_id"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Address
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["address"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					// Address and Address2 allow up to 99 characters before trimming, instead of
					// the 49 allowed by most text fields.
					if (value.Length >= 100)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["address"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Address2
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["address2"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 100)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["address2"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string City
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["city"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["city"] = value.Trim();
					IsDirty = true;
				}
			}
		}
	
		public string State
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["state"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["state"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Zip
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["zip"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["zip"] = value.Trim();
					IsDirty = true;
				}
			}
		}		

		public string Country
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["country"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["country"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Currency
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["currency"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}


					ds.Tables[0].Rows[0]["currency"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Convert.ToBoolean throws InvalidCastException on DBNull, so a null column reads as false
		/// and false is written into the row. That write does not set IsDirty.
		/// </summary>
		public bool Country_Show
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["country_show"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["country_show"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					// Any bool is accepted; boolean setters have no validation beyond the lock.
					ds.Tables[0].Rows[0]["country_show"] = value;
					IsDirty = true;
				}
			}
		}

		public string Phone
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["phone"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["phone"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Phone_Alternate
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["phone_alt"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["phone_alt"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Fax
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["fax"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["fax"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Email
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["email"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["email"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Web
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["web"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					// Web shares the 99-character limit with the address lines.
					if (value.Length >= 100)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["web"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public string Notes
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
                    // The limit is 1073741823 characters, so only extremely long notes are
                    // refused; trimming happens after the check.
                    if (value.Length >= 1073741823)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["notes"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Same null handling as Country_Show: a null taxable column reads as false and false is
		/// written back.
		/// </summary>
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
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["taxable"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["taxable"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Stored in tax_bill_customer and handled like Taxable.
		/// </summary>
		public bool Tax_BillCustomer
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_bill_customer"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["tax_bill_customer"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["tax_bill_customer"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// An empty stored value is replaced with "Standard" through the setter. A plain read can
		/// therefore mark the record dirty and, when IsLocked, throw ui100.
		/// </summary>
		public string Tax_Method
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				string calcWay;
				calcWay = ds.Tables[0].Rows[0]["tax_method"].ToString();
				if (calcWay == "")
				{
					Tax_Method = "Standard";
					return Tax_Method;
				}
				else
				{
					return calcWay;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["tax_method"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		public double Tax_Rate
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_rate"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["tax_rate"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["tax_rate"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Same null-to-zero read and numeric check as Tax_Rate, kept in the tax_above column.
		/// </summary>
		public double Tax_Above			   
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_above"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["tax_above"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["tax_above"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Same pattern as Tax_Above, kept in tax_below.
		/// </summary>
		public double Tax_Below			   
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_below"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["tax_below"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["tax_below"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// The property name differs from its column, tax_break; it reads and validates like the
		/// other tax amounts.
		/// </summary>
		public double Tax_Breakoff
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_break"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["tax_break"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["tax_break"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Pays_Labor, Pays_Parts and Pays_Ship each read a null column as false and write false
		/// back, as Country_Show does.
		/// </summary>
		public bool Pays_Labor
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_labor"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["pays_labor"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["pays_labor"] = value;
					IsDirty = true;
				}
			}
		}

		public bool Pays_Parts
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_parts"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["pays_parts"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["pays_parts"] = value;
					IsDirty = true;
				}
			}
		}

		public bool Pays_Ship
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["pays_ship"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["pays_ship"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["pays_ship"] = value;
					IsDirty = true;
				}
			}
		}

        /// <summary>
        /// A typed view over the private text column. Reading "Part % Over Cost" gives
        /// Percent_OverCost; writing PartsExchange stores "Parts Exchange" through
        /// Part_Price_Scheme, so the lock and length checks still apply.
        /// </summary>
        public Warranty_PartPriceScheme Part_Pricing_Scheme
        {
            get
            {
                return PartPriceScheme_ConvertToEnum(Part_Price_Scheme);
            }
            set
            {
                Part_Price_Scheme = PartPriceScheme_ConvertToStr(value);
            }
        }
        /// <summary>
        /// Any enum value without its own case, RegularPricing included, becomes "Regular Part
        /// Pricing", the same text LoadInfo puts into new rows.
        /// </summary>
        public string PartPriceScheme_ConvertToStr(Warranty_PartPriceScheme enumW)
        {
            switch (enumW)
            {
                case Warranty_PartPriceScheme.Cost:
                    return "Part Cost";
                case Warranty_PartPriceScheme.Percent_OverCost:
                    return "Part % Over Cost";
				case Warranty_PartPriceScheme.PartsExchange:
                    return "Parts Exchange";
                default:
                    return "Regular Part Pricing";
            }
        }
        /// <summary>
        /// Matching is exact and case-sensitive: an empty, unknown or differently cased string such
        /// as "part cost" maps to RegularPricing.
        /// </summary>
        public Warranty_PartPriceScheme PartPriceScheme_ConvertToEnum(string str)
        {
            switch (str)
            {
                case "Part Cost":
                    return Warranty_PartPriceScheme.Cost;
                case "Part % Over Cost":
                    return Warranty_PartPriceScheme.Percent_OverCost;
                case "Parts Exchange":
                    return Warranty_PartPriceScheme.PartsExchange;
                default:
                    return Warranty_PartPriceScheme.RegularPricing;
            }
        }
		/// <summary>
		/// Private, so callers go through Part_Pricing_Scheme and only the four known strings get
		/// stored.
		/// </summary>
		private string Part_Price_Scheme
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["part_price_scheme"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["part_price_scheme"] = value.Trim();
					IsDirty = true;
				}
			}
		}
        
		/// <summary>
		/// Read from part_overcost with the same null-to-zero handling as the tax amounts.
		/// </summary>
		public double Part_OverCostPercent			   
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["part_overcost"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["part_overcost"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["part_overcost"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Null reads as false and is written back as false, like the other flags.
		/// </summary>
		public bool Labor_Specific_Rate_Use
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
					
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["labor_use_spec_rate"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["labor_use_spec_rate"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					ds.Tables[0].Rows[0]["labor_use_spec_rate"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Stored in labor_rate and read and validated like Tax_Rate.
		/// </summary>
		public double Labor_Specific_Rate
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
					
					return Convert.ToDouble(ds.Tables[0].Rows[0]["labor_rate"]);
				}
				catch(InvalidCastException err1) 
				{
					err1.GetBaseException();
					ds.Tables[0].Rows[0]["labor_rate"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (IsNumeric(value) == false)
					{
						throw new ApplicationException("ui102");
					}

					ds.Tables[0].Rows[0]["labor_rate"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Allows up to 249 characters before trimming, the widest limit apart from Notes.
		/// </summary>
		public string Server_Location
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["server_location"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 250)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["server_location"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Same 49-character untrimmed limit as the short text fields.
		/// </summary>
		public string Username
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["username"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["username"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		
		public string Password
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				
				return ds.Tables[0].Rows[0]["password"].ToString();
			}
			set
			{
				if (IsLocked)
				{
					throw new ApplicationException("ui100");
				}
				else
				{
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["password"] = value.Trim();
					IsDirty = true;
				}
			}
		}

        /// <summary>
        /// Read-only; 0 when no table or row is loaded, or when id is null and Convert.ToInt64
        /// throws InvalidCastException.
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
                catch (InvalidCastException err1)
                {
                    err1.GetBaseException();
                    return 0;
                }
            }
        }

		/// <summary>
		/// gets a list of current "warranty" company customers (there is only 1 table, this is just sorted a certain way for warranties)
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <returns></returns> 
		public static DataTable ListWarrantyCompanies(string ConnectionString)
		{
            // The command carries no parameters; AccessSP.Table_SP runs the procedure, and the
            // command is disposed before the table is returned.
            SqlCommand cmd = new SqlCommand();
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Warranty_List", cmd);
            cmd.Dispose();
            cmd = null;
			return dt;
		}

        /// <summary>
        /// Same as ListWarrantyCompanies but runs WO_Warranty_ListWithServerInfo.
        /// </summary>
        public static DataTable ListWarrantyCompanies_WithServerInfo(string ConnectionString)
        {
            SqlCommand cmd = new SqlCommand();
            DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Warranty_ListWithServerInfo", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        /// <summary>
        /// Any positive result from WO_Warranty_DoesExist counts as existing; 0 or a negative value
        /// gives false.
        /// </summary>
        public static bool DoesWarrantyCompanyExist(string ConnectionString, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@name", CompanyName);
            int intval = AccessSP.Int_SP(ConnectionString, "WO_Warranty_DoesExist", cmd);
            cmd.Dispose();
            cmd = null;
            if (intval > 0)
            {
                return true;
			}
			return false;
		}

        /// <summary>
        /// Runs the same procedure as DoesWarrantyCompanyExist but returns its result as a long
        /// instead of testing it.
        /// </summary>
        public static long Get_ID_FromWarrantyName(string ConnectionString, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@name", CompanyName);
            long lngVal = AccessSP.Long_SP(ConnectionString, "WO_Warranty_DoesExist", cmd);
            cmd.Dispose();
            cmd = null;
            return lngVal;
        }

		/// <summary>
		/// pass in a customer/warranty name, it sees which country this is in, and checks that country's currency table, for info
		/// for this customer's documents
		/// 
		/// </summary>
		/// <param name="ConnectionString">Database connection</param>
		/// <param name="WarrantyCompanyName">the customer name that acts as the warranty name</param>
		/// <returns></returns>
		public static int Currency_LCID(string ConnectionString, string WarrantyCompanyName)
		{
			return Currency_LCID(ConnectionString, WarrantyCompanyName, false);
        }
        /// <summary>
        /// Return0IfNoCurrency decides what a 0 result means: with false, 0 is replaced by 1033;
        /// with true the caller gets 0 and can apply its own default. The one-argument overload
        /// passes false.
        /// </summary>
        public static int Currency_LCID(string ConnectionString, string WarrantyCompanyName, bool Return0IfNoCurrency)
        {
            SqlCommand dCmd = new SqlCommand();
            dCmd.Parameters.Add("@vendor", SqlDbType.VarChar, 50);
            dCmd.Parameters["@vendor"].Value = WarrantyCompanyName;
            int vId = AccessSP.Int_SP(ConnectionString, "WO_Warranty_CurrencyLCID", dCmd);
            dCmd.Dispose();
            dCmd = null;
            if (vId == 0 && Return0IfNoCurrency == false)
            {
                vId = 1033;
            }
            return vId;
        }

        /// <summary>
        /// Returns whatever String_SP yields for the name, passed as a VarChar(50) parameter.
        /// </summary>
        public static string Get_TaxID(string ConnectionString, string WarrantyCompanyName)
        {
            SqlCommand dCmd = new SqlCommand();
            dCmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            dCmd.Parameters["@name"].Value = WarrantyCompanyName;
            string TaxID = AccessSP.String_SP(ConnectionString, "WO_Warranty_GetTaxID", dCmd);
            dCmd.Dispose();
            dCmd = null;
            return TaxID;
        }

        /// <summary>
        /// The array always has three elements, all empty when no row comes back; only the first
        /// row's first three columns are read.
        /// </summary>
        public static string[] GetServerInfo(string ConnectionString, string CompanyName)
        {
            string[] ServerInfo = new string[3] { "", "", "" };
            SqlCommand aCmd = new SqlCommand();
            aCmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            aCmd.Parameters["@name"].Value = CompanyName;
            DataTable aTable = AccessSP.Table_SP(ConnectionString, "WO_Warranty_GetServerInfo", aCmd);
            aCmd.Dispose();
            aCmd = null;
            if (aTable.Rows.Count > 0)
            {
                ServerInfo[0] = aTable.Rows[0][0].ToString(); // server
                ServerInfo[1] = aTable.Rows[0][1].ToString(); // user
                ServerInfo[2] = aTable.Rows[0][2].ToString(); // pass

            }
            aTable.Dispose();
            aTable = null;
            return ServerInfo;
        }

	}
}
