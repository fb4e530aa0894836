/*
 * Represents one line item of a fuel invoice as a single row held in the base record's table, with
 * typed properties that read and write that row's columns and an owned InspectionInfo object that
 * carries inspection details for inventory-part items. The constructor looks up the user's id and
 * edit permission and registers Save, Delete and Reload as the base class's update, delete and
 * reload handlers. A new item is created through AddNew, which inserts through a stored procedure
 * and loads the returned id; Save only sends the row when the base class reports it dirty, then
 * raises this class's events. Static helpers create, fill and save an item in one call, and also
 * wrap deletion, type lookup, fuel-line insertion and cost listing.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;
using CalvaTia.Data;

using LanraRel.Records.Shop;
using LanraRel.Config;

namespace LanraRel.Records.Fuel.Invoice
{
    /// <summary>
    /// The events ending in _OBJ are this class's own notifications to callers; they are raised
    /// from Save and Delete, or forwarded from the base class events of the same name.
    /// </summary>
    public class Item : CalvaTia.Records.BaseRecord
    {
        /// <summary>
        /// After_Save_OBJ and Updated_Record_OBJ fire only when the update procedure in Save
        /// reports at least one affected row.
        /// </summary>
        public event CalvaTia.Records.GeneralDelegate After_Save_OBJ;
        public event CalvaTia.Records.GeneralDelegate Updated_Record_OBJ;
        public event CalvaTia.Records.GeneralDelegate After_AnyTypeOfUpdate_OBJ;
        public event CalvaTia.Records.GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
        public event CalvaTia.Records.GeneralDelegate After_Delete_OBJ;
        /// <summary>
        /// Unlike the other events, this one passes the deleted item's id, captured before the
        /// table's rows are cleared.
        /// </summary>
        public event CalvaTia.Records.GeneralDelegate_Int Deleted_Record_OBJ;
        private long user_id;
        /// <summary>
        /// Must be set to a non-zero invoice id before AddNew, which throws otherwise; nothing else
        /// in this class reads it.
        /// </summary>
        private int onInvoiceID = 0;
        private string temp_forNew_1 = "";

        /// <summary>
        /// Owned by this item: created in the constructor, reloaded whenever a row loads or Type
        /// changes, saved on every Save, and released by DisposeEverything_First.
        /// </summary>
        private InspectionInfo myInspect;

        public Item(string ConnectionString, string UserName)
        {
            Set_ConnectionString(ConnectionString);
            Set_UserName(UserName);
            // The id is resolved from the user name once here and reused for every insert and
            // delete made through this object.
            user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);
            // One permission name is requested, so the result holds a single flag, and that flag
            // at index 0 is passed for all three Security_Set_Vars arguments.
            bool[] SecurityInfo = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "fuel_invoice_edit" });
            Security_Set_Vars(SecurityInfo[0], SecurityInfo[0], SecurityInfo[0]);

            // Save and Delete are registered as the external update and delete handlers, each
            // paired with its override flag.
            this.Do_External_Update += new CalvaTia.Records.GeneralDelegate(Save);
            this.Override_Update = true;

            this.Do_External_Delete += new CalvaTia.Records.GeneralDelegate(Delete);
            this.Override_Delete = true;

            // After a row loads, Event_Loaded_Record syncs Loaded_ID and the inspection record; a
            // reload request is routed to Reload.
            this.Loaded_Record += new CalvaTia.Records.GeneralDelegate(Event_Loaded_Record);
            this.Reload_Record += new CalvaTia.Records.GeneralDelegate(Reload);

            // Both base class update events are forwarded unchanged to the _OBJ events of the same
            // names.
            this.After_AnyTypeOfUpdate_ImportantField += new CalvaTia.Records.GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            this.After_AnyTypeOfUpdate += new CalvaTia.Records.GeneralDelegate(Event_After_AnyTypeOfUpdate);

            // Created empty here; it is filled only once an item row loads and
            // LoadInspectionInfoRecord runs.
            myInspect = new InspectionInfo(ConnectionString, UserName);
        }

        /// <summary>
        /// Saves pending inspection edits, then disposes the inspection object and drops the
        /// reference. After this call, Save, the Type setter and every Inspect_ or inspection
        /// property would dereference a null myInspect, so it must be the last thing done with the
        /// item.
        /// </summary>
        public void DisposeEverything_First()
        {
            myInspect.Save();
            myInspect.DisposeEverything();
            myInspect = null;
        }

        public long Get_UserID
        {
            get
            {
                return user_id;
            }
        }

        public int On_InvoiceID
        {
            set
            {
                onInvoiceID = value;
            }
            get
            {
                return onInvoiceID;
            }
        }

        /// <summary>
        /// Relays the base class event to subscribers of the matching public event; the null check
        /// skips the call when nobody subscribed.
        /// </summary>
        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            if ((this.After_AnyTypeOfUpdate_ImportantField_OBJ != null))
            {
                this.After_AnyTypeOfUpdate_ImportantField_OBJ();
            }
        }

        private void Event_After_AnyTypeOfUpdate()
        {
            if ((this.After_AnyTypeOfUpdate_OBJ != null))
            {
                this.After_AnyTypeOfUpdate_OBJ();
            }
        }

        /// <summary>
        /// Runs after the base class loads a row: Loaded_ID takes the row's id so a later Reload
        /// fetches the same record, and the inspection record is reloaded to match the item's Type.
        /// </summary>
        private void Event_Loaded_Record()
        {
            Loaded_ID = PrimaryKey;
            LoadInspectionInfoRecord();
        }

        /// <summary>
        /// Inserts a row for the invoice in On_InvoiceID through Fuel_Invoice005, which returns the
        /// new identity, and then loads that row so the object represents it. The defuel arguments
        /// are sent as given; the one-argument overload sends false and zeros.
        /// </summary>
        public void AddNew(string ItemName, bool IsDefuel, double Defuel_Cost, double Defuel_Qty, double Defuel_Fee)
        {
            if (On_InvoiceID == 0) throw new System.ApplicationException("Did not set: On_InvoiceID for invoice.");

            SqlCommand SQLC;
            int LastID = 0;

            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@invoice_id", System.Data.SqlDbType.Int, 4);
            SQLC.Parameters.Add("@item_name", System.Data.SqlDbType.VarChar, 50);
            SQLC.Parameters.Add("@user_id", System.Data.SqlDbType.BigInt, 8);
            SQLC.Parameters.Add("@is_defuel", System.Data.SqlDbType.Bit, 1);
            SQLC.Parameters.Add("@defuel_cost", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@defuel_qty", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@defuel_fee", System.Data.SqlDbType.Float, 8);

            SQLC.Parameters["@invoice_id"].Value = On_InvoiceID;
            SQLC.Parameters["@item_name"].Value = ItemName;
            SQLC.Parameters["@user_id"].Value = user_id;
            SQLC.Parameters["@is_defuel"].Value = IsDefuel;
            SQLC.Parameters["@defuel_cost"].Value = Defuel_Cost;
            SQLC.Parameters["@defuel_qty"].Value = Defuel_Qty;
            SQLC.Parameters["@defuel_fee"].Value = Defuel_Fee;

            // A result of zero or less is treated as failure below and throws, so callers never
            // get an object without a loaded row from a successful return.
            LastID = AccessSP.NonQuery_ReturnIdentityINT(Get_ConnectionString, "Fuel_Invoice005", SQLC);

            SQLC.Dispose();
            SQLC = null;

            if (LastID > 0)
            {
                // Loaded_ID is set so a later Reload fetches this new row.
                Loaded_ID = LastID;
                Load(LastID);
            }
            else
            {
                throw new System.ApplicationException("The item was not added.");
            }
        }
        /// <summary>
        /// Plain item: not a defuel, with zero cost, quantity and fee.
        /// </summary>
        public void AddNew(string ItemName)
        {
            AddNew(ItemName, false, 0, 0, 0);
        }

        public void Load(int ID)
        {
            SqlCommand SQLC;
            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            SQLC.Parameters["@id"].Value = ID;

            Actual_LoadInfo(true, "Fuel_Invoice006", SQLC, false);
        }

        /// <summary>
        /// Does nothing while Loaded_ID is 0, that is before any AddNew or row load has set it.
        /// </summary>
        public void Reload()
        {
            if (Loaded_ID != 0)
            {
                Load(Loaded_ID);
            }
        }
        /// <summary>
        /// Writes the loaded row back through Fuel_Invoice007 and raises events in this order:
        /// After_Save_OBJ, Updated_Record_OBJ, After_AnyTypeOfUpdate_OBJ, then
        /// After_AnyTypeOfUpdate_ImportantField_OBJ only if an important field changed. The events
        /// are skipped when no row was affected, but the table is still accepted, the dirty flag
        /// cleared and the inspection record saved.
        /// </summary>
        public void Save()
        {
            try
            {
                // Nothing is sent when no field changed, so none of the save events fire; the
                // inspection record is still saved on this path.
                if (!Get_IsDirty)
                {
                    myInspect.Save();
                    return;
                }

                // Captured before the update and before AcceptChanges, so the decision reflects
                // the edits being saved now.
                bool Fire_ImportantUpdateEvent = CheckImportantFields_HasAnyChanged();
                SqlCommand SQLC;
                SQLC = new SqlCommand();
                SQLC.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
                SQLC.Parameters.Add("@fid", System.Data.SqlDbType.Int, 4);
                SQLC.Parameters.Add("@fid_item", System.Data.SqlDbType.Int, 4);
                SQLC.Parameters.Add("@retail", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@descrip", System.Data.SqlDbType.VarChar, 50);
                SQLC.Parameters.Add("@other_vend_id", System.Data.SqlDbType.Int, 4);
                SQLC.Parameters.Add("@cost", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@original_cost", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@original_retail", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@last_user", System.Data.SqlDbType.BigInt, 8);
                SQLC.Parameters.Add("@taxable", System.Data.SqlDbType.Bit, 1);
                SQLC.Parameters.Add("@type", System.Data.SqlDbType.SmallInt, 2);
                SQLC.Parameters.Add("@qty", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@discount", System.Data.SqlDbType.Float, 8);
                SQLC.Parameters.Add("@discount_use", System.Data.SqlDbType.Bit, 8);

                DataRow DR;
                // Only the first row is sent; the table holds the single item loaded by id.
                DR = dt.Rows[0];

                // Each column value is passed as stored, so a DBNull column such as a nulled
                // fid_item or other_vend_id reaches the procedure as SQL NULL.
                SQLC.Parameters["@id"].Value = DR["id"];
                SQLC.Parameters["@fid"].Value = DR["fid"];
                SQLC.Parameters["@fid_item"].Value = DR["fid_item"];
                SQLC.Parameters["@retail"].Value = DR["retail"];
                SQLC.Parameters["@descrip"].Value = DR["descrip"];
                SQLC.Parameters["@cost"].Value = DR["cost"];
                SQLC.Parameters["@original_cost"].Value = DR["original_cost"];
                SQLC.Parameters["@original_retail"].Value = DR["original_retail"];
                SQLC.Parameters["@other_vend_id"].Value = DR["other_vend_id"];
                SQLC.Parameters["@last_user"].Value = DR["last_user"];
                SQLC.Parameters["@taxable"].Value = DR["taxable"];
                SQLC.Parameters["@type"].Value = DR["type"];
                SQLC.Parameters["@qty"].Value = DR["qty"];
                SQLC.Parameters["@discount"].Value = DR["discount"];
                SQLC.Parameters["@discount_use"].Value = DR["discount_use"];

                int nr = 0;
                SqlConnection SQLCon = new SqlConnection(Get_ConnectionString);
                SQLCon.Open();
                SQLC.Connection = SQLCon;
                SQLC.CommandType = System.Data.CommandType.StoredProcedure;
                SQLC.CommandText = "Fuel_Invoice007";
                // The value returned here is the affected-row count; the events below fire only
                // when it is positive.
                nr = SQLC.ExecuteNonQuery();
                SQLCon.Close();
                SQLCon.Dispose();
                SQLCon = null;

                SQLC.Dispose();
                SQLC = null;

                if (nr > 0)
                {
                    if (this.After_Save_OBJ != null)
                    {
                        this.After_Save_OBJ();
                    }
                    if ((this.Updated_Record_OBJ != null))
                    {
                        this.Updated_Record_OBJ();
                    }
                    Event_After_AnyTypeOfUpdate();

                    if (Fire_ImportantUpdateEvent)
                    {
                        if ((this.After_AnyTypeOfUpdate_ImportantField_OBJ != null))
                        {
                            this.After_AnyTypeOfUpdate_ImportantField_OBJ();
                        }
                    }
                }
                // Reached whether or not a row was affected, so a zero-row update still clears the
                // dirty state.
                dt.AcceptChanges();
                Set_IsDirty(false);
                myInspect.Save();
            }
            catch (Exception ex)
            {
                // Any failure, including one thrown by an event handler, is rethrown as an
                // ApplicationException with the original message; because it skips the lines
                // above, the row stays dirty and unaccepted.
                throw new ApplicationException(ex.Message, ex.InnerException);
            }
        }

        public void Delete()
        {
            // Captured before the rows are cleared so Deleted_Record_OBJ can still report which
            // item was removed.
            int LocID = PrimaryKey;
            string Res = "";
            Res = Delete_Item(Get_ConnectionString, user_id, PrimaryKey);
            if (Res == "Success")
            {
                // Clears the local row so the object no longer holds the deleted item's values.
                dt.Rows.Clear();
                dt.AcceptChanges();
                if ((this.After_Delete_OBJ != null))
                {
                    this.After_Delete_OBJ();
                }
                if ((Deleted_Record_OBJ != null))
                {
                    Deleted_Record_OBJ(LocID);
                }

                Event_After_AnyTypeOfUpdate();
                // Unlike Save, a delete always raises the important-field event, without checking
                // which fields were set.
                if ((this.After_AnyTypeOfUpdate_ImportantField_OBJ != null))
                {
                    this.After_AnyTypeOfUpdate_ImportantField_OBJ();
                }
            }
            else
            {
                throw new ApplicationException(Res);
            }
            // Only reached on success, since every other result throws above.
            Set_IsDirty(false);
        }

        public int PrimaryKey
        {
            get
            {
                return Int_Read("id");
            }
        }

        public int Invoice_ID
        {
            get
            {
                return Int_Read("fid");
            }
        }

        /// <summary>
        /// Writing 0 stores NULL in fid_item rather than the number 0.
        /// </summary>
        public int ID_Item
        {
            get
            {
                return Int_Read("fid_item");
            }
            set
            {
                try
                {
                    if (value == 0)
                    {
                        Int_Write_Null("fid_item");
                    }
                    else
                    {
                        Int_Write("fid_item", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Each read runs Fuel_Items023 with the current fid_item and returns its integer result;
        /// nothing is cached, so every access costs a database call.
        /// </summary>
        public int ID_Item_OfTruck
        {
            get
            {
                SqlCommand SQLC;
                int Res = 0;

                SQLC = new SqlCommand();
                SQLC.Parameters.Add("@item_id", System.Data.SqlDbType.Int, 4);

                SQLC.Parameters["@item_id"].Value = ID_Item;

                Res = AccessSP.Int_SP(Get_ConnectionString, "Fuel_Items023", SQLC);

                SQLC.Dispose();
                SQLC = null;

                return Res;
            }
        }

        /// <summary>
        /// Stored as an integer in the type column and cast to FuelItems_Types. The setter reloads
        /// the inspection record, since only MParts items are linked to one by item id.
        /// </summary>
        public FuelItems_Types Type
        {
            get
            {
                int val = Convert.ToInt32(Int_Read("type"));
                return (FuelItems_Types)val;
            }
            set
            {
                try
                {
                    int val = (int)value;
                    Int_Write("type", val);
                    LoadInspectionInfoRecord();
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// MParts items take their name from the f_pn column; every other type looks up the name of
        /// fid_item on each read. Defuel items get a prefix: with fid_item naming "X", the result
        /// is "Defuel: X".
        /// </summary>
        public string ItemName
        {
            get
            {
                if (Type == FuelItems_Types.MParts)
                {
                    return String_Read("f_pn");
                }
                else if (Type == FuelItems_Types.Defuel)
                {
                    string Res = Items.GetName_FromID(Get_ConnectionString, ID_Item);
                    return "Defuel: " + Res;
                }
                else
                {
                    return Items.GetName_FromID(Get_ConnectionString, ID_Item);
                }
                
            }
        }

        public double Retail
        {
            get
            {
                return Double_Read("retail");
            }
            set
            {
                try
                {
                    Double_Write("retail", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }
        /// <summary>
        /// Read-only and not sent by Save, so the value changes only when the row is loaded again.
        /// </summary>
        public double Retail_FinalCalculated
        {
            get
            {
                return Double_Read("final_retail_gall");
            }
        }

        public double Discount
        {
            get
            {
                return Double_Read("discount");
            }
            set
            {
                try
                {
                    Double_Write("discount", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Discount_Use
        {
            get
            {
                return Boolean_Read("discount_use");
            }
            set
            {
                try
                {
                    Boolean_Write("discount_use", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string Description
        {
            get
            {
                return String_Read("descrip");
            }
            set
            {
                try
                {
                    String_Write("descrip", value, 50);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// MParts items look up the unit by ItemName, which for them is the f_pn column; other
        /// types look it up by fid_item.
        /// </summary>
        public string UnitOfMeasure
        {
            get
            {
                if (Type == FuelItems_Types.MParts)
                {
                    return LanraRel.Records.MasterParts.General.UnitOfMeasurement(Get_ConnectionString, ItemName);
                }
                else
                {
                    return Items.GetUnitMeasure_FromID(Get_ConnectionString, ID_Item);
                }
            }
        }

        /// <summary>
        /// Writing 0 stores NULL in other_vend_id, as ID_Item does for fid_item.
        /// </summary>
        public long Other_VendorID
        {
            get
            {
                return Long_Read("other_vend_id");
            }
            set
            {
                try
                {
                    if (value == 0)
                    {
                        Long_Write_Null("other_vend_id");
                    }
                    else
                    {
                        Long_Write("other_vend_id", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }
        /// <summary>
        /// The getter resolves the stored id to a name on every read. The setter resolves the name
        /// to an id and stores it through Other_VendorID, so a lookup that yields 0 leaves the
        /// column NULL.
        /// </summary>
        public string Other_Vendor
        {
            get
            {
                return LanraRel.Records.Vendors.Vendor.GetVendorName_FromID(Get_ConnectionString, Other_VendorID);
            }
            set
            {
                try
                {
                    long id = LanraRel.Records.Vendors.Vendor.GetVendorID_FromName(Get_ConnectionString, value);
                    Other_VendorID = id;
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }
        public double Cost
        {
            get
            {
                return Double_Read("cost");
            }
            set
            {
                try
                {
                    // Cost is locked for Fuel_OnTruck items; this exception is caught just below
                    // and rethrown with the same message.
                    if (Type == FuelItems_Types.Fuel_OnTruck)
                    {
                        throw new ApplicationException("This field cannot be modified.");
                    }
                    else
                    {
                        Double_Write("cost", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double Original_Cost
        {
            get
            {
                return Double_Read("original_cost");
            }
            set
            {
                try
                {
                    // Only MParts items accept an original cost; every other type throws.
                    if (Type != FuelItems_Types.MParts)
                    {
                        throw new ApplicationException("This field is only used for inventory items.");
                    }
                    else
                    {
                        Double_Write("original_cost", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double Original_Retail
        {
            get
            {
                return Double_Read("original_retail");
            }
            set
            {
                try
                {
                    // Same rule as Original_Cost: only MParts items may set it.
                    if (Type != FuelItems_Types.MParts)
                    {
                        throw new ApplicationException("This field is only used for inventory items.");
                    }
                    else
                    {
                        Double_Write("original_retail", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double Qty
        {
            get
            {
                return Double_Read("qty");
            }
            set
            {
                try
                {
                    // MParts items accept a quantity only while the current value is 0; after that
                    // they are locked, and Fuel_OnTruck items are always locked. Example: a new
                    // MParts row with qty 0 takes 5, but a later set to 6 throws; any other type
                    // writes freely.
                    if (Qty == 0 && Type == FuelItems_Types.MParts)
                    {
                        Double_Write("qty", value);
                    }
                    else if (Type == FuelItems_Types.MParts || Type == FuelItems_Types.Fuel_OnTruck)
                    {
                        throw new ApplicationException("This field cannot be modified.");
                    }
                    else
                    {
                        Double_Write("qty", value);
                    }
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Taxable
        {
            get
            {
                return Boolean_Read("taxable");
            }
            set
            {
                try
                {
                    Boolean_Write("taxable", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Lets callers set the inspection record's dirty flag separately from the item's own.
        /// </summary>
        public void Set_IsDirty_Inspection(bool val)
        {
            myInspect.Set_IsDirty(val);
        }
        /// <summary>
        /// Only MParts items are matched to an inspection record by this item's id; every other
        /// type calls Load_ByPrimaryID with 0.
        /// </summary>
        private void LoadInspectionInfoRecord()
        {
            if (Type == FuelItems_Types.MParts)
            {
                myInspect.Load_ByItemID(PrimaryKey);
            }
            else
            {
                myInspect.Load_ByPrimaryID(0);
            }
        }
        /// <summary>
        /// This and the following inspection properties pass straight through to myInspect; edits
        /// reach the database only when Save or DisposeEverything_First runs myInspect.Save.
        /// </summary>
        public string Inspect_Date
        {
            get
            {
                return myInspect.Inspect_Date;
            }
            set
            {
                myInspect.Inspect_Date = value;
            }
        }
        public string Inspect_WarrantyExpires
        {
            get
            {
                return myInspect.Inspect_WarrantyExpires;
            }
            set
            {
                myInspect.Inspect_WarrantyExpires = value;
            }
        }
        public string Inspect_Invoice
        {
            get
            {
                return myInspect.Inspect_Invoice;
            }
            set
            {
                myInspect.Inspect_Invoice = value;
            }
        }
        public string Inspect_Approved
        {
            get
            {
                return myInspect.Inspect_Approved;
            }
            set
            {
                myInspect.Inspect_Approved = value;
            }
        }
        public string Inspect_Vendor
        {
            get
            {
                return myInspect.Inspect_Vendor;
            }
            set
            {
                myInspect.Inspect_Vendor = value;
            }
        }
        public string Inspect_Initials
        {
            get
            {
                return myInspect.Inspect_Initials;
            }
            set
            {
                myInspect.Inspect_Initials = value;
            }
        }
        public string Inspect_PO
        {
            get
            {
                return myInspect.Inspect_PO;
            }
            set
            {
                myInspect.Inspect_PO = value;
            }
        }
        public string Shelf_Life
        {
            get
            {
                return myInspect.Shelf_Life;
            }
            set
            {
                myInspect.Shelf_Life = value;
            }
        }
        public string Lot
        {
            get
            {
                return myInspect.Lot;
            }
            set
            {
                myInspect.Lot = value;
            }
        }
        public string Condition
        {
            get
            {
                return myInspect.Condition;
            }
            set
            {
                myInspect.Condition = value;
            }
        }
        public string Location
        {
            get
            {
                return myInspect.Location;
            }
            set
            {
                myInspect.Location = value;
            }
        }
        #region "Static"
        public static string Delete_Item(string ConnectionString, long UserID, int ID)
        {
            string ReturnVal = "";
            SqlCommand SQLC;

            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            SQLC.Parameters.Add("@user_id", System.Data.SqlDbType.BigInt, 8);
            SQLC.Parameters["@id"].Value = ID;
            SQLC.Parameters["@user_id"].Value = UserID;
            // The procedure's message is read back through this output parameter, capped at 200
            // characters.
            SqlParameter Parm4 = SQLC.Parameters.Add("@result", System.Data.SqlDbType.VarChar, 200);
            Parm4.Direction = ParameterDirection.Output;

            SqlConnection SQLCon = new SqlConnection(ConnectionString);
            SQLCon.Open();
            SQLC.Connection = SQLCon;
            SQLC.CommandType = System.Data.CommandType.StoredProcedure;
            SQLC.CommandText = "Fuel_Invoice017";
            try
            {
                SQLC.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
            }
            try
            {
                ReturnVal = SQLC.Parameters["@result"].Value.ToString();
            }
            catch (Exception ex)
            {
            }
            // Reached even when execution failed, because the catches above do not rethrow.
            SQLC.Dispose();
            SQLC = null;

            SQLCon.Close();
            SQLCon.Dispose();
            SQLCon = null;
            return ReturnVal;
        }

        /// <summary>
        /// Reads an item's type by id through Fuel_Invoice016 without loading the row. The integer
        /// returned is cast directly, so a value outside FuelItems_Types's members still comes back
        /// as that number.
        /// </summary>
        public static FuelItems_Types Get_TypeofItem(string ConnectionString, int Invoice_Item_ID)
        {
            SqlCommand SQLC;

            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@id", System.Data.SqlDbType.Int, 4);
            SQLC.Parameters["@id"].Value = Invoice_Item_ID;

            int Res = AccessSP.Int_SP(ConnectionString, "Fuel_Invoice016", SQLC);

            SQLC.Dispose();
            SQLC = null;

            return (FuelItems_Types)Res;
        }
        /// <summary>
        /// Creates and saves a non-set-price item in one call: AddNew inserts and loads the row,
        /// the property sets change it locally, and the single Save writes them all. Failures in
        /// AddNew or Save throw instead of returning a failed result.
        /// </summary>
        public static AddItem_Result Add_NonSetItem(string ConnectionString, string Username, int Invoice_ID, string ItemName, int ItemID, double Qty, string Vendor, double Cost, double Retail)
        {
            LanraRel.Records.Fuel.Invoice.Item SingleItem = null;
            SingleItem = new LanraRel.Records.Fuel.Invoice.Item(ConnectionString, Username);
            SingleItem.On_InvoiceID = Invoice_ID;
            SingleItem.AddNew(ItemName);
            SingleItem.ID_Item = ItemID;
            // Qty is set before Type, so the Qty setter's checks see the type the row got from the
            // insert.
            SingleItem.Qty = Qty;
            SingleItem.Other_Vendor = Vendor;
            SingleItem.Type = FuelItems_Types.NonSet_Price;
            // Type was set to NonSet_Price just above, so Cost's Fuel_OnTruck check passes.
            SingleItem.Cost = Cost;
            SingleItem.Retail = Retail;
            SingleItem.Save();
            AddItem_Result RetRes;
            RetRes = new AddItem_Result();
            if (SingleItem.PrimaryKey != 0)
            {
                RetRes.Message = "Success";
                RetRes.NewItemID = SingleItem.PrimaryKey;
            }
            else
            {
                RetRes.Message = "The operation failed due.  No results were returned.";
                RetRes.NewItemID = 0;
            }
            // Save has already run myInspect.Save, and only the base DisposeEverything is called
            // here.
            SingleItem.DisposeEverything();
            SingleItem = null;

            return RetRes;
        }
        /// <summary>
        /// The defuel cost, quantity and fee go to the insert through AddNew; afterward only
        /// fid_item is changed before saving. Type, Qty, Cost and Retail are not set here, so they
        /// keep whatever the insert stored.
        /// </summary>
        public static AddItem_Result Add_DefuelItem(string ConnectionString, string Username, int Invoice_ID, string ItemName, int ItemID, double Defuel_Qty, double NewCostPerGall, double Defuel_Fee)
        {
            LanraRel.Records.Fuel.Invoice.Item SingleItem = null;
            SingleItem = new LanraRel.Records.Fuel.Invoice.Item(ConnectionString, Username);
            SingleItem.On_InvoiceID = Invoice_ID;
            SingleItem.AddNew(ItemName, true, NewCostPerGall, Defuel_Qty, Defuel_Fee);
            SingleItem.ID_Item = ItemID;
            SingleItem.Save();
            AddItem_Result RetRes;
            RetRes = new AddItem_Result();
            if (SingleItem.PrimaryKey != 0)
            {
                RetRes.Message = "Success";
                RetRes.NewItemID = SingleItem.PrimaryKey;
            }
            else
            {
                RetRes.Message = "The operation failed due.  No results were returned.";
                RetRes.NewItemID = 0;
            }
            SingleItem.DisposeEverything();
            SingleItem = null;

            return RetRes;
        }
        /// <summary>
        /// Same sequence as Add_NonSetItem, but with no vendor and Type set to Set_Price before
        /// Cost and Retail.
        /// </summary>
        public static AddItem_Result Add_SetItem(string ConnectionString, string Username, int Invoice_ID, string ItemName, int ItemID, double Qty, double Cost, double Retail)
        {
            LanraRel.Records.Fuel.Invoice.Item SingleItem = null;
            SingleItem = new LanraRel.Records.Fuel.Invoice.Item(ConnectionString, Username);
            SingleItem.On_InvoiceID = Invoice_ID;
            SingleItem.AddNew(ItemName);
            SingleItem.ID_Item = ItemID;
            SingleItem.Qty = Qty;
            SingleItem.Type = FuelItems_Types.Set_Price;
            SingleItem.Cost = Cost;
            SingleItem.Retail = Retail;
            SingleItem.Save();
            AddItem_Result RetRes;
            RetRes = new AddItem_Result();
            if (SingleItem.PrimaryKey != 0)
            {
                RetRes.Message = "Success";
                RetRes.NewItemID = SingleItem.PrimaryKey;
            }
            else
            {
                RetRes.Message = "The operation failed due.  No results were returned.";
                RetRes.NewItemID = 0;
            }
            SingleItem.DisposeEverything();
            SingleItem = null;

            return RetRes;
        }

        /// <summary>
        /// Adds a fuel line directly through Fuel_Invoice012 without an Item object, sending the
        /// meters, taxable flag, description and ExistingItemID_ForAddMoreQty unchanged. The result
        /// starts as the failure message with id 0 and is overwritten only by output values that
        /// read successfully.
        /// </summary>
        public static AddItem_Result Add_FuelItem(string ConnectionString, string LocationID, int Invoice_ID, string ItemName, double Qty, long UserID, double BeginMeter1, double BeginMeter2, double EndMeter1, double EndMeter2, bool IsTaxable, string Description, int ExistingItemID_ForAddMoreQty)
        {
            AddItem_Result RetRes;
            RetRes = new AddItem_Result();
            RetRes.Message = "The operation failed due.  No results were returned.";
            RetRes.NewItemID = 0;

            SqlCommand SQLC;
            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@invoice_ov", System.Data.SqlDbType.Int, 4);
            SQLC.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            SQLC.Parameters.Add("@item_name", System.Data.SqlDbType.VarChar, 50);
            SQLC.Parameters.Add("@qty", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@user_id", System.Data.SqlDbType.BigInt, 8);
            SQLC.Parameters.Add("@begin_meter1", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@Begin_meter2", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@end_meter1", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@end_meter2", System.Data.SqlDbType.Float, 8);
            SQLC.Parameters.Add("@taxable", System.Data.SqlDbType.Bit, 1);
            SQLC.Parameters.Add("@descrip", System.Data.SqlDbType.VarChar, 50);
            SQLC.Parameters.Add("@add_to_existing_item_id", System.Data.SqlDbType.Int, 4);

            SQLC.Parameters["@invoice_ov"].Value = Invoice_ID;
            SQLC.Parameters["@loc_id"].Value = LocationID;
            SQLC.Parameters["@item_name"].Value = ItemName;
            SQLC.Parameters["@qty"].Value = Qty;
            SQLC.Parameters["@user_id"].Value = UserID;
            SQLC.Parameters["@begin_meter1"].Value = BeginMeter1;
            SQLC.Parameters["@begin_meter2"].Value = BeginMeter2;
            SQLC.Parameters["@end_meter1"].Value = EndMeter1;
            SQLC.Parameters["@end_meter2"].Value = EndMeter2;
            SQLC.Parameters["@taxable"].Value = IsTaxable;
            SQLC.Parameters["@descrip"].Value = Description;
            SQLC.Parameters["@add_to_existing_item_id"].Value = ExistingItemID_ForAddMoreQty;

            SqlParameter Parm4 = SQLC.Parameters.Add("@result", System.Data.SqlDbType.VarChar, 200);
            Parm4.Direction = ParameterDirection.Output;

            SqlParameter Parm5 = SQLC.Parameters.Add("@lineitem_id", System.Data.SqlDbType.Int, 4);
            Parm5.Direction = ParameterDirection.Output;

            SqlConnection SQLCon = new SqlConnection(ConnectionString);
            SQLCon.Open();
            SQLC.Connection = SQLCon;
            SQLC.CommandType = System.Data.CommandType.StoredProcedure;
            SQLC.CommandText = "Fuel_Invoice012";
            try
            {
                SQLC.ExecuteNonQuery();
            }

            catch (Exception ex)
            {
            }
            try
            {
                // If the procedure leaves @lineitem_id NULL, Convert.ToInt32 throws on DBNull, the
                // catch absorbs it, and NewItemID stays 0.
                RetRes.NewItemID = System.Convert.ToInt32(SQLC.Parameters["@lineitem_id"].Value);
            }
            catch (Exception ex)
            {
            }
            try
            {
                // Read separately from the id, so a missing id does not prevent the message from
                // being returned.
                RetRes.Message = SQLC.Parameters["@result"].Value.ToString();
            }
            catch (Exception ex)
            {
            }
            SQLC.Dispose();
            SQLC = null;

            SQLCon.Close();
            SQLCon.Dispose();
            SQLCon = null;

            return RetRes;
        }

        /// <summary>
        /// Returns the table produced by Fuel_Invoice018 for one invoice item id; AccessSP opens
        /// the connection and runs the procedure.
        /// </summary>
        public static DataTable List_CostsForFuelItem(string ConnectionString, int InvoiceItemID)
        {
            SqlCommand SQLC;
            SQLC = new SqlCommand();
            SQLC.Parameters.Add("@invoice_item_id", System.Data.SqlDbType.Int, 4);

            SQLC.Parameters["@invoice_item_id"].Value = InvoiceItemID;

            DataTable Res;

            Res = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice018", SQLC);

            SQLC.Dispose();
            SQLC = null;

            return Res;

        }
        #endregion


    }
}
