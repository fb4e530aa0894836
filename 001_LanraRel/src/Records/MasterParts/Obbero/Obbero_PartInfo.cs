/*
 * Holds part data as eight separate arrays and declares a progress callback taking records done
 * and total. No code here keeps the arrays equal in length.
 */
namespace LanraRel.Records.MasterParts.Obbero
{
    public struct Obbero_PartInfo
    {
        public string[] PartNumbers;
        public string[] Descriptions; 
        public double[] Qtys;
        public string[] PartNotes;
        public string[] UnitOfMeasure;
        public string[] LocationCodes;
        public string[] LineCodes;
        public long[] PO_Part_IDs;
    }
    public delegate void UpdateBatchStatus(int RecordsDone, int TotalRecords);
}
