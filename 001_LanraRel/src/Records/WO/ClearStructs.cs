/*
 * Resets record values to a blank state in place: each static method takes one record by reference
 * and sets each field it lists to an empty string, zero or false, with two estimate text fields
 * set to a fixed status instead. The methods share no state and may be called in any order.
 */
namespace LanraRel.Records.WO
{
	public class ClearStructs
	{

		#region << Constructors >>

		/// <summary>
		/// The class holds no fields and every method in it is static, so an instance gives access
		/// to nothing extra.
		/// </summary>
		public ClearStructs()
		{
		}

		#endregion << Constructors >>
		#region << Public Methods >>

		/// <summary>
		/// Clears the PO info.
		/// </summary>
		/// <param name="i"></param>
		public static void ClearGeneralPOInfo(ref GeneralPOInfo i)
		{

			// Because the record is passed by ref, these assignments change the caller's own
			// variable rather than a copy, even when the type is a value type.
			i.Buyer_Name = "";
			i.Date_Arrival = "";
			i.Date_Placed = "";
			i.IsOnPO = false;
			i.PONumber = "";
			i.QtyOrdered = 0.0;
			i.Ship_Method = "";
			i.Ship_TrackingNumber = "";
			i.Vendor = "";
			i.Vendor_Contact = "";
			i.Vendor_Phone = "";

		}

		/// <summary>
		/// Clears the outside repair info.
		/// </summary>
		/// <param name="i"></param>
		public static void ClearGeneralOutsideRepairInfo(ref GeneralOutsideRepairInfo i)
		{
			i.Invoice = "";
			i.Labor_Charge = 0.0;
			i.Labor_Cost = 0.0;
			i.PartNumber = "";
			i.Parts_Charge = 0.0;
			i.Parts_Cost = 0.0;
			i.PurchaseOrder = "";
			i.Serial_New = "";
			i.Serial_Old = "";
			i.Ship_In = 0.0;
			i.Ship_Out = 0.0;
			i.Tax_Labor = false;
			i.Tax_Parts = false;
			i.Vendor = "";
			i.WorkDescription = "";
		}

		/// <summary>
		/// Clears the estimate info, including the HasInfo boolean.
		/// </summary>
		/// <param name="i"></param>
		public static void ClearGeneralEstimateInfo(ref GeneralEstimateInfo i)
		{
			i.HasInfo = false;

			i.ATA_Code = "";
			i.Billing_Method = "";
			i.BillToCustomer = "";
			i.CorrectiveAction = "";
			i.Department = "";
			i.Discrepancy = "";
			i.Estimate_Hours = 0.0;
			i.Estimate_Rate = 0.0;
			i.FlatRate = 0.0;
			i.FlatRate_Qty = 0.0;
			i.Grouping = "";
			// ItemStatus, and OwnerAuthorization below, are reset to "Open" rather than to an
			// empty string, so a cleared estimate still carries a status.
			i.ItemStatus = "Open";
			i.LaborKit_Name = "";
			i.LogBook_Category = "";
			i.LogBook_DoNotUse = false;
			i.Notes = "";
			i.OwnerAuthorization = "Open";
			i.Shipping_In = 0.0;
			i.SpecialHour_Rate = 0.0;
			i.SpecialHour_Rate_Use = false;
			i.Category = "";
			i.Warranty = "";
			i.Warranty_Use = false;
			i.WarrantyClaim = "";
			i.RequiresRII = false;
		}

		/// <summary>
		/// Clears the part info, including the HasInfo boolean.
		/// </summary>
		/// <param name="i"></param>
		public static void ClearGeneralPartInfo(ref GeneralPartInfo i)
		{
			i.HasInfo = false;
			i.Condition = "";
			i.Description = "";
			i.Discount_Percent = 0.0;
			i.Discount_Use = false;
			i.PartNumber = "";
			i.QtyNeed = 0.0;
			i.QtyUsed = 0.0;
			i.Retail = 0.0;
			i.SerialNumber = "";
			i.ShipIn = 0.0;
			i.ShipOut = 0.0;
			i.Taxable = false;
			i.DateNeeded = "";
			i.Cost = 0.0;
			i.RequestStatus = "";
			// This ID and the stock and kit IDs below are reset to 0, the same value used for the
			// cleared quantities and prices.
			i.PrevousID = 0;
			i.DeductFromStock = false;

			i.IsSerialized = false;

			//Stock Code Add Ons

			i.Stock_ID = 0;
			i.IsLoaner = false;
			i.Kit_Is = false;
			i.Kit_IsOvRecord = false;
			i.Kit_KitRequiresQtyForPart = 0.0;
			i.Kit_PKitOverviewID = 0;
			i.Kit_UseSpecifiedKitPrice = false;
		}

		/// <summary>
		/// Clears the AD Info
		/// </summary>
		/// <param name="i"></param>
		public static void ClearADInfo(ref ADInfo i)
		{
			i.Amendment = "";
			i.Category = "";
			i.Description = "";
			i.Effective_Date = "";
			i.Next_Compliance = "";
			i.Notes = "";
			i.AD_Number = "";
			// DoNotAddItem goes back to false, so a cleared record keeps no setting from the
			// values it held before.
			i.DoNotAddItem = false;
		}

		#endregion
	}
}
