/*
 * Builds report data for work orders, repair orders, parts and technician time. Most methods fill
 * a new SqlCommand's parameters and pass it, with a stored procedure name and the connection
 * string, to AccessSP.Table_SP or AccessSP.DataSet_SP; some then filter or sort the result through
 * a DataView. The technician summaries call TechnicianLogs_Summary and then
 * TechnicianLogs_Individual once per technician. FAA8130_3 and RO_TagPrinting instead build their
 * rows by hand from loaded Overview and RO_Info records, the form through one shared field setter
 * plus one setter per repair order type. Every method is static and keeps no state between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.WO.Reports
{
	/// <summary>
	/// Holds only static report methods. Each call builds its own command and objects, so calls
	/// don't depend on one another or on the order in which they are made.
	/// </summary>
	public class Reports
	{
		/// <summary>
		/// Has an empty body. The class keeps no instance state, so an instance offers nothing the
		/// static methods don't already give.
		/// </summary>
		public Reports()
		{

		}

		/// <summary>
		/// With the date range on, both dates must parse. They are sent as DateTime parameters
		/// without their time. With the range off, both are null.
		/// </summary>
		public static DataTable OnTheJobTraining(string ConnectionString, string TechnicianName, bool UseDateRange, string Start_Date, string End_Date)
		{
			// Only the command's parameter collection is filled here. No connection or command
			// text is set on it; AccessSP.Table_SP is handed the connection string and the
			// procedure name separately.
			SqlCommand myCMD = new SqlCommand();

			// These two use Add(name, value), so ADO.NET infers the SQL type from the .NET value:
			// nvarchar for the string technician name and bit for the bool flag. The flag goes out
			// alongside the dates, so the procedure receives both the switch and the bounds.
			myCMD.Parameters.Add("@technician", TechnicianName);
			myCMD.Parameters.Add("@use_range", UseDateRange);
			// Both dates are declared as DateTime up front, so the same typed parameter can take
			// either a parsed date or DBNull.Value below.
			myCMD.Parameters.Add("@start_date", System.Data.SqlDbType.DateTime, 8);
			myCMD.Parameters.Add("@end_date", System.Data.SqlDbType.DateTime, 8);

			if (UseDateRange == true)
			{
				// DateTime.Parse reads the string by the current thread culture, so the day and
				// month order in the text must match that culture. A null string or unparsable
				// text throws here, before the procedure runs.
				myCMD.Parameters["@start_date"].Value = System.DateTime.Parse(Start_Date).Date;
				myCMD.Parameters["@end_date"].Value = System.DateTime.Parse(End_Date).Date;
			}
			else
			{
				myCMD.Parameters["@start_date"].Value = System.DBNull.Value;
				myCMD.Parameters["@end_date"].Value = System.DBNull.Value;
			}

			return AccessSP.Table_SP(ConnectionString, "WO_Reports_OnTheJobTraining", myCMD);
		}


		/// <summary>
		/// Runs WO_Parts_DirectFromStock for a location and company, with an optional work order
		/// and date range. Unlike OnTheJobTraining, no separate range flag is sent; the procedure
		/// sees DBNull dates when UseDateRange is false.
		/// </summary>
		public static DataTable Parts_OnWO_FromStock(string ConnectionString, string LocationID, string CompanyName, bool UseDateRange, string Start_Date, string End_Date, string WorkOrder_Optional)
		{
			SqlCommand myCMD = new SqlCommand();

			myCMD.Parameters.Add("@work_order", SqlDbType.VarChar, 50);
			myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			myCMD.Parameters.Add("@company", SqlDbType.VarChar, 50);

			// WorkOrder_Optional is passed exactly as given. An empty string goes through as an
			// empty varchar, not as a null, so any meaning of "no work order" is left to the
			// procedure.
			myCMD.Parameters["@work_order"].Value = WorkOrder_Optional;
			myCMD.Parameters["@loc_id"].Value = LocationID;
			myCMD.Parameters["@company"].Value = CompanyName;

			myCMD.Parameters.Add("@date_start", System.Data.SqlDbType.DateTime, 8);
			myCMD.Parameters.Add("@date_end", System.Data.SqlDbType.DateTime, 8);

			// When UseDateRange is false, Start_Date and End_Date are never parsed, so they may
			// hold any text, including an empty string.
			if (UseDateRange == true)
			{
				myCMD.Parameters["@date_start"].Value = System.DateTime.Parse(Start_Date).Date;
				myCMD.Parameters["@date_end"].Value = System.DateTime.Parse(End_Date).Date;
			}
			else
			{
				// DBNull.Value, not a C# null, is what sends a SQL NULL for these typed
				// parameters.
				myCMD.Parameters["@date_start"].Value = System.DBNull.Value;
				myCMD.Parameters["@date_end"].Value = System.DBNull.Value;
			}

			return AccessSP.Table_SP(ConnectionString, "WO_Parts_DirectFromStock", myCMD);
		}


		public static DataTable ItemsOnOpenWOs(string ConnectionString, string LocationID, string CompanyName, bool IsRO, string ItemStatusList, int SortBy)
		{
			SqlCommand myCMD = new SqlCommand();

			myCMD.Parameters.Add("@item_status_list", System.Data.SqlDbType.VarChar, 200);
			myCMD.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			myCMD.Parameters.Add("@company_name", System.Data.SqlDbType.VarChar, 100);
			myCMD.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);
			myCMD.Parameters.Add("@sort_by", System.Data.SqlDbType.Int, 4);

			myCMD.Parameters["@item_status_list"].Value = ItemStatusList;
			myCMD.Parameters["@loc_id"].Value = LocationID;
			myCMD.Parameters["@company_name"].Value = CompanyName;
			myCMD.Parameters["@is_ro"].Value = IsRO;
			myCMD.Parameters["@sort_by"].Value = SortBy;

			// The result is held in a local so the command can be disposed before returning. The
			// returned DataTable does not depend on the command and stays usable afterwards.
			System.Data.DataTable Result = AccessSP.Table_SP(ConnectionString, "WO_REPORT_LISTOPENITEMS", myCMD);

			myCMD.Dispose();
			myCMD = null;

			return Result;
		}



		public static DataTable ContinuedItems(string ConnectionString, string LocationID, string RegNumber)
		{
			SqlCommand myCMD = new SqlCommand();

			myCMD.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
			myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);

			myCMD.Parameters["@nnumber"].Value = RegNumber;
			myCMD.Parameters["@loc_id"].Value = LocationID;

            return AccessSP.Table_SP(ConnectionString, "WO_Report_ContinuedItems", myCMD);
		}



        /// <summary>
        /// Sends only the overview id, and its SQL type is inferred from the long as bigint. The
        /// longer overload further down runs the same procedure, adding four more filters.
        /// </summary>
        public static DataTable BasicItemInfo(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            // Add(name, value) is the inferring overload, so a long becomes a bigint parameter.
            // The explicit SqlDbType.BigInt form used elsewhere in this class yields the same
            // type.
            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_BasicItemInfo", myCMD);
        }




        public static DataTable Signoffs(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Rpt_Signoffs", myCMD);
        }
        /// <summary>
        /// Runs WO_Reports_BasicItemInfo with the overview id plus a missing-signoff name, a
        /// department, an RII-only flag and a signoff-only name. The strings are sent as given, so
        /// empty strings reach the procedure as empty varchars rather than nulls.
        /// </summary>
        public static DataTable BasicItemInfo(string ConnectionString, long WO_Overview_ID, string MissingSignoff_Name, string DepartmentOnly, bool OnlyItemsWithRequiresRII, string AllItemsWithSignoffName)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            myCMD.Parameters.Add("@signoff_name", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@department", SqlDbType.VarChar, 50);
            // OnlyItemsWithRequiresRII is stored on an explicitly typed bit, and so are the other
            // bool flags in this class that are declared with SqlDbType.Bit.
            myCMD.Parameters.Add("@requires_rii_only", SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@signoff_only", SqlDbType.VarChar, 50);

            myCMD.Parameters["@signoff_name"].Value = MissingSignoff_Name;
            myCMD.Parameters["@department"].Value = DepartmentOnly;
            myCMD.Parameters["@requires_rii_only"].Value = OnlyItemsWithRequiresRII;
            myCMD.Parameters["@signoff_only"].Value = AllItemsWithSignoffName;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_BasicItemInfo", myCMD);
        }

        /// <summary>
        /// Declares the id explicitly as bigint with size 8 instead of inferring it. With a long
        /// value, both forms give the same SQL type.
        /// </summary>
        public static DataTable ServiceList_ItemStatus(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            myCMD.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_ServiceList_ByStatus", myCMD);
        }



        public static DataTable GroupingList_ItemStatus(string ConnectionString, long WO_Overview_ID, string GroupOnly)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            myCMD.Parameters.Add("@grouping_only", SqlDbType.VarChar, 50);

            myCMD.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
            myCMD.Parameters["@grouping_only"].Value = GroupOnly;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_GroupingList_Status", myCMD);
        }

		/// <summary>
		/// XMLGroups is sent as an xml parameter with size -1, the size ADO.NET uses for unlimited
		/// length. SQL Server parses the XML when the command runs, so malformed text fails at
		/// execution, not while the parameter is built.
		/// </summary>
		public static DataTable GroupingList_ItemStatus_MultGroups(string ConnectionString, long WO_Overview_ID, string XMLGroups)
		{
			SqlCommand myCMD = new SqlCommand();

			myCMD.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
			myCMD.Parameters.Add("@groups", SqlDbType.Xml, -1);

			myCMD.Parameters["@wo_overview_id"].Value = WO_Overview_ID;
			myCMD.Parameters["@groups"].Value = XMLGroups;

			return AccessSP.Table_SP(ConnectionString, "WO_Reports_GroupingList_MultGroups", myCMD);
		}



        /// <summary>
        /// Reads adjustment figures through WO_GetAdjustmentHours, keyed by the overview id alone.
        /// </summary>
        public static DataTable ItemAdjustmentInfo(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_GetAdjustmentHours", myCMD);
        }


        /// <summary>
        /// Uses DataSet_SP instead of Table_SP and returns the whole DataSet, so a caller looking
        /// for a particular result set must index the DataSet's Tables collection.
        /// </summary>
        public static DataSet OutsideRepairProfit(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.DataSet_SP(ConnectionString, "WO_Reports_OSRProfitInfo", myCMD);
        }

        /// <summary>
        /// Runs WO_Reports_OSR_ROs for the overview id. The id is passed under the same
        /// inferred-bigint convention as OutsideRepairProfit.
        /// </summary>
        public static DataTable OutsideRepair_RepairOrders(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_OSR_ROs", myCMD);
        }


        /// <summary>
        /// Returns every time entry for the overview from WO_Reports_TimeReport_All. The id's type
        /// is inferred from the long.
        /// </summary>
        public static DataTable TimeReport_All(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_TimeReport_All", myCMD);
        }

        public static DataTable TimeReport_Tech(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", SqlDbType.BigInt, 8);
            myCMD.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_TimeReport_Tech", myCMD);
        }

        /// <summary>
        /// Runs WO_Parts_ForCustomer for one registration number. The command is disposed after the
        /// query, and the table is returned to the caller.
        /// </summary>
        public static DataTable ListAllPartsForRegNumber(string ConnectionString, string RegNumber)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            myCMD.Parameters["@nnumber"].Value = RegNumber;

            System.Data.DataTable myDT = AccessSP.Table_SP(ConnectionString, "WO_Parts_ForCustomer", myCMD);
            myCMD.Dispose();
            myCMD = null;

            return myDT;
        }
        public static DataTable WorkOrder_MaintenanceReport(string ConnectionString, long WO_ID, bool ShowOpenOnly)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCMD.Parameters.Add("@open_only", SqlDbType.Bit, 1);
            myCMD.Parameters["@wo_id"].Value = WO_ID;
            myCMD.Parameters["@open_only"].Value = ShowOpenOnly;

            System.Data.DataTable myDT = AccessSP.Table_SP(ConnectionString, "WO_Overview_GetForMaintReport", myCMD);
            myCMD.Dispose();
            myCMD = null;
            return myDT;
        }
        public static DataTable ListOpenWorkOrders(string ConnectionString, string LocationID, string CompanyName, bool Is_RO)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@comp_name", SqlDbType.VarChar, 100);
            myCMD.Parameters.Add("@is_ro", SqlDbType.Bit, 1);

            myCMD.Parameters["@loc_id"].Value = LocationID;
            myCMD.Parameters["@comp_name"].Value = CompanyName;
            myCMD.Parameters["@is_ro"].Value = Is_RO;

            DataTable myDT = AccessSP.Table_SP(ConnectionString, "WO_Overview_ListJustOpenWOROs", myCMD);
            myCMD.Dispose();
            myCMD = null;

            return myDT;
        }
        public static DataTable TimeReport_ByItem_AllLogs(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCMD.Parameters["@wo_id"].Value = WO_Overview_ID;

            return AccessSP.Table_SP(ConnectionString, "WO_TimeWorkedByItem_Techs", myCMD);
        }
        /// <summary>
        /// Follows the same range rule as OnTheJobTraining. Both date strings are parsed, with
        /// their time dropped, only when UseDateRange is true; otherwise both bounds are DBNull and
        /// the strings may hold anything.
        /// </summary>
        public static DataTable TimeReport_ByDayForTechnician(string ConnectionString, long WO_Overview_ID, bool UseDateRange, string StartDate, string EndDate)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCMD.Parameters.Add("@use_range", SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // The range flag is sent even when it is false, so the procedure gets both the switch
            // and the DBNull bounds.
            myCMD.Parameters["@wo_id"].Value = WO_Overview_ID;
            myCMD.Parameters["@use_range"].Value = UseDateRange;

            if (UseDateRange == true)
            {
                myCMD.Parameters["@start_date"].Value = System.DateTime.Parse(StartDate).Date;
                myCMD.Parameters["@end_date"].Value = System.DateTime.Parse(EndDate).Date;
            }
            else
            {
                myCMD.Parameters["@start_date"].Value = System.DBNull.Value;
                myCMD.Parameters["@end_date"].Value = System.DBNull.Value;
            }

            return AccessSP.Table_SP(ConnectionString, "WO_TimeWorkedByDay_Techs", myCMD);
        }
        /// <summary>
        /// Returns a sorted DataView over the ATA_Reports_OnWOs results rather than a table. The
        /// ATA code and registration number are sent as given, even when they are empty.
        /// </summary>
        public static DataView ATA_Codes(string ConnectionString, string LocationID, string Optional_ATA_Code, string Optional_Reg_Number, string Optional_StartDate, string Optional_EndDate, bool SortByRegNumber)
        {
            System.Data.SqlClient.SqlCommand myCMD = new System.Data.SqlClient.SqlCommand();

            myCMD.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@ata_code", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@reg_number", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@date_from", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@date_to", System.Data.SqlDbType.DateTime, 8);

            myCMD.Parameters["@loc_id"].Value = LocationID;
            myCMD.Parameters["@ata_code"].Value = Optional_ATA_Code;
            myCMD.Parameters["@reg_number"].Value = Optional_Reg_Number;
            // An empty date string becomes DBNull. A non-empty one is assigned to the DateTime
            // parameter as text, so it is converted only when the command runs, and unconvertible
            // text fails then, not here.
            if (Optional_StartDate == "")
            {
                myCMD.Parameters["@date_from"].Value = System.DBNull.Value;
            }
            else
            {
                myCMD.Parameters["@date_from"].Value = Optional_StartDate;
            }
            if (Optional_EndDate == "")
            {
                myCMD.Parameters["@date_to"].Value = System.DBNull.Value;
            }
            else
            {
                myCMD.Parameters["@date_to"].Value = Optional_EndDate;
            }

            System.Data.DataTable myDT = AccessSP.Table_SP(ConnectionString, "ATA_Reports_OnWOs", myCMD);
            // Sorting happens on the view, not in SQL. With SortByRegNumber, rows order by
            // nnumber, then ATA code, then completion date; otherwise by ATA code, then date. The
            // table must contain the columns nnumber, ata_code and date_complete, or setting Sort
            // throws.
            System.Data.DataView myDV = new DataView(myDT);
            if (SortByRegNumber == true)
            {
                myDV.Sort = "nnumber ASC, ata_code ASC, date_complete ASC";
            }
            else
            {
                myDV.Sort = "ata_code ASC, date_complete ASC";
            }

            // Disposing the command does not affect the view or the table beneath it, and both go
            // back to the caller.
            myCMD.Dispose();
            myCMD = null;
            return myDV;
        }


        public static DataTable TimeReport_TechCost(string ConnectionString, long WO_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCMD.Parameters["@wo_id"].Value = WO_Overview_ID;

            System.Data.DataTable myDT = AccessSP.Table_SP(ConnectionString, "WO_Service_TechCost", myCMD);
            myCMD.Dispose();
            myCMD = null;
            return myDT;
        }
        /// <summary>
        /// Runs WO_Reports_TimeReport_Overrun with the overview id; its type is inferred.
        /// </summary>
        public static DataTable TimeReport_Overrun(string ConnectionString, long WO_Overview_ID)
        {
            System.Data.SqlClient.SqlCommand myCMD = new System.Data.SqlClient.SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_TimeReport_Overrun", myCMD);
        }
        /// <summary>
        /// Runs WO_Reports_AllPartKits for the overview id.
        /// </summary>
        public static DataTable AllPartKits(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            return AccessSP.Table_SP(ConnectionString, "WO_Reports_AllPartKits", myCMD);
        }
        /// <summary>
        /// Calls WO_Reports_AllPartsNeeded_v2 with the overview id alone. AllPartsNeeded_NotInStock
        /// and AllPartsNeeded_JustForItemNumber call the same procedure with more parameters, so a
        /// change to its parameter list affects all three methods.
        /// </summary>
        public static DataTable AllPartsNeeded(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_AllPartsNeeded_v2", myCMD); 
        }
		public static DataTable AllPartsNeeded_NotInStock(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand myCMD = new SqlCommand();

			// AddWithValue infers bigint for the long, int for 0 and bit for true. This call sends
			// item number 0 with @not_in_stock set, while AllPartsNeeded_JustForItemNumber sends a
			// real item number and no stock flag.
			myCMD.Parameters.AddWithValue("@wo_overview_id", WO_Overview_ID);
			myCMD.Parameters.AddWithValue("@item_num", 0);
			myCMD.Parameters.AddWithValue("@not_in_stock", true);
			
			return AccessSP.Table_SP(ConnectionString, "WO_Reports_AllPartsNeeded_v2", myCMD);
		}
        /// <summary>
        /// Runs WO_Reports_AllPartsOnOpenWOs for one location. The location id is the only filter.
        /// </summary>
        public static DataTable AllPartsOnOpenWorkOrders(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            myCMD.Parameters["@loc_id"].Value = LocationID;

            System.Data.DataTable myDT = AccessSP.Table_SP(ConnectionString, "WO_Reports_AllPartsOnOpenWOs", myCMD);
            myCMD.Dispose();
            myCMD = null;

            return myDT;
        }
        public static DataTable AllPartsNeeded_JustForItemNumber(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.AddWithValue("@wo_overview_id", WO_Overview_ID);
            myCMD.Parameters.AddWithValue("@item_num", ItemNumber);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_AllPartsNeeded_v2", myCMD);
        }

        public static DataTable PartsList(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_PartsList", myCMD);
        }
        /// <summary>
        /// Fetches the full parts list for the overview and keeps only the rows whose item_num
        /// matches.
        /// </summary>
        public static DataTable PartsList_JustItemNumber(string ConnectionString, long WO_Overview_ID, int ItemNumber)
        {
            DataTable myDT = PartsList(ConnectionString, WO_Overview_ID);

            DataView myDV = new DataView(myDT);

            // The number is quoted in the filter, so ItemNumber 3 yields item_num = '3'. DataView
            // converts the quoted text to the column's type for the comparison.
            myDV.RowFilter = "item_num = '" + ItemNumber.ToString() + "'";

            // MakeTable copies the filtered view into a new table. That is why the view and the
            // source table can be disposed before the result is returned.
            DataTable Result = CalvaTia.Data.MakeTableFromDataView.MakeTable(myDV);

            myDV.Dispose();
            myDV = null;

            myDT.Dispose();
            myDT = null;

            return Result;
        }
        /// <summary>
        /// Runs WO_Reports_OutstandingParts for the overview id.
        /// </summary>
        public static DataTable OutstandingParts(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_OutstandingParts", myCMD);
        }
        /// <summary>
        /// Despite its name, this method runs WO_Reports_PullTicket, not the AllPartsNeeded_v2
        /// procedure used by the other AllPartsNeeded methods.
        /// </summary>
        public static DataTable AllPartsNeeded_InStock(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_PullTicket", myCMD);
        }
        /// <summary>
        /// Runs WO_Reports_Tools for the overview id.
        /// </summary>
        public static DataTable Tools(string ConnectionString, long WO_Overview_ID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@wo_overview_id", WO_Overview_ID);

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_Tools", myCMD);
        }





        /// <summary>
        /// Runs WO_Reports_IndivTechLog for one technician and returns a view of the result. Both
        /// date strings are parsed on every call, whatever UseDateRange is, so they must always
        /// hold parseable dates; the flag only tells the procedure whether to use them.
        /// </summary>
        public static DataView TechnicianLogs_Individual(string ConnectionString, string Technician, bool UseDateRange, string StartDate, string EndDate, bool UseTimeRange, string StartTime, string EndTime, string ExtraCriteria, string CategoryOnly, bool OvertimeOnly, string NNumberOnly, bool ShowDiscrepInfo)
        {
            // "(Do All)" is the value meaning no work-order filter. It is turned into an empty
            // string so that the row filter at the end is skipped.
            if (ExtraCriteria == "(Do All)")
            {
                ExtraCriteria = "";
            }

            System.Data.SqlClient.SqlCommand myCMD = new System.Data.SqlClient.SqlCommand();

            // The name, category and registration number are declared as varchar(50). Longer
            // strings are not checked here before the command runs.
            myCMD.Parameters.Add("@tech_name", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@daterange_use", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@date_from", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@date_to", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@timerange_use", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@time_from", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@time_to", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@overtime_only", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@category", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@show_discrep_info", System.Data.SqlDbType.Bit, 1);

            System.Data.DataTable myDT;
            System.Data.DataView myDV;

            System.DateTime myFirstDate = System.DateTime.Parse(StartDate);

            System.DateTime mySecondDate = System.DateTime.Parse(EndDate);

            myCMD.Parameters["@date_from"].Value = myFirstDate.Date;
            myCMD.Parameters["@date_to"].Value = mySecondDate.Date;

            myCMD.Parameters["@tech_name"].Value = Technician;
            myCMD.Parameters["@daterange_use"].Value = UseDateRange;
            myCMD.Parameters["@timerange_use"].Value = UseTimeRange;
            myCMD.Parameters["@overtime_only"].Value = OvertimeOnly;
            myCMD.Parameters["@nnumber"].Value = NNumberOnly;
            myCMD.Parameters["@show_discrep_info"].Value = ShowDiscrepInfo;

            // Times are sent only when both strings are non-empty; otherwise both are DBNull, even
            // when UseTimeRange is true. Each time is rebuilt as its date in MM/dd/yyyy form, a
            // space and its long time. A bare 8:30 AM parses to today at 08:30, so under a US
            // culture it becomes today's date followed by 8:30:00 AM.
            if ((StartTime != "") && (EndTime != ""))
            {
                System.DateTime myFirstTime = System.DateTime.Parse(StartTime);
                StartTime = myFirstTime.ToString("MM/dd/yyyy") + " " + System.DateTime.Parse(StartTime).ToLongTimeString();

                System.DateTime mySecondTime = System.DateTime.Parse(EndTime);
                EndTime = mySecondTime.ToString("MM/dd/yyyy") + " " + System.DateTime.Parse(EndTime).ToLongTimeString();

                // The rebuilt text goes into the DateTime parameter as a string and is converted
                // when the command runs.
                myCMD.Parameters["@time_from"].Value = StartTime;
                myCMD.Parameters["@time_to"].Value = EndTime;
            }
            else
            {
                myCMD.Parameters["@time_from"].Value = System.DBNull.Value;
                myCMD.Parameters["@time_to"].Value = System.DBNull.Value;
            }

            // CategoryOnly is sent as given. An empty string reaches the procedure as an empty
            // varchar, not as a null.
            myCMD.Parameters["@category"].Value = CategoryOnly;

            myDT = AccessSP.Table_SP(ConnectionString, "WO_Reports_IndivTechLog", myCMD);
            myDV = new System.Data.DataView(myDT);

            // The work-order filter is applied on the view, not in the procedure. Single quotes
            // are doubled, so a work order 12'A appears as '12''A' inside the filter expression.
            if (ExtraCriteria != "")
            {
                myDV.RowFilter = "actual_work_order = '" + ExtraCriteria.Replace("'", "''") + "'";
            }

            return myDV;
        }
        /// <summary>
        /// Reuses TechnicianLogs_Individual with the same arguments and narrows its view to
        /// override rows only.
        /// </summary>
        public static DataView TechnicianLogs_Individual_JustOverrides(string ConnectionString, string Technician, bool UseDateRange, string StartDate, string EndDate, bool UseTimeRange, string StartTime, string EndTime, string ExtraCriteria, string CategoryOnly, bool OvertimeOnly, string NNumberOnly, bool ShowDiscrepInfo)
        {
            if (ExtraCriteria == "(Do All)")
            {
                ExtraCriteria = "";
            }

            System.Data.DataView myDV = TechnicianLogs_Individual(ConnectionString, Technician, UseDateRange, StartDate, EndDate, UseTimeRange, StartTime, EndTime, ExtraCriteria, CategoryOnly, OvertimeOnly, NNumberOnly, ShowDiscrepInfo);
            // Assigning RowFilter replaces the work-order filter that TechnicianLogs_Individual
            // already set, which is why that condition is appended again below. With ExtraCriteria
            // W1, the final filter is is_override = 1 AND actual_work_order = 'W1'.
            myDV.RowFilter = "is_override = 1";
            if (ExtraCriteria != "")
            {
                myDV.RowFilter = myDV.RowFilter + " AND actual_work_order = '" + ExtraCriteria.Replace("'", "''") + "'";
            }

            return myDV;
        }
        /// <summary>
        /// Runs WO_Reports_TechLogSummary for a location. Most parameters are added by value, so
        /// their SQL types are inferred: the reformatted dates and ExtraCriteria go as strings, and
        /// the flags go as bits.
        /// </summary>
        public static DataTable TechnicianLogs_Summary(string ConnectionString, string LocationID, bool UseDateRange, string StartDate, string EndDate, bool UseTimeRange, string StartTime, string EndTime, string ExtraCriteria, bool OvertimeOnly, string NNumberOnly)
        {
            if (ExtraCriteria == "(Do All)")
            {
                ExtraCriteria = "";
            }

            System.Data.SqlClient.SqlCommand myCMD = new System.Data.SqlClient.SqlCommand();

            myCMD.Parameters.Add("@loc_id", LocationID);
            myCMD.Parameters.Add("@daterange_use", UseDateRange);

            // The dates are always parsed, even when UseDateRange is false, and are rewritten as
            // MM/dd/yyyy text. Only these local copies change, so callers such as
            // TechnicianLogs_Summary_WithGeneratedAmount keep their original strings.
            System.DateTime myFirstDate = System.DateTime.Parse(StartDate);
            StartDate = myFirstDate.ToString("MM/dd/yyyy");
            System.DateTime mySecondDate = System.DateTime.Parse(EndDate);
            EndDate = mySecondDate.ToString("MM/dd/yyyy");

            // Any failure parsing either time, including an empty or null string, switches
            // UseTimeRange off instead of throwing, and both times then go as DBNull. If StartTime
            // parses but EndTime does not, StartTime has already been rewritten but is not sent.
            try
            {
                System.DateTime myFirstTime = System.DateTime.Parse(StartTime);
                StartTime = myFirstTime.ToString("MM/dd/yyyy") + " " + System.DateTime.Parse(StartTime).ToLongTimeString();

                System.DateTime mySecondTime = System.DateTime.Parse(EndTime);
                EndTime = mySecondTime.ToString("MM/dd/yyyy") + " " + System.DateTime.Parse(EndTime).ToLongTimeString();
            }
            catch (Exception)
            {
                UseTimeRange = false;
            }

            // These date strings are added by value, so they travel as text parameters, not as
            // typed DateTime values.
            myCMD.Parameters.Add("@date_from", StartDate);
            myCMD.Parameters.Add("@date_to", EndDate);
            myCMD.Parameters.Add("@timerange_use", UseTimeRange);
            myCMD.Parameters.Add("@time_from", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@time_to", System.Data.SqlDbType.DateTime, 8);

            if (UseTimeRange == true)
            {
                myCMD.Parameters["@time_from"].Value = StartTime;
                myCMD.Parameters["@time_to"].Value = EndTime;
            }
            else
            {
                myCMD.Parameters["@time_from"].Value = System.DBNull.Value;
                myCMD.Parameters["@time_to"].Value = System.DBNull.Value;
            }


            // ExtraCriteria, already cleared for "(Do All)", goes to the procedure as @work_order.
            // Unlike TechnicianLogs_Individual, no in-memory filter is applied here.
            myCMD.Parameters.Add("@work_order", ExtraCriteria);
            myCMD.Parameters.Add("@overtime_only", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);

            myCMD.Parameters["@nnumber"].Value = NNumberOnly;
            myCMD.Parameters["@overtime_only"].Value = OvertimeOnly;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_TechLogSummary", myCMD);
        }
        public static DataTable TechnicianLogs_Summary_WithWOBreakdown(string ConnectionString, string LocationID, bool UseDateRange, string StartDate, string EndDate, bool OvertimeOnly, bool GroupByWO)
        {

            System.Data.SqlClient.SqlCommand myCMD = new System.Data.SqlClient.SqlCommand();

            myCMD.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@daterange_use", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters.Add("@date_from", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@date_to", System.Data.SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@group_by_wo", System.Data.SqlDbType.Bit, 1);

            myCMD.Parameters["@loc_id"].Value = LocationID;
            myCMD.Parameters["@daterange_use"].Value = UseDateRange;

            // Both dates are parsed and stripped of their time on every call, even when
            // UseDateRange is false, so they must always be valid.
            myCMD.Parameters["@date_from"].Value = System.DateTime.Parse(StartDate).Date;
            myCMD.Parameters["@date_to"].Value = System.DateTime.Parse(EndDate).Date;

            myCMD.Parameters.Add("@overtime_only", System.Data.SqlDbType.Bit, 1);
            myCMD.Parameters["@overtime_only"].Value = OvertimeOnly;
            myCMD.Parameters["@group_by_wo"].Value = GroupByWO;

            return AccessSP.Table_SP(ConnectionString, "WO_Reports_TechLogSummary_ByWO", myCMD);
        }



        /// <summary>
        /// Takes the location summary, adds an amount_generated column, and fills it row by row.
        /// Each value is the sum of the Amount_Gen_Num column in that technician's individual log,
        /// fetched with the same filters. This costs one extra procedure call per summary row, so
        /// three technicians mean four calls in all.
        /// </summary>
        public static DataTable TechnicianLogs_Summary_WithGeneratedAmount(string ConnectionString, string LocationID, bool UseDateRange, string StartDate, string EndDate, bool UseTimeRange, string StartTime, string EndTime, string ExtraCriteria, string CategoryOnly, bool OvertimeOnly, string NNumberOnly)
        {
            // Copy() gives a separate table, so adding the column does not alter the table that
            // TechnicianLogs_Summary returned.
            DataTable WorkingDT = TechnicianLogs_Summary(ConnectionString, LocationID, UseDateRange, StartDate, EndDate, UseTimeRange, StartTime, EndTime, ExtraCriteria, OvertimeOnly, NNumberOnly).Copy();

            WorkingDT.Columns.Add("amount_generated", System.Type.GetType("System.Double"));

            System.Data.DataView myDV;
            // The total is reset at the top of each row's pass, so one technician's amounts never
            // carry into the next row.
            double TotalThisUser = 0;
            for (int i = 0; i < WorkingDT.Rows.Count; i++)
            {
                TotalThisUser = 0;
                // Each technician's log is fetched with ShowDiscrepInfo false and with the
                // caller's original date and time strings. The view already carries the
                // ExtraCriteria work-order filter, so only matching rows are summed. CategoryOnly
                // affects only this call, because the summary itself takes no category.
                myDV = TechnicianLogs_Individual(ConnectionString, WorkingDT.Rows[i]["tech_name"].ToString(), UseDateRange, StartDate, EndDate, UseTimeRange, StartTime, EndTime, ExtraCriteria, CategoryOnly, OvertimeOnly, NNumberOnly, false);
                for (int j = 0; j < myDV.Count; j++)
                {
                    // The explicit cast requires every Amount_Gen_Num value to be a boxed double;
                    // a DBNull or another numeric type throws InvalidCastException. For example,
                    // rows of 2.5 and 4.0 give 6.5 for that technician.
                    TotalThisUser += (double)myDV[j]["Amount_Gen_Num"];
                }
                WorkingDT.Rows[i]["amount_generated"] = TotalThisUser;
            }

            return WorkingDT;
        }
        /// <summary>
        /// Builds the generated-amount summary and keeps only the rows whose grouping column equals
        /// GroupName.
        /// </summary>
        public static DataTable TechnicianLogs_Summary_ForGroup(string ConnectionString, string LocationID, string GroupName, bool UseDateRange, string StartDate, string EndDate, bool UseTimeRange, string StartTime, string EndTime, string ExtraCriteria, string CategoryOnly, bool OvertimeOnly, string NNumberOnly)
        {
            DataView FullDV = new DataView(TechnicianLogs_Summary_WithGeneratedAmount(ConnectionString, LocationID, UseDateRange, StartDate, EndDate, UseTimeRange, StartTime, EndTime, ExtraCriteria, CategoryOnly, OvertimeOnly, NNumberOnly));

            // Single quotes in GroupName are doubled so the name can sit inside the quoted filter
            // literal.
            FullDV.RowFilter = "grouping = '" + GroupName.Replace("'", "''") + "'";

            return CalvaTia.Data.MakeTableFromDataView.MakeTable(FullDV);
        }

        /// <summary>
        /// Builds a one-row table for the FAA 8130 form. A type-specific setter, chosen by
        /// RepairOrder_Type, fills the row; afterwards the placeholders in the item13 remarks are
        /// replaced from the loaded records. If no repair order record is found, the setters are
        /// skipped: every column but item13 stays DBNull, and item13 ends up an empty string.
        /// </summary>
        public static System.Data.DataTable FAA8130_3(string ConnectionString, long WO_Overview_ID, int LocType, int Cyl_Or_Prop_Number, string UsingCompanyName, string FormName)
        {
            System.Data.DataTable Result = new System.Data.DataTable("FAA8130");

            // Most columns are strings. item14 and item19 are ints that hold the box codes set in
            // Set8130_SetCommonFields, and the two Boolean columns hold on/off flags.
            Result.Columns.Add("country", System.Type.GetType("System.String"));
            Result.Columns.Add("use_extrasignoff_remarks", System.Type.GetType("System.Boolean"));
            Result.Columns.Add("extrasignoff_remarks", System.Type.GetType("System.String"));
            Result.Columns.Add("item03", System.Type.GetType("System.String"));
            Result.Columns.Add("item04", System.Type.GetType("System.String"));
            Result.Columns.Add("item05", System.Type.GetType("System.String"));
            Result.Columns.Add("item06", System.Type.GetType("System.String"));
            Result.Columns.Add("item07", System.Type.GetType("System.String"));
            Result.Columns.Add("item08", System.Type.GetType("System.String"));
            Result.Columns.Add("item09", System.Type.GetType("System.String"));
            Result.Columns.Add("item10", System.Type.GetType("System.String"));
            Result.Columns.Add("item11", System.Type.GetType("System.String"));
            Result.Columns.Add("item12", System.Type.GetType("System.String"));
            Result.Columns.Add("item13", System.Type.GetType("System.String"));
            Result.Columns.Add("item14", System.Type.GetType("System.Int32"));
            Result.Columns.Add("item14_casabox3", System.Type.GetType("System.Boolean"));
            Result.Columns.Add("item16", System.Type.GetType("System.String"));
            Result.Columns.Add("item17", System.Type.GetType("System.String"));
            Result.Columns.Add("item18", System.Type.GetType("System.String"));
            Result.Columns.Add("item19", System.Type.GetType("System.Int32"));
            Result.Columns.Add("item21", System.Type.GetType("System.String"));
            Result.Columns.Add("item22", System.Type.GetType("System.String"));
            Result.Columns.Add("item23", System.Type.GetType("System.String"));

            System.Data.DataRow newDR = Result.NewRow();

            // Both records are loaded by the same overview id.
            RO_Info myRO = new RO_Info(ConnectionString, "");
            myRO.Load(WO_Overview_ID);

            // Overview is loaded even when no repair order is found, because the placeholder step
            // below reads myOv.PrimaryCustomer.
            Overview myOv = new Overview(ConnectionString, "");
            myOv.Load(WO_Overview_ID);

            if (myRO.DidFindRecord == true)
            {
                // Cylinder and Propeller receive Cyl_Or_Prop_Number to choose which serial to
                // print. Governor is always given 0. Any other type, including an empty one, is
                // treated as an accessory.
                switch (myRO.RepairOrder_Type)
                {
                    case "Cylinder":
                        Set8130_Cylinder(newDR, myOv, myRO, LocType, Cyl_Or_Prop_Number, UsingCompanyName, FormName);
                        break;
                    case "Propeller":
                        Set8130_Propeller(newDR, myOv, myRO, LocType, Cyl_Or_Prop_Number, UsingCompanyName, FormName);
                        break;
                    case "Governor":
                        Set8130_Governor(newDR, myOv, myRO, LocType, 0, UsingCompanyName, FormName);
                        break;
                    default:
                        Set8130_Accessory(newDR, myOv, myRO, LocType, UsingCompanyName, FormName);
                        break;
                }
            }


            // Placeholders are replaced in this order with ordinal, case-sensitive matching, after
            // Set8130_SetCommonFields has already run item13 through AfterMarkupTranslation. A
            // substituted value that itself contains a later token is replaced as well.
            string myResult_Remarks = newDR["item13"].ToString();
            myResult_Remarks = myResult_Remarks.Replace("[*ROCUSTOMER*]", myOv.PrimaryCustomer);
            myResult_Remarks = myResult_Remarks.Replace("[*FAAAUTHORIZATION*]", myRO.FAA_Authorization);
            myResult_Remarks = myResult_Remarks.Replace("[*LOCATION*]", myRO.Location);
            myResult_Remarks = myResult_Remarks.Replace("[*PO*]", myRO.WorkOrder_Number);
            myResult_Remarks = myResult_Remarks.Replace("[*REMOVEDFROM*]", myRO.Remove_From);
            myResult_Remarks = myResult_Remarks.Replace("[*RECEIVEDBY*]", myRO.Receive_By);
            myResult_Remarks = myResult_Remarks.Replace("[*INSPECTEDBY*]", myRO.Inspected_By);
            myResult_Remarks = myResult_Remarks.Replace("[*FINALAPPROVALBY*]", myRO.Final_Approval);
            myResult_Remarks = myResult_Remarks.Replace("[*FINALAPPROVALDATE*]", myRO.Final_Approve_Date);
            myResult_Remarks = myResult_Remarks.Replace("[*ACYEAR*]", myRO.AC_Year);
            myResult_Remarks = myResult_Remarks.Replace("[*ACMAKE*]", myRO.AC_Make);
            myResult_Remarks = myResult_Remarks.Replace("[*ACMODEL*]", myRO.AC_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*ACSERIAL*]", myRO.AC_Serial);
            myResult_Remarks = myResult_Remarks.Replace("[*ACNNUMBER*]", myRO.AC_RegNumber);
            myResult_Remarks = myResult_Remarks.Replace("[*STATUSWORK*]", myRO.Status_Work);
            // Some tokens share a source: NOTES and ACCESSORYNOTES both take Notes, both warranty
            // tokens take Warranty_Date, and the ENGINECYLINDER tokens reuse the Cyl fields.
            myResult_Remarks = myResult_Remarks.Replace("[*NOTES*]", myRO.Notes);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYUNIT*]", myRO.Accessory_Unit);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYMAKE*]", myRO.Accessory_Manufacturer);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYMODEL*]", myRO.Accessory_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYNOTES*]", myRO.Notes);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYPARTNUMBER*]", myRO.Accessory_PartNumber);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYREVISION*]", myRO.Accessory_Revision);
            myResult_Remarks = myResult_Remarks.Replace("[*ACCESSORYSERIAL*]", myRO.Accessory_SerialNumber);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERMAKE*]", myRO.Cyl_Make);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERMODEL*]", myRO.Cyl_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERREVISION*]", myRO.Cyl_Revision);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERWARRANTYDATE*]", myRO.Warranty_Date);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERPARTNUMBER*]", myRO.Cyl_PartNumber);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL1*]", myRO.Cyl_Serial1);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL2*]", myRO.Cyl_Serial2);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL3*]", myRO.Cyl_Serial3);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL4*]", myRO.Cyl_Serial4);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL5*]", myRO.Cyl_Serial5);
            myResult_Remarks = myResult_Remarks.Replace("[*CYLINDERSERIAL6*]", myRO.Cyl_Serial6);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEHORSEPOWER*]", myRO.Eng_HorsePower);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINETT*]", myRO.Eng_TT);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINETACH*]", myRO.Eng_Tach);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINETSO*]", myRO.Eng_TSO);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEHOBBS*]", myRO.Eng_Hobbs);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEMAKE*]", myRO.Eng_Make);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEMODEL*]", myRO.Eng_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINESERIAL*]", myRO.Eng_Serial);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEREVISION*]", myRO.Eng_Revision);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINEWARRANTYDATE*]", myRO.Warranty_Date);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERMAKE*]", myRO.Cyl_Make);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERMODEL*]", myRO.Cyl_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL1*]", myRO.Cyl_Serial1);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL2*]", myRO.Cyl_Serial2);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL3*]", myRO.Cyl_Serial3);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL4*]", myRO.Cyl_Serial4);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL5*]", myRO.Cyl_Serial5);
            myResult_Remarks = myResult_Remarks.Replace("[*ENGINECYLINDERSERIAL6*]", myRO.Cyl_Serial6);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPMAKE*]", myRO.Prop_Make);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPHUBMODEL*]", myRO.Prop_Hub_Model);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPHUBSERIAL*]", myRO.Prop_Hub_SerialNumber);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPREVISION*]", myRO.Prop_Revision);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLADEMODEL*]", myRO.Prop_Blade_Model);
            // Token spellings such as [*PROPBLAKESERIAL1*] must appear exactly this way in the
            // remarks text for a replacement to happen.
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL1*]", myRO.Prop_Blade_Serial1);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL2*]", myRO.Prop_Blade_Serial2);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL3*]", myRO.Prop_Blade_Serial3);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL4*]", myRO.Prop_Blade_Serial4);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL5*]", myRO.Prop_Blade_Serial5);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPBLAKESERIAL6*]", myRO.Prop_Blade_Serial6);
            myResult_Remarks = myResult_Remarks.Replace("[*PROPPARTNUMBER*]", myRO.Prop_PartNumber);


            // The row is added only after item13 is final, so the table always holds exactly one
            // row, whether or not a record was found.
            newDR["item13"] = myResult_Remarks;

            Result.Rows.Add(newDR);

            return Result;
        }



        /// <summary>
        /// Builds the block 4 company text for the form. The prefix "Certified Repair Station No. "
        /// is passed on unless the location's RO__No_RepairStations_on_8130s option is true. Three
        /// display flags are read from the first Report_Renames row.
        /// </summary>
        private static string Set8130_GetCompanyInfo(Overview myOv, string UsingCompanyName)
        {
            string MyResult = "";

            if (LanraRel.Config.Options.RO__No_RepairStations_on_8130s(myOv.ConnString, myOv.LocationID) == false)
            {
                MyResult = "Certified Repair Station No. ";
            }

            bool RenameGet_ShowPhoneAndEmail = false;
            bool RenameGet_ShipAddress = false;
            bool RenameGet_ShowPhoneAndEmailAfterZip = false;

			// Each flag is converted on its own, so a missing column or a non-Boolean value leaves
			// just that flag false. A failing query, or an empty Report_Renames table, leaves all
			// three flags false.
			try
			{
				System.Data.DataTable RenameDT = CalvaTia.Data.AccessSP.Manual_Query_DataSet(myOv.ConnString, "SELECT TOP 1 faa8130_block4_phoneAndEmail, faa8130_block4_phoneAndEmailAfterZip, faa8130_block4_shipAddress FROM Report_Renames", null).Tables[0];
				if (RenameDT.Rows.Count > 0)
				{
					System.Data.DataRow RenameDR = RenameDT.Rows[0];
					try
					{
						RenameGet_ShipAddress = System.Convert.ToBoolean(RenameDR["faa8130_block4_shipAddress"]);
					}
					catch (Exception) { /*ignore*/	}
					try
					{
						RenameGet_ShowPhoneAndEmail = System.Convert.ToBoolean(RenameDR["faa8130_block4_phoneAndEmail"]);
					}
					catch (Exception) { /* ignore */	}
					try
					{
						RenameGet_ShowPhoneAndEmailAfterZip = System.Convert.ToBoolean(RenameDR["faa8130_block4_phoneAndEmailAfterZip"]);
					}
					catch (Exception) { /*ignore*/ }
				}
			}
			catch (Exception) { /* ignore */ }

            // The names are compared ignoring case. When they match, the overview's own
            // CompanyName is passed, so its stored spelling is used; otherwise UsingCompanyName is
            // passed. All other arguments are the same in both calls.
            if (UsingCompanyName.ToLower() != myOv.CompanyName.ToLower())
            {
                return LanraRel.Config.CompanyInfo.GetAddressInfo(myOv.ConnString, UsingCompanyName, myOv.LocationID, RenameGet_ShipAddress, MyResult, RenameGet_ShowPhoneAndEmail, RenameGet_ShowPhoneAndEmailAfterZip);
            }
            else
            {
                return LanraRel.Config.CompanyInfo.GetAddressInfo(myOv.ConnString, myOv.CompanyName, myOv.LocationID, RenameGet_ShipAddress, MyResult, RenameGet_ShowPhoneAndEmail, RenameGet_ShowPhoneAndEmailAfterZip);
            }
        }

        /// <summary>
        /// Fills every column the four type setters share, and must run before they set item07,
        /// item08 and item11. It may switch the thread culture for date formatting and puts the
        /// saved culture back at the end.
        /// </summary>
        private static void Set8130_SetCommonFields(System.Data.DataRow dr, Overview myOv, RO_Info myRO, int LocType, string UsingCompanyName, string FormName)
        {
            bool ProXL_Version = LanraRel.Config.VersionPermissions.IsProXL_Version(myOv.ConnString);

            // RSNType is 2 for a ProXL installation with a location, 1 for a location without
            // ProXL, and 0 whenever LocationID is empty. It feeds only GetCompanyInformation,
            // which supplies the country.
            int RSNType = 0;
            if (ProXL_Version == true && myOv.LocationID != "")
            {
                RSNType = 2;
            }
            else if (myOv.LocationID != "")
            {
                RSNType = 1;
            }
            else
            {
                RSNType = 0;
            }

            LanraRel.Config.CompanyInformation myCompanyInfo = LanraRel.Config.CompanyInfo.GetCompanyInformation(myOv.ConnString, UsingCompanyName, RSNType, myOv.LocationID, false);
            dr["country"] = myCompanyInfo.Country;


            // Two settings decide whether dates print with month names: one applies to all forms,
            // and one applies only to 8130 forms.
            bool UseMonthName_AllForms = LanraRel.Config.Options_All.UseMonthNameWhenPossible(myOv.ConnString);
            bool UseMonthName_Only8130 = LanraRel.Config.Options_All.FAA8130__UseMonthDDYYYY(myOv.ConnString);

            // PrintingCulture saves the current culture's LCID so the last line of this method can
            // restore it.
            int PrintingCulture = System.Globalization.CultureInfo.CurrentCulture.LCID;
            // A FormName containing 8130 always uses the all-forms month style; any other form
            // keeps the UseMonthNameWhenPossible setting. IndexOf here is case-sensitive and uses
            // the current culture's string comparison.
            if (FormName.IndexOf("8130") == -1)
            {
                UseMonthName_Only8130 = false;
            }
            if (FormName.IndexOf("8130") != -1)
            {
                //Its a 8130!
                UseMonthName_Only8130 = false;
                UseMonthName_AllForms = true;
            }

            // Switching to LCID 1033, US English, makes the MMM month abbreviations in later
            // formatting English. The culture set here also governs any DateTime.Parse call made
            // before it is restored.
            if (UseMonthName_AllForms == true || UseMonthName_Only8130 == true)
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(1033);
            }


            // Columns are filled from the repair order, the company text and the work order
            // number; item06 is always the text 1.
            dr["item03"] = myRO.TrackingNumber;
            dr["item04"] = Set8130_GetCompanyInfo(myOv, UsingCompanyName);
            dr["item05"] = myOv.WorkOrderNumber;
            dr["item06"] = "1";

            // An empty eligibility prints as N/A, and an empty 8130 quantity prints as 1.
            // Non-empty values pass through unchanged.
            if (myRO.Print_Eligibility == "")
            {
                dr["item09"] = "N/A";
            }
            else
            {
                dr["item09"] = myRO.Print_Eligibility;
            }
            dr["item10"] = ((myRO.FAA8130_Qty == "") ? "1" : myRO.FAA8130_Qty);

            dr["item12"] = myRO.Status_Work;
            // When the overview has no completion date, today's short date in the active culture
            // is handed to the remarks formatting instead.
            string DateCompleted_ToUseInFormatting = System.DateTime.Now.ToShortDateString();
            if (myOv.Date_Completed != "")
            {
                DateCompleted_ToUseInFormatting = myOv.Date_Completed;
            }
            // item13 and the extra remarks go through AfterMarkupTranslation with the same
            // arguments, apart from the source text. FAA8130_3 later replaces its own bracket
            // tokens in item13 only.
            dr["item13"] = LanraRel.Config.Instructions.AfterMarkupTranslation(myOv.ConnString, LocType, myOv.LocationID, UsingCompanyName, myRO.Print_Remarks, myOv.WorkOrderNumber, "", "", true, false, DateCompleted_ToUseInFormatting);
            dr["item16"] = myRO.FAA_Authorization;
            // item21 first gets the company's RSN for this location type. A non-empty value from
            // GetOnlyProperRSNNumber for this form name then takes its place.
            dr["item21"] = LanraRel.Config.CompanyInfo.GetRSNNumberForCompany(myOv.ConnString, UsingCompanyName, LocType, myOv.LocationID);

            string OptRSN = LanraRel.Config.CompanyInfo.GetOnlyProperRSNNumber(myOv.ConnString, myOv.LocationID, UsingCompanyName, FormName);
            if (OptRSN != "")
            {
                dr["item21"] = OptRSN;
            }

            dr["use_extrasignoff_remarks"] = myRO.Print_ExtraRemarks_Use;
            // In the extra remarks, [*Name*] is replaced by Print_Name after the markup
            // translation.
            dr["extrasignoff_remarks"] = LanraRel.Config.Instructions.AfterMarkupTranslation(myOv.ConnString, LocType, myOv.LocationID, UsingCompanyName, myRO.Print_ExtraRemarks, myOv.WorkOrderNumber, "", "", true, false, DateCompleted_ToUseInFormatting).Replace("[*Name*]", myRO.Print_Name);

            // item14 is a code: 1 for design approved, 2 for not approved, and 0 for neither. If
            // both flags are set, 1 wins because it is tested first.
            if (myRO.Design_Approved == true)
            {
                dr["item14"] = 1;
            }
            else if (myRO.Design_NotApproved == true)
            {
                dr["item14"] = 2;
            }
            else
            {
                dr["item14"] = 0;
            }

			// item14_casabox3 mirrors CASA_ReturnToService directly, whatever the form name.
			if (myRO.CASA_ReturnToService == true)
			{
				dr["item14_casabox3"] = true;
			}
			else
			{
				dr["item14_casabox3"] = false;
			}

            dr["item17"] = "";
            dr["item18"] = "";
            // The name and date for the design block print only when one of the design flags is
            // set. The date additionally needs Print_Date_Use.
            if (myRO.Design_Approved == true || myRO.Design_NotApproved == true)
            {
                dr["item17"] = myRO.Print_Name;
                if (myRO.Print_Date_Use == true)
                {
                    if (myRO.Print_Date != "" && UseMonthName_Only8130 == true)
                    {
                        dr["item18"] = System.DateTime.Parse(myRO.Print_Date).ToString("MMM dd yyyy");
                    }
                    else if (myRO.Print_Date != "" && UseMonthName_AllForms == true)
                    {
                        // In the month style, the date is reformatted as day, abbreviated month
                        // and year, then lowercased, so the month prints in small letters. An
                        // empty Print_Date skips this branch and prints as empty text. A non-empty
                        // date that doesn't parse throws.
                        dr["item18"] = System.DateTime.Parse(myRO.Print_Date).ToString("dd MMM yyyy").ToLower();
                    }
                    else
                    {
                        dr["item18"] = myRO.Print_Date;
                    }
                }
            }

            // item19 encodes the return-to-service boxes: 3 when both flags are set, 1 for
            // Return_To_Service only, 2 for the other-regulation flag only, and 0 for neither.
            if (myRO.Return_To_Service == true && myRO.Return_To_Service_OtherRegulation == true)
            {
                dr["item19"] = 3;
            }
            else if (myRO.Return_To_Service == true)
            {
                dr["item19"] = 1;
            }
            else if (myRO.Return_To_Service_OtherRegulation == true)
            {
                dr["item19"] = 2;
            }
            else
            {
                dr["item19"] = 0;
            }

            dr["item22"] = "";
            dr["item23"] = "";
            // The signer block prints for either return-to-service flag. It also prints when the
            // form name contains casa, in any letter case, and the CASA flag is set. Unlike
            // item18, the date here does not depend on Print_Date_Use.
            if (myRO.Return_To_Service == true || myRO.Return_To_Service_OtherRegulation == true || (FormName.ToLower().IndexOf("casa") != -1 && myRO.CASA_ReturnToService == true))
            {
                dr["item22"] = myRO.Print_Name;
                if (myRO.Print_Date != "" && UseMonthName_Only8130 == true)
                {
                    dr["item23"] = System.DateTime.Parse(myRO.Print_Date).ToString("MMM dd yyyy");
                }
                else if (myRO.Print_Date != "" && UseMonthName_AllForms == true)
                {
                    dr["item23"] = System.DateTime.Parse(myRO.Print_Date).ToString("dd MMM yyyy").ToLower();
                }
                else
                {
                    dr["item23"] = myRO.Print_Date;
                }
            }

            // Restores the culture saved at the start; this runs even when the culture was never
            // changed.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(PrintingCulture);
        }
        /// <summary>
        /// Fills the common fields first, then sets the accessory unit, part number and serial into
        /// the form's description, part and serial items.
        /// </summary>
        private static void Set8130_Accessory(System.Data.DataRow dr, Overview myOv, RO_Info myRO, int LocType, string UsingCompanyName, string FormName)
        {
            Set8130_SetCommonFields(dr, myOv, myRO, LocType, UsingCompanyName, FormName);


            dr["item07"] = myRO.Accessory_Unit;

            bool UseModelInDescrip = false;
            // When the first Report_Renames row has faa8130_model_in_descrip true, a Model line is
            // added to the description through AddLineToString. Any failure in the query or the
            // formatting leaves item07 holding the unit alone.
            try
            {
                UseModelInDescrip = CalvaTia.Data.AccessSP.Manual_Query_Boolean(myOv.ConnString, "SELECT TOP 1 faa8130_model_in_descrip FROM Report_Renames", null);
                if (UseModelInDescrip == true)
                {
                    dr["item07"] = CalvaTia.Formatting.Formatting.AddLineToString(dr["item07"].ToString(), "Model: " + myRO.Accessory_Model);
                }
            }
            catch (Exception) {/*Ignore*/}

            dr["item08"] = myRO.Accessory_PartNumber;
            dr["item11"] = myRO.Accessory_SerialNumber;
        }
        /// <summary>
        /// After the common fields, item07 gets the cylinder model and item08 the part number.
        /// </summary>
        private static void Set8130_Cylinder(System.Data.DataRow dr, Overview myOv, RO_Info myRO, int LocType, int CylinderNumber, string UsingCompanyName, string FormName)
        {
            Set8130_SetCommonFields(dr, myOv, myRO, LocType, UsingCompanyName, FormName);


            dr["item07"] = myRO.Cyl_Model;
            dr["item08"] = myRO.Cyl_PartNumber;

            // CylinderNumber 1 to 6 picks that serial for item11. Any other number, including 0 or
            // -1, falls back to serial 1.
            switch (CylinderNumber)
            {
                case 1:
                    dr["item11"] = myRO.Cyl_Serial1;
                    break;
                case 2:
                    dr["item11"] = myRO.Cyl_Serial2;
                    break;
                case 3:
                    dr["item11"] = myRO.Cyl_Serial3;
                    break;
                case 4:
                    dr["item11"] = myRO.Cyl_Serial4;
                    break;
                case 5:
                    dr["item11"] = myRO.Cyl_Serial5;
                    break;
                case 6:
                    dr["item11"] = myRO.Cyl_Serial6;
                    break;
                default:
                    dr["item11"] = myRO.Cyl_Serial1;
                    break;
            }
        }
        /// <summary>
        /// After the common fields, item07 gets the propeller make.
        /// </summary>
        private static void Set8130_Propeller(System.Data.DataRow dr, Overview myOv, RO_Info myRO, int LocType, int BladeNumber, string UsingCompanyName, string FormName)
        {
            Set8130_SetCommonFields(dr, myOv, myRO, LocType, UsingCompanyName, FormName);


            dr["item07"] = myRO.Prop_Make;
            // item08 lists the prop make, hub model and blade model on three lines, separated by
            // CR LF.
            dr["item08"] = "Prop: " + myRO.Prop_Make + "\r\nHub: " + myRO.Prop_Hub_Model + "\r\nBlade: " + myRO.Prop_Blade_Model;

            // Blade serials 2 to 6 are added through AddToLine with a comma separator, and only
            // when they are non-empty. Serial 1 always follows "Blade: ", even when it is empty.
            string Temp = "Blade: " + myRO.Prop_Blade_Serial1;
            if (myRO.Prop_Blade_Serial2 != "")
            {
                Temp = CalvaTia.Formatting.Formatting.AddToLine(Temp, myRO.Prop_Blade_Serial2, ", ");
            }
            if (myRO.Prop_Blade_Serial3 != "")
            {
                Temp = CalvaTia.Formatting.Formatting.AddToLine(Temp, myRO.Prop_Blade_Serial3, ", ");
            }
            if (myRO.Prop_Blade_Serial4 != "")
            {
                Temp = CalvaTia.Formatting.Formatting.AddToLine(Temp, myRO.Prop_Blade_Serial4, ", ");
            }
            if (myRO.Prop_Blade_Serial5 != "")
            {
                Temp = CalvaTia.Formatting.Formatting.AddToLine(Temp, myRO.Prop_Blade_Serial5, ", ");
            }
            if (myRO.Prop_Blade_Serial6 != "")
            {
                Temp = CalvaTia.Formatting.Formatting.AddToLine(Temp, myRO.Prop_Blade_Serial6, ", ");
            }

            // The hub serial is placed on its own line after all the blade serials.
            Temp = Temp + "\r\nHub: " + myRO.Prop_Hub_SerialNumber;

            dr["item11"] = Temp;

        }

        /// <summary>
        /// A governor is described from the propeller fields: the make in item07, the hub model
        /// labelled Model, and the hub serial labelled Serial.
        /// </summary>
        private static void Set8130_Governor(System.Data.DataRow dr, Overview myOv, RO_Info myRO, int LocType, int BladeNumber, string UsingCompanyName, string FormName)
        {
            Set8130_SetCommonFields(dr, myOv, myRO, LocType, UsingCompanyName, FormName);


            dr["item07"] = myRO.Prop_Make;
            dr["item08"] = "Model: " + myRO.Prop_Hub_Model;
            dr["item11"] = "Serial: " + myRO.Prop_Hub_SerialNumber;

        }




        public static System.Data.DataTable RO_TagPrinting(string ConnectionString, long WO_Overview_ID, int SerialToPrint)
        {
            System.Data.DataTable Result = new System.Data.DataTable("RO_Tag");

            Result.Columns.Add("line1", System.Type.GetType("System.String"));
            Result.Columns.Add("line2", System.Type.GetType("System.String"));
            Result.Columns.Add("line3", System.Type.GetType("System.String"));
            Result.Columns.Add("line4", System.Type.GetType("System.String"));
            Result.Columns.Add("line5", System.Type.GetType("System.String"));
            Result.Columns.Add("line6", System.Type.GetType("System.String"));
            Result.Columns.Add("line7", System.Type.GetType("System.String"));
            Result.Columns.Add("line8", System.Type.GetType("System.String"));


            // Index 0 holds the company name and index 1 the location id.
            string[] myComp_LocIDs = Overview.GetCompanyNameAndLocation(ConnectionString, WO_Overview_ID);
            string CompanyName = myComp_LocIDs[0];

            string CompanyInfo_Phone = "";
            string CompanyInfo_Webpage = "";
            string CompanyInfo_Fax = "";
            string CompanyInfo_Faa = "";
            string CompanyInfo_Customer_Primary_Phone = "";

            string[] Lines = new string[8];

            // The main company's phone, webpage and FAA number are read first. The fax variable is
            // never filled.
            LanraRel.Config.CompanyInfo myCI = new LanraRel.Config.CompanyInfo(ConnectionString);
            myCI.Load();

            CompanyInfo_Phone = myCI.Phone;
            CompanyInfo_Webpage = myCI.Webpage;
            CompanyInfo_Faa = myCI.Faa;
            myCI.DisposeEverything();
            myCI = null;

            // With a location id, the location's FAA number and phone replace the company's, while
            // the company webpage is kept.
            if (myComp_LocIDs[1] != "")
            {
                LanraRel.Config.Company_MLocations myML = new LanraRel.Config.Company_MLocations(ConnectionString);
                myML.Load(myComp_LocIDs[1]);

                CompanyInfo_Faa = myML.Faa;
                CompanyInfo_Phone = myML.Phone;
                myML.DisposeEverything();
                myML = null;
            }

            Overview myOv = new Overview(ConnectionString, "");
            myOv.Load(WO_Overview_ID);

            RO_Info myRO = new RO_Info(ConnectionString, "");
            myRO.Load(WO_Overview_ID);

            // The serial bounds are set per branch below. SerialToPrint -1 means every cylinder
            // from 1 to 6; any other value prints only that one.
            int StartingSerial = 0;
            int EndingSerial = 0;

            if (myRO.DidFindRecord == true)
            {
                /* FIRST LINE */
                Lines[0] = CompanyName;
                // Lines[i] fills column line(i+1) through RO_TagPrinting_SetBasicInfo. This entry
                // joins the RSN number, phone and webpage, each added only when non-empty.
                Lines[1] = "";
                if (CompanyInfo_Faa != "")
                {
                    Lines[1] = CalvaTia.Formatting.Formatting.AddToLine(Lines[1], "RSN No. " + CompanyInfo_Faa);
                }
                if (CompanyInfo_Phone != "")
                {
                    Lines[1] = CalvaTia.Formatting.Formatting.AddToLine(Lines[1], CompanyInfo_Phone, " · ");
                }
                if (CompanyInfo_Webpage != "")
                {
                    Lines[1] = CalvaTia.Formatting.Formatting.AddToLine(Lines[1], CompanyInfo_Webpage, " · ");
                }

                /* SECOND LINE */
                Lines[2] = "R/O No. " + myOv.WorkOrderNumber;
                // The date shown beside the R/O number is the completion date, or today's short
                // date if none is set.
                if (myOv.Date_Completed == "")
                {
                    Lines[2] = CalvaTia.Formatting.Formatting.AddToLine(Lines[2], " (" + System.DateTime.Now.ToShortDateString() + ")");
                }
                else
                {
                    Lines[2] = CalvaTia.Formatting.Formatting.AddToLine(Lines[2], " (" + myOv.Date_Completed + ")");
                }
                if (myRO.WorkOrder_Number != "")
                {
                    Lines[2] = CalvaTia.Formatting.Formatting.AddToLine(Lines[2], "W/O " + myRO.WorkOrder_Number, " · ");
                }

                Lines[3] = "";
                Lines[4] = "";

                /* ITEM INFO LINES */
                Lines[5] = myOv.PrimaryCustomer;
                CompanyInfo_Customer_Primary_Phone = LanraRel.Records.Customers.Customer.GetOnePhoneNumber(ConnectionString, myOv.PrimaryCustomer);
                if (CompanyInfo_Customer_Primary_Phone != "")
                {
                    Lines[5] = CalvaTia.Formatting.Formatting.AddToLine(Lines[5], CompanyInfo_Customer_Primary_Phone, " · ");
                }
                if (myRO.AC_RegNumber == "")
                {
                    Lines[6] = "";
                }
                else
                {
                    Lines[6] = "A/C Reg. No. " + myRO.AC_RegNumber;
                }

                Lines[7] = "";


                // Accessory, and any type that RO_Info.Is_Extra accepts, produce exactly one row.
                if (myRO.RepairOrder_Type == "Accessory" || (RO_Info.Is_Extra(ConnectionString, myRO.RepairOrder_Type) == true))
                {
                    System.Data.DataRow newDR = Result.NewRow();

                    CompanyInfo_Customer_Primary_Phone = "";
                    if (myRO.Accessory_PartNumber != "")
                    {
                        CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Acc. P/N " + myRO.Accessory_PartNumber, " · ");
                    }
                    if (myRO.Accessory_SerialNumber != "")
                    {
                        CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Serial " + myRO.Accessory_SerialNumber, " · ");
                    }
                    if (myRO.Accessory_Model != "")
                    {
                        CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Model " + myRO.Accessory_Model, " · ");
                    }

                    Lines[3] = CompanyInfo_Customer_Primary_Phone;


                    CompanyInfo_Customer_Primary_Phone = "";
                    if (myRO.Remove_From != "")
                    {
                        CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "From " + myRO.Remove_From, ", ");
                    }

                    Lines[4] = CompanyInfo_Customer_Primary_Phone;

                    RO_TagPrinting_SetBasicInfo(newDR, Lines);
                    Result.Rows.Add(newDR);

                }
                else if (myRO.RepairOrder_Type == "Cylinder")
                {
                    // A row is added only for a number whose serial is non-empty, so six slots
                    // holding three serials give three rows.
                    if (SerialToPrint == -1)
                    {
                        StartingSerial = 1;
                        EndingSerial = 6;
                    }
                    else
                    {
                        StartingSerial = SerialToPrint;
                        EndingSerial = SerialToPrint;
                    }

                    for (int i = StartingSerial; i <= EndingSerial; i++)
                    {
                        if (myRO.Cyl_Serial_Get(i) != "")
                        {
                            System.Data.DataRow newDR = Result.NewRow();

                            Lines[3] = "";
                            Lines[4] = "";

                            CompanyInfo_Customer_Primary_Phone = "";
                            CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Cyl #" + i.ToString(), " · ");
                            if (myRO.Cyl_Make != "")
                            {
                                CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Make " + myRO.Cyl_Make, " · ");
                            }
                            if (myRO.Cyl_Serial_Get(i) != "")
                            {
                                CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "SN " + myRO.Cyl_Serial_Get(i), " · ");
                            }
                            if (myRO.Cyl_Model != "")
                            {
                                CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Model " + myRO.Cyl_Model, " · ");
                            }

                            Lines[3] = CompanyInfo_Customer_Primary_Phone;
                            CompanyInfo_Customer_Primary_Phone = "";

                            if (myRO.Remove_From != "")
                            {
                                CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "From " + myRO.Remove_From, " · ");
                            }

                            Lines[4] = CompanyInfo_Customer_Primary_Phone;
                            RO_TagPrinting_SetBasicInfo(newDR, Lines);
                            Result.Rows.Add(newDR);
                        }
                    }
                }
                else if (myRO.RepairOrder_Type  == "Engine")
				{
					if (SerialToPrint == -1)
					{
						StartingSerial = 1;
						EndingSerial = 6;
					}
					else
					{
						StartingSerial = SerialToPrint;
						EndingSerial = SerialToPrint;
					}

					for (int i = StartingSerial; i <= EndingSerial; i++)
					{
						if (myRO.Cyl_Serial_Get(i) != "")
						{
							System.Data.DataRow newDR = Result.NewRow();

							Lines[3] = "";
							Lines[4] = "";

							CompanyInfo_Customer_Primary_Phone = "";
							if (myRO.Eng_Make != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Eng. Make " + myRO.Eng_Make, " · ");
							}
							if (myRO.Eng_Serial != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "SN " + myRO.Eng_Serial, " · ");
							}
							if (myRO.Eng_Model != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Model " + myRO.Eng_Model, " · ");
							}

							Lines[3] = CompanyInfo_Customer_Primary_Phone;
							CompanyInfo_Customer_Primary_Phone = "";

							CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Cyl #" + i.ToString(), " · ");
							if (myRO.Cyl_Serial_Get(i) != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Cyl. SN " + myRO.Cyl_Serial_Get(i), " · ");
							}

							if (myRO.Remove_From != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "From " + myRO.Remove_From, " · ");
							}

							Lines[4] = CompanyInfo_Customer_Primary_Phone;
							RO_TagPrinting_SetBasicInfo(newDR, Lines);
							Result.Rows.Add(newDR);
						}
					}
                }
				else if (myRO.RepairOrder_Type == "Governor")
				{
					System.Data.DataRow newDR = Result.NewRow();

					CompanyInfo_Customer_Primary_Phone = "";
					if (myRO.Prop_PartNumber != "")
					{
						CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Gov. P/N " + myRO.Prop_PartNumber, " · ");
					}
					if (myRO.Prop_Hub_SerialNumber != "")
					{
						CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "SN " + myRO.Prop_Hub_SerialNumber, " · ");
					}
					if (myRO.Prop_Hub_Model != "")
					{
						CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Model " + myRO.Prop_Hub_Model, " · ");
					}

					Lines[3] = CompanyInfo_Customer_Primary_Phone;


					CompanyInfo_Customer_Primary_Phone = "";
					if (myRO.Remove_From != "")
					{
						CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "From " + myRO.Remove_From, " · ");
					}

					Lines[4] = CompanyInfo_Customer_Primary_Phone;

					RO_TagPrinting_SetBasicInfo(newDR, Lines);
					Result.Rows.Add(newDR);

				}
				else if (myRO.RepairOrder_Type == "Propeller")
				{
					if (SerialToPrint == -1)
					{
						StartingSerial = 1;
						EndingSerial = 6;
					}
					else
					{
						StartingSerial = SerialToPrint;
						EndingSerial = SerialToPrint;
					}

					for (int i = StartingSerial; i <= EndingSerial; i++)
					{
						if (myRO.Cyl_Serial_Get(i) != "")
						{
							System.Data.DataRow newDR = Result.NewRow();

							Lines[3] = "";
							Lines[4] = "";

							CompanyInfo_Customer_Primary_Phone = "";
							if (myRO.Prop_PartNumber != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Prop PN " + myRO.Prop_PartNumber, " · ");
							}
							if (myRO.Prop_Hub_SerialNumber != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Hub SN " + myRO.Prop_Hub_SerialNumber, " · ");
							}
							if (myRO.Prop_Hub_Model != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Hub Model " + myRO.Prop_Hub_Model, " · ");
							}

							Lines[3] = CompanyInfo_Customer_Primary_Phone;
							CompanyInfo_Customer_Primary_Phone = "";

							CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Cyl #: " + i.ToString(), " · ");
							if (myRO.Cyl_Serial_Get(i) != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "Cyl. SN " + myRO.Cyl_Serial_Get(i), " · ");
							}

							if (myRO.Remove_From != "")
							{
								CompanyInfo_Customer_Primary_Phone = CalvaTia.Formatting.Formatting.AddToLine(CompanyInfo_Customer_Primary_Phone, "From " + myRO.Remove_From, " · ");
							}

							Lines[4] = CompanyInfo_Customer_Primary_Phone;
							RO_TagPrinting_SetBasicInfo(newDR, Lines);
							Result.Rows.Add(newDR);
						}
					}
				}
            }


            // The loaded records are released before returning; the rows already hold the text
            // they need.
            myOv.DisposeEverything();
            myOv = null;
            myRO.DisposeEverything();
            myRO = null;

            return Result;
        }
        /// <summary>
        /// Copies the first eight entries of lines into line1 through line8. The array must have at
        /// least eight entries.
        /// </summary>
        private static void RO_TagPrinting_SetBasicInfo(System.Data.DataRow dr, string[] lines)
        {
            dr["line1"] = lines[0];
            dr["line2"] = lines[1];
            dr["line3"] = lines[2];
            dr["line4"] = lines[3];
            dr["line5"] = lines[4];
            dr["line6"] = lines[5];
            dr["line7"] = lines[6];
            dr["line8"] = lines[7];
        }

        /// <summary>
        /// Returns the whole DataSet from WO_TechExperienceLists for one location, then disposes
        /// the command.
        /// </summary>
        public static System.Data.DataSet Technician_Experience_SupportLists(string ConnectionString, string LocationID)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            myCMD.Parameters["@loc_id"].Value = LocationID;

            System.Data.DataSet Result = AccessSP.DataSet_SP(ConnectionString, "WO_TechExperienceLists", myCMD);

            myCMD.Dispose();
            myCMD = null;

            return Result;
        }

        /// <summary>
        /// e.Date_From and e.Date_To are sent as dates when both are given. If either one is
        /// empty, both are sent as null.
        /// </summary>
        public static System.Data.DataTable Technician_Experience(string ConnectionString, TechnicianExperience e)
        {
            // Parameters from e feed WO_TechExperience; CorrectiveActions is applied afterwards,
            // in memory.
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@work_order", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@end_date", SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@category", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@ata_code", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@ac_make", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@ac_model", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@tech_name", SqlDbType.VarChar, 50);

            // The text filters are sent as given, so empty strings reach the procedure as empty
            // varchars.
            myCMD.Parameters["@work_order"].Value = e.WorkOrder;
            myCMD.Parameters["@category"].Value = e.Category;
            myCMD.Parameters["@ata_code"].Value = e.ATACode;
            myCMD.Parameters["@ac_make"].Value = e.Make;
            myCMD.Parameters["@ac_model"].Value = e.Model;
            myCMD.Parameters["@tech_name"].Value = e.Technician;

            if ((e.Date_From != "") && (e.Date_To != ""))
            {
                myCMD.Parameters["@start_date"].Value = System.DateTime.Parse(e.Date_From).Date;
                myCMD.Parameters["@end_date"].Value = System.DateTime.Parse(e.Date_To).Date;
            }
            else
            {
                myCMD.Parameters["@start_date"].Value = System.DBNull.Value;
                myCMD.Parameters["@end_date"].Value = System.DBNull.Value;
            }

            System.Data.DataTable Result = AccessSP.Table_SP(ConnectionString, "WO_TechExperience", myCMD);

            myCMD.Dispose();
            myCMD = null;

            // With corrective actions present, a row is kept when caction contains any of them.
            // Two actions, seal and o'ring, give caction LIKE '%seal%' OR caction LIKE
            // '%o''ring%', with the quote doubled. With none, the procedure's table is returned as
            // is, in its own order.
            if (e.CorrectiveActions.Count > 0)
            {
                string myRowFilter = "";

                for (int i = 0; i < e.CorrectiveActions.Count; i++)
                {
                    if (i == 0)
                    {
                        myRowFilter = myRowFilter + "caction LIKE '%" + e.CorrectiveActions[i].ToString().Replace("'", "''") + "%' ";
                    }
                    else
                    {
                        myRowFilter = myRowFilter + "OR caction LIKE '%" + e.CorrectiveActions[i].ToString().Replace("'", "''") + "%' ";
                    }
                }

                // The view sorts by completion date and work order, newest first, then by item
                // number ascending, and it reads rows in the OriginalRows state.
                System.Data.DataView myDV = new System.Data.DataView(Result, myRowFilter, "date_complete DESC, work_order DESC, item_num ASC", System.Data.DataViewRowState.OriginalRows);

                return CalvaTia.Data.MakeTableFromDataView.MakeTable(myDV);
            }
            else
            {
                return Result;
            }
        }


        /// <summary>
        /// Runs WO_Parts_PullInfoByUser for a location. Both dates are required and parsed with
        /// their time dropped, so an empty or unparsable string throws before the procedure runs.
        /// </summary>
        public static System.Data.DataTable PartsPullTicket_ForTechnicians(string ConnectionString, string LocationID, string StartDate, string EndDate)
        {
            SqlCommand myCMD = new SqlCommand();

            myCMD.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            myCMD.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            myCMD.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            System.Data.DataTable Result;

            myCMD.Parameters["@loc_id"].Value = LocationID;
            myCMD.Parameters["@start_date"].Value = System.DateTime.Parse(StartDate).Date;
            myCMD.Parameters["@end_date"].Value = System.DateTime.Parse(EndDate).Date;

            Result = AccessSP.Table_SP(ConnectionString, "WO_Parts_PullInfoByUser", myCMD);

            myCMD.Dispose();
            myCMD = null;

            return Result;
        }




	}
}
