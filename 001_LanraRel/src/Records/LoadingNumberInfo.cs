/*
 * Carries a number lookup: a count of records with the number, invoice number, company, location
 * and ID.
 */
namespace LanraRel.Records
{
    public struct LoadingNumberInfo
    {
        public int NumberOfTotalRecordsWithNum;
        public string InvoiceNumber;
        public string CompanyName;
        public string LocationID;
        public long ID;
    }
}
