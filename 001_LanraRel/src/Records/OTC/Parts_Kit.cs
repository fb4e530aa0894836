/*
 * Reads, edits, inserts and deletes the part rows that sit inside an OTC kit through stored
 * procedures, and when a kit part is removed it moves its quantity back into stock or out of it.
 * Each static method follows one pattern: build a SqlCommand that only carries parameters, hand it
 * to an AccessSP helper with a procedure name, then dispose it. A Parts_Kit instance holds one
 * loaded row in the field p. LoadInfo must run before the properties mean anything; setters mark
 * the row dirty and SaveInfo writes it back. Delete_AndReaddToStock reads those same loaded values
 * to update stock, log usage and history, and delete the row.
 */
using System;
using CalvaTia.Data;
using CalvaTia.Records;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Config;
using LanraRel.Records.MasterParts;

namespace LanraRel.Records.OTC
{
    /// <summary>
    /// Puts a kit part record back to blank values so that nothing from an earlier row can leak
    /// into the next one.
    /// </summary>
    public class PartInPartsKit_Initialize
    {
        /// <summary>
        /// LoadInfo calls this before it fills p, so any field it doesn't set afterwards stays an
        /// empty string or zero. Because id is reset to 0 here, a failed load leaves a record that
        /// SaveInfo skips.
        /// </summary>
        public static void Initialize(ref PartInPartsKit p)
        {
            p.condition = "";
            p.cost_ea = 0;
            p.description = "";
            p.fid = 0;
            p.id = 0;
            InitializeStructs.SetInspectionInfo(ref p.inspection);
            p.location = "";
            p.original_cost = 0.00;
            p.original_retail = 0.00;
            p.part_number = "";
            p.qty_need = 0.00;
            p.qty_used = 0.00;
            p.serial = "";
            p.unitmeasure = "";
        }
    }

    /// <summary>
    /// Wraps one kit part row for editing, and also exposes static helpers that list, add, cost and
    /// delete kit rows by id without needing an instance.
    /// </summary>
    public class Parts_Kit
    {
        private string dbString;

        /// <summary>
        /// Every property setter sets this to true and LoadInfo sets it to false. SaveInfo writes
        /// to the database only while it is true.
        /// </summary>
        private Boolean IsDirty;

        /// <summary>
        /// The kit row currently loaded. The property getters and setters read and write straight
        /// through to it, and so does SaveInfo. Delete_AndReaddToStock reads its values as the
        /// source for stock and history records.
        /// </summary>
        private PartInPartsKit p;

        private string strUserName;
        private Int64 lngUserID;

        /// <summary>
        /// Raised after SaveInfo has sent an update, and only then. Loading a row or deleting one
        /// does not raise it.
        /// </summary>
        public event GeneralDelegate Updated_Record;

        /// <summary>
        /// Looks up the user ID once, at construction, so building an instance costs a database
        /// call. Later saves reuse that ID even if the user record changes.
        /// </summary>
        public Parts_Kit(string ConnectionString, string UserName)
        {
            dbString = ConnectionString;
            strUserName = UserName;
            lngUserID = Users.GetID(dbString, UserName);
            p = new PartInPartsKit();
        }

        #region "Static Methods"
        #region "Select Methods"

        /// <summary>
        /// Returns every row the list procedure gives for the kit whose parent id is MainID. The
        /// table is already filled when the helper returns, so disposing the command afterwards
        /// does not affect it.
        /// </summary>
        public static DataTable ListInKit(string ConnectionString, Int64 MainID)
        {
            SqlCommand m_cmd = new SqlCommand();

            // This overload of Parameters.Add takes a name and a value, and the SQL type is
            // inferred from the Int64. Most methods in this class pass parameters this way.
            m_cmd.Parameters.Add("@fid", MainID);

            DataTable dtSelect = AccessSP.Table_SP(ConnectionString, "OTC_Parts_Kit_ListInKit", m_cmd);

            m_cmd.Dispose();

            return dtSelect;
        }

        /// <summary>
        /// Same pattern as ListInKit, but it calls the procedure that returns every column of each
        /// kit row rather than the short list.
        /// </summary>
        public static DataTable ListInKit_AllFields(string ConnectionString, Int64 MainID)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@fid", MainID);

            DataTable dtSelect = AccessSP.Table_SP(ConnectionString, "OTC_Parts_Kit_ListInKit_AllFields", m_cmd);

            m_cmd.Dispose();

            return dtSelect;
        }

