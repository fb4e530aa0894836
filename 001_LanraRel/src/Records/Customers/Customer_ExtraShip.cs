/*
 * Loads, creates, saves and deletes one extra shipping address row for a customer through a
 * SqlDataAdapter and SqlCommandBuilder. Load and AddNew fill row 0 from
 * Customers_AddShip_GetRecord by customer id and description, and can insert a blank row at once.
 * Property setters edit row 0 and set IsDirty, and SaveInfo writes the changes, stamps the audit
 * columns and raises the matching event. Loading again saves pending edits first, so a reload does
 * not drop them. Static helpers list, fetch or test addresses without keeping an instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using CalvaTia.Data;
using CalvaTia.Records;

// There is no concept of DeleteAll or UpdateAll since each customer will have a different number of additional shipping addresses
namespace LanraRel.Records.Customers
{
	/// <summary>
	/// One extra shipping address of one customer, found by customer id (fid) and description. The
	/// DataSet, adapter and state flags come from EBisGeneral_Record. At most one row is held,
	/// always row 0.
	/// </summary>
	public class Customer_ExtraShip : EBisGeneral_Record
	{
		/// <summary>
		/// Customer id from the constructor; it keys every load and is copied into fid of a created
		/// row, separately from the ID_of_Customer property.
		/// </summary>
		long fid;

		/// <summary>
		/// Handed to TableNameForPKeyGet before an insert, after which the new key is read from
		/// NewPKeyVal.
		/// </summary>
		string tblName = "";

/* Events */
		public event InsertedRecord Inserted_Record;
		/// <summary>
		/// SaveInfo invokes these directly after a write, so when nothing is subscribed it catches
		/// and ignores the NullReferenceException.
		/// </summary>
		public event UpdatedRecord Updated_Record;
		public event DeletedRecord Deleted_Record;
		public event AddedShipToAddressDescrip Added_ShipToAddressDescrip;
/* End Events */

