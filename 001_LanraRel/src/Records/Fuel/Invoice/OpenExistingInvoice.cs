/*
 * Pairs an overview ID with a result text.
 */
namespace LanraRel.Records.Fuel.Invoice
{
    public struct OpenExistingInvoice
    {
        public int OverviewID;
        public string Result;
    }
}