        /// <summary>
        /// Counts sub-kits with OTC_SubKitCount and maps the count to a bool. For example, 3 gives
        /// true, while 0 or any negative value gives false.
        /// </summary>
        public static bool DoesOTCPartHaveSubKits(string ConnectionString, Int64 OTCPartID)
        {
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            // Here the parameter type is set to BigInt explicitly and the value is set afterwards,
            // instead of letting the type be inferred from the value.
            m_cmd.Parameters.Add("@otc_part_id", System.Data.SqlDbType.BigInt);
            m_cmd.Parameters["@otc_part_id"].Value = OTCPartID;

            int lngRows = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "OTC_SubKitCount", m_cmd);

            m_cmd.Dispose();
            m_cmd = null;

            if (lngRows <= 0)
            {
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Lists the parts in a main kit together with its sub-kit names, keyed by the OTC part id
        /// rather than by the fid used in the other list methods.
        /// </summary>
        public static DataTable ListMainPartsInKitAndSubKitNames(string ConnectionString, Int64 OTC_Part_ID)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@otc_part_id", System.Data.SqlDbType.BigInt);

            m_cmd.Parameters["@otc_part_id"].Value = OTC_Part_ID;

            DataTable dtSelect = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "OTC_ListPartsInMainKit", m_cmd);

            m_cmd.Dispose();

