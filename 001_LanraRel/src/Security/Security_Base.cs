/*
 * Loads one user's permission and logging flags for one application section by calling a
 * section-specific stored procedure, and exposes them through read-only properties. The
 * constructor first decides whether integration logging is on: the option must be set and the
 * Company row's serial_logging value must match a value computed from the company name and city.
 * It then reads the parts-only option and calls Load. LogDatabaseTransaction sends events whose
 * code is below ActionTaken.View to the integration table and, for inventory types when parts-only
 * logging is set, either to a background RealTimeLogging update or to that table. Static helpers
 * check admin rights and insert integration rows without needing an instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using LanraRel.Records;
using CalvaTia.Data;

namespace LanraRel.Security
{
	/// <summary>
	/// Your MAIN purpose of the Security_Base is to grab and compare all the users
	/// permissions from the database and put them up for evaluation in our security_event.
	/// </summary>
	/// 
	#region Security_Base
	public class Security_Base
	{
		//Access
		private bool bCanView = false;
		private bool bCanEdit = false;
		private bool bCanDelete = false;
		private bool bCanCreate = false;
		private bool bCanChangeStatus = false;
		private bool bCanEditPricesWhenInspected = false;
		private bool bCanChangeStatus_NotBackToOpen = false;

		/// <summary>
		/// Filled only by the PartsInspect procedure; every other section leaves both false.
		/// </summary>
		private bool bCanInspect = false;
		private bool bCanAlwaysInspect = false;

		//Logging
		private bool bLog_Creates = false;
		/// <summary>
		/// Together with bLog_Creates, these are read from columns 5 to 9 of most procedures and
		/// forced false for the CustomItems and Users procedures.
		/// </summary>
		private bool bLog_Deletes = false;
		private bool bLog_Edits = false;
		private bool bLog_Views = false;
		private bool bLog_Prints = false;

		/// <summary>
		/// Ends up true only when the option is on and the Company row's serial_logging equals the
		/// computed value, compared case-insensitively.
		/// </summary>
		private bool logIntegration = false;
		/// <summary>
		/// When set, LogDatabaseTransaction looks up the per-location real-time option and logs
		/// inventory types even if integration logging is off.
		/// </summary>
		private bool onlyLogParts = false;

		/// <summary>
		/// Stays "" unless the section is InspectionInfo_Parts.
		/// </summary>
		private string strInitials = "";
		public string dbString = "";
		private string strUserName = "";
		/// <summary>
		/// ld_locid, ld_realtime and ld_initialized cache the real-time option for the last
		/// location passed to LogDatabaseTransaction.
		/// </summary>
		private string ld_locid = "";
		/// <summary>
		/// Chooses the stored procedure in Load, and so the column layout it reads.
		/// </summary>
		private EBis_Sections enumSectionName;
		
		private bool ld_realtime = false;
		private bool ld_initialized = false;

		public Security_Base(string ConnectionString, string UserName, EBis_Sections SectionName)
		{
			dbString = ConnectionString;
			// A null UserName throws here, before any database work.
			strUserName = UserName.Trim();
			enumSectionName = SectionName;

			logIntegration = LanraRel.Config.Options_All.Log_ForIntegration(ConnectionString);
			if (logIntegration)
			{
				// Only the first Company row is checked; an empty table turns integration logging
				// off.
				System.Data.DataTable tbl = CalvaTia.Data.AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT TOP 1 name, city, serial_logging FROM Company", null).Tables[0];
				// if number for some reason was not set, then no integration logging needed
				if (tbl.Rows.Count == 0)
					logIntegration = false;
				// if there is a value, check if it is to enable logging, if so, double-check the serial number
				else if (tbl.Rows[0]["serial_logging"].ToString().ToLower() != LanraRel.Config.SerialNumbers.IntegrationLogging(tbl.Rows[0]["name"].ToString(), tbl.Rows[0]["city"].ToString()).ToLower())
					logIntegration = false;
				tbl.Dispose();
				tbl = null;
			}
			onlyLogParts = LanraRel.Config.Options_All.Log_ForPartsOnlyIntegration(ConnectionString);
			// Load runs last, so the flags are filled by the time construction finishes; a failure
			// to open the connection surfaces from the constructor as ApplicationException
			// "db666".
			Load();
		}

		/// <summary>
		/// Only the strings are cleared; permission flags keep their values, and later calls that
		/// use dbString receive null.
		/// </summary>
		public void DisposeEverything()
		{
			strInitials = "";
			strInitials = null;

			dbString = "";
			dbString = null;

			strUserName = "";
			strUserName = null;

			ld_locid = "";
			ld_locid = null;
		}

		/// <summary>
		/// Maps each section to its permission procedure; unlisted sections get "", which Load
		/// still uses as CommandText.
		/// </summary>
		private string GetSP_Name(EBis_Sections SectionName)
		{
			string sp = "";
			switch (SectionName)
			{
				case EBis_Sections.PurchaseOrders:
					sp = "Users_Security_PurchaseOrders";
					break;

				case EBis_Sections.Cores:
					sp = "Users_Security_Cores";
					break;

                case EBis_Sections.InspectionInfo_Parts:
                    sp = "Users_Security_PartsInspect";
                    break;

                case EBis_Sections.MasterParts:
                    sp = "Users_Security_MParts";
                    break;

                case EBis_Sections.OverTheCounter:
					sp = "Users_Security_OTC";
					break;

				case EBis_Sections.Customers:
					sp = "Users_Security_Customers";
					break;

				case EBis_Sections.Aircraft:
					sp = "Users_Security_Aircraft";
					break;

				case EBis_Sections.MasterVendors:
					sp = "Users_Security_Vendors";
					break;

				case EBis_Sections.CustomFields:
					sp = "Users_Security_CustomItems";
					break;

				case EBis_Sections.Users:
					sp = "Users_Security_Users";
					break;

				case EBis_Sections.Tools:
					sp = "Users_Security_Tools";
					break;

				case EBis_Sections.RepairOrder:
					sp = "Users_Security_RO";
					break;

				case EBis_Sections.WorkOrder:
					sp = "Users_Security_WO";
					break;

				case EBis_Sections.WorkOrder_General:
					sp = "Users_Security_WorkOrders_General";
					break;

				case EBis_Sections.WorkOrder_Parts:
					sp = "Users_Security_WorkOrders_Parts";
					break;

				case EBis_Sections.RepairOrder_General:
					sp = "Users_Security_RepairOrders_General";
					break;

				case EBis_Sections.RepairOrder_Parts:
					sp = "Users_Security_RepairOrders_Parts";
					break;

				default:
					sp = "";
					break;

			}
			return sp;
		}

		/// <summary>
		/// Security assessment of which permissions are allowed and which aren't
		/// </summary>
		public void Load()
		{
			// Read from the procedure's active column; when true, GiveNoAccess clears the rights
			// below.
			bool bl_useraccess_active = false;

			//STORED PROCEDURE to call to
			string sp = GetSP_Name(enumSectionName);


			SqlConnection conn = new SqlConnection(dbString);
			SqlCommand cmd = new SqlCommand();
			// Any failure while opening or setting up the command is replaced by
			// ApplicationException "db666", so the original exception is not passed on.
			try
			{
				conn.Open();
				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.CommandText = sp;
				cmd.Connection = conn;
				cmd.Parameters.Add("@username", System.Data.SqlDbType.NVarChar, 50, "username");
				cmd.Parameters["@username"].Value = strUserName;
			}
			catch
			{
				throw new System.ApplicationException("db666");
			}
			// ExecuteReader sits outside both try blocks, so an error from the procedure itself
			// reaches the caller directly.
			SqlDataReader sdr = cmd.ExecuteReader();
			try
			{
				// The result of Read is not checked; with no row, the first column access throws
				// InvalidOperationException, which the catch below handles.
				sdr.Read();
				// These two procedures return one permission column that grants all four rights,
				// plus an active flag in column 1; for example a row of (1, 0) gives full access,
				// while (1, 1) is then cleared by GiveNoAccess.
				if (sp == "Users_Security_CustomItems" || sp == "Users_Security_Users")
				{
					bCanCreate = System.Convert.ToBoolean(sdr[0]);
					bCanDelete = System.Convert.ToBoolean(sdr[0]);
					bCanEdit = System.Convert.ToBoolean(sdr[0]);
					bCanView = System.Convert.ToBoolean(sdr[0]);
					bl_useraccess_active = System.Convert.ToBoolean(sdr[1]);

					bLog_Creates = false;
					bLog_Deletes = false;
					bLog_Edits = false;
					bLog_Views = false;
					bLog_Prints = false;
				}
                else if (sp == "Users_Security_PartsInspect")
                {
                    // GetString throws on a NULL initials value; the catch below then leaves the
                    // inspect flags at their prior values.
                    strInitials = sdr.GetString(0);
                    bCanInspect = System.Convert.ToBoolean(sdr[1]);
                    bCanAlwaysInspect = System.Convert.ToBoolean(sdr[2]);
                }
				else
				{
					// Shared layout: columns 0 to 3 are create, delete, edit and view, column 4 is
					// the active flag, and columns 5 to 9 are the log flags.
					bCanCreate = System.Convert.ToBoolean(sdr[0]);
					bCanDelete = System.Convert.ToBoolean(sdr[1]);
					bCanEdit = System.Convert.ToBoolean(sdr[2]);
					bCanView = System.Convert.ToBoolean(sdr[3]);
					bl_useraccess_active = System.Convert.ToBoolean(sdr[4]);

					bLog_Creates = System.Convert.ToBoolean(sdr[5]);
					bLog_Deletes = System.Convert.ToBoolean(sdr[6]);
					bLog_Edits = System.Convert.ToBoolean(sdr[7]);
					bLog_Views = System.Convert.ToBoolean(sdr[8]);
					bLog_Prints = System.Convert.ToBoolean(sdr[9]);

					// Column 10 and beyond depend on the section: OTC and PurchaseOrders read a
					// status right, WO and RO read columns 10 to 12, and the general and parts WO
					// and RO procedures read only the price-edit right.
					if (sp == "Users_Security_OTC")
					{
						bCanChangeStatus = System.Convert.ToBoolean(sdr[10]);
					}

					if (sp == "Users_Security_WO" || sp == "Users_Security_RO")
					{
						bCanChangeStatus = System.Convert.ToBoolean(sdr[10]);
						bCanEditPricesWhenInspected = System.Convert.ToBoolean(sdr[11]);
						bCanChangeStatus_NotBackToOpen = System.Convert.ToBoolean(sdr[12]);
					}

					if (sp == "Users_Security_WorkOrders_General" || sp == "Users_Security_WorkOrders_Parts" || sp == "Users_Security_RepairOrders_General" || sp == "Users_Security_RepairOrders_Parts")
					{
						bCanEditPricesWhenInspected = System.Convert.ToBoolean(sdr[10]);
					}

					if (sp == "Users_Security_PurchaseOrders")
					{
						bCanChangeStatus = System.Convert.ToBoolean(sdr[10]);
					}
				}

				//if username activation is set to yes, then give them no access
				if (bl_useraccess_active)
				{
					// Clears view, create, edit, delete, the log flags and the status and price
					// flags; inspect flags and initials are left as read.
					GiveNoAccess(false);
				}
			}
			catch (Exception ex)
			{
				//if the username isn't found
				if (ex.Message == "Invalid attempt to read when no data is present.")
				{
					// Only this exact message counts as a missing user; any other error, such as
					// converting a DBNull column, keeps whatever flags were assigned before it.
					GiveNoAccess(false);
				}
			}
			//close connections
			sdr.Close();
			sdr = null;

			conn.Close();
			conn.Dispose();
			conn = null;

			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Sets the user to not have any logging rights or module rights
		/// </summary>
		/// <param name="Enable">What the value for bCanView, bCanEdit, etc will be set to</param>
		private void GiveNoAccess(bool Enable)
		{
			// Enable applies to the four rights and five log flags; the inspect flags are not
			// touched.
			bCanCreate = Enable;
			bCanView = Enable;
			bCanEdit = Enable;
			bCanDelete = Enable;
			bLog_Creates = Enable;
			bLog_Deletes = Enable;
			bLog_Edits = Enable;
			bLog_Views = Enable;
			bLog_Prints = Enable;
			// These three are always cleared, whatever Enable is.
			bCanChangeStatus = false;
			bCanEditPricesWhenInspected = false;
			bCanChangeStatus_NotBackToOpen = false;
		}

		public void LogDatabaseTransaction(string type, string field1, string field2, string field3, string field4, string field5, string field6, int what_event, string loc_id)
		{
			// Passes "" as the company name.
			LogDatabaseTransaction(type, field1, field2, field3, field4, field5, field6, what_event, loc_id, "");
		}
		/// <summary>
		/// Logs the activity done to a database in two places:
		/// 1. the integration logging if enabled
		/// 2. the online updater, for inventory parts
		/// </summary>
		public void LogDatabaseTransaction(string type, string field1, string field2, string field3, string field4, string field5, string field6, int what_event, string loc_id, string company_name)
		{
			// The lowered copy is used only for the inventory check; type itself is passed on
			// unchanged.
			string LowerType = type.ToLower();

			if (onlyLogParts)
			{
				// The option is queried on the first call and whenever loc_id changes; for
				// example, calls for locations A, A, B query it twice. Without onlyLogParts,
				// ld_realtime stays false.
				if (!ld_initialized || ld_locid != loc_id)
				{
					ld_initialized = true;
					ld_locid = loc_id;
					ld_realtime = LanraRel.Config.Options.UpdateOnlineInfoInRealTime(dbString, loc_id);
				}
			}

			// delete, edit, create, view, print
			if (what_event < (int)ActionTaken.View && logIntegration)
			{
				// LogToIntegrationTable still filters by type, so not every event here becomes a
				// row.
				LogToIntegrationTable(dbString, type, field1, field2, field3, field4, field5, field6, what_event, loc_id, company_name);
			}

			// Inventory events under parts-only logging go either to a background update or to the
			// integration table.
			if (what_event < (int)ActionTaken.View && onlyLogParts && IsTypeInventory(LowerType))
			{
				// The real-time path receives field2 as the part number.
				if (ld_realtime)
				{
					// do the real-time updates
					DoRealTimeUpdate(dbString, type, field2, loc_id, what_event);
				}
				else
				{
					// Skipped when integration logging is on, because the earlier call already
					// wrote the row; this keeps an event from producing two rows.
					if (!logIntegration)
					{
						// log the event
						LogToIntegrationTable(dbString, type, field1, field2, field3, field4, field5, field6, what_event, loc_id, company_name);
					}
				}
			}
		}

		/// <summary>
		/// Removes rows from the Integration logging
		/// </summary>
		/// <param name="type">Type of Integration log</param>
		/// <param name="field1">Usually, the Part Number</param>
		public void RemoveUnprocessedLogs(string type, string field1)
		{
			// All exceptions are swallowed, so a failed delete is silent to the caller.
			try
			{
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@type", System.Data.SqlDbType.VarChar, 50);
				cmd.Parameters.Add("@field1", System.Data.SqlDbType.VarChar, 50);

				cmd.Parameters["@type"].Value = type;
				cmd.Parameters["@field1"].Value = field1;

				CalvaTia.Data.AccessSP.NonQuery(dbString, "INTEG_TRANS_DELETE_SPEC", cmd);

				cmd.Dispose();
				cmd = null;
			}
			catch (System.Exception) { }
		}

		/// <summary>
		/// Makes another thread up and update the part if real time
		/// </summary>
		private static void DoRealTimeUpdate(string ConnectionString, string type, string PartNumber, string LocationID, int what_event)
		{
			// Each event gets its own RealTimeLogging instance; Update starts its thread and
			// returns at once, so its fields are not shared between events.
			RealTimeLogging realTimeLogging = new RealTimeLogging(ConnectionString);
			realTimeLogging.Update(type, PartNumber, LocationID, what_event);
		}

		/// <summary>
		/// Case-insensitive match on the four inventory type names.
		/// </summary>
		private static bool IsTypeInventory(string type)
		{
			type = type.ToLower();
			if (type == "mparts" || type == "mparts_perloc" || type == "mparts_serial" || type == "mparts_stock")
				return true;

			return false;
		}

		//PRIVATE METHODS
		private void LogUserEvent(string type, string field1, string field2, string field3, string field4, string field5, int what_event, string loc_id)
		{
			// An AccessLog row is written only when the log flag and the matching right are both
			// true. Codes 1 to 5 are create, delete, edit, view and print; view also needs a
			// non-empty user name, and print uses the view right. Any other code writes nothing.
			bool finalresult = false;
			switch (what_event)
			{
				//Created
				case 1:
					if (bLog_Creates == true && bCanCreate == true)
					{
						finalresult = true;
					}
					break;
				//Deleted
				case 2:
					if (bLog_Deletes == true && bCanDelete == true)
					{
						finalresult = true;
					}
					break;
				//Edited
				case 3:
					if (bLog_Edits == true && bCanEdit == true)
					{
						finalresult = true;
					}
					break;
				//Viewed
				case 4:
					if (bLog_Views == true && bCanView == true && UserName != "")
					{
						finalresult = true;
					}
					break;
				//Printed
				case 5:
					if (bLog_Prints == true && bCanView == true)
					{
						finalresult = true;
					}
					break;
			}
			//if admin said to log, then do it
			if (finalresult == true)
			{
				// Opening the connection is outside the try, so a connection failure reaches the
				// caller.
				SqlConnection conn = new SqlConnection(dbString);
				SqlCommand cmd = new SqlCommand();
				conn.Open();

				cmd.CommandType = System.Data.CommandType.StoredProcedure;
				cmd.CommandText = "AccessLog_Insert";
				cmd.Connection = conn;

				// Added first so that Parameters[0] reads the procedure's return value after
				// execution.
				cmd.Parameters.Add(new SqlParameter("@RETURN_VALUE", System.Data.SqlDbType.BigInt, 8, System.Data.ParameterDirection.ReturnValue, true, ((System.Byte)(10)), ((System.Byte)(0)), "", System.Data.DataRowVersion.Current, null));
				cmd.Parameters.Add("@type", System.Data.SqlDbType.NVarChar, 50, "type");
				cmd.Parameters["@type"].Value = type;
				cmd.Parameters.Add("@field1", System.Data.SqlDbType.NVarChar, 50, "field1");
				cmd.Parameters["@field1"].Value = field1;
				cmd.Parameters.Add("@field2", System.Data.SqlDbType.NVarChar, 50, "field2");
				cmd.Parameters["@field2"].Value = field2;
				cmd.Parameters.Add("@field3", System.Data.SqlDbType.NVarChar, 50, "field3");
				cmd.Parameters["@field3"].Value = field3;
				cmd.Parameters.Add("@field4", System.Data.SqlDbType.NVarChar, 50, "field4");
				cmd.Parameters["@field4"].Value = field4;
				cmd.Parameters.Add("@field5", System.Data.SqlDbType.NVarChar, 50, "field5");
				cmd.Parameters["@field5"].Value = field5;
				cmd.Parameters.Add("@what_event", System.Data.SqlDbType.SmallInt, 2, "what_event");
				cmd.Parameters["@what_event"].Value = what_event;
				cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.NVarChar, 100, "loc_id");
				cmd.Parameters["@loc_id"].Value = loc_id;
				cmd.Parameters.Add("@datetime_log", System.Data.SqlDbType.DateTime, 8, "datetime_log");
				// Stamped with the local clock of the machine running this code.
				cmd.Parameters["@datetime_log"].Value = System.DateTime.Now;
				cmd.Parameters.Add("@username", System.Data.SqlDbType.NVarChar, 50, "username");
				cmd.Parameters["@username"].Value = strUserName;
				// Failures of the insert are swallowed; the connection is still closed afterwards.
				try
				{
					cmd.ExecuteNonQuery();

					Int64 id_returned = System.Convert.ToInt64(cmd.Parameters[0].Value.ToString());
				}
				catch { }
				conn.Close();
				conn.Dispose();
				conn = null;
				cmd.Dispose();
				cmd = null;
			}
		}
		

		//PROPERTIES
		/// <summary>
		/// Can the user view the module Users
		/// </summary>
		public bool CanView
		{
			get
			{
				return bCanView;
			}
		}

		/// <summary>
		/// Can the user edit the module Users
		/// </summary>
		public bool CanEdit
		{
			get
			{
				return bCanEdit;
			}
		}

		/// <summary>
		/// Can the user create records in the module Users
		/// </summary>
		public bool CanCreate
		{
			get
			{
				return bCanCreate;
			}
		}

		/// <summary>
		/// Can the user delete records in the module Users
		/// </summary>
		public bool CanDelete
		{
			get
			{
				return bCanDelete;
			}
		}

		/// <summary>
		/// Can the user change status, only happens in some modules
		/// </summary>
		public bool CanChangeStatus
		{
			get
			{
				return bCanChangeStatus;
			}
		}

		/// <summary>
		/// Set only by the WO and RO procedures from column 12.
		/// </summary>
		public bool CanChangeStatus_NotBackToOpen
		{
			get
			{
				return bCanChangeStatus_NotBackToOpen;
			}
		}

		/// <summary>
		/// Username logged in
		/// </summary>
		public string UserName
		{
			get
			{
				return strUserName;
			}
		}

		/// <summary>
		/// Sets the user to be able all the rights of a module or completely disabled
		/// </summary>
		/// <param name="Enabled">True or False</param>
		public void SetAllSecurity(bool Enabled)
		{
			// Unlike GiveNoAccess, this leaves the log, status, price and inspect flags unchanged.
			bCanCreate = Enabled;
			bCanDelete = Enabled;
			bCanEdit = Enabled;
			bCanView = Enabled;
		}

        /// <summary>
        /// Filled only when the section is InspectionInfo_Parts.
        /// </summary>
        public bool CanInspectParts
        {
            get
            {
                return bCanInspect;
            }
        }

        public bool CanAlwaysInspectParts
        {
            get
            {
                return bCanAlwaysInspect;
            }
        }

		/// <summary>
		/// Returns the permission to edit when inspected. Works only for WO and RO module.
		/// </summary>
		public bool CanEditWhenInspected
		{
			// Also filled from column 10 by the general and parts WO and RO procedures.
			get
			{
				return bCanEditPricesWhenInspected;
			}
		}

		/// <summary>
		/// Returns the initials of the user
		/// </summary>
		public string Initials
		{
			get
			{
				return strInitials;
			}
		}

		/// <summary>
		/// Pass a username and it will determine if the user is allowed in the Administration area
		/// </summary>
		/// <param name="UserName">username</param>
		/// <returns>true or false</returns>
		public static bool IsUserAdmin(string ConnectionString, string UserName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@username", System.Data.SqlDbType.NVarChar, 50);
			// A null user name is sent as DBNull.
			cmd.Parameters["@username"].Value = (object)UserName ?? DBNull.Value;
			bool result = AccessSP.Manual_Query_Boolean(ConnectionString, "SELECT admin_menu FROM Users WHERE username = @username", cmd);
			cmd.Dispose();
			return result;
		}

		///////////////////////////////////////////////////////////////////////////
		/////////////////////////// INTEGRATION LOGGING ///////////////////////////
		///////////////////////////////////////////////////////////////////////////

		public static long LogToIntegrationTable(string ConnectionString, string type, string field1, string field2, string field3, string field4, string field5, string field6, int what_event, string loc_id)
		{
			// Defaults the company name to "" and the flag to false.
			return LogToIntegrationTable(ConnectionString, type, field1, field2, field3, field4, field5, field6, what_event, loc_id, "", false);
		}

		public static long LogToIntegrationTable(string ConnectionString, string type, string field1, string field2, string field3, string field4, string field5, string field6, int what_event, string loc_id, string company_name)
		{
			// Defaults the flag to false.
			return LogToIntegrationTable(ConnectionString, type, field1, field2, field3, field4, field5, field6, what_event, loc_id, company_name, false);
		}
		public static long LogToIntegrationTable(string ConnectionString, string type, string field1, string field2, string field3, string field4, string field5, string field6, int what_event, string loc_id, string company_name, bool Do_RealTimeUpdateChecking)
		{
			// this way types that we don't want to record do not go through
			if (type == "wo_overview" || type == "po_overview" || type == "otc_overview" || type == "customers" || type == "vendors" || type == "deposits" || type == "wo_warranty" || IsTypeInventory(type))
			{
				// Only the listed types are written: the non-inventory names are compared
				// case-sensitively, and inventory names in any case. A filtered type returns 0
				// without touching the database.
				SqlCommand cmd = new SqlCommand();
				cmd.Parameters.Add("@type", System.Data.SqlDbType.NVarChar, 50, "type");
				cmd.Parameters["@type"].Value = type;
				cmd.Parameters.Add("@field1", System.Data.SqlDbType.NVarChar, 50, "field1");
				cmd.Parameters["@field1"].Value = field1;
				cmd.Parameters.Add("@field2", System.Data.SqlDbType.NVarChar, 50, "field2");
				cmd.Parameters["@field2"].Value = field2;
				cmd.Parameters.Add("@field3", System.Data.SqlDbType.NVarChar, 50, "field3");
				cmd.Parameters["@field3"].Value = field3;
				cmd.Parameters.Add("@field4", System.Data.SqlDbType.NVarChar, 50, "field4");
				cmd.Parameters["@field4"].Value = field4;
				cmd.Parameters.Add("@field5", System.Data.SqlDbType.NVarChar, 50, "field5");
				cmd.Parameters["@field5"].Value = field5;
				cmd.Parameters.Add("@field6", System.Data.SqlDbType.NVarChar, 50, "field6");
				cmd.Parameters["@field6"].Value = field6;
				cmd.Parameters.Add("@what_event", System.Data.SqlDbType.SmallInt, 2, "what_event");
				cmd.Parameters["@what_event"].Value = what_event;
				cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.NVarChar, 50, "loc_id");
				cmd.Parameters["@loc_id"].Value = loc_id;
				cmd.Parameters.Add("@company_name", System.Data.SqlDbType.NVarChar, 50, "company_name");
				cmd.Parameters["@company_name"].Value = company_name;
				
				Int64 ID = 0; //variable for identifier

				// The identity returned by Integ_Trans_Insert becomes the method's result.
				ID = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentity(ConnectionString, "Integ_Trans_Insert", cmd);

				cmd.Dispose();
				cmd = null;
				return ID;
			}
			return 0;
		}

	}
	#endregion
}
