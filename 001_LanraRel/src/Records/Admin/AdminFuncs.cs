/*
 * Holds the administrative maintenance operations for the shop database: bulk deletes, resets,
 * clean-ups, single-record deletes by number, and copying option rows between locations. Each
 * method takes a connection string and builds its own SqlCommand or SqlDataAdapter, then hands the
 * work to AccessSP, either as a named stored procedure or as inline SQL text. No state is kept
 * between calls. Many destructive methods follow the data change with an Item_Delete_Log entry,
 * and some also write to the integration table when NeedToLogIntegration reports that logging is
 * on. The delete-by-number methods share one order: look up the row id, stop with "db201" if it is
 * 0, then reuse the same command with only @id to delete.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;
using CalvaTia.Text;

using LanraRel.Config;
using LanraRel.Records.WO;
using LanraRel.Security;

namespace LanraRel.Records.Admin
{
	/// <summary>
	/// Declares no fields, so callers can invoke any method in any order; the only shared context
	/// is the database reached through the connection string passed on each call.
	/// </summary>
	public class AdminFuncs
	{
		#region Constructor

		/// <summary>
		/// Does nothing; every member is static, so an instance carries no data.
		/// </summary>
		public AdminFuncs()
		{
		}
		#endregion

		#region Static Methods
		/// <summary>
		/// Adds the location id through Parameters.Add(name, value), so its SQL type is inferred
		/// from the .NET string rather than declared. The stored procedure receives only that one
		/// filter.
		/// </summary>
		public static void SetParts_WithCheapestVendor(string ConnectionString, string LocationID)
		{
			SqlCommand comm=new SqlCommand();
			comm.Parameters.Add("@loc_id", LocationID);
			AccessSP.NonQuery(ConnectionString, "MParts_SetReorderVendorFromCheapest", comm);
			comm.Dispose();
		}

		/// <summary>
		/// Passes four string keys to a stored procedure that locates the repair order by location,
		/// company and number and sets its customer. No result is read back, so a number that
		/// matches nothing still returns normally as far as this method is concerned.
		/// </summary>
		public static void Change_ROCustomer(string ConnectionString,string LocationID, 
			string CompanyName, 
			string RepairOrderNumber,
			string CustomerName)
		{
			SqlCommand comm=new SqlCommand();
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@repair_order", RepairOrderNumber);
			comm.Parameters.Add("@customer_name", CustomerName);
			AccessSP.NonQuery(ConnectionString, "WO_Overview_ChangeROCustomer", comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Declares the parameter types up front (VarChar 50 and Bit) and assigns the values
		/// afterwards. The bool UseIndivInspect therefore reaches the procedure as a bit: true
		/// becomes 1 and false becomes 0.
		/// </summary>
		public static void MParts_History_CreateSnapshot(string ConnectionString, string Username, bool UseIndivInspect)
		{
			SqlCommand comm=new SqlCommand();
			
			comm.Parameters.Add("@username", SqlDbType.VarChar, 50);
			comm.Parameters.Add("@isindiv", SqlDbType.Bit, 1);
			
			comm.Parameters["@username"].Value=Username;
			comm.Parameters["@isindiv"].Value=UseIndivInspect;
			
			AccessSP.NonQuery(ConnectionString, "MParts_History_CreateSnapshot", comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Sends an empty parameter collection because the procedure takes no arguments; the
		/// command object exists only to satisfy the AccessSP.NonQuery signature.
		/// </summary>
		public static void MarkAllCompletedAsIntegrated(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "Admin_MarkCompleted_AsIntegrated", comm);
			comm.Dispose();
		}

		/// <summary>
		/// Runs four statements in one batch. The first two copy each location's default types from
		/// Options onto every work/repair order and OTC header in that location. The last two
		/// delete accounting option rows that have a blank name, but only where that location's
		/// matching default type is not blank. A location whose default is blank keeps its
		/// blank-named rows.
		/// </summary>
		public static void QBooks_SetAllWOROOTCTypes(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			string qstr="UPDATE WO_Overview SET WO_Overview.wo_type = a.default_wo_type FROM Options a WHERE a.loc_id = WO_Overview.loc_id;" +
				"UPDATE OTC_Overview SET OTC_Overview.otc_type = a.default_otc_type FROM Options a WHERE a.loc_id = OTC_Overview.loc_id;" +
				"DELETE FROM Options_Accounting_WO WHERE id IN (SELECT o.id FROM Options_Accounting_WO o, Options a WHERE o.loc_id = a.loc_id AND o.name = '' AND a.default_wo_type <> '');" +
				"DELETE FROM Options_Accounting_OTC WHERE id IN (SELECT o.id FROM Options_Accounting_OTC o, Options a WHERE o.loc_id = a.loc_id AND o.name = '' AND a.default_otc_type <> '');";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Relies wholly on the stored procedure to decide which tech-log rows count as duplicates;
		/// nothing is passed in.
		/// </summary>
		public static void DeleteDuplicateTechLogs(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "WO_TechLogs_DeleteDuplicates", comm);
			comm.Dispose();
		}

		/// <summary>
		/// Calls the procedure with no parameters, so its effect covers whatever it selects on its
		/// own.
		/// </summary>
		public static void RemoveSBAIntegrationPoints(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "D_FORCE_REMOVE", comm);
			comm.Dispose();
		}

		/// <summary>
		/// The user id is sent as a 4-byte Int; the procedure decides which rows belong to that
		/// user.
		/// </summary>
		public static void ClearQtyOKLog(string ConnectionString, int UserID)
		{
			SqlCommand comm=new SqlCommand();
			
			comm.Parameters.Add("@user_id", SqlDbType.Int, 4);			
			comm.Parameters["@user_id"].Value=UserID;
			
			AccessSP.NonQuery(ConnectionString, "MParts_PhysInvent_Clear", comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Same as ClearQtyOKLog, but narrowed to one part number (VarChar 50). It returns the
		/// integer that AccessSP.Int_SP reads from the procedure, unchanged.
		/// </summary>
		public static int ClearQtyOKLog_PN(string ConnectionString, int UserID, string PartNumber)
		{
			SqlCommand comm=new SqlCommand();
			
			comm.Parameters.Add("@user_id", SqlDbType.Int, 4);			
			comm.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
			
			comm.Parameters["@user_id"].Value=UserID;
			comm.Parameters["@part_number"].Value=PartNumber;
			
			int RowUpdates=AccessSP.Int_SP(ConnectionString, "MParts_PhysInvent_Clear_IndivPart", comm);
			comm.Dispose();
			comm=null;

			return RowUpdates;
		}

		/// <summary>
		/// Overwrites company_name in all eleven listed tables with the name from the row that
		/// SELECT TOP 1 returns from Company; the query has no ORDER BY. If Company has no rows,
		/// the subquery yields NULL and that NULL is what each UPDATE writes. The statements run in
		/// one batch in the order listed.
		/// </summary>
		public static void ResetCompanyName_ToPrimary(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			string qstr="UPDATE Company_Logo SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE Options_Numbers SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE OTC_Overview SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE Parts_Labels_POs SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE PO_Overview SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE PO_PreOrder SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE Cores SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE Options_Instructions SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE Options_WORO_Rates SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE WO_Item_Status_Rate SET company_name = (SELECT TOP 1 name FROM Company);" +
						"UPDATE WO_Overview SET company_name = (SELECT TOP 1 name FROM Company);";
			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Updates every Customers row with no WHERE clause, so previously non-taxable customers
		/// are included.
		/// </summary>
		public static void SetCustomersAsTaxable(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			string qstr="UPDATE Customers SET taxable = 1";
			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();
			comm=null;

		}

		/// <summary>
		/// A customer counts as in use if its name appears as a WO primary customer, an estimate
		/// bill_to, or the name of a customer linked to an OTC sale through Customers_OTCInfo. Each
		/// branch filters out blank names, and the &lt;&gt; '' test also drops NULLs, so the NOT IN
		/// list never contains NULL. That matters because a NULL in the list would make NOT IN
		/// match nothing.
		/// </summary>
		public static void DeleteInactiveCustomers(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			string qstr="DELETE FROM AC_Owner WHERE fid IN (SELECT id FROM Customers WHERE name NOT IN (SELECT distinct(primary_customer) as name FROM WO_Overview WHERE primary_customer <> '' UNION SELECT distinct(bill_to) as name FROM WO_Estimate WHERE bill_to <> '' UNION SELECT distinct(c.name) as name FROM OTC_Overview o, Customers_OTCInfo i, Customers c WHERE o.cust_id = i.cust_id AND i.fid = c.id AND c.name <> ''))";
			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			// Must run after the AC_Owner delete above, because that statement finds the owner
			// rows through the Customers ids this statement removes. The same parameterless
			// command is reused for both statements.
			qstr="DELETE FROM Customers WHERE name NOT IN (SELECT distinct(primary_customer) as name FROM WO_Overview WHERE primary_customer <> '' UNION SELECT distinct(bill_to) as name FROM WO_Estimate WHERE bill_to <> '' UNION SELECT distinct(c.name) as name FROM OTC_Overview o, Customers_OTCInfo i, Customers c WHERE o.cust_id = i.cust_id AND i.fid = c.id AND c.name <> '')";
			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();
			comm=null;

		}

		/// <summary>
		/// Delegates to the ResetCompanyNames procedure with no arguments, unlike
		/// ResetCompanyName_ToPrimary, which does the work inline.
		/// </summary>
		public static void ResetCompanyName_ForProXXL(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "ResetCompanyNames", comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// The Date string is parsed by DateTime.Parse under the current culture before any
		/// database call. An unparsable value throws FormatException here and nothing is deleted.
		/// </summary>
		public static void DeleteOldWOROOTCPOs(string ConnectionString,
			string Username, string Date)
		{
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@username", SqlDbType.VarChar, 50);
			comm.Parameters.Add("@date", SqlDbType.DateTime, 8);
			comm.Parameters["@username"].Value=Username;
			comm.Parameters["@date"].Value=DateTime.Parse(Date);
			AccessSP.NonQuery(ConnectionString, "Admin_DeleteOldItems", comm);
			comm.Dispose();

			comm=null;
		}

		/// <summary>
		/// Days goes to the procedure as an Int age threshold, alongside the user name; the
		/// procedure performs the date arithmetic.
		/// </summary>
		public static void DeleteOldOTCQuotes(string ConnectionString, string Username, int Days)
		{
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@username", SqlDbType.VarChar, 50);
			comm.Parameters.Add("@days_old", SqlDbType.Int, 4);
			comm.Parameters["@username"].Value=Username;
			comm.Parameters["@days_old"].Value=Days;
			AccessSP.NonQuery(ConnectionString, "Admin_DeleteOldOTCQuotes", comm);
			comm.Dispose();

			comm=null;
		}

		/// <summary>
		/// Blanks default_company for every user row at once; there is no per-user filter.
		/// </summary>
		public static void ResetDefaultCompanyNameForAllUsers(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			string qstr="UPDATE Users SET default_company = ''";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// No arguments are passed; the procedure refreshes descriptions for all labor kit parts it
		/// covers.
		/// </summary>
		public static void LaborKits_UpdateDescriptions(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "Kits_Labor_Parts_UpdateDescrips", comm);
			comm.Dispose();
		}

		/// <summary>
		/// All three ids are declared BigInt (8 bytes) to match the long arguments. The procedure
		/// moves items from the WO_Overview row with id WO_Overview_From to the one with id
		/// WO_Overview_To.
		/// </summary>
		public static void MoveAllItems_ToDifferentWORO(string ConnectionString, long UserID, long WO_Overview_From, long WO_Overview_To)
		{
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			comm.Parameters["@user_id"].Value=UserID;

			comm.Parameters.Add("@wo_ov_from", SqlDbType.BigInt, 8);
			comm.Parameters["@wo_ov_from"].Value=WO_Overview_From;

			comm.Parameters.Add("@wo_ov_to", SqlDbType.BigInt, 8);
			comm.Parameters["@wo_ov_to"].Value=WO_Overview_To;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_MoveToDiffWO_v2", comm);
			comm.Dispose();

		}

		/// <summary>
		/// Runs a fixed stored procedure with an empty parameter set.
		/// </summary>
		public static void UpdatePOPartsConsumables(string ConnectionString)
		{
			SqlCommand comm=new SqlCommand();

			AccessSP.NonQuery(ConnectionString, "PO_PARTS_UPDATECONSUMABLE", comm);
			comm.Dispose();
			comm=null;
		}

		/// <summary>
		/// Takes no filter; the procedure decides which stock rows are multiples.
		/// </summary>
		public static void RemoveDuplicateStockInfo(string ConnectionString, string UserName)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "MParts_RemoveStock_Multiples", comm);
			comm.Dispose();
		}

		/// <summary>
		/// The procedure sets online prices from retail for all master parts it covers.
		/// </summary>
		public static void UpdateMPartsOnlinePrices(string ConnectionString, string UserName)
		{
			SqlCommand comm=new SqlCommand();
			AccessSP.NonQuery(ConnectionString, "MParts_SetOnlinePriceFromRetail", comm);
			comm.Dispose();
		}

		/// <summary>
		/// Resolves the repair order number to its WO_Overview id first, then clears final_approval
		/// and final_approve_date on the WO_RO_Info rows whose fid equals that id. If the number is
		/// not found, the outcome depends on what GetID_FromNumber returns or throws.
		/// </summary>
		public static void RemoveROSignoff(string ConnectionString, 
			string UserName,
			string LocationID,
			string CompanyName,
			string RepairOrderNumber)
		{
			try
			{
				long WO_OverviewID=WO.Overview.GetID_FromNumber(ConnectionString, 
					LocationID,
					CompanyName, 
					RepairOrderNumber,
					true);

				string qstr="UPDATE WO_RO_Info SET final_approval = '', final_approve_date = NULL WHERE fid = @fid";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@fid", WO_OverviewID);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				// Wraps any failure in ApplicationException with the same message. The inner
				// exception becomes the caught exception's own InnerException, not the caught
				// exception itself, so the original stack trace is not carried along. Every other
				// try/catch in this class does the same.
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Uses the NonQuery overload that takes an extra integer argument, passed here as 0.
		/// </summary>
		public static void RemoveDuplicateLaborKitLimits(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "KITS_CLEARDUPLICATELIMITS", comm, 0);
				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Sets min_level to 0 for every part row in the given location. If integration logging is
		/// enabled, it then records one "mparts" entry for the location using the integer value of
		/// QB_Integration_Keys.QBooks_Duplicated_Masters_Deleted.
		/// </summary>
		public static void ClearAllMinLevels(string ConnectionString, string UserName, string LocationID)
		{
			try
			{

				string qstr="UPDATE MParts_PerLoc SET min_level = 0 WHERE loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@loc_id", LocationID);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				// Checked only after the update succeeds; if the update throws, control jumps to
				// the catch and no integration entry is written.
				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						"",
						"",
						"",
						"",
						"", 
						"",
						(int)QB_Integration_Keys.QBooks_Duplicated_Masters_Deleted,
						LocationID);
				}

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Empties TimeClock_Log for all users and all dates; UserName is not used in the SQL.
		/// </summary>
		public static void ClearAllTimeClockLogs(string ConnectionString, string UserName)
		{
			try
			{
				string qstr="DELETE FROM TimeClock_Log";
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
				comm=null;

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		

		/// <summary>
		/// Passes null as the command because the statement needs no parameters. Only sign-off rows
		/// that were never dated lose their inspector name; dated rows are left alone.
		/// </summary>
		public static void RemoveBlankSignOffs(string ConnectionString)
		{
			try
			{
				string qstr="UPDATE WO_Signoffs_ForWO SET inspect_by = '' WHERE inspect_date IS NULL";
				AccessSP.Manual_Query(ConnectionString, qstr, null);

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}

		}
		/// <summary>
		/// Removes history rows for one part number across every location, since the statement has
		/// no loc_id condition.
		/// </summary>
		public static void DeleteIndividualPartHistory(string ConnectionString, string PartNumber)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@part_number", PartNumber);
				string qstr="DELETE FROM MParts_History WHERE part_number = @part_number";			
		
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Joins each estimate to its parent overview through fid and copies primary_customer into
		/// bill_to, overwriting any different bill-to on every estimate that has a matching
		/// overview.
		/// </summary>
		public static void ResetAllWOROs_ToPrimaryCustomer(string ConnectionString)
		{
			try
			{
				string qstr="UPDATE WO_Estimate SET WO_Estimate.bill_to = WO_Overview.primary_customer FROM WO_Overview WHERE WO_Overview.id = WO_Estimate.fid";			
		
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Only log book rows flagged is_wo = 1 are touched. Their nnumber is replaced with the one
		/// on the work order whose id equals wo_id.
		/// </summary>
		public static void ResetLogBookValues_RegNumber(string ConnectionString)
		{
			try
			{
				string qstr="UPDATE Aircraft_Maint SET nnumber = WO_Overview.nnumber FROM WO_Overview WHERE is_wo = 1 AND wo_id = WO_Overview.id";

				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Each table keeps only its lowest-id row per group and drops the rest.
		/// </summary>
		public static void ClearDuplicatePreferences(string ConnectionString)
		{
			try
			{

				// Options tables are grouped by loc_id, while WO_RO_Info is grouped by fid. For
				// example, if Options has ids 4, 9 and 12 for one location, min(id) is 4, so rows
				// 9 and 12 are deleted.
				string qstr="DELETE FROM Options WHERE id NOT IN (SELECT min(id) FROM Options GROUP BY loc_id); DELETE FROM Options_AddCharges WHERE id NOT IN (SELECT min(id) FROM Options_AddCharges GROUP BY loc_id); DELETE FROM Options_Instructions WHERE id NOT IN (SELECT min(id) FROM Options_Instructions GROUP BY loc_id); DELETE FROM Options_LogBook WHERE id NOT IN (SELECT min(id) FROM Options_LogBook GROUP BY loc_id); DELETE FROM Options_Numbers WHERE id NOT IN (SELECT min(id) FROM Options_Numbers GROUP BY loc_id); DELETE FROM Options_Rates WHERE id NOT IN (SELECT min(id) FROM Options_Rates GROUP BY loc_id); DELETE FROM Options_Tax WHERE id NOT IN (SELECT min(id) FROM Options_Tax GROUP BY loc_id); DELETE FROM WO_RO_Info WHERE id NOT IN (SELECT min(id) FROM WO_RO_Info GROUP BY fid)";

				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Deletes every history row for the location regardless of date; ClearOldPartsHistory is
		/// the date-limited variant.
		/// </summary>
		public static void ClearAllPartsHistory(string ConnectionString, string UserName, string LocationID)
		{
			try
			{
				string qstr="DELETE FROM MParts_History WHERE loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();

				comm.Parameters.Add("@loc_id", LocationID);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Deletes all usage rows for the location. When integration logging is on, it then logs an
		/// "mparts" entry with the MParts_UsageHistoryCleared code and the location id.
		/// </summary>
		public static void ClearAllPartsUsage(string ConnectionString, string UserName, string LocationID)
		{
			try
			{
				string qstr="DELETE FROM MParts_Usage WHERE loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						"",
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_UsageHistoryCleared,
						LocationID);
				}

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Limits the usage delete to one part in one location. The integration entry carries the
		/// part number in the field that ClearAllPartsUsage leaves blank.
		/// </summary>
		public static void ClearAllPartsUsage_OnePartNumber(string ConnectionString, 
			string UserName, string LocationID, string PartNumber)
		{
			try
			{
				string qstr="DELETE FROM MParts_Usage WHERE part_number = @part_number AND loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@part_number", PartNumber);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						PartNumber,
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_UsageHistoryCleared,
						LocationID);
				}

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Clears serial-tracked rows first, then stock rows, for one location, and logs
		/// MParts_InventoryCleared afterwards when integration logging is enabled.
		/// </summary>
		public static void ClearAllStockInfo(string ConnectionString, string UserName, string LocationID)
		{
			try
			{
				string qstr="DELETE FROM MParts_Serial WHERE loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);

				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				// Reuses the same command, so @loc_id is still bound from the first statement;
				// only the SQL text changes.
				qstr="DELETE FROM MParts_Stock WHERE loc_id = @loc_id";
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						"",
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_InventoryCleared,
						LocationID);
				}

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}	
	
		public static void ClearAllStockInfo_OneSupplier(string ConnectionString, string UserName, string LocationID, string Supplier)
		{
			try
			{
				string qstr="DELETE FROM MParts_Serial WHERE loc_id = @loc_id AND part_number IN (SELECT part_number FROM MParts WHERE supplier = @supplier)";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@supplier", Supplier);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				
				qstr="DELETE FROM MParts_Stock WHERE loc_id = @loc_id AND part_number IN (SELECT part_number FROM MParts WHERE supplier = @supplier)";
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						Supplier,
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_InventoryCleared,
						LocationID);
				}

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Serial rows are always matched on their own location column. The flag only changes how
		/// stock rows are chosen.
		/// </summary>
		public static void ClearAllStockInfo_OneLocation(
			string ConnectionString, bool IsIndivInspect, string UserName, string LocationID, string PartLocation)
		{
			try
			{
				string qstr="DELETE FROM MParts_Serial WHERE loc_id = @loc_id AND location = @location";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@location", PartLocation);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				// When IsIndivInspect is true, stock rows are matched on their own location
				// column. Otherwise they are matched by part number through
				// MParts_PerLoc.general_location for this loc_id, so every stock row of a part
				// whose general location matches is removed, whatever its own location value.
				// Nothing is sent to the integration table.
				if (IsIndivInspect)
				{
					qstr="DELETE FROM MParts_Stock WHERE loc_id = @loc_id AND location = @location";
				}
				else
				{
					qstr="DELETE FROM MParts_Stock WHERE loc_id = @loc_id AND part_number IN (SELECT part_number FROM MParts_PerLoc WHERE loc_id = @loc_id AND general_location = @location)";
				}
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}	

		/// <summary>
		/// Deletes master part rows whose part number has the given general_location in the given
		/// location. The MParts delete has no loc_id condition of its own, so the master row is
		/// removed for all locations.
		/// </summary>
		public static void DeleteAllMParts_ByGeneralLocation(string ConnectionString, string UserName, string LocationID, string General_Location)
		{
			try
			{
				string qstr="DELETE FROM MParts WHERE part_number IN (SELECT part_number FROM MParts_PerLoc WHERE loc_id = @loc_id AND general_location = @general_location)";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@general_location", General_Location);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
				comm=null;

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Removes all lost-sales rows for one location.
		/// </summary>
		public static void ClearAllLostSales(string ConnectionString, string UserName, string LocationID)
		{
			try
			{

				string qstr="DELETE FROM MParts_LostSales WHERE loc_id = @loc_id";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@loc_id", LocationID);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Date is bound as a string, so SQL Server converts it for the &lt;= comparison; rows
		/// dated on or before that moment are deleted for the location.
		/// </summary>
		public static void ClearOldPartsHistory(string ConnectionString, string UserName, string LocationID, string Date)
		{
			try
			{
				string qstr="DELETE FROM MParts_History WHERE loc_id = @loc_id AND date_log <= @date_log";
				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@date_log", Date);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Only arrival history belonging to non-service POs (is_service = 0) in this location, and
		/// dated on or before Date, is removed.
		/// </summary>
		public static void ClearOldPartsReceivingHistory(
			string ConnectionString, string UserName, string LocationID, string Date)
		{
			try
			{
				string qstr="DELETE FROM PO_Parts_ArriveHistory WHERE date_log <= @date_log AND fid IN (SELECT id FROM PO_Overview WHERE is_service = 0 AND loc_id = @loc_id)";
				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@loc_id", LocationID);
				comm.Parameters.Add("@date_log", Date);
				
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}
		
		/// <summary>
		/// Same PO scope as ClearOldPartsReceivingHistory but with no date condition; the Date
		/// argument is not bound into this statement.
		/// </summary>
		public static void ClearAllPartsReceivingHistory(
			string ConnectionString, string UserName, string LocationID, string Date)
		{
			try
			{
				string qstr="DELETE FROM PO_Parts_ArriveHistory WHERE fid IN (SELECT id FROM PO_Overview WHERE is_service = 0 AND loc_id = @loc_id)";
				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@loc_id", LocationID);

				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Blanks supplier on every master part with no filter and passes null as the command since
		/// no parameters are needed. The integration entry uses an empty location because the
		/// change is not tied to one location.
		/// </summary>
		public static void ClearAllSuppliers(string ConnectionString, string UserName)
		{
			try
			{
				string qstr="UPDATE MParts SET supplier = ''";

				AccessSP.Manual_Query(ConnectionString, qstr, null);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						"",
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_MasterParts_SupplierCleared,
						"");
				}
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}

		}

		/// <summary>
		/// Runs one batch that empties customer, aircraft, part, order, vendor, tool, time clock
		/// and log tables, and resets every next-number counter in Options_Numbers to 100. The
		/// UPDATE sits in the middle of the batch, so the deletes listed before it have already run
		/// when it executes.
		/// </summary>
		public static void ClearSettings_ToGoLive(string ConnectionString)
		{
			try
			{
				string qstr="DELETE FROM Customers; DELETE FROM AC_Owner; DELETE FROM Aircraft; DELETE FROM Aircraft_Ads; DELETE FROM Aircraft_Appliances; DELETE FROM Aircraft_Cylinder; DELETE FROM Aircraft_Maint; DELETE FROM Aircraft_Maint_UpdateLog; DELETE FROM Cores; DELETE FROM CustomDictionary; DELETE FROM Customers_Totals_OTC; DELETE FROM Customers_Totals_WORO; DELETE FROM Deposits; DELETE FROM Integ_Trans; DELETE FROM Internal_Messages; DELETE FROM ListProfiles; DELETE FROM MParts; DELETE FROM MParts_AdjustLog; DELETE FROM MParts_Reports_Options; DELETE FROM MParts_Request; UPDATE Options_Numbers SET next_wo = 100, next_wo_quote = 100, next_ro = 100, next_ro_quote = 100, next_otc = 100, next_otc_quote = 100, next_po = 100, next_req = 100; DELETE FROM OTC_Overview; DELETE FROM Parts_Labels_POs; DELETE FROM PO_Overview; DELETE FROM PO_PreOrder; DELETE FROM Scheduler; DELETE FROM Security_AccessLog; DELETE FROM TimeClock; DELETE FROM TimeClock_Log; DELETE FROM Tools; DELETE FROM Vendors; DELETE FROM WO_Overview; DELETE FROM WO_TechLogs; ";

				AccessSP.Manual_Query(ConnectionString, qstr, null);

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Pulls the database name out of the connection string and issues a log truncation
		/// followed by a shrink to a 2 percent free-space target.
		/// </summary>
		public static void ClearTransactionLog(string ConnectionString)
		{
			try
			{
				string qstr=ConnectionString;

				// Adding 8 skips the eight characters of "Catalog=". For example, "...;Initial
				// Catalog=Shop;User ID=x" gives "Shop;User ID=x", the next line cuts at the first
				// ";" to leave "Shop", and the batch becomes "BACKUP LOG Shop WITH TRUNCATE_ONLY"
				// followed by "DBCC ShrinkDatabase (Shop,2)". If no ";" follows the name,
				// Substring(0, -1) throws and the catch rewraps it.
				qstr=ConnectionString.Substring(ConnectionString.IndexOf("Catalog=")+8);
				qstr=qstr.Substring(0, qstr.IndexOf(";"));
				qstr=qstr.Replace("=", "").Replace(";","");
				
				// The parsed name is placed straight into the statement text because BACKUP LOG
				// and DBCC take an object name, not a bound value.
				qstr="BACKUP LOG " + 
					qstr + 
					" WITH TRUNCATE_ONLY\r\nDBCC ShrinkDatabase (" + qstr + ",2)";
				
				AccessSP.Manual_Query(ConnectionString, qstr, null);

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Parses the database name exactly as ClearTransactionLog does, but hands it to the
		/// CLEAR_SQL_TRANSACTION_LOG procedure as an NVarChar(50) parameter instead of building the
		/// SQL here.
		/// </summary>
		public static void ClearTransactionLog2008(string ConnectionString)
		{
			try
			{
				string qstr=ConnectionString;

				qstr=ConnectionString.Substring(ConnectionString.IndexOf("Catalog=")+8);
				qstr=qstr.Substring(0, qstr.IndexOf(";"));
				qstr=qstr.Replace("=", "").Replace(";","");

				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@dbName", SqlDbType.NVarChar, 50);				
				comm.Parameters["@dbName"].Value=qstr;
				
				AccessSP.NonQuery(ConnectionString, "CLEAR_SQL_TRANSACTION_LOG", comm);
				comm.Dispose();
				comm=null;

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Loads the user's window-settings rows, zeroes every column whose name ends in _l, _t, _w
		/// or _h on the first row, and writes that row back. A user with no row is left untouched.
		/// </summary>
		public static void ClearWindowSettings(string ConnectionString, string UserName)
		{
			try
			{
				SqlDataAdapter da=new SqlDataAdapter("", ConnectionString);

				da.SelectCommand.CommandType=CommandType.Text;
				da.SelectCommand.CommandText="SELECT * FROM Users_Windows WHERE related_id = (SELECT TOP 1 isnull(id,0) FROM Users WHERE username = @username)";
				da.SelectCommand.Parameters.Add("@username", UserName);
				
				DataTable dttbl=new DataTable();

				da.Fill(dttbl);
				// Only Rows[0] is edited, even when the subquery's user id matches several
				// Users_Windows rows.
				if (dttbl.Rows.Count > 0)
				{
					string sValue="";
					for (int x=0; x < dttbl.Columns.Count; x++)
					{
						sValue=TextFuncs.Right(dttbl.Columns[x].ColumnName, 2);
						
						// For example, a column named grid_w or main_l is set to 0, while id or
						// related_id keeps its value.
						if ((sValue=="_l")||(sValue=="_t") ||
							(sValue=="_w") || (sValue=="_h"))
						{
							dttbl.Rows[0][x]=0;
						}
					}

					// The builder attaches itself to the adapter so that da.Update can generate
					// the UPDATE statement from the SELECT; the variable is never read, but the
					// object must exist before Update runs.
					SqlCommandBuilder comm=new SqlCommandBuilder(da);
					da.Update(dttbl);
				}

				da.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Loads the caller's user record and requires both Allow_Admin_Deletes and AccessAdminMenu
		/// before deleting all master parts. It then optionally logs to the integration table and
		/// always adds an Item_Delete_Log entry.
		/// </summary>
		public static void DeleteAllMParts(string ConnectionString, string UserName)
		{
			Users usr=new Users(ConnectionString, UserName);
			usr.Load(UserName);
					
			// Both flags must be true; if either is false, nothing is deleted and the error code
			// below is thrown.
			if ((usr.Allow_Admin_Deletes==true) && (usr.AccessAdminMenu==true))
			{
				string qstr="DELETE FROM MParts";
				SqlCommand comm=new SqlCommand();

				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				if (NeedToLogIntegration(ConnectionString)==true)
				{
					Security_Base.LogToIntegrationTable(ConnectionString,
						"mparts",
						"",
						"",
						"",
						"",
						"", 
						"",
						(int)Integration.MParts_MasterPartsDeleted,
						"");
				}

				Item_Delete_Log.AddLog(ConnectionString,
					UserName,
					Item_Delete_Type.MasterParts,
					"");
			}
			else
			{
				// Throws only the code string "sec104.1"; this method has no try/catch, so the
				// caller receives it unwrapped.
				throw new ApplicationException("sec104.1");
			}
		}

		/// <summary>
		/// Empties the three action-item tables in one batch; UserName is not logged here.
		/// </summary>
		public static void DeleteActionItems(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM ActionItems_CAction; DELETE FROM ActionItems_Discrep; DELETE FROM ActionItems_OSR";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
		}
		/// <summary>
		/// Deletes all vendors, then records the deletion under the Vendors type with an empty
		/// detail text.
		/// </summary>
		public static void DeleteVendors(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM Vendors";
			AccessSP.Manual_Query(ConnectionString, qstr, null);

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.Vendors,
				"");
		}

		/// <summary>
		/// Removes every vendor price row; no delete log entry is written.
		/// </summary>
		public static void DeleteVendorPricing(string ConnectionString)
		{
			string qstr="DELETE FROM MParts_VendorPricing";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
		}

		/// <summary>
		/// Deletes customers together with owner and aircraft-related tables in one batch, then
		/// logs a single Customers entry.
		/// </summary>
		public static void DeleteCustomerInfo(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM Customers; DELETE FROM AC_Owner; DELETE FROM Aircraft; DELETE FROM Aircraft_Ads; DELETE FROM Aircraft_Appliances; DELETE FROM Aircraft_Cylinder; DELETE FROM Aircraft_Maint; DELETE FROM Aircraft_Maint_UpdateLog";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
			
			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.Customers,
				"");
		}

		/// <summary>
		/// The log detail text "Delete All Tools" is stored with the entry.
		/// </summary>
		public static void DeleteAllTools(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM Tools";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
			
			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.Tool,
				"Delete All Tools");
		}
		/// <summary>
		/// Removes invoices (is_invoice = 1) for one location and company, then logs the location
		/// and company in the detail text, for example "Location = A, Company Name = B".
		/// </summary>
		public static void DeleteOTCInvoices(string ConnectionString, 
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM OTC_Overview WHERE is_invoice = 1 AND loc_id = @loc_id AND company_name = @company_name";

			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_OTC_Invoices,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}

		/// <summary>
		/// Counterpart of DeleteOTCInvoices for quotes (is_invoice = 0), logged under
		/// All_OTC_Quotes.
		/// </summary>
		public static void DeleteOTCQuotes(string ConnectionString, 
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM OTC_Overview WHERE is_invoice = 0 AND loc_id = @loc_id AND company_name = @company_name";

			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
	
			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_OTC_Quotes ,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}
		/// <summary>
		/// Deletes parts POs (is_service = 0) for one location and company and logs them under
		/// All_POs_Parts.
		/// </summary>
		public static void DeletePartsPOs(string ConnectionString, 
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM PO_Overview WHERE is_service = 0 AND loc_id = @loc_id AND company_name = @company_name";
			
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_POs_Parts,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}

		/// <summary>
		/// Deletes service POs (is_service = 1) for one location and company and logs them under
		/// All_POs_Service.
		/// </summary>
		public static void DeleteServicePOs(string ConnectionString, 
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM PO_Overview WHERE is_service = 1 AND loc_id = @loc_id AND company_name = @company_name";

			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_POs_Service,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}

		/// <summary>
		/// Deletes work orders (is_ro = 0) for one location and company. Quotes and finished orders
		/// are both removed because is_quote is not tested.
		/// </summary>
		public static void DeleteWorkOrders(string ConnectionString,
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM WO_Overview WHERE is_ro = 0 AND loc_id = @loc_id AND company_name = @company_name";
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_WOs,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}

		/// <summary>
		/// Same as DeleteWorkOrders but for repair orders (is_ro = 1), logged under All_ROs.
		/// </summary>
		public static void DeleteRepairOrders(string ConnectionString,
			string UserName, 
			string CompanyName,
			string LocationID)
		{
			string qstr="DELETE FROM WO_Overview WHERE is_ro = 1 AND loc_id = @loc_id AND company_name = @company_name";
			SqlCommand comm=new SqlCommand();

			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.All_ROs,
				"Location = " + LocationID + ", Company Name = " + CompanyName);
		}

		/// <summary>
		/// Empties WO_TechLogs completely and logs a TechLogs entry.
		/// </summary>
		public static void DeleteAllTechnicianLogs(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM WO_TechLogs";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
			
			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.TechLogs,
				"");
		}

		/// <summary>
		/// Empties TimeClock completely and logs a TimeClocks entry.
		/// </summary>
		public static void DeleteAllTimeClock(string ConnectionString, string UserName)
		{
			string qstr="DELETE FROM TimeClock";
			AccessSP.Manual_Query(ConnectionString, qstr, null);
			
			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.TimeClocks,
				"");
		}

		/// <summary>
		/// Deletes tech logs whose date_logged is on or before the given string date after SQL
		/// Server converts it; no delete log entry is written.
		/// </summary>
		public static void DeleteOldTechnicianLogs(string ConnectionString, 
			string UserName, 
			string Date)
		{
			try
			{
				string qstr="DELETE FROM WO_TechLogs WHERE date_logged <= @date_logged";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@date_logged", Date);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}
		/// <summary>
		/// Compares against logged_out, so entries with a NULL logged_out are not matched by &lt;=
		/// and are kept.
		/// </summary>
		public static void DeleteOldTimeClock(
			string ConnectionString, 
			string UserName, 
			string Date)
		{
			try
			{
				string qstr="DELETE FROM TimeClock WHERE logged_out <= @date_logged";
				SqlCommand comm=new SqlCommand();
				comm.Parameters.Add("@date_logged", Date);
				AccessSP.Manual_Query(ConnectionString, qstr, comm);

				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Runs the RemoveAllNulls procedure without arguments.
		/// </summary>
		public static void RemoveAllNulls(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "RemoveAllNulls", comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Clears the automation log through the Automation_Log_ClearAll procedure.
		/// </summary>
		public static void ClearEBisAutomationLog(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "Automation_Log_ClearAll", comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}

		}
		#endregion

		#region Integration Methods

		/// <summary>
		/// Reads the integration-logging option through Options_All. Callers check it after their
		/// data change and write an integration entry only when it returns true.
		/// </summary>
		public static bool NeedToLogIntegration(string ConnectionString)
		{
			return Options_All.Log_ForIntegration(ConnectionString);
		}

		#endregion

		#region Delete Invoices / Quotes

		/// <summary>
		/// Finds the repair-order quote (is_ro = 1, is_quote = 1) by company, location and number.
		/// It deletes that overview row and the log book rows tied to it (wo_id = id, is_wo = 1),
		/// then writes a RepairOrder_Quote log entry carrying the number.
		/// </summary>
		public static void DeleteRepairOrder_Quote(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM WO_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND work_order = @work_order AND is_ro = 1 AND is_quote = 1";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@work_order", Number);


			// A result of 0 is treated as "not found". The next line stops with "db201" before
			// anything is deleted or logged.
			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				//cannot find quote
				throw new ApplicationException("db201");
			}

			// The lookup parameters are cleared so that only @id is bound for the delete batch;
			// both statements in that batch share the one @id.
			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM WO_Overview WHERE id = @id; DELETE FROM Aircraft_Maint WHERE wo_id = @id AND is_wo = 1";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.RepairOrder_Quote,
				Number);
		}

		/// <summary>
		/// Same steps as DeleteRepairOrder_Quote, but matches is_ro = 1 and is_quote = 0 and logs
		/// under RepairOrder.
		/// </summary>
		public static void DeleteRepairOrder(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM WO_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND work_order = @work_order AND is_ro = 1 AND is_quote = 0";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@work_order", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM WO_Overview WHERE id = @id; DELETE FROM Aircraft_Maint WHERE wo_id = @id AND is_wo = 1";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.RepairOrder,
				Number);

		}

		/// <summary>
		/// Same steps with is_ro = 0 and is_quote = 1, so only work-order quotes match.
		/// </summary>
		public static void DeleteWorkOrder_Quote(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM WO_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND work_order = @work_order AND is_ro = 0 AND is_quote = 1";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@work_order", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				//cannot find quote
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM WO_Overview WHERE id = @id; DELETE FROM Aircraft_Maint WHERE wo_id = @id AND is_wo = 1";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.WorkOrder_Quote,
				Number);

		}

		/// <summary>
		/// Same steps with is_ro = 0 and is_quote = 0, matching only non-quote work orders.
		/// </summary>
		public static void DeleteWorkOrder(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM WO_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND work_order = @work_order AND is_ro = 0 AND is_quote = 0";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@work_order", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM WO_Overview WHERE id = @id; DELETE FROM Aircraft_Maint WHERE wo_id = @id AND is_wo = 1";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.WorkOrder,
				Number);
		}

		/// <summary>
		/// Looks up the PO id by company, location and PO number, then deletes only the PO_Overview
		/// row. There is no is_service condition, so parts and service POs are both matched.
		/// </summary>
		public static void DeletePurchaseOrder(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM PO_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND po = @po";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@po", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM PO_Overview WHERE id = @id";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.Purchase_Order,
				Number);
		}

		/// <summary>
		/// Matches OTC rows with is_invoice = 0 and deletes the header row by id.
		/// </summary>
		public static void DeleteOTC_Quote(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM OTC_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND num = @num AND is_invoice = 0";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@num", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				//cannot find quote
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM OTC_Overview WHERE id = @id";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.OTC_Quote,
				Number);

		}

		/// <summary>
		/// Fuel invoices are located by invoice_num, company and location.
		/// </summary>
		public static void DeleteLineServices_Invoice(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM Fuel_Invoice_Ov WHERE invoice_num = @num AND company_name = @company_name AND loc_id = @loc_id";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@num", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			// The inventory log rows tied to the invoice are deleted before the invoice header, in
			// the same batch.
			qstr="DELETE FROM Fuel_Invent_Log WHERE fid_invoice = @id; DELETE FROM Fuel_Invoice_Ov WHERE id = @id";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.LineSevices,
				Number);

		}

		/// <summary>
		/// Looks up nothing first; the UPDATE simply matches zero rows when the number does not
		/// exist.
		/// </summary>
		public static void ChangeOTC_CreateDate(string ConnectionString,
			string CompanyName, 
			string LocationID,
			string Number,
			string NewDate)
		{
			string qstr="";

			SqlCommand comm=new SqlCommand();

			// DateTime.Parse uses the current culture and throws FormatException on text it cannot
			// read. The value is then rewritten as two-digit month, two-digit day and four-digit
			// year, the only form that reaches the SQL.
			NewDate=DateTime.Parse(NewDate).ToString("MM/dd/yyyy");

			// The reformatted date is placed in the statement as a quoted literal, while the three
			// keys stay as bound parameters.
			qstr="UPDATE OTC_Overview SET date_created = '" + NewDate + "' WHERE company_name = @company_name AND loc_id = @loc_id AND num = @num";
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@num", Number);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);
			comm.Dispose();
			comm=null;

		}

		/// <summary>
		/// Matches OTC rows with is_invoice = 1, deletes by id and logs under the OTC type.
		/// </summary>
		public static void DeleteOTC_Invoice(string ConnectionString,
			string UserName, 
			string CompanyName, 
			string LocationID,
			string Number)
		{
			long fid=0;
			string qstr="";

			SqlCommand comm=new SqlCommand();

			qstr="SELECT id FROM OTC_Overview WHERE company_name = @company_name AND loc_id = @loc_id AND num = @num AND is_invoice = 1";
			
			comm.Parameters.Add("@loc_id", LocationID);
			comm.Parameters.Add("@company_name", CompanyName);
			comm.Parameters.Add("@num", Number);


			fid=AccessSP.Manual_Query_Int64(ConnectionString, qstr, comm);

			if (fid==0)
			{
				throw new ApplicationException("db201");
			}

			comm.Parameters.Clear();
			comm.Parameters.Add("@id", fid);

			qstr="DELETE FROM OTC_Overview WHERE id = @id";

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			comm.Dispose();

			Item_Delete_Log.AddLog(ConnectionString,
				UserName,
				Item_Delete_Type.OTC,
				Number);
		}
		#endregion

		#region Other Task DEL's

		/// <summary>
		/// Removes every record for one registration number across the aircraft tables. Log book
		/// rows are removed only when is_wo = 0, so entries tied to work orders survive.
		/// </summary>
		public static void ForceDeleteRegNumberFromCustomers(string ConnectionString, 
			string UserName,
			string RegNumber)
		{
			string qstr="";
			
			// All seven statements share the single @nnumber parameter bound below.
			qstr="DELETE FROM Aircraft WHERE nnumber = @nnumber; DELETE FROM AC_Owner WHERE nnumber = @nnumber; DELETE FROM Aircraft_Ads WHERE nnumber = @nnumber; DELETE FROM Aircraft_Appliances WHERE nnumber = @nnumber; DELETE FROM Aircraft_Cylinder WHERE nnumber = @nnumber; DELETE FROM Aircraft_Maint WHERE nnumber = @nnumber AND is_wo = 0; DELETE FROM Aircraft_Maint_UpdateLog WHERE nnumber = @nnumber";

			SqlCommand comm=new SqlCommand();
			comm.Parameters.Add("@nnumber", RegNumber);

			AccessSP.Manual_Query(ConnectionString, qstr, comm);

			if (NeedToLogIntegration(ConnectionString)==true)
			{
				Security_Base.LogToIntegrationTable(ConnectionString,
					"aircraft_",
					RegNumber,
					"",
					"",
					"",
					"", 
					"",
					(int)Integration.MParts_UsageHistoryCleared,
					"");
			}

			comm.Dispose();
		}

		/// <summary>
		/// Empties Integ_Trans, then logs QB_ClearItemsToIntegrate. The log call sits inside the
		/// try, so a logging failure is also rewrapped.
		/// </summary>
		public static void ClearIntegrationLog(string ConnectionString,
			string UserName)
		{
			try
			{
				string qstr="DELETE FROM Integ_Trans";
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();

			
				Item_Delete_Log.AddLog(ConnectionString,
					UserName,
					Item_Delete_Type.QB_ClearItemsToIntegrate,
					"");
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Recomputes compliance records for all aircraft through a parameterless procedure.
		/// </summary>
		public static void RecalculateAircraftComplianceRecords(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "Compliance_Aircraft_RecalculateAll", comm);
				comm.Dispose();
				comm=null;

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Delegates the registration-number change to the REMOVE_FIRST_N_REGNUM procedure.
		/// </summary>
		public static void RemoveNFromRegNumber(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "REMOVE_FIRST_N_REGNUM", comm);
				comm.Dispose();
				comm=null;

			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}			
		}

		/// <summary>
		/// Empties INTEG_LOG_SBA and logs QB_ClearGotoAccountingLog.
		/// </summary>
		public static void ClearSBAIntegrationLog(string ConnectionString,
			string UserName)
		{
			try
			{
				string qstr="DELETE FROM INTEG_LOG_SBA";
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();

			
				Item_Delete_Log.AddLog(ConnectionString,
					UserName,
					Item_Delete_Type.QB_ClearGotoAccountingLog,
					"");
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Returns the table produced by the ATA_To_LaborKits procedure, read through
		/// AccessSP.Table_SP. The command is disposed before the table is returned, since the table
		/// no longer depends on it.
		/// </summary>
		public static DataTable CreateLaborKitsFromATACodes(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				
				DataTable dttbl=AccessSP.Table_SP(ConnectionString, "ATA_To_LaborKits", comm);
				comm.Dispose();
				comm=null;

				return dttbl;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Runs Aircraft_PopulateBasicInfoFromFAA with no parameters.
		/// </summary>
		public static void BatchUpdateFromFAADatabase(string ConnectionString)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				AccessSP.NonQuery(ConnectionString, "Aircraft_PopulateBasicInfoFromFAA", comm);
				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Deletes every stock adjustment log row; UserName is not logged.
		/// </summary>
		public static void ClearStockAdjustmentHistory(string ConnectionString, string UserName)
		{
			try
			{
				string qstr="DELETE FROM MParts_AdjustLog";
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}


		/// <summary>
		/// The user id is sent as a 4-byte Int to the procedure that clears outstanding parts on
		/// completed POs.
		/// </summary>
		public static void ClearOutstandingPartsOnCompletedPOs(string ConnectionString, int UserID)
		{
			try
			{
				SqlCommand comm=new SqlCommand();
				
				comm.Parameters.Add("@user_id", SqlDbType.Int, 4);
				comm.Parameters["@user_id"].Value=UserID;

				AccessSP.NonQuery(ConnectionString, "PO_ClearOutstandingPartsOnCompletedPOs", comm);
				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Copies general_location onto both stock and serial rows, matching on part number and
		/// location id. Parts with no MParts_PerLoc row for that location keep their current
		/// location.
		/// </summary>
		public static void SetSpecificPartLocationsFromGeneralLocations(string ConnectionString)
		{
			try
			{
				string qstr="UPDATE mparts_stock SET mparts_stock.location = mparts_perloc.general_location FROM (SELECT * FROM MParts_PerLoc) as mparts_perloc WHERE mparts_perloc.part_number = mparts_stock.part_number AND mparts_perloc.loc_id = mparts_stock.loc_id ; UPDATE mparts_serial SET mparts_serial.location = mparts_perloc.general_location FROM (SELECT * FROM MParts_PerLoc) as mparts_perloc WHERE mparts_perloc.part_number = mparts_serial.part_number AND mparts_perloc.loc_id = mparts_serial.loc_id";
				SqlCommand comm=new SqlCommand();
				AccessSP.Manual_Query(ConnectionString, qstr, comm);
				comm.Dispose();
				comm=null;
			}
			catch(Exception e)
			{
				throw new ApplicationException(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Uses the option rows stored with a blank loc_id as templates and copies them into every
		/// named location in Company_MLoc, replacing whatever that location had in each options
		/// table.
		/// </summary>
		public static void Migrate_ToProXXL_AllOptions(string ConnectionString, string UserName)
		{
			string qstr="";
			string tblname="";
			string LocName="";
			
			DataTable dttbl=null;
			DataTable dttbl_nam=null;
			DataTable dttbl_list=null;

			// Blank location names are excluded, so the template rows themselves are never treated
			// as a target location.
			qstr="SELECT loc_name FROM Company_MLoc WHERE loc_name <> '' ORDER BY loc_name ASC";
			dttbl_nam=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, null).Tables[0];

			// Lists user tables (type 'U') whose name starts with "options" and that have a loc_id
			// column; these are the tables the loops work through.
			qstr="SELECT t1.name FROM SysObjects as t1, SysColumns as t2 WHERE t1.id = t2.id AND t2.name = 'loc_id' and left(t1.name,7) = 'options' AND t1.type = 'U' ORDER BY t1.name ASC";
			dttbl_list=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, null).Tables[0];
			
			for (int x=0; x < dttbl_list.Rows.Count; x++)
			{
				if (dttbl != null)
				{
					dttbl=null;
				}
				dttbl=new DataTable();
 
				tblname=dttbl_list.Rows[x][0].ToString();

				// Reads the template rows of the current table. If a table has none, the inner
				// loop does not run and that table's location rows are left as they are.
				qstr="SELECT * FROM " + tblname + " WHERE loc_id = ''";	
				dttbl=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, null).Tables[0];

				//ok we have the options, now add to each valid location;
				for (int z=0; z < dttbl.Rows.Count; z++)
				{
					for (int x2=0; x2 < dttbl_nam.Rows.Count; x2++)
					{
						LocName=dttbl_nam.Rows[x2][0].ToString();

						//remove any existing preference for this location (TABLE SPECIFIC)
						qstr="DELETE FROM " + tblname + " WHERE loc_id = @loc_id";
						// The delete runs once for each template row, so when a table has several
						// template rows, each pass removes the row the previous pass added for
						// that location; the copy of the last template row is what remains.
						SqlCommand comm_del=new SqlCommand();
						comm_del.Parameters.Add("@loc_id", LocName);
						AccessSP.Manual_Query(ConnectionString, qstr, comm_del);
						comm_del.Dispose();

						//copy new info into location
						SqlDataAdapter da=new SqlDataAdapter("", ConnectionString);
						da.SelectCommand.CommandText="SELECT * FROM " + tblname + " WHERE loc_id = @loc_id";
						da.SelectCommand.Parameters.Add("@loc_id", LocName);
						DataSet ds2=new DataSet();
						da.Fill(ds2);
						// After the delete, the fill normally returns no rows, which is why the
						// newly added row is the one addressed as Rows[0].
						ds2.Tables[0].Rows.Add(ds2.Tables[0].NewRow());
						ds2.Tables[0].Rows[0]["loc_id"]=LocName;
			
						// Copies all template columns except id and loc_id, so the new row keeps
						// the target location set just above and gets its id from the database.
						CalvaTia.Data.CopyDataTable_Row.CopyData(dttbl.Rows[z], ds2.Tables[0].Rows[0], "id","loc_id", "");
									
						// The builder attaches itself to the adapter so Update can generate the
						// INSERT; GetChanges yields null when nothing changed, and AcceptChanges
						// then marks the local row as saved.
						SqlCommandBuilder comm=new SqlCommandBuilder(da);
						DataSet ds3=ds2.GetChanges();
						if (ds3 != null)
						{
							da.Update(ds3);
							ds2.AcceptChanges();
						}
					}
				}
			}
		}

		/// <summary>
		/// Works like Migrate_ToProXXL_AllOptions, but the template is the option rows of
		/// CurrentLocation, and that location is excluded from the targets so its own rows are not
		/// deleted.
		/// </summary>
		public static void Migrate_ToOtherProXXL_Locations_AllOptions(
			string ConnectionString, string UserName, string CurrentLocation)
		{
			string qstr="";
			string tblname="";
			string LocName="";
			
			DataTable dttbl=null;
			DataTable dttbl_nam=null;
			DataTable dttbl_list=null;


			SqlCommand comm_cur=new SqlCommand();
			// This one command, carrying @cur_loc, is reused for the location list and for each
			// table's template query, and it is disposed only after all loops finish.
			comm_cur.Parameters.Add("@cur_loc", CurrentLocation);
			qstr="SELECT loc_name FROM Company_MLoc WHERE loc_name <> '' AND loc_name <> @cur_loc ORDER BY loc_name ASC";
			dttbl_nam=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, comm_cur).Tables[0];

			qstr="SELECT t1.name FROM SysObjects as t1, SysColumns as t2 WHERE t1.id = t2.id AND t2.name = 'loc_id' and left(t1.name,7) = 'options' AND t1.type = 'U' ORDER BY t1.name ASC";
			dttbl_list=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, null).Tables[0];
			
			for (int x=0; x < dttbl_list.Rows.Count; x++)
			{
				if (dttbl != null)
				{
					dttbl=null;
				}
				dttbl=new DataTable();
 
				tblname=dttbl_list.Rows[x][0].ToString();

				// Reads the current location's rows from each options table; these rows are the
				// ones copied to each other location.
				qstr="SELECT * FROM " + tblname + " WHERE loc_id = @cur_loc";	
				dttbl=AccessSP.Manual_Query_DataSet(ConnectionString, qstr, comm_cur).Tables[0];

				//ok we have the options, now add to each valid location;
				for (int z=0; z < dttbl.Rows.Count; z++)
				{
					for (int x2=0; x2 < dttbl_nam.Rows.Count; x2++)
					{
						LocName=dttbl_nam.Rows[x2][0].ToString();

						//remove any existing preference for this location (TABLE SPECIFIC)
						qstr="DELETE FROM " + tblname + " WHERE loc_id = @loc_id";
						SqlCommand comm_del=new SqlCommand();
						comm_del.Parameters.Add("@loc_id", LocName);
						AccessSP.Manual_Query(ConnectionString, qstr, comm_del);
						comm_del.Dispose();

						//copy new info into location
						SqlDataAdapter da=new SqlDataAdapter("", ConnectionString);
						da.SelectCommand.CommandText="SELECT * FROM " + tblname + " WHERE loc_id = @loc_id";
						da.SelectCommand.Parameters.Add("@loc_id", LocName);
						DataSet ds2=new DataSet();
						da.Fill(ds2);
						ds2.Tables[0].Rows.Add(ds2.Tables[0].NewRow());
						ds2.Tables[0].Rows[0]["loc_id"]=LocName;
			
						CalvaTia.Data.CopyDataTable_Row.CopyData(dttbl.Rows[z], ds2.Tables[0].Rows[0], "id","loc_id", "");
									
						SqlCommandBuilder comm=new SqlCommandBuilder(da);
						DataSet ds3=ds2.GetChanges();
						if (ds3 != null)
						{
							da.Update(ds3);
							ds2.AcceptChanges();
						}
					}
				}
			}
			// Disposed last because every pass of the outer loop used it to read template rows.
			comm_cur.Dispose();
		}


		#endregion

	}
}