            return dtSelect;
        }


        /// <summary>
        /// Returns only the ids and part numbers of the kit's rows, for callers that need no other
        /// fields.
        /// </summary>
        public static DataTable ListInKit_JustIDandPartNumber(string ConnectionString, Int64 MainID)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@fid", MainID);

            DataTable dtSelect = AccessSP.Table_SP(ConnectionString, "OTC_Parts_Kit_ListJustIDPart", m_cmd);

            m_cmd.Dispose();

            return dtSelect;
        }

        /// <summary>
        /// Same narrow id and part number list, but the procedure it calls keeps only the rows for
        /// core parts.
        /// </summary>
        public static DataTable ListInKit_JustIDandPartNumber_CoresOnly(string ConnectionString, Int64 MainID)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@fid", MainID);

            DataTable dtSelect = AccessSP.Table_SP(ConnectionString, "OTC_Parts_Kit_ListJustIDPart_OnlyCores", m_cmd);

            m_cmd.Dispose();

            return dtSelect;
        }

        /// <summary>
        /// This function returns the Cost of this Part, which is figured out by
        /// Adding all of the Cost_Each fields in the Kit and then multiplying them
        /// by the Qty_Used fields. Helper for the Reports.
        /// </summary>
        /// <param name="ConnectionString">Valid .Net SQL Connection String</param>
        /// <param name="MainID">OTC Parts Overview ID (Main ID is the term used in this recordset)</param>
        /// <returns>Total Cost of this Part as a Double value.</returns>
        public static double GetCostForKit(string ConnectionString, Int64 MainID)
        {
            SqlCommand m_cmd = new SqlCommand();

            // This procedure takes the kit as @main_id, not @fid. The summing and multiplying
            // happen inside the procedure, not in this method.
            m_cmd.Parameters.Add("@main_id", MainID);

            double returnVal = AccessSP.Double_SP(ConnectionString, "OTC_Parts_Kit_CostOfKit", m_cmd);

            m_cmd.Dispose();

            return returnVal;
        }

        #endregion

        #region "Load Info"

        /// <summary>
        /// Loads one kit row by ID into p, replacing whatever was loaded before.
        /// </summary>
        public void LoadInfo(Int64 ID)
        {
            // Pending edits to the previously loaded row are saved first. Without this call, the
            // reset below would drop them silently.
            SaveInfo();

            PartInPartsKit_Initialize.Initialize(ref p);
            IsDirty = false;

            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@id", ID);

            DataTable dtSelect = AccessSP.Table_SP(dbString, "OTC_Parts_Kit_Select", m_cmd);

            // When no row matches, p keeps the reset values with id 0. The properties then read as
            // blanks and zeros, and SaveInfo ignores the record.
            if (dtSelect.Rows.Count > 0)
            {
                DataRow dr = dtSelect.Rows[0];

                p.condition = dr["condition"].ToString();
                // An unboxing cast needs the column to hold exactly a double. A NULL (DBNull) or a
                // value of another numeric type throws here, and the same holds for the other
                // double casts below.
                p.cost_ea = (double)dr["cost_ea"];
                p.description = dr["descrip"].ToString();
                p.fid = (Int64)dr["fid"];
                // The id comes from the argument, not from the row, so it is always the value that
                // was asked for.
                p.id = ID;
                p.inspection.ApprovedBy = dr["inspect_approved"].ToString();

                // The stored date is turned into text and parsed again, then kept as a short date
                // string in the current culture. A NULL column becomes an empty string, which
                // fails to parse, and the catch stores "". The shelf life and warranty blocks
                // below work the same way.
                try
                {
                    p.inspection.DateReceived = DateTime.Parse(dr["inspect_date"].ToString()).ToShortDateString();
                }
                catch (Exception)
                {
                    p.inspection.DateReceived = "";
                }

                p.inspection.Initials = dr["inspect_initials"].ToString();
                p.inspection.Invoice = dr["inspect_invoice"].ToString();
                p.inspection.Lot = dr["lot"].ToString();
                p.inspection.PurchaseOrder = dr["inspect_po"].ToString();

                try
                {
                    p.inspection.ShelfLife = DateTime.Parse(dr["shelf_life"].ToString()).ToShortDateString();
                }
                catch (Exception)
                {
                    p.inspection.ShelfLife = "";
                }

                try
                {
                    p.inspection.WarrantyExpires = DateTime.Parse(dr["inspect_warr"].ToString()).ToShortDateString();

                }
                catch (Exception)
                {
                    p.inspection.WarrantyExpires = "";
                }

                p.inspection.Vendor = dr["inspect_vendor"].ToString();
                p.original_cost = (double)dr["original_cost"];
                p.original_retail = (double)dr["original_retail"];
                p.location = dr["location"].ToString();
                p.part_number = dr["part_number"].ToString();
                p.qty_need = (double)dr["qty_need"];
                p.qty_used = (double)dr["qty_used"];
                p.serial = dr["serial"].ToString();
                p.unitmeasure = dr["unitmeasure"].ToString();

            }

            // The command and the table are only needed while the fields are being copied, so both
            // are disposed once p is filled.
            dtSelect.Dispose();
            m_cmd.Dispose();

        }
        #endregion

        #region "Properties"

        #region "Misc Properties / Methods"

        /// <summary>
        /// True after any setter has run since the last LoadInfo. SaveInfo does not set it back to
        /// false.
        /// </summary>
        public Boolean AreChanges
        {
            get { return IsDirty; }
        }

        /// <summary>
        /// Writes the loaded row back with OTC_Parts_Kit_Update. It sends every field, not only the
        /// changed ones, so values that have no setter, such as qty_need, go back as they were
        /// loaded.
        /// </summary>
        public void SaveInfo()
        {
            // Both conditions are needed. A record that has not changed is not resent, and a
            // record with id 0, meaning nothing was loaded or the row was not found, is never sent
            // as an update.
            if (IsDirty && p.id != 0)
            {
                SqlCommand m_cmd = new SqlCommand();

                m_cmd.Parameters.Add("@id", p.id);

                m_cmd.Parameters.Add("@part_number", p.part_number);
                m_cmd.Parameters.Add("@descrip", p.description);
                m_cmd.Parameters.Add("@qty_need", p.qty_need);
                m_cmd.Parameters.Add("@qty_used", p.qty_used);
                m_cmd.Parameters.Add("@cost_ea", p.cost_ea);
                m_cmd.Parameters.Add("@inspect_invoice", p.inspection.Invoice);
                m_cmd.Parameters.Add("@inspect_approved", p.inspection.ApprovedBy);
                m_cmd.Parameters.Add("@inspect_vendor", p.inspection.Vendor);
                m_cmd.Parameters.Add("@inspect_initials", p.inspection.Initials);
                m_cmd.Parameters.Add("@inspect_po", p.inspection.PurchaseOrder);

                // An empty date string is sent as DBNull so the column is stored as NULL. A
                // non-empty string is passed through as text. LoadInfo stores "" for missing or
                // unparseable dates, so those round-trip back to NULL. The shelf life and warranty
                // fields follow the same rule.
                if (p.inspection.DateReceived == "")
                {
                    m_cmd.Parameters.Add("@inspect_date", DBNull.Value);
                }
                else
                {
                    m_cmd.Parameters.Add("@inspect_date", p.inspection.DateReceived);
                }

                if (p.inspection.ShelfLife == "")
                {
                    m_cmd.Parameters.Add("@shelf_life", DBNull.Value);
                }
                else
                {
                    m_cmd.Parameters.Add("@shelf_life", p.inspection.ShelfLife);
                }

                if (p.inspection.WarrantyExpires == "")
                {
                    m_cmd.Parameters.Add("@inspect_warr", DBNull.Value);
                }
                else
                {
                    m_cmd.Parameters.Add("@inspect_warr", p.inspection.WarrantyExpires);
                }

                m_cmd.Parameters.Add("@lot", p.inspection.Lot);
                m_cmd.Parameters.Add("@condition", p.condition);
                m_cmd.Parameters.Add("@serial", p.serial);
                m_cmd.Parameters.Add("@original_retail", p.original_retail);
                m_cmd.Parameters.Add("@original_cost", p.original_cost);
                m_cmd.Parameters.Add("@location", p.location);
                m_cmd.Parameters.Add("@unitmeasure", p.unitmeasure);

                // The user ID is the one looked up in the constructor, not from the user name at
                // save time.
                m_cmd.Parameters.Add("@user_id", lngUserID);

                AccessSP.NonQuery(dbString, "OTC_Parts_Kit_Update", m_cmd);

                m_cmd.Dispose();

                // The null check covers the case where no handler is attached. The event fires
                // only after the update call has returned.
                if (Updated_Record != null)
                {
                    Updated_Record();
                }

            }

        }

        #endregion

        #region "Add Part"

        /// <summary>
        /// This function will create a new part for the users OTC.
        /// </summary>
        /// <param name="ConnectionString">The .Net SQL Connection String.</param>
        /// <param name="Kit_ID">OTC Part ID that was created when you sold your kit, if not, you can create the OTC Part
        /// ID by using the OTC.Create function right before you call this one.</param>
        /// <param name="PartNumber">The Part Number of the part you are adding.</param>
        /// <param name="Description">The Description of the part you are adding.</param>
        /// <param name="Qty_Need">The Quantity Needed field for the part you are adding.</param>
        /// <param name="Qty_Used">The Quantity Used field for the part you are adding.</param>
        /// <param name="Cost_Each">The Cost Each field for the part you are adding.</param>
        /// <param name="Inspect_Invoice">The Inspect Invoice for the part you are adding.</param>
        /// <param name="Inspect_Approved">The Inspect Approved field for the part you are adding.</param>
        /// <param name="Inspect_Vendor">The Inspect Vendor field for the part you are adding.</param>
        /// <param name="Inspect_Initials">The Inspect Initials field for the part you are adding.</param>
        /// <param name="Inspect_PO">The Inspect Purchase Order Number for the part you are adding.</param>
        /// <param name="Inspect_Date">The Inspect Date received for the part you are adding.</param>
        /// <param name="Inspect_WarrantyExpires">The Inspect Warranty Expiration Date for the part you are adding.</param>
        /// <param name="Shelf_Life">The Shelf Life Expiration Date for the part you are adding.</param>
        /// <param name="Lot">The Lot field for the part you are adding.</param>
        /// <param name="Serial">The Serial field for the part you are adding.</param>
        /// <param name="Condition">The Condition field for the part you are adding.</param>
        /// <param name="Original_Retail">The Original Retail field for the part you are adding.</param>
        /// <param name="Original_Cost">The Original Cost field for the part you are adding.</param>
        public static Int64 Add(string ConnectionString, Int64 Kit_ID, string PartNumber, string Description,
        double Qty_Need, double Qty_Used, double Cost_Each, string Inspect_Date,
        string Inspect_WarrantyExpires, string Inspect_Invoice,
        string Inspect_Approved, string Inspect_Vendor, string Inspect_Initials,
        string Inspect_PO, string Shelf_Life, string Lot, string Serial, string Condition,
        double Original_Retail, double Original_Cost, string Location, string UnitOfMeasure, string UserName)
        {
            // Inserts a new kit row under Kit_ID and returns the key that the insert helper gives
            // back. It works without any instance, so nothing is loaded or marked dirty.
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@fid", Kit_ID);
            m_cmd.Parameters.Add("@part_number", PartNumber);
            m_cmd.Parameters.Add("@descrip", Description);
            m_cmd.Parameters.Add("@qty_need", Qty_Need);
            m_cmd.Parameters.Add("@qty_used", Qty_Used);
            m_cmd.Parameters.Add("@cost_ea", Cost_Each);
            m_cmd.Parameters.Add("@inspect_invoice", Inspect_Invoice);
            m_cmd.Parameters.Add("@inspect_approved", Inspect_Approved);
            m_cmd.Parameters.Add("@inspect_vendor", Inspect_Vendor);
            m_cmd.Parameters.Add("@inspect_initials", Inspect_Initials);
            m_cmd.Parameters.Add("@inspect_po", Inspect_PO);
            m_cmd.Parameters.Add("@unitmeasure", UnitOfMeasure);

            // The same empty-to-DBNull rule as in SaveInfo applies to the inspect date, shelf life
            // and warranty strings passed in.
            if (Inspect_Date == "")
            {
                m_cmd.Parameters.Add("@inspect_date", DBNull.Value);
            }
            else
            {
                m_cmd.Parameters.Add("@inspect_date", Inspect_Date);
            }

            if (Shelf_Life == "")
            {
                m_cmd.Parameters.Add("@shelf_life", DBNull.Value);
            }
            else
            {
                m_cmd.Parameters.Add("@shelf_life", Shelf_Life);
            }

            if (Inspect_WarrantyExpires == "")
            {
                m_cmd.Parameters.Add("@inspect_warr", DBNull.Value);
            }
            else
            {
                m_cmd.Parameters.Add("@inspect_warr", Inspect_WarrantyExpires);
            }

            m_cmd.Parameters.Add("@lot", Lot);
            m_cmd.Parameters.Add("@location", Location);
            m_cmd.Parameters.Add("@serial", Serial);
            m_cmd.Parameters.Add("@condition", Condition);
            m_cmd.Parameters.Add("@original_retail", Original_Retail);
            m_cmd.Parameters.Add("@original_cost", Original_Cost);
            // The user ID is looked up from UserName on every call, which is one more database
            // round trip per insert.
            Int64 UserID = Users.GetID(ConnectionString, UserName);

            m_cmd.Parameters.Add("@user_id", UserID);

            // The value returned here is what callers receive as the new row's primary key, for
            // example to pass to the constructor's LoadInfo later.
            Int64 PrimaryKey = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentity(ConnectionString, "OTC_Parts_Kit_Insert", m_cmd);

            m_cmd.Dispose();

            return PrimaryKey;

        }
        #endregion

        #region "Delete"
        /// <summary>
        /// Removes one kit row by id and does nothing more: no permission check, no stock change
        /// and no history. Delete_AndReaddToStock calls it after it has put the part back into
        /// stock.
        /// </summary>
        public static void Delete(string ConnectionString, Int64 ID)
        {
            System.Data.SqlClient.SqlCommand m_cmd = new System.Data.SqlClient.SqlCommand();

            m_cmd.Parameters.Add("@id", ID);

            AccessSP.NonQuery(ConnectionString, "OTC_Parts_Kit_Delete", m_cmd);

            m_cmd.Dispose();
        }
        #endregion

        #endregion


        #region "Object Properties (non SQL Common Ones)"

        /// <summary>
        /// Read-only. It changes only through LoadInfo, and it is 0 while nothing is loaded.
        /// </summary>
        public Int64 PrimaryKey
        {
            get { return p.id; }
        }

        /// <summary>
        /// The parent kit id from the loaded row. Read-only.
        /// </summary>
        public Int64 ForeignID
        {
            get { return p.fid; }
        }

        /// <summary>
        /// Each setter below writes straight into p and sets IsDirty, even when the new value
        /// equals the old one. Nothing reaches the database until SaveInfo, or the next LoadInfo,
        /// runs.
        /// </summary>
        public string PartNumber
        {
            get { return p.part_number; }
            set { p.part_number = value; IsDirty = true; }
        }

        public string Description
        {
            get { return p.description; }
            set { p.description = value; IsDirty = true; }
        }

        public double QtyUsed
        {
            get { return p.qty_used; }
            set { p.qty_used = value; IsDirty = true; }
        }

        public double Cost_Each
        {
            get { return p.cost_ea; }
            set { p.cost_ea = value; IsDirty = true; }
        }

        public string Inspect_Date
        {
            get { return p.inspection.DateReceived; }
            set { p.inspection.DateReceived = value; IsDirty = true; }
        }

        public string Inspect_WarrantyExpires
        {
            get { return p.inspection.WarrantyExpires; }
            set { p.inspection.WarrantyExpires = value; IsDirty = true; }
        }

        public string Location
        {
            get { return p.location; }
            set { p.location = value; IsDirty = true; }
        }

        public string Inspect_ShelfLife
        {
            get { return p.inspection.ShelfLife; }
            set { p.inspection.ShelfLife = value; IsDirty = true; }
        }

        public string Inspect_Invoice
        {
            get { return p.inspection.Invoice; }
            set { p.inspection.Invoice = value; IsDirty = true; }
        }

        public string Inspect_Approved
        {
            get { return p.inspection.ApprovedBy; }
            set { p.inspection.ApprovedBy = value; IsDirty = true; }
        }

        public string Inspect_Vendor
        {
            get { return p.inspection.Vendor; }
            set { p.inspection.Vendor = value; IsDirty = true; }
        }

        public string Inspect_Initials
        {
            get { return p.inspection.Initials; }
            set { p.inspection.Initials = value; IsDirty = true; }
        }

        public string Inspect_PO
        {
            get { return p.inspection.PurchaseOrder; }
            set { p.inspection.PurchaseOrder = value; IsDirty = true; }
        }

        public string Lot
        {
            get { return p.inspection.Lot; }
            set { p.inspection.Lot = value; IsDirty = true; }
        }

        public string Serial
        {
            get { return p.serial; }
            set { p.serial = value; IsDirty = true; }
        }

        public string Condition
        {
            get { return p.condition; }
            set { p.condition = value; IsDirty = true; }
        }

        public string UnitOfMeasure
        {
            get { return p.unitmeasure; }
            set { p.unitmeasure = value; IsDirty = true; }
        }

        public Double Original_Retail
        {
            get { return p.original_retail; }
            set { p.original_retail = value; IsDirty = true; }
        }

        public Double Original_Cost
        {
            get { return p.original_cost; }
            set { p.original_cost = value; IsDirty = true; }
        }
        #endregion
        #endregion

        #region "Miscellaneous Methods"

        /// <summary>
        /// Builds a stock owner record for a non-serialized part from the loaded kit row. The
        /// customer is "STOCK", the quantity is QtyUsed and the serial number is blank. Callers set
        /// Cost and Retail afterwards because this method leaves them out.
        /// </summary>
        private Part_IndividualOwner SetIndivOwnerInfo_ForDelete(string PartLocation, string LocationID)
        {
            // This local p hides the field p inside the method, so the this.Property reads below
            // are what reach the loaded kit row.
            Part_IndividualOwner p;
            p = new Part_IndividualOwner();
            InitializeStructs.SetPartOwner(ref p);

            p.Condition = this.Condition;
            p.CustomerID = "STOCK";
            p.InspectInfo.ApprovedBy = this.Inspect_Approved;
            p.InspectInfo.DateReceived = this.Inspect_Date;
            p.InspectInfo.Initials = this.Inspect_Initials;
            p.InspectInfo.Invoice = this.Inspect_Invoice;
            p.InspectInfo.Lot = this.Lot;
            p.InspectInfo.PurchaseOrder = this.Inspect_PO;
            p.InspectInfo.ShelfLife = this.Inspect_ShelfLife;
            p.InspectInfo.WarrantyExpires = this.Inspect_WarrantyExpires;
            p.InspectInfo.Vendor = this.Inspect_Vendor;
            p.Location = PartLocation;
            p.LocationID = LocationID;
            p.PartNumber = this.PartNumber;
            p.Quantity = this.QtyUsed;
            p.SerialNumber = "";

            return p;

        }

        /// <summary>
        /// Reverses the stock effect of a kit part using the loaded row, so LoadInfo must come
        /// first. Which branch runs depends on the sign of QtyUsed and on the return flags, and
        /// when QtyUsed is 0 none of them does anything.
        /// </summary>
        public void Delete_AndReaddToStock(string LocationID, string OTCNumber, bool UseIndivInfo, string PartLocation, bool IsReturn, bool IsGoingOnReturn, bool VoidOnly)
        {
            #region "Security"
            // The permission check runs before any read or write, so an unauthorized user changes
            // nothing and gets an ApplicationException.
            if (!Users.CanUserEditMParts(dbString, strUserName))
            {
                throw new System.ApplicationException("sec101");
            }
            #endregion

            // The serialized flag chooses the branch below. Serialized parts move as one serial
            // number record; others move as a quantity.
            Boolean IsSerial = General.IsPartSerialized(dbString, PartNumber);
            double OriginalCost = Original_Cost;
            double OriginalRetail = Original_Retail;

            // A stored cost or retail of 0 is replaced by the master part's general value. Only
            // these locals change, and the kit row keeps its own zeros.
            if (OriginalCost == 0)
            {
                OriginalCost = General.GetGeneralCost(dbString, PartNumber);
            }

            if (OriginalRetail == 0)
            {
                OriginalRetail = General.GetGeneralRetail(dbString, PartNumber, LocationID);
            }

            // The first branch is a normal removal with positive QtyUsed, or a return that brings
            // parts in. For example, QtyUsed 2 adds 2 to stock, logs -2 usage and deletes the row.
            // QtyUsed -3 with IsGoingOnReturn adds 3 and keeps the row.
            if (QtyUsed > 0 || (IsGoingOnReturn && QtyUsed < 0)) // Remove the parts. (or - because of return...in which case we are taking in the parts).
            {
                #region "Pos Qty"
                // Stock is touched only for part numbers that exist in the master list. For
                // unknown parts, only the history and usage logging below still runs.
                if (General.DoesPartNumberExist(dbString, PartNumber))
                {
                    if (IsSerial)
                    {
                        Part_Serialized p;

                        p = new Part_Serialized();
                        InitializeStructs.SetPartSerialized(ref p);

                        p.Condition = this.Condition;
                        p.Cost = OriginalCost;
                        p.CustomerID = "STOCK";
                        p.InspectInfo.ApprovedBy = this.Inspect_Approved;
                        p.InspectInfo.DateReceived = Inspect_Date;
                        p.InspectInfo.WarrantyExpires = Inspect_WarrantyExpires;
                        p.InspectInfo.Initials = Inspect_Initials;
                        p.InspectInfo.Invoice = Inspect_Invoice;
                        p.InspectInfo.Lot = Lot;
                        p.InspectInfo.PurchaseOrder = this.Inspect_PO;
                        p.InspectInfo.ShelfLife = this.Inspect_ShelfLife;
                        p.InspectInfo.Vendor = this.Inspect_Vendor;
                        p.Location = PartLocation;
                        p.PartNumber = this.PartNumber;
                        p.Retail = OriginalRetail;
                        p.SerialNumber = this.Serial;

                        // A serialized part goes back as one serial number record carrying this
                        // row's Serial. QtyUsed is not used on this path.
                        Stock_SN.AddSerialNumber(dbString, LocationID, strUserName, p, false);

                    }
                    else
                    {
                        if (UseIndivInfo)
                        {
                            Part_IndividualOwner p;
                            p = new Part_IndividualOwner();

                            // The helper fills in the shared fields, and cost and retail are set
                            // right after because the helper does not set them.
                            p = SetIndivOwnerInfo_ForDelete(PartLocation, LocationID);

                            p.Cost = OriginalCost;
                            p.Retail = OriginalRetail;

                            // On a return the kit values can be negative, so quantity, cost and
                            // retail are made positive before the owner record is added. For
                            // example, QtyUsed -3 becomes 3.
                            if (IsGoingOnReturn)
                            {
                                p.Quantity = Math.Abs(QtyUsed);
                                p.Cost = Math.Abs(p.Cost);
                                p.Retail = Math.Abs(p.Retail);
                            }

                            Stock_NonSN.AddPartOwner_Record(dbString, LocationID, strUserName, p, false);
                        }
                        else
                        {
                            // Without individual owner info, the part's stock record for this
                            // location is loaded by part number and its total is raised.
                            Stock_NonSN n = new Stock_NonSN(dbString, strUserName, LocationID, UseIndivInfo);

                            n.Load(PartNumber, true);

                            double AddQty = QtyUsed;

                            if (IsGoingOnReturn)
                            {
                                // A local positive value is used so the kit row keeps its
                                // quantity and the history below logs the return.
                                AddQty = Math.Abs(QtyUsed);
                            }

                            // For example, a stock total of 10 with QtyUsed 2 becomes 12, and with
                            // QtyUsed -4 on a return it becomes 14.
                            n.Quantity = n.Quantity + AddQty;
                            n.SaveInfo();
                        }

                    }

                }
                #endregion

                AddHistoryAndUsageRecords(LocationID, OTCNumber); //<--- Put this in so that if you do not add parts to stock (like an inventory record) you still get history and usage...

                // The kit row is deleted only for a plain removal. A return or a void-only call
                // keeps the row and still logs history above.
                if (!IsGoingOnReturn && !VoidOnly)
                {
                    Delete(dbString, this.p.id);
                }

            }
            else if (IsReturn && QtyUsed < 0)
            {
                // Figured out that I set the Qty Used to a Negative because of the Return....

                #region "Neg Qty"
                if (IsSerial)
                {
                    // A serial record is removed only when the row has a serial and the stock
                    // lookup finds it. Otherwise nothing is taken out of stock.
                    if (this.Serial != "")
                    {
                        Stock_SN s = new Stock_SN(dbString, strUserName, LocationID);

                        s.Load(PartNumber, Serial);

                        if (s.DidFindRecord)
                        {
                            s.Delete();
                        }
                    }
                }
                else
                {
                    if (UseIndivInfo)
                    {
                        // Looks for an owner record that matches this row's inspection details and
                        // absolute quantity. An id of 0 or less means none matched.
                        Int64 OwnerID = Stock_NonSN.GetID_ForPartRecord(dbString, PartNumber, LocationID, Inspect_Date, Inspect_Invoice, Inspect_PO, Lot, Inspect_Initials, Math.Abs(QtyUsed));

                        // Despite its name, true here means the quantity has already been taken
                        // from an existing record, so no new record is added below.
                        Boolean AddNew = false;

                        if (OwnerID > 0)
                        {
                            Stock_NonSN n = new Stock_NonSN(dbString, strUserName, LocationID, true);

                            n.Load(OwnerID);

                            if (n.DidFindRecord)
                            {
                                // An exact match removes the whole owner record, and otherwise the
                                // quantity is reduced. For example, an owner record of 5 with
                                // QtyUsed -2 leaves 3, and an owner record of 2 is deleted.
                                if (Math.Abs(QtyUsed) == n.Quantity)
                                {
                                    n.Delete();
                                    AddNew = true;
                                }
                                else
                                {
                                    n.Quantity = n.Quantity - Math.Abs(QtyUsed);
                                    n.SaveInfo();
                                    AddNew = true;      // set to true, so that it doesn't add a new record.
                                }
                            }

                        }

                        // Reached when no matching owner record was found or loaded. The new
                        // record gets its Quantity from the helper, which copies QtyUsed and so is
                        // negative on this path.
                        if (!AddNew)
                        {
                            Part_IndividualOwner p;
                            p = new Part_IndividualOwner();

                            p = SetIndivOwnerInfo_ForDelete(PartLocation, LocationID);

                            p.Cost = OriginalCost;
                            p.Retail = OriginalRetail;

                            Stock_NonSN.AddPartOwner_Record(dbString, LocationID, strUserName, p, false);
                        
                        }

                    }
                    else
                    {
                        // Without individual owner info, the total stock for the part is reduced
                        // by the absolute quantity. For example, 10 with QtyUsed -4 leaves 6.
                        Stock_NonSN n = new Stock_NonSN(dbString, strUserName, LocationID, false);

                        n.Load(PartNumber, true);

                        n.Quantity = n.Quantity - Math.Abs(QtyUsed);    // shudl be negative
                        n.SaveInfo();
                    }
                }

                // This branch logs history but never deletes the kit row.
                AddHistoryAndUsageRecords(LocationID, OTCNumber);
                #endregion

            }

        }

        /// <summary>
        /// Logs the negated QtyUsed, so a removal of 2 is recorded as -2 and a return of -3 as +3.
        /// Both records carry the OTC number in their text and the loaded row's id in the usage
        /// record.
        /// </summary>
        private void AddHistoryAndUsageRecords(string LocationID, string OTCNumber)
        {
            LanraRel.Records.MasterParts.Usage.AddUsage(dbString, PartNumber, LocationID, "", UsageType.OTC,
                    this.p.id, "OTC Invoice #" + OTCNumber, 0, (-QtyUsed), strUserName);

            Records.MasterParts.History.AddHistory_OTC(dbString, LocationID, strUserName, OTCNumber, PartNumber,
                        "Removed from OTC Invoice #" + OTCNumber, (-QtyUsed), Lot, Serial);
        }

        /// <summary>
        /// Returns the single Int64 that the procedure gives for this part number within the given
        /// OTC overview.
        /// </summary>
        public static Int64 GetMainPartNumberID_FromPartInKit(string ConnectionString, Int64 OTC_Overview_ID, string PartNumber)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@part_number", PartNumber);
            m_cmd.Parameters.Add("@otc_main_id", OTC_Overview_ID);

            Int64 returnValue = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "OTC_Parts_Kit_GetMainKitID", m_cmd);

            m_cmd.Dispose();
            
            return returnValue;
        }

        /// <summary>
        /// Returns the kit row id that the procedure finds for this part number under the given OTC
        /// part id.
        /// </summary>
        public static Int64 GetID_ForPart(string ConnectionString, Int64 OTC_Parts_ID, string PartNumber)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@part_number", PartNumber);
            m_cmd.Parameters.Add("@otc_part_id", OTC_Parts_ID);

            Int64 returnValue = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "OTC_Parts_Kit_GetID", m_cmd);

            m_cmd.Dispose();
            
            return returnValue;
        }

        /// <summary>
        /// This function creates all of the Packing Slip records for all of the items in the
        /// main kit that was passed in.
        /// </summary>
        /// <param name="ConnectionString">Updated EBis .Net SQL Connection String</param>
        /// <param name="OTCPartID">The OTC Part ID of the main Kit</param>
        public static void AddPackingSlipRecordsForKit(string ConnectionString, Int64 OTCPartID)
        {
            SqlCommand m_cmd = new SqlCommand();

            m_cmd.Parameters.Add("@otc_part_id", System.Data.SqlDbType.BigInt);

            m_cmd.Parameters["@otc_part_id"].Value = OTCPartID;

            // All the packing slip rows are produced by this single procedure call. The method
            // returns nothing, so the caller gets no count of the rows created.
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "OTC_PKits_PackingSlip_Create", m_cmd);

            m_cmd.Dispose();

            m_cmd = null;
        }

        #endregion
    }
}
