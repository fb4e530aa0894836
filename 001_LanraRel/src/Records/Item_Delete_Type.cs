/*
 * Numbers the record kinds and bulk actions this selector covers; every member has an explicit
 * value, so reordering members never changes a value.
 */
namespace LanraRel.Records
{
    public enum Item_Delete_Type
    {
        WorkOrderItem=1,
        WorkOrderPart=2,
        WorkOrder=3,
        WorkOrder_Quote=4,
        RepairOrder=5,
        RepairOrder_Quote=6,
        OTC = 7,
        OTC_Quote = 8,
        Purchase_Order=9,
        All_WOs=10,
        All_ROs=11,
        All_POs_Service=12,
        All_POs_Parts=13,
        All_OTC_Quotes=14,
        All_OTC_Invoices=15,
        MasterParts=16,
        Vendors=17,
        Customers=18,
        TechLogs=19,
        TimeClocks=20,
        DeleteOldWOROPOOTC=21,
        DeleteOldOTCQuotes=22,
        Aircraft=23,
        MParts_MarkupDoAll=24,
        Compliance_Heli_Airframe=25,
        Compliance_Heli_Engine=26,
        Compliance_Heli_Inspect=27,

        /// <summary>
        /// Values jump from here on: no member has 36, 41 to 46, 48 or 49, and the default 0
        /// matches none.
        /// </summary>
        Customer = 28,
        Vendor = 29,
        OTCPart = 30,
        Tool = 31,
        DuplicateAD = 32,
        DuplicateAppliance=33,
        MasterPart = 34,
        Customer_NameChange = 35,
        QB_ClearItemsToIntegrate = 37,
        QB_ClearGotoAccountingLog = 38,
        QB_SetItemsToIntegrate = 39,
        QB_SetAllCustomersVendorsToIntegrate = 40,

        UserSetup = 47,
        LineSevices = 50
        
        
    }
}
