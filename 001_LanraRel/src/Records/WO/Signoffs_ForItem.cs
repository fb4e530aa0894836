using System;
using System.Data; 
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Used to Load and Save signoffs (required items) for an estimate.
	/// signoffs are required to be done in a certain order too.
	/// </summary>
	public class Signoffs_ForItem
	{
		#region Variables
		/// <summary>
		/// State of one loaded sign-off row; lID of 0 means nothing is loaded and add or remove
		/// will throw.
		/// </summary>
		private string dbString;
		private long lID = 0;
		private long lWO_Estimate_ID = 0;
		private string strSignoffName = "";
		private string strInspectBy = "";
		private string strInspectDate = "";
		private string strPrimarySignoffName = "";
		#endregion

		#region Constructor - requires connection string
		/// <summary>
		/// Requires database connection string.
		/// </summary>
		/// <param name="ConnectionString"></param>
		public Signoffs_ForItem(string ConnectionString)
		{
			dbString = ConnectionString; 
			// The lock-item sign-off name is read once here; a later settings change is not seen
			// by this instance.
			strPrimarySignoffName = LanraRel.Config.Options_All.Get_Signoff_LockItem(dbString);
		}
		#endregion

		public event RefreshSignoffList Refresh_SignoffList;
		public event AddedPrimarySignoff Added_PrimarySignoff;
		/// <summary>
		/// Uses the same delegate type as Added_PrimarySignoff; both receive the estimate ID.
		/// </summary>
		public event AddedPrimarySignoff Removed_PrimarySignoff;

		#region LoadSignoff - by ID or by WO_Estimate_ID
		public void LoadSignoff(long ID)
		{
			ActualLoad(ID, 0, "");
		}

		public void LoadSignoff(long WO_Estimate_ID, string SignoffName)
		{
			ActualLoad(0, WO_Estimate_ID, SignoffName);
		}

		private void ActualLoad(long ID, long WO_Estimate_ID, string SignoffName)
		{
			DataTable dt;
			string strSP = "";
			SqlCommand cmd = new SqlCommand();
			// A positive ID wins; otherwise the row is looked up by estimate ID and sign-off name.
			if (ID > 0)
			{
				cmd.Parameters.Add("@id", ID);
				strSP = "WO_Signoffs_ForWO_SelectID";
			}
			else
			{
				cmd.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);
				cmd.Parameters.Add("@name", SignoffName);
				strSP = "WO_Signoffs_ForWO_Select";
			}

			dt = AccessSP.Table_SP(dbString, strSP, cmd);
			
			if (dt.Rows.Count > 0)
			{
				lID = Convert.ToInt64(dt.Rows[0]["id"]);
				lWO_Estimate_ID = Convert.ToInt64(dt.Rows[0]["fid"]);
				strSignoffName = dt.Rows[0]["name"].ToString();
				strInspectBy = dt.Rows[0]["inspect_by"].ToString();
				strInspectDate = LoadSaveDate.GetDate(dt, 0, "inspect_date");
			}
			else
			{
				// No match resets every field, so a failed reload leaves lID at 0.
				lID = 0;
				lWO_Estimate_ID = 0;
				strSignoffName = "";
				strInspectBy = "";
				strInspectDate = "";
			}
			dt.Dispose(); dt = null;
		}
		#endregion
		
		#region InsertRecord 
		/// <summary>
		/// Static method to insert a signoff directly, mainly used for restores.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="WO_Estimate_ID"></param>
		/// <param name="Name"></param>
		/// <param name="InspectedBy"></param>
		/// <param name="InspectDate"></param>
		public static void InsertRecord(string ConnectionString, long WO_Estimate_ID,
			string Name, string InspectedBy, string InspectDate)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);
			cmd.Parameters.Add("@signoff_name", Name);
			System.Data.SqlTypes.SqlDateTime InspDate;
			// An empty date means not inspected, so the inspector is cleared too to keep name and
			// date paired.
			if (InspectDate == "")
			{
				InspDate = System.Data.SqlTypes.SqlDateTime.Null;
				InspectedBy = "";
			}
			else
			{
				try
				{
					InspDate = System.Data.SqlTypes.SqlDateTime.Parse(InspectDate);
				}
				catch(Exception) 
				{
					InspDate = System.Data.SqlTypes.SqlDateTime.Null;
					InspectedBy = "";
				}
			}
			cmd.Parameters.Add("@inspect_by", InspectedBy);
			cmd.Parameters.Add("@inspect_date", InspDate);

			AccessSP.NonQuery(ConnectionString, "WO_Signoffs_ForWO_InsertManually", cmd);

			cmd.Dispose(); cmd = null;
		}
		#endregion

		#region HasRIISignoffOnItem
		/// <summary>
		/// Nonzero from the procedure means the item also carries an RII sign-off.
		/// </summary>
		private bool HasRIISignoffOnItem(long CurrentSignOffID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
			cmd.Parameters["@id"].Value = CurrentSignOffID;

			int k = AccessSP.Int_SP(dbString, "WO_Signoffs_ForWO_HasRIISignoffOnItem", cmd);

			cmd.Dispose(); cmd = null;
			if (k != 0) return true;
			return false;
		}
		#endregion

		#region AddSignoff (using and without InspectDate)
		public string AddSignoff(string Password, long UserID)
		{
			return AddSignoff(Password, "", UserID);
		}
		public long Get_OnSignoffID()
		{
			return lID; 
		}

		/// <summary>
		/// Adds inspection item, make sure LoadSignoff has been called first.
		/// </summary>
		/// <param name="Password">Password of Inspector.</param>
		/// <returns>Success if success.</returns>
		public string AddSignoff(string Password, string InspectDate, long UserID)
		{
			if (lID == 0) 
			{
				throw new ApplicationException("db670");
			}

			if (strInspectBy != "") 
			{
				throw new ApplicationException("db705");
			}

			// Name captured before the reload below, which replaces the loaded fields.
			string strSignoff = this.SignoffName;
			string strReturn = "";

			//get inspector information
			LanraRel.Config.BasicInspectInfo bi;
			bi = LanraRel.Config.Users.GetInspectorInfoFromPassword(dbString, Password);
			
			//If the user is an inspector, we mind less.  If the signoff
			//is an RII and the user is an RII then that is fine too.
			//You must have the inspector role in the user database.
			if (bi.IsInspector || 
				(this.SignoffName == "RII" && bi.IsRII))
			{
				SqlCommand cmd = new SqlCommand();
				try
				{
					cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
					cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
					cmd.Parameters.Add("@inspect_by", SqlDbType.VarChar, 50);
					cmd.Parameters.Add("@inspect_date", SqlDbType.DateTime, 8);

					cmd.Parameters["@id"].Value = lID;
					cmd.Parameters["@user_id"].Value = UserID;
					cmd.Parameters["@inspect_by"].Value = bi.UserName;
					// An empty date is sent as NULL, leaving the date to the procedure.
					if (InspectDate == "")
					{
						cmd.Parameters["@inspect_date"].Value = System.DBNull.Value;
					}
					else
					{
						cmd.Parameters["@inspect_date"].Value = InspectDate;
					}

					strReturn = AccessSP.NonQuery_ReturnString4000Result(dbString, 
						"WO_Signoffs_ForWO_AddInspection", cmd);

					// Any result other than "OK" is returned to the caller unchanged, with no
					// reload or events.
					if (strReturn == "OK")
					{
						//reload info
						this.LoadSignoff(lID);

						//Call the method that refreshes the signoff list
						//on the estimate portion of the item
						if (this.Refresh_SignoffList != null)
						{
							this.Refresh_SignoffList(lID);
						}

						// RII always triggers the event; the primary sign-off triggers it only
						// when the item has no RII, so the RII sign-off marks completion in that
						// case.
						if (strSignoff == "RII" ||
							(strSignoff == this.strPrimarySignoffName && 
							 strSignoff != "RII" &&
							 !this.HasRIISignoffOnItem(lID)) )
						{
							// Listener exceptions are swallowed so a failing handler cannot turn a
							// stored sign-off into a failure result.
							try
							{
								//Call the method that adds the current item to the W/O
								//Invoice thing.
								this.Added_PrimarySignoff(lWO_Estimate_ID);
							}
							catch(Exception)
							{
							}
						}
					}
				}
				catch(Exception e)
				{
					// Exception text becomes the result string instead of propagating.
					strReturn = e.Message;
				}
			}
			else 
			{
				strReturn = "db706";
			}
			return strReturn;
		}
		#endregion

		#region RemoveSignoff
		public string RemoveSignoff(string Password)
		{
			if (lID == 0) 
			{
				throw new ApplicationException("db670");
			}

			// Throws when nothing is loaded or the sign-off has no inspector to remove.
			if (strInspectBy == "") 
			{
				throw new ApplicationException("db705");
			}

			string strSignoff = this.SignoffName;
			string strReturn = "";

			//get inspector information
			LanraRel.Config.BasicInspectInfo bi;
			bi = LanraRel.Config.Users.GetInspectorInfoFromPassword(dbString, Password);

			//If the user is an inspector, we mind less.  If the signoff
			//is an RII and the user is an RII then that is fine too.
			//You must have the inspector role in the user database.
			if (bi.IsInspector || 
				(this.SignoffName == "RII" && bi.IsRII))
			{
				// Only the inspector who signed may withdraw it; anyone else gets "db706".
				if (bi.UserName == this.strInspectBy)
				{
					SqlCommand cmd = new SqlCommand();
					cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);

					cmd.Parameters["@id"].Value = lID;

					strReturn = AccessSP.NonQuery_ReturnStringResult(dbString,
						"WO_Signoffs_ForWO_RemoveInspection", cmd);

					cmd.Dispose(); cmd = null;
					if (strReturn == "OK")
					{
						//reload info
						this.LoadSignoff(lID);

						//Call the method that refreshes the signoff list
						//on the estimate portion of the item
						try
						{
							this.Refresh_SignoffList(lID);
						}
						catch(Exception)
						{
						}

						// Unlike adding, removal raises the event for the primary name only, with
						// no RII check.
						if (strSignoff == this.strPrimarySignoffName)
						{
							try
							{
								//Call the method that removes the current item from the W/O
								//Invoice thing.
								this.Removed_PrimarySignoff(lWO_Estimate_ID);
							}
							catch(Exception)
							{
							}
						}
					}
				}
				else
				{
					strReturn = "db706";
				}
			}
			else 
			{
				strReturn = "db706";
			}
			return strReturn;
		}
		#endregion

		#region Properties
		/// <summary>
		/// ID of WO_Estimate that this signoff belongs to.
		/// </summary>
		public long ForeignID_WO_Estimate_ID
		{
			get 
			{
				return lWO_Estimate_ID; 
			}
		}

		/// <summary>
		/// Name of Signoff
		/// </summary>
		public string SignoffName
		{
			get 
			{
				return strSignoffName; 
			}
		}

		/// <summary>
		/// Who inspected the signoff.
		/// </summary>
		public string Inspected_By
		{
			get 
			{
				return strInspectBy; 
			}
		}

		/// <summary>
		/// Date the signoff was inpected.
		/// </summary>
		public string Inspected_Date
		{
			get 
			{
				return strInspectDate; 
			}
		}

		/// <summary>
		/// Inspector and inspection date of the signoff.
		/// </summary>
		public string InspectionInfo
		{
			get
			{
				// Example: inspector "smith" with date "01/02" gives "smith (01/02)"; uninspected
				// gives "".
				if (strInspectBy != "")
				{
					return strInspectBy + " (" + strInspectDate + ")";
				}
				else
				{
					return "";
				}
			}
		}

		/// <summary>
		/// Date signoff completed.
		/// </summary>
		public string Date_Completed
		{
			get 
			{
				return strInspectDate; 
			}
		}

		#endregion

		#region ListForItem - Listing signoffs in order
		/// <summary>
		/// This class lists all signoffs for an item in the order defined by the rules table.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="WO_Estimate_ID"></param>
		/// <returns></returns>
		public static DataTable ListForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Signoffs_ForWO_ListForItem", cmd);

			cmd.Dispose(); cmd = null; 
			return dt;
		}
		#endregion

		#region GetEstimateIDAndStatus_FromSignOffRecord
		/// <summary>
		/// Table of WO_Estimate_ID and status
		/// </summary>
		/// <param name="ConnectionString">DB connection string</param>
		/// <param name="SignOffID">ID of the signoff</param>
		/// <returns>Datatable</returns>
		public static DataTable GetEstimateIDAndStatus_FromSignOffRecord(string ConnectionString,
			long SignOffID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@signoff_id", SqlDbType.BigInt, 8);
			cmd.Parameters["@signoff_id"].Value = SignOffID;
			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Signoffs_GetItemStatus", cmd);
			cmd.Dispose(); cmd = null;
			return dt;
		}
		#endregion 

		#region PreSignoffValidation - For Web Service
		/// <summary>
		/// Returns the procedure's string unchanged; its meaning is decided by the caller.
		/// </summary>
		public static string PreSignoffValidation(string ConnectionString, long SignOffID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@signoff_id", SqlDbType.BigInt, 8);
			cmd.Parameters["@signoff_id"].Value = SignOffID;

			string sReturn;

			#region Check for SQL String return values
			sReturn = AccessSP.String_SP(ConnectionString, "WO_PreItemSignoff_Check", cmd);

			#endregion

			cmd.Dispose(); cmd = null;

			return sReturn;
		}
		#endregion

		#region ListSignoffItems_ForInvoice
		public static DataTable ListSignoffItems_ForInvoice(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);

			DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Signoffs_ForWO_ListForInvoice", cmd);

			cmd.Dispose(); cmd = null;
			return dt;
		}
		#endregion

		/// <summary>
		/// Renames every stored sign-off carrying the old name, keeping item rows in step with a
		/// renamed sign-off.
		/// </summary>
		public static void ChangedSignoffName(string ConnectionString, string OldName, string NewName)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@oldname", OldName);
			cmd.Parameters.Add("@newname", NewName);

			AccessSP.NonQuery(ConnectionString, "WO_Signoffs_ForWO_UpdateSignoffName", cmd);

			cmd.Dispose(); cmd = null;
		}

		/// <summary>
		/// Runs Estimate.AddSignoffItems for each estimate of the work order; non-positive IDs are
		/// skipped.
		/// </summary>
		public static void AddMissingSignoffs(string ConnectionString, long WO_Overview_ID)
		{
			string strSQL = "SELECT id FROM WO_Estimate WHERE fid = @fid";
			long item_id = 0;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
			cmd.Parameters["@fid"].Value = WO_Overview_ID;

			DataTable dt = AccessSP.Manual_Query_DataSet(ConnectionString, strSQL, cmd).Tables[0];

			cmd.Dispose(); cmd = null;

			for(int i = 0; i < dt.Rows.Count; i++)
			{
				item_id = Convert.ToInt64(dt.Rows[i][0]);
				if (item_id > 0)
				{
					Estimate.AddSignoffItems(ConnectionString, item_id);
				}
			}

			dt.Dispose(); dt = null;
		}
	}
}
