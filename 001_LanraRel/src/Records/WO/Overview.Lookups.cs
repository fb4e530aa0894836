/*
 * Provides database lookups and small updates for work orders. A few instance methods work from a
 * loaded record's dbString, PrimaryKey and customer fields. Most static helpers take a connection
 * string plus either a work-order ID or a location, company, number and repair-order flag. Nearly
 * every helper follows one pattern: build a SqlCommand holding only typed parameters, hand it with
 * a stored procedure name to the shared data-access helper, dispose the command, and return the
 * scalar, string, table or DataSet that comes back. DoesExist is built on GetID_FromNumber, while
 * RemoveIntegrationLog and ResetBillToOnItems are the two instance methods that write rows.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.WO
{
    public partial class Overview : LanraRel.Records.EBisGeneral_Record 
    {
        /// <summary>
        /// Number Of Active Techs. Call prior to making the status change
        /// Do not use when saving a new record or when changing items on the WO
        /// </summary>
        public int NumberOfActiveTechs_IfStatusChanged(string OldStatus, string NewStatus)
        {
            // Both status names are first mapped to their status types, so the checks below
            // compare types, not raw names. Two different statuses of the same type therefore
            // count as no change.
            int num_to_return = 0;

            string old_type = LanraRel.Records.WO.Status.GetStatusType(dbString, OldStatus);
            string new_type = LanraRel.Records.WO.Status.GetStatusType(dbString, NewStatus);

            // first check to see if the types are the same
            // if so, we will just return that result to flow more naturally in the main code
            if (old_type == new_type)
            {
                // When both names map to the same type, for example both "Completed", zero is
                // returned without querying techs. The == comparison is ordinal and
                // case-sensitive, so type strings must match exactly.
                num_to_return = 0;
            }

            // this is the case that indicates we are closing the work order and collecting the tech array right after
            else if (new_type == "Completed" || new_type == "Void")
            {
                // Only a move into the "Completed" or "Void" type queries the service records for
                // this work order's key. For example, old type "Open" to new type "Void" returns
                // that count, while "Void" to "Completed" also reaches here because the types
                // differ.
                num_to_return = LanraRel.Records.WO.Service.NumberOfActiveTechs_ForWO(dbString, this.PrimaryKey);
            }

            else
            {
                // Every other transition returns zero, including a move out of Completed or Void
                // into another type.
                num_to_return = 0;
            }

            return num_to_return;
        }

        /// <summary>
        /// Deletes this work order's 'otc_overview' integration rows whose field2 is 'Completed',
        /// then clears HasBeenMarkedCompleted_Once and saves the record. The access check runs
        /// first, so nothing is deleted or saved for a caller who fails it.
        /// </summary>
        public void RemoveIntegrationLog()
        {
            // An empty user name and a user without data-admin access both end in the same
            // ApplicationException with message sec104.1. That exception is thrown before any
            // database work.
            if (objSec.UserName != "")
            {
                // now invoke access control
                if (!LanraRel.Config.Users.Has_DataAdminAccess(dbString, objSec.UserName))
                {
                    throw new System.ApplicationException("sec104.1");
                }
            }
            else
            {
                throw new System.ApplicationException("sec104.1");
            }

            SqlCommand cmd = new SqlCommand();
            // PrimaryKey is bound in its string form through @field1 rather than joined into the
            // SQL text.
            cmd.Parameters.Add("@field1", PrimaryKey.ToString());

            string sql = "DELETE FROM Integ_Trans WHERE type = 'otc_overview' " +
                            "AND field2 = 'Completed' AND field1 = @field1";

            // This method and ResetBillToOnItems send literal SQL through Manual_Query, while the
            // other helpers here send a stored procedure name.
            CalvaTia.Data.AccessSP.Manual_Query(dbString, sql, cmd);
            // The flag is cleared and SaveInfo persists it only after the delete returns. If the
            // delete throws, the method stops there and the record is left unchanged.
            this.HasBeenMarkedCompleted_Once = false;
            SaveInfo();

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Repair orders show the customer name alone, while other work orders prefix the
        /// registration number in parentheses. For example, RegNumber "N100" and customer "Customer
        /// A" give "(N100) Customer A".
        /// </summary>
        public string GetCustomerInfoToDisplay()
        {
            if (this.Is_RepairOrder)
            {
                return this.PrimaryCustomer;
            }
            else
            {
                return "(" + this.RegNumber + ") " + this.PrimaryCustomer;
            }
        }

        /// <summary>
        /// Phone numbers are looked up by the primary customer's name string, not by an ID, using
        /// this record's connection string.
        /// </summary>
        public DataTable PrimaryCustomer_PhoneNumbers()
        {
            return LanraRel.Records.Customers.Customer.GetPhoneNumbers(dbString, this.PrimaryCustomer);
        }

        /// <summary>
        /// This function will update the bill_to value for the WO Estimate items
        /// of this work order to the primary customer.
        /// </summary>
        public void ResetBillToOnItems()
        {
            // Sets bill_to to the current PrimaryCustomer on every WO_Estimate row whose fid
            // equals this record's key. Any per-item bill-to value on those rows is overwritten.
            try
            {
                string sql = "UPDATE WO_Estimate SET bill_to = @bill_to WHERE fid = @fid";

                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@bill_to", this.PrimaryCustomer);
                cmd.Parameters.Add("@fid", this.PrimaryKey);

                CalvaTia.Data.AccessSP.Manual_Query(dbString, sql, cmd);

                cmd.Dispose();
                cmd = null;
            }
            catch (Exception eee)
            {
                // Any failure is rethrown as ApplicationException carrying the caught message and
                // the caught exception's own inner exception. Callers therefore see
                // ApplicationException whatever the original exception type was.
                throw new System.ApplicationException(eee.Message, eee.InnerException);
            }
        }


        /// <summary>
        ///  Returns the work order part information used when adding cores,
        ///  as a generic DataSet
        /// </summary>
        public static DataSet GetInfoForCoresAdd(string ConnectionString, string LocationID, string CompanyName, string WorkOrderNum, int ItemNumber, string PartNumber, bool IsRepairOrder)
        {
            // The work order is identified by location, company, number and repair-order flag,
            // then narrowed by item number and part number. Every table the stored procedure
            // returns comes back in one DataSet.
            SqlCommand cmd = new SqlCommand();

            // SqlParameter truncates string values longer than the declared size. So a location ID
            // over 50 characters, or a company name over 100, is sent cut to that length.
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@work_order", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order"].Value = WorkOrderNum;

            cmd.Parameters.Add("@item_num", System.Data.SqlDbType.Int, 4);
            cmd.Parameters["@item_num"].Value = ItemNumber;

            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;


            DataSet info = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "Cores_GetWorkOrderPartInfo", cmd);
            cmd.Dispose();
            cmd = null;

            return info;
        }

        /// <summary>
        /// Returns the double the stored procedure yields for this ID, with no rounding or
        /// conversion here.
        /// </summary>
        public static double GetRate_ForEstimatedRate(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            double rate =  CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "WO_Overview_GetEstimatedRate", cmd);
            cmd.Dispose();
            cmd = null;

            return rate;
        }

        /// <summary>
        /// Resolves the ID through GetID_FromNumber and treats any value above zero as existing. A
        /// result of zero or below means not found.
        /// </summary>
        public static bool DoesExist(string ConnectionString, string LocationID, string CompanyName, string WorkOrderNum, bool IsRepairOrder)
        {
            if (Overview.GetID_FromNumber(ConnectionString, LocationID,
                    CompanyName, WorkOrderNum, IsRepairOrder) > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Success is reported only when the update procedure's integer result is positive. For
        /// example, 1 gives true, while 0 or -1 give false.
        /// </summary>
        public static bool AddToEPACharges(string ConnectionString, string Username, long WO_ID, double EpaCharge)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@epa", System.Data.SqlDbType.Float, 8);

            cmd.Parameters["@username"].Value = Username;
            cmd.Parameters["@wo_id"].Value = WO_ID;
            cmd.Parameters["@epa"].Value = EpaCharge;

            int results = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Overview_UpdateEPACharges", cmd);
            cmd.Dispose(); cmd = null;

            if (results <= 0)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// This overload checks by ID and returns the procedure's boolean directly. The
        /// number-based overload instead derives its answer from an ID lookup.
        /// </summary>
        public static bool DoesExist(string ConnectionString, long ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = ID;

            bool results = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Overview_DoesIDExist", cmd);
            cmd.Dispose();
            cmd = null;

            return results;
        }

        /// <summary>
        /// Finds a work order by number within one location and company, filtered by the
        /// repair-order flag. DoesExist relies on this result and counts only positive values as a
        /// match.
        /// </summary>
        public static long GetID_FromNumber(string ConnectionString, string LocationID, string CompanyName,
            string WorkOrderNum, bool IsRepairOrder)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@work_order", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order"].Value = WorkOrderNum;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            long info = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Overview_GetID", cmd);
            cmd.Dispose();
            cmd = null;

            return info;
        }

        /// <summary>
        /// Looks up by work-order number alone, with no location, company or repair-order filter.
        /// </summary>
        public static long GetID_FromNumber_NonLocationDependent(string ConnectionString,
            string WorkOrderNum)
        {
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@work_order", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order"].Value = WorkOrderNum;

            long info = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_Overview_GetID_Generic", cmd);
            cmd.Dispose();
            cmd = null;

            return info;
        }


        // returns the number of rows returned, and the ID of the first row
        public static long[] GetID_FromNumber_Partial(string ConnectionString, string LocationID, string CompanyName,
            string WorkOrderNum, bool IsRepairOrder)
        {
            // Slot 0 holds the count of matching rows, and slot 1 holds the first row's first
            // column, or 0 when nothing matches. For example, three matches whose first row starts
            // with 42 give {3, 42}, and no matches give {0, 0}. Callers can use slot 0 to tell a
            // single match from several.
            long[] returnInfo = new long[2];

            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@work_order", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order"].Value = WorkOrderNum;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            DataTable table = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_FindMatch", cmd);

            returnInfo[0] = Convert.ToInt64(table.Rows.Count);
            returnInfo[1] = 0;
            if (table.Rows.Count > 0)
            {
                // Only the first row's first column is read, and Convert.ToInt64 throws if that
                // value cannot be converted, such as DBNull.
                returnInfo[1] = Convert.ToInt64(table.Rows[0][0]);
            }

            cmd.Dispose();
            cmd = null;
            table.Dispose();
            table = null;

            return returnInfo;
        }


        /// <summary>
        /// Returns the WO Overview ID that matches the Loc, Company and InvoiceNum (ACCT_NUM)
        /// If multiple rows are matched, then it returns a record set of all of those results
        /// This procedure also handles the case sensitiveness of the page, such that if you type
        ///     a wo in all lower case, it should still be found in the database
        /// </summary>
        public static DataTable GetID_FromAccountingInvoiceNum(string ConnectionString, string LocationID, string CompanyName,
            string InvoiceNum, bool IsRepairOrder)
        {
            // The procedure's table is returned as-is, so callers must check Rows.Count themselves
            // for zero or multiple matches.
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@num", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@num"].Value = InvoiceNum;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_FindMatch_AcctNum", cmd);
        }

        /// <summary>
        /// The lock decision is made entirely by the stored procedure. This method only binds the
        /// ID and returns the boolean.
        /// </summary>
        public static bool ShouldWorkOrderBeLocked(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool returnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                "WO_Overview_ShouldBeLocked", cmd);
            cmd.Dispose();
            cmd = null;

            return returnValue;
        }

        /// <summary>
        /// Returns the procedure's integer count for this work order unchanged.
        /// </summary>
        public static int NumberOfCurrencies(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;

            int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Overview_GetNumberOfCurrencies", cmd);

            cmd.Dispose();
            cmd = null;

            return num;
        }

        /// <summary>
        /// Turns the procedure's integer into a yes or no, where any count above zero means true.
        /// For example, 2 gives true and 0 gives false.
        /// </summary>
        public static bool IsAnyItemInspected(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            int num_inspected = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,
                "WO_Overview_NumberOfItemsLocked", cmd);
            cmd.Dispose();
            cmd = null;

            if (num_inspected > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// UpdateTechLogs_ChangedWorkOrderNumber - Fixes the fact that tech log items did not
        ///     change the value used to identify work order number when the work order number is changed
        /// </summary>
        private static void UpdateTechLogs_ChangedWorkOrderNumber(string ConnectionString, long WO_Overview_ID, string NewWorkOrderNumber)
        {
            // Sends the work-order ID and the new number to WO_TechLogs_UpdateWONumber and returns
            // nothing. Any exception from the call propagates to the caller.
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            cmd.Parameters.Add("@work_order_new", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order_new"].Value = NewWorkOrderNumber;

            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_TechLogs_UpdateWONumber", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Returns the LCID number for the currency used on this record.
        /// </summary>
        public static int GetCurrencyLCID(string ConnectionString, long WO_Overview_ID)
        {
            // Returns the procedure's integer as the LCID without checking that it names a valid
            // culture.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            int currency = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_Overview_GetCurrencyLCID", cmd);
            cmd.Dispose();
            cmd = null;

            return currency;
        }

        /// <summary>
        /// Checks the current facility for any work orders that do not have
        /// a status set to 'Completed' or 'Void'. Returns a number with the number
        /// of work orders for the specific customer
        /// </summary>
        public static int NumberOfOpenWOROs(string ConnectionString, string CustomerName_ForRO,
            string RegNumber, bool IsRO)
        {
            // The repair-order flag, customer name and registration number are all sent. Which of
            // them the procedure matches on is decided there, not in this method.
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@customer", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);

            cmd.Parameters["@is_ro"].Value = IsRO;
            cmd.Parameters["@customer"].Value = CustomerName_ForRO;
            cmd.Parameters["@nnumber"].Value = RegNumber;

            int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "NumberOfOpenWOROs_ForCust", cmd);
            cmd.Dispose();
            cmd = null;

            return num;
        }

        /// <summary>
        /// Returns the Primary Customer for a single item
        /// </summary>
        public static string GetBillingPrimaryCustomer(string ConnectionString, long WO_Overview_ID)
        {
            // Returns the string from WO_Overview_GetPrimary_CustomerName for the given ID,
            // unchanged.
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetPrimary_CustomerName", cmd);
            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// The single-value getters from here on share one shape: bind the ID as BigInt, call a
        /// string-returning procedure, dispose the command, and return the string as received.
        /// </summary>
        public static string GetEngineType(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_GetEngineType", cmd);
            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// The department is resolved from the work-order ID, not from any aircraft identifier
        /// passed in.
        /// </summary>
        public static string GetDefaultDepartmentForAircraft(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "Aircraft_DefaultDepartment", cmd);

            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// A non-empty result is parsed with DateTime.Parse and rewritten with ToShortDateString.
        /// Both steps use the current thread culture, so the returned text follows that culture's
        /// short date pattern.
        /// </summary>
        public static string GetWarrantyDateForPullTicket(string ConnectionString, long WO_Overview_ID)
        {
            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
                cmd.Parameters["@wo_id"].Value = WO_Overview_ID;

                string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_Overview_ShowWarrantyDateOnPullTicket", cmd);
                // An empty result skips parsing and is returned as the empty string.
                if (value != "")
                {
                    value = DateTime.Parse(value).ToShortDateString();
                }

                cmd.Dispose();
                cmd = null;

                return value;
            }
            catch (Exception )
            {
                // Any exception, whether from the query or from a value DateTime.Parse cannot
                // read, is caught and turned into an empty string. That is the same result as
                // having no warranty date.
                return "";
            }
        }

        /// <summary>
        /// Unlike the warranty-date getter, this returns the procedure's string as-is, with no date
        /// parsing or exception handling.
        /// </summary>
        public static string GetLogBookDateForInvoice(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_Overview_GetLBDateForInvoice", cmd);

            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// Returns the procedure's string for the given registration number, customer name and
        /// quote flag.
        /// </summary>
        public static string OpenListOfWorkOrders(string ConnectionString, string WO_RegNumber,
            string RO_CustomerName, bool IsQuote)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customername", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@is_quote", System.Data.SqlDbType.VarChar, 50);

            cmd.Parameters["@nnumber"].Value = WO_RegNumber;
            cmd.Parameters["@customername"].Value = RO_CustomerName;
            cmd.Parameters["@is_quote"].Value = IsQuote;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "WO_CheckForOpenWO", cmd);

            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// Returns the department string the procedure gives for this work-order ID.
        /// </summary>
        public static string Get_MiscChargesDepartment(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetMiscChrgDepart", cmd);

            cmd.Dispose();
            cmd = null;

            return value;
        }

        public static string GetRegistrationNumber(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetNNumber", cmd);
            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// Returns the aircraft serial string for this work-order ID as the procedure gives it.
        /// </summary>
        public static string GetAircraftSerial(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetAircraftSerial", cmd);
            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// Returns the location ID string for the work order, unchanged.
        /// </summary>
        public static string GetLocationID(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetLocationID", cmd);
            cmd.Dispose();
            cmd = null;
            
            return value;
        }

        /// <summary>
        /// The new registration number and the new primary customer are written in one procedure
        /// call. Nothing is returned, so callers get no count of changed rows.
        /// </summary>
        public static void ChangeRegistrationNumber(string ConnectionString, long WO_Overview_ID,
            string NewRegNumber, string NewPrimaryCustomerName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            cmd.Parameters.Add("@new_nnumber", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@new_nnumber"].Value = NewRegNumber;

            cmd.Parameters.Add("@new_primary_customer", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@new_primary_customer"].Value = NewPrimaryCustomerName;

            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_Overview_ChangeRegNumber", cmd);
            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Returns the work-order number string for the given ID.
        /// </summary>
        public static string GetWorkOrderNumber(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            string value = CalvaTia.Data.AccessSP.String_SP(ConnectionString,
                "WO_Overview_GetWONum", cmd);
            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// Returns the procedure's repair-order boolean for this ID.
        /// </summary>
        public static bool IsRepairOrder(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool value = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "WO_Overview_IsRO", cmd);

            cmd.Dispose();
            cmd = null;

            return value;
        }

        /// <summary>
        /// The four tax getters share one shape and differ only in the procedure called: labor or
        /// parts, each with a plain and an _OSR variant. Each returns the procedure's boolean
        /// unchanged.
        /// </summary>
        public static bool Taxable_LaborItems(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                "WO_Overview_ShouldLaborItemsBeTaxed", cmd);

            cmd.Dispose();
            cmd = null;

            return result;
        }

        /// <summary>
        /// Parts counterpart of Taxable_LaborItems.
        /// </summary>
        public static bool Taxable_Parts(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                "WO_Overview_ShouldPartsBeTaxed", cmd);

            cmd.Dispose();
            cmd = null;

            return result;
        }

        /// <summary>
        /// _OSR variant of the labor check.
        /// </summary>
        public static bool Taxable_LaborItems_OSR(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                "WO_Overview_ShouldLaborItemsBeTaxed_OSR", cmd);

            cmd.Dispose();
            cmd = null;

            return result;
        }

        /// <summary>
        /// _OSR variant of the parts check.
        /// </summary>
        public static bool Taxable_Parts_OSR(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            bool result = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                "WO_Overview_ShouldPartsBeTaxed_OSR", cmd);

            cmd.Dispose();
            cmd = null;

            return result;
        }

        /// <summary>
        /// Returns a two-element array holding the first row's first and second columns as strings,
        /// in column order. Both stay empty when no row comes back, so an unknown ID looks the same
        /// as blank values.
        /// </summary>
        public static string[] GetCompanyNameAndLocation(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WO_Overview_ID;

            DataTable results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_GetCompanyAndLocID", cmd);

            string[] returnValues = new string[2];
            returnValues[0] = "";
            returnValues[1] = "";
            if (results.Rows.Count > 0)
            {
                returnValues[0] = results.Rows[0][0].ToString();
                returnValues[1] = results.Rows[0][1].ToString();
            }

            cmd.Dispose();
            cmd = null;
            results.Dispose();
            results = null;

            return returnValues;
        }

        /// <summary>
        /// Filters by location, company and repair-order flag and returns the procedure's table
        /// unchanged.
        /// </summary>
        public static DataTable List_Open_ForPOs(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_ListOpenWOorROs_ForPOs", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// Returns the procedure's table of rows for one work-order ID.
        /// </summary>
        public static DataTable List_PrimarySignoffAndRII(string ConnectionString, long WO_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@wo_overview_id"].Value = WO_ID;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_ListPrimaryAndIfRII", cmd);

            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// The list is keyed by location only, with no company or work-order filter.
        /// </summary>
        public static DataTable List_ATACodes_ForLocation(string ConnectionString, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Estimate_DistinctATACodes", cmd);

            cmd.Dispose();
            cmd = null;

            return data;
        }


        /// <summary>
        /// Like List_Open_ForPOs, this sends location, company and repair-order flag, but it calls
        /// the numbers-only listing procedure.
        /// </summary>
        public static DataTable List_Open_JustNumbers(string ConnectionString, string LocationID, string CompanyName, bool IsRepairOrder)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            cmd.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@is_ro"].Value = IsRepairOrder;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_ListJustOpenWOorROsNums", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// No repair-order flag is sent, unlike List_Open_JustNumbers, so the procedure receives
        /// only location and company.
        /// </summary>
        public static DataTable List_AllWORO_JustNumbers(string ConnectionString, string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_ListAllWOROs_Nums", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// Sends location and company to WO_ListAllWO_JustNumber and returns its table.
        /// </summary>
        public static DataTable List_All_WorkOrders_JustNumbers(string ConnectionString,
            string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_ListAllWO_JustNumber", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// Sends location and company to the procedure of the same name as this method and returns
        /// its table.
        /// </summary>
        public static DataTable List_All_WorkOrders_JustWOAndRegNum(string ConnectionString,
            string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
               "List_All_WorkOrders_JustWOAndRegNum", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// Returns the rows the totals procedure gives for one location and company.
        /// </summary>
        public static DataTable List_ForTotals_AllWOROs(string ConnectionString, string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_Overview_ListForWOTotals", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }

        /// <summary>
        /// Quote counterpart of List_All_WorkOrders_JustNumbers: same parameters, different
        /// procedure.
        /// </summary>
        public static DataTable List_All_WorkOrderQuotes_JustNumbers(string ConnectionString, string LocationID, string CompanyName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
            cmd.Parameters["@company_name"].Value = CompanyName;

            DataTable data = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "WO_ListAllWOQuote_JustNumber", cmd);
            cmd.Dispose();
            cmd = null;

            return data;
        }
    }
}
