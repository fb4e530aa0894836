/*
 * Loads, edits and saves one parts-kit header row through a DataSet filled by a stored procedure,
 * and offers static stored-procedure wrappers for kit lookups, pricing, stock analysis and
 * subkits. The header lives in ds.Tables[0].Rows[0]. Property setters write into that row and set
 * IsDirty, and SaveInfo turns pending row changes into database writes through a
 * SqlCommandBuilder, then raises the insert, update or delete event. Loading another kit first
 * saves the current one. Parts on the kit are handled one at a time through the indiv_ fields,
 * which use PrimaryKey as the kit id, so a kit must be loaded or added before any part call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Formatting;
using CalvaTia.Records;

namespace LanraRel.Records.Kits
{
	/// <summary>
	/// Instance members index ds.Tables[0].Rows[0] directly. The getters guard against a missing
	/// table or row and return an empty value, but the setters, Delete and CancelUpdate assume a
	/// kit row is present.
	/// </summary>
	public class PartsKits : EBisGeneral_Record
	{
		// for tracking event
		public event InsertedRecord Inserted_Record;
		/// <summary>
		/// Inserted_Record and these two are raised only from SaveInfo. Each call sits in its own
		/// try block that swallows the NullReferenceException thrown when nobody has subscribed.
		/// </summary>
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;

		/// <summary>
		/// Handed to the base as TableNameForPKeyGet when an insert is saved.
		/// </summary>
		private string tblName;
		/// <summary>
		/// Set at the end of LoadInfo and after each successful save, so it keeps the stored name
		/// while the row's kit_name is being edited.
		/// </summary>
		private string strKitName = "";

		/// <summary>
		/// Fields for the single kit part currently loaded. indiv_ID 0 means none is loaded, and
		/// IndivPart_Save skips writing while it is 0.
		/// </summary>
		private long indiv_ID;
		private string indiv_PartNumber = "";
		private double indiv_Qty;
		/// <summary>
		/// Set by the part property setters and cleared by IndivPart_Save and IndivPart_LoadPart,
		/// independently of the header's IsDirty.
		/// </summary>
		private bool indiv_IsDirty;

		public PartsKits(string ConnectionString)
		{
			ds = new DataSet();
			// dbString is read elsewhere as EBisGeneral_Record.dbString, a member reached through
			// the type name. This assignment is therefore shared by every record object rather
			// than held per instance.
			dbString = ConnectionString;
			tblName = "Kits_Parts_Overview";
			// Hands the base two callbacks: one reloads the kit by its current Name, and the other
			// runs SaveInfo.
			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}
	
		private void ReloadInfoForForceSave()
		{
			Load(Name);
		}

		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		public void Load(string kitName)
		{
			LoadInfo(kitName, false);
		}

		private void LoadInfo(string kitName, bool CreateIfNotExist)
		{
			//if info is loaded, then quickly save before loading new
			if (IsLoaded == true)
			{
				// Pending edits to the old kit are written before the DataSet is cleared. Clear
				// drops the rows but keeps the table schema, so the Fill below refills the same
				// table.
				SaveInfo();
				ds.Clear();
			}

			JustLoadedRecord();
			// The adapter is rebuilt on each load so that its SelectCommand carries this kit's
			// name. SaveInfo builds its insert, update and delete commands from this adapter.
			da = new SqlDataAdapter("", EBisGeneral_Record.dbString);

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Kits_Parts_Overview_Select";
			da.SelectCommand.Parameters.Add("@kit_name", kitName);
						
			//fill from database
			da.Fill(ds);
			IsLoaded = true;

			if(ds.Tables[0].Rows.Count == 0)
			{
				//create if we need it
				if (CreateIfNotExist)
				{
					SetFieldtoBlank setBlankField = new SetFieldtoBlank();
					DataRow newRow = ds.Tables[0].NewRow();
					// Starts at column 1, so column 0 is left to the table's default instead of
					// being blanked.
					for (int i=1; i < ds.Tables[0].Columns.Count; i++)
						setBlankField.SetField(ds, newRow, i);

					//now set defaults
					newRow["kit_name"] = kitName;
					newRow["owner"] = "STOCK";
					
					ds.Tables[0].Rows.Add(newRow);
					
					// Marking the row dirty and as an insert makes the SaveInfo call write the new
					// kit at once, so its id is stored in the row before LoadInfo returns.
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
				//record was found
				FoundRecord = true;
			}
			// Cleared in every branch, so a fresh load or an immediate create leaves nothing
			// pending.
			IsDirty = false;
			// For a missing kit that is not created there is no row, so Name returns "" and
			// strKitName becomes empty.
			strKitName = Name;
		}

		/// <summary>
		/// Writes pending changes of the kit row, then raises one event, chosen by WillInsert
		/// first, then WillDelete, otherwise update. Nothing happens unless IsDirty is set, so
		/// edits made directly to the DataSet without a setter are not written on their own.
		/// </summary>
		public void SaveInfo()
		{
			//only save if we have to but reset Dirty flag no matter what...
			if (IsDirty == true)
			{
				//get our GetChanges object
				bool SomethingGotSaved = false;
				// The builder generates the insert, update and delete commands for da.Update from
				// the adapter's select command.
				SqlCommandBuilder cb = new SqlCommandBuilder(da);

				//if inserting, track primary key
				if (WillInsert) 
				{
					TableNameForPKeyGet = tblName;
					// The RowUpdated handler is attached only for inserts and removed again after
					// the save, so repeated inserts do not stack handlers.
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}
				
				// Owner is not touched on a delete, because reading a field of a deleted row
				// throws DeletedRowInaccessibleException.
				if (!WillDelete)
				{
					// An empty owner, or "shop" in any letter case, becomes "STOCK". For example,
					// "Shop" is replaced while "Shop2" is kept.
					if (Owner == "" || Owner.ToLower() == "shop")
						Owner = "STOCK";
				}
				
				//start saving...
				DataSet ds2 = ds.GetChanges();
				// GetChanges returns null when no row was added, modified or deleted. A dirty flag
				// with no real change therefore saves nothing and raises no event.
				if(ds2 != null) // We have pending inserts, changes or deletions
				{
					//I changed this to boolean because there is a slight chance that the ID will be zero
					//on insert.  This is caused by a 32/64-bit conversion from the SQL_IDENT_Cur and returns to .NET
					//Previously, the save flag looked at the ID as the save flag.
					SomethingGotSaved = true; 

					try 
					{
						// Only the changed copy is sent, so the original rows keep their pending
						// state until AcceptChanges below.
						da.Update(ds2);
						DidSave = true;

						if (WillInsert) 
						{
							// Written before AcceptChanges, so the new id becomes part of the
							// accepted row and is not sent again as a pending change.
							this.ds.Tables[0].Rows[0]["id"] = NewPKeyVal;	//store in DS [allows updates after insert close]
						}

						ds.AcceptChanges(); //if the Update() method is used, accept the changes otherwise the GetChanges() method will contain the same values
						strKitName = Name;
					}
					catch(System.Data.DBConcurrencyException ex) 
					{
						// Cleared before any branch, so the record is not left dirty whether the
						// conflict is forced through or rethrown.
						IsDirty = false;
						// The exception's message text picks the branch. An update that matched no
						// row goes to ForceSave, a failed delete becomes the "db669" error, and
						// anything else is rethrown with its message and stack trace.
						if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0) 
						{
							ForceSave();
						}
						else if (ex.Message.IndexOf("DeleteCommand") >= 0) 
						{
							//Deleting a record
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Record" + "\r\n" + ex.Message + "\r\n" + ex.StackTrace);
						}
					}
				}

				// SomethingGotSaved was set before da.Update. When a concurrency case ends in
				// ForceSave without rethrowing, this block still runs and raises an event.
				if (SomethingGotSaved) 
				{
					if (WillInsert) 
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						// cn was taken from the builder's update command when the insert started,
						// and is closed here.
						cn.Close();
						WillInsert = false;
						DidInsert = true;
						try 
						{
							Inserted_Record(NewPKeyVal);
						}
						catch(NullReferenceException) {}
					}
					else if (WillDelete)
					{
						WillDelete = false;
						try 
						{
							// Delete set NewPKeyVal to the row id before marking the row deleted,
							// since the deleted row's id cannot be read at this point.
							Deleted_Record(NewPKeyVal);	//return ID that was deleted
						}
						catch(NullReferenceException) {}
					}
					else 
					{
						try 
						{
							// Update listeners get the id read straight from the saved row.
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException) {}
					}
				}
				// Reached after every save attempt that does not throw. On the rethrow paths,
				// IsDirty was already cleared in the catch.
				IsDirty = false;
			}
		}

		public void AddNew(string kitName)
		{
			// An empty name is ignored without error. Any other name loads the kit and creates it
			// if it is missing.
			if (kitName != "")
				LoadInfo(kitName, true);
		}

		/// <summary>
		/// Deletes the loaded kit row through SaveInfo. A row must be loaded, because Rows[0] is
		/// read first.
		/// </summary>
		public void Delete()
		{
			// The id is captured before Delete() because a deleted row's fields cannot be read.
			// SaveInfo passes NewPKeyVal to Deleted_Record.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long delID = NewPKeyVal;

			DidInsert = false;
			// Clearing the insert flags makes SaveInfo take the delete branch, since WillInsert is
			// checked before WillDelete.
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo(); //forces SaveInfo to save delete
			IsDirty = false;

			this.DidDeleteRecord(delID);
			
			// The loaded kit part belonged to the deleted kit, so its fields are reset to none.
			ClearIndivPartVars();
		}

		/// <summary>
		/// IsDirty is cleared first so that the SaveInfo inside LoadInfo does not write the edits
		/// being cancelled. The reload uses the name captured at the last load or save, because Name may have
		/// been edited.
		/// </summary>
		public void CancelUpdate()
		{
			IsDirty = false;
			Load(strKitName);
		}


		/// <summary>
		/// This setter and the other header setters throw "ui100" while IsLocked is set, and reject
		/// over-long values with "ui101". Length is checked before trimming, so a 50-character
		/// value is refused even if trimming would shorten it; 49 is the longest accepted.
		/// </summary>
		public string Name
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["kit_name"].ToString();
			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["kit_name"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Description
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["descrip"].ToString();
			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				// Accepts up to 3998 characters, counted before trimming.
				if (value.Length >= 3999)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Notes
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				return ds.Tables[0].Rows[0]["notes"].ToString();
			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				// The limit applies to the untrimmed length.
				if (value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["notes"] = value.Trim();
				IsDirty = true;
			}
		}

		public double Price
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return 0;
					if (ds.Tables[0].Rows.Count == 0) return 0;
					// A DBNull price fails the conversion with InvalidCastException. The catch
					// writes 0 back into the row without setting IsDirty, so that 0 is only saved
					// along with a later edit.
					return Convert.ToDouble(ds.Tables[0].Rows[0]["kit_price"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_price"] = 0;
					return 0;
				}

			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				// A value that fails the base IsNumeric check raises "ui102" and leaves the row
				// unchanged.
				if (!IsNumeric(value))
				{
					throw new ApplicationException("ui102");
				}
				
				ds.Tables[0].Rows[0]["kit_price"] = value;
				IsDirty = true;
			}
		}

		public bool OTC_DoNotExpandKitOnInvoice
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false;
					if (ds.Tables[0].Rows.Count == 0) return false;
					// Same DBNull handling as Price: a null flag reads as false, and false is
					// stored in the row without marking it dirty.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_no_expand"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["otc_no_expand"] = false;
					return false;
				}

			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}
				
				ds.Tables[0].Rows[0]["otc_no_expand"] = value;
				IsDirty = true;
			}
		}

		public bool DescriptionAlwaysUse
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false;
					if (ds.Tables[0].Rows.Count == 0) return false;
					// Null is handled the same way as in OTC_DoNotExpandKitOnInvoice.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["descrip_use_always"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["descrip_use_always"] = false;
					return false;
				}

			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["descrip_use_always"] = value;
				IsDirty = true;
			}
		}

		public bool Price_Use
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return false;
					if (ds.Tables[0].Rows.Count == 0) return false;
					// Null is handled the same way as in OTC_DoNotExpandKitOnInvoice.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["kit_price_use"]);
				}
				catch(System.InvalidCastException)
				{
					ds.Tables[0].Rows[0]["kit_price_use"] = false;
					return false;
				}

			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				ds.Tables[0].Rows[0]["kit_price_use"] = value;
				IsDirty = true;
			}
		}

		public string Owner
		{
			get
			{
				if (ds.Tables.Count == 0) return "";
				if (ds.Tables[0].Rows.Count == 0) return "";
				// SaveInfo replaces an empty or "shop" owner with "STOCK" before writing, so a
				// value set here may not be what gets stored.
				return ds.Tables[0].Rows[0]["owner"].ToString();
			}
			set
			{
				if (IsLocked == true) 
				{
					throw new ApplicationException("ui100");
				}

				if (value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["owner"] = value.Trim();
				IsDirty = true;
			}
		}

		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) return 0;
					if (ds.Tables[0].Rows.Count == 0) return 0;
					// Returns 0 when there is no row or the id is null. ListPartsOnKit and the
					// part methods pass this value as the kit id, so they target kit 0 when
					// nothing is loaded.
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(System.InvalidCastException)
				{
					return 0;
				}
			}
		}

		//public methods
		public static bool DoesKitExist(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			// Each static helper builds a SqlCommand that holds only parameters, and lets AccessSP
			// run the named stored procedure with the given connection string.
			return AccessSP.Boolean_SP(ConnectionString, "Kits_Parts_Overview_DoesExist", aCommand);
		}
		//kit has no set price and has subkts
		public static bool HasSubkitsAndNoSetPrice(string ConnectionString, string KitName)
		{
			bool returnValue = false;

			SqlCommand aCommand = new SqlCommand();
			// With a VarChar size of 50, at most 50 characters of the value are sent.
			aCommand.Parameters.Add("@kit_name", SqlDbType.VarChar, 50);
			aCommand.Parameters["@kit_name"].Value = KitName;
			int qty = AccessSP.Int_SP(ConnectionString, "Kits_Parts_HasSubKitsAndNotSetPrice", aCommand);
			aCommand.Dispose();
			aCommand = null;

			// Only a result of exactly 1 means true; 0, 2 or any other count gives false.
			if (qty == 1)
				returnValue = true;

			return returnValue;
		}		
		public static string Description_Simple(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			return AccessSP.String_SP(ConnectionString, "Kits_Parts_Overview_GetSimpleDescription", aCommand);
		}
		public static string Description_PartInfo(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			return AccessSP.String_SP(ConnectionString, "Kits_Parts_Overview_GetPartInfoDescription", aCommand);
		}
		public static DataTable ListAllKits(string ConnectionString)
		{
			SqlCommand aCommand = new SqlCommand();
			return AccessSP.Table_SP(ConnectionString, "Kits_Parts_Overview_ListAll", aCommand);
		}
		public static bool DoesPartExistOnKit(string ConnectionString, string KitName, string PartNumber)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			aCommand.Parameters.Add("@part_number", PartNumber);
			return AccessSP.Boolean_SP(ConnectionString, "Kits_Parts_Indiv_DoesExist", aCommand);
		}
		public static long DuplicatePartsKit(string ConnectionString, string CurrentKit, string NewKitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name_current", CurrentKit);
			aCommand.Parameters.Add("@kit_name_new", NewKitName);
			return AccessSP.Long_SP(ConnectionString, "Kits_Parts_Duplicate", aCommand);
		}
		public static double[] GeneralPricingInfo(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			
			DataSet PricingDataSet = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Kits_Parts_GetPricingInfo", aCommand);
			
			double[] PriceValues = new double[3];
			PriceValues[0] = 0; //total list price
			PriceValues[1] = 0; //total subkit prices
			PriceValues[2] = 0; //total error flag

			// The procedure must return at least three result sets. Each slot takes the first cell
			// of its set and stays 0 when that set is empty.
			if (PricingDataSet.Tables[0].Rows.Count > 0)
				PriceValues[0] = Convert.ToDouble(PricingDataSet.Tables[0].Rows[0][0]);
			if (PricingDataSet.Tables[1].Rows.Count > 0)
				PriceValues[1] = Convert.ToDouble(PricingDataSet.Tables[1].Rows[0][0]);
			if (PricingDataSet.Tables[2].Rows.Count > 0)
				PriceValues[2] = Convert.ToDouble(PricingDataSet.Tables[2].Rows[0][0]);

			return PriceValues;
		}
		public static string GetNotes(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			return AccessSP.String_SP(ConnectionString, "Kits_Parts_Overview_GetNotes", aCommand);
		}

		//individual part records
		public DataTable ListPartsOnKit()
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_ov_id", PrimaryKey);
			// Looks parts up by the loaded kit's id, not by its name.
			return AccessSP.Table_SP(dbString, "Kits_Parts_Indiv_ListPartsForKit", aCommand);
		}
		public void IndivPart_AddNew(string PartNumber, double Qty)
		{
			// The current part is saved first. The new part is then inserted and loaded back by
			// part number, because the insert returns no id and loading is how indiv_ID gets
			// filled.
			IndivPart_Save();
			IndividualPart_Insert(PartNumber, Qty);
			IndivPart_LoadPart(PartNumber);
		}
		public void IndivPart_Delete()
		{
			// With no part loaded (indiv_ID 0), nothing is deleted.
			if (indiv_ID != 0)
			{
				IndividualPart_Delete(indiv_ID);
				ClearIndivPartVars();
			}
		}
		private void ClearIndivPartVars()
		{
			indiv_ID = 0;
			indiv_PartNumber = "";
			indiv_Qty = 0;
		}
		
		public void IndivPart_LoadPart(string PartNumber)
		{
			// Saving before clearing writes pending edits to the previous part instead of losing
			// them.
			IndivPart_Save(); //save current before loading more things
			ClearIndivPartVars();
			DataTable records = this.IndividualPart_Select(PartNumber);
			if (records.Rows.Count > 0)
			{
				// Only the first matching row is used. If none match, the fields stay cleared and
				// indiv_ID 0 marks that no part is loaded.
				indiv_ID = Convert.ToInt64(records.Rows[0]["id"]);
				indiv_PartNumber = records.Rows[0]["part_number"].ToString();
				indiv_Qty = Convert.ToDouble(records.Rows[0]["qty"]);
			}
			indiv_IsDirty = false;
		}

		public void IndivPart_Save()
		{
			//do we need to save
			if (indiv_ID != 0 && indiv_PartNumber != "" && indiv_IsDirty == true)
				IndividualPart_Update(indiv_ID, indiv_PartNumber, indiv_Qty);
			// The dirty flag is dropped even when the write was skipped for a missing id or part
			// number, so those edits are discarded.
			indiv_IsDirty = false;
			return;
		}

		//public properties
		public string IndivPart_PartNumber
		{
			get
			{
				return indiv_PartNumber;
			}
			set
			{
				// Trimmed before storing, so the part number saved later has no surrounding
				// spaces.
				indiv_PartNumber = value.Trim();
				indiv_IsDirty = true;
			}
		}
		public double IndivPart_Qty
		{
			get
			{
				return indiv_Qty;
			}
			set
			{
				indiv_Qty = value;
				indiv_IsDirty = true;
			}
		}

		//private methods and functions
		private DataTable IndividualPart_Select(string PartNumber)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_ov_id", PrimaryKey);
			aCommand.Parameters.Add("@part_number", PartNumber);
			return AccessSP.Table_SP(dbString, "Kits_Parts_Indiv_Select", aCommand);
		}
		
		private void IndividualPart_Insert(string PartNumber, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_ov_id", PrimaryKey);
			aCommand.Parameters.Add("@part_number", PartNumber);
			aCommand.Parameters.Add("@qty", Qty);
			AccessSP.NonQuery(dbString, "Kits_Parts_Indiv_Insert", aCommand);
			// Every part insert, update and delete rebuilds the kit's stored descriptions, then
			// tells listeners to refresh the part list.
			UpdateDescriptionsForOthers();
			FireUpdatePartsOnKitListEvent();
		}

		private void IndividualPart_Update(long Kit_Indiv_ID, string PartNumber, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_indiv_id", Kit_Indiv_ID);
			aCommand.Parameters.Add("@part_number", PartNumber);
			aCommand.Parameters.Add("@qty", Qty);
			AccessSP.NonQuery(dbString, "Kits_Parts_Indiv_Update", aCommand);
			UpdateDescriptionsForOthers();
			FireUpdatePartsOnKitListEvent();
		}
		private void IndividualPart_Delete(long Kit_Indiv_ID)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_indiv_id", Kit_Indiv_ID);
			AccessSP.NonQuery(dbString, "Kits_Parts_Indiv_Delete", aCommand);
			UpdateDescriptionsForOthers();
			FireUpdatePartsOnKitListEvent();
		}
		
		private void UpdateDescriptionsForOthers()
		{
			UpdatePartsKitDescriptions(dbString, PrimaryKey);
		}

		public static void UpdatePartsKitDescriptions(string ConnectionString, long Kit_Parts_Overview_ID)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_parts_overview_id", Kit_Parts_Overview_ID);
			AccessSP.NonQuery(ConnectionString, "Kits_Parts_UpdateNonSimpleDescriptions", aCommand);
		}
		public event UpdatePartsOnKitList Update_PartsOnKitList;
		private void FireUpdatePartsOnKitListEvent()
		{
			try
			{
				// Any exception is swallowed here, including the NullReferenceException when
				// nobody subscribed and errors thrown by a handler. The database change above is
				// never reported as failed because of a listener.
				Update_PartsOnKitList();
			}
			catch (Exception){}
		}

		public static DataSet AnalyzeKit_CurrentStockInfo(string ConnectionString, string LocationID, string KitName, bool IsIndivInspection)
		{
			// Runs the analysis for a quantity of one kit.
			return AnalyzeKit_SpecificQuantity(ConnectionString, LocationID, KitName, IsIndivInspection, 1);
		}
		public static double StockQtyForKit(string ConnectionString, string LocationID, string KitName, bool IsIndivInspection)
		{
			DataSet ds = AnalyzeKit_CurrentStockInfo(ConnectionString, LocationID, KitName, IsIndivInspection);
			
			// Any row in the second result set makes the answer 0 at once.
			if (ds.Tables[1].Rows.Count > 0)
				return 0;
			
			double Floor = 0;
			double MinAmt = 0;
			
			// Example: parts with stock 10 need 3 and stock 5 need 2 give floors 3 and 2, so the
			// result is 2 kits.
			if (ds.Tables[0].Rows.Count > 0)
			{
				for (int i=0; i < ds.Tables[0].Rows.Count; i++)
				{
					try
					{
						// Each part allows floor(stock / need) kits. A value that fails to
						// convert, such as a null, counts as 0.
						Floor = Math.Floor( (Convert.ToDouble(ds.Tables[0].Rows[i]["qty_stock"]) / Convert.ToDouble(ds.Tables[0].Rows[i]["qty_need"])) );
					}
					catch(Exception)
					{
						Floor = 0;
					}

					//set initial floor #
					if (i == 0)
						MinAmt = Floor;
					else
					{
						//check to see if min # needs to be lower
						if (Floor == 0 || MinAmt == 0)
							return 0;

						// From the second part on, a zero on either side returns 0 immediately.
						// With a single part, its floor is returned even when it is 0.
						if (MinAmt > Floor)
							MinAmt = Floor;
					}
				}
				return MinAmt;
			}
			// A kit with no parts listed gives 0.
			return 0;
		}

		public static System.Data.DataSet AnalyzeKit_SpecificQuantity(string ConnectionString, string LocationID, string KitName, bool IsIndivInspection, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
			aCommand.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			aCommand.Parameters.Add("@kit_name", SqlDbType.VarChar, 50);
			aCommand.Parameters.Add("@Qty", SqlDbType.Float, 8);


			aCommand.Parameters["@IsIndivInspect"].Value = IsIndivInspection;
			aCommand.Parameters["@loc_id"].Value = LocationID;
			aCommand.Parameters["@kit_name"].Value = KitName;
			aCommand.Parameters["@Qty"].Value = Qty;

			System.Data.DataSet TheDataSet = AccessSP.DataSet_SP(ConnectionString, "Kits_Parts_AnalyzerTables_ForQty", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return TheDataSet;
		}

		public static System.Data.DataView AnalyzeKit_SpecificQuantity_Merged(string ConnectionString, string LocationID, string KitName, bool IsIndivInspection, double Qty)
		{
			int i = 0;
			System.Data.DataSet TheDataSet = AnalyzeKit_SpecificQuantity(ConnectionString, LocationID, KitName, IsIndivInspection, Qty);
			
			// Both tables are named "Parts" so that Merge appends the second table's rows into the
			// first instead of adding a separate table.
			TheDataSet.Tables[0].Columns.Add("in_stock", System.Type.GetType("System.Boolean"));
			TheDataSet.Tables[0].TableName = "Parts";
			TheDataSet.Tables[1].Columns.Add("in_stock", System.Type.GetType("System.Boolean"));
			// Copied because a DataTable can belong to only one DataSet. The same reason applies
			// to the Copy of the first table added to newSet.
			System.Data.DataTable TheSecondTable = TheDataSet.Tables[1].Copy();
			TheSecondTable.TableName = "Parts";
	
			for (i=0; i < TheDataSet.Tables[0].Rows.Count; i++)
			{
				// in_stock true marks rows from the first result set, and false marks those from
				// the second.
				TheDataSet.Tables[0].Rows[i]["in_stock"] = true;
			}
			for (i=0; i < TheSecondTable.Rows.Count; i++)
			{
				TheSecondTable.Rows[i]["in_stock"] = false;
			}

			//Merge all parts 
			System.Data.DataSet newSet = new System.Data.DataSet("myTable");
			newSet.Tables.Add(TheDataSet.Tables[0].Copy());
			newSet.Merge(TheSecondTable);
			newSet.AcceptChanges();
			
			//Build the dataview to reorder the sets to order by
			System.Data.DataView MergedView = new System.Data.DataView(newSet.Tables[0]);
			// Sorting in_stock descending lists the true rows before the false ones, each group
			// ordered by part number.
			MergedView.Sort = "in_stock DESC, part_number ASC";

			return MergedView;
		}

		public static DCG GetDCGOfPartKits(string ConnectionString)
		{
			// The loader is filled by Load before it is returned.
			DCG dcg = new DCG(ConnectionString, "Kits_Parts_Overview_DCG_Load", "Kits_Parts_Overview_DCG_Reload", "kit_name");
			dcg.Load();
			return dcg;
		}
		/////////////////   Kits: SubKit functions   /////////////////
		////////// 1) list parts not in main parts

		public static int NumberNotInMParts_ForKit(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			return AccessSP.Int_SP(ConnectionString, "Kits_Parts_Indiv_CountNotInMP", aCommand);
		}
		public static System.Data.DataTable ListNotInMParts_ForKit(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			return AccessSP.Table_SP(ConnectionString, "Kits_Parts_Indiv_ListNotInMP", aCommand);
		}
		public static string ListNotInMParts_ForKit_LineItem(string ConnectionString, string KitName)
		{
			string returnValue = "";
			DataTable parts_not_in_stock = ListNotInMParts_ForKit(ConnectionString, KitName);
			
			for (int i=0; i < parts_not_in_stock.Rows.Count; i++)
			{
				// Joins the first column of each row through AddLineToString. No rows gives an
				// empty string.
				returnValue = CalvaTia.Formatting.Formatting.AddLineToString(returnValue, parts_not_in_stock.Rows[i][0].ToString());
			}
			
			return returnValue;
		}

		public static double[] MPartsPricingInfo(string ConnectionString, string KitName)
		{
			double[] returnValue = new double[2];
			returnValue[0] = 0;
			returnValue[1] = 0;

			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", KitName);
			
			DataTable PricingTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Kits_Parts_Indiv_MPartsPricing", aCommand);
			
			// An empty result leaves both values 0. Otherwise the first two columns of the first
			// row are taken.
			if (PricingTable.Rows.Count > 0)
			{
				returnValue[0] = Convert.ToDouble(PricingTable.Rows[0][0]);
				returnValue[1] = Convert.ToDouble(PricingTable.Rows[0][1]);
			}

			return returnValue;
		}

		public static System.Data.DataTable ListAllKitsButCurrent(string ConnectionString, long CurrentKitID)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_id",  SqlDbType.BigInt, 8);
			
			aCommand.Parameters["@kit_id"].Value = CurrentKitID;
			
			DataTable aTable = AccessSP.Table_SP(ConnectionString, "PKIT_LIST_002", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return aTable;
		}

		public static System.Data.DataTable ListAllPartsInKit(string ConnectionString, long CurrentKitID, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_id",  SqlDbType.BigInt, 8);
			aCommand.Parameters.Add("@no_initialize", SqlDbType.Bit, 1);
			aCommand.Parameters.Add("@kit_qty", SqlDbType.Float, 8);
			
			aCommand.Parameters["@kit_id"].Value = CurrentKitID;
			// This overload sends @no_initialize as false, while the name overload below sends no
			// such parameter.
			aCommand.Parameters["@no_initialize"].Value = false;
			aCommand.Parameters["@kit_qty"].Value = Qty;
			
			DataTable aTable = AccessSP.Table_SP(ConnectionString, "PKIT_LIST_001", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return aTable;
		}
		public static System.Data.DataTable ListAllPartsInKit(string ConnectionString, string KitName, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name",  SqlDbType.VarChar, 50);
			aCommand.Parameters.Add("@kit_qty", SqlDbType.Float, 8);
			
			aCommand.Parameters["@kit_name"].Value = KitName;
			aCommand.Parameters["@kit_qty"].Value = Qty;
			
			DataTable aTable = AccessSP.Table_SP(ConnectionString, "PKIT_LIST_001b", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return aTable;
		}
		public static string SubKit_Insert(string ConnectionString, long KitID, string SubKitName, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@main_kit_id",  SqlDbType.BigInt, 8);
			aCommand.Parameters.Add("@kit_name", SqlDbType.VarChar, 50);
			aCommand.Parameters.Add("@qty", SqlDbType.Float, 8);
			
			aCommand.Parameters["@main_kit_id"].Value = KitID;
			aCommand.Parameters["@kit_name"].Value = SubKitName;
			aCommand.Parameters["@qty"].Value = Qty;
			
			// Returns the string that AccessSP.NonQuery_ReturnStringResult gives back from the
			// procedure.
			string returnValue = AccessSP.NonQuery_ReturnStringResult(ConnectionString, "PKIT_LIST_004", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return returnValue;

		}
		public static void SubKit_Update(string ConnectionString, long ID, double Qty)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@subkit_id",  SqlDbType.BigInt, 8);
			aCommand.Parameters.Add("@qty", SqlDbType.Float, 8);
			
			aCommand.Parameters["@subkit_id"].Value = ID;
			aCommand.Parameters["@qty"].Value = Qty;
			
			AccessSP.NonQuery(ConnectionString, "PKIT_LIST_005", aCommand);
			aCommand.Dispose();
			aCommand = null;
		}
		public static void SubKit_Delete(string ConnectionString, long ID)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@subkit_id",  SqlDbType.BigInt, 8);
			
			aCommand.Parameters["@subkit_id"].Value =ID;

			AccessSP.NonQuery(ConnectionString, "PKIT_LIST_006", aCommand);
			aCommand.Dispose();
			aCommand = null;
		}
		public static System.Data.DataTable ListSubKitsInHighLevelKit(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name",  SqlDbType.VarChar, 50);
			
			aCommand.Parameters["@kit_name"].Value = KitName;
			
			DataTable dt = AccessSP.Table_SP(ConnectionString, "PKIT_LIST_008", aCommand);
			aCommand.Dispose();
			aCommand = null;
			return dt;

		}
		public static bool DoNotExpandOnOTCInvoice(string ConnectionString, string KitName)
		{
			SqlCommand aCommand = new SqlCommand();
			aCommand.Parameters.Add("@kit_name", SqlDbType.VarChar, 50);

			aCommand.Parameters["@kit_name"].Value = KitName;

			// Passes on the procedure's boolean result as AccessSP.Boolean_SP returns it.
			bool DoNotExpand = AccessSP.Boolean_SP(ConnectionString, "Kits_Parts_DoNotExpandOnOTC", aCommand);
			
			aCommand.Dispose();
			aCommand = null;
			return DoNotExpand;
		}
	}
}