/* Properties */
		public long ID_of_Customer
		{
			get
			{
				try
				{
					// Before any load, or after a lookup that found nothing, the getter returns 0
					// instead of throwing.
					if(ds.Tables.Count == 0)
					{
						return 0;
					}

					if(ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
				}
				catch(InvalidCastException)
				{
					// Convert.ToInt64 throws InvalidCastException on DBNull, so a null fid is
					// replaced by 0 in the row and 0 is returned; IsDirty is not set by this
					// write.
					ds.Tables[0].Rows[0]["fid"] = 0;
					return 0;
				}
			}
			set
			{
				// Setters need an unlocked record and an existing row 0, which only a load that
				// found or created a record provides.
				if(IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if(IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["fid"] = value;
				IsDirty = true;
			}
		}

		public string Description
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}

				if(ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["descrip"].ToString();
			}
			set
			{
				if(IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				// The limit is checked before trimming: 49 characters pass, while 50 throw ui101
				// even if trailing spaces would bring the value under.
				if(value.Length >= 50)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["descrip"] = value.Trim();
				IsDirty = true;
			}
		}

		public string Address
		{
			get
			{
				if(ds.Tables.Count == 0)
				{
					return "";
				}

				if(ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}

				return ds.Tables[0].Rows[0]["address"].ToString();
			}
			set
			{
				if(IsLocked == true)
				{
					throw new ApplicationException("ui100");
				}

				if(value.Length >= 1073741823)
				{
					throw new ApplicationException("ui101");
				}

				ds.Tables[0].Rows[0]["address"] = value.Trim();
				IsDirty = true;
			}
		}

		public System.DateTime Last_Modified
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

		public long Last_Modified_User
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
					{
						return 0;
					}

					if(ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				if(IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}

		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
					{
						return 0;
					}

					if(ds.Tables[0].Rows.Count == 0)
					{
						return 0;
					}

					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch(InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
				if(IsNumeric(value) == false)
				{
					throw new ApplicationException("ui102");
				}

				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}

		public long PrimaryKey
		{
			get
			{
				try
				{
					if(ds.Tables.Count == 0)
					{
						return 0;
					}
	
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch(InvalidCastException)
				{
					return 0;
				}
			}
		}

/* End Properties */

		public Customer_ExtraShip(string ConnectionString,
			long customerID,
			string UserName)
		{
			ds = new DataSet();

			dbString = ConnectionString;

			Set_UserID(UserName);
			fid = customerID;

			tblName = "Customers_AddShip";

			ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
			SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}

		public void DisposeEverything()
		{
			tblName = "";
			tblName = null;

			// Delete all local variables here.
			Dispose_Everything();
		}

		private void ReloadInfoForForceSave()
		{
			// Description is read before LoadInfo clears the DataSet. Because the concurrency
			// handler clears IsDirty before ForceSave, the save inside LoadInfo does nothing and
			// this is a plain refetch.
			Load(Description);
		}

		private void SaveInfoForForceSave()
		{
			SaveInfo();
		}

		public void Load(string val)
		{
			LoadInfo(val, false);
		}

		public void Load(string val,
			bool CreateIfNotExist)
		{
			LoadInfo(val, CreateIfNotExist);
		}

		private void LoadInfo(string val, bool CreateIfNotExist)
		{
			// A second load on the same instance first writes the previous row's unsaved edits,
			// then empties the DataSet so Fill does not add to old rows.
			if(IsLoaded == true)
			{
				SaveInfo();
				ds.Clear();
			}

			JustLoadedRecord();

			// The adapter is built once with empty SQL and reused; later loads clear its
			// parameters so @fid and @descrip are never added twice.
			if(da == null)
			{
				da = new SqlDataAdapter("", dbString);
			}
			else
			{
				da.SelectCommand.Parameters.Clear();
			}

			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Customers_AddShip_GetRecord";
			da.SelectCommand.Parameters.Add("@fid", fid);
			da.SelectCommand.Parameters.Add("@descrip", val);
		
			da.Fill(ds);

			IsLoaded = true;

			if(ds.Tables[0].Rows.Count == 0)
			{
				if(CreateIfNotExist == true)
				{
					LanraRel.Records.SetFieldtoBlank SetField = new LanraRel.Records.SetFieldtoBlank();
					DataRow NewRow = ds.Tables[0].NewRow();

					int i = 0;
					int j = ds.Tables[0].Columns.Count;

					// Column 0 is skipped and each other column is blanked by SetFieldtoBlank; fid
					// and descrip are then overwritten with the lookup values.
					for(i = 1 ; i < j ; ++i)
					{
						SetField.SetField(ds, NewRow, i);
					}

					NewRow["fid"] = fid;
            	    NewRow["descrip"] = val;

					ds.Tables[0].Rows.Add(NewRow);

					// The new row is written at once: WillInsert makes SaveInfo store the
					// generated key in row 0, and DidAdd marks that this load created the row.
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

			IsDirty = false;
		}

		public void SaveInfo()
		{
			if(IsDirty == true)
			{
				// Stamping is skipped for deletes, because a deleted row still counts in Rows but
				// can't be written to; the row-count test covers a record that was never found.
				if(WillDelete == false && ds.Tables[0].Rows.Count != 0)
				{
					Last_Modified = DateTime.Now;
					Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
					Last_Modified_User = lngUserID;
				}

				bool didUpdate = false;
				SqlCommandBuilder cb;
				cb = new SqlCommandBuilder(da);

				if(WillInsert == true)
				{
					TableNameForPKeyGet = tblName;
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn = cb.GetUpdateCommand().Connection;
				}

				// GetChanges returns null when nothing changed, so no Update runs and no event is
				// raised.
				DataSet dsChanges = ds.GetChanges();

				if(dsChanges != null)
				{
					didUpdate = true;
					try
					{
						da.Update(dsChanges);
						DidSave = true;

						if(WillInsert == true)
						{
							// The key produced during Update arrives in NewPKeyVal; copying it
							// into row 0 before AcceptChanges gives the in-memory row its real id.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
						}

						ds.AcceptChanges();
					}
					catch(DBConcurrencyException DBCox)
					{
						// clear the dirty flag and attempt the save again...
						IsDirty = false;

						// The branch is chosen from the message text: an update that touched no
						// rows goes to ForceSave, a failed delete becomes db669, and anything else
						// is rethrown with its message and stack trace.
						if(DBCox.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							// this means my own updates didn't catch all the changes made by others
							ForceSave();
						}
						else if(DBCox.Message.IndexOf("DeleteCommand") >= 0)
						{
							throw new ApplicationException("db669");
						}
						else
						{
							throw new ApplicationException("Error Saving Extra Shipping Addresses\r\n" + DBCox.Message + "\r\n" + DBCox.StackTrace);
						}
					}
				}

				// An insert raises Inserted_Record with the new key and then
				// Added_ShipToAddressDescrip; a delete raises Deleted_Record; any other write
				// raises Updated_Record.
				if(didUpdate == true)
				{
					if(WillInsert == true)
					{
						da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
						cn.Close();
						WillInsert = false;
						DidInsert = true;

						try
						{
							Inserted_Record(NewPKeyVal);
						}
						catch(NullReferenceException)
						{
							// do nothing...it's just saying there's no event 
						}

						try
						{
							Added_ShipToAddressDescrip(Description);
						}
						catch(NullReferenceException)
						{
							// do nothing...it's just saying there's no event 
						}
					}
					else if(WillDelete == true)
					{
						WillDelete = false;

						try
						{
							// Row 0 is deleted by now and its id can't be read, so the key Delete
							// stored in NewPKeyVal is passed instead.
							Deleted_Record(NewPKeyVal);
						}
						catch(NullReferenceException)
						{
							// do nothing...it's just saying there's no event 
						}
					}
					else
					{
						try
						{
							Updated_Record(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(NullReferenceException)
						{
							// do nothing...it's just saying there's no event 
						}
					}
				}

				cb.Dispose();
				cb = null;

				dsChanges.Dispose();
				dsChanges = null;

				IsDirty = false;
			}
		}

		public void AddNew(string val)
		{
			// An empty description is ignored; if a row with this description is found it is only
			// loaded, not inserted again.
			if(val.Length > 0)
			{
				LoadInfo(val, true);
			}
		}

		public void Delete()
		{
			// The id is read before Row.Delete because ADO.NET does not allow reading current
			// values of a deleted row; tempID keeps it for DidDeleteRecord after SaveInfo.
			NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
			long tempID = NewPKeyVal;

			DidInsert = false;
			WillInsert = false;
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;

			SaveInfo();
			IsDirty = false;

			DidDeleteRecord(tempID);
		}

		public static DataTable ListAllShipping(string ConnectionString, long CustomerID)
		{
			SqlCommand cd = new SqlCommand();

			cd.Parameters.Add("@fid", CustomerID);

			DataTable Customers = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Customers_AddShip_List", cd);

			cd.Dispose();
			cd = null;

			return Customers;
		}

		public static string GetAddress(string ConnectionString,
			string UserName,
			long CustomerID,
			string Description)
		{
		    // A temporary instance goes through the normal Load path without creating anything, so
		    // a missing description yields "".
		    Customer_ExtraShip tmpAddress = new Customer_ExtraShip(
            	ConnectionString,
             	CustomerID,
              	UserName);

			tmpAddress.Load(Description);

			string tmpAddress2 = "";

			if(tmpAddress.FoundRecord == true)
			{
				tmpAddress2 = tmpAddress.Address;
			}
			else
			{
				tmpAddress2 = "";
			}
			
			tmpAddress.DisposeEverything();
			
			return tmpAddress2;
		}

		public static string GetAddress(string ConnectionString,
			string UserName,
			string CustomerName,
			string Description)
		{
			// A customer id of 0 from the name lookup is treated as not found and returns ""
			// without querying the shipping table.
			long tmpCustomerID = Customer.GetCustomerID(ConnectionString, CustomerName);

			if(tmpCustomerID == 0)
			{
				return "";
			}

		    return GetAddress(ConnectionString,
		        UserName,
		        tmpCustomerID,
		        Description);
		}

		public static bool DoesCustomerHaveExtraShipping(string ConnectionString, long CustomerID)
		{
			SqlCommand cd = new SqlCommand();

			cd.Parameters.Add("@fid", CustomerID);

			bool DoesCustomerHaveExtraShipping = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Customers_AddShip_AnyForCustomer", cd);

			cd.Dispose();
			cd = null;

			return DoesCustomerHaveExtraShipping;
		}

	}
}
