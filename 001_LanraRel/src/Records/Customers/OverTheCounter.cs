/*
 * Wraps one row of the Customers_OTCInfo table as an editable record. The constructor wires the
 * connection, user, section rights and force-save callbacks, and every Load overload funnels into
 * LoadInfo. LoadInfo saves pending edits, refills the shared DataSet by customer key or by OTC
 * customer id, can insert a blank row, and logs a view or an add. Property setters check the lock
 * and edit rights, write to row 0 and mark the record dirty. SaveInfo then stamps the modification
 * columns, writes the changes, logs them, moves totals when cust_id changed and raises the insert,
 * update or delete event. Static helpers answer lookups through stored procedures without a loaded
 * record.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;
using CalvaTia.Records;

namespace LanraRel.Records.Customers {
	public class OverTheCounter : EBisGeneral_Record {
		// Constructor --------------------------------------------
		public OverTheCounter(string ConnectionString, string UserName) {
			ds = new DataSet();
			// dbString is reached through the base class's type name, so it is static: this
			// assignment changes the connection string for every record that reads that member,
			// not just this instance.
			EBisGeneral_Record.dbString = ConnectionString;
			Set_UserID (UserName);
			// The security object is scoped to the OverTheCounter section. It supplies every Can*
			// right checked below and writes all the transaction log entries.
			objSec = new LanraRel.Security.Security_Base(ConnectionString, UserName, EBis_Sections.OverTheCounter);
			tblName = "Customers_OTCInfo";
			// Registers this record's reload and save steps on the base class's force-save
			// delegates. SaveInfo calls ForceSave when an update affected no rows.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}
		// Dispose of all objects
		public void DisposeEverything() {
			// Releases the security object before the base cleanup. After this objSec is null, so
			// any rights check, log entry or Can* property on this instance throws.
			tblName = "";
			tblName = null;
			customer_name = "";
			customer_name = null;
			objSec.DisposeEverything();
			objSec = null;
			Dispose_Everything();
		}

		// --- Force Saving ----------------
		private void ReloadInfoForForceSave () {
			// Reloads by the fid of the current row. If no row is loaded, ID_CustomerTable yields
			// 0 and the reload looks up fid 0.
			Load(ID_CustomerTable);
		}
		private void SaveInfoForForceSave () {
			SaveInfo();
		}

		// --- Load Another Account ----------------
		public void Load(string CustomerName) {
			Load (CustomerName, false);
		}
		public void Load(string CustomerName, bool CreateIfNotExist) {
			// A name that resolves to no key (0 or less) only sets FoundRecord false. The DataSet
			// is not touched, so the previously loaded row and its values stay readable and
			// editable.
			long tval = GetCustomerID(CustomerName);
			if (tval > 0) {
				LoadInfo(tval, "", CreateIfNotExist);
			} else {
				FoundRecord = false;
			}
		}
		public void Load_FromOTCId(string OTCId) {
			// Passing key 0 with an OTC id selects the by-cust_id procedure. At the end of
			// LoadInfo, loadedValue then falls back to the fid read from the fetched row.
			LoadInfo(0, OTCId, false);
		}

		private long GetCustomerID(string CustomerName) {
			// Loads a full Customer record only to read its key, then disposes it. Callers treat
			// any result not above 0 as "no such customer".
			Customer tr = new Customer(dbString, objSec.UserName);
			tr.Load(CustomerName);
			
			long tval = tr.PrimaryKey;

			tr.DisposeEverything();
			tr = null;

			return tval;
		}

		public void Load (long val) {
			LoadInfo (val, "", false);
		}
		public void Load (long val, bool CreateIfNotExist) {
			LoadInfo (val, "", CreateIfNotExist);
		}

		private void LoadInfo(long lval, string OTC_ID, bool CreateIfNotExist) {
			// Any unsaved edit of the current row is written before the DataSet is cleared, so
			// switching accounts never silently drops changes. SaveInfo does nothing if the record
			// is clean.
			if (IsLoaded) {
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord ();
			// The adapter is built once and reused. Its parameters are cleared so the previous
			// call's @cust_id or @fid does not stay alongside the new one.
			if (da == null) {
				da = new SqlDataAdapter ("", dbString);
			} else {
				da.SelectCommand.Parameters.Clear();
			}

			// A non-empty OTC id wins over the numeric key. For example, Load_FromOTCId("C-17")
			// runs Customers_OTC_Select with @cust_id "C-17", while Load(42) runs
			// Customers_OTC_Select_ID with @fid 42.
			if (OTC_ID != "") {
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Customers_OTC_Select";
				da.SelectCommand.Parameters.Add("@cust_id", OTC_ID);
			} else {
				da.SelectCommand.CommandType = CommandType.StoredProcedure;
				da.SelectCommand.CommandText = "Customers_OTC_Select_ID";
				da.SelectCommand.Parameters.Add("@fid", lval);
			}
			da.Fill(ds);

			IsLoaded = true;
			
			// Customer not found
			if (ds.Tables[0].Rows.Count == 0 && CreateIfNotExist) {
				SetFieldtoBlank tmp = new SetFieldtoBlank();
				DataRow dr = ds.Tables[0].NewRow();
				int i = 0;
				int max = ds.Tables[0].Columns.Count;
				// Every column but the first is filled with a blank value by SetFieldtoBlank;
				// column 0 is left for the database to supply.
				for (i = 1; i < max; i++) {
					tmp.SetField (ds, dr, i);
				}
				// fid and def_shipto are written after the blank fill so they override it. With an
				// OTC-id load, lval is 0, but creation is never requested on that path.
				dr["fid"] = lval;
				dr["def_shipto"] = "Billing Address";

				ds.Tables[0].Rows.Add (dr);

				// Setting WillInsert with IsDirty makes SaveInfo insert now. The row then carries
				// its new id before the log entry below reads Rows[0]["id"].
				IsDirty = true;
				WillInsert = true;
				SaveInfo ();
				FoundRecord = true;
				DidAdd = true;
			} else if (ds.Tables[0].Rows.Count == 0) {
				FoundRecord = false;
			} else {
				FoundRecord = true;
			}
			// Cleared after the fill and any creation, so loading alone never counts as an unsaved
			// edit.
			IsDirty = false;

			if (FoundRecord) {
				// The display name is looked up by whichever key was used for the load. It is
				// cached in customer_name for log entries.
				if (lval != 0) {
					customer_name = Customer.GetCustomerName_FromID (dbString, lval);
				} else {
					customer_name = Customer.GetCustomerName_FromOTCId (dbString, OTC_ID);
				}

				// Log stuff
				if (DidAdd) {
					objSec.LogDatabaseTransaction ("customers_otcinfo", ds.Tables[0].Rows[0]["id"].ToString(), customer_name, "", "", "", "", (int)LanraRel.Security.ActionTaken.Add, "");

				} else {
					objSec.LogDatabaseTransaction ("customers_otcinfo", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)LanraRel.Security.ActionTaken.View, "");
				}
			} else {
				customer_name = "";
			}
			
			// loadedValue is what CancelUpdate reloads by. Load(42) stores 42; Load_FromOTCId
			// stores the fetched row's fid, or 0 if nothing was found.
			loadedValue = (lval == 0) ? ID_CustomerTable : lval;

			// Snapshot of cust_id as loaded. SaveInfo compares it with the current value to decide
			// whether totals must be moved.
			loadedCustID = this.Customer_ID;
		}

		public void SaveInfo() {
			if (IsDirty) {
				// Stamping is skipped for deletes, because values of a row marked deleted cannot
				// be set in a DataTable. It is also skipped when there is no row.
				if (!WillDelete) {
					if (ds.Tables[0].Rows.Count != 0) {
						Last_Modified = DateTime.Now;
						Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
						Last_Modified_User = lngUserID;
					}
				}

				bool HasChanges = false;
				SqlCommandBuilder cmdBldr = new SqlCommandBuilder(da);
				
				// For inserts, the table name is handed to the base class's key retrieval and
				// OnRowUpdated is attached for this update only. The builder's update-command
				// connection is kept so it can be closed after the save.
				if (WillInsert) {
					TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler (OnRowUpdated);
					cn = cmdBldr.GetUpdateCommand().Connection;
				}

				// GetChanges returns only added, modified or deleted rows, and null when there are
				// none.
				DataSet ds1 = ds.GetChanges();
				if (ds1 != null) {
					HasChanges = true;
					try {
						// On an insert, the key in NewPKeyVal is copied into the id column.
						// AcceptChanges then marks all rows unchanged, so a repeated save sends
						// nothing.
						da.Update (ds1);
						DidSave = true;
						if (WillInsert) {
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}
						ds.AcceptChanges();

						// Only plain updates are logged as Modify here. Adds are logged in
						// LoadInfo and deletes in Delete, after the save.
						if (!WillDelete && !WillInsert) {
							if (ds.Tables[0].Rows.Count > 0) {
								objSec.LogDatabaseTransaction ("customers_otcinfo", ds.Tables[0].Rows[0]["id"].ToString(), customer_name, "", "", "", "", (int)LanraRel.Security.ActionTaken.Modify, "");
							}
						}
						if (!WillDelete) {
							// Totals are moved only when both the old and new cust_id are
							// non-empty and differ. For example, a row loaded as "A100" and saved
							// as "A200" runs Customers_Totals_OTC_UpdateCustID with @new "A200"
							// and @old "A100". loadedCustID then becomes "A200", so the next save
							// does not move them again.
							if (loadedCustID != "") {
								if (Customer_ID != "") {
									if (loadedCustID != Customer_ID) {
										// Moving totals to new customer
										SqlCommand tr = new SqlCommand();
										tr.Parameters.Add ("@new", SqlDbType.VarChar, 50);
										tr.Parameters.Add ("@old", SqlDbType.VarChar, 50);
										tr.Parameters["@new"].Value = Customer_ID;
										tr.Parameters["@old"].Value = loadedCustID;

										AccessSP.NonQuery (dbString, "Customers_Totals_OTC_UpdateCustID", tr);
										tr.Dispose();tr=null;

										loadedCustID = Customer_ID;
									}
								}
							}
						}
					} catch (DBConcurrencyException dbcEx) {
						// Dirty is cleared first. An update that affected 0 rows is retried
						// through ForceSave. A delete conflict becomes error code db669, and
						// anything else is rethrown with the original message and stack trace.
						IsDirty = false;
						if (dbcEx.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >=0) {
							ForceSave();
						} else {
							if (dbcEx.Message.IndexOf ("DeleteCommand") >= 0) {
								throw new ApplicationException ("db669");
							} else {
								throw (new ApplicationException ("Error Saving Customers_OTCInfo\r\n" + dbcEx.Message + "\r\n" + dbcEx.StackTrace));
							}
						}
					}
				}

				// Follow-up work runs only when rows were actually sent to the database.
				if (HasChanges) {
					if (WillInsert) {
						// The handler is detached because it is attached anew on every insert.
						// Leaving it would stack one more subscription per insert.
						da.RowUpdated -= new SqlRowUpdatedEventHandler (OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						// Raising an event with no subscribers throws NullReferenceException,
						// which these catches absorb. They also absorb that exception if a
						// subscriber itself throws it.
						try {
							Inserted_Record (NewPKeyVal);
						} catch (NullReferenceException) {}
					} else if (WillDelete) {
						WillDelete = false;

						try {
							// Delete sets NewPKeyVal to the row's id before saving, so subscribers
							// receive the deleted key here.
							Deleted_Record (NewPKeyVal);
						} catch (NullReferenceException) {}
					} else {
						try {
							Updated_Record (Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						} catch (NullReferenceException) {}
					}
				}
				cmdBldr.Dispose();cmdBldr=null;
				ds1.Dispose();ds1 = null;
				IsDirty = false;
			}
		}

		// Create a new Account
		public void AddNew(string CustomerName) {
			// The name is resolved to a customer key first. A name with no customer gives 0, and
			// the overload below then does nothing.
			long tval = GetCustomerID(CustomerName);
			AddNew (tval);
		}
		public void AddNew(long IDofCustomer) {
			// Creating requires create rights. Otherwise error code sec102 is thrown before
			// anything is loaded.
			if (!objSec.CanCreate) {
				// No access
				throw (new ApplicationException ("sec102"));
			}
			// A key of 0 or less returns silently. If a row already exists for the key, LoadInfo
			// simply loads it and no second row is created.
			if (IDofCustomer > 0) {
				LoadInfo(IDofCustomer, "", true);
			}
		}

		public void Delete () {
			if (!objSec.CanDelete) {
				// No access
				throw (new ApplicationException ("sec101"));
			}

			// The id and name are captured before the row is deleted. AcceptChanges inside
			// SaveInfo removes a deleted row, so it can't be read afterwards.
			NewPKeyVal = Convert.ToInt64 (ds.Tables[0].Rows[0]["id"]);
			long tmpPKey = NewPKeyVal;
			string tmpCustomer = customer_name;

			// The flags send SaveInfo down the delete path: no stamping, no Modify log, no totals
			// move, and Deleted_Record is raised.
			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();

			// Log stuff
			objSec.LogDatabaseTransaction ("customers_otcinfo", tmpPKey.ToString(), tmpCustomer, "", "", "", "", (int)LanraRel.Security.ActionTaken.Delete, "");

			IsDirty = false;
			DidDeleteRecord (tmpPKey);
		}

		// Reload the loaded Account, no matter what
		public void CancelUpdate() {
			// Clearing the dirty flag first means the save step in LoadInfo skips writing, so
			// pending edits are discarded and the row is refetched by loadedValue.
			IsDirty = false;
			Load (loadedValue);
		}
		
		/// <summary>
		/// The four Can* properties pass straight through to the section's security object.
		/// </summary>
		public bool CanEdit {
			get {
				return objSec.CanEdit;
			}
		}
		public bool CanView {
			get {
				return objSec.CanView;
			}
		}
		public bool CanCreate {
			get {
				return objSec.CanCreate;
			}
		}
		public bool CanDelete {
			get { 
				return objSec.CanDelete;
			}
		}

		// -----------------------------------------------
		// STATIC Functions
		// To only return information

		// To only return information
		public static bool DoesCustomerIDExist (string ConnectionString, string OTCCustomerID) {
			// Returns whatever boolean Customers_OTC_IsDistinct yields for the given OTC id.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@cust_id", OTCCustomerID);
			bool tReturnVal = AccessSP.Boolean_SP (ConnectionString, "Customers_OTC_IsDistinct", cmd);
			cmd.Dispose();cmd=null;

			return tReturnVal;
		}
		public static string GetOTCIDForCustomerName (string ConnectionString, string CustomerName) {
			// Looks up the OTC id from a customer name through Customers_OTCInfo_GetOTCIdFromName.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@name", CustomerName);
			string tReturnVal = AccessSP.String_SP(ConnectionString, "Customers_OTCInfo_GetOTCIdFromName", cmd);
			cmd.Dispose();cmd=null;
			return tReturnVal;
		}
		public static bool IsUserAccount_AtMax (string ConnectionString, string CustomerID) {
			// Uses a temporary record with an empty user name. The account is at its maximum only
			// if limiting is on, the maximum is above 0 and the amount due reaches it. For
			// example, max 500 with 520 due gives true, while max 0 gives false whatever is due.
			bool ReturnVal = false;
			double l_Total = 0;

			OverTheCounter tr = new OverTheCounter (ConnectionString, "");

			tr.Load_FromOTCId (CustomerID);
			if (tr.LimitAmountDue) {
				l_Total = Totals.GetAmountDue_OTC (ConnectionString, CustomerID);
				if (l_Total >= tr.MaximumAmountDue && tr.MaximumAmountDue > 0) {
					ReturnVal = true;
				}
			}

			tr.DisposeEverything();tr=null;

			return ReturnVal;
		}

		public static string GetDiscountLevel (string ConnectionString, string OTCCustomerID) {
			// The level is returned only when use_level is true; otherwise, or on any exception,
			// the result is empty. For example, levels "B" with use_level false gives "". No row
			// also gives "".
			string tReturnVal = "";
			SqlCommand cmd = new SqlCommand();
			DataTable dt = new DataTable();
			try {
				string tUseLevel = "";

				cmd.Parameters.Add ("@cust_id", OTCCustomerID);
				dt = AccessSP.Table_SP (ConnectionString, "Customers_OTCInfo_GetLevel", cmd);
				if (dt.Rows.Count > 0) {
					tUseLevel = dt.Rows[0]["levels"].ToString();
					if (! Convert.ToBoolean (dt.Rows[0]["use_level"])) {
						tUseLevel = "";
					}
				}
				tReturnVal = tUseLevel;
			} catch (Exception) {
				tReturnVal = "";
			}
			dt.Dispose();dt=null;
			cmd.Dispose();cmd=null;
			return tReturnVal;
		}
		public static string GetCountyForCustomer (string ConnectionString, string OTCCustomerID) {
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@cust_id", OTCCustomerID);

			string county = AccessSP.String_SP (ConnectionString, "Customers_OTCInfo_GetCounty", cmd);
	
			cmd.Dispose();cmd=null;

			return county;
		}

		public static DataTable ListPartsHistory (string ConnectionString, string OTCCustomerID, bool ShowQuotes) {
			// The parameters are typed explicitly: @cust_id as VarChar(50) and @show_quotes as a
			// Bit.
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add ("@cust_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add ("@show_quotes", SqlDbType.Bit, 1);
			cmd.Parameters["@cust_id"].Value = OTCCustomerID;
			cmd.Parameters["@show_quotes"].Value = ShowQuotes;

			DataTable dtReturnTable = AccessSP.Table_SP (ConnectionString, "OTC_PartsHistoryForCustomer", cmd);
	
			cmd.Dispose(); cmd = null;

			return dtReturnTable;
		}

		// -----------------------------------------------
		// Properties ------------------------------------

		// Customers_OTCInfo.fid
		public long ID_CustomerTable {
			// Returns 0 when nothing is loaded. A null fid makes Convert.ToInt64 throw
			// InvalidCastException; the catch writes 0 into the column so later reads succeed,
			// without setting IsDirty.
			get {
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToInt64 (ds.Tables[0].Rows[0]["fid"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set {
				// All editable setters check in this order: locked record (ui100), edit rights
				// (sec100), then length (ui101) or numeric (ui102). Every setter writes row 0, so
				// it needs a loaded row.
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (! IsNumeric(value)) { throw (new ApplicationException ("ui102")); }
				
				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cust_id 
		public string Customer_ID {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cust_id"].ToString();
			}
			set {
				// The length is checked before trimming: "  A100  " is stored as "A100", but 52
				// characters throws even if the trimmed text would fit. A changed value makes the
				// next save move totals to the new id.
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cust_id"] = value.Trim();
				IsDirty = true;
			}
		}
		public string CustomerName {
			get {
				// Unlike the cached customer_name, this queries the database on every read, using
				// the current cust_id, including unsaved edits.
				return Customer.GetCustomerName_FromOTCId (dbString, Customer_ID);
			}
		}

		// Customers_OTCInfo.otc_terms
		public string Terms {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["otc_terms"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["otc_terms"] = value.Trim();
				IsDirty = true;
			}
		}

		// Notify when notes are created
		public bool Notify_NotesOnOTCCreate {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["notify_notes"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["notify_notes"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }

				ds.Tables[0].Rows[0]["notify_notes"] = value;
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.resale
		public string ResaleNumber {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["resale"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["resale"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.parts_dis
		public bool PartsDiscount_Use {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["parts_dis"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["parts_dis"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				// Parts discount and discount-over-cost exclude each other. Turning this on clears
				// the other flag and raises Updated_DiscountCheckBoxes. Clearing passes false, so
				// the other setter does not call back here.
				ds.Tables[0].Rows[0]["parts_dis"] = value;
				if (value) {
					if (PartsDiscount_IsOverCost) {
						PartsDiscount_IsOverCost = false;
						try {
							Updated_DiscountCheckBoxes ();
						} catch (NullReferenceException) {}
					}
				}
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.limit_account
		public bool LimitAmountDue {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["limit_account"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["limit_account"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }

				ds.Tables[0].Rows[0]["limit_account"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.max_amount_due
		public double MaximumAmountDue {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToDouble(ds.Tables[0].Rows[0]["max_amount_due"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["max_amount_due"] = 0;
					return 0;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (! IsNumeric(value)) { throw (new ApplicationException ("ui102")); }
				
				ds.Tables[0].Rows[0]["max_amount_due"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.parts_percent
		public double PartsDiscount {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToDouble(ds.Tables[0].Rows[0]["parts_percent"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["parts_percent"] = 0;
					return 0;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (! IsNumeric(value)) { throw (new ApplicationException ("ui102")); }
				
				ds.Tables[0].Rows[0]["parts_percent"] = value;
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.parts_dis_overcost
		public bool PartsDiscount_IsOverCost {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["parts_dis_overcost"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["parts_dis_overcost"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }

				ds.Tables[0].Rows[0]["parts_dis_overcost"] = value;
				// Mirror of PartsDiscount_Use: turning this on clears that flag and raises the
				// checkbox event only if it was set.
				if (value) {
					if (PartsDiscount_Use) {
						PartsDiscount_Use = false;
						try {
							Updated_DiscountCheckBoxes ();
						} catch (NullReferenceException) {}
					}
				}
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.account
		public string AccountNumber {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["account"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["account"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cc_name
		public string CreditCard_Name {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cc_name"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cc_name"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cc_num
		public string CreditCard_Number {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cc_num"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cc_num"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cc_cvc
		public string CreditCard_CVC {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cc_cvc"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				// This column allows at most 5 characters before trimming, where the other text
				// columns allow 50.
				if (value.Length > 5) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cc_cvc"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cc_expire
		public string CreditCard_ExpirationDate {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cc_expire"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cc_expire"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cc_type
		public string CreditCard_Type {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cc_type"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cc_type"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.def_shipmethod 
		public string ShippingMethod_Default {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["def_shipmethod"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["def_shipmethod"] = value.Trim();
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.def_payment 
		public string DefaultPayment {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["def_payment"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["def_payment"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.def_shipto 
		public string ShipTo_Default {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["def_shipto"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["def_shipto"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.cust_class
		public string CustomerClass {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["cust_class"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["cust_class"] = value.Trim();
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.username
		public string Web_UserName {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["username"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["username"] = value.Trim();
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.password
		public string Web_Password {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["password"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["password"] = value.Trim();
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.is_disabled
		public bool IsDisabled {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["is_disabled"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["is_disabled"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }

				ds.Tables[0].Rows[0]["is_disabled"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.levels 
		public string PricingLevel {
			get {
				if (ds.Tables.Count == 0) {
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0) {
					return "";
				}
				return ds.Tables[0].Rows[0]["levels"].ToString();
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }
				if (value.Length > 50) { throw (new ApplicationException ("ui101")); }

				ds.Tables[0].Rows[0]["levels"] = value.Trim();
				IsDirty = true;
			}
		}
		// Customers_OTCInfo.use_level 
		public bool PricingLevel_Use {
			get {
				try {
					// Also returns false when the user lacks view rights, whatever the column
					// holds.
					if (ds.Tables.Count == 0 || !objSec.CanView) {
						return false;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return false;
					}

					return Convert.ToBoolean (ds.Tables[0].Rows[0]["use_level"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["use_level"] = false;
					return false;
				}
			}
			set {
				if (IsLocked) { throw (new ApplicationException ("ui100")); }
				if (!objSec.CanEdit) { throw (new ApplicationException ("sec100")); }

				ds.Tables[0].Rows[0]["use_level"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.last_modified
		public DateTime Last_Modified {
			get {
				// Unlike the other getters, this has no table or row guards and no cast fallback,
				// so it throws when no row is loaded or the column is null.
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set {
				// This setter and the other two Last_Modified setters skip the lock and rights
				// checks, so SaveInfo can stamp them on any save.
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty = true;
			}
		}

		// Customers_OTCInfo.last_user
		public long Last_Modified_User {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToInt64 (ds.Tables[0].Rows[0]["last_user"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set {
				if (! IsNumeric(value)) { throw (new ApplicationException ("ui102")); }
				
				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}
		
		// Customers_OTCInfo.last_program
		public int Last_Modified_Program {
			get {
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToInt32 (ds.Tables[0].Rows[0]["last_program"]);
				} catch (InvalidCastException) {
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set {
				if (! IsNumeric(value)) { throw (new ApplicationException ("ui102")); }
				
				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}


		public Int64 PrimaryKey {
			get {
				// Gives 0 when nothing is loaded or id is null, for example before an insert has
				// received its key. It does not write back into the row.
				try {
					if (ds.Tables.Count == 0) {
						return 0;
					}
					if (ds.Tables[0].Rows.Count == 0) {
						return 0;
					}

					return Convert.ToInt64 (ds.Tables[0].Rows[0]["id"]);
				} catch (InvalidCastException) {
					return 0;
				}
			}
		}
		// -----------------------------------------------
		// Events
		// Inserted Record
		public event InsertedRecord Inserted_Record;
		// Updated Record
		public event UpdatedRecord Updated_Record;
		// Deleted Record
		public event DeletedRecord Deleted_Record;
		// Discount Checkboxes
		public event UpdatedMultiCheckBox Updated_DiscountCheckBoxes;

		/// <summary>
		/// Table name handed to TableNameForPKeyGet on inserts.
		/// </summary>
		private string tblName;
		private LanraRel.Security.Security_Base objSec;

		/// <summary>
		/// Display name cached by LoadInfo and used in Add, Modify and Delete log entries. It is
		/// empty when no record was found.
		/// </summary>
		private string customer_name = "";
		/// <summary>
		/// cust_id as of the last load or totals move. It is empty before the first load.
		/// </summary>
		private string loadedCustID = "";
	}
}
