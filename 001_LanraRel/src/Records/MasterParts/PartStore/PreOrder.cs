using System;
using CalvaTia.Data;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Config;
using LanraRel.Records.PO;
using LanraRel.Records.PO.Parts;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.PartStore
{
    /// <summary>
    /// This class takes care of pre-ordering parts that are needed from masterparts (the store)
    /// </summary>
    public class PreOrder
    {
        /// <summary>
        /// Connection, location, company and user are fixed at construction and used by every
        /// instance method that writes or loads.
        /// </summary>
        private string dbString;
        private string locid;
        private string compname;
        private string username;

        /// <summary>
        /// Summary of the part to be preordered
        /// </summary>
        public PreOrder_PartInfo Part;

        /// <summary>This event gets raised when the parts list should be updated</summary>
        public event GeneralDelegate RefreshIndivPartsList;

        /// <summary>This event gets raised when the company list should be updated</summary>
        public event GeneralDelegate RefreshCompanyList;

        /// <summary>
        /// Create a new instance of this class
        /// </summary>
        /// <param name="ConnectionString">The connection string to the database</param>
        /// <param name="LocationID">The location ID</param>
        /// <param name="CompanyName">The name of the company</param>
        /// <param name="UserName">The name of the user</param>
        public PreOrder(string ConnectionString, string LocationID, string CompanyName, string UserName)
		{
            //Save these vars to local vars for later use
            this.dbString = ConnectionString;
            this.locid = LocationID;
            this.compname = CompanyName;
            this.username = UserName;

            //Initialize our variables
            this.Part = new PreOrder_PartInfo();
            // Sets the buffer to the cleared defaults so LoadedRecord starts false before any
            // load.
            PreOrder.ClearPartInfoStruct(ref this.Part);
		}

        /// <summary>
        /// Clear the contents of the buffer
        /// </summary>
        /// <param name="p">The buffer to clear</param>
        public static void ClearPartInfoStruct(ref PreOrder_PartInfo p)
        {
            // LoadedRecord is the flag callers check; it is only set to true at the end of a
            // successful load.
            p.LoadedRecord = false;
            try
            {
                // Parsing errors are swallowed, leaving Date_Logged at its previous value if this
                // fixed date ever fails to parse.
                p.Date_Logged = DateTime.Parse("1900-1-1");
            }
            catch (Exception) { }
            p.Description = "";
            p.Destination = "";
            p.Destination_Item = 0;
            p.Destination_Number = "";
            p.ID_Main = 0;
            p.ID_Part = 0;
            p.OrderFrom = "";
            p.OrderFrom_PhoneNumber = "";
            p.PartNumber = "";
            p.Qty = 0;
            p.Retail = 0;
            p.OrderFrom_ID = 0;
        }

        /// <summary>
        /// Get a list of all pre-orders
        /// </summary>
        /// <param name="ConnectionString">The connection string to the database</param>
        /// <param name="LocationID">The location's ID</param>
        /// <param name="CompanyName">The name of the store</param>
        /// <returns>A DataTable containing the companies</returns>
        public static DataTable ListAllPreOrders(string ConnectionString, string LocationID, string CompanyName)
        {
            DataTable ret;

            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);

            //Execute
            ret = AccessSP.Table_SP(ConnectionString, "PO_PreOrder_ListCompanies", cmd);
            cmd.Dispose();
            cmd = null;

            //Return our results
            return ret;
        }

        /// <summary>
        /// Get all the parts in a pre-order
        /// </summary>
        /// <param name="ConnectionString">The connection string to the database</param>
        /// <param name="PO_PreOrder_ID">The ID of the PreOrder</param>
        /// <returns>A DataTable containing the parts</returns>
        public static DataTable ListPartsInPreOrder(string ConnectionString, long PO_PreOrder_ID)
        {
            DataTable ret;

            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", PO_PreOrder_ID);

            //Execute
            ret = AccessSP.Table_SP(ConnectionString, "PO_PreOrder_Parts_ListForCompany", cmd);
            cmd.Dispose();
            cmd = null;

            //Return our results
            return ret;
        }

        /// <summary>
        /// Add a part to a pre-order
        /// </summary>
        /// <param name="OrderFrom">The company/customer that the order is for</param>
        /// <param name="OrderFrom_PhoneNumber">Their phone number</param>
        /// <param name="OrderFrom_PStoreID">Their PartStore ID, if they have one</param>
        /// <param name="PartNumber">The part number</param>
        /// <param name="Description">The description of the part</param>
        /// <param name="Retail">The retail price they give us</param>
        /// <param name="Qty">The quantity needed</param>
        /// <param name="Destination">The order destination string</param>
        /// <param name="Destination_Number">The order destination number</param>
        /// <param name="Destination_Item">The destination item number</param>
        public void AddPartToPreOrder(string OrderFrom, string OrderFrom_PhoneNumber, long OrderFrom_PStoreID,
            string PartNumber, string Description, double Retail, double Qty, string Destination, string Destination_Number, int Destination_Item)
        {
            //Be sure that w ehave valid stuff
            if (Destination != "Work Order" && Destination != "Repair Order" && Destination != "OTC Invoice")
            {
                // Only Work Order, Repair Order and OTC Invoice destinations keep a destination
                // number; any other destination stores an empty one.
                Destination_Number = "";
            }
            if (Destination != "Work Order" && Destination != "Repair Order")
            {
                // Only Work Order and Repair Order keep an item number; OTC Invoice keeps its
                // number but its item is forced to 0.
                Destination_Item = 0;
            }

            //Setup our params
            SqlCommand cmd = new SqlCommand();
            // Location and company come from the instance rather than the arguments, so a
            // pre-order part is always filed under this store.
            cmd.Parameters.Add("@loc_id", locid);
            cmd.Parameters.Add("@company_name", compname);
            cmd.Parameters.Add("@order_from", OrderFrom);
            cmd.Parameters.Add("@order_from_id", OrderFrom_PStoreID);
            cmd.Parameters.Add("@from_phone", OrderFrom_PhoneNumber);
            cmd.Parameters.Add("@part_number", PartNumber);
            cmd.Parameters.Add("@descrip", Description);
            cmd.Parameters.Add("@retail", Retail);
            cmd.Parameters.Add("@qty", Qty);
            cmd.Parameters.Add("@dest", Destination);
            cmd.Parameters.Add("@dest_num", Destination_Number);
            cmd.Parameters.Add("@dest_item", Destination_Item);

            //Execute
            AccessSP.NonQuery(dbString, "PO_PreOrder_Parts_Insert", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Load individual sub part of a pre-order
        /// </summary>
        /// <param name="ID">The individual part ID</param>
        public void LoadPreOrderPart(long ID)
        {
            //Clear our structure
            PreOrder.ClearPartInfoStruct(ref Part);

            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", ID);

            //Execute
            DataSet ds = AccessSP.DataSet_SP(dbString, "PO_PreOrder_Parts_Select", cmd);
            cmd.Dispose();
            cmd = null;

            //Load
            if (ds.Tables[0].Rows.Count > 0)
            {
                //Load the main info
                DataRow dr = ds.Tables[0].Rows[0];
                Part.Date_Logged = Convert.ToDateTime(dr["date_logged"]);
                Part.Description = dr["descrip"].ToString();
                Part.Destination = dr["dest"].ToString();
                Part.Destination_Item = Convert.ToInt32(dr["dest_item"]);
                Part.Destination_Number = dr["dest_num"].ToString();
                Part.ID_Main = Convert.ToInt64(dr["fid"]);
                Part.ID_Part = Convert.ToInt64(dr["id"]);

                //Now get the store info
                Part.OrderFrom = ds.Tables[1].Rows[0]["order_from"].ToString();
                Part.OrderFrom_PhoneNumber = ds.Tables[1].Rows[0]["from_phone"].ToString();
                Part.OrderFrom_ID = Convert.ToInt64(ds.Tables[1].Rows[0]["order_from_id"]);

                Part.PartNumber = dr["part_number"].ToString();
                Part.Qty = Convert.ToDouble(dr["qty"]);
                Part.Retail = Convert.ToDouble(dr["retail"]);

                //Mark a loaded record
                Part.LoadedRecord = true;
            }

            //Clear our table
            ds.Dispose();
            ds = null;
        }

        /// <summary>
        /// Delete a part from a pre-order
        /// </summary>
        /// <param name="ID">The ID number of the pre-order</param>
        /// <remarks>This will also delete empty pre-orders</remarks>
        public void DeletePreOrderPart(long ID)
        {
            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", ID);

            //Execute
            AccessSP.NonQuery(dbString, "PO_PreOrder_Parts_Delete", cmd);
            cmd.Dispose();
            cmd = null;

            //Raise our events
            if (RefreshIndivPartsList != null)
            {
                RefreshIndivPartsList();
            }
            if (RefreshCompanyList != null)
            {
                RefreshCompanyList();
            }
        }

        /// <summary>
        /// Get the basic info for a pre-order
        /// </summary>
        /// <param name="PO_PreOrder_ID">The pre-order ID</param>
        /// <returns>An array with the company name and phone number</returns>
        public string[] Overview_GetBasicInfo(long PO_PreOrder_ID)
        {
            // Both entries start empty, so a missing pre-order returns two empty strings instead
            // of null.
            string[] ret = new string[2];
            ret[0] = "";
            ret[1] = "";

            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", PO_PreOrder_ID);

            //Execute
            DataTable dt = AccessSP.Table_SP(dbString, "PO_PreOrder_Select", cmd);
            cmd.Dispose();
            cmd = null;

            //Get the info
            if (dt.Rows.Count > 0)
            {
                // Index 0 is the company the order is for, and index 1 is its phone number.
                ret[0] = dt.Rows[0]["order_from"].ToString();
                ret[1] = dt.Rows[0]["from_phone"].ToString();
            }

            //Clear our table
            dt.Dispose();
            dt = null;

            //Return the info
            return ret;
        }

        /// <summary>
        /// Delete a pre-order
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="PO_PreOrder_ID">The ID of the pre-order to delete</param>
        public static void DeletePreOrder(string ConnectionString, long PO_PreOrder_ID)
        {
            //Setup our params
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", PO_PreOrder_ID);

            //Execute
            AccessSP.NonQuery(ConnectionString, "PO_PreOrder_Delete", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Convert a pre-order to a purchase order
        /// </summary>
        /// <param name="ConnectionString">The connection string of the database</param>
        /// <param name="UserName">The user that is doing this</param>
        /// <param name="PO_PreOrder_ID">The ID number of the pre-order to convert to a PO</param>
        /// <returns>Returns the new ID number of the purchase-order that gets created.</returns>
        public static long ConvertToPurchaseOrder(string ConnectionString, string UserName, long PO_PreOrder_ID)
        {
            #region "Security"
            // Create permission is checked before edit permission, so a user who lacks both gets
            // sec102.
            string err = "";
            LanraRel.Config.Users u = new Users(ConnectionString, UserName);
            u.Load(UserName);
            if (!u.Create_po)
            {
                //User does not have permission to create new POs
                err = "sec102";
            }
            else if (!u.Edit_po)
            {
                //User does not have permission to edit POs
                err = "sec100";
            }
            // The user object is disposed before the throw so that a permission failure does not
            // leave it open.
            u.DisposeEverything();
            u = null;
            if (err != "")
            {
                throw new ApplicationException(err);
            }
            #endregion

            string companyname = "";
            string loc_id = "";
            string vendorname = "";
            string phonenumber = "";
            long PStoreID = 0;
            long PO_Overview_ID = 0;

            //Get some basic info from the pre-order
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", PO_PreOrder_ID);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "PO_PreOrder_Select", cmd);
            cmd.Dispose();
            cmd = null;
            if (dt.Rows.Count > 0)
            {
                companyname = dt.Rows[0]["company_name"].ToString();
                loc_id = dt.Rows[0]["loc_id"].ToString();
                vendorname = dt.Rows[0]["order_from"].ToString();
                phonenumber = dt.Rows[0]["from_phone"].ToString();
                PStoreID = Convert.ToInt64(dt.Rows[0]["order_from_id"]);
            }
            dt.Dispose();
            dt = null;

            //Be sure that we have a company name
            if (vendorname == "")
            {
                // Both a missing pre-order and one with a blank order_from end here, because
                // vendorname is only filled from a found row.
                throw new ApplicationException("db100");
            }

            //Get a purchase order department ID for the default
            string department = PO_Departments.DefaultDepartment_ForAutoOrder(ConnectionString, loc_id);
            // The default department is then replaced by its prefix, and the prefix is what the
            // new purchase order receives.
            department = PO_Departments.GetPrefixFromDepartment(ConnectionString, loc_id, department);

            //Be sure that our vendor exists
            Vendors.Vendor v;
            // The ordering company becomes the vendor of the purchase order, so a vendor record is
            // created with the pre-order's phone number when none exists by that name.
            if (!Vendors.Vendor.DoesVendorExist(ConnectionString, vendorname))
            {
                //Add the vendor
                v = new Vendors.Vendor(ConnectionString, UserName);
                // Any failure while adding the vendor is ignored, and the purchase order is still
                // created with this vendor name.
                try
                {
                    v.AddNew(vendorname);
                    v.Phone = phonenumber;
                    v.SaveInfo();
                }
                catch (Exception) { }
                v.DisposeEverything();
                v = null;
            }

            //Setup the new PO
            PO_Overview o = new PO_Overview(ConnectionString, UserName);
            o.AddNewPurchaseOrder(loc_id, companyname, vendorname, department, false);

            //Set up the PartStore link
            o.PartsStore_Order_For_ID = PStoreID;
            o.SaveInfo();
            // The primary key is read after SaveInfo and decides below whether the pre-order is
            // deleted.
            PO_Overview_ID = o.PrimaryKey;
            o.DisposeEverything();
            o = null;

            //Set up our params for the lookup
            cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", PO_PreOrder_ID);

            //Get a listing of the parts needed
            DataTable parts = AccessSP.Table_SP(ConnectionString, "PO_PreOrder_Parts_SelectAllForComp", cmd);
            cmd.Dispose();
            cmd = null;

            //Setup a dest table
            DataTable desttbl = GenericDestinationTable.CreateGenericDestinationTable();
            string lastpart = "";
            string curpart = "";
            string serstat = "";
            string loc = "";
            double qty = 0;

            //Setup a data view
            DataView dv = new DataView(parts);

            //Loop through all the parts
            Parts pc = new Parts(ConnectionString, UserName);
            // Rows are expected in part-number order: a part is handled only when it differs from
            // the previous row, so if one part number appears in rows that are not next to each
            // other, the same part is added more than once.
            for (int x = 0; x < parts.Rows.Count; x++)
            {
                curpart = parts.Rows[x]["part_number"].ToString();
                // The quantity is the sum across every destination row for the part. For example,
                // rows with quantities 2 and 3 give a single line with quantity 5.
                qty = 0;
                if (curpart != lastpart)
                {
                    //Filter out our data view
                    dv.RowFilter = "part_number = '" + curpart.Replace("'", "''") + "'";
                    // Each pre-order row for this part becomes one destination row, which keeps
                    // track of where each share of the quantity goes.
                    for (int x2 = 0; x2 < dv.Count; x2++)
                    {
                        DataRow drnew = GenericDestinationTable.CreateBlankRow(desttbl);
                        drnew["dest"] = dv[x2]["dest"].ToString();
                        drnew["dest_num"] = dv[x2]["dest_num"].ToString();
                        drnew["dest_item"] = dv[x2]["dest_item"];
                        drnew["qty"] = dv[x2]["qty"];
                        qty += Convert.ToDouble(dv[x2]["qty"]);
                        desttbl.Rows.Add(drnew);
                    }

                    //Get the location of the part
                    loc = General_PerLocation.GetGeneralLocation(ConnectionString, loc_id, curpart);

                    //Get the serialized status
                    if (General.IsPartSerialized(ConnectionString, curpart))
                    {
                        serstat = "Serialized";
                    }
                    else
                    {
                        serstat = "Standard";
                    }

                    //Add the new part to the purchase order
                    pc.AddNew(PO_Overview_ID, curpart, parts.Rows[x]["descrip"].ToString(),
                        loc, serstat, qty, Convert.ToDouble(parts.Rows[x]["retail"]), 0, "",
                        false, desttbl);

                    //Change our last part
                    lastpart = curpart;
                    // The destination table is reused, so it is emptied after each part so the
                    // next part does not inherit earlier destinations.
                    desttbl.Rows.Clear();
                }
            }

            //Clear our data view and tables
            dv.Dispose();
            dv = null;
            desttbl.Dispose();
            desttbl = null;
            parts.Dispose();
            parts = null;

            //Clear our parts object
            pc.DisposeEverything();
            pc = null;

            //Delete the pre-order that now is a PO
            if (PO_Overview_ID > 0)
            {
                PreOrder.DeletePreOrder(ConnectionString, PO_PreOrder_ID);
            }

            //Send back the PO ID number
            return PO_Overview_ID;
        }
    }
}
