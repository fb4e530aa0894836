/*
 * Resets part and inspection records to blank values, setting each listed string field to an empty
 * string and each numeric field to 0.0. The part methods reuse SetInspectionInfo for their nested
 * InspectInfo and pass it by ref, so the reset lands in the caller's record.
 */
using System.Web;
using System.Data.SqlClient;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Text;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Used to initialize the structs with empty data
	/// </summary>
	public class InitializeStructs
	{
		public InitializeStructs()
		{
		}

		public static void SetInspectionInfo(ref InspectionInfo s)
		{
			s.DateReceived = "";
			s.Vendor = "";
			s.Invoice = "";
			s.PurchaseOrder = "";
			s.Lot = "";
			s.ShelfLife = "";
			s.ApprovedBy = "";
			s.Initials = "";
			s.WarrantyExpires = "";
		}

		public static void SetPartSerialized(ref Part_Serialized s)
		{
			s.PartNumber = "";
			s.CustomerID = "";
			s.SerialNumber = "";
			s.Condition = "";
			s.Location = "";
			s.Cost = 0.0;
			s.Retail = 0.0;
			InitializeStructs.SetInspectionInfo(ref s.InspectInfo);
		}

		/// <summary>
		/// Clears the same fields as SetPartSerialized, and also Quantity and LocationID.
		/// </summary>
		public static void SetPartOwner(ref Part_IndividualOwner s)
		{
			s.PartNumber = "";
			s.CustomerID = "";
			s.SerialNumber = "";
			s.Condition = "";
			s.Location = "";
			s.Cost = 0.0;
			s.Retail = 0.0;
			s.Quantity = 0.0;
			s.LocationID = "";
			InitializeStructs.SetInspectionInfo(ref s.InspectInfo);
		}
	}
}
