/*
 * Reads per-location settings from the database by running named stored procedures through
 * AccessSP. Almost every method builds a fresh SqlCommand with a @loc_id varchar(50) parameter and
 * returns what the matching AccessSP helper (Boolean_SP, Double_SP, String_SP or Table_SP) gives
 * back. Settings with several values read the first row of the returned table into a fixed-size
 * array, and each entry keeps its default when no row comes back. One method seeds a default
 * currency on an empty database, and another changes work orders instead of reading a setting. The
 * methods keep nothing between calls, so callers may use them in any order.
 */
using System;
using CalvaTia;
using CalvaTia.Data;
using System.Data;
using System.Data.SqlClient;


namespace LanraRel.Config
{
	public partial class Options
	{
		private static long NewPKeyVal = 0;

		/// <summary>
		/// Returns whatever Boolean_SP makes of the procedure's result for this location. The
		/// command is disposed only after the call has finished with it.
		/// </summary>
		public static bool WO__Invoice_SummaryOSRInfoByItemVendor(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			bool flag = AccessSP.Boolean_SP(ConnectionString, "Options_WO_Invoice_SumOSRByItemVendor", cmd);
			cmd.Dispose();

			return flag;
		}

		/// <summary>
		/// The double comes straight from Double_SP. Any scaling or meaning of the number is set by
		/// the procedure, not here.
		/// </summary>
		public static double OvertimeRate(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Double_SP(ConnectionString, "Options_GetOTExtra", cmd);
		}

		/// <summary>
		/// Same shape as OvertimeRate, reading a different procedure.
		/// WO_AddedHours_Inspection_SetOpenWOs below runs a related procedure that writes instead
		/// of reads.
		/// </summary>
		public static double AddedInspectHours(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Double_SP(ConnectionString, "Options_GetAddedInspectHours", cmd);
		}

		/// <summary>
		/// Like the other single-flag lookups here, this sends the location alone, and the
		/// true/false answer is whatever Boolean_SP derives from the procedure.
		/// </summary>
		public static bool DoNotUseMarkup(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_IfNoMarkup", cmd);
		}

		public static bool DiscountLevelsAreOverCost(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_LevelsOverCost", cmd);
		}

		public static bool UpdateOnlineInfoInRealTime(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_GetUpdateOnlineRealTime", cmd);
		}

		public static bool SecondCompanyName_UseDivision(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Boolean_SP(ConnectionString, "Options_SecondCompIsDivision", cmd);
		}

		public static bool SecondCompanyDivision__UseSeparateInstructions(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Boolean_SP(ConnectionString, "Options_Divisions_SepInstructs", cmd);
		}

		public static bool LimitHoursWorkedToEstimatedHours(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_LimitHoursToEstimatedHrs", cmd);
		}

		public static bool LogLabelsForPartsPOs(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_PrintLabelsForPOs", cmd);
		}

		/// <summary>
		/// Returns three flags taken from columns 0, 1 and 2 of the first row. Any further rows or
		/// columns are ignored.
		/// </summary>
		public static bool[] LogBook__UseExtraCategories(string ConnectionString, string LocationID)
		{
			bool[] BB = new bool[3];
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_LB_FloatCategory", cmd);
			cmd.Dispose();
			cmd = null;

			// These falses are what the caller gets when the procedure returns no row.
			BB[0] = false; BB[1] = false; BB[2] = false;
			if (dt.Rows.Count > 0)
			{
				// A DBNull in any of these columns makes Convert.ToBoolean throw
				// InvalidCastException, so each of the three columns needs a real value whenever a
				// row exists.
				BB[0] = Convert.ToBoolean(dt.Rows[0][0]);
				BB[1] = Convert.ToBoolean(dt.Rows[0][1]);
				BB[2] = Convert.ToBoolean(dt.Rows[0][2]);
			}
			dt.Dispose();
			dt = null;
			
			return BB;
		}

		public static bool HideMPartsRetailOnOTCInvoice(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Boolean_SP(ConnectionString, "Options_HideMPartsRetail_OTC", cmd);
		}

		public static bool ShowOTCTrackingNumber(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.Boolean_SP(ConnectionString, "Options_ShowOTCTrackInfo", cmd);
		}

		/// <summary>
		/// Unlike the other lookups, this also sends the user and whether the order is an RO. The
		/// same location can therefore give different answers per user and per kind of order.
		/// </summary>
		public static bool WO__ItemAuthorizationDefaultsToYes(string ConnectionString, string LocationID, long UserID, bool IsRO)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@is_ro", SqlDbType.Bit, 1);

			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@user_id"].Value = UserID;
			cmd.Parameters["@is_ro"].Value = IsRO;

