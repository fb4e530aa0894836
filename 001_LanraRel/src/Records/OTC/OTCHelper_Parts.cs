/*
 * Declares progress and status callbacks plus three part-related records: a parts-kit line with
 * needed and used quantities, costs, location and an embedded InspectionInfo; profit totals with
 * an estimate flag; and tax details split into text summaries and a numeric total. The progress
 * callback passes the current record, the total and a free-text note.
 */
using LanraRel.Records.MasterParts;

namespace LanraRel.Records.OTC
{
    public delegate void GeneralDelegate_UpdateProgress(int OnRecord, int TotalRecords, string Info);
    public delegate void GeneralDelegate_Long(long val);
    public delegate void UpdatedOTCStatus(string NewStatus);
    public delegate void UpdatingCustomerTotals();
    public delegate void CreatedCoreRecords();
    public delegate void ChangedIsPaid();
    public delegate void DidChangePartNumber();
    

    public struct PartInPartsKit
    {
        public long id;
        public long fid;
        public string part_number;
        public string description;
        public double qty_need;
        public double qty_used;
        public double cost_ea;
        public string location;
        public string unitmeasure;
        public InspectionInfo inspection;
        public string condition;
        public string serial;
        public double original_retail;
        public double original_cost;
    }

    public struct OTCProfitInfo
    {
        public double TotalCost;
        public double TotalRetail;
        public double TotalProfit;
        public double TotalMarkup;
        public bool IsEstimate;
    }

  

    public struct OTCTaxInfo
    {
        public string ItemsTaxed;
        public string TaxableAmountBreakdown;
        public double TotalTax;
    }
}
