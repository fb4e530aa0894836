using System;
using System.Data;
using System.Data.SqlClient;


namespace LanraRel.Records.Fuel.Invoice
{
	public class Taxes : CalvaTia.Records.BaseRecord
	{
		#region "Global Variables"
		private long user_id;
		/// <summary>
		/// Name given to AddNew, kept so the Before_Insert handler can copy it into the new row;
		/// AddNew sets it before the insert call so the handler sees the current value, and it
		/// keeps that value after the insert.
		/// </summary>
		private string temp_forNew_1 = "";
		/// <summary>
		/// Invoice item id given to AddNew, copied into fid_item of the new row by the
		/// Before_Insert handler in the same way as the name above.
		/// </summary>
		private int temp_forNew_2;
		#endregion

        #region "Events"
		/// <summary>
		/// These hide the base class events of the same name, so subscribers attached through this
		/// class are raised by Save and Delete here.
		/// </summary>
		public new event CalvaTia.Records.GeneralDelegate After_Save_OBJ;
		public event CalvaTia.Records.GeneralDelegate Updated_Record_OBJ;
		public new event CalvaTia.Records.GeneralDelegate After_Delete_OBJ;
		/// <summary>
		/// Receives the id the record had before Delete cleared the table.
		/// </summary>
		public event CalvaTia.Records.GeneralDelegate_Int Deleted_Record_OBJ;
		public new event CalvaTia.Records.GeneralDelegate After_AnyTypeOfUpdate_OBJ;
		public new event CalvaTia.Records.GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
		public event CalvaTia.Records.GeneralDelegate_Int MarkedItemInactive;
		#endregion

        #region "get properties"
		/// <summary>
		/// Sets connection and user, resolves the user id, routes base events to this class's
		/// handlers, then sets permissions from a single security flag.
		/// </summary>
		public Taxes(string ConnectionString, string UserName)
			: base()
		{
			Set_ConnectionString(ConnectionString);
			Set_UserName(UserName);

			user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

			// delegations
			Before_Insert += new CalvaTia.Records.GeneralDelegate(Taxes_Before_Insert);
			Loaded_Record += new CalvaTia.Records.GeneralDelegate(Event_Loaded_Record);
			Reload_Record += new CalvaTia.Records.GeneralDelegate(Reload);
			// External update requests go to Save, which writes only when the record is dirty.
			Do_External_Update += new CalvaTia.Records.GeneralDelegate(Save);
			Override_Update = true;

			// Only the fuel_invoice_edit right is asked for, and its one flag is passed for all
			// three permission arguments, so these permissions are granted or denied together: a
			// user with the right gets all of them, a user without it gets none.
			bool[] Secure = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "fuel_invoice_edit" });
			Security_Set_Vars(Secure[0], Secure[0], Secure[0]);
            
