/*
 * Loads, edits, saves and deletes one fuel invoice header row through stored procedures, and
 * offers static query helpers for invoice lists, counts and lookups. The constructor reads the
 * user's security rights and connects the base record's update, delete, load and reload hooks to
 * Save, Delete, Event_Loaded_Record and Reload. AddNew creates a row and loads it, property
 * setters write into the loaded row held by the base class, and Save sends that row back, raises
 * the change events, accepts the changes and reloads. A status value captured at each load lets
 * Save tell whether the status changed.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;
using CalvaTia.Data;
using CalvaTia.Text;
using LanraRel.Records.Customers;
using LanraRel.Config;

namespace LanraRel.Records.Fuel.Invoice
{
    public class Overview : BaseRecord
    {
        #region VARIABLES
        /// <summary>
        /// These events are raised only after a Save or Delete whose procedure reports at least one
        /// affected row. Delete raises After_Delete_OBJ, Deleted_Record_OBJ and the two
        /// after-update events; the others come from Save.
        /// </summary>
        public event GeneralDelegate After_Save_OBJ;
        public event GeneralDelegate Updated_Record_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
        public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
        public event GeneralDelegate After_Delete_OBJ;
        /// <summary>
        /// Receives the primary key the invoice had before Delete emptied the local table.
        /// </summary>
        public event GeneralDelegate_Int Deleted_Record_OBJ;
        /// <summary>
        /// Raised by Save only when the status being saved differs from the one captured at the
        /// last load.
        /// </summary>
        public event GeneralDelegate Updated_Status;

        private long user_id;
        private string temp_forNew_1 = "";		//variable to hold [which location] and [company] created a new record
        private string strLocID = "";					//location id to update
        /// <summary>
        /// Status captured by Event_Loaded_Record at each load; Save compares the current status
        /// against it.
        /// </summary>
        private int loadedStatus;

        /// <summary>
        /// Permission flags copied from the security array in the constructor; each is exposed
        /// read-only through a Security_ property.
        /// </summary>
        private bool bSec_View;
        private bool bSec_Status;
        private bool bSec_DeductMP;
        private bool bSec_DeductFuel;
        private bool bSec_LimitTruck;
        private bool bSec_ColdUI;
        private bool bSec_AddSetNonSet;
        private bool bSec_ViewCustomers;
        private bool bSec_ViewItemSetup;
        private bool bSec_ViewMP;
        private bool bSec_HideCosts;
        private bool bSec_EditBillInfo;
        private bool bSec_EditACFuelDiscounts;
        private bool bSec_fuel_invoice_nostart;

        #endregion


        // Constructor
        public Overview(string ConnectionString, string UserName)
        {
            // The connection string is stored on the base because every instance query in this
            // class reads it back through Get_ConnectionString.
            base.Set_ConnectionString(ConnectionString);
            base.Set_UserName(UserName);

            //get user id based on user name
            user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

            // The results are read by position in the order of the names passed: 0 to 2 are
            // create, edit and delete, and 3 to 16 follow the rest of the list. Adding a right
            // means appending its name and reading the next index, so the order of the names must
            // not change.
            bool[] SecRights = Security_Get_Info(ConnectionString, "Users", "username", UserName,
                new string[] {"fuel_invoice_create", "fuel_invoice_edit", "fuel_invoice_delete",
                 "fuel_invoice_view", "fuel_invoice_status", "fuel_invoice_deduct_mp", "fuel_invoice_deduct_fuel",
                 "fuel_invoice_limit_to_truck", "fuel_invoice_cold_ui", "fuel_invoice_add_setnonset",
                 "view_cust", "fuel_setup_view", "view_mp", "fuel_invoice_hide_costs", "fuel_invoice_edit_bill_info",
                 "fuel_ac_edit_discounts", "fuel_invoice_nostart"} );

            // Create, edit and delete rights are handed to the base class; the other fourteen are
            // kept in fields here.
            Security_Set_Vars(SecRights[0], SecRights[1], SecRights[2]);

            bSec_View = SecRights[3];
            bSec_Status = SecRights[4];
            bSec_DeductMP = SecRights[5];
            bSec_DeductFuel = SecRights[6];
            bSec_LimitTruck = SecRights[7];
            bSec_ColdUI = SecRights[8];
            bSec_AddSetNonSet = SecRights[9];
            bSec_ViewCustomers = SecRights[10];
            bSec_ViewItemSetup = SecRights[11];
            bSec_ViewMP = SecRights[12];
            bSec_HideCosts = SecRights[13];
            bSec_EditBillInfo = SecRights[14];
            bSec_EditACFuelDiscounts = SecRights[15];
            bSec_fuel_invoice_nostart = SecRights[16];

            // The truck limit implies fuel deduction, so a user with the truck limit but without
            // the deduct-fuel right still gets Security_DeductFuel true.
            if (bSec_LimitTruck == true)
                bSec_DeductFuel = true;

            // Update and delete requests raised by the base are answered by Save and Delete, with
            // each override flag set next to its subscription; load and reload notifications go to
            // Event_Loaded_Record and Reload.
            base.Do_External_Update += new GeneralDelegate(Save);
            Override_Update = true;
            base.Do_External_Delete += new GeneralDelegate(Delete);
            Override_Delete = true;
            base.Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
            base.Reload_Record += new GeneralDelegate(Reload);
            // The base's after-update notifications are passed on to this class's public events
            // with the same meaning.
            base.After_AnyTypeOfUpdate_ImportantField += new GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
            base.After_AnyTypeOfUpdate += new GeneralDelegate(Event_After_AnyTypeOfUpdate);
        }

        #region SECURITY
        /// <summary>
        /// Read-only view of the constructor's lookup results; none of these values changes after
        /// construction.
        /// </summary>
        public long Get_UserID { get { return user_id; } }
        public bool Security_CanView { get { return bSec_View; } }
        public bool Security_CanChangeStatus { get { return bSec_Status; } }
        public bool Security_EditBillingInfo { get { return bSec_EditBillInfo; } }
        public bool Security_EditAircraft_FuelDiscounts { get { return bSec_EditACFuelDiscounts; } }
        public bool Security_Invoice_NoStartMeter { get { return bSec_fuel_invoice_nostart; } }
        public bool Security_DeductInventory { get { return bSec_DeductMP; } }
        public bool Security_ViewCustomerInformation { get { return bSec_ViewCustomers; } }
        public bool Security_ViewItemSetup { get { return bSec_ViewItemSetup; } }
        public bool Security_ViewMasterParts { get { return bSec_ViewMP; } }
        public bool Security_HideCosts { get { return bSec_HideCosts; } }
        public bool Security_DeductFuel { get { return bSec_DeductFuel; } }
        public bool Security_LimitToTruck { get { return bSec_LimitTruck; } }
        public bool Security_UseColdWeatherUI { get { return bSec_ColdUI; } }
        public bool Security_AddSetNonSetItems { get { return bSec_AddSetNonSet; } }

        #endregion

        #region EVENTS
        private void Event_After_AnyTypeOfUpdate_ImportantField()
        {
            if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                After_AnyTypeOfUpdate_ImportantField_OBJ();
        }

        /// <summary>
        /// Save and Delete also call this directly after a successful write, so subscribers hear
        /// about both base-driven and local changes.
        /// </summary>
        private void Event_After_AnyTypeOfUpdate()
        {
            if (After_AnyTypeOfUpdate_OBJ != null)
                After_AnyTypeOfUpdate_OBJ();
        }

        /// <summary>
        /// Keeps the key for Reload and captures the status so that Save can later tell whether it
        /// changed.
        /// </summary>
        private void Event_Loaded_Record()
        {
            Loaded_ID = PrimaryKey;
            loadedStatus = Status_ID;
        }
        #endregion

        #region ADD, LOAD, RELOAD, SAVE, DELETE
        /// <summary>
        /// Creates an invoice through Fuel_Invoice001 for the given location, company, customer and
        /// aircraft. Username comes from the caller and is not taken from the user passed to the
        /// constructor.
        /// </summary>
        public void AddNew(string LocationID, string CompanyName, string Username,
            long ID_Customer, long ID_RegNumber)
        {
            SqlCommand mycomm = new SqlCommand();

            mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@company_name", SqlDbType.VarChar, 100);
            mycomm.Parameters.Add("@username", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@id_nnum", SqlDbType.BigInt, 8);
            mycomm.Parameters.Add("@id_cust", SqlDbType.BigInt, 8);

            mycomm.Parameters["@loc_id"].Value = LocationID;
            mycomm.Parameters["@company_name"].Value = CompanyName;
            mycomm.Parameters["@username"].Value = Username;
            mycomm.Parameters["@id_cust"].Value = ID_Customer;
            mycomm.Parameters["@id_nnum"].Value = ID_RegNumber;

            // AccessSP returns the identity of the inserted row as an int.
            int NewItem_ID = AccessSP.NonQuery_ReturnIdentityINT(Get_ConnectionString, "Fuel_Invoice001", mycomm);

            //cleanup
            mycomm.Dispose();
            mycomm = null;     
            
            // Only a positive identity is loaded. For example, 1250 sets Loaded_ID to 1250 and
            // loads invoice 1250, while 0 or a negative value leaves the object as it was.
            if (NewItem_ID > 0)
            {
                Loaded_ID = NewItem_ID;
                Load(NewItem_ID);
            }
        }

        /// <summary>
        /// Fetches one invoice by id through Fuel_Invoice002 using the base class's loader.
        /// </summary>
        public void Load(int ID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@id", SqlDbType.Int, 4);

            mycomm.Parameters["@id"].Value = ID;
            base.Actual_LoadInfo(true, "Fuel_Invoice002", mycomm, false);
        }

        public void Reload()
        {
            // An id of 0 means there is nothing to reload, so the call is skipped.
            if (Loaded_ID != 0)
                Load(Loaded_ID);
        }

        /// <summary>
        /// Writes the loaded row back with Fuel_Invoice003, raises the change events, clears the
        /// dirty state and reloads. Any failure reaches the caller as an ApplicationException that
        /// carries the original message and the original's inner exception.
        /// </summary>
        public void Save()
        {
            SqlCommand mycomm;
            DataRow temprow;
            string tempstr = "";
            int numsaved = 0;

            try
            {

                // An unchanged record is not written or reloaded, and no events fire.
                if (base.Get_IsDirty == false)
                    return;

                // This is checked before the write because the row's changes are accepted later in
                // this method. The result decides whether the important-field event fires.
                bool anyimptntchanged = base.CheckImportantFields_HasAnyChanged();


                //now save the record to the database
                mycomm = new SqlCommand();

                // Every parameter declared here is filled from the loaded row below, except
                // @last_user, which comes from user_id. The list must match what Fuel_Invoice003
                // expects.
                mycomm.Parameters.Add("@id", SqlDbType.Int, 4);
                mycomm.Parameters.Add("@fid_nnum", SqlDbType.BigInt, 8);
                mycomm.Parameters.Add("@fid_cust", SqlDbType.BigInt, 8);
                mycomm.Parameters.Add("@invoice_num", SqlDbType.VarChar, 20);
                mycomm.Parameters.Add("@notes", SqlDbType.VarChar, 1000);
                mycomm.Parameters.Add("@terms", SqlDbType.VarChar, 10);
                mycomm.Parameters.Add("@date_create", SqlDbType.DateTime, 8);
                mycomm.Parameters.Add("@date_complete", SqlDbType.DateTime, 8);
                mycomm.Parameters.Add("@status", SqlDbType.Int, 4);
                mycomm.Parameters.Add("@discount_use", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@discount_type", SqlDbType.Int, 4);
                mycomm.Parameters.Add("@discount_num", SqlDbType.Float, 8);
                mycomm.Parameters.Add("@taxable", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@is_contract", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
                mycomm.Parameters.Add("@last_user", SqlDbType.BigInt, 8);
                mycomm.Parameters.Add("@company_name", SqlDbType.VarChar, 50);

                //tax info
                mycomm.Parameters.Add("@tax_mparts", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@tax_fuel", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@tax_defuel", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@tax_set", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@tax_nonset", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@tax_method", SqlDbType.VarChar, 50);
                mycomm.Parameters.Add("@tax_rate", SqlDbType.Float, 8);

                //parts discount info
                mycomm.Parameters.Add("@parts_discount_use", SqlDbType.Bit, 1);
                mycomm.Parameters.Add("@parts_discount", SqlDbType.Float, 8);
                mycomm.Parameters.Add("@parts_discount_overcost", SqlDbType.Bit, 1);

                //ac number
                mycomm.Parameters.Add("@acct_invoice_num", SqlDbType.VarChar, 50);

                //fuel retail pretax
                mycomm.Parameters.Add("@fuel_retail_pretax", SqlDbType.Bit, 1);

                // The invoice is the first row of the loaded table. With no row loaded this index
                // throws, and the caller gets an ApplicationException.
                temprow = dt.Rows[0];

                //populate them from the datatable
                mycomm.Parameters["@id"].Value = temprow["id"];
                mycomm.Parameters["@invoice_num"].Value = temprow["invoice_num"];
                mycomm.Parameters["@terms"].Value = temprow["terms"];
                mycomm.Parameters["@notes"].Value = temprow["notes"];
                mycomm.Parameters["@date_create"].Value = temprow["date_create"];
                mycomm.Parameters["@date_complete"].Value = temprow["date_complete"];
                mycomm.Parameters["@status"].Value = temprow["status"];
                mycomm.Parameters["@discount_use"].Value = temprow["discount_use"];
                mycomm.Parameters["@discount_type"].Value = temprow["discount_type"];
                mycomm.Parameters["@discount_num"].Value = temprow["discount_num"];
                mycomm.Parameters["@taxable"].Value = temprow["taxable"];
                mycomm.Parameters["@is_contract"].Value = temprow["is_contract"];
                mycomm.Parameters["@loc_id"].Value = temprow["loc_id"];
                // The last user is the user who constructed this object, not a value from the row,
                // so each save records who saved it.
                mycomm.Parameters["@last_user"].Value = user_id;
                mycomm.Parameters["@company_name"].Value = temprow["company_name"];

                //tax info
                mycomm.Parameters["@tax_mparts"].Value = temprow["tax_mparts"];
                mycomm.Parameters["@tax_fuel"].Value = temprow["tax_fuel"];
                mycomm.Parameters["@tax_defuel"].Value = temprow["tax_defuel"];
                mycomm.Parameters["@tax_set"].Value = temprow["tax_set"];
                mycomm.Parameters["@tax_nonset"].Value = temprow["tax_nonset"];
                mycomm.Parameters["@tax_method"].Value = temprow["tax_method"];
                mycomm.Parameters["@tax_rate"].Value = temprow["tax_rate"];

                //parts discount info
                mycomm.Parameters["@parts_discount_use"].Value = temprow["parts_discount_use"];
                mycomm.Parameters["@parts_discount"].Value = temprow["parts_discount"];
                mycomm.Parameters["@parts_discount_overcost"].Value = temprow["parts_discount_overcost"];

                //ac number
                mycomm.Parameters["@acct_invoice_num"].Value = temprow["acct_invoice_num"];

                //fuel retail pretax
                mycomm.Parameters["@fuel_retail_pretax"].Value = temprow["fuel_retail_pretax"];

                //check for defaulted values - replace them with null
                tempstr = temprow["fid_nnum"].ToString();
                // A key of 0 is the defaulted value for the aircraft link and is sent as SQL NULL.
                // For example, fid_nnum 0 becomes NULL, while 57 is sent as 57.
                if (tempstr == "0")
                    mycomm.Parameters["@fid_nnum"].Value = DBNull.Value;
                else
                    mycomm.Parameters["@fid_nnum"].Value = temprow["fid_nnum"];

                // The customer link follows the same rule: 0 is sent as NULL and any other value
                // is sent unchanged.
                tempstr = temprow["fid_cust"].ToString();
                if (tempstr == "0")
                    mycomm.Parameters["@fid_cust"].Value = DBNull.Value;
                else
                    mycomm.Parameters["@fid_cust"].Value = temprow["fid_cust"];

                //create connection
                numsaved = 0;

                //now execute an update
                SqlConnection myconn = new SqlConnection(base.Get_ConnectionString);
                // The update runs on its own connection and stores ExecuteNonQuery's affected-row
                // count in numsaved, which decides whether the events below fire.
                myconn.Open();

                mycomm.Connection = myconn;
                mycomm.CommandType = CommandType.StoredProcedure;
                mycomm.CommandText = "Fuel_Invoice003";
                numsaved = mycomm.ExecuteNonQuery();

                //close connection
                myconn.Close();
                myconn.Dispose();
                myconn = null;

                //cleanup
                mycomm.Dispose();
                mycomm = null;

                // Events fire in this order: after-save, updated-record, any-update,
                // important-field only when a flagged field changed, and finally status change.
                if (numsaved > 0)
                {
                    if (this.After_Save_OBJ != null)
                        After_Save_OBJ();

                    if (this.Updated_Record_OBJ != null)
                        Updated_Record_OBJ();

                    Event_After_AnyTypeOfUpdate();

                    if (anyimptntchanged == true)
                        if (this.After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                            After_AnyTypeOfUpdate_ImportantField_OBJ();

                    // Status_ID reads the row being saved and loadedStatus holds the value from
                    // the last load. For example, an invoice loaded as Open and saved as Billing
                    // raises Updated_Status, while one saved with its status unchanged does not.
                    if (Status_ID != loadedStatus)
                        if (Updated_Status != null)
                            Updated_Status();
                }

                //save was successful
                dt.AcceptChanges();
                // The row is accepted and the dirty flag cleared whatever numsaved was, and then
                // the record is reloaded from the database by its primary key.
                base.Set_IsDirty(false);

                //reload the record
                Load(PrimaryKey);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(ex.Message, ex.InnerException);
            }
        }

        /// <summary>
        /// Deletes the loaded invoice with Fuel_Invoice004, empties the local table and clears the
        /// dirty flag whether or not a row was removed.
        /// </summary>
        public void Delete()
        {
            // The key is captured before the table is emptied and is the value passed to
            // Deleted_Record_OBJ.
            int tmpPKey = PrimaryKey;
            int numrec = 0;

            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@id", SqlDbType.Int, 4);

            mycomm.Parameters["@id"].Value = tmpPKey;
            numrec = AccessSP.NonQuery_ReturnRowsAffected(base.Get_ConnectionString, "Fuel_Invoice004", mycomm);

            //cleanup
            mycomm.Dispose();
            mycomm = null;

            //erase datatable
            dt.Rows.Clear();
            // Accepting changes after clearing leaves the table with no pending row changes.
            dt.AcceptChanges(); //very impt - do, do not rem out

            if (numrec > 0)             //if something was deleted, update events should fire
            {
                if (After_Delete_OBJ != null)
                    After_Delete_OBJ();

                if (Deleted_Record_OBJ != null)
                    Deleted_Record_OBJ(tmpPKey);

                Event_After_AnyTypeOfUpdate();

                // On delete the important-field event always fires, unlike Save, which raises it
                // only when a flagged field changed.
                if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
                    After_AnyTypeOfUpdate_ImportantField_OBJ();
            }

            base.Set_IsDirty(false);
        }
        #endregion

        #region FIELD INFORMATION

        /// <summary>
        /// The key, location and company have no setters here; Save still sends the row's loc_id
        /// and company_name back.
        /// </summary>
        public int PrimaryKey { get { return Int_Read("id"); } }
        public string LocationID { get { return String_Read("loc_id"); } }
        public string CompanyName { get { return String_Read("company_name"); } }

        /// <summary>
        /// Setters in this region pass any write failure on as an ApplicationException with the
        /// original message and inner exception.
        /// </summary>
        public long ID_RegNumber
        {
            get { return Long_Read("fid_nnum"); }
            set
            {
                try
                {
                    Long_Write("fid_nnum", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string RegistrationNumber
        {
            // Each read looks up the registration number from ID_RegNumber through Aircraft, so
            // every access makes its own call.
            get { return Aircraft.GetRegNumber_FromID(base.Get_ConnectionString, ID_RegNumber); }
        }

        public long ID_Customer
        {
            get { return Long_Read("fid_cust"); }
            set
            {
                try
                {
                    Long_Write("fid_cust", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string CustomerName
        {
            // Looked up from ID_Customer through Customer on every read, in the same way as
            // RegistrationNumber.
            get { return Customer.GetCustomerName_FromID(base.Get_ConnectionString, ID_Customer); }
        }

        public long ID_UserCreatedItem { get { return Long_Read("fid_user"); } }
        /// <summary>
        /// Looked up from the creating user's id through Users on every read.
        /// </summary>
        public string CreatedBy { get { return Users.GetUserName(base.Get_ConnectionString, ID_UserCreatedItem); } }

        public string InvoiceNumber { get { return String_Read("invoice_num"); } }

        public string Terms
        {
            get { return String_Read("terms"); }
            set
            {
                try
                {
                    // Passed through TextFuncs.Left with 10 and written with a limit of 10, which
                    // matches the 10-character @terms parameter in Save.
                    String_Write("terms", TextFuncs.Left(value, 10), 10);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string Notes
        {
            get { return String_Read("notes"); }
            set
            {
                try
                {
                    // Written with a limit of 1000, the size of @notes in Save.
                    String_Write("notes", value, 1000);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string DateCreated { get { return Date_Read("date_create"); } }

        public string DateCompleted
        {
            get { return Date_Read("date_complete"); }
            set { Date_Write("date_complete", value); }
        }

        public string DateCompleted_First { get { return Date_Read("date_complete_first"); } }
        /// <summary>
        /// Sets only the completed date through DateCompleted; the status field is left unchanged.
        /// </summary>
        public void SetStatus_ProcessedDate(string date) { DateCompleted = date; }

        public bool IsInvoiceOpen
        {
            get
            {
                // Open and Review count as open. Billing, Completed, Void and any other value do
                // not.
                if (Status_Struct == InvoiceStatus.Open || Status_Struct == InvoiceStatus.Review)
                    return true;

                return false;
            }
        }

        /// <summary>
        /// The raw numeric status, which is the form Save compares with loadedStatus.
        /// </summary>
        public int Status_ID { get { return Int_Read("status"); } }

        public InvoiceStatus Status_Struct
        {
            get
            {
                int numval = Int_Read("status");
                return (InvoiceStatus)numval;
            }
        }

        public string Status
        {
            get
            {
                int numval = Int_Read("status");
                InvoiceStatus mystat = (InvoiceStatus)numval;
                // ToString on a value that matches no InvoiceStatus member returns its digits
                // instead of a name.
                return mystat.ToString();
            }
            set
            {
                try
                {
                    InvoiceStatus mystat = new InvoiceStatus();

                    // Matching is exact and case-sensitive. Any other text, including "Open",
                    // "open" or null, stores Open; for example, "Billing" stores the Billing
                    // value, but "billing" stores Open.
                    if (value == "Review")
                        mystat = InvoiceStatus.Review;
                    else if (value == "Billing")
                        mystat = InvoiceStatus.Billing;
                    else if (value == "Completed")
                        mystat = InvoiceStatus.Completed;
                    else if (value == "Void")
                        mystat = InvoiceStatus.Void;
                    else
                        mystat = InvoiceStatus.Open;

                    int numval = (int)mystat;
                    Int_Write("status", numval);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Tax_Fuel
        {
            get { return Boolean_Read("tax_fuel"); }
            set
            {
                try
                {
                    Boolean_Write("tax_fuel", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Tax_Defuel
        {
            get { return Boolean_Read("tax_defuel"); }
            set
            {
                try
                {
                    Boolean_Write("tax_defuel", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Tax_MParts
        {
            get { return Boolean_Read("tax_mparts"); }
            set
            {
                try
                {
                    Boolean_Write("tax_mparts", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Tax_NonSetItems
        {
            get { return Boolean_Read("tax_nonset"); }
            set
            {
                try
                {
                    Boolean_Write("tax_nonset", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Tax_SetItems
        {
            get { return Boolean_Read("tax_set"); }
            set
            {
                try
                {
                    Boolean_Write("tax_set", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Taxable
        {
            get { return Boolean_Read("taxable"); }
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
        /// The getter always returns "Standard", whatever tax_method holds. The setter still writes
        /// the column, and Save sends the stored value.
        /// </summary>
        public string Tax_Method
        {
            get { return "Standard"; }
            set
            {
                try
                {
                    String_Write("tax_method", value, 50);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        /// <summary>
        /// Kept as a double in tax_rate and sent by Save as a Float parameter.
        /// </summary>
        public double Tax_Rate
        {
            get { return Double_Read("tax_rate"); }
            set
            {
                try
                {
                    Double_Write("tax_rate", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double Parts_Discount_Number
        {
            get { return Double_Read("parts_discount"); }
            set
            {
                try
                {
                    Double_Write("parts_discount", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Fuel_Retail_IsPreTax
        {
            get { return Boolean_Read("fuel_retail_pretax"); }
            set
            {
                try
                {
                    Boolean_Write("fuel_retail_pretax", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public string Accounting_Invoice_Number
        {
            get { return String_Read("acct_invoice_num"); }
            set
            {
                try
                {
                    // Written with a limit of 40 characters, which is below the 50 declared for
                    // @acct_invoice_num in Save.
                    String_Write("acct_invoice_num", value, 40);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Parts_Discount_Use
        {
            get { return Boolean_Read("parts_discount_use"); }
            set
            {
                try
                {
                    Boolean_Write("parts_discount_use", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Parts_Discount_IsOverCost
        {
            get { return Boolean_Read("parts_discount_overcost"); }
            set
            {
                try
                {
                    Boolean_Write("parts_discount_overcost", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }


        /// <summary>
        /// The invoice-level discount is stored in three columns: a use flag, a type and a number.
        /// </summary>
        public bool Discount_Use
        {
            get { return Boolean_Read("discount_use"); }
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

        /// <summary>
        /// Stored as the enum's integer in discount_type and cast back on read, so a stored number
        /// that matches no DiscountType member comes back as an unnamed enum value.
        /// </summary>
        public DiscountType Discount_Type
        {
            get
            {
                int numval = Int_Read("discount_type");
                return (DiscountType)numval;
            }
            set
            {
                try
                {
                    int numval = (int)value;
                    Int_Write("discount_type", numval);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public double Discount_Number
        {
            get { return Double_Read("discount_num"); }
            set
            {
                try
                {
                    Double_Write("discount_num", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        public bool Is_Contract
        {
            get { return Boolean_Read("is_contract"); }
            set
            {
                try
                {
                    Boolean_Write("is_contract", value);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }

        #endregion


        #region OTHER
        //list items
        public static System.Data.DataTable ListItems_ForInvoice(string ConnectionString, int InvoiceID)
        {
            //first write the stored procedure
            SqlCommand mycomm = new SqlCommand();
            // From here on, the static helpers take the connection string as a parameter and need
            // no loaded instance. Each runs one stored procedure through AccessSP and disposes its
            // command afterwards.
            mycomm.Parameters.Add("@invoice_id", SqlDbType.Int, 4);

            mycomm.Parameters["@invoice_id"].Value = InvoiceID;

            DataTable temptable = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice009", mycomm);

            //cleanup
            mycomm.Dispose();
            mycomm = null;

            //return main screen info
            return temptable;
        }

        //get subtotal for main screen
        public static double GetSubtotalPrice_ForMainScreen(string ConnectionString, int InvoiceID)
        {
            //first write the stored procedure
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@invoice_id", SqlDbType.Int, 4);

            cmd.Parameters["@invoice_id"].Value = InvoiceID;

            // Fuel_Invoice020 returns the subtotal for the given invoice as a single double.
            double Results = AccessSP.Double_SP(ConnectionString, "Fuel_Invoice020", cmd);

            //cleanup
            cmd.Dispose();
            cmd = null;

            //return main screen info
            return Results;
        }

        //Get existing invoice info
        public static OpenExistingInvoice GetExistingInvoiceID(string ConnectionString,
                    string LocationID, string CompanyName, string InvoiceNumber)
        {
            // With no match the result stays at OverviewID 0 with an empty Result, which callers
            // can test for.
            OpenExistingInvoice MyInvoice = new OpenExistingInvoice();

            MyInvoice.OverviewID = 0;
            MyInvoice.Result = "";

            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@num", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@company_name", SqlDbType.VarChar, 50);

            mycomm.Parameters["@num"].Value = InvoiceNumber;
            mycomm.Parameters["@loc_id"].Value = LocationID;
            mycomm.Parameters["@company_name"].Value = CompanyName;

            System.Data.DataTable temptable = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice019", mycomm);

            mycomm.Dispose();
            mycomm = null;

            if (temptable.Rows.Count > 0)
            {
                // The first row's columns are read by position: column 0 is the invoice id and
                // column 1 is the result text.
                MyInvoice.OverviewID = Convert.ToInt32(temptable.Rows[0][0]);
                MyInvoice.Result = temptable.Rows[0][1].ToString();
            }

            temptable.Dispose();
            temptable = null;

            return MyInvoice;
        }

        //list invoices
        public static System.Data.DataTable ListInvoices(string ConnectionString, string LocationID,
            string CompanyName, ListingType l)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@company", SqlDbType.VarChar, 100);
            mycomm.Parameters.Add("@status", SqlDbType.Int, 4);

            mycomm.Parameters["@loc_id"].Value = LocationID;
            mycomm.Parameters["@company"].Value = CompanyName;
            // The listing type is sent as its integer value in @status. ListInvoices_NumberOnly
            // takes the same parameters and calls Fuel_Invoice010_NumOnly instead.
            mycomm.Parameters["@status"].Value = (int)l;

            DataTable temptable = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice010", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return temptable;
        }

        //list invoices by number only
        public static System.Data.DataTable ListInvoices_NumberOnly(string ConnectionString, string LocationID,
            string CompanyName, ListingType l)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@company", SqlDbType.VarChar, 100);
            mycomm.Parameters.Add("@status", SqlDbType.Int, 4);

            mycomm.Parameters["@loc_id"].Value = LocationID;
            mycomm.Parameters["@company"].Value = CompanyName;
            mycomm.Parameters["@status"].Value = (int)l;

            DataTable temptable = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice010_NumOnly", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return temptable;
        }

        //get invoice details
        public static DataSet GetInvoice(string ConnectionString, int ID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@id", SqlDbType.Int, 4);

            mycomm.Parameters["@id"].Value = ID;

            // Returns the whole DataSet from Fuel_Calc004, so every table the procedure produces
            // for the invoice arrives in one call.
            DataSet tempds = AccessSP.DataSet_SP(ConnectionString, "Fuel_Calc004", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return tempds;
        }

        //list partial upfront fuel
        public static DataTable Partial_Prepaid_List(string ConnectionString, int ID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@ov", SqlDbType.Int, 4);

            mycomm.Parameters["@ov"].Value = ID;

            DataTable tempds = AccessSP.Table_SP(ConnectionString, "Fuel_Invoice021", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return tempds;
        }

        //number of partial upfront fuel
        public static int Partial_Prepaid_Number(string ConnectionString, int ID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@ov", SqlDbType.Int, 4);

            mycomm.Parameters["@ov"].Value = ID;

            // Fuel_Invoice022 here and Fuel_Invoice023 below both take the invoice id as @ov and
            // return a single count.
            int Num = AccessSP.Int_SP(ConnectionString, "Fuel_Invoice022", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return Num;
        }

        //number of upfront fuel
        public static int Prepaid_Number(string ConnectionString, int ID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@ov", SqlDbType.Int, 4);

            mycomm.Parameters["@ov"].Value = ID;

            int Num = AccessSP.Int_SP(ConnectionString, "Fuel_Invoice023", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return Num;
        }

        //number of invoices for a reg number
        public static int NumberOfInvoices(string ConnectionString, string RegNumber)
        {
            // The NumberOfInvoices overloads are chosen by argument type: a string counts by
            // registration number through Fuel_Invoice024, and a long counts by customer id
            // through Fuel_Invoice025.
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);

            mycomm.Parameters["@nnumber"].Value = RegNumber;
            int Num = AccessSP.Int_SP(ConnectionString, "Fuel_Invoice024", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return Num;
        }

        //number of invoices for a customer
        public static int NumberOfInvoices(string ConnectionString, long CustomerID)
        {
            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@customer_id", SqlDbType.BigInt, 8);

            mycomm.Parameters["@customer_id"].Value = CustomerID;
            int Num = AccessSP.Int_SP(ConnectionString, "Fuel_Invoice025", mycomm);

            mycomm.Dispose();
            mycomm = null;

            return Num;
        }

        //get info for quick add of an aircraft w/customer
        public static RegNumberInfo Get_RegNumberInfo(string ConnectionString, string RegNumber)
        {
            RegNumberInfo myreg = new RegNumberInfo();

            // These defaults mean no match: zero ids and count, an empty name, and an empty
            // customer table below.
            myreg.FAA_ID = 0;
            myreg.FAA_Name = "";
            myreg.ID_Cust = 0;
            myreg.ID_Invoice = 0;
            myreg.ID_RegNum = 0;
            myreg.Num_Custs_AC = 0;

            SqlCommand mycomm = new SqlCommand();
            mycomm.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);

            mycomm.Parameters["@nnumber"].Value = RegNumber;
            DataSet myds = AccessSP.DataSet_SP(ConnectionString, "Fuel_Invoice008", mycomm);

            mycomm.Dispose();
            mycomm = null;

            // The first table's first row holds six values by position: invoice id, registration
            // id, customer id, number of customers on the aircraft, then FAA id and FAA name.
            // Whenever this table is present, its first row must be present too.
            if (myds.Tables.Count >= 1)
            {
                myreg.ID_Invoice = Convert.ToInt32(myds.Tables[0].Rows[0][0]);
                myreg.ID_RegNum = Convert.ToInt64(myds.Tables[0].Rows[0][1]);
                myreg.ID_Cust = Convert.ToInt64(myds.Tables[0].Rows[0][2]);
                myreg.Num_Custs_AC = Convert.ToInt32(myds.Tables[0].Rows[0][3]);
                myreg.FAA_ID = Convert.ToInt32(myds.Tables[0].Rows[0][4]);
                myreg.FAA_Name = myds.Tables[0].Rows[0][5].ToString();
            }

            // The second table is copied so that it no longer belongs to myds before myds is
            // disposed. When there is no second table, an empty one is assigned so that dtCustList
            // is never null.
            if (myds.Tables.Count > 1)
                myreg.dtCustList = myds.Tables[1].Copy();
            else
                myreg.dtCustList = new DataTable();

            myds.Dispose();
            myds = null;

            return myreg;
        }

        //function to change invoice copleted date month
        public static string ChangeCompletedDate(string dbstring, long UserId, string LocId,
            string CompanyName, string Invoice, string Date)
        {
            //function is used to make changes to the completed date of an invoice

            string result = "";

            //prepare to call stored procedure
            SqlCommand mycomm = new SqlCommand();
            // Sends the new completed date, together with location, company, invoice number and
            // user, to FUEL_CHG_DATECOMPL and returns whatever text the procedure gives back.
            mycomm.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@comp_name", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@invoice", SqlDbType.VarChar, 50);
            mycomm.Parameters.Add("@date", SqlDbType.DateTime, 8);
            mycomm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);

            mycomm.Parameters["@loc_id"].Value = LocId;
            mycomm.Parameters["@comp_name"].Value = CompanyName;
            mycomm.Parameters["@invoice"].Value = Invoice;
            mycomm.Parameters["@date"].Value = Date;
            mycomm.Parameters["@user_id"].Value = UserId;

            //execute the commmand
            result = AccessSP.String_SP(dbstring, "FUEL_CHG_DATECOMPL", mycomm);

            //cleanup
            mycomm.Dispose();
            mycomm = null;

            return result;
        }
        #endregion
    }
}
