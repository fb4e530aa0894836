/*
 * Defines the data passed around during work-order handling: an AD item record and its import
 * format, many callbacks for imports, timers, signoffs and status changes, and records that
 * summarize estimates, parts, outside repairs, purchase orders, untaxed lines and pre-printing
 * checks. None of these types holds logic. The records are structs, so their copies are
 * independent except where a field is an array. Record IDs are mostly long and item numbers are
 * int, and callers must match those types when passing them.
 */
using System;

namespace LanraRel.Records.WO
{
    public struct ADInfo
    {
        public string Category;
        public string AD_Number;
        public string Amendment;
        public string Effective_Date;
        public string Description;
        public string Next_Compliance;
        public string Notes;
        public bool DoNotAddItem;
    }

    /// <summary>
    /// The members start at 1, so the default value 0 matches neither format. A field left unset
    /// holds an unnamed value.
    /// </summary>
    public enum EnumADImportFormat
    {
        Avantext = 1,
        ATP = 2,
    }

    public delegate void ADImport_Finished(int FirstItemNumCreated);
    public delegate void ADImport_Update(string Category, int ItemNum);
    public delegate void ChangedTechnicianBillingStyle(long WO_Service_ID);
    public delegate void DeletedItemNumber(long PrimaryKey, int ItemNum);
    public delegate void GeneralImportExport();
    public delegate void AddedPrimarySignoff(long WO_Estimate_ID);
    public delegate void RefreshSignoffList(long CurrentViewedRecordID);
    public delegate void UpdatedSpecialRateForItem();
    public delegate void UpdatedLeadTechRecords();
    public delegate void TimerStarted(long WO_Service_ID);
    public delegate void TimerStopped(long WO_Service_ID);
    public delegate void UpdatedWOROStatus(string NewStatus);
    public delegate void AddedOverride(long WO_Service_ID);
    public delegate void LoadedNewWORO(long WO_Overview_ID);


    /// <summary>
    /// Keeps three separate counts by authorization answer and stores no total. A caller must sum
    /// them; for example, 2 open, 5 yes and 1 no make 8.
    /// </summary>
    public struct Estimate_AuthorizationInfo
    {
        public int Number_Open;
        public int Number_Yes;
        public int Number_No;
    }

    /// <summary>
    /// HasInfo defaults to false, so a default instance reads as empty even though its strings are
    /// null rather than empty.
    /// </summary>
    public struct GeneralEstimateInfo
    {
        public bool HasInfo;
        public string ItemStatus;
        public string Discrepancy;
        public string CorrectiveAction;
        public string Category;

        public string LogBook_Category;
        public bool LogBook_DoNotUse;
        public string Department;
        public string Grouping;
        public string ATA_Code;
        public string LaborKit_Name;
        public string OwnerAuthorization;
        public string BillToCustomer;
        public string Billing_Method;

        public double Estimate_Hours;
        public double Estimate_Rate;
        public double FlatRate;
        public double FlatRate_Qty;
        public double Shipping_In;

        /// <summary>
        /// The rate and warranty values each sit beside a _Use boolean. Both are stored
        /// independently, so a record can carry a value whose flag is false.
        /// </summary>
        public double SpecialHour_Rate;
        public bool SpecialHour_Rate_Use;

        public string Warranty;
        public bool Warranty_Use;
        public string WarrantyClaim;
        public string Notes;

        public bool RequiresRII;
    }

    /// <summary>
    /// As in the estimate record, HasInfo is false by default. Quantities, prices and shipping
    /// amounts are doubles that default to 0, and DateNeeded is a string, not a date.
    /// </summary>
    public struct GeneralPartInfo
    {
        public bool HasInfo;
        public string PartNumber;
        public string Description;
        public string SerialNumber;
        public string Condition;
        public double QtyNeed;
        public double QtyUsed;
        public double Retail;
        public double Discount_Percent;
        public double ShipIn;
        public double ShipOut;
        public double Cost;
        public string RequestStatus;

        public bool Discount_Use;
        public bool Taxable;
        public bool IsLoaner;
        public string DateNeeded;

        public bool Kit_Is;
        public bool Kit_IsOvRecord;
        public bool Kit_UseSpecifiedKitPrice;
        public long Kit_PKitOverviewID;
        public double Kit_KitRequiresQtyForPart;

        public bool DeductFromStock;
        public bool IsSerialized;
        public long Stock_ID;

        /// <summary>
        /// These currency IDs are int, while the other IDs in this record are long, so assigning a
        /// long ID to them needs an explicit cast.
        /// </summary>
        public int Currency_ItemID;
        public int Currency_DefaultID;

        public long PrevousID;

    }

