/*
 * Keeps one PO_Parts_Dest row in a DataSet. The row is filled by the PO_Parts_Dest_Select
 * procedure and written back through a SqlDataAdapter and SqlCommandBuilder, and most setters
 * check the lock flag and the PurchaseOrders security object first. Load and AddNew both go
 * through LoadInfo, which saves any pending edit before it replaces the row. SaveInfo stamps the
 * audit fields, keeps the work-order estimate ID in step and fires the insert, update or delete
 * event. AddtoDestination takes a received quantity and, by Destination_Type, posts it to stock,
 * an OTC invoice line or a W/O or R/O part line, then ends in UpdateDestinationAfterAdd, which
 * raises Qty_Assigned, writes arrival history, saves and may raise label events.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using CalvaTia.Records;

namespace LanraRel.Records.PO.Parts
{
	/// <summary>
	/// Every property works on row 0 of ds.Tables[0]. Most getters return 0, false or an empty
	/// string when no table or row is present. Setters write to row 0 directly, so they need a
	/// loaded or created row first.
	/// </summary>
	public class Destinations:EBisGeneral_Record
	{
		/// <summary>
		/// Nothing is read from the database here, so the getters return their empty defaults until
		/// Load or AddNew fills ds. tblName is the name SaveInfo passes to the base class when it
		/// fetches the key of an inserted row.
		/// </summary>
		public Destinations(string ConnectionString, string UserName)
		{
			ds = new DataSet();
			dbString = ConnectionString;
			Set_UserID(UserName);
			objSec = new Security.Security_Base(ConnectionString, UserName, EBis_Sections.PurchaseOrders);
			tblName = "PO_Parts_Dest";
			// These handlers subscribe to the inherited force-save events. Whatever raises those
			// events reloads this record by its current PrimaryKey and then saves it again.
			// SaveInfo reaches that path through ForceSave when an update affects zero rows.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		#region EVENTS
		/// <summary>
		/// Events are raised by direct invocation inside try blocks that catch
		/// NullReferenceException, which is what invoking an event with no subscriber throws.
		/// Inserted_Record, Updated_Record and Deleted_Record come from SaveInfo,
		/// Added_ToDestination from UpdateDestinationAfterAdd, and Added_WORO from ActualAddWORO.
		/// Print_SingleLabel is raised from AddtoLabels and is checked for null instead of caught.
		/// </summary>
		public delegate void InsertedRecord(long NewPKeyVal);
		public event InsertedRecord Inserted_Record;
		public delegate void UpdatedRecord(long NewID);
		public event UpdatedRecord Updated_Record;
		public delegate void DeletedRecord(long DeletedPKeyVal);
		public event DeletedRecord Deleted_Record;
		public delegate void AddedToDestination();
		public event AddedToDestination Added_ToDestination;
		public delegate void AddedWORO(long lval);
		public event AddedWORO Added_WORO;
		/// <summary>
		/// AddtoLabels passes the receipt's ControlNo in the WORO_Number slot and the text built in
		/// UpdateDestinationAfterAdd as DestinationNumber. QtyEa is the quantity for that one
		/// label.
		/// </summary>
		public delegate void PrintSingleLabel(string PartNumber, string PartDescription, string SerialNumber, string PurchaseOrderNumber, string Lot, string Location, string ShelfLife, string DestinationType, string DestinationNumber, string WORO_Number, string OptionalInfo, double QtyEa, string Condition);
		public event PrintSingleLabel Print_SingleLabel;

		/// <summary>
		/// When this is reached from SaveInfo's concurrency handler, IsDirty has already been
		/// cleared. Load's leading SaveInfo call therefore writes nothing, and the row is simply
		/// fetched again by PrimaryKey.
		/// </summary>
		private void ReloadInfoForForceSave()
		{
			Load(PrimaryKey);
		}

		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}
		#endregion

		#region VARIABLES
		/// <summary>
		/// These snapshots are taken at the end of LoadInfo and are refreshed only on the next
		/// load, not after a save. SaveInfo compares the current number and item against them to
		/// decide whether to request a new estimate ID.
		/// </summary>
		private string strPreviousDestNum="";
		private string strPreviousDestType="";
		private int strPreviousItemNum;
		private string tblName;
		private Security.Security_Base objSec;
		private bool bPrintLabelsImmediately;

		/// <summary>
		/// These are per-part switches for printing labels on W/O or R/O destinations and on OTC
		/// destinations, and UpdateDestinationAfterAdd reads them. LoadLabelPrintingSettings fills
		/// them only when its query returns a row; otherwise they keep their earlier values, which
		/// are false for a fresh instance.
		/// </summary>
		private bool labels_WORO;
		private bool labels_OTC;
		#endregion

		#region PROPERTIES
		/// <summary>
		/// The permission flags come from the Security_Base built in the constructor. Setters throw
		/// sec100, AddNew throws sec102 and Delete throws sec101 when the matching flag is false.
		/// </summary>
		public bool CanEdit{get{return objSec.CanEdit;}}
		public bool CanView{get{return objSec.CanView;}}
		public bool CanCreate{get{return objSec.CanCreate;}}
		public bool CanDelete{get{return objSec.CanDelete;}}

		/// <summary>
		/// Returns/Sets the ForeignKey to the PO_Parts table
		/// </summary>
		public long ForeignID
		{
			// Convert.ToInt64 on a DBNull column throws InvalidCastException; the catch then
			// writes 0 into the row and returns 0. That write changes the DataRow state but not
			// IsDirty, so it reaches the database only along with a later real change. The numeric
			// and boolean getters below repeat this pattern.
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			// The checks run in a fixed order: lock (ui100), then edit permission (sec100), then
			// IsNumeric (ui102). The value is written to row 0 with no row check, so calling this
			// before a record is loaded throws from the DataTable indexer.
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns the Destination Type and Number in a friendly format.
		/// Work Order: [Number], Item #[num]
		/// Repair Order: [Number], Item #[num]
		/// OTC Invoice: [Number]
		/// Stock (Owner): [Number]
		/// Type
		/// Returns blank if not found
		/// </summary>
		public string FullDestinationInfo
		{
			// For example, type "Work Order" with number "1234" and item 2 gives "Work Order:
			// 1234, Item #2", and "OTC Invoice" with "5678" gives "OTC Invoice: 5678". "Shop"
			// gives just "Shop", and an unloaded record gives an empty string.
			get
			{
				switch (Destination_Type)
				{
					case "Work Order":
						return "Work Order: " + this.Destination_Number + ", Item #" + Destination_ItemNumber.ToString();
					case "Repair Order":
						return "Repair Order: " + this.Destination_Number + ", Item #" + Destination_ItemNumber.ToString();
					case "OTC Invoice":
						return "OTC Invoice: " + this.Destination_Number;
					case "Stock (Owner)":
						return "Stock (Owner): " + this.Destination_Number;
					default:
						return Destination_Type;
				}
			}
		}
		
		/// <summary>
		/// Returns/Sets the type of Destination. (Stock, Stock (Owner), Shop, Work Order, Repair Order, OTC Invoice), cannot be over 20 characters
		/// </summary>
		public string Destination_Type
		{
			get
			{
				if (ds.Tables.Count==0) return "";
				if (ds.Tables[0].Rows.Count==0) return "";

				return ds.Tables[0].Rows[0]["dest"].ToString();
			}
			// The length test runs before trimming and uses >= 20, so at most 19 characters are
			// accepted even when trimming would shorten the value; a null value throws on Length.
			// AddtoDestination and SaveInfo compare against exact strings such as "Work Order", so
			// any other spelling matches none of their cases.
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (value.Length >= 20) throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["dest"] = value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the Destination number. A string representing W/O, R/O or OTC
		/// </summary>
		public string Destination_Number
		{
			get
			{
				if (ds.Tables.Count==0) return "";
				if (ds.Tables[0].Rows.Count==0) return "";

				return ds.Tables[0].Rows[0]["dest_num"].ToString();
			}
			// This follows the same rule as Destination_Type but with a 49-character limit. For an
			// OTC destination, AddtoDestination overwrites this value with the open invoice number
			// it finds.
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (value.Length >= 50) throw new System.ApplicationException("ui101");

				ds.Tables[0].Rows[0]["dest_num"] = value.Trim();
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the item # assigned, when Destination_Type is W/O or R/O
		/// </summary>
		public int Destination_ItemNumber
		{
			// FullDestinationInfo reads this value, and so do SaveInfo's estimate check and the
			// W/O and R/O paths, which use it to select the estimate item through
			// GotoItem_GetEstimate_ID.
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToInt32(ds.Tables[0].Rows[0]["dest_item"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["dest_item"] = 0;
					return 0;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");
								
				ds.Tables[0].Rows[0]["dest_item"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the quantity assigned to this destination
		/// </summary>
		public double Qty
		{
			// This is the quantity planned for this destination. The one-argument AddtoDestination
			// adds Qty minus Qty_Assigned, and UpdateDestinationAfterAdd marks the record
			// Processed once Qty_Assigned reaches Qty.
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["qty"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty"] = 0;
					return 0;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");
								
				ds.Tables[0].Rows[0]["qty"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the amount that's been assigned to the destination
		/// </summary>
		public double Qty_Assigned
		{
			// UpdateDestinationAfterAdd raises this by each added quantity and never caps it at
			// Qty, so it can exceed Qty.
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["qty_assign"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["qty_assign"] = 0;
					return 0;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");
								
				ds.Tables[0].Rows[0]["qty_assign"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Returns if the record should be automatically reordered based on PO Part and PO Overview restock settings
		/// </summary>
		public bool IsAutoReorder
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return false;
					if (ds.Tables[0].Rows.Count==0) return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_autoorder"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["is_autoorder"] = false;
					return false;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");

				ds.Tables[0].Rows[0]["is_autoorder"] = value;
				IsDirty = true;
			}
		}
		/// <summary>
		/// Returns True or False depending on whether the item has been added to Labels, WORO Equipment, Arrival History, etc.
		/// </summary>
		public bool Processed
		{
			// UpdateDestinationAfterAdd sets this to true when Qty_Assigned reaches Qty; nothing
			// in this class sets it back to false.
			get
			{
				try
				{
					if (ds.Tables.Count==0) return false;
					if (ds.Tables[0].Rows.Count==0) return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["processed"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["processed"] = false;
					return false;
				}
			}
			set
			{
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");


				ds.Tables[0].Rows[0]["processed"] = value;
				IsDirty=true;
			}
		}

		/// <summary>
		/// LoadInfo sets this true on creation only when the caller asked for a consumable and the
		/// type is exactly "Stock"; every other new row gets false.
		/// </summary>
		public bool Consumable
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return false;
					if (ds.Tables[0].Rows.Count==0) return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["consumable"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["consumable"] = false;
					return false;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				
				ds.Tables[0].Rows[0]["consumable"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// SaveInfo maintains this value. It requests a new ID when a W/O or R/O destination's
		/// number or item has changed since load, and it resets the value to 0 for any other type.
		/// Because both go through this setter, the save throws here on a locked record or for a
		/// user without edit rights.
		/// </summary>
		public long WO_Estimate_ID
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToInt64(ds.Tables[0].Rows[0]["wo_estimate_id"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["wo_estimate_id"] = 0;
					return 0;
				}
			}
			set 
			{ 
				if (IsLocked) throw new System.ApplicationException("ui100");
				if (!objSec.CanEdit) throw new System.ApplicationException("sec100");
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");
								
				ds.Tables[0].Rows[0]["wo_estimate_id"] = value;
				IsDirty=true;
			}
		}
		
		/// <summary>
		/// Unlike the other getters, this one has no empty-table guard and no InvalidCastException
		/// catch, so reading it needs a loaded row with a non-null value. The setter has no lock or
		/// permission check, which lets SaveInfo stamp it.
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
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the UserID of the last user that submitted this record. Values less than zero are not allowed.
		/// </summary>
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			// IsNumeric is the only check, with no lock or permission test, so SaveInfo's stamping
			// of the saving user succeeds whatever CanEdit is.
			set 
			{ 
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// Returns/Sets the last ProgramID that was used to modify the table. Values less than 1 are not allowed. 
		/// </summary>
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;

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
				if (!IsNumeric(value)) throw new System.ApplicationException("ui102");

				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty=true;
			}
		}
		/// <summary>
		/// This returns 0 when there is no row or the id cannot be converted, and unlike the other
		/// getters it writes nothing back. LoadInfo copies it into loadedValue, which CancelUpdate
		/// reloads.
		/// </summary>
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count==0) return 0;
					if (ds.Tables[0].Rows.Count==0) return 0;
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (System.InvalidCastException)
				{
					return 0;
				}
			}
		}
		#endregion

		/// <summary>
		/// This calls PO_Overview_PrintLabelsForNonStock with the PO part ID and takes the first
		/// two columns of the first row as the W/O-R/O and OTC label switches. AddtoDestination
		/// calls it before the OTC, W/O and R/O paths, so UpdateDestinationAfterAdd sees current
		/// values.
		/// </summary>
		private void LoadLabelPrintingSettings(long PO_Part_ID)
		{
			//go out and get the settings we need
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_part_id",SqlDbType.BigInt,8);
			cmd.Parameters["@po_part_id"].Value = PO_Part_ID;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(dbString, "PO_Overview_PrintLabelsForNonStock", cmd);
			cmd.Dispose();
			cmd = null;

			if (dt.Rows.Count > 0)
			{
				this.labels_WORO = Convert.ToBoolean(dt.Rows[0][0]);
				this.labels_OTC = Convert.ToBoolean(dt.Rows[0][1]);
			}

			dt.Dispose();
			dt = null;
		}

		/// <summary>
		/// Loads the record based upon the PO_Parts_Dest_ID
		/// </summary>
		/// <param name="id"></param>
		public void Load(long id)
		{
			// CreateIfNotExist is false, so an id with no row leaves the table empty and
			// FoundRecord false, and loadedValue keeps the requested id.
			LoadInfo(id,0, "", "", 0, 0, false, false);
		}

		/// <summary>
		/// Actually loads all the data based upon values given, or creates new record if not found (given the settings)
		/// </summary>
		/// <param name="lval"></param>
		/// <param name="PO_Part_ID"></param>
		/// <param name="DestType"></param>
		/// <param name="DestNum"></param>
		/// <param name="ItemNum"></param>
		/// <param name="QtyToOrder"></param>
		/// <param name="CreateIfNotExist"></param>
		private void LoadInfo(long lval, long PO_Part_ID, string DestType, string DestNum, int ItemNum, double QtyToOrder, bool CreateIfNotExist, bool Consumable)
		{
			// Pending edits to the currently loaded row are saved before it is cleared, so loading
			// a different record commits them. CancelUpdate clears IsDirty first to avoid that.
			if (IsLoaded) 
			{
				SaveInfo();
				ds.Clear();
			}
			JustLoadedRecord();

			// A new adapter is made on every load. SaveInfo builds its SqlCommandBuilder on this
			// adapter, so its insert, update and delete commands are derived from the latest
			// select.
			da = new SqlDataAdapter("", dbString);

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "PO_Parts_Dest_Select";
			// Only @id is sent. AddNew passes 0, so its create path runs whenever no row has id 0.
			// The part, type, number and item are used only to fill the new row, never to look an
			// existing one up.
			da.SelectCommand.Parameters.Add("@id",lval);
			da.Fill(ds);
			IsLoaded=true;

			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					// Without a positive part ID and a non-empty type, nothing is created,
					// FoundRecord stays false and the table stays empty.
					if (PO_Part_ID > 0 && DestType != "")
					{
						SetFieldtoBlank myS = new SetFieldtoBlank();
						DataRow dr = ds.Tables[0].NewRow();

						// SetFieldtoBlank fills every column from index 1 on, and column 0 is left
						// as NewRow made it. The named fields are then written to the DataRow
						// directly, so the length, lock and permission checks in the property
						// setters do not apply.
						int i = 0; int y = ds.Tables[0].Columns.Count;
						for (i=1;i < y;i++)
						{
							myS.SetField(ds, dr, i);
						}

						dr["fid"] = PO_Part_ID;
						dr["dest"] = DestType;
						dr["dest_num"] = DestNum;
						dr["dest_item"] = ItemNum;
						dr["qty"] = QtyToOrder;
						if (Consumable && DestType=="Stock")
							dr["consumable"] = true;
						else
							dr["consumable"] = false;
									
						// The row is inserted at once, because IsDirty and WillInsert make the
						// following SaveInfo take the insert path. That path writes the generated
						// key into the row and fires Inserted_Record.
						ds.Tables[0].Rows.Add(dr);
						IsDirty = true;
						WillInsert = true;
						SaveInfo();
						FoundRecord=true;
						DidAdd=true;
					}
					else FoundRecord=false;
				}
				else
					FoundRecord=false;
			}
			else
				FoundRecord=true;
			// IsDirty is cleared on every path, so a freshly loaded or created record starts with
			// no pending edit.
			IsDirty = false;

			// Each successful load is written to the transaction log, as Add for a row just
			// created and as View otherwise. Nothing is logged when no row was found.
			if (FoundRecord)
			{
				if (DidAdd)
					objSec.LogDatabaseTransaction("po_parts_dest",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)LanraRel.Security.ActionTaken.Add,"");
				else
					objSec.LogDatabaseTransaction("po_parts_dest",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)LanraRel.Security.ActionTaken.View,"");
			}

			// This is the baseline for the estimate-ID check in SaveInfo, read from the loaded or
			// created row.
			strPreviousDestNum = Destination_Number;
			strPreviousItemNum = Destination_ItemNumber;
			strPreviousDestType= Destination_Type;

			// For example, if AddNew creates a row that receives key 57, loadedValue becomes 57
			// rather than the 0 that was passed in. Cancelling later then reloads that new row.
			loadedValue = FoundRecord ? PrimaryKey : lval;
		}

		/// <summary>
		/// Actually saves the record in the database file
		/// </summary>
		public void SaveInfo()
		{
			// Without IsDirty the call does nothing. A save with IsDirty set but no changed rows
			// skips the update and fires no event.
			if (IsDirty) 
			{
				// The audit fields are skipped on delete because the only row is already marked
				// deleted and its values can no longer be written. Rows.Count still counts that
				// deleted row, so the WillDelete test is what keeps the code from touching it.
				if ((!WillDelete) && (ds.Tables[0].Rows.Count > 0))
				{
					Last_Modified = DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = lngUserID;
				}
				if (!WillDelete)
				{
					if (Destination_Type=="Work Order" || Destination_Type=="Repair Order")
					{
						// For example, a W/O loaded as number 1234, item 2 and edited to item 3
						// gets a fresh estimate ID for ForeignID, 1234 and item 3; a result of 0
						// or less keeps the old ID. A change of type alone, with the same number
						// and item, does not trigger this. Since only LoadInfo resets the
						// baselines, every dirty save before the next load requests an ID again.
						if (strPreviousItemNum != this.Destination_ItemNumber || strPreviousDestNum != this.Destination_Number)
						{
							//the item number/destination number was changed, assign a new estimate ID
							long est_id = GetNew_WO_Estimate_ID(dbString, this.ForeignID, Destination_Number, Destination_ItemNumber);
							if (est_id > 0)
							{
								this.WO_Estimate_ID = est_id;
							}
						}
					}
					
					// Other destination types are saved with WO_Estimate_ID 0, because a positive
					// ID is reset before the row is written.
					if (Destination_Type!="Work Order" && Destination_Type!="Repair Order" && WO_Estimate_ID > 0)
					{
						this.WO_Estimate_ID = 0;
					}
				}

				bool WasSaveDone=false;

				// The builder derives the insert, update and delete commands from da's select
				// command.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);
				if (WillInsert)
				{
					// TableNameForPKeyGet, the RowUpdated handler, cn and NewPKeyVal are static
					// members of the base class, shared by every record instance. After Update,
					// this method reads the new key from NewPKeyVal, and it later closes cn and
					// unhooks the handler.
					EBisGeneral_Record.TableNameForPKeyGet=tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
					EBisGeneral_Record.cn = cb.GetUpdateCommand().Connection;
				}

				DataSet myChanges;
				// GetChanges returns null when the DataSet has no changed rows. In that case no
				// update runs and WasSaveDone stays false.
				myChanges = ds.GetChanges();
				if (myChanges != null)
				{
					try
					{
						// WasSaveDone is set before Update, so a concurrency error handled by
						// ForceSave below still counts as a save, and the insert, delete or update
						// event fires afterwards.
						WasSaveDone=true;
						da.Update(myChanges);
						DidSave=true;
						if (WillInsert)
						{
							// The key is written before AcceptChanges, so the assignment is
							// accepted together with the saved row instead of being left as a
							// pending change.
							ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
						}
						// AcceptChanges also removes a deleted row from the table. After a delete,
						// Rows.Count is therefore 0 and no Modify entry is logged; Delete logs its
						// own entry.
						ds.AcceptChanges();

						if ((!WillDelete) && (ds.Tables[0].Rows.Count > 0))
						{
							objSec.LogDatabaseTransaction("po_parts_dest",ds.Tables[0].Rows[0]["id"].ToString(),"","","","","",(int)LanraRel.Security.ActionTaken.Modify,"");
						}

					}
					catch (System.Data.DBConcurrencyException Ex)
					{
						// Errors are told apart by the exception's message text. A zero-row
						// UpdateCommand result goes to ForceSave after IsDirty is cleared, and a
						// message mentioning DeleteCommand becomes db669. Anything else is
						// rethrown with the message and stack trace. The two throwing branches
						// leave WillInsert and WillDelete as they were.
						IsDirty=false;
						if (Ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else
						{
							if (Ex.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
								throw new System.ApplicationException("Error Saving Record\r\n" + Ex.Message + "\r\n" + Ex.StackTrace);
						}
					}
				}

				if (WasSaveDone)
				{
					if (WillInsert)
					{
						da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
						cn.Close();
						this.WillInsert=false;
						DidInsert=true;

						// Inserted_Record gets the generated key, Deleted_Record gets the key that
						// Delete stored in NewPKeyVal, and Updated_Record gets the row's id. Each
						// catch absorbs the NullReferenceException thrown when the event has no
						// subscriber.
						try
						{
							Inserted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{}
					}
					else if (WillDelete)
					{
						WillDelete=false;
						try
						{
							Deleted_Record(EBisGeneral_Record.NewPKeyVal);
						}
						catch (NullReferenceException)
						{}
											
					}
					else
					{
						try
						{
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch (NullReferenceException)
						{}
					}
				}
				IsDirty = false;
			}
		}

		/// <summary>
		/// Trys to load a record matching these information: PO_Part_ID, Destination_Type, Destination_Number, and Destination_ItemNumber, if not it will create a new record.
		/// </summary>
		/// <param name="PO_Part_ID"></param>
		/// <param name="DestType"></param>
		/// <param name="DestNum"></param>
		/// <param name="ItemNum"></param>
		/// <param name="QtyToOrder"></param>
		public void AddNew(long PO_Part_ID, string DestType, string DestNum, int ItemNum, double QtyToOrder, bool Consumable)
		{
			// A part ID of 0 or less, or an empty type, makes this a silent no-op: nothing is
			// thrown, and the previously loaded record, if any, stays loaded.
			if (!objSec.CanCreate) throw new ApplicationException("sec102");
			if (PO_Part_ID > 0 && DestType != "")
			{
				this.LoadInfo(0,PO_Part_ID, DestType, DestNum, ItemNum, QtyToOrder, true, Consumable);
			}
		}

		/// <summary>
		/// Deletes the record currently loaded
		/// </summary>
		public void Delete()
		{
			// The row's id is copied into the static NewPKeyVal so that SaveInfo's Deleted_Record
			// reports it. The insert flags are cleared so that SaveInfo takes the delete branch,
			// and the row is marked deleted before saving. A loaded row is required, since the id
			// is read from row 0 first.
			if (!objSec.CanDelete) throw new ApplicationException("sec101");

			EBisGeneral_Record.NewPKeyVal=Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long DeletedPKeyVal = EBisGeneral_Record.NewPKeyVal;
			DidInsert=false;WillInsert=false;
			this.WillDelete=true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty=true;
			SaveInfo();
			// The delete is logged here because SaveInfo logs only Modify, and only while a row is
			// still present.
			objSec.LogDatabaseTransaction("po_parts_dest",DeletedPKeyVal.ToString(),"","","","","",(int)LanraRel.Security.ActionTaken.Delete,"");
			IsDirty=false;
			DidDeleteRecord(DeletedPKeyVal);
		}

		/// <summary>
		/// Cancels the current update (forgets any changes made from the last loaded file)
		/// </summary>
		public void CancelUpdate()
		{
			// IsDirty is cleared first so that LoadInfo's save-before-reload step writes nothing,
			// and the row is then fetched again by loadedValue. For example, if Qty is edited on a
			// record loaded as 57 and this is called, Qty returns to its stored value.
			IsDirty=false;
			Load(loadedValue);
		}

		#region STATIC FUNCTIONS

		/// <summary>
		/// Adds all the destinations for a new PO_Part_ID
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="UserName"></param>
		/// <param name="dtGen"></param>
		public static void AddRecordsFromGenericTable(string ConnectionString, string UserName, DataTable dtGen)
		{
			// One instance is reused for all rows. Each AddNew goes through LoadInfo, which saves
			// the previous row (already saved on creation) and then creates the next. Rows with
			// fid of 0 or less, an empty dest or qty of 0 or less are skipped, while a DBNull in
			// fid or qty makes Convert throw InvalidCastException and stops the loop.
			Destinations aDest = new Destinations(ConnectionString, UserName);

			for (int i=0;i<dtGen.Rows.Count;i++)
			{
				DataRow dr = dtGen.Rows[i];

				if (Convert.ToInt64(dr["fid"]) > 0 && dr["dest"].ToString() != "" && Convert.ToDouble(dr["qty"]) > 0)
				{
					aDest.AddNew(Convert.ToInt64(dr["fid"]),dr["dest"].ToString(), dr["dest_num"].ToString(), Convert.ToInt32(dr["dest_item"]), Convert.ToDouble(dr["qty"]), Convert.ToBoolean(dr["consumable"]));
				}
			}
		}

		/// <summary>
		/// Returns a DataTable formatted for a List object given a foreign ID pointing to a PO_Part.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_Part_ID"></param>
		/// <returns></returns>
		public static System.Data.DataTable GetDestinationsForPart(string ConnectionString, long PO_Part_ID)
		{
			// The part ID is passed as text under @fid, and the remaining arguments are empty.
			return VariousLists.ReturnTable(ConnectionString, "PO_Parts_Dest_ListForPart", PO_Part_ID.ToString(), "@fid", "", "");
		}

		/// <summary>
		/// Gets the total number ordered for a particular part.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PO_Part_ID"></param>
		/// <returns></returns>
		public static double GetQtyOrdered_ForPart(string ConnectionString, long PO_Part_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@fid", System.Data.SqlDbType.BigInt, 8);
			cmd.Parameters["@fid"].Value = PO_Part_ID;

			double dval = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "PO_Parts_Dest_GetQtyForPart", cmd);
			cmd.Dispose(); cmd=null;

			return dval;
			
		}

		public static DataTable List_UnprocessedDestinationsForPart(string ConnectionString, long PO_Part_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@fid",SqlDbType.BigInt, 8);
			cmd.Parameters["@fid"].Value = PO_Part_ID;

			// The DataTable is returned to the caller, who owns it; only the command is disposed
			// here.
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "PO_Parts_ListUnfulfilledDestinations", cmd);
			cmd.Dispose();cmd=null;

			return dt;
		}

		/// <summary>
		/// Attempts to update any unfulfilled destinations given a part number, where they're W/O or R/O, and the estimate ID matches the old_est_id to match
		/// what we want to continue a part to. Primarily used in the Common.Stock.UseStockIn class.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="PartNumber"></param>
		/// <param name="Old_Est_ID"></param>
		/// <param name="New_Est_ID"></param>
		/// <param name="New_WorkOrder"></param>
		/// <param name="New_ItemNumber"></param>
		public static void UpdateDestinationsForContinuedItem(string ConnectionString, string PartNumber, long Old_Est_ID, long New_Est_ID, string New_WorkOrder, int New_ItemNumber)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@old_est_id", System.Data.SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@new_est_id", System.Data.SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@dest_num", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@dest_item", System.Data.SqlDbType.Int, 4);

			cmd.Parameters["@part_number"].Value = PartNumber;
			cmd.Parameters["@old_est_id"].Value = Old_Est_ID;
			cmd.Parameters["@new_est_id"].Value = New_Est_ID;
			cmd.Parameters["@dest_num"].Value = New_WorkOrder;
			cmd.Parameters["@dest_item"].Value = New_ItemNumber;

			CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PO_Parts_UpdateDestForContinued", cmd);
			cmd.Dispose();cmd=null;
		}


		#endregion

		#region PUBLIC ADDING FUNCTIONS
		
		/// <summary>
		/// A master part is created only when the location's options require parts to exist in
		/// MasterParts and the number is missing; otherwise nothing changes. The stock path in
		/// AddtoDestination runs its own check without consulting these options.
		/// </summary>
		private void AddPartToMasterParts_IfPrefsWantsIt(DestinationInfo i)
		{
			//make sure we're suppose to add the part
			Config.Options myOpt = new LanraRel.Config.Options(dbString, i.LocationID);
			myOpt.LoadInfo();
			
			if (myOpt.Parts_MustBe_InMParts_ToAdd)
			{
				//check to see if the part is in MasterParts

				if (!MasterParts.General.DoesPartNumberExist(dbString, i.PartNumber))
				{
					MasterParts.General myMaster = new LanraRel.Records.MasterParts.General(dbString, this.objSec.UserName, i.LocationID);
					myMaster.AddNew(i.PartNumber);
					myMaster.Description = i.PartDescription;
					myMaster.SaveInfo();
				}
			}

			myOpt.DisposeEverything();
			myOpt = null;
		}
		
		/// <summary>
		/// Calls the AddtoDestination function with the QtyAdd equal to the difference between the records Qty and Qty_Assigned
		/// </summary>
		/// <param name="i"></param>
		public void AddtoDestination(DestinationInfo i)
		{
			// For example, Qty 10 and Qty_Assigned 4 add 6. When Qty_Assigned already equals or
			// exceeds Qty, the difference is 0 or negative, and the overload below does nothing.
			double d_qty = Qty - Qty_Assigned;
			AddtoDestination(i, d_qty);
		}

		/// <summary>
		/// Adds QtyAdd to this destination, using the information passed to calculate cost, pull_from, processed, etc.
		/// </summary>
		/// <param name="i"></param>
		/// <param name="QtyAdd"></param>
		public void AddtoDestination(DestinationInfo i, double QtyAdd)
		{
			// A QtyAdd of 0 or less, or a Destination_Type that matches none of the cases, returns
			// with no change, history, label or event.
			if (QtyAdd > 0)
			{
				switch (this.Destination_Type)
				{
					// Shop has no target record, so only this destination's own bookkeeping runs.
					case "Shop":
						this.UpdateDestinationAfterAdd(i, QtyAdd);
						return;

					case "Stock":
					case "Stock (Owner)":

						// The stock types always make sure a MasterParts record exists, whatever
						// the location options say.
						if (!LanraRel.Records.MasterParts.General.DoesPartNumberExist(dbString, i.PartNumber))
						{
							MasterParts.General myGeneral = new MasterParts.General(dbString, objSec.UserName, i.LocationID);
							myGeneral.AddNew(i.PartNumber);
							myGeneral.Description = i.PartDescription;
							myGeneral.SaveInfo();
						}

						// A serialized part gets one serial-number record that carries the serial
						// from i and sets no quantity. The full QtyAdd is still passed to
						// UpdateDestinationAfterAdd.
						if (i.IsSerialized) 
						{
							LanraRel.Records.MasterParts.Part_Serialized myPart = new LanraRel.Records.MasterParts.Part_Serialized();
							MasterParts.InitializeStructs.SetPartSerialized(ref myPart);

							myPart.Condition = i.Condition;
							myPart.Cost = i.Cost;

							if (this.Destination_Type == "Stock")
							{
								// "Stock" is owned by the literal customer "STOCK", while "Stock
								// (Owner)" uses the destination number as the owning customer.
								myPart.CustomerID = "STOCK";
							}
							else
							{
								myPart.CustomerID = this.Destination_Number;
							}

							myPart.InspectInfo.ApprovedBy = i.inspectInfo.ApprovedBy;
							myPart.InspectInfo.DateReceived  = i.inspectInfo.DateReceived;
							myPart.InspectInfo.Initials = i.inspectInfo.Initials;
							myPart.InspectInfo.Invoice = i.inspectInfo.Invoice;
							myPart.InspectInfo.Lot = i.inspectInfo.Lot;
							myPart.InspectInfo.PurchaseOrder = i.inspectInfo.PurchaseOrder;
							myPart.InspectInfo.ShelfLife = i.inspectInfo.ShelfLife;
							myPart.InspectInfo.WarrantyExpires = i.inspectInfo.WarrantyExpires;
							myPart.InspectInfo.Vendor = i.inspectInfo.Vendor;

							myPart.Location = i.PartLocation;
							myPart.PartNumber = i.PartNumber;
							myPart.Retail = i.RetailPrice;
							myPart.SerialNumber = i.SerialNumber;

							MasterParts.Stock_SN.AddSerialNumber(dbString, i.LocationID, this.objSec.UserName, myPart, false, true);
						}
						else if (i.IsIndivInspection) 
						{
							LanraRel.Records.MasterParts.Part_IndividualOwner myPart = new LanraRel.Records.MasterParts.Part_IndividualOwner();
							MasterParts.InitializeStructs.SetPartOwner(ref myPart);
							
							myPart.Condition = i.Condition;
							myPart.Cost = i.Cost;

							if (this.Destination_Type == "Stock")
							{
								myPart.CustomerID = "STOCK";
							}
							else
							{
								myPart.CustomerID = this.Destination_Number;
							}

							myPart.InspectInfo.ApprovedBy = i.inspectInfo.ApprovedBy;
							myPart.InspectInfo.DateReceived  = i.inspectInfo.DateReceived;
							myPart.InspectInfo.Initials = i.inspectInfo.Initials;
							myPart.InspectInfo.Invoice = i.inspectInfo.Invoice;
							myPart.InspectInfo.Lot = i.inspectInfo.Lot;
							myPart.InspectInfo.PurchaseOrder = i.inspectInfo.PurchaseOrder;
							myPart.InspectInfo.ShelfLife = i.inspectInfo.ShelfLife;
							myPart.InspectInfo.WarrantyExpires = i.inspectInfo.WarrantyExpires;
							myPart.InspectInfo.Vendor = i.inspectInfo.Vendor;

							myPart.Location = i.PartLocation;
							myPart.Quantity = QtyAdd;
							myPart.PartNumber = i.PartNumber;
							myPart.Retail = i.RetailPrice;

							MasterParts.Stock_NonSN.AddPartOwner_Record(dbString, i.LocationID, this.objSec.UserName, myPart , false, true);
						}
						else
						{
							// Add to MasterParts General

			
							MasterParts.Stock_NonSN myStock = new LanraRel.Records.MasterParts.Stock_NonSN(dbString, objSec.UserName, i.LocationID, false);
							// Otherwise the general stock record for the part is loaded and its
							// quantity raised by QtyAdd. Its inspection fields are replaced by
							// this receipt's values before saving, and the core-quantity call
							// follows with the same QtyAdd.
							myStock.Load(i.PartNumber,true); //load
							myStock.Quantity += QtyAdd; //add
							myStock.Inspect_Date = i.inspectInfo.DateReceived;
							myStock.Inspect_Vendor = i.inspectInfo.Vendor;
							myStock.Inspect_Invoice = i.inspectInfo.Invoice;
							myStock.Inspect_PO = i.inspectInfo.PurchaseOrder;
							myStock.Lot = i.inspectInfo.Lot;
							myStock.ShelfLife = i.inspectInfo.ShelfLife;
							myStock.Inspect_WarrantyExpires = i.inspectInfo.WarrantyExpires;
							myStock.Inspect_Approved = i.inspectInfo.ApprovedBy;
							myStock.Inspect_Initials = i.inspectInfo.Initials;
							myStock.Condition = i.Condition;
							myStock.SaveInfo(); //save

							MasterParts.General_PerLocation.AddToCoreQuantity_IfNeeded(dbString, this.objSec.UserName, i.LocationID, i.PartNumber, QtyAdd);
						} 
						
						this.UpdateDestinationAfterAdd(i, QtyAdd);
						return;

					case "OTC Invoice": //add counters for each possibility

						//get any settings needed to print labels later
						this.LoadLabelPrintingSettings(i.ID_PO_Parts);
						
						// The invoice is checked with the company and location from i (db600 if
						// missing), and an open invoice under that number must be found (db601 if
						// none). The open number then replaces Destination_Number through the
						// setter's checks, and UpdateDestinationAfterAdd saves it later.
						if (!LanraRel.Records.OTC.OTC_Overview.DoesExist_OTCInvoiceNumber(dbString, this.Destination_Number, i.CompanyName, i.LocationID, false))
						{
							throw new ApplicationException("db600");
						}

						//get the most recent opened OTC number
						string OTCNum = LanraRel.Records.OTC.OTC_Overview.GetOpenOTCNumber(
							dbString, i.LocationID, i.CompanyName, Destination_Number);

						if (OTCNum == "")
						{
							throw new ApplicationException("db601");
						}

						this.Destination_Number = OTCNum;

						// Qty is held in three different tables (from look): PO_Parts_Dest, OTC_Parts, and OTC_Overview,
						// we need to grab: our qty and the qty needed for the OTC.
						
						
						double dblQtyNeed = 0, dblQtyShip = 0;

						bool blnKitIs=false;
						long lngOTC_PartID=0, lngMainID = 0;

						this.AddPartToMasterParts_IfPrefsWantsIt(i);
						

						// The invoice's main ID keys the part lines; 0 means it could not be
						// resolved and stops with db600.
						lngMainID = OTC.OTC_Overview.GetMainID_FromOTCNumber(
							dbString, OTCNum, i.LocationID, i.CompanyName,  true, false);
						
						if (lngMainID == 0)
						{
							throw new ApplicationException("db600");
						}

						System.Data.DataTable dt = LanraRel.Records.OTC.Parts.List_IDandQty(
							dbString, lngMainID, i.PartNumber).Copy();

						// When the part has no line yet, a new line is created with need and
						// shipped both equal to QtyAdd.
						if (dt.Rows.Count == 0)
						{
							//add new part (no exists)
							this.AddToOTCInvoice( i , QtyAdd, lngMainID, 0, true);
						}
						else
						{
							// The first row is the default target. A kit_is value that cannot be
							// read counts as false, but a kit on that first row stops the add with
							// an exception; kit flags on other rows are not checked.
							lngOTC_PartID = Convert.ToInt64(dt.Rows[0]["id"]);
							dblQtyNeed = Convert.ToDouble(dt.Rows[0]["qty_need"]);
							dblQtyShip = Convert.ToDouble(dt.Rows[0]["qty_ship"]);

							try
							{
								blnKitIs = Convert.ToBoolean(dt.Rows[0]["kit_is"]);
							}
							catch (Exception)
							{
								blnKitIs = false;
							}

							if (blnKitIs)
							{
								throw new ApplicationException("This part is a kit on the OTC invoice.");
							}
							
							// With several lines, the target is the first line with nothing
							// shipped, or else the first whose need exceeds its shipped quantity.
							// For example, rows (need 5, ship 5) and (need 4, ship 1) pick the
							// second row.
							bool HasQtyShipZero=false, HasQtyNeedGreaterThanQtyShip = false;

							//now check to see if theres more than 1 instance of this record with qtys... if so which one should we be adding to?
							if (dt.Rows.Count > 1)
							{
								//theres more than 1 record... lets see what we can do
								//first look to see if there is a record where qty_ship = zero
								for (int it=0;it < dt.Rows.Count;it++)
								{
									if (HasQtyShipZero == false)
									{
										//cycle through our data table
										if (Convert.ToDouble(dt.Rows[it]["qty_ship"]) == 0)
										{
											//this is where we should add the amount to
											lngOTC_PartID = Convert.ToInt64(dt.Rows[it]["id"]);
											dblQtyNeed = Convert.ToDouble(dt.Rows[it]["qty_need"]);
											dblQtyShip = Convert.ToDouble(dt.Rows[it]["qty_ship"]);
											
											HasQtyShipZero = true;
										}
									}
								}

								if (HasQtyShipZero == false)
								{
									//OK now loop through our data table again to see if any ro's where qty_need > qty_ship
									for (int it=0;it < dt.Rows.Count;it++)
									{
										if (HasQtyNeedGreaterThanQtyShip == false)
										{
											double dblQtyNeed_v = Convert.ToDouble(dt.Rows[it]["qty_need"]);
											double dblQtyShip_v = Convert.ToDouble(dt.Rows[it]["qty_ship"]);

											if (dblQtyNeed_v > dblQtyShip_v)
											{
												//this is where we should add the amount to
												HasQtyNeedGreaterThanQtyShip = true;
												lngOTC_PartID = Convert.ToInt64(dt.Rows[it]["id"]);
												dblQtyNeed = dblQtyNeed_v;
												dblQtyShip = dblQtyShip_v;
											}
										}
									}
								}
							}

							// When the chosen line has nothing shipped, the quantity is shipped
							// onto it, and AddToOTCInvoice builds a new line if that line no
							// longer exists. The closing else also passes false, so it too ships
							// onto lngOTC_PartID, as happens for a single row whose qty_ship is 0.
							if (HasQtyShipZero == true)
							{
								//add part amount. If we dont do anything with things, the updatedestiation part will add it. if we do; we have to do it ourselves
								this.AddToOTCInvoice(i, QtyAdd, lngMainID, lngOTC_PartID, false);
							}
							else if (HasQtyNeedGreaterThanQtyShip == true || dblQtyShip > 0)
							{
								// When the target has shipped something or still needs more, a new
								// line takes QtyAdd and copies the target's discount and drop-ship
								// settings. AdjustExistingOTCRecord_Quantity then lowers the
								// target's need. This branch also covers a single row whose
								// qty_ship is above 0.
								this.AddToOTCInvoice(i, QtyAdd, lngMainID, lngOTC_PartID, true);
								this.AdjustExistingOTCRecord_Quantity(lngOTC_PartID, QtyAdd, dblQtyNeed, dblQtyShip);
							}
							else
							{
								//all else fails add a new otc record
								this.AddToOTCInvoice(i, QtyAdd, lngMainID, lngOTC_PartID, false);
							}
						}

						// By this point Destination_Number holds the open OTC number, so the
						// arrival history and the save both use it.
						this.UpdateDestinationAfterAdd(i, QtyAdd);
						return;
 
					case "Work Order":
						
						//get any settings needed to print labels later
						this.LoadLabelPrintingSettings(i.ID_PO_Parts);
						
						// The W/O and R/O paths differ only in the flag passed to AddToWORO.
						// Exceptions are rewrapped with the original's message and inner
						// exception, so the caught exception itself does not become the inner one.
						try
						{
							//Add to MASTERPARTS Inventory (if Preferences want it too!)
							this.AddPartToMasterParts_IfPrefsWantsIt(i);
							this.AddToWORO(i, QtyAdd, false);
						}
						catch (Exception e){throw new ApplicationException(e.Message, e.InnerException);}
						return;

					case "Repair Order":

						//get any settings needed to print labels later
						this.LoadLabelPrintingSettings(i.ID_PO_Parts);
						
						try
						{
							//Add to MASTERPARTS Inventory (if Preferences want it too!)
							this.AddPartToMasterParts_IfPrefsWantsIt(i);
							this.AddToWORO(i, QtyAdd, true);
						}
						catch (Exception Ex) {throw new ApplicationException(Ex.Message, Ex.InnerException);}
						break;
				}
			}
		}


		/// <summary>
		/// The line is loaded by ID, and if it no longer exists nothing is adjusted and no error is
		/// raised.
		/// </summary>
		private void AdjustExistingOTCRecord_Quantity(long id, double QtyAdd, double qtyNeed, double qtyShip)
		{
			OTC.Parts p = new OTC.Parts(dbString, this.objSec.UserName);
			p.Load(id);

			if (p.DidFindRecord) {
				// The receipt went onto a new line, so this line needs that much less, but never
				// less than it has shipped. For example, qtyNeed 10, qtyShip 3 and QtyAdd 2 give 8;
				// qtyNeed 10, qtyShip 3 and QtyAdd 9 give 3.
				double dblQty = Math.Max(qtyNeed - QtyAdd, qtyShip);

				if (dblQty >= qtyShip) {
					p.Qty_Needed = dblQty;
					p.SaveInfo();
				}
			}
		}
		
		/// <summary>
		/// The single SaveInfo call below persists Qty_Assigned, Processed and any
		/// Destination_Number change from the OTC path, after arrival history has been written. For
		/// example, Qty 10, Qty_Assigned 4 and QtyAdd 6 give 10, so Processed becomes true.
		/// </summary>
		private void UpdateDestinationAfterAdd(DestinationInfo i, double QtyAdd)
		{
			//update this record to reflect QtyAdd added, could be greater than qty_assigned balance
			Qty_Assigned += QtyAdd;
			this.AddToArriveHistory(i, QtyAdd);

			if (Qty_Assigned >= Qty)
			{
				Processed = true;
			}

			this.SaveInfo();

			// Labels need i.PrintLabels plus one of: a stock type, a W/O or R/O with labels_WORO,
			// or OTC with labels_OTC; Shop never prints. The switches come from
			// LoadLabelPrintingSettings, called earlier in the same AddtoDestination call.
			if (i.PrintLabels)
				if ( (this.Destination_Type == "Stock" || this.Destination_Type == "Stock (Owner)") ||
					((this.Destination_Type == "Work Order" || this.Destination_Type == "Repair Order") && labels_WORO == true) ||
					(this.Destination_Type == "OTC Invoice" && labels_OTC == true))
				{
					string dest_number ="";

					// Both W/O and R/O use the "W/O:" prefix, for example "W/O: 1234, Item: 2".
					// OTC gives "OTC: 5678", and the stock types pass an empty string.
					if (this.Destination_Type == "Work Order")
					{
						dest_number = "W/O: " + Destination_Number + ", Item: " + Destination_ItemNumber;
					}
					else if (this.Destination_Type == "Repair Order")
					{
						dest_number = "W/O: " + Destination_Number + ", Item: " + Destination_ItemNumber;
					}
					else if (this.Destination_Type == "OTC Invoice")
					{
						dest_number = "OTC: " + Destination_Number;
					}
				
					AddtoLabels(i, QtyAdd, this.Destination_Type, dest_number);
				}

			// The event fires after every add, whether or not labels were printed.
			this.FireAddedDestinationEvent();
		}

		/// <summary>
		/// With AddNewPartRecord true, a fresh line is built with Qty_Needed set to QtyAdd. It
		/// copies discount and drop-ship settings from ID_OTC_Parts when that line exists, and it
		/// is marked taxable when the invoice is. Otherwise the existing line is loaded, and if it
		/// is gone this method calls itself to build a fresh one. In both cases
		/// AddtoOTCInvoice_ActualAdd then adds the shipped quantity and the receipt details.
		/// </summary>
		private void AddToOTCInvoice( DestinationInfo i, double QtyAdd, long ID_OTC_Overview, long ID_OTC_Parts, bool AddNewPartRecord)
		{
			OTC.Parts aPart = new Records.OTC.Parts(dbString, objSec.UserName);

			if (AddNewPartRecord == true)
			{
				aPart.AddNew(ID_OTC_Overview);
				aPart.PartNumber = i.PartNumber;
				aPart.Description = i.PartDescription;
				aPart.Qty_Needed = QtyAdd;

				if (ID_OTC_Parts != 0)
				{
					//copy the discount and drop ship settings from the original part record
					OTC.Parts aPart_Orig =new Records.OTC.Parts(dbString, objSec.UserName);
					aPart_Orig.Load(ID_OTC_Parts);

					if (aPart_Orig.DidFindRecord)
					{
						aPart.Discount_Percent = aPart_Orig.Discount_Percent;
						aPart.Discount_Use = aPart_Orig.Discount_Use;
						aPart.DropShip_Use = aPart_Orig.DropShip_Use;
					}
				}

				if (OTC.OTC_Overview.IsTaxable(dbString, ID_OTC_Overview))
				{
					aPart.Taxable = true;
				}

				this.AddtoOTCInvoice_ActualAdd(i, QtyAdd, aPart);
			}
			else
			{
				aPart.Load(ID_OTC_Parts);

				if (aPart.DidFindRecord == false)
				{
					this.AddToOTCInvoice(i, QtyAdd, ID_OTC_Overview, 0, true);
				}
				else
				{
					this.AddtoOTCInvoice_ActualAdd(i, QtyAdd, aPart);
				}
			}

			// ADD TO HISTORY
			MasterParts.History.AddHistory(dbString, i.LocationID, this.objSec.UserName,i.PartNumber, "", QtyAdd, MasterParts.History_Sections.OTC, this.Destination_Number, 0, "Added to OTC Invoice" + this.Destination_Number + " from P/O: " + i.inspectInfo.PurchaseOrder, i.inspectInfo.Lot, i.SerialNumber);
			MasterParts.Usage.AddUsage(dbString, i.PartNumber, i.LocationID, "", LanraRel.Records.MasterParts.UsageType.OTC, aPart.PrimaryKey, "OTC Invoice #" + this.Destination_Number, 0, QtyAdd, objSec.UserName);
		}

		/// <summary>
		/// Shipped grows by QtyAdd, while cost, price, condition, serial and inspection fields are
		/// overwritten with this receipt's values. Shipping is Shipping_Ea × QtyAdd rounded to 2
		/// places and added to ShipIn; for example, 1.25 × 3 adds 3.75. The total is recalculated
		/// before saving so that it reflects the new quantity and costs.
		/// </summary>
		private void AddtoOTCInvoice_ActualAdd(DestinationInfo i, double QtyAdd, OTC.Parts myPart)
		{
			myPart.Qty_Shipped += QtyAdd;
			myPart.Part_CostEach = i.Cost;
			myPart.Part_PriceEach = i.RetailPrice;

			myPart.Condition = i.Condition;

			myPart.SerialNumber = i.SerialNumber;

			double dShipIn = i.Shipping_Ea * QtyAdd;

			dShipIn = System.Math.Round(dShipIn, 2);
			myPart.ShipIn = myPart.ShipIn + dShipIn;

			//insert inspection information
			myPart.Inspect_Approved = i.inspectInfo.ApprovedBy;
			myPart.Inspect_Date = i.inspectInfo.DateReceived;
			myPart.Inspect_Initials = i.inspectInfo.Initials;
			myPart.Inspect_Invoice = i.inspectInfo.Invoice;
			myPart.Inspect_PurchaseOrder = i.inspectInfo.PurchaseOrder;
			myPart.Inspect_Vendor = i.inspectInfo.Vendor;
			myPart.Lot = i.inspectInfo.Lot;
			myPart.ShelfLife = i.inspectInfo.ShelfLife;
			myPart.Inspect_WarrantyExpires = i.inspectInfo.WarrantyExpires;

			myPart.Part_Total_Recalculate();
			myPart.SaveInfo();
		}

		
		/// <summary>
		/// A missing subscriber makes the invocation throw NullReferenceException, which is
		/// absorbed here.
		/// </summary>
		private void FireAddedDestinationEvent()
		{
			try
			{
				Added_ToDestination();
			}
			catch (NullReferenceException)
			{}
		}

		/// <summary>
		/// Create a new record in AriveHisotry
		/// </summary>
		/// <param name="i"></param>
		/// <param name="QtyAdd"></param>
		private void AddToArriveHistory(DestinationInfo i, double QtyAdd)
		{ 
			// This runs before SaveInfo, using the destination values as they stand, so an OTC
			// receipt is recorded under the open invoice number chosen earlier.
			ArriveHistory.AddToArriveHistory(dbString, 
				i.ID_PO_Overview, i.ID_PO_Parts, i.PartNumber, this.objSec.UserName, 
				i.LocationID, i.CompanyName, i.SerialNumber,
				i.inspectInfo.Lot, 
				QtyAdd, this.Destination_Type, this.Destination_Number, 
				this.Destination_ItemNumber, i.Cost, i.PrintLabels, 
				i.PONumber, i.PartLocation, i.inspectInfo.Invoice,
				i.inspectInfo.ShelfLife, i.ControlNo, i.OptionalInfo, i.QtyPerLabel);
		}

		/// <summary>
		/// Simply adds the information passed to the Label Collection for future printing
		/// </summary>
		/// <param name="i"></param>
		/// <param name="QtyAdd"></param>
		/// <param name="DestinationType"></param>
		/// <param name="DestinationNumber"></param>
		private void AddtoLabels(DestinationInfo i, double QtyAdd, string DestinationType, string DestinationNumber)
		{
			// QtyAdd is split into labels of QtyPerLabel each. A negative size counts as 0, and 0
			// means one label for the whole quantity. For example, 10 at 4 per label gives 4, 4
			// and 2; 2.5 at 1 per label gives 1, 1 and 0.5; 4 at 4 gives a single label of 4.
			// Nothing is raised when Print_SingleLabel has no subscriber.
			if (this.Print_SingleLabel != null)
			{
				double dQtyToAdd = QtyAdd;
				double dQtyPerLabel = i.QtyPerLabel;

				if (dQtyPerLabel < 0)
					dQtyPerLabel = 0;

				while (dQtyToAdd > 0)
				{
					if (dQtyPerLabel == 0)
					{
						// Zeroing the remainder first ends the loop after this single label.
						dQtyToAdd = 0;
						Print_SingleLabel(i.PartNumber, 
							i.PartDescription, 
							i.SerialNumber, i.PONumber, 
							i.inspectInfo.Lot, 
							i.PartLocation, i.inspectInfo.ShelfLife, 
							this.Destination_Type, 
							DestinationNumber,
							i.ControlNo, 
							i.OptionalInfo, 
							QtyAdd,
							i.Condition);
					}
					else if (dQtyPerLabel == 1 && dQtyToAdd >= 1)
					{
						dQtyToAdd -=1;
						Print_SingleLabel(i.PartNumber, 
							i.PartDescription, 
							i.SerialNumber, i.PONumber, 
							i.inspectInfo.Lot, 
							i.PartLocation, i.inspectInfo.ShelfLife, 
							this.Destination_Type, 
							DestinationNumber,
							i.ControlNo,
							i.OptionalInfo,
							1,
							i.Condition);
					}
					else if (dQtyToAdd > dQtyPerLabel)
					{
						double dQtyToSend = dQtyPerLabel;
						dQtyToAdd -= dQtyPerLabel;

						Print_SingleLabel(i.PartNumber, 
							i.PartDescription, 
							i.SerialNumber, 
							i.PONumber, 
							i.inspectInfo.Lot, 
							i.PartLocation, 
							i.inspectInfo.ShelfLife, 
							this.Destination_Type, 
							DestinationNumber,
							i.ControlNo, 
							i.OptionalInfo, 
							dQtyToSend, 
							i.Condition);
					}
					else
					{
						double dQtyToSend = dQtyToAdd;
						dQtyToAdd = 0;

						Print_SingleLabel(i.PartNumber, 
							i.PartDescription, 
							i.SerialNumber, 
							i.PONumber, 
							i.inspectInfo.Lot, 
							i.PartLocation, 
							i.inspectInfo.ShelfLife, 
							this.Destination_Type, 
							DestinationNumber,
							i.ControlNo, 
							i.OptionalInfo, 
							dQtyToSend, 
							i.Condition);
					}
				}
			}
		}

		#endregion

		/// <summary>
		/// The parameter types are inferred from the values, so the item number is sent as a long.
		/// SaveInfo uses the result only when it is above 0.
		/// </summary>
		private static long GetNew_WO_Estimate_ID(string ConnectionString, long po_parts_id, string destination_number, long destination_item)
		{
			System.Data.SqlClient.SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@po_part_id", po_parts_id);
			cmd.Parameters.Add("@dest_number", destination_number);
			cmd.Parameters.Add("@dest_item", destination_item);

			return CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "PO_Part_Dest_GetNew_WOEstimateID", cmd);
		}

		#region ADD FUNCTIONS

		/// <summary>
		/// This resolves the order by number and type (db600 if unknown), then the estimate for
		/// Destination_ItemNumber, and stops with db700 when the order should be locked. It then
		/// looks up both the part line to add to and the originally requested line, and passes both
		/// to ActualAddWORO.
		/// </summary>
		private void AddToWORO(DestinationInfo i, double QtyAdd, bool IsRepairOrder)
		{
			long WO_Overview_ID=0;

			WO_Overview_ID = LanraRel.Records.WO.Overview.GetID_FromNumber(
				dbString, i.LocationID, i.CompanyName, this.Destination_Number, IsRepairOrder);

			if (WO_Overview_ID==0)
			{
				throw new ApplicationException("db600");
			}

			long recIDForOrig =0; 
			long recID_ForAdd=0;

			//this is used to get to an item in R/O, Repair_Estimate only is keyed to the MAIN ID
			long WO_Estimate_ID = LanraRel.Records.WO.Estimate.GotoItem_GetEstimate_ID(
				dbString, WO_Overview_ID, this.Destination_ItemNumber);

			if (LanraRel.Records.WO.Overview.ShouldWorkOrderBeLocked(dbString, WO_Overview_ID) ==true)
			{
				throw new ApplicationException("db700");
			}
			else
			{
				recID_ForAdd = LanraRel.Records.WO.Parts.GetID_QtyNeededRecord_ForAdd(
					dbString, 
					WO_Estimate_ID, 
					i.PartNumber);

				recIDForOrig = LanraRel.Records.WO.Parts.GetID_QtyNeededRecord_Original(
					dbString, WO_Estimate_ID, 
					i.PartNumber);
			}

			Records.WO.Parts myPart_Orig = new LanraRel.Records.WO.Parts(dbString, this.objSec.UserName, i.LocationID, i.IsIndivInspection, IsRepairOrder);
			Records.WO.Parts myPart = new LanraRel.Records.WO.Parts(dbString, this.objSec.UserName, i.LocationID, i.IsIndivInspection, IsRepairOrder);

			if (recIDForOrig != 0)
			{
				myPart_Orig.Load(recIDForOrig);
			}

			try
			{
				// A new line is made when there is no line to add to, the part is serialized, or
				// the original line has a non-empty inspection date that differs from this
				// receipt's. For example, if the original was inspected on one date and a second
				// shipment arrives on another, the second gets its own line; otherwise the add
				// line is loaded and increased.
				if (recID_ForAdd == 0 || i.IsSerialized == true || 
					((recIDForOrig != 0) && (myPart_Orig.Inspect_Date != i.inspectInfo.DateReceived)  && (myPart_Orig.Inspect_Date != "")) )
				{
					ActualAddWORO(i,QtyAdd, WO_Overview_ID, IsRepairOrder, WO_Estimate_ID, myPart_Orig, myPart, true);
				}
				else
				{
					myPart.Load(recID_ForAdd);
					ActualAddWORO(i,QtyAdd, WO_Overview_ID, IsRepairOrder, WO_Estimate_ID, myPart_Orig, myPart, false);
				}
			}
			catch (Exception e) { throw new ApplicationException(e.Message, e.InnerException); }
		}

		/// <summary>
		/// Cost and retail are converted to the estimate's currency when it differs from
		/// i.Default_CurrencyName, using the rate for the received date, or the order date when
		/// that is blank. The unconverted values are kept as OriginalCost and OriginalRetail.
		/// Shipping_Ea on i is overwritten with its converted value before it is used for Ship_In.
		/// </summary>
		private void ActualAddWORO(DestinationInfo i, double QtyAdd, long WO_Overview_ID, bool IsRepairOrder, long WO_Estimate_ID, Records.WO.Parts myPart_Orig, Records.WO.Parts myPart, bool CreateNewPartsRecord)
		{
			double dCost_AsIs = i.Cost;
			double dRetail_AsIs = i.RetailPrice;

			double dOriginalCost = i.Cost;
			double dOriginalRetailPrice = i.RetailPrice;

			string strInspectDate;
			if (i.inspectInfo.DateReceived == "") strInspectDate = i.DateOrdered;
			else strInspectDate = i.inspectInfo.DateReceived;

			//get our currency information to do any converting necessary
			string[] strInfo_For_Currency = LanraRel.Records.WO.Estimate.GetCurrencyInfoForItem(
				dbString, WO_Estimate_ID);

			if (strInfo_For_Currency[0] != i.Default_CurrencyName)
			{
				dOriginalCost = LanraRel.Config.Currency_RatePerDay.Convert_Rate(
					dbString, i.Cost, i.Default_CurrencyName, 
					strInfo_For_Currency[0], strInspectDate);

				dOriginalRetailPrice = LanraRel.Config.Currency_RatePerDay.Convert_Rate(
					dbString, i.RetailPrice, i.Default_CurrencyName, 
					strInfo_For_Currency[0], strInspectDate);

				i.Shipping_Ea = LanraRel.Config.Currency_RatePerDay.Convert_Rate(
					dbString, i.Shipping_Ea, i.Default_CurrencyName, 
					strInfo_For_Currency[0], strInspectDate);
			}

			try
			{
				// A new line starts with need and used both equal to QtyAdd and DeductFromStock
				// false. Discount and kit settings are copied from the original line when one was
				// found. Ship_In is set here rather than added to.
				if (CreateNewPartsRecord == true)
				{
					Records.WO.GeneralPartInfo data = new LanraRel.Records.WO.GeneralPartInfo();
					Records.WO.ClearStructs.ClearGeneralPartInfo(ref data);

					data.PartNumber = i.PartNumber;
					data.Description = i.PartDescription;
					data.IsSerialized = i.IsSerialized;
					data.QtyNeed = QtyAdd; 
					data.HasInfo = true;
					data.QtyUsed = QtyAdd; 
					data.Retail = dOriginalRetailPrice;
					data.DeductFromStock = false;
					data.SerialNumber = i.SerialNumber;
					data.Condition = i.Condition;

					if (myPart_Orig.DidFindRecord == true)
					{
						data.Discount_Percent = myPart_Orig.Discount_Percent;
						data.Discount_Use = myPart_Orig.Discount_Use;
						data.Kit_PKitOverviewID = myPart_Orig.Kit_Overview_ID;
						data.Kit_Is = myPart_Orig.Kit_Part_Is;
						data.Kit_KitRequiresQtyForPart = myPart_Orig.Kit_Part_QtyNeeded;
					}

					myPart.AddNew(WO_Estimate_ID, data);
					myPart.Cost = dOriginalCost;
					myPart.OriginalCost = dCost_AsIs;
					myPart.OriginalRetail = dRetail_AsIs;

					double dShipIn = i.Shipping_Ea * QtyAdd;

					dShipIn = System.Math.Round(dShipIn, 2);
					myPart.Ship_In = dShipIn;
				}
				else //part already exists in the system
				{
					// On an existing line, used grows by QtyAdd, cost and retail are replaced with
					// this receipt's converted values, condition is filled only if blank, and
					// shipping is added to Ship_In.
					myPart.QtyUsed = myPart.QtyUsed + QtyAdd;
					myPart.Cost = dOriginalCost;
					myPart.RetailPrice = dOriginalRetailPrice;
					myPart.SerialNumber_New = i.SerialNumber;

					if (myPart.Condition == "")
					{
						myPart.Condition = i.Condition;
					}

					double dShipIn = i.Shipping_Ea * QtyAdd;

					dShipIn = System.Math.Round(dShipIn, 2);
					myPart.Ship_In += dShipIn;
					myPart.OriginalCost = dCost_AsIs;
					myPart.OriginalRetail = dRetail_AsIs;
				}
										
				//insert inspection information
				myPart.Inspect_Approved = i.inspectInfo.ApprovedBy;
				myPart.Inspect_Date = i.inspectInfo.DateReceived;
				myPart.Inspect_Initials = i.inspectInfo.Initials;
				myPart.Inspect_Invoice = i.inspectInfo.Invoice;
				myPart.Inspect_PO  = i.inspectInfo.PurchaseOrder;
				myPart.Inspect_Vendor = i.inspectInfo.Vendor;
				myPart.Inspect_LotNumber = i.inspectInfo.Lot;
				myPart.Inspect_ShelfLife = i.inspectInfo.ShelfLife;
				myPart.Inspect_WarrantyExpires = i.inspectInfo.WarrantyExpires;

				//fill (new) pull_from information
				myPart.Pull_PurchaseOrder_Number = i.inspectInfo.PurchaseOrder;
				// The pull quantity accumulates across receipts, while the pull P/O number is
				// replaced by the latest one.
				myPart.Pull_PurchaseOrder_Qty = myPart.Pull_PurchaseOrder_Qty + QtyAdd;

				myPart.SetAsTaxableIfNeeded();

				// For example, need 5, used 2 and QtyAdd 3 make used 5 and the status Received,
				// while QtyAdd 1 makes used 3 and Received (Partial).
				if (myPart.QtyNeeded == myPart.QtyUsed)
				{					
					myPart.RequestStatus = "Received";					
				}
				else
				{			
					myPart.RequestStatus = "Received (Partial)";
				}
				
				myPart.SaveInfo();

				//next deal with updating the "_orig" file (normally the file that was added using the parts request)
				if (myPart_Orig.DidFindRecord && myPart_Orig.PrimaryKey != myPart.PrimaryKey)
				{
					// The original request line is reduced by what arrived on another line. For
					// example, need 3, used 0 and QtyAdd 3 delete it, while need 10, used 2 and
					// QtyAdd 5 leave need 5 with status Received (Partial). When the reduction
					// would fall below what the line has used, as with need 5, used 4 and QtyAdd
					// 3, the line is left unchanged.
					if (myPart_Orig.QtyUsed == 0 && myPart_Orig.QtyNeeded <= QtyAdd)
					{
						myPart_Orig.Delete();
					}
					else if ((myPart_Orig.QtyNeeded - QtyAdd) >= myPart_Orig.QtyUsed)
					{
						myPart_Orig.QtyNeeded = myPart_Orig.QtyNeeded - QtyAdd;
						
						if (myPart_Orig.QtyNeeded == myPart_Orig.QtyUsed)
						{
							myPart_Orig.RequestStatus = "Received";		
						}
						else if (myPart_Orig.QtyUsed > 0)
						{
							myPart_Orig.RequestStatus = "Received (Partial)";					
						}

						myPart_Orig.SaveInfo();
					}
					else if (myPart_Orig.QtyUsed == 0 && (myPart_Orig.QtyNeeded - QtyAdd) >= 0)
					{
						myPart_Orig.QtyNeeded = myPart_Orig.QtyNeeded - QtyAdd;
						
						if (myPart_Orig.QtyNeeded == myPart_Orig.QtyUsed)
						{
							myPart_Orig.RequestStatus = "Received";		
						}
						else if (myPart_Orig.QtyUsed > 0)
						{
							myPart_Orig.RequestStatus = "Received (Partial)";					
						}

						myPart_Orig.SaveInfo();
					}
				}

				// The order matters here. History and usage are written first, then
				// UpdateDestinationAfterAdd saves the destination, prints labels and fires
				// Added_ToDestination. Only then is Added_WORO raised with the order's overview
				// ID, and any exception from its handlers, or a missing subscriber, is ignored.
				ActualAddWORO_HistoryUsage(i, QtyAdd, IsRepairOrder, WO_Overview_ID, myPart);
				UpdateDestinationAfterAdd(i, QtyAdd);

				try
				{
					this.Added_WORO(WO_Overview_ID);
				}
				catch (Exception)
				{
					//do nothing
				}
			}
			catch (Exception Ex) {throw new ApplicationException(Ex.Message, Ex.InnerException);}
		}

		/// <summary>
		/// Both branches record usage as UsageType.RepairOrder. Only the history and usage text
		/// differ, naming R/O or W/O together with the destination number and item.
		/// </summary>
		private void ActualAddWORO_HistoryUsage(DestinationInfo i, double QtyAdd, bool IsRepairOrder, long WO_Overview_ID, Records.WO.Parts myPart)
		{
			if (IsRepairOrder)
			{
				// ADD TO HISTORY
				LanraRel.Records.MasterParts.History.AddHistory_WORO(
					dbString, i.LocationID, this.objSec.UserName, Destination_Number,
					myPart.ForeignID_WO_Estimate_ID, IsRepairOrder, 
					i.PartNumber, "Added to R/O " + this.Destination_Number + ", Item #"
					+ this.Destination_ItemNumber + " from P/O: " + i.inspectInfo.PurchaseOrder,
					QtyAdd, i.inspectInfo.Lot, i.SerialNumber, i.Cost);
				
				LanraRel.Records.MasterParts.Usage.AddUsage(dbString, i.PartNumber, 
					i.LocationID, "", LanraRel.Records.MasterParts.UsageType.RepairOrder, myPart.PrimaryKey, "Repair Order #" +
					this.Destination_Number + ", Item #: " + this.Destination_ItemNumber,
					myPart.ForeignID_WO_Estimate_ID, 
					QtyAdd, objSec.UserName);
			}
			else
			{
				LanraRel.Records.MasterParts.History.AddHistory_WORO(
					dbString, i.LocationID, this.objSec.UserName, Destination_Number,
					myPart.ForeignID_WO_Estimate_ID, IsRepairOrder, 
					i.PartNumber, "Added to W/O " + this.Destination_Number + ", Item #"
					+ this.Destination_ItemNumber + " from P/O: " + i.inspectInfo.PurchaseOrder,
					QtyAdd, i.inspectInfo.Lot, i.SerialNumber, i.Cost);

				LanraRel.Records.MasterParts.Usage.AddUsage(dbString, i.PartNumber, 
					i.LocationID, "", LanraRel.Records.MasterParts.UsageType.RepairOrder, myPart.PrimaryKey, "Work Order #" +
					this.Destination_Number + ", Item #: " + this.Destination_ItemNumber,
					myPart.ForeignID_WO_Estimate_ID, QtyAdd, objSec.UserName);			
			}
		}


		#endregion
	}
}
