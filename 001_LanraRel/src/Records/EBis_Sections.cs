/*
 * Names the program areas one value can point to, from master data and custom reports through
 * orders, tools, cores, currencies and warranty, ending with None.
 */
namespace LanraRel.Records
{
    public enum EBis_Sections
    {
        MasterVendors, //unsused
        MasterParts, //unused
        Rotables,
        CustomReports_MasterParts_General,
        CustomReports_MasterParts_Stock,
        CustomReports_MasterParts_History,
        Aircraft,
        Aircraft_Maintenance,
        Customers,
        Customers_ExtraAddress,
        Customers_OTC,
        CustomFields,
        CustomReports_Customers_General,
        CustomReports_Customers_Aircraft,
        CustomReports_Customers_OTC,
        CustomReports_Customers_Maintenance,
        CustomReports_OTC_Totals,
        CustomReports_PO_Totals,
        Users,
        Company_MultipleLocation,
        Company_MultipleCompany,
        Options_County,
        CustomReports,
        OverTheCounter,
        WorkOrder,
        WorkOrder_General,
        WorkOrder_Parts,
        RepairOrder,
        RepairOrder_General,
        RepairOrder_Parts,
        InspectionInfo_Parts,
        Tools,
        Cores,
        PurchaseOrders,
        Config_Currencies,
        WarrantyDB,
        /// <summary>
        /// Values are implicit from zero, so None is 36 and the default is MasterVendors; inserting
        /// a member earlier shifts every later value.
        /// </summary>
        None
    };
}
