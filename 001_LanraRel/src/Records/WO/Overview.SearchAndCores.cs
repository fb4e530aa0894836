/*
 * Gives the work-order/repair-order record class three groups of database work: static search
 * helpers that pass filter values to stored procedures and return the result tables, core tracking
 * that turns the record's parts into core records, and private helpers that copy invoice totals
 * rows into further stored-procedure calls. Every database call goes through
 * CalvaTia.Data.AccessSP with a new SqlCommand that only carries parameters. The static methods
 * take the connection string as an argument, while the instance methods use dbString.
 * ManageCoreRecords relies on instance state that is already loaded (objSec, Is_Quote,
 * Is_RepairOrder, PrimaryKey, LocationID, CompanyName, WorkOrderNumber) and checks permissions
 * before it touches cores. The totals writers clean each table with RemoveNulls before converting
 * its cells, and reuse one command for all rows of a table.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using LanraRel.Config;
using CalvaTia.Data;
using System.Windows.Forms;
using CalvaTia.Text;
using LanraRel.Security;
using LanraRel.Records.Vendors;
using LanraRel.Records.Cores;
using System.Data.SqlClient;
using LanraRel.Records;
using LanraRel.Records.WO;

namespace LanraRel.Records.WO
{
    public partial class Overview : EBisGeneral_Record
    {
        #region "Search / Listing Methods"

        /// <summary>
        /// Runs WO_List_AdvancedFind2 with location, company and notes filters. Unlike the sibling
        /// search methods, it declares its parameters with explicit VarChar sizes (50, 100, 200)
        /// before setting their values, so the SQL type is not inferred from the value. A null
        /// argument leaves the parameter's Value null, which SqlClient treats as not supplied
        /// rather than as SQL NULL.
        /// </summary>
        public static DataTable List_AdvancedFind_2(string ConnectionString, string LocationID, string CompanyName, string MiscNotes)
        {
            System.Data.SqlClient.SqlCommand objSQLcmd = new System.Data.SqlClient.SqlCommand();
            objSQLcmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            objSQLcmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            objSQLcmd.Parameters.Add("@misc_notes", System.Data.SqlDbType.VarChar, 200);
            objSQLcmd.Parameters["@loc_id"].Value = LocationID;
            objSQLcmd.Parameters["@company_name"].Value = CompanyName;
            objSQLcmd.Parameters["@misc_notes"].Value = MiscNotes;

            DataTable oTable;
            oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_List_AdvancedFind2", objSQLcmd);
            // The returned DataTable holds its rows in memory, so the command can be disposed
            // before the caller uses the table.
            objSQLcmd.Dispose();
            objSQLcmd = null;
            return oTable;
        }

        /// <summary>
        /// Searches by corrective-action text through WO_Overview_List_FindCAction. Parameters are
        /// added by name and value, so SqlClient infers their types: the strings are sent as
        /// NVarChar and the two flags as Bit. IsRepairOrders and ShowAllLocations are passed
        /// through unchanged, and the procedure decides how they narrow the result.
        /// </summary>
        public static DataTable List_CorrectiveAction(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string CorrectiveAction)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@caction", CorrectiveAction);
            cmd.Parameters.Add("@is_ro", IsRepairOrders);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindCAction", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }


        /// <summary>
        /// Same shape as List_CorrectiveAction, searching by part number through
        /// WO_Overview_List_FindPartNumber.
        /// </summary>
        public static DataTable List_PartNumber(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string PartNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@part_number", PartNumber);
            cmd.Parameters.Add("@is_ro", IsRepairOrders);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindPartNumber", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }

        /// <summary>
        /// Same shape as List_CorrectiveAction, searching by claim number through
        /// WO_Overview_List_FindClaim.
        /// </summary>
        public static DataTable List_ClaimNumber(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrders, bool ShowAllLocations, string ClaimNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@claim", ClaimNumber);
            cmd.Parameters.Add("@is_ro", IsRepairOrders);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindClaim", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }
        public static DataTable List_ROPartNumber(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string RO_PartNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@ro_part_number", RO_PartNumber);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindROPartNumber", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }

        /// <summary>
        /// Same shape as List_ROPartNumber, matching on the RO serial number through
        /// WO_Overview_List_FindROSerialNumber.
        /// </summary>
        public static DataTable List_ROSerialNumber(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string RO_SerialNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@ro_serial_number", RO_SerialNumber);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindROSerialNumber", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }

        public static DataTable List_RORegNumber(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, string RO_RegNumber)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@ro_nnumber", RO_RegNumber);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_List_FindRORegNumber", cmd);
            cmd.Dispose();
            cmd = null;
            return oTable;
        }
        public static DataTable List_WarrantyForWOStatus(string ConnectionString, string LocationID, string CompanyName, bool IsRO, string WOStatus)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@status", System.Data.SqlDbType.VarChar, 50);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@company_name"].Value = CompanyName;
            cmd.Parameters["@is_ro"].Value = IsRO;
            cmd.Parameters["@status"].Value = WOStatus;

            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Find_WarrantyForStatus", cmd);

            cmd.Dispose();
            cmd = null;

            return oTable;
        }

        #region "Promised ROs"

        public static DataTable List_PromisedRepairOrders(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, int DaysAhead)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@show_all", ShowAllLocations);
            cmd.Parameters.Add("@days_ahead", DaysAhead);

            DataTable oTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_ListPromisedROs", cmd);

            cmd.Dispose();
            cmd = null;

            return oTable;
        }
        /// <summary>
        /// Narrows the promised-RO list in memory to rows whose work_order contains MainRONumber.
        /// It calls List_PromisedRepairOrders every time, so each call makes a full database round
        /// trip even when only the filter changes. An empty MainRONumber returns every row with no
        /// filter or sort. Any other value adds the filter and sorts by promise date, then by work
        /// order.
        /// </summary>
        public static DataView List_PromisedRepairOrders_JustSubROs(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations, int DaysAhead, string MainRONumber)
        {
            DataTable tbl = List_PromisedRepairOrders(ConnectionString, LocationID, CompanyName, ShowAllLocations, DaysAhead);


            DataView viw = new DataView(tbl);
            // A null MainRONumber is not equal to "", so it enters this branch. The conditional
            // then yields null, and the concatenation produces the pattern '%%'.
            if ((MainRONumber != ""))
            {
                // Single quotes are doubled so the value stays inside the RowFilter string
                // literal. For example, "12'A" gives work_order LIKE '%12''A%', which matches a
                // work order such as "12'A-1". The % on both sides makes this a contains match.
                viw.RowFilter = "work_order LIKE '%" + (MainRONumber == null ? null : MainRONumber.Replace("'", "''")) + "%'";

                // The sort is set only together with the filter, so the unfiltered view keeps the
                // table's own row order.
                viw.Sort = "date_promise ASC, work_order ASC";
            }

            return viw;
        }
        #endregion

        #endregion
        #region "Cores"
        /// <summary>
        /// Maps the record type to a core destination: a repair order gives
        /// CoreDestination.RepairOrder, and anything else gives CoreDestination.WorkOrder.
        /// ManageCoreRecords makes the same choice inline instead of reading this property.
        /// </summary>
        public CoreDestination Get_CoreDestination_Type
        {
            get
            {
                if ((Is_RepairOrder == true))
                {
                    return CoreDestination.RepairOrder;
                }
                else
                {
                    return CoreDestination.WorkOrder;
                }
            }
        }
        /// <summary>
        /// Creates or refreshes one core record for each part row that
        /// Parts.List_Parts_ForCoreProcessing returns for this record. Permission checks run first
        /// and throw ApplicationException with "sec100" or "sec102", so nothing is written when
        /// they fail. For each part id, DoesCoreRecordExist decides the path. A new core is
        /// inserted with a computed due date, or an existing core is reloaded so its quantity and
        /// customer can be brought up to date.
        /// </summary>
        public void ManageCoreRecords()
        {
            // This first check is for edit rights on this record's own section. The checks below
            // load rights for the Cores section, for the same user.
            if (objSec.CanEdit == false)
            {
                throw new System.ApplicationException("sec100");
            }

            LanraRel.Security.Security_Base objSec2 = new LanraRel.Security.Security_Base(dbString, objSec.UserName, EBis_Sections.Cores);
            objSec2.Load();
            // The Cores section needs both create and edit rights. A missing create right is
            // reported as "sec102" before the edit right is checked, so a user who lacks both sees
            // "sec102".
            if (objSec2.CanCreate == false)
            {
                objSec2.DisposeEverything();
                objSec2 = null;
                throw new System.ApplicationException("sec102");
            }
            else if (objSec2.CanEdit == false)
            {
                objSec2.DisposeEverything();
                objSec2 = null;
                throw new System.ApplicationException("sec100");
            }

            // Quotes create no cores. When Is_Quote is true, the method returns without calling
            // Updating_Cores, Created_CoreRecords or Done_ProcessingCores.
            if ((Is_Quote == false))
            {
                try
                {
                    // Updating_Cores runs before any core work. Only a NullReferenceException from
                    // it is swallowed; any other exception ends the method before any core is
                    // touched.
                    Updating_Cores();
                }
                catch (NullReferenceException)
                {
                }
                // This is the default lead time in days for a new core's due date. A stored value
                // of zero or below falls back to 30.
                int xDays = LanraRel.Config.Options_All.Get_Cores_DaysAheadDue(dbString);
                if ((xDays <= 0))
                {
                    xDays = 30;
                }

                // One Cores object serves every row. Inserts go through AddNewCore, and updates
                // Load a core by id, change its fields, then call SaveInfo.
                LanraRel.Records.Cores.Cores objCore = new LanraRel.Records.Cores.Cores(dbString, objSec.UserName, LocationID, CompanyName);
                BriefCoreInfo objInfo = new BriefCoreInfo();

                long lngID = 0;
                bool SomethingChanged = false;

                DataTable tbl = new DataTable();
                // Each row must provide id as Int64, item_num as Int32 and qty_used as Double. The
                // casts below unbox these values directly, so any other column type, or a DBNull
                // cell in those columns, throws InvalidCastException.
                tbl = Parts.List_Parts_ForCoreProcessing(dbString, this.PrimaryKey);

                CoreDestination Dest = CoreDestination.WorkOrder;
                if ((Is_RepairOrder == true))
                {
                    Dest = CoreDestination.RepairOrder;
                }
                else
                {
                    Dest = CoreDestination.WorkOrder;
                }

                for (int intCtr = 0; (intCtr <= (tbl.Rows.Count - 1)); intCtr++)
                {
                    lngID = (long)tbl.Rows[intCtr]["id"];
                    // Existence is checked with both the part row id and Dest, so the lookup
                    // depends on the destination type as well as the part.
                    objInfo = LanraRel.Records.Cores.Cores.DoesCoreRecordExist(dbString, lngID, Dest);
                    if ((objInfo.Exists == false))
                    {
                        //do insert
                        CoreFullDestination Full = new CoreFullDestination();
                        // The new core takes its company, location and main number from this
                        // record and its other fields from the part row. MainNumber is
                        // WorkOrderNumber for both destination types.
                        Full.CompanyName = CompanyName;
                        Full.CustomerName = tbl.Rows[intCtr]["bill_to"].ToString();
                        Full.destinationID = lngID;
                        Full.destinationType = Dest;
                        Full.ItemNumber = (int)tbl.Rows[intCtr]["item_num"];
                        Full.Qty = (double)tbl.Rows[intCtr]["qty_used"];
                        Full.LocationID = LocationID;
                        Full.MainNumber = WorkOrderNumber;
                        Full.PartNumber = tbl.Rows[intCtr]["part_number"].ToString();
                        Full.Vendor = tbl.Rows[intCtr]["inspect_vendor"].ToString();
                        Full.SerialNumber = tbl.Rows[intCtr]["new_sn"].ToString();
                        Full.SerialNumber_Old = tbl.Rows[intCtr]["old_sn"].ToString();

                        // A vendor-specific lead time above zero replaces the default. For
                        // example, if the stored option is 0 the default is 30 days, but if the
                        // part's inspect_vendor returns 45 from Cores_DueDate, the due date uses
                        // 45 instead.
                        int xPartDays = xDays;
                        int xVendorDaysAheadDue = LanraRel.Records.Vendors.Vendor.Cores_DueDate(dbString, Full.Vendor);
                        if ((xVendorDaysAheadDue > 0))
                        {
                            xPartDays = xVendorDaysAheadDue;
                        }

                        // The due date is stored as text in the current culture's short date
                        // format, with no time part. For example, on day D with xPartDays = 30 it
                        // becomes D + 30.
                        Full.Due_Date = DateTime.Now.AddDays(xPartDays).ToShortDateString();

                        // Reading a column the table lacks throws an exception. The empty catch
                        // lets the core still be added, with PONumber and InvoiceNumber left at
                        // their CoreFullDestination defaults.
                        try
                        {
                            Full.PONumber = tbl.Rows[intCtr]["inspect_po"].ToString();
                            Full.InvoiceNumber = tbl.Rows[intCtr]["inspect_invoice"].ToString();
                        }
                        catch (Exception)
                        {
                        }

                        objCore.AddNewCore(Full);
                        // Every inserted row sets SomethingChanged, which later decides whether
                        // Created_CoreRecords runs.
                        SomethingChanged = true;
                    }
                    else
                    {
                        //do update/check
                        objCore.Load(objInfo.Core_ID);

                        // This is an exact double comparison, so any difference, however small,
                        // copies the part's quantity across.
                        if (((double)tbl.Rows[intCtr]["qty_used"] != objCore.Qty))
                        {
                            objCore.Qty = (double)tbl.Rows[intCtr]["qty_used"];
                        }

                        if (tbl.Rows[intCtr]["bill_to"].ToString() != objCore.Customer_Name)
                        {
                            objCore.Customer_Name = tbl.Rows[intCtr]["bill_to"].ToString();
                        }
                        // SaveInfo runs for every existing core, whether or not either field
                        // changed.
                        objCore.SaveInfo();
                    }
                }

                // The Cores helper and the part table are released only after the loop, because
                // every iteration uses both.
                objCore.DisposeEverything();
                objCore = null;

                tbl.Dispose();
                tbl = null;

                // Created_CoreRecords runs only when at least one new core was inserted. Updates alone do not
                // trigger it.
                if ((SomethingChanged == true))
                {
                    try
                    {
                        Created_CoreRecords();
                    }
                    catch (NullReferenceException)
                    {
                    }
                }

                try
                {
                    // Done_ProcessingCores runs after every non-quote pass, whether or not
                    // anything was inserted. Any exception from it is swallowed, not only
                    // NullReferenceException.
                    Done_ProcessingCores();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Asks Cores_GetAllCores_ForWO_ID for a single long and treats any value above zero as
        /// true. A result of zero or below gives false.
        /// </summary>
        public static bool Does_WOorRO_HaveCore(string ConnectionString, long WO_Overview_ID)
        {
            long lngID = 0;

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            lngID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Cores_GetAllCores_ForWO_ID", cmd);
            cmd.Dispose();
            cmd = null;
            if ((lngID > 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Works like Does_WOorRO_HaveCore but calls Cores_GetAllCreditedCores_ForWO_ID, so it
        /// returns true only when that procedure gives a positive result.
        /// </summary>
        public static bool DoesOTCInvoiceHaveCreditedCore(string ConnectionString, long WO_Overview_ID)
        {
            long lngID = 0;

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            lngID = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "Cores_GetAllCreditedCores_ForWO_ID", cmd);
            cmd.Dispose();
            cmd = null;
            if ((lngID > 0))
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        #endregion
        #region "For Invoicing"
        /// <summary>
        /// Puts one record's bill-to names and warranty names into a DataSet, in tables named
        /// "Invoice" and "Warranty", so callers can reach either table by name. A DataTable can
        /// belong to only one DataSet, so Add throws if Estimate returns a table that another
        /// DataSet already holds.
        /// </summary>
        public static DataSet List_VariationsOfInvoice(string ConnectionString, long WO_Overview_ID)
        {
            DataTable tblInvoice = Estimate.ListBillToNames(ConnectionString, WO_Overview_ID);
            tblInvoice.TableName = "Invoice";
            DataTable tblWarranty = Estimate.ListWarrantyNames(ConnectionString, WO_Overview_ID);
            tblWarranty.TableName = "Warranty";

            DataSet ds = new DataSet();
            ds.Tables.Add(tblInvoice);
            ds.Tables.Add(tblWarranty);

            return ds;
        }

        /// <summary>
        /// Calls CUSTTOTALS000 with no parameters and returns its boolean result unchanged.
        /// </summary>
        private bool ShouldWriteExtraTotalsRecords()
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(dbString, "CUSTTOTALS000", cmd);
        }
        private void RemoveNulls(DataTable dt)
        {
            for (int i = 0; (i <= (dt.Rows.Count - 1)); i++)
            {
                for (int j = 0; (j <= (dt.Columns.Count - 1)); j++)
                {
                    // Types are matched by their full name as a string. For example, a
                    // System.Double column matches here, while a System.Single or System.Decimal
                    // column falls through both branches.
                    if ((dt.Columns[j].DataType.ToString() == "System.Double" || dt.Columns[j].DataType.ToString() == "System.Int32" || dt.Columns[j].DataType.ToString() == "System.Int64"))
                    {
                        // DBNull.ToString() returns an empty string, which is how a null cell is
                        // detected here. A numeric or boolean value always formats to a non-empty
                        // string, so real values are never overwritten.
                        if ((dt.Rows[i][j].ToString() == string.Empty))
                        {
                            dt.Rows[i][j] = 0;
                        }
                    }
                    else if ((dt.Columns[j].DataType.ToString() == "System.Boolean"))
                    {
                        if ((dt.Rows[i][j].ToString() == string.Empty))
                        {
                            dt.Rows[i][j] = false;
                        }
                    }
                }
            }
            // AcceptChanges commits the replacements so the rows read as unchanged. It also
            // commits any edits the table held before this call.
            dt.AcceptChanges();
        }

        private void DeleteTotals_ExtraLogs(long WOID)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WOID;
            CalvaTia.Data.AccessSP.NonQuery(dbString, "CUSTTOTALS001", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Makes one CUSTTOTALS002 call for each row of dt, tagging every row with the record id,
        /// invoice customer and warranty flag from the caller. All parameters are declared once
        /// with fixed types. Every value is then overwritten on each pass before the call, so
        /// nothing carries over from the previous row.
        /// </summary>
        private void WriteTotals_Indiv(long WOID, string Invoice_Customer, bool IsWarranty, DataTable dt)
        {
            // This must run before the loop. The conversions below throw on DBNull, and this call
            // first turns those cells into 0 or false, as long as the columns are typed Double,
            // Int32, Int64 or Boolean.
            RemoveNulls(dt);

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@invoice_customer", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@is_warranty", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@item_num", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@auto_number", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@item_header", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters.Add("@discrep", System.Data.SqlDbType.VarChar); //[max]
            cmd.Parameters.Add("@caction", System.Data.SqlDbType.VarChar); //[max]
            cmd.Parameters.Add("@discrep_raw", System.Data.SqlDbType.VarChar); //[max]
            cmd.Parameters.Add("@caction_raw", System.Data.SqlDbType.VarChar); //[max]
            cmd.Parameters.Add("@category", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@labor_kit", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@grouping", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@warranty_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@billing_type", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@hours_estimated", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@hours_actual", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@hours_display", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@labor_total", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@labor_just_shop", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@part_is_kit", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@part_is_partofkit", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@part_description", System.Data.SqlDbType.VarChar, 255);
            cmd.Parameters.Add("@part_description_simple", System.Data.SqlDbType.VarChar, 255);
            cmd.Parameters.Add("@part_unit_measure", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@part_qty", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_serial_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@part_taxed", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@part_price_unit", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_price_subtotal", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_shipping_in", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_shipping_out", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_shipping_total", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_profit_margin", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_cost", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@part_department", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@currency_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@currency_lcid", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@item_subtotal", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@owner_auth", System.Data.SqlDbType.VarChar, 50);

            // An empty table sends no calls, although the command is still created and disposed.
            for (int i = 0; (i <= (dt.Rows.Count - 1)); i++)
            {
                DataRow r = dt.Rows[i];

                cmd.Parameters["@wo_id"].Value = WOID;
                cmd.Parameters["@invoice_customer"].Value = Invoice_Customer;
                cmd.Parameters["@is_warranty"].Value = IsWarranty;
                cmd.Parameters["@item_num"].Value = Convert.ToInt32(r["item_num"]);
                cmd.Parameters["@auto_number"].Value = Convert.ToInt32(r["auto_number"]);
                cmd.Parameters["@item_header"].Value = r["item_header"].ToString();
                cmd.Parameters["@discrep"].Value = r["discrep"].ToString();
                cmd.Parameters["@caction"].Value = r["caction"].ToString();
                cmd.Parameters["@discrep_raw"].Value = r["discrep_raw"].ToString();
                cmd.Parameters["@caction_raw"].Value = r["caction_raw"].ToString();
                cmd.Parameters["@category"].Value = r["category"].ToString();
                cmd.Parameters["@labor_kit"].Value = r["labor_kit"].ToString();
                cmd.Parameters["@grouping"].Value = r["grouping"].ToString();
                cmd.Parameters["@customer_name"].Value = r["customer_name"].ToString();
                cmd.Parameters["@warranty_name"].Value = r["warranty_name"].ToString();
                cmd.Parameters["@billing_type"].Value = r["billing_type"].ToString();
                cmd.Parameters["@hours_estimated"].Value = Convert.ToDouble(r["hours_estimated"]);
                cmd.Parameters["@hours_actual"].Value = Convert.ToDouble(r["hours_actual"]);
                cmd.Parameters["@hours_display"].Value = r["hours_display"].ToString();
                cmd.Parameters["@labor_total"].Value = Convert.ToDouble(r["labor_total"]);
                // The source column is labor_justshop while the parameter is @labor_just_shop, so
                // each name has to keep its own spelling.
                cmd.Parameters["@labor_just_shop"].Value = Convert.ToDouble(r["labor_justshop"]);
                cmd.Parameters["@part_number"].Value = r["part_number"].ToString();
                cmd.Parameters["@part_is_kit"].Value = Convert.ToBoolean(r["part_is_kit"]);
                cmd.Parameters["@part_is_partofkit"].Value = Convert.ToBoolean(r["part_is_partofkit"]);
                // Both description fields go through TextFuncs.Left with 255, which is the size of
                // their VarChar parameters. The other text fields are passed as read.
                cmd.Parameters["@part_description"].Value = CalvaTia.Text.TextFuncs.Left(r["part_description"].ToString(), 255);
                cmd.Parameters["@part_description_simple"].Value = CalvaTia.Text.TextFuncs.Left(r["part_description_simple"].ToString(), 255);
                cmd.Parameters["@part_unit_measure"].Value = r["part_unit_measure"].ToString();
                cmd.Parameters["@part_qty"].Value = Convert.ToDouble(r["part_qty"]);
                cmd.Parameters["@part_serial_number"].Value = r["part_serial_number"].ToString();
                cmd.Parameters["@part_taxed"].Value = Convert.ToBoolean(r["part_taxed"]);
                cmd.Parameters["@part_price_unit"].Value = Convert.ToDouble(r["part_price_unit"]);
                cmd.Parameters["@part_price_subtotal"].Value = Convert.ToDouble(r["part_price_subtotal"]);
                cmd.Parameters["@part_shipping_in"].Value = Convert.ToDouble(r["part_shipping_in"]);
                cmd.Parameters["@part_shipping_out"].Value = Convert.ToDouble(r["part_shipping_out"]);
                cmd.Parameters["@part_shipping_total"].Value = Convert.ToDouble(r["part_shipping_total"]);
                cmd.Parameters["@part_profit_margin"].Value = Convert.ToDouble(r["part_profit_margin"]);
                cmd.Parameters["@part_cost"].Value = Convert.ToDouble(r["part_cost"]);
                cmd.Parameters["@part_department"].Value = r["part_department"].ToString();
                cmd.Parameters["@currency_name"].Value = r["currency_name"].ToString();
                cmd.Parameters["@currency_lcid"].Value = r["currency_lcid"].ToString();
                cmd.Parameters["@item_subtotal"].Value = Convert.ToDouble(r["item_subtotal"]);
                cmd.Parameters["@owner_auth"].Value = r["owner_auth"].ToString();

                CalvaTia.Data.AccessSP.NonQuery(dbString, "CUSTTOTALS002", cmd);
            }

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Makes one CUSTTOTALS003 call for each item-subtotal row, using the same declare-once,
        /// overwrite-per-row pattern as WriteTotals_Indiv. Besides its own labor, parts, shipping,
        /// subtotal and taxable amounts, each row carries its grouping's name, show-totals flag,
        /// labor, parts, shipping, total and item count.
        /// </summary>
        private void WriteTotals_ItemSubtotals(long WOID, string Invoice_Customer, bool IsWarranty, DataTable dt)
        {
            // As in WriteTotals_Indiv, nulls must be cleared before the conversions below.
            RemoveNulls(dt);

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@wo_est_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@invoice_customer", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@is_warranty", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@item_num", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@warranty_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@labor", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@labor_justshop", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@labor_justosr", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@parts", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@parts_justshop", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@parts_justosr", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@labor_justosr_cost", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@parts_justosr_cost", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@parts_justshop_cost", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@shipping_in", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@shipping_out", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@item_subtotal", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@taxable_labor", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@taxable_parts", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@taxable_shipin", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@taxable_shipout", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@grouping", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@grouping_showtotals", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@grouping_labor", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@grouping_parts", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@grouping_shipping", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@grouping_total", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@grouping_num_items", System.Data.SqlDbType.Int, 4);

            for (int i = 0; (i <= (dt.Rows.Count - 1)); i++)
            {
                DataRow r = dt.Rows[i];

                cmd.Parameters["@wo_id"].Value = WOID;
                // wo_estimate_id is passed without conversion. If the column is Int64, RemoveNulls
                // has already turned a null into 0; otherwise a DBNull cell reaches the procedure
                // as SQL NULL.
                cmd.Parameters["@wo_est_id"].Value = r["wo_estimate_id"];
                cmd.Parameters["@invoice_customer"].Value = Invoice_Customer;
                cmd.Parameters["@is_warranty"].Value = IsWarranty;
                cmd.Parameters["@item_num"].Value = Convert.ToInt32(r["item_num"]);
                cmd.Parameters["@department"].Value = r["department"].ToString();
                cmd.Parameters["@customer_name"].Value = r["customer_name"].ToString();
                cmd.Parameters["@warranty_name"].Value = r["warranty_name"].ToString();
                cmd.Parameters["@labor"].Value = Convert.ToDouble(r["labor"]);
                cmd.Parameters["@labor_justshop"].Value = Convert.ToDouble(r["labor_justshop"]);
                cmd.Parameters["@labor_justosr"].Value = Convert.ToDouble(r["labor_justosr"]);
                cmd.Parameters["@parts"].Value = Convert.ToDouble(r["parts"]);
                cmd.Parameters["@parts_justshop"].Value = Convert.ToDouble(r["parts_justshop"]);
                cmd.Parameters["@parts_justosr"].Value = Convert.ToDouble(r["parts_justosr"]);
                cmd.Parameters["@labor_justosr_cost"].Value = Convert.ToDouble(r["labor_justosr_cost"]);
                cmd.Parameters["@parts_justosr_cost"].Value = Convert.ToDouble(r["parts_justosr_cost"]);
                cmd.Parameters["@parts_justshop_cost"].Value = Convert.ToDouble(r["parts_justshop_cost"]);
                cmd.Parameters["@shipping_in"].Value = Convert.ToDouble(r["shipping_in"]);
                cmd.Parameters["@shipping_out"].Value = Convert.ToDouble(r["shipping_out"]);
                cmd.Parameters["@item_subtotal"].Value = Convert.ToDouble(r["item_subtotal"]);
                cmd.Parameters["@taxable_labor"].Value = Convert.ToDouble(r["taxable_labor"]);
                cmd.Parameters["@taxable_parts"].Value = Convert.ToDouble(r["taxable_parts"]);
                cmd.Parameters["@taxable_shipin"].Value = Convert.ToDouble(r["taxable_shipin"]);
                cmd.Parameters["@taxable_shipout"].Value = Convert.ToDouble(r["taxable_shipout"]);
                cmd.Parameters["@grouping"].Value = r["grouping"].ToString();
                // A Boolean cell converts directly. A numeric cell gives true when it is nonzero,
                // and a string cell must read "True" or "False".
                cmd.Parameters["@grouping_showtotals"].Value = Convert.ToBoolean(r["grouping_showtotals"]);
                cmd.Parameters["@grouping_labor"].Value = Convert.ToDouble(r["grouping_labor"]);
                cmd.Parameters["@grouping_parts"].Value = Convert.ToDouble(r["grouping_parts"]);
                cmd.Parameters["@grouping_shipping"].Value = Convert.ToDouble(r["grouping_shipping"]);
                cmd.Parameters["@grouping_total"].Value = Convert.ToDouble(r["grouping_total"]);
                cmd.Parameters["@grouping_num_items"].Value = Convert.ToInt32(r["grouping_num_items"]);

                // Each row is a separate procedure call, so an empty table makes no calls.
                CalvaTia.Data.AccessSP.NonQuery(dbString, "CUSTTOTALS003", cmd);
            }
            cmd.Dispose();
            cmd = null;
        }
        #endregion
    }
}