    /// <summary>
    /// Labor and parts each carry a charge, a cost and a tax flag, all kept separately. Shipping in
    /// and shipping out are two further doubles.
    /// </summary>
    public struct GeneralOutsideRepairInfo
    {
        public string Vendor;
        public string Invoice;
        public string PurchaseOrder;
        public string PartNumber;
        public string WorkDescription;
        public string Serial_Old;
        public string Serial_New;
        public double Labor_Charge;
        public double Labor_Cost;
        public double Parts_Charge;
        public double Parts_Cost;
        public bool Tax_Labor;
        public bool Tax_Parts;
        public double Ship_In;
        public double Ship_Out;

    }

    /// <summary>
    /// IsOnPO is false by default. Dates are kept as strings, and QtyOrdered is a double that can
    /// hold fractional quantities.
    /// </summary>
    public struct GeneralPOInfo
    {
        public bool IsOnPO;
        public string PONumber;
        public string Buyer_Name;
        public string Vendor;
        public string Vendor_Phone;
        public string Vendor_Contact;
        public string Date_Placed;
        public string Date_Arrival;
        public string Ship_Method;
        public string Ship_TrackingNumber;
        public double QtyOrdered;
    }

    /// <summary>
    /// Items and OpenItems are separate counts; nothing here keeps OpenItems at or below Items.
    /// </summary>
    public struct QuickOverviewInfo
    {
        public string WorkOrderNumber;
        public string RO_Type;
        public string RO_Unit;
        public string RO_PartNumber;
        public string RO_DatePromised;
        public string Discrepancy;
        public string RO_Make;
        public string RO_Model;
        public bool IsRepairOrder;
        public bool IsQuote;
        public int Items;
        public int OpenItems;
    }

    /// <summary>
    /// Records one logged change: who made it, when (as a string) and the value recorded.
    /// </summary>
    public struct History_DiscrepAction_Item
    {
        public string Username;
        public string DateLogged;
        public string FieldValue;
    }

    /// <summary>
    /// ListOfUsersOnJobs is a single string, not a collection.
    /// </summary>
    public struct stctUsersLoggedIn
    {
        public string Username;
        public bool IsGeneralAccount;
        public long Service_ID;
        public string ListOfUsersOnJobs;
    }

    /// <summary>
    /// Holds four pairs of a count and a first item for untaxed lines, split by shop or outside
    /// repair and by labor or parts. A default instance reports a zero count and first item 0 for
    /// each.
    /// </summary>
    public struct structTaxInfo_IfAccurate
    {
        public int ShopLabor_Untaxed_Count;
        public int ShopLabor_Untaxed_FirstItem;
        public int OSRLabor_Untaxed_Count;
        public int OSRLabor_Untaxed_FirstItem;
        public int ShopParts_Untaxed_Count;
        public int ShopParts_Untaxed_FirstItem;
        public int OSRParts_Untaxed_Count;
        public int OSRParts_Untaxed_FirstItem;
    }

    /// <summary>
    /// None is -1 and no member has the value 0, so the default value is not None; code that needs
    /// None must set it explicitly. One to Three take values 1 to 3, and Left, Right and Single
    /// take 4 to 6.
    /// </summary>
    public enum EnumEngineNumber
    {
        None = -1,
        One = 1,
        Two = 2,
        Three = 3,
        Left = 4,
        Right = 5,
        Single = 6
    }

    /// <summary>
    /// NumberInfo is an array, so copies of this struct share the same array instance.
    /// </summary>
    public struct InspectionInfoForItem
    {
        public int[] NumberInfo;
        public string DateInspected;
    }

    /// <summary>
    /// RegularPricing is 0 and is therefore the default scheme.
    /// </summary>
    public enum Warranty_PartPriceScheme
    {
        RegularPricing,
        Percent_OverCost,
        PartsExchange,
        Cost,
    }

    public delegate void UpdatedImportStatus(string StatusInfo);

    public struct SetupStatus_Item
    {
        public long ID;
        public string Name;
        public string Type;
        public int Order;
    }

    /// <summary>
    /// Each printing check has a flag and the ID or IDs of the entry it concerns. Zero-dollar parts
    /// and outside-repair entries use pairs of long arrays that are null in a default instance, and
    /// nothing here keeps the lengths within a pair equal.
    /// </summary>
    public struct BlankInfoWhenPrinting
    {
        public bool BlankCorrectiveActions;
        public bool OpenOwnerAuthorizations;
        public bool MoreQtyNeeded;
        public bool ZeroDollarParts;
        public int NumberOfBillToCustomers;
        public long BlankCorrectiveActions_ID;
        public long OpenOwnerAuthorizations_ID;
        public long MoreQtyNeeded_EstID;
        public long MoreQtyNeeded_PartID;
        public long[] ZeroDollarParts_EstID;
        public long[] ZeroDollarParts_PartID;
        public long[] ZeroDollarOSR_OSRID;
        public long[] ZeroDollarOSR_EstID;
        public int NumberOfPartsWithNonMaxPrice;
        public long CarriageReturns_ID;
        public int CarriageReturns_Item;
        public bool CarriageReturns_IsCAction;
    }




}
