using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Config;

namespace LanraRel.Records.PO.Parts
{
	/// <summary>
	/// AutoReorder_MinMax adds parts to POs if they are below their min.  Quantity ordered is
	/// Max - Stock
	/// </summary>
	/// <example>
	/// <code>
	/// string connstring = "password=<password>;persist security info=False;user id=garnodor;Database=GarnoDor_3;server=yourserver;packet size=4096";
	/// string companyname = "Your Company Name"
	/// string username = "admin"
	/// string LocationID = "xxxx-xxxx-xxxx-xxxx";
	/// AutoReorder_MinMax autoreorder = new AutoReorder_MinMax(connstring, LocationID, companyname, username, false, false);
	/// DataTable dtLog = autoreorder.StartAutoReorder();
	/// </code>
	/// </example>
	public class AutoReorder_MinMax
	{
		private string dbString;
		private string glbLocNow;
		private string strCompName;
		private string strUserName;
		private string strDepartPrefix;
		private bool bUseIndiv;
		private bool bUseDepartments;

		/// <summary>
		/// Event that is fired for each vendor whose parts are being reordered.  The string returned is the current vendor name.
		/// </summary>
		public event AutoReorder_OnVendor Auto_Reorder_OnVendor;

		/// <summary>
		/// Event that is fired before the list of parts used to determine which parts to reorder is retrieved.  No parameters returned.
		/// </summary>
		public event AutoReorder_GettingListOfParts Auto_Reorder_GettingListOfParts;

		/// <summary>
		/// Event that is fired before a part is evaluated to determine if it has fallen below the min.  The string returned is the current part number.
		/// </summary>
		public event AutoReorder_OnPartNumber Auto_Reorder_OnPartNumber;

		/// <summary>
		/// Event that is fired at the completion of the reorder.  No parameters returned.
		/// </summary>
		public event AutoReorder_Done Auto_Reorder_Done;

		/// <summary>
		/// AutoReorder_MinMax constructor
		/// </summary>
		/// <param name="ConnectionString">Database Connection String.</param>
		/// <param name="LocationID">User's current location id.</param>
		/// <param name="CompanyName">Current company name.</param>
		/// <param name="UserName">Current user name.</param>
		/// <param name="UseIndivInspection">Use inspection and/or Manifest during receiving.</param>
		/// <param name="UseDepartments">Use department in Config.PO_Departments as a filter in reordering.</param>
		public AutoReorder_MinMax(string ConnectionString, string LocationID, string CompanyName, string UserName, bool UseIndivInspection, bool UseDepartments)
		{
			dbString = ConnectionString;
			glbLocNow = LocationID;
			strCompName = CompanyName;
			strUserName = UserName;
			bUseDepartments = UseDepartments;
			bUseIndiv = UseIndivInspection;
			// The prefix stays empty unless departments are in use, so the open PO lookup gets no
			// department filter in that case.
			strDepartPrefix = "";
			if (bUseDepartments)
			{
				strDepartPrefix = PO_Departments.DefaultDepartment_Prefix_ForAutoOrder(dbString,glbLocNow);
			}
		}

