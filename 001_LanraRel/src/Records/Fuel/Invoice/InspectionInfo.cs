using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.Shop
{
	/// <summary>
	/// The receiving-inspection details of one fuel invoice line that sells an inventory part:
	/// one row of Fuel_Invoice_Inspect, tied to the line by fid. Loading by the line's id readies a
	/// blank row in memory when the line has none yet; Save writes it (inserting that row) only when a
	/// field changed.
	/// </summary>
	public class InspectionInfo : CalvaTia.Records.BaseRecord
	{
		public InspectionInfo(string ConnectionString, string UserName)
		{
			Set_ConnectionString(ConnectionString);
			Set_UserName(UserName);

			// The same single right as the invoice line it belongs to.
			bool[] Secure = Security_Get_Info(ConnectionString, "Users", "username", UserName, new string[] { "fuel_invoice_edit" });
			Security_Set_Vars(Secure[0], Secure[0], Secure[0]);
		}

		public void Load_ByItemID(int ItemID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@fid", SqlDbType.Int).Value = ItemID;
			Actual_LoadInfo(false, "SELECT * FROM Fuel_Invoice_Inspect WHERE fid = @fid", cmd, false);
			if (dt.Rows.Count == 0 && ItemID > 0)
			{
				DataRow newrow = dt.NewRow();
				for (int i = 1; i < dt.Columns.Count; i++)
				{
					SetField(newrow, i, false);
				}
				newrow["fid"] = ItemID;
				dt.Rows.Add(newrow);
			}
		}

		public void Load_ByPrimaryID(int ID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.Int).Value = ID;
			Actual_LoadInfo(false, "SELECT * FROM Fuel_Invoice_Inspect WHERE id = @id", cmd, false);
		}

		public void Save()
		{
			Actual_SaveInfo();
		}

		public string Inspect_Date { get { return Date_Read("inspect_date"); } set { Date_Write("inspect_date", value); } }
		public string Inspect_WarrantyExpires { get { return Date_Read("inspect_warr"); } set { Date_Write("inspect_warr", value); } }
		public string Inspect_Invoice { get { return String_Read("inspect_invoice"); } set { String_Write("inspect_invoice", value); } }
		public string Inspect_Approved { get { return String_Read("inspect_approved"); } set { String_Write("inspect_approved", value); } }
		public string Inspect_Vendor { get { return String_Read("inspect_vendor"); } set { String_Write("inspect_vendor", value); } }
		public string Inspect_Initials { get { return String_Read("inspect_initials"); } set { String_Write("inspect_initials", value); } }
		public string Inspect_PO { get { return String_Read("inspect_po"); } set { String_Write("inspect_po", value); } }
		public string Shelf_Life { get { return Date_Read("inspect_shelf_life"); } set { Date_Write("inspect_shelf_life", value); } }
		public string Lot { get { return String_Read("inspect_lot"); } set { String_Write("inspect_lot", value); } }
		public string Condition { get { return String_Read("condition"); } set { String_Write("condition", value); } }
		public string Location { get { return String_Read("location"); } set { String_Write("location", value); } }
	}
}
