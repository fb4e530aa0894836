namespace LanraRel.Records.MasterParts
{
    public class ClearFullStockInfo
    {
        /// <summary>
        /// Resets every field to false, empty text or zero, so PartExists is false. It works by
        /// reference, so the caller's variable is changed. AllSerialNumbers is left as the caller
        /// set it.
        /// </summary>
        public static void Clear(ref FullStockInfo i)
        {
            i.PartExists = false;
            i.PartNumber = "";
            i.Description = "";
            i.IsSerializedPart = false;
            i.Superseded = "";
            i.Cost = 0;
            i.Retail = 0;
            i.ListPrice = 0;
            i.AlwaysUseRetail = false;
            i.DealerPrice = 0;
            i.Supplier = "";
            i.DiscountCode = "";
            i.DiscountCode_Percent = 0;
            i.CoreCharge = 0;
            i.HazardousNotes = "";
            i.HazardousFee = 0;
            i.UnitofMeasure = "";
            i.Notes = "";
            i.FamilyCode = "";
            i.PartType = "";
            i.Weight = 0;
            i.Weight_Unit = "";
            i.Notes_Alert = "";
            i.QtyPerLabel = 0;
            i.HasShelfLife = false;
            i.GeneralLocation = "";
            i.Qty_OnOTCQuotes = 0;
            i.Qty_Stock = 0;
            i.Qty_Others = 0;
            i.Qty_ForCustomer = 0;
            i.Qty_MinOrder = 0;
            i.Qty_MaxLevel = 0;
            i.Qty_MaxOrder = 0;
        }
    }
}