		/// <summary>
		/// StartAutoReorder will return a datatable that contains a sucess or failure
		/// indication and other information about the reordering process.  
		/// Columns in the datatable are
		/// <list type=" ">
		/// <item>
		/// <term>part_number</term>
		/// <description>Part number for those records which refer to a part (is_part column is
		/// set to 1</description>
		/// </item>
		/// <item>
		/// <term>qty</term>
		/// <description>quantity reordered for is_part = 1 rows</description>
		/// </item>
		/// <item>
		/// <term>result</term>
		/// <description>Success will be returned on success, otherwise the reason for failure will be returned.</description>
		/// </item>
		/// <item>
		/// <term>is_part</term>
		/// <description>1 if the row refers to a part</description>
		/// </item>
		/// <item>
		/// <term>po_number</term>
		/// <description>P/O Number the row refers to</description>
		/// </item>
		/// </list>
		/// </summary>
		/// <returns></returns>
		public DataTable StartAutoReorder()
		{
			string vendor = "";
			int lcid = 1033;
			Users users = new Users(dbString,"");
			users.Load(strUserName);
			if (!users.Create_po)
			{
				// The permission check runs before any data is read, so a user without PO creation
				// rights gets an exception and no result table at all.
				throw new System.ApplicationException("sec102");
			}

			DataTable tblResult = MakeResultsDataTable();
			lcid = Currency_Default.GetDefault_LCID(dbString);
			try
			{
				// An event with no subscribers is null, and invoking it throws a
				// NullReferenceException. The empty catch swallows that, along with any exception
				// from a handler, so progress events can never stop the reorder.
				Auto_Reorder_GettingListOfParts();
			}
			catch (Exception)
			{
			}
			System.Data.SqlClient.SqlCommand sqlParms = new System.Data.SqlClient.SqlCommand();
			sqlParms.Parameters.Add("@loc_id",glbLocNow);
			DataSet ds = AccessSP.DataSet_SP(dbString, "MParts_AutoReorder_MinMax", sqlParms);

			// Table 1 of the procedure result holds one row per reorder vendor, and table 0 holds
			// the parts below their minimum. Each vendor row drives one pass over the matching
			// parts.
			for (int i=0;i<ds.Tables[1].Rows.Count;i++)
			{
				vendor = ds.Tables[1].Rows[i]["reorder_vendor"].ToString();
				try
				{
					Auto_Reorder_OnVendor(vendor);
				}
				catch(Exception)
				{
				}
				DataView dv = new DataView(ds.Tables[0]);
				// Single quotes in the vendor name are doubled so the RowFilter literal stays
				// valid. For example, O'Brien becomes 'O''Brien'.
				dv.RowFilter = "reorder_vendor = '" + vendor.Replace("'","''") + "'";
				// AddPartsToVendorPO expects the view sorted by part number, so this sort must
				// stay in place before the call.
				dv.Sort = "part_number ASC";
				AddPartsToVendorPO(vendor,dv,tblResult,lcid);
			}
			try
			{
				Auto_Reorder_Done();
			}
			catch(Exception)
			{
			}
			return (tblResult);
		}
		private DataTable MakeResultsDataTable()
		{
			DataTable dtResult = new DataTable("Log");
			dtResult.Columns.Add("part_number",Type.GetType("System.String"));
			dtResult.Columns.Add("qty",Type.GetType("System.Double"));
			dtResult.Columns.Add("result",Type.GetType("System.String"));
			dtResult.Columns.Add("is_part",Type.GetType("System.Boolean"));
			dtResult.Columns.Add("po_number",Type.GetType("System.String"));
			return(dtResult);
		}
		/// <summary>
		/// Creates a new PO if none exists for the vendor and current default cost.  Adds parts
		/// to the PO, and returns Information about the process in the dtResults datatable.  The
		/// caller must pass in the datatable structure (Created through MakeResultsDataTable())
		/// </summary>
		/// <param name="VendorName">Current Vendor Name.  This will be used to search for an existing PO</param>
		/// <param name="dv">DataView to walk through.  Must be Sorted by Part Number</param>
		/// <param name="dtResults">Results datatable.  Structure created with MakeResultsDataTable</param>
		public void AddPartsToVendorPO(string VendorName, DataView dv, DataTable dtResults, int Default_currency_lcid)
		{
			SimpleAddDestination_Info addinfo = SimpleAddDestination_Info.Success;
			string ponumber = "";
			string partnumber = "";
			double numtoorder = 0.0;
			double minorder = 0.0;
			double dblGeneCost = 0.0;
			int nCompanyLCID = 1033;
			int nPOLCID = 1033;
			long nPONumberDefaultCost = 0;

			if (dtResults.Columns.Count ==0)
			{
				dtResults = MakeResultsDataTable();
			}

			// Finds the open PO for this vendor and department prefix. A value of zero or less
			// means there is no usable PO, and the else branch handles that.
			nPONumberDefaultCost = PO_Overview.GetOpenPO_ForVendor(dbString,
				strUserName,
				glbLocNow,
				strCompName,
				VendorName,
				false,
				strDepartPrefix);
			// The PO number is looked up before the id is checked, so the failure row also carries
			// whatever number comes back for that id.
			ponumber = PO_Overview.GetPONumber_FromPOID(dbString,nPONumberDefaultCost);
			nPOLCID = PO_Overview.GetCurrencyLCID(dbString,nPONumberDefaultCost);
			if (nPONumberDefaultCost > 0)
			{
				for (int i=0;i<dv.Count;i++)
				{
					partnumber = dv[i]["part_number"].ToString();
					try
					{
						Auto_Reorder_OnPartNumber(partnumber);
					}
					catch(Exception)
					{
					}
					numtoorder = System.Convert.ToDouble(dv[i]["final_qty_order"]);
					minorder = System.Convert.ToDouble(dv[i]["min_order"]);
					// The minimum order quantity is a floor on the amount ordered. With
					// final_qty_order 3 and min_order 10, 10 is ordered. With 12 and 10, 12 is
					// ordered.
					if (minorder > numtoorder)
					{
						numtoorder = minorder;
					}
					dblGeneCost = System.Convert.ToDouble(dv[i]["general_cost"]);
					nCompanyLCID = Currency_Default.GetDefault_LCID(dbString);
					// Cost is converted only when both LCIDs are set (above zero) and they differ.
					// The conversion uses today's rate from company currency into PO currency. For
					// example, with company 1033 and PO 2057, a general cost of 10.00 is converted
					// at today's 1033→2057 rate.
					if (nCompanyLCID != nPOLCID && nCompanyLCID > 0 && nPOLCID > 0)
					{
						dblGeneCost = Currency_RatePerDay.Convert_Rate(dbString,dblGeneCost,nCompanyLCID,nPOLCID,DateTime.Now.ToShortDateString());
					}
					addinfo = Parts.SimpleAddDestinationToPO(dbString,
						strUserName,
						bUseIndiv,
						glbLocNow,
						nPONumberDefaultCost,
						partnumber,
						numtoorder,
						DestinationType.Stock,
						"",
						0,
						true,
						true);
					// One log row is written per part, whatever the add result, and qty records
					// the amount after the minimum floor.
					DataRow drr = dtResults.NewRow();
					drr["part_number"] = partnumber;
					drr["is_part"] = true;
					drr["po_number"] = ponumber;
					drr["qty"] = numtoorder;
					switch (addinfo)
					{
						case SimpleAddDestination_Info.Error:
							drr["result"] = "Failed";
							break;
						case SimpleAddDestination_Info.InvalidPONumber:
							drr["result"] = "Failed - Invalid P/O Number";
							break;
						case SimpleAddDestination_Info.PONotOpen:
							drr["result"] = "Failed - P/O Not Open";
							break;
						case SimpleAddDestination_Info.Success:
						default:
							drr["result"] = "Success";
							break;
					}
					dtResults.Rows.Add(drr);
				}
			}
			else
			{
				// When no PO could be found or created, one vendor-level row is logged with
				// is_part false and qty 0, and none of the vendor's parts are added.
				DataRow drr = dtResults.NewRow();
				drr["part_number"] = "";
				drr["result"] = "Failed - Could not create or load";
				drr["is_part"] = false;
				drr["po_number"] = ponumber;
				drr["qty"] = 0;
				dtResults.Rows.Add(drr);
			}
		}
	}
}