			After_AnyTypeOfUpdate_ImportantField += new CalvaTia.Records.GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            After_AnyTypeOfUpdate += new CalvaTia.Records.GeneralDelegate(Event_After_AnyTypeOfUpdate);
		}

        public long Get_UserID
		{
			get { return user_id; }
		}
        #endregion 

        #region "events"
        #region "delegations"
        /// <summary>
        /// Fills the new row with the name and item id that AddNew stored, and defaults when_calc
        /// to Before_Calc_Discounts, the same value the WhenToCalculate getter falls back to for
        /// unknown numbers.
        /// </summary>
        private void Taxes_Before_Insert()
		{
			dt.Rows[0]["name"] = temp_forNew_1;
			dt.Rows[0]["fid_item"] = temp_forNew_2;
			dt.Rows[0]["when_calc"] = Convert.ToInt32(Tax_WhenToCalculate.Before_Calc_Discounts);
		}

		/// <summary>
		/// Forwards the base event to the public _OBJ event; the null check keeps an event with no
		/// subscribers from throwing.
		/// </summary>
		private void Event_After_AnyTypeOfUpdate_ImportantField()
		{
			if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
			{
				After_AnyTypeOfUpdate_ImportantField_OBJ();
			}
		}
        private void Event_After_AnyTypeOfUpdate()
        {
            if (After_AnyTypeOfUpdate_OBJ != null)
            {
                After_AnyTypeOfUpdate_OBJ();
            }
        }
		/// <summary>
		/// Remembers the id of the loaded row so Reload can fetch the same record again.
		/// </summary>
		private void Event_Loaded_Record()
		{
			Loaded_ID = this.PrimaryKey;
		}
		private void Event_Navigate_ToRecord(int val)
		{
			Load(val);
		}
		#endregion

		#endregion

		#region "read/write functions of DB Using StoredProcedures"
		/// <summary>
		/// creates a new tax for the given invoice item
		/// </summary>
		/// <param name="Name"></param>
		/// <param name="InvoiceItemID"></param>
		public void AddNew(string Name, int InvoiceItemID)
		{
			// The permission check comes before the temp fields are set, so a refused add changes
			// no state.
			if (!Security_CanAdd)
			{
				throw new ApplicationException("ebis:This user account does not have access to add an item.");
			}

			temp_forNew_1 = Name;
			temp_forNew_2 = InvoiceItemID;

			SqlCommand cmd = new SqlCommand();
			// Calls the same procedure Load uses, Fuel_Invoice_Tax001, but with id 0 instead of a
			// real record id.
			cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = 0;

			base.Actual_InsertInfo(true, "Fuel_Invoice_Tax001", cmd);
		}
		/// <summary>
		/// load a tax by its id
		/// </summary>
		/// <param name="ID"></param>
		public void Load(int ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = ID;

			base.Actual_LoadInfo(true, "Fuel_Invoice_Tax001", cmd, false);
		}
		/// <summary>
		/// reloads 
		/// </summary>
		public void Reload()
		{
			// A Loaded_ID of 0 means no record has been loaded yet, so there is nothing to reload.
			if (Loaded_ID != 0)
			{
				Load(Loaded_ID);
			}
		}
		public void Save()
		{
			try
			{
				// A clean record makes Save do nothing: no connection is opened and no events
				// fire.
				if (Get_IsDirty)
				{
					// Checked before the write and before AcceptChanges below, because
					// AcceptChanges resets the row's change tracking.
					bool CheckImportant = CheckImportantFields_HasAnyChanged();
					SqlCommand cmd = new SqlCommand();
					cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
					cmd.Parameters.Add("@fid_item", System.Data.SqlDbType.Int, 4);
                    cmd.Parameters.Add("@tax_id", System.Data.SqlDbType.Int, 4);
					cmd.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@rate", System.Data.SqlDbType.Float, 8);
					cmd.Parameters.Add("@use_offretail", System.Data.SqlDbType.Bit, 1);
					cmd.Parameters.Add("@min_amount", System.Data.SqlDbType.Float, 8);
					cmd.Parameters.Add("@max_amount", System.Data.SqlDbType.Float, 8);
					cmd.Parameters.Add("@type", System.Data.SqlDbType.Int, 4);
					cmd.Parameters.Add("@when_calc", System.Data.SqlDbType.Int, 4);

					// Every column of row 0 is sent to Fuel_Invoice_Tax005, not only the changed
					// ones.
					DataRow dr = dt.Rows[0];

					cmd.Parameters["@id"].Value = dr["id"];
					cmd.Parameters["@fid_item"].Value = dr["fid_item"];
                    cmd.Parameters["@tax_id"].Value = dr["tax_id"];
					cmd.Parameters["@name"].Value = dr["name"];
					cmd.Parameters["@rate"].Value = dr["rate"];
					cmd.Parameters["@use_offretail"].Value = dr["use_offretail"];
					cmd.Parameters["@min_amount"].Value = dr["min_amount"];
					cmd.Parameters["@max_amount"].Value = dr["max_amount"];
					cmd.Parameters["@type"].Value = dr["type"];
					cmd.Parameters["@when_calc"].Value = dr["when_calc"];

					int rows = 0;
					SqlConnection cn = new SqlConnection(Get_ConnectionString);
					cn.Open();

					cmd.Connection = cn;
					cmd.CommandType = System.Data.CommandType.StoredProcedure;
					cmd.CommandText = "Fuel_Invoice_Tax005";
					// ExecuteNonQuery returns -1 when the procedure suppresses row counts; in that
					// case none of the events below fire, yet the changes are still accepted
					// afterwards.
					rows = cmd.ExecuteNonQuery();

					cn.Close();
					cn.Dispose();
					cn = null;
					cmd.Dispose();
					cmd = null;
					if (rows > 0)
					{
						if (After_Save_OBJ != null)
						{
							After_Save_OBJ();
						}
						if (Updated_Record_OBJ != null)
						{
							Updated_Record_OBJ();
						}
                        // Events are raised in this order: After_Save_OBJ, Updated_Record_OBJ, the
                        // any-update event, and finally the important-field event, which fires
                        // only if an important field changed.
                        Event_After_AnyTypeOfUpdate();
                        if (CheckImportant)
						{
                            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
							{
								After_AnyTypeOfUpdate_ImportantField_OBJ();
							}
						}
					}
					// Runs whether or not any rows were reported, so the row is marked unchanged
					// and the dirty flag is cleared even when the count was 0.
					dt.AcceptChanges();
					Set_IsDirty(false);
				}
			}
			catch (Exception ex)
			{
				// Rethrows as ApplicationException, keeping the message and the inner exception of
				// the caught error.
				throw new ApplicationException(ex.Message, ex.InnerException);
			}

		}
		/// <summary>
		/// this will remove the tax from this class and from the DB
		/// </summary>
		public void Delete()
		{
			// The id is read before the rows are cleared, because PrimaryKey reads from dt and the
			// emptied table could no longer supply it.
			int ID = this.PrimaryKey;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);

			cmd.Parameters["@id"].Value = ID;

			CalvaTia.Data.AccessSP.NonQuery(Get_ConnectionString, "Fuel_Invoice_Tax002", cmd);
			cmd.Dispose();
			cmd = null;

			// Emptying and accepting dt removes the local copy so the object matches the deleted
			// database row.
			dt.Rows.Clear();
			dt.AcceptChanges();

			if (After_Delete_OBJ != null)
			{
				After_Delete_OBJ();
			}
			if (Deleted_Record_OBJ != null)
			{
				Deleted_Record_OBJ(ID);
			}
            Event_After_AnyTypeOfUpdate();
			// Delete raises the important-field event without any field check, unlike Save, which
			// raises it only when an important field changed.
			if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
			{
				After_AnyTypeOfUpdate_ImportantField_OBJ();
			}

			// Clears the dirty flag so that a later Save does nothing for the removed record.
			Set_IsDirty(false);
		}
		/// <summary>
		/// table.id
		/// </summary>
		public int PrimaryKey { get { return Int_Read("id"); } }
		/// <summary>
		/// the invoice item id for which this tax applies, table.fid_item
		/// </summary>
		public int Invoice_Item_ID { get { return Int_Read("fid_item"); } }
		/// <summary>
		/// text of the name, table.name
		/// </summary>
		public string Name
		{
			get { return String_Read("name"); }
			set
			{
				try
				{
					// The length of 50 matches the VarChar(50) @name parameter that Save sends.
					String_Write("name", value, 50);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// the tax rate, table.rate
		/// </summary>
		public double Rate
		{
			get { return Double_Read("rate"); }
			set
			{
				try
				{
					// Each setter below wraps failures from the base write helper in the same way,
					// keeping the message and the inner exception.
					Double_Write("rate", value);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// table.use_offretail
		/// </summary>
		public bool Use_OffRetail
		{
			get { return Boolean_Read("use_offretail"); }
			set
			{
				try
				{
					Boolean_Write("use_offretail", value);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// minimum amount, table.min_amount
		/// </summary>
		public double Min_Amount
		{
			get { return Double_Read("min_amount"); }
			set
			{
				try
				{
					Double_Write("min_amount", value);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// maximum amount, table.max_amount
		/// </summary>
		public double Max_Amount
		{
			get { return Double_Read("max_amount"); }
			set
			{
				try
				{
					Double_Write("max_amount", value);
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// percentage or fixed cents/dollars
		/// </summary>
		public Tax_PriceType PricingType
		{
			get
			{
				// Only the Fixed value maps to Fixed; any other stored number, including an
				// unexpected one, reads back as Percentage.
				int num = Int_Read("type");

				if (num == Convert.ToInt32(Tax_PriceType.Fixed))
				{
					return Tax_PriceType.Fixed;
				}
				// else
				return Tax_PriceType.Percentage;
			}
			set
			{
				try
				{
					Int_Write("type", Convert.ToInt32(value));
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}
		/// <summary>
		/// when the tax should be calculated, table.when_calc
		/// </summary>
		public Tax_WhenToCalculate WhenToCalculate
		{
			get
			{
				// Two values are matched explicitly; every other stored number, including the
				// Before_Calc_Discounts value set on insert, is returned as Before_Calc_Discounts.
				int num = Int_Read("when_calc");

				if (num == Convert.ToInt32(Tax_WhenToCalculate.Before_Calc_SalesTax))
				{
					return Tax_WhenToCalculate.Before_Calc_SalesTax;
				}
				else if (num == Convert.ToInt32(Tax_WhenToCalculate.After_Calc_SalesTax))
				{
					return Tax_WhenToCalculate.After_Calc_SalesTax;
				}
				// else
				return Tax_WhenToCalculate.Before_Calc_Discounts;
			}
			set
			{
				try
				{
					Int_Write("when_calc", Convert.ToInt32(value));
				}
				catch (Exception ex)
				{
					throw new ApplicationException(ex.Message, ex.InnerException);
				}
			}
		}

		/// <summary>
		/// Static and instance-free: returns the tax rows for one invoice item from
		/// Fuel_Invoice_Tax004 without any security check.
		/// </summary>
		public static DataTable List_Taxes(string ConnectionString, int Invoice_Item_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@inv_item_id", System.Data.SqlDbType.Int, 4);

			cmd.Parameters["@inv_item_id"].Value = Invoice_Item_ID;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Fuel_Invoice_Tax004", cmd);
			cmd.Dispose();
			cmd = null;

			return dt;
		}
        public static bool DoesNameExist(string ConnectionString, string Name, int Invoice_Item_ID)
        {
            // Treats any id above 0 as a match; a return of 0 or a negative value from
            // GetID_ForName means no tax of that name was found for the item.
            int RetVal = GetID_ForName(ConnectionString, Name, Invoice_Item_ID);
            if (RetVal > 0)
            {
                return true;
            }
            // else
            return false;
        }
        /// <summary>
        /// The name lookup also passes the invoice item id, so the returned id refers to that
        /// item's taxes and not to any other item.
        /// </summary>
        public static int GetID_ForName(string ConnectionString, string Name, int Invoice_Item_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@inv_item_id", System.Data.SqlDbType.Int, 4);

            cmd.Parameters["@name"].Value = Name;
            cmd.Parameters["@inv_item_id"].Value = Invoice_Item_ID;

            int rv = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Fuel_Invoice_Tax003", cmd);
            cmd.Dispose();
            cmd = null;

            return rv;
        }
        public static DataTable List_TaxCalculationsForInvoice(string ConnectionString, int Invoice_Item_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);

            cmd.Parameters["@id"].Value = Invoice_Item_ID;

            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Fuel_Invoice_Tax006", cmd);
            cmd.Dispose();
            cmd = null;

            return dt;
        }
		#endregion
    }
}
