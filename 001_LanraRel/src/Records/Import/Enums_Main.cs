/*
 * Two import target lists: ImportType has six members and Import_What ten, numbered 0 to 9.
 */
namespace LanraRel.Records.Import
{
    public enum ImportType { Vendors, Customers, MParts, Tools, Aircraft,CustomersFAA};
    public enum Import_What { Vendors, Customers, Inventory, Tools, OTC, PO, VendorPricing, PartsListUpdate, VendorPartsListDB, WO_Item };

}
