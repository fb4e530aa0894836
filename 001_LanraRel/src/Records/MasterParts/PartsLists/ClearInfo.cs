/*
 * Resets a PartListInfo record to blank values: text fields become empty strings and numeric
 * fields become zero.
 */
namespace LanraRel.Records.MasterParts.PartsLists
{
    /// <summary>
    /// Summary description for ClearInfo.
    /// </summary>
    public class ClearInfo
    {
        public ClearInfo()
        {
        }


        /// <summary>
        /// Takes the record by ref, so the caller's own variable is reset even if PartListInfo is a
        /// value type.
        /// </summary>
        public static void Clear_PartListInfo(ref PartListInfo e)
        {
            e.PartNumber = "";

            e.Description = "";

            e.Superseded = "";

            e.Quantity = 0;

            e.UnitMeasure = "";

            e.HazardousPart = "";

            e.Cost = 0;

            e.Retail = 0;

            e.Core = "";

            e.DiscountCode = "";

            e.ShelfLife = "";

            e.OldItemCode = "";

            e.ReplaceByItemCode = "";

            e.Notes = "";

            e.DealerPercent = 0;

            e.ListPrice = 0;
        }

    }
}