			return AccessSP.Boolean_SP(ConnectionString, "Options_WOItemAuthYes", cmd);
		}


		/// <summary>
		/// Opens its own connection and counts the rows in Options_Currency. Only when the count is
		/// zero does it add a "Dollars" currency at rate 1 and make it the default, so calling this
		/// again on a database that already has currencies changes nothing.
		/// </summary>
		public static void Set_WhenStartingForFirstTime(string ConnectionString)
		{
			try
			{
				int num = 0;
				SqlConnection conn = new SqlConnection(ConnectionString);
				conn.Open();

				SqlCommand cmd = new SqlCommand();
				cmd.Connection = conn;
				cmd.CommandType = CommandType.Text;
				cmd.CommandText = "SELECT count(id) FROM Options_Currency";

				// count(id) counts only non-null ids, and ExecuteScalar returns that single value,
				// which is converted to int for the zero test.
				num = Convert.ToInt32(cmd.ExecuteScalar());
				if (num == 0) // --The Options - Currency table is empty, load the dollar info
				{
					Currency NewCurrency = new Currency(ConnectionString);
					NewCurrency.AddNew("Dollars", "English (United States)", "USD");
					// Rate is set after AddNew and before SaveInfo, the call that stores the new
					// currency.
					NewCurrency.Rate = 1;
					NewCurrency.SaveInfo();

					// Passes the same "Dollars" name used for the new currency just created,
					// together with the number 1033.
					Currency_Default.SetDefaults(ConnectionString, "Dollars", 1033);
				}
				conn.Close();
			}
			catch (Exception ex)
			{
				// Any failure in the block, from opening the connection to saving the currency,
				// surfaces as an ApplicationException. It carries the caught exception's message,
				// and the caught exception's own InnerException becomes its inner exception.
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}

		public static bool UsingTechnicianCodes(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_IsUsingTechCodes", cmd);
		}

		public static bool AutoPriceParts(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_GetAutoPricingSettings", cmd);
		}

		public static bool WO_LogBook_UseBiggerFont(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_UseBiggerFont_LBook", cmd);
		}

		public static bool WO__Signoff_GotoNextItemFinal(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_GotoNextItemOnFinal", cmd);
		}

		public static bool WO_LogBook_UseExtraLargeFont(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_UseExtraLargeFont_LBook", cmd);
		}

		public static bool WO_LogBook_UseXXLFont(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "Options_LB_XXLFont", cmd);
		}

		public static string GetCreditCardsForInvoice(string ConnectionString)
		{
			SqlCommand cmd = new SqlCommand();
			return AccessSP.String_SP(ConnectionString, "Options_CCards_ListForInvoice", cmd);
		}

		public static string DisplaySchedulerBy(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.String_SP(ConnectionString, "Options_DisplaySchedulerBy", cmd);
		}

		/// <summary>
		/// Stores the result before disposing the command, so the command is released before the
		/// string is returned.
		/// </summary>
		public static string Rename__Tax(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			string FinalDesc = AccessSP.String_SP(ConnectionString, "Options_RenameTax", cmd);
			cmd.Dispose();
			cmd = null;
			
			return FinalDesc;
		}

		public static string GetDefault_OTCType(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.String_SP(ConnectionString, "Options_GetDefault_OTCType", cmd);
		}

		public static string GetDefault_MPartType(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.String_SP(ConnectionString, "Options_DefaultMPartType", cmd);
		}

		public static string GetDefault_MPartCondition(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.String_SP(ConnectionString, "Options_DefaultMPartCondition", cmd);
		}
		
		/// <summary>
		/// Runs a stored procedure through NonQuery for the location and returns nothing. Callers
		/// get no count of the affected work orders.
		/// </summary>
		public static void WO_AddedHours_Inspection_SetOpenWOs(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			AccessSP.NonQuery(ConnectionString, "WO_SET_ADDEDINSPECTHRS", cmd);
			cmd.Dispose();
			cmd = null;
		}

		public static string GetDefault_TypeOfRepairOrder(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.String_SP(ConnectionString, "Options_DefaultROType", cmd);
		}

		public static string GetDefault_WOType(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			return AccessSP.String_SP(ConnectionString, "Options_GetDefault_WOType", cmd);
		}

