/*
 * Builds the DataSet behind a work-order estimate or invoice for one bill-to customer or one
 * warranty payer. All CalculateEstimate and CalculateInvoice overloads lead to the 15-argument
 * CalculateInvoice. That method resets per-run fields, loads the work-order overview and location
 * options, and picks the currency and thread culture. For a primary-customer invoice or estimate,
 * it runs nested EstimateInvoice instances for the other payers to collect their shop labor and
 * warranty tax. It then selects the item rows, passes each one to Process_Item, and builds the
 * totals. Every stage shares state through instance fields, so one instance handles one
 * calculation at a time, and progress is reported through Update_PrintingStatus.
 */
using System;
using System.Data;
using CalvaTia.Data;
using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
    public partial class EstimateInvoice
    {
        /// <summary>
        /// Holds the connection string as adjusted by SetInfo. Every query uses it, and it is
        /// passed on to the nested instances created during a run.
        /// </summary>
        private string dbString = "";
        private string strUserName = "";
        /// <summary>
        /// Raised through FireUpdate_PrintingStatus with short stage texts such as "Initializing".
        /// An empty string is raised when a calculation ends.
        /// </summary>
        public event UpdatePrintingStatus Update_PrintingStatus
        {
            // MethodImplOptions.Synchronized makes each accessor lock on this instance, so
            // concurrent subscribe and unsubscribe calls do not lose a change to the combined
            // delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                Update_PrintingStatus_Event += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                Update_PrintingStatus_Event -= value;
            }
        }

        /// <summary>
        /// Keeps the location variant code (0, 1 or 2) set by the constructors. Every nested
        /// EstimateInvoice is built with this code, so nested runs use the same variant.
        /// </summary>
        private int locType = 0;
        /// <summary>
        /// change LocType to int
        /// 0 = normal
        /// 1 = proX
        /// 2 = proXL
        /// </summary>
        public EstimateInvoice(string ConnectionString, string UserName, int LocType)
        {
            SetInfo(ConnectionString, UserName, LocType);
        }
        /// <summary>
        /// NEW... use this instead
        /// </summary>
        public EstimateInvoice(string ConnectionString, string UserName, VersionType v)
        {
            // Maps the enum to the numeric code: ProX gives 1, ProXL gives 2, and any other value
            // gives 0. It then uses the same setup path as the int constructor.
            int LocType = 0;
            if (v == VersionType.ProX)
            {
                LocType = 1;
            }
            else if (v == VersionType.ProXL)
            {
                LocType = 2;
            }
            else
            {
                LocType = 0;
            }
            SetInfo(ConnectionString, UserName, LocType);
        }
        /// <summary>
        /// Common setup for both constructors. The helper objects are created once per instance,
        /// while dsFinal is replaced on every CalculateInvoice run.
        /// </summary>
        private void SetInfo(string ConnectionString, string UserName, int LocType)
        {
            // Appends a zero connection timeout unless the exact text ";Connection Timeout=0" is
            // already present; SqlClient treats 0 as waiting without limit. For example,
            // "Server=s;Database=d" becomes "Server=s;Database=d;Connection Timeout=0;".
            if (ConnectionString.IndexOf(";Connection Timeout=0") == -1)
            {
                ConnectionString = ConnectionString + ";Connection Timeout=0;";
            }
            dbString = ConnectionString;
            strUserName = UserName;
            myBlank = new SetFieldtoBlank();
            myOv = new Overview(dbString, UserName);
            myWarr = new Warranty_ForWO(dbString, UserName);
            dsFinal = new System.Data.DataSet();
            this.locType = LocType;
            // The EPA charge rename text is read once per instance, using the adjusted connection
            // string.
            this.epa_rename = LanraRel.Config.Options_All.Get_EPAChargeRename(ConnectionString);
        }
        /// <summary>
        /// Per-run mode flags. CalculateInvoice overwrites them from its arguments on every call.
        /// </summary>
        private bool IsWarrantyInvoice = false;
        private bool IsPrimaryCustomer = false;
        private bool IsEstimate = false;
        private bool OnEstimate_DoNotAddWarrTotals = false;
        private bool IsAvionicsEstimate = false;
        private bool IsInvoiceAdjustment = false;
        private bool IsPitotStatic = false;
        private bool IsRejectedItemsOnly = false;
        public bool AllButRejectedItems = false;
        private bool IsPartOnlyInvoiceMode = false;
        private SetFieldtoBlank myBlank;
        private Overview myOv;
        private LanraRel.Config.Options myOptions;
        private Warranty_ForWO myWarr;
        private System.Data.DataSet dsTemp;
        private System.Data.DataSet dsFinal;
        private System.Data.DataTable dtInspection;
        private System.Data.DataView dvInspection;
        private int number_of_parts = 0;
        private System.Data.DataTable dtKitDisplayInfo;
        /// <summary>
        /// Aircraft fields are cleared by ClearTotalFields at the start of each run.
        /// </summary>
        private string ac_make = "", ac_model = "", ac_year = "";
        public bool HideOvertime = false;
        private bool bShowAllItems = false;

        public bool IsDraft = false;

        /// <summary>
        /// Payer being broken down: the warranty name when one is given, otherwise the customer
        /// name. BreakDown_IsWarranty records which of the two was used.
        /// </summary>
        private string BreakDown_CustomerName = "";
        /// <summary>
        /// When true, the estimate branch that totals shop labor for other bill-to customers is
        /// skipped. Nested estimate instances set it, so they do not repeat that branch themselves.
        /// </summary>
        public bool OVERRIDE_NO_SHOPSUPPLIES_ESTIMATE = false;
        private bool bIsForAccounting = false;
        /// <summary>
        /// Setting true also turns on AlsoBreakDownByDepartment. Setting false leaves that field
        /// unchanged, so it has to be cleared separately.
        /// </summary>
        public bool IsForAccounting
        {
            get
            {
                return bIsForAccounting;
            }
            set
            {
                bIsForAccounting = value;
                if (value == true)
                {
                    AlsoBreakDownByDepartment = true;
                }
            }
        }
        /// <summary>
        /// When true, CalculateInvoice forces no-grouping mode and runs Process_DepartmentTotals
        /// after the vertical totals.
        /// </summary>
        public bool AlsoBreakDownByDepartment = false;
        public bool BreakDownByDepartment_OnlyForSpecInvoice = false;
        private bool BreakDown_IsWarranty = false;
        /// <summary>
        /// bNoGrouping and bOrderStatus are derived from the InvoiceStyle on each run. Default
        /// clears both, NoGrouping sets only bNoGrouping, and any other style sets only
        /// bOrderStatus.
        /// </summary>
        private bool bNoGrouping = false;
        private bool bOrderStatus = false;
        private bool bDoNotShowMoney = false;
        private bool bDoNotShowOSR = false;
        private bool bShowItemNotes = false;
        private bool bHideTimes = false;

        private string currency_Name = "";
        private int currency_ID = 0;
        /// <summary>
        /// Backing delegate for Update_PrintingStatus. It stays null until a handler subscribes.
        /// </summary>
        private UpdatePrintingStatus Update_PrintingStatus_Event;

        public bool NEVER_GROUP_KITS = false;

        /// <summary>
        /// Estimated technician billing rate for the run. It comes from the overview, or from the
        /// location rate lookup when the overview value is 0.
        /// </summary>
        private double dEstTechRate = 0;
        private double dblShopLabor;
        private double dblShopLabor_BeforeDiscount;
        private double dblShopLabor_Taxable;
        private double dblShopHrs;
        private double dblOSR_Labor;
        private double dblOSR_Labor_Taxable;
        private double dblOSR_Parts;
        private double dblOSR_Parts_Taxable;
        private double dblOSR_Labor_Cost;
        private double dblOSR_Parts_Cost;
        private double dblShipIn;
        private double dblShipIn_Taxable;
        private double dblShipOut;
        private double dblShipOut_Taxable;
        private double dblShipInOSR;
        private double dblShipInOSR_Taxable;
        private double dblShipOutOSR;
        private double dblShipOutOSR_Taxable;
        private double dblShopParts_Cost;
        private double dblShopParts_Retail;
        private double dblShopParts_Retail_BeforeDiscount;
        private double dblShopParts_Retail_Taxable;
        private double dblTotal_Item;
        /// <summary>
        /// Tax that warranty runs bill to the customer, summed in CalculateInvoice.
        /// tax_warranty_breakdown holds one line per warranty.
        /// </summary>
        private double tax_warranty_amount = 0;

        private string tax_warranty_breakdown = "";
        private string tax_breakdown = "";
        private string epa_rename = "";
        private string tax_breakdown_final = "";

        private double tax = 0;
        private double totTaxableAmount = 0;

        /// <summary>
        /// Shop labor collected from nested runs for warranties and for the other bill-to customers
        /// on the same work order.
        /// </summary>
        private double nonPrimaryShopLabor = 0;
        private string tax_items = "";
        private double totLaborShop = 0, totLaborShop_Hours = 0, totLaborShop_BeforeDiscount = 0;
        private double totLaborOSR = 0, totLaborOSR_Cost = 0;
        private double totPartsShop = 0, totPartsShop_BeforeDiscount = 0, totPartsShop_Cost = 0;
        private double totPartsOSR = 0, totPartsOSR_Cost = 0;
        private double totShipIn = 0, totShipOut = 0;
        private double totTotalHrs_Overtime = 0;
        private double totTaxLabor = 0, totTaxLabor_OSR = 0;
        private double totTaxParts = 0, totTaxParts_OSR = 0;
        private double totTaxShipIn = 0, totTaxShipOut = 0;
        private double totTaxShipIn_OSR = 0, totTaxShipOut_OSR = 0;


        /// <summary>
        /// Item and kit tracking state carried from one Process_Item call to the next.
        /// CalculateInvoice resets it before the item loop.
        /// </summary>
        private bool bDoneFirstPartForItem = false;
        private int intFirstItem_Kit = 0;
        private string strPrevItem_KitName = "";
        private long lngPrevItem = 0;
        private int intLastRowHeader = 0;
        /// <summary>
        /// Not reset by CalculateInvoice, so its value carries over from earlier runs on the same
        /// instance. The Force_ItemSort decision reads it.
        /// </summary>
        private bool bInCombineKitMode = false;

        /// <summary>
        /// LCID of the thread culture captured before a run switches to the currency culture. The
        /// culture is restored to this value at the end of CalculateInvoice.
        /// </summary>
        private int defaultCulture;
        /// <summary>
        /// Kit pricing state, reset at the start of each run. lkit_is_at_least_one is one of the
        /// conditions that trigger Force_ItemSort.
        /// </summary>
        private double lkit_setlabor;
        private double lkit_setparts;
        private bool lkit_setlabor_use;
        private bool lkit_setparts_use;
        private bool lkit_onfirstiteminkit;
        private bool lkit_is_at_least_one;

        public bool IsOpenItemsOnly = false;
        public bool ForceItemSort = false;
        private int horiz_item_counter = 0;

        /// <summary>
        /// External tax lookup state: the payer's id, whether the lookup applies, and the tax value
        /// found. All three are recomputed on each run.
        /// </summary>
        private long gp_customer_id;
        private bool gp_use;
        private double gp_tax;

        /// <summary>
        /// Filled by LoadWarrantyPayLaborInfo with the name and pays_labor columns, sorted by name.
        /// </summary>
        private System.Data.DataTable dtWarrVend;//used to determine if warranty pays labor

        public string categoryOnly = "";

        private int item_CurrencyID = 0;
        private string item_CurrencyName = "";
        public bool IsMotorCycle = false;
        public bool IsExport = false;
        /// <summary>
        /// Display flags copied from the location options on each run. Hiding the OSR vendor
        /// switches off three of them.
        /// </summary>
        private bool bSummarizeOSRSubtotals = false;
        private bool bShowOSRShipping = false;
        private bool bShowRetailIfDiscounted = false;
        private bool bShowATACodes = false;
        private bool bSummarizeOSRByItemVendor = false;
        private bool bShowOSR_PNAndSerial = false;
        private bool bHideOSRVendor = false;
        private bool bDoNotIncludeShippingInProfit = false;
        private bool bAlwaysChargeMinHrs = false;
        private bool bHideWarrantyWords = false;
        private bool bBreakoutOSR = false;
        private bool bMakeInvoiceNumUniqueIfMoreThanOneCust = false;
        private bool bBillEstHrsIfMoreThanHrsWorked = false;
        private bool bShowDepartmentSubtotals = false;
        /// <summary>
        /// Read from Options_All on each run. It stays empty when the query throws.
        /// </summary>
        private string finalSignoffName = "";

        /// <summary>
        /// Invoking the delegate with no subscriber throws a NullReferenceException, which is
        /// caught, as is any exception thrown by a handler. A status report therefore never stops a
        /// calculation.
        /// </summary>
        private void FireUpdate_PrintingStatus(string Description)
        {
            try
            {
                Update_PrintingStatus_Event(Description);
            }
            catch (Exception)
            {
            }
        }

        #region MegaCalcEst_ForWO_Items
        /// <summary>
        /// Zeros the running totals and clears the aircraft fields and the option-driven flags so
        /// nothing leaks from a previous run. CalculateInvoice calls it before loading options,
        /// which then set those flags again.
        /// </summary>
        private void ClearTotalFields()
        {
            // Dropping the department summary table makes the department totals rebuild for the
            // new run.
            if (dtDepartSum != null)
            {
                dtDepartSum = null;
            }
            bDoNotIncludeShippingInProfit = false;
            bMakeInvoiceNumUniqueIfMoreThanOneCust = false;
            bAlwaysChargeMinHrs = false;
            bBillEstHrsIfMoreThanHrsWorked = false;
            finalSignoffName = "";
            totTotalHrs_Overtime = 0;
            totLaborShop = 0;
            totLaborShop_Hours = 0;
            totLaborOSR = 0;
            totLaborOSR_Cost = 0;
            totPartsShop = 0;
            totPartsShop_Cost = 0;
            totPartsOSR = 0;
            totPartsOSR_Cost = 0;
            totShipIn = 0;
            totShipOut = 0;
            totTaxLabor = 0;
            totTaxLabor_OSR = 0;
            totTaxParts = 0;
            totTaxParts_OSR = 0;
            totTaxShipIn = 0;
            totTaxShipOut = 0;
            totTaxShipIn_OSR = 0;
            totTaxShipOut_OSR = 0;
            totLaborShop_BeforeDiscount = 0;
            totPartsShop_BeforeDiscount = 0;
            nonPrimaryShopLabor = 0;
            ac_make = "";
            ac_model = "";
            ac_year = "";
        }
        #endregion
        #region LoadData
        /// <summary>
        /// Estimate for the whole work order. The empty customer is later replaced with the primary
        /// customer, and all items are shown.
        /// </summary>
        public DataSet CalculateEstimate(long WO_Overview_ID)
        {
            return CalculateEstimate(WO_Overview_ID, false, InvoiceStyle.Default, false, false, false, "");
        }
        public DataSet CalculateEstimate(long WO_Overview_ID, bool isAvionicsEstimate)
        {
            return CalculateEstimate(WO_Overview_ID, isAvionicsEstimate, InvoiceStyle.Default, false, false, false, "");
        }
        public DataSet CalculateEstimate(long WO_Overview_ID, bool isAvionicsEstimate,
            InvoiceStyle inf, bool HideMoney, bool HideOSR, bool ShowItemNotes)
        {
            // Passes ShowAllItems=true and isEstimate=true. With ShowAllItems true, the
            // shop-supplies branch for other bill-to names is skipped.
            return CalculateInvoice(WO_Overview_ID, "", "", inf, HideMoney, HideOSR, ShowItemNotes,
                true, true, isAvionicsEstimate, false, false, false, false, false);
        }
        public DataSet CalculateEstimate(long WO_Overview_ID, bool isAvionicsEstimate,
            InvoiceStyle inf, bool HideMoney, bool HideOSR, bool ShowItemNotes, string WarrantyVendor)
        {
            return CalculateInvoice(WO_Overview_ID, "", WarrantyVendor, inf, HideMoney, HideOSR, ShowItemNotes,
                true, true, isAvionicsEstimate, false, false, false, false, false);
        }
        public DataSet CalculateEstimate(long WO_Overview_ID, string CustomerName, bool isAvionicsEstimate,
            InvoiceStyle inf, bool HideMoney, bool HideOSR, bool ShowItemNotes)
        {
            // Unlike the other estimate overloads, this one passes ShowAllItems=false. It is the
            // form the nested shop-supplies runs use, one call per non-primary bill-to name.
            return CalculateInvoice(WO_Overview_ID, CustomerName, "", inf, HideMoney, HideOSR, ShowItemNotes
                , false, true, isAvionicsEstimate, false, false, false, false, false);
        }
        /// <summary>
        /// Invoice for a customer, or for a warranty when WarrantyInvoice_Name is non-empty. Uses
        /// the default style with every flag off.
        /// </summary>
        public DataSet CalculateInvoice(long WO_Overview_ID, string CustomerName, string WarrantyInvoice_Name)
        {
            return CalculateInvoice(WO_Overview_ID, CustomerName, WarrantyInvoice_Name, InvoiceStyle.Default, false, false, false, false, false, false, false, false, false, false, false);
        }
        public DataSet CalculateInvoice(long WO_Overview_ID, string CustomerName, string WarrantyInvoice_Name,
            InvoiceStyle inf, bool HideMoney, bool HideOSR, bool ShowItemNotes)
        {
            return CalculateInvoice(WO_Overview_ID, CustomerName, WarrantyInvoice_Name, inf, HideMoney, HideOSR, ShowItemNotes, false, false, false, false, false, false, false, false);
        }
        public DataSet CalculateInvoice(long WO_Overview_ID, string CustomerName, string WarrantyInvoice_Name,
            InvoiceStyle inf, bool HideMoney, bool HideOSR, bool ShowItemNotes, bool ShowAllItems)
        {
            return CalculateInvoice(WO_Overview_ID, CustomerName, WarrantyInvoice_Name, inf, HideMoney, HideOSR, ShowItemNotes, ShowAllItems,
                false, false, false, false, false, false, false);
        }
        public DataSet CalculateInvoice(long WO_Overview_ID, string CustomerName, string WarrantyInvoice_Name, InvoiceStyle inf,
            bool HideMoney, bool HideOSR, bool ShowItemNotes, bool ShowAllItems, bool isInvoiceAdjustment, bool HideTimes)
        {
            // The adjustment flag goes into the isInvoiceAdjustment position. Estimate, avionics,
            // pitot, rejected-only and part-only are all passed as false.
            return CalculateInvoice(WO_Overview_ID, CustomerName, WarrantyInvoice_Name, inf, HideMoney, HideOSR, ShowItemNotes, ShowAllItems, false, false,
                isInvoiceAdjustment, false, false, false, HideTimes);
        }
        private bool bForceCompanyName = false;
        private string sForceCompanyName = "";
        /// <summary>
        /// Runs in a fixed order: reset state, load the overview and options, choose currency and
        /// culture, gather other payers' totals, select items, process each item, then total and
        /// sort. Later steps read fields set by earlier ones, so the order matters. Returns
        /// dsFinal, which the next run on this instance replaces.
        /// </summary>
        public DataSet CalculateInvoice(long WO_Overview_ID, string CustomerName, string WarrantyInvoice_Name, InvoiceStyle inf,
            bool HideMoney, bool HideOSR, bool ShowItemNotes, bool ShowAllItems, bool isEstimate, bool isAvionicsEstimate,
            bool isInvoiceAdjustment, bool isPitotStatic, bool isRejectedItemsOnly, bool InPartOnlyInvoiceMode, bool HideTimes)
        {
            bShowAllItems = ShowAllItems;
            FireUpdate_PrintingStatus("Initializing");

            // Kit state must be cleared before any item is processed, because Process_Item carries
            // it from one item to the next.
            lkit_setlabor = 0;
            lkit_setparts = 0;
            lkit_setlabor_use = false;
            lkit_setparts_use = false;
            lkit_onfirstiteminkit = false;
            lkit_is_at_least_one = false;

            bDoneFirstPartForItem = false;
            strPrevItem_KitName = "";
            intFirstItem_Kit = 0;
            lngPrevItem = 0;
            intLastRowHeader = 0;
            tax_warranty_breakdown = "";
            tax_warranty_amount = 0;
            tax = 0;
            totTaxableAmount = 0;
            tax_breakdown = "";
            tax_breakdown_final = "";
            tax_items = "";
            nonPrimaryShopLabor = 0;
            currency_Name = "";
            currency_ID = 0;
            IsPrimaryCustomer = false;
            // A warranty name takes precedence over the customer. For example, CustomerName
            // "CustA" with WarrantyInvoice_Name "VendorA" gives a breakdown for "VendorA" with
            // BreakDown_IsWarranty true.
            if (WarrantyInvoice_Name != "")
            {
                this.BreakDown_CustomerName = WarrantyInvoice_Name;
                this.BreakDown_IsWarranty = true;
            }
            else
            {
                this.BreakDown_CustomerName = CustomerName;
                this.BreakDown_IsWarranty = false;
            }
            this.lkit_is_at_least_one = false;
            this.IsEstimate = isEstimate;
            this.IsAvionicsEstimate = isAvionicsEstimate;
            this.IsInvoiceAdjustment = isInvoiceAdjustment;
            this.IsPitotStatic = isPitotStatic;
            this.IsRejectedItemsOnly = isRejectedItemsOnly;
            this.IsPartOnlyInvoiceMode = InPartOnlyInvoiceMode;
            // An avionics estimate is always treated as an estimate, even when isEstimate was
            // passed as false.
            if (IsAvionicsEstimate == true)
            {
                IsEstimate = true;
            }
            this.bDoNotShowMoney = HideMoney;
            this.bDoNotShowOSR = HideOSR;
            this.bShowItemNotes = ShowItemNotes;
            this.bHideTimes = HideTimes;
            number_of_parts = 0;
            if (inf == InvoiceStyle.Default)
            {
                bNoGrouping = false;
                bOrderStatus = false;
            }
            else if (inf == InvoiceStyle.NoGrouping)
            {
                bNoGrouping = true;
                bOrderStatus = false;
            }
            else
            {
                bNoGrouping = false;
                bOrderStatus = true;
            }
            // A department breakdown overrides the requested style: grouping and order status are
            // both turned off.
            if (AlsoBreakDownByDepartment == true)
            {
                bNoGrouping = true;
                bOrderStatus = false;
            }

            // The pay-labor table is loaded before any item is processed, because
            // DoesWarrantyPayLabor reads it.
            LoadWarrantyPayLaborInfo(WO_Overview_ID);
            long lngItemParentID = 0;
            tax_warranty_breakdown = "";
            tax_warranty_amount = 0;
            ClearTotalFields();

            // The overview must load first, because the options are created for its LocationID.
            myOv.Load(WO_Overview_ID);
            myOptions = new LanraRel.Config.Options(dbString, myOv.LocationID);
            myOptions.LoadInfo();

            dtKitDisplayInfo = Estimate.LaborKits_DisplayOptions(this.dbString, WO_Overview_ID);

            bShowDepartmentSubtotals = myOptions.WO_Invoice_SummarizeDepartments;
            if (IsEstimate == true)
            {
                OnEstimate_DoNotAddWarrTotals = myOptions.WO_Estimate_DoNotTotalWarrantyItems;
            }
            else
            {
                OnEstimate_DoNotAddWarrTotals = false;
            }
            bDoNotIncludeShippingInProfit = myOptions.WO_DoNotIncludeShippingInProfitTotals;
            bMakeInvoiceNumUniqueIfMoreThanOneCust = myOptions.WO_Invoice_ShowCustomerIDForMultiCustomerInvoice;
            bAlwaysChargeMinHrs = myOptions.WO_AlwaysChargeMinHrsOnItems;
            bBreakoutOSR = myOptions.WO_EstimateInvoice_BreakoutOSR;
            bBillEstHrsIfMoreThanHrsWorked = myOptions.WO_Invoice_BillEstHrs_IfMoreThanHrsWorked;
            bSummarizeOSRByItemVendor = myOptions.WO_Invoice_SummaryOSRInfoByItemVendor;
            bHideOSRVendor = myOptions.WO_Invoice_Hide_OSRVendor;
            bSummarizeOSRSubtotals = myOptions.WO_Invoice_TotalOSRAmount;
            bShowOSR_PNAndSerial = myOptions.WO_Invoice_OSR_ShowNewSerialAndPN;
            bShowOSRShipping = myOptions.WO_Invoice_OSR_ShowShippingInfo;
            bShowRetailIfDiscounted = myOptions.WO_Invoice_ShowRetailIfDiscounted;

            if (bHideOSRVendor == true)
            {
                bSummarizeOSRByItemVendor = false;
                bSummarizeOSRSubtotals = false;
                bShowOSRShipping = false;
            }

            // Example: an overview rate of 85 is used as is. A rate of 0 falls back to the
            // location's estimated rate for the company and repair-order flag.
            dEstTechRate = myOv.TechRate_Estimated_BillingRate;
            if (dEstTechRate == 0)
            {
                dEstTechRate = LanraRel.Config.Rates.TechnicianRates_GetEstimatedRate(
                    dbString, myOv.LocationID, myOv.CompanyName, myOv.Is_RepairOrder);
            }

            // Example: CalculateEstimate(id) arrives with CustomerName "" and ShowAllItems true,
            // so the primary customer is used. An estimate for "CustB" with ShowAllItems false
            // keeps "CustB".
            if ((IsEstimate == true && ShowAllItems == true) || CustomerName == "")
            {
                CustomerName = myOv.PrimaryCustomer;
            }
            // Inspection signoffs for the work order are wrapped in a DataView for filtering.
            dtInspection = Signoffs_ForItem.ListSignoffItems_ForInvoice(dbString, myOv.PrimaryKey);
            dvInspection = new DataView(dtInspection);

            if (WarrantyInvoice_Name != "")//if not, do nothing and leave default
            {
                IsWarrantyInvoice = true;
                // Loads this work order's record for the named warranty.
                myWarr.Load(myOv.PrimaryKey, WarrantyInvoice_Name);
            }
            else
            {
                IsWarrantyInvoice = false;
            }
            try
            {
                finalSignoffName = "";
                // Any exception from the query leaves finalSignoffName empty, and the run
                // continues.
                finalSignoffName = CalvaTia.Data.AccessSP.Manual_Query_String(dbString, "select top 1 signoff_lock_item from Options_All", null);
            }
            catch (Exception)
            {

            }

            // Warranty invoices follow the warranty-only ATA-code option; every other run follows
            // the general one.
            bShowATACodes = this.IsWarrantyInvoice == false ? myOptions.WO_Invoice_ShowATACode
                : myOptions.WO_Invoice_ShowATACode_WarrantyOnly;


            defaultCulture = System.Globalization.CultureInfo.CurrentCulture.LCID;
            if (!IsWarrantyInvoice)
            {
                // Currency choice. A customer override is looked up by name, and an ID of 0 (not
                // found) falls back to the defaults, where values[0] is the name and values[1] is
                // the ID. Warranty runs take the warranty's currency instead.
                if (myOv.Currency_Override != "")
                {
                    currency_ID = LanraRel.Config.Currency.GetCurrencyID_FromCurrencyName(dbString, myOv.Currency_Override);
                    currency_Name = myOv.Currency_Override;
                    if (currency_ID == 0)
                    {
                        string[] values = LanraRel.Config.Currency_Default.GetDefaults(dbString);
                        currency_ID = System.Convert.ToInt32(values[1]);
                        currency_Name = values[0];
                    }
                }
                else
                {
                    string[] values = LanraRel.Config.Currency_Default.GetDefaults(dbString);
                    currency_ID = System.Convert.ToInt32(values[1]);
                    currency_Name = values[0];
                }
            }
            else
            {
                string[] values = Warranty_ForWO.CurrencyInfo(dbString, myOv.PrimaryKey, WarrantyInvoice_Name);
                currency_ID = System.Convert.ToInt32(values[1]);
                currency_Name = values[0];
            }
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(currency_ID);

            gp_customer_id = 0;
            gp_tax = 0;
            // The external tax lookup uses the warranty's id on warranty runs and the customer's
            // id otherwise.
            gp_use = LanraRel.Config.Options_All.Get_IsGreatPlains(this.dbString);
            if (gp_use == true)
            {
                if (IsWarrantyInvoice == true)
                {
                    gp_customer_id = LanraRel.Records.WO.Warranty.Get_ID_FromWarrantyName(this.dbString, WarrantyInvoice_Name);
                }
                else
                {
                    gp_customer_id = LanraRel.Records.Customers.Customer.GetCustomerID(this.dbString, CustomerName);
                }
                gp_tax = Get_GreatPlains_Tax(this.dbString, myOv.PrimaryKey, gp_customer_id, IsWarrantyInvoice);
                // A tax of 0 is ambiguous. The lookup is switched off only when no tax record
                // exists, so a stored zero rate still counts.
                if (gp_tax == 0)
                {
                    if (Get_GreatPlains_Tax_IsRecord(this.dbString, myOv.PrimaryKey, gp_customer_id, IsWarrantyInvoice) == false)
                    {
                        gp_use = false;
                    }
                }
            }

            // Option to hide words that mark warranty work on the invoice.
            bHideWarrantyWords = LanraRel.Config.Options_All.WO__HideWarrantyWorkByWordsOnInvoice(this.dbString);
            #region Pre-Item Selection methods
            #region SHOP LABOR SUPPLIES...Get estimate total from warranty and customer calcs
            // Runs only for a customer invoice that is neither an estimate nor part-only, and only
            // when that customer is the primary one. Nested runs for warranties or other customers
            // fail this test, which stops further nesting.
            if (WarrantyInvoice_Name == "" && IsEstimate == false && IsPartOnlyInvoiceMode == false)
            {
                //this gets shopsupply total
                if (myOv.PrimaryCustomer == CustomerName)
                {
                    IsPrimaryCustomer = true;
                    // A separate instance is used so that each nested run's field resets and new
                    // dsFinal do not overwrite this run's state. The one instance is reused for
                    // every payer in both loops.
                    EstimateInvoice these = new EstimateInvoice(dbString, strUserName, this.locType);
                    DataTable warr_customer_pays_tax = Warranty_ForWO.ListWarranties_WithCustomerPaysTax(dbString, WO_Overview_ID);
                    if (warr_customer_pays_tax.Rows.Count > 0)
                    {
                        FireUpdate_PrintingStatus("Calculating Warranty Labor & Tax Totals");
                    }
                    double taxable_together = 0;
                    for (int i = 0; i < warr_customer_pays_tax.Rows.Count; i++)
                    {
                        // Reset for each warranty, so a warranty whose tax is not billed to the
                        // customer still adds a zero line to the breakdown.
                        taxable_together = 0;
                        string warr_name = warr_customer_pays_tax.Rows[i]["name"].ToString();
                        bool include_tax_total = System.Convert.ToBoolean(warr_customer_pays_tax.Rows[i]["tax_bill_customer"]);

                        DataSet those = these.CalculateInvoice(myOv.PrimaryKey, "", warr_name);
                        // The location option can exclude warranty labor from the shop-supplies
                        // labor base.
                        if (myOptions.WO_Invoice_ShopSuppliesNoWarrantyLabor == false)
                        {
                            nonPrimaryShopLabor += System.Convert.ToDouble(those.Tables["Vert_Totals"].Rows[0]["labor_justshop"]);
                        }
                        if (include_tax_total == true)
                        {
                            taxable_together = System.Convert.ToDouble(those.Tables["Vert_Totals"].Rows[0]["tax_before_warr_adjust"]);
                        }
                        // The warranty's tax is converted when its currency differs from this
                        // run's currency. Otherwise it is added unchanged.
                        if (System.Convert.ToInt32(those.Tables["Vert_Totals"].Rows[0]["currency_lcid"]) != this.currency_ID)
                        {
                            taxable_together = this.ConvertCurrency(taxable_together, those.Tables["Vert_Totals"].Rows[0]["currency_name"].ToString(), this.currency_Name);
                        }
                        tax_warranty_amount += taxable_together;
                        // Example: warranty VendorA with a tax of 10 and VendorB with 5.5 give
                        // tax_warranty_amount 15.5 and two breakdown lines, each formatted in the
                        // current culture.
                        tax_warranty_breakdown = Formatting.AddLineToString(tax_warranty_breakdown, warr_name + ": " + taxable_together.ToString("n"));
                    }
                    // Only an automatic shop-supplies method needs the other customers' labor, so
                    // it runs when supplies are enabled and the method is not "Manual".
                    if (myOv.Shop_Supplies_Method != "Manual" && myOv.Shop_Supplies_Use == true)
                    {

                        System.Data.DataTable dt = Estimate.ListBillToNames(dbString, myOv.PrimaryKey);
                        if (dt.Rows.Count > 0)
                        {
                            FireUpdate_PrintingStatus("Calculating Non-Primary Labor Totals");
                        }
                        for (int i = 0; i < dt.Rows.Count; i++)
                        {
                            // The first column holds the bill-to name. The current customer, here
                            // the primary one, is skipped because its labor comes from this run.
                            if (dt.Rows[i][0].ToString() != CustomerName)
                            {
                                DataSet those = these.CalculateInvoice(myOv.PrimaryKey, dt.Rows[i][0].ToString(), "");
                                nonPrimaryShopLabor += System.Convert.ToDouble(those.Tables["Vert_Totals"].Rows[0]["labor_justshop"]);
                            }

                        }
                    }
                }
            }
            #endregion
            #region estiamtes...get shop-supplies totals for other bill-to customers
            //needs to go through all bill-to's for estimate, then regular if the shop supplies is based on estimate.
            else if (IsEstimate == true && bShowAllItems == false && myOv.Shop_Supplies_Method != "Manual" && myOv.Shop_Supplies_Use == true && OVERRIDE_NO_SHOPSUPPLIES_ESTIMATE == false)
            {
                // Estimate version of the shop-supplies gathering. It applies when the estimate is
                // for a single customer (ShowAllItems false) and supplies are automatic.
                System.Data.DataTable dt = Estimate.ListBillToNames(dbString, myOv.PrimaryKey);
                if (dt.Rows.Count > 0)
                {
                    FireUpdate_PrintingStatus("Calculating Non-Primary Labor Totals For Shop Supplies");
                }
                EstimateInvoice these = new EstimateInvoice(dbString, strUserName, this.locType);
                // Setting the override on the nested instance keeps its estimate runs out of this
                // branch, which prevents endless nesting.
                these.OVERRIDE_NO_SHOPSUPPLIES_ESTIMATE = true;
                for (int i = 0; i < dt.Rows.Count; i++)
                {

                    // This compares against the overview's primary customer, not CustomerName, so
                    // every non-primary bill-to name is totalled.
                    if (dt.Rows[i][0].ToString() != myOv.PrimaryCustomer)
                    {
                        DataSet those = these.CalculateEstimate(myOv.PrimaryKey, dt.Rows[i][0].ToString(), false, inf, false, false, false);
                        nonPrimaryShopLabor += System.Convert.ToDouble(those.Tables["Vert_Totals"].Rows[0]["labor_justshop"]);
                    }

                }

            }
            #endregion
            #endregion
            // Empties the previous result before the reference is replaced by a new set of tables,
            // which Process_Item and the totals fill.
            dsFinal.Clear();

            FireUpdate_PrintingStatus("Retrieving Information");
            dsFinal = MakeDataTables();

            System.Data.SqlClient.SqlCommand cmdSelect = new System.Data.SqlClient.SqlCommand();

            cmdSelect.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            cmdSelect.Parameters.Add("@bill_to", CustomerName);
            cmdSelect.Parameters.Add("@warranty_name", WarrantyInvoice_Name);
            cmdSelect.Parameters.Add("@order_status", bOrderStatus);
            cmdSelect.Parameters.Add("@no_grouping", bNoGrouping);
            cmdSelect.Parameters.Add("@show_all_items", ShowAllItems);
            cmdSelect.Parameters.Add("@is_avionics_estimate", IsAvionicsEstimate);
            cmdSelect.Parameters.Add("@is_inv_adjust", IsInvoiceAdjustment);
            cmdSelect.Parameters.Add("@is_pitot", IsPitotStatic);
            cmdSelect.Parameters.Add("@is_rejected_only", IsRejectedItemsOnly);
            cmdSelect.Parameters.Add("@open_items_only", IsOpenItemsOnly);
            cmdSelect.Parameters.Add("@all_but_rejected", this.AllButRejectedItems);
            cmdSelect.Parameters.AddWithValue("@is_estimate", IsEstimate);
            // Declared as VarChar(50) because its value is set separately below, depending on the
            // isEstimate argument.
            cmdSelect.Parameters.Add("@category_only", System.Data.SqlDbType.VarChar, 50);
            if (isEstimate == true)
            {
                cmdSelect.Parameters["@category_only"].Value = this.categoryOnly;
            }
            else
            {
                cmdSelect.Parameters["@category_only"].Value = "";
            }
            // The first table of the result holds one row per item to print, with the item key in
            // the "id" column.
            dsTemp = AccessSP.DataSet_SP(dbString, "WO_Invoice_SelectBasic", cmdSelect);

            // Items are processed in the row order returned by the procedure, which matters for
            // the kit and header state carried between calls.
            for (int i = 0; i < dsTemp.Tables[0].Rows.Count; i++)
            {
                lngItemParentID = System.Convert.ToInt64(dsTemp.Tables[0].Rows[i]["id"]);
                Process_Item(i, lngItemParentID);
            }

            // Totals must follow the item loop, because they are built from the sums that
            // Process_Item accumulated.
            Process_VerticalTotals(CustomerName, WarrantyInvoice_Name);
            if (AlsoBreakDownByDepartment == true)
            {
                Process_DepartmentTotals(CustomerName, WarrantyInvoice_Name);
            }
            if (bShowDepartmentSubtotals == true)
            {
                dsFinal.Tables["Vert_Totals"].Rows[0]["department_breakdown"] = GetBottomDepartmentBreakdown();
            }

            // Example: "Notes\r\n\r\n[*DEPARTBREAKDOWN*]\r\n\r\nMore" becomes "Notes\r\n\r\nMore"
            // when no breakdown is shown. The second Replace removes a token without the trailing
            // blank line.
            string s = dsFinal.Tables["Vert_Totals"].Rows[0]["info_box_text"].ToString();
            if (bShowDepartmentSubtotals == true && dsFinal.Tables["Vert_Totals"].Rows[0]["department_breakdown"].ToString() != "")
            {
                s = s.Replace("[*DEPARTBREAKDOWN*]", "Department Breakdown:\r\n" + dsFinal.Tables["Vert_Totals"].Rows[0]["department_breakdown"].ToString());
            }
            else
            {
                s = s.Replace("[*DEPARTBREAKDOWN*]" + "\r\n\r\n", "");
                s = s.Replace("[*DEPARTBREAKDOWN*]", "");
            }
            dsFinal.Tables["Vert_Totals"].Rows[0]["info_box_text"] = s;
            // The sort runs only when grouping is on, ForceItemSort is set, and at least one of
            // three holds: a kit was seen, combine-kit mode is off, or the grouping-subtotals
            // option is on.
            if (bNoGrouping == false)
            {
                if (ForceItemSort == true && lkit_is_at_least_one == true)
                {
                    Force_ItemSort(dsFinal);
                }
                else if (ForceItemSort == true && bInCombineKitMode == false)
                {
                    Force_ItemSort(dsFinal);
                }
                else if (ForceItemSort == true && myOptions.WO_Invoice_GroupingSubtotals == true)
                {
                    Force_ItemSort(dsFinal);
                }
            }
            // Restores the culture captured before the currency switch.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(defaultCulture);


            FireUpdate_PrintingStatus("");
            return dsFinal;
        }
        private System.Data.DataTable dtDepartSum;
        /// <summary>
        /// Reflects the breakout option loaded during the last CalculateInvoice run. Before any run
        /// it is false.
        /// </summary>
        public bool ShowInvoiceWithOSRBreakout
        {
            get
            {
                return this.bBreakoutOSR;
            }
        }
            /// <summary>
            /// Loads the work order's warranties, which are used to determine if warranty pays labor.
            /// </summary>
            private void LoadWarrantyPayLaborInfo(long WO_Overview_ID)
            {
                // Reloaded on every run, so pay-labor lookups always match the current work order.
                string sql = "SELECT name, pays_labor FROM WO_Warranty_ForWO WHERE fid = @fid ORDER BY name ASC";
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Parameters.AddWithValue("@fid", WO_Overview_ID);
                if (dtWarrVend != null)
                {
                    dtWarrVend = null;
                }
                dtWarrVend = CalvaTia.Data.AccessSP.Manual_Query_DataSet(this.dbString, sql, cmd).Tables[0];
            }
            /// <summary>
            /// Checks to see if this warranty pays labor.
            /// </summary>
            private bool DoesWarrantyPayLabor(string Vendor)
            {
                // Looks for the first row whose name matches Vendor, ignoring case. It returns
                // false only when that row's pays_labor text is "False". An unknown vendor, or a
                // null pays_labor, returns true. Example: rows ("VendorA", False) make "VENDORA"
                // return false and "VendorZ" return true.
                bool myans = true;
                bool bstillTrue = true;
                for (int i = 0; i < dtWarrVend.Rows.Count && bstillTrue != false; i++)
                {
                    if (dtWarrVend.Rows[i][0].ToString().ToLower() == Vendor.ToLower())
                    {
                        bstillTrue = false;
                        if (dtWarrVend.Rows[i][1].ToString() == "False")
                        {
                            myans = false;
                        }
                    }
                }
                return myans;
            }

            /// <summary>
            /// Gets the id of the stored totals record for this work order and payer. A non-empty
            /// warranty name is sent with is_warranty true; otherwise the customer name is sent.
            /// </summary>
            private long Get_Customers_Totals_WORO_ID(string CustomerName, string WarrantyName)
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
                cmd.Parameters.Add("@is_warranty", System.Data.SqlDbType.Bit, 1);
                cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);

                cmd.Parameters["@wo_id"].Value = myOv.PrimaryKey;
                if (WarrantyName == "")
                {
                    cmd.Parameters["@customer_name"].Value = CustomerName;
                    cmd.Parameters["@is_warranty"].Value = false;
                }
                else
                {
                    cmd.Parameters["@customer_name"].Value = WarrantyName;
                    cmd.Parameters["@is_warranty"].Value = true;
                }

                // Uses the overview's connection string, so myOv must already be loaded.
                long ret = CalvaTia.Data.AccessSP.Long_SP(myOv.ConnString, "Customers_WORO_Totals_GetID", cmd);
                cmd.Dispose();
                cmd = null;
                return ret;
            }

            /// <summary>
            /// Static lookup of a work order's total labor cost for one customer and warranty name,
            /// independent of any instance state.
            /// </summary>
            public static double Get_TotalLaborCost(string ConnectionString, long WO_ID, string CustomerName, string WarrantyName)
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
                cmd.Parameters.Add("@warranty", System.Data.SqlDbType.VarChar, 50);
                cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);

                cmd.Parameters["@id"].Value = WO_ID;
                cmd.Parameters["@warranty"].Value = WarrantyName;
                cmd.Parameters["@customer_name"].Value = CustomerName;

                double ret = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "WO_GetTotalLaborCost", cmd);
                cmd.Dispose();
                cmd = null;
                // Math.Round uses banker's rounding by default, so 2.125 becomes 2.12 rather than
                // 2.13.
                return System.Math.Round(ret, 2);
            }
            /// <summary>
            /// Reads the first row's first two columns into a two-element array. An empty result
            /// gives {0, 0}.
            /// </summary>
            public static double[] Get_HoursWorkedForDepartment(string ConnectionString, long WO_ID, string DepartmentName, string CustomerName, string WarrantyName)
            {
                System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
                cmd.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
                cmd.Parameters.Add("@depart", System.Data.SqlDbType.VarChar, 50);
                cmd.Parameters.Add("@customer", System.Data.SqlDbType.VarChar, 50);
                cmd.Parameters.Add("@warranty", System.Data.SqlDbType.VarChar, 50);

                cmd.Parameters["@wo_id"].Value = WO_ID;
                cmd.Parameters["@depart"].Value = DepartmentName;
                cmd.Parameters["@customer"].Value = CustomerName;
                cmd.Parameters["@warranty"].Value = WarrantyName;

                System.Data.DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Estimate_HrsWorkedForDepart", cmd);
                cmd.Dispose();
                cmd = null;
                double[] ret = new double[2];
                ret[0] = 0;
                ret[1] = 0;
                // Each value is converted on its own, so a null or non-numeric column becomes 0
                // without affecting the other one.
                if (dt.Rows.Count > 0)
                {
                    try
                    {
                        ret[0] = System.Convert.ToDouble(dt.Rows[0][0]);
                    }
                    catch (Exception)
                    {
                        ret[0] = 0;
                    }
                    try
                    {
                        ret[1] = System.Convert.ToDouble(dt.Rows[0][1]);
                    }
                    catch (Exception)
                    {
                        ret[1] = 0;
                    }
                }

                return ret;
            }
        #endregion       
    }
}