		/// <summary>
		/// Returns two strings taken from the first row's first two columns. Both stay "" when
		/// there is no row, and a DBNull column also gives "", because DBNull.ToString returns an
		/// empty string.
		/// </summary>
		public static string[] GetOnlineCode(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			string[] OnlineInfo = new string[2];
			OnlineInfo[0] = "";
			OnlineInfo[1] = "";
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_GetOnlineCode", cmd);
			if (dt.Rows.Count > 0) 
			{
				OnlineInfo[0] = dt.Rows[0][0].ToString();
				OnlineInfo[1] = dt.Rows[0][1].ToString();
			}
			dt.Dispose();
			dt = null;
			cmd.Dispose();
			cmd = null;

			return OnlineInfo;
		}

		/// <summary>
		/// Returns the start and end times of the work day. When the procedure returns no row, both
		/// entries stay default(DateTime), which is DateTime.MinValue. When a row exists but a
		/// column can't be converted, for example a DBNull in column 0, that entry falls back to
		/// 8:00 (or 17:00 for column 1) on a fixed day instead.
		/// </summary>
		public static DateTime[] Scheduler_WorkDay_Times(string ConnectionString, string LocationID)
		{
			DateTime[] DD = new DateTime[2];

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_Scheduler_WorkDayInfo", cmd);
			if (dt.Rows.Count > 0)
			{
				// Each column is converted in its own try, so a bad start time does not stop the
				// end time from being read.
				try { DD[0] = Convert.ToDateTime(dt.Rows[0][0]);}
				catch (Exception){DD[0] = new DateTime(2000, 10, 1, 8, 0, 0);}

				try { DD[1] = Convert.ToDateTime(dt.Rows[0][1]);}
				catch (Exception){DD[1] = new DateTime(2000, 10, 1, 17, 0, 0);}

			}

			return DD;
		}
		
		/// <summary>
		/// Same three-flag pattern as LogBook__UseExtraCategories. It returns all false when there
		/// is no row and reads columns 0 to 2 of the first row otherwise.
		/// </summary>
		public static bool[] AutoAdjustCoreInfo(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			bool[] BB = new bool[3];
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_GetCoreInfo", cmd);
			if (dt.Rows.Count == 0)
			{
				BB[0] = false; BB[1] = false; BB[2] = false;
			}
			else
			{
				BB[0] = Convert.ToBoolean(dt.Rows[0][0]);
				BB[1] = Convert.ToBoolean(dt.Rows[0][1]);
				BB[2] = Convert.ToBoolean(dt.Rows[0][2]);
			}

			return BB;
		}

		/// <summary>
		/// The three flags are set false before the query, so an empty result returns them
		/// unchanged. As in the other flag arrays, a DBNull column throws instead of reading as
		/// false.
		/// </summary>
		public static bool[] DeletingPart_DoNotAskInfo(string ConnectionString, string LocationID)
		{
			bool[] BB = new bool[3];
			BB[0] = false; BB[1] = false; BB[2] = false;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_AskInfoOnDeletePart", cmd);
			if (dt.Rows.Count > 0)
			{
				BB[0] = Convert.ToBoolean(dt.Rows[0][0]);
				BB[1] = Convert.ToBoolean(dt.Rows[0][1]);
				BB[2] = Convert.ToBoolean(dt.Rows[0][2]);
			}
			dt.Dispose();
			dt = null;
			cmd.Dispose();
			cmd = null;

			return BB;
		}

		/// <summary>
		/// Returns a pair of strings from the first row, index 0 then index 1. Both are "" when the
		/// procedure returns no row.
		/// </summary>
		public static string[] Get_Mooney_UserPass(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_GetMooneyUserPass", cmd);
			// The command is disposed as soon as the table is filled, since it is not needed to
			// read the rows.
			cmd.Dispose();
			cmd = null;
			
			string[] XX = new string[2];
			XX[0] = ""; XX[1] = "";
			if (dt.Rows.Count > 0)
			{
				XX[0] = dt.Rows[0][0].ToString();
				XX[1] = dt.Rows[0][1].ToString();
			}
			dt.Dispose();
			dt = null;

			return XX;
		}

		/// <summary>
		/// Runs Get_Mooney_UserPass on every call and returns true only when both strings are
		/// non-empty. For example, ("abc", "") gives false, and a DBNull in either column also
		/// reads as "" and gives false.
		/// </summary>
		public static bool Allow_Mooney_OnlineInfo(string ConnectionString, string LocationID)
		{
			string[] XX = Get_Mooney_UserPass(ConnectionString, LocationID);
			if (XX[0] != "" && XX[1] != "")
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads a flag for the location through a procedure whose name doesn't start with
		/// "Options_". The result still comes from Boolean_SP like the other flags.
		/// </summary>
		public static bool OTC__ConvertQuote_UseCurrentDate(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

			return AccessSP.Boolean_SP(ConnectionString, "OTC_CONVERTQUOTENEWDATE", cmd);
		}



	}
}
