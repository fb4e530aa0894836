/*
 * Builds the parts-inventory reports as DataTables, DataViews and one DataSet, all through static
 * methods. Most report methods fill a SqlCommand with parameters and pass it, with a procedure
 * name, to CalvaTia.Data.AccessSP. The breakdown and one-line-per-part wrappers first ask
 * Options_All whether to send everything to one v2 procedure with flag parameters, and otherwise
 * pick one of several fixed older procedures. Higher-level reports reuse those wrappers and then
 * narrow the rows in memory, turning a FilterOptions into a DataView RowFilter and Sort and
 * falling back to simpler expressions when the richer one is rejected. The storefront, Wins and
 * basic exports copy the one-line table and reshape it into new columns.
 */
#region Using Directives

using System;
using System.Data;

#endregion

namespace LanraRel.Records.MasterParts.Reports
{
    /// <summary>
    /// Holds only static members. Callers never need an instance, and no member reads instance
    /// state.
    /// </summary>
    public class Reports
    {
        /// <summary>
        /// The body is empty, so constructing a Reports sets up nothing.
        /// </summary>
        public Reports()
        {
        }

        /// <summary>
        /// Puts each option the report methods read back into its empty state: texts become "",
        /// StockQty and UsageQty become 0, and every Use and Show flag becomes false. A report run
        /// with these options then adds no checkbox condition, no advanced filter, no option sort,
        /// and keeps only Stock or blank owners where the report checks ShowAllOwners. The ref
        /// parameter lets the reset reach the caller's variable even if FilterOptions is a value
        /// type.
        /// </summary>
        public static void ClearFilterOptions(
            ref FilterOptions o)
        {
            // Cancel is the one flag set to true, unlike every other flag here, so a caller that
            // checks it right after a reset sees the options as cancelled until something sets it
            // false.
            o.Cancel = true;
            o.AdvancedFilter = "";
            o.AdvancedSort = "";
            o.Location_From = "";
            o.Location_To = "";
            o.PartNumber_From = "";
            o.PartNumber_To = "";
            o.PartType = "";
            o.SortOrder = "";
            // A zero StockQty still builds a "greater than" condition if UseStockFilter is later
            // turned on, because the number is only read when its flag is set.
            o.StockQty = 0;
            o.Supplier = "";
            o.UseLocation = false;
            o.UsePartNumber = false;
            o.UsePartType = false;
            o.UseSort = false;
            o.UseStockFilter = false;
            o.UseSupplier = false;
            o.ShowAllOwners = false;
            o.UsageQty = 0;
            o.UseUsageFilter = false;
        }

        #region "SP Wrapper REPORT functions"

        public static DataTable MParts_Breakdown_v2(
            string dbString,
            string LocID,
            bool AllOwners,
            string OwnerOnly,
            bool CheapestVendor,
            bool IncludeBlanks,
            bool IncludeAlts,
            bool ShowLastQtyOK)
        {
            // Only parameters are put on the command. The procedure name and the connection string
            // travel separately to Table_SP.
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // The location and owner texts are declared VarChar of size 50 and each flag as Bit.
            // The bool arguments are stored straight into the Bit parameters.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@all_owners", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@owner", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@cheap_vendor", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@include_blanks", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@include_alts", SqlDbType.Bit, 1);
            cmd.Parameters["@loc_id"].Value = LocID;
            // AllOwners decides whether rows of every customer ID come back, the same choice the
            // older path makes by calling an _AllOwners procedure.
            cmd.Parameters["@all_owners"].Value = AllOwners;
            cmd.Parameters["@owner"].Value = OwnerOnly;
            cmd.Parameters["@cheap_vendor"].Value = CheapestVendor;
            cmd.Parameters["@include_blanks"].Value = IncludeBlanks;
            cmd.Parameters["@include_alts"].Value = IncludeAlts;
            // @show_last_qty_ok is added after the other values are set. Parameters are looked up
            // by name here, so this placement has no effect on which value goes where.
            cmd.Parameters.Add("@show_last_qty_ok", SqlDbType.Bit, 1);
            cmd.Parameters["@show_last_qty_ok"].Value = ShowLastQtyOK;
            // Table_SP receives the filled command and returns the report rows as a DataTable,
            // which is handed straight back to the caller.
            DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(dbString,
                                                               "MParts_Reports_PartBreakdown_v2",
                                                               cmd);
            // The command is disposed only after Table_SP has returned, because the call reads its
            // parameters. The returned table does not depend on the command and stays usable.
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// v2 form of the one-line-per-part report. The location, the individual-inspection flag,
        /// the alternates flag and the last-qty-OK flag all go as parameters to one procedure. The
        /// MParts_OneLineItemPerPart overloads and MParts_OneLineItemPerPart_WithAlts call it when
        /// the v2 option is on.
        /// </summary>
        public static DataTable MParts_OneLineItemPerPart_v2(
            string dbString,
            string LocID,
            bool IsIndivInspect,
            bool IncludeAlts,
            bool IncludeLastQtyOK)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // Each parameter is added and given its value at once, so the order of the pairs does
            // not matter.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspect;
            cmd.Parameters.Add("@include_alts", SqlDbType.Bit, 1);
            cmd.Parameters["@include_alts"].Value = IncludeAlts;
            // This procedure's name is @include_lastQtyOK, while the breakdown procedure's is
            // @show_last_qty_ok. Each name must match what its own procedure declares, so the two
            // cannot be copied between methods.
            cmd.Parameters.Add("@include_lastQtyOK", SqlDbType.Bit, 1);
            cmd.Parameters["@include_lastQtyOK"].Value = IncludeLastQtyOK;
            // Same call pattern as the v2 breakdown: run, dispose the command, return the table.
            DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(dbString,
                                                               "MParts_Reports_OneLineItemPerPart_v2",
                                                               cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        /// <summary>
        /// Shortcut with no cheapest-vendor data. The three-argument overload decides between v2
        /// and the older procedures.
        /// </summary>
        public static DataTable MParts_Breakdown(string ConnectionString,
                                                  string LocationID)
        {
            // Passing false here means the v2 path sends CheapestVendor false and the older path
            // uses MParts_Reports_PartBreakdown.
            return MParts_Breakdown(ConnectionString, LocationID, false);
        }

        /// <summary>
        /// Shortcut for the all-customer breakdown without cheapest-vendor data.
        /// CostAndRetail_Breakdown uses it.
        /// </summary>
        public static DataTable MParts_Breakdown_AllCustIDs(string ConnectionString,
                                                  string LocationID)
        {
            return MParts_Breakdown_AllCustIDs(ConnectionString, LocationID, false);
        }


        public static DataTable MParts_Breakdown_AllCustIDs(string ConnectionString,
                                                  string LocationID, bool AlsoGetCheapestVendor)
        {
            // The option check runs at the start of each call with the report's own connection
            // string. When it returns true, nothing below it runs.
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: AllOwners true, OwnerOnly "", CheapestVendor as passed,
                // IncludeBlanks false, IncludeAlts false, ShowLastQtyOK false.
                return MParts_Breakdown_v2(ConnectionString, LocationID, true,
                    "", AlsoGetCheapestVendor, false,
                     false, false);
            }


            // Older path: only the location is sent, and the choice of procedure carries the
            // cheapest-vendor choice.
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // false selects MParts_Reports_PartBreakdown_AllOwners. Any other value falls through
            // to the _WithCheapVendor procedure below.
            if (AlsoGetCheapestVendor == false)
            {
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                                   "MParts_Reports_PartBreakdown_AllOwners",
                                                                   cmd);
            }

            // On this older path the command is returned into Table_SP without a Dispose call
            // after it.
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_PartBreakdown_AllOwners_WithCheapVendor",
                                                               cmd);
        }

        /// <summary>
        /// Breakdown limited to the owner scope the procedure applies without all-owners. The v2
        /// call differs from the all-customer version only in AllOwners false. The older procedures
        /// are MParts_Reports_PartBreakdown and its _WithCheapVendor variant.
        /// </summary>
        public static DataTable MParts_Breakdown(string ConnectionString,
                                                  string LocationID, bool AlsoGetCheapestVendor)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: AllOwners false, OwnerOnly "", CheapestVendor as passed, and
                // blanks, alternates and last-qty false.
                return MParts_Breakdown_v2(ConnectionString, LocationID, false,
                    "", AlsoGetCheapestVendor, false, false, false);
            }


            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // This test is for true, where the all-customer version tests for false. Both still
            // send the cheapest-vendor case to a _WithCheapVendor procedure.
            if (AlsoGetCheapestVendor == true)
            {
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                                   "MParts_Reports_PartBreakdown_WithCheapVendor",
                                                                   cmd);
            }

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_PartBreakdown",
                                                               cmd);
        }

        /// <summary>
        /// Shortcut passing ShowAllCustIDs false, so blank rows are included but the owner scope is
        /// not widened.
        /// </summary>
        public static DataTable MParts_Breakdown_AllItems(string ConnectionString,
                                                  string LocationID)
        {
            return MParts_Breakdown_AllItems(ConnectionString, LocationID, false);
        }

        /// <summary>
        /// Breakdown that also includes blank rows. On v2, ShowAllCustIDs becomes AllOwners and
        /// IncludeBlanks is true, with no cheapest vendor, alternates or last-qty. The older path
        /// picks _IncludingBlanks_AllOwners when ShowAllCustIDs is true and _IncludingBlanks
        /// otherwise. PhysicalInventory calls this with true and applies its own owner condition
        /// afterwards.
        /// </summary>
        public static DataTable MParts_Breakdown_AllItems(string ConnectionString,
                                                  string LocationID, bool ShowAllCustIDs)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: AllOwners from ShowAllCustIDs, OwnerOnly "", CheapestVendor
                // false, IncludeBlanks true, IncludeAlts false, ShowLastQtyOK false.
                return MParts_Breakdown_v2(ConnectionString, LocationID, ShowAllCustIDs,
                    "", false, true, false, false);
            }


            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // true selects the all-owners variant. false falls through to the plain
            // _IncludingBlanks procedure.
            if (ShowAllCustIDs == true)
            {
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                                   "MParts_Reports_PartBreakdown_IncludingBlanks_AllOwners",
                                                                   cmd);
            }

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_PartBreakdown_IncludingBlanks",
                                                               cmd);
        }

        public static DataTable MParts_Breakdown_AllItems_ForAdminExport(string ConnectionString,
                                                  string LocationID)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: AllOwners true, OwnerOnly "", CheapestVendor true, IncludeBlanks
                // true, IncludeAlts true, ShowLastQtyOK false.
                return MParts_Breakdown_v2(ConnectionString, LocationID, true,
                    "", true, true, true, false);
            }


            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // No flag reaches this older procedure, so its result is fixed by the location alone.
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_PartBreakdown_ForAdminExport",
                                                               cmd);
        }


        /// <summary>
        /// Breakdown with blanks and alternates. On v2, ShowAllCustIDs becomes AllOwners and
        /// ShowLastQtyOK is passed through. On the older path the owner choice picks between two
        /// _WithAlts procedures and ShowLastQtyOK is not sent, so it only changes the result when
        /// v2 is on.
        /// </summary>
        public static DataTable MParts_Breakdown_AllItems_WithAlts(string ConnectionString,
                                              string LocationID, bool ShowAllCustIDs, bool ShowLastQtyOK)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: AllOwners from ShowAllCustIDs, OwnerOnly "", CheapestVendor
                // false, IncludeBlanks true, IncludeAlts true, ShowLastQtyOK as passed.
                return MParts_Breakdown_v2(ConnectionString, LocationID, ShowAllCustIDs,
                    "", false, true, true, ShowLastQtyOK);
            }


            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // true selects the _AllOwners_WithAlts procedure, and false the plain _WithAlts one.
            if (ShowAllCustIDs == true)
            {
                return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                                   "MParts_Reports_PartBreakdown_IncludingBlanks_AllOwners_WithAlts",
                                                                   cmd);
            }

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_PartBreakdown_IncludingBlanks_WithAlts",
                                                               cmd);
        }

        /// <summary>
        /// Shortcut with IncludeLastQtyOK false. The storefront, Wins, basic, cost-and-retail
        /// one-line and family reports in this class all go through this overload.
        /// </summary>
        public static DataTable MParts_OneLineItemPerPart(string ConnectionString,
                                                          string LocationID,
                                                          bool IsIndivInspect)
        {
            return MParts_OneLineItemPerPart(ConnectionString, LocationID, IsIndivInspect, false);
        }

        public static DataTable MParts_OneLineItemPerPart(string ConnectionString,
                                                          string LocationID,
                                                          bool IsIndivInspect, bool IncludeLastQtyOK)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: IsIndivInspect as passed, IncludeAlts false, IncludeLastQtyOK as
                // passed.
                return MParts_OneLineItemPerPart_v2(ConnectionString, LocationID,
                    IsIndivInspect, false, IncludeLastQtyOK);
            }


            // Older path: the inspection flag travels as a Bit parameter just as on v2, so it
            // affects both paths alike.
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspect;
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_OneLineItemPerPart",
                                                               cmd);
        }
        /// <summary>
        /// One-line report with alternates. v2 gets alternates true and last-qty false. The older
        /// path calls a separate _WithAlts procedure with the same two parameters as the plain
        /// one-line call.
        /// </summary>
        public static DataTable MParts_OneLineItemPerPart_WithAlts(string ConnectionString,
                                                          string LocationID,
                                                          bool IsIndivInspect)
        {
            if (LanraRel.Config.Options_All.MParts_Rpt_Breakdowns_UseV2(ConnectionString))
            {
                // Argument trace: IsIndivInspect as passed, IncludeAlts true, IncludeLastQtyOK
                // false.
                return MParts_OneLineItemPerPart_v2(ConnectionString, LocationID,
                    IsIndivInspect, true, false);
            }


            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspect;
            // The choice of alternates on this path lies entirely in the procedure name, since no
            // alternates flag is sent.
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_OneLineItemPerPart_WithAlts",
                                                               cmd);
        }

        /// <summary>
        /// Builds a product import table for a storefront from the one-line-per-part report. Each
        /// filtered part becomes one row. Part number fills ProductName and SKU, type fills
        /// ProductTypeID and Category1, supplier fills Manufacturer, descrip fills both description
        /// columns, general_retail fills Price and qty fills Inventory. The other columns get fixed
        /// defaults or blanks, and XMLPackage and IsTaxable come from the arguments.
        /// </summary>
        public static DataTable MParts_ForStorefront(string ConnectionString,
                                                     string EBis_LocationID,
                                                     bool IsIndivInspect,
                                                     string Filters,
                                                     bool PartsTaxable,
                                                     string XMLPackageName)
        {
            // Retrieve the olip SP
            DataTable tmpStock
                = MParts_OneLineItemPerPart(ConnectionString,
                                             EBis_LocationID,
                                             IsIndivInspect).Copy();

            // Create a new table
            DataTable tbl = new DataTable("Wins");
            // Column names and their order define the output layout. Each column gets a fixed
            // type: the Int32 and Double columns receive numbers below and the others strings.
            tbl.Columns.Add("ProductName", System.Type.GetType("System.String"));
            tbl.Columns.Add("ProductTypeID", System.Type.GetType("System.String"));
            tbl.Columns.Add("Manufacturer", System.Type.GetType("System.String"));
            tbl.Columns.Add("Category1", System.Type.GetType("System.String"));
            tbl.Columns.Add("Category2", System.Type.GetType("System.String"));
            tbl.Columns.Add("Category3", System.Type.GetType("System.String"));
            tbl.Columns.Add("Category4", System.Type.GetType("System.String"));
            tbl.Columns.Add("Section1", System.Type.GetType("System.String"));
            tbl.Columns.Add("Section2", System.Type.GetType("System.String"));
            tbl.Columns.Add("Section3", System.Type.GetType("System.String"));
            tbl.Columns.Add("Section4", System.Type.GetType("System.String"));
            tbl.Columns.Add("Summary", System.Type.GetType("System.String"));
            tbl.Columns.Add("Description", System.Type.GetType("System.String"));
            tbl.Columns.Add("SEKeywords", System.Type.GetType("System.String"));
            tbl.Columns.Add("SEDescription", System.Type.GetType("System.String"));
            tbl.Columns.Add("SKU", System.Type.GetType("System.String"));
            tbl.Columns.Add("ManufacturerPartNumber", System.Type.GetType("System.String"));
            tbl.Columns.Add("XMLPackage", System.Type.GetType("System.String"));
            tbl.Columns.Add("ColWidth", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("SalesPromptID", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("Published", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("RequiresRegistration", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("RelatedProducts", System.Type.GetType("System.String"));
            tbl.Columns.Add("MiscText", System.Type.GetType("System.String"));
            tbl.Columns.Add("TrackInventoryBySizeAndColor", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("TrackInventoryBySize", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("TrackInventoryByColor", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("IsAKit", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("IsAPack", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("PackSize", System.Type.GetType("System.String"));
            tbl.Columns.Add("ImageFilenameOverride", System.Type.GetType("System.String"));
            // The _2, Description_2, SEKeywords_2 and similar columns repeat earlier names with a
            // suffix because a DataTable cannot hold two columns with the same name.
            tbl.Columns.Add("_2", System.Type.GetType("System.String"));
            tbl.Columns.Add("VariantName", System.Type.GetType("System.String"));
            tbl.Columns.Add("IsDefaultVariant", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("SKUSuffix", System.Type.GetType("System.String"));
            tbl.Columns.Add("ManufacturerPartNumber_2", System.Type.GetType("System.String"));
            tbl.Columns.Add("Description_2", System.Type.GetType("System.String"));
            tbl.Columns.Add("SEKeywords_2", System.Type.GetType("System.String"));
            tbl.Columns.Add("SEDescription_2", System.Type.GetType("System.String"));
            tbl.Columns.Add("Price", System.Type.GetType("System.Double"));
            tbl.Columns.Add("SalesPrice", System.Type.GetType("System.Double"));
            tbl.Columns.Add("MSRP", System.Type.GetType("System.Double"));
            tbl.Columns.Add("Cost", System.Type.GetType("System.Double"));
            tbl.Columns.Add("Weight", System.Type.GetType("System.Double"));
            tbl.Columns.Add("Dimensions", System.Type.GetType("System.String"));
            tbl.Columns.Add("Inventory", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("DisplayOrder", System.Type.GetType("System.String"));
            tbl.Columns.Add("Colors", System.Type.GetType("System.String"));
            tbl.Columns.Add("ColorSKUModifiers", System.Type.GetType("System.String"));
            tbl.Columns.Add("Sizes", System.Type.GetType("System.String"));
            tbl.Columns.Add("SizeSKUModifiers", System.Type.GetType("System.String"));
            tbl.Columns.Add("IsTaxable", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("IsShipSeparately", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("IsDownload", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("DownloadLocation", System.Type.GetType("System.String"));
            tbl.Columns.Add("Published_2", System.Type.GetType("System.Int32"));
            tbl.Columns.Add("ImageFilenameOverride_2", System.Type.GetType("System.String"));

            // Apply filters
            DataView dv = new DataView(tmpStock);
            // The view wraps the copy made above, so filtering never touches the table
            // MParts_OneLineItemPerPart returned. An empty Filters keeps every row. Any other text
            // becomes a RowFilter expression over the one-line columns such as part_number or qty,
            // and a malformed expression throws here because nothing catches it.
            if (Filters != "")
            {
                // Filters is used as a DataView expression, so string literals inside it need
                // single quotes, for example "supplier = 'ACME'".
                dv.RowFilter = Filters;
            }

            // Add data to the table
            int count = dv.Count;
            // count is read after the filter is set, so the loop visits only the kept rows, in the
            // table's order because no sort is set.
            for (int i = 0; i < count; i++)
            {
                DataRow rw = tbl.NewRow();
                // part_number fills both ProductName and SKU, so the two always match in each row.
                rw["ProductName"] = dv[i]["part_number"].ToString();
                // type is used twice, as ProductTypeID and as Category1. Category2 to Category4
                // and all Section columns stay blank.
                rw["ProductTypeID"] = dv[i]["type"].ToString();
                rw["Manufacturer"] = dv[i]["supplier"].ToString();
                rw["Category1"] = dv[i]["type"].ToString();
                rw["Category2"] = String.Empty;
                rw["Category3"] = String.Empty;
                rw["Category4"] = String.Empty;
                rw["Section1"] = String.Empty;
                rw["Section2"] = String.Empty;
                rw["Section3"] = String.Empty;
                rw["Section4"] = String.Empty;
                rw["Summary"] = String.Empty;
                rw["Description"] = dv[i]["descrip"].ToString();
                rw["SEKeywords"] = String.Empty;
                rw["SEDescription"] = String.Empty;
                rw["SKU"] = dv[i]["part_number"].ToString();
                rw["ManufacturerPartNumber"] = String.Empty;
                // Every row gets the same XMLPackageName argument.
                rw["XMLPackage"] = XMLPackageName;
                // The fixed values mark each product the same way: ColWidth 4, SalesPromptID 1,
                // published, no registration, no size or colour tracking, and not a kit or a pack.
                rw["ColWidth"] = 4;
                rw["SalesPromptID"] = 1;
                rw["Published"] = 1;
                rw["RequiresRegistration"] = 0;
                rw["RelatedProducts"] = String.Empty;
                rw["MiscText"] = String.Empty;
                rw["TrackInventoryBySizeAndColor"] = 0;
                rw["TrackInventoryBySize"] = 0;
                rw["TrackInventoryByColor"] = 0;
                rw["IsAKit"] = 0;
                rw["IsAPack"] = 0;
                rw["PackSize"] = String.Empty;
                rw["ImageFilenameOverride"] = String.Empty;
                rw["VariantName"] = String.Empty;
                // Each part yields a single variant, so that variant is marked as the default.
                rw["IsDefaultVariant"] = 1;
                rw["SKUSuffix"] = String.Empty;
                rw["ManufacturerPartNumber_2"] = String.Empty;
                rw["Description_2"] = dv[i]["descrip"].ToString();
                rw["SEKeywords_2"] = String.Empty;
                rw["SEDescription_2"] = String.Empty;
                // Price takes general_retail as stored, without ToString, and the Double column
                // converts it. SalesPrice, MSRP and Cost are set to 0 and Weight to 1 for every
                // product.
                rw["Price"] = dv[i]["general_retail"];
                rw["SalesPrice"] = 0;
                rw["MSRP"] = 0;
                rw["Cost"] = 0;
                rw["Weight"] = 1;
                rw["Dimensions"] = String.Empty;
                // Inventory takes qty directly, and the Int32 column converts the value on
                // assignment.
                rw["Inventory"] = dv[i]["qty"];
                rw["DisplayOrder"] = String.Empty;
                rw["Colors"] = String.Empty;
                rw["ColorSKUModifiers"] = String.Empty;
                rw["Sizes"] = String.Empty;
                rw["SizeSKUModifiers"] = String.Empty;
                // PartsTaxable applies to every row alike: 1 when true, 0 when false.
                if (PartsTaxable == true)
                {
                    rw["IsTaxable"] = 1;
                }
                else
                {
                    rw["IsTaxable"] = 0;
                }
                rw["IsShipSeparately"] = 0;
                rw["IsDownload"] = 0;
                rw["DownloadLocation"] = String.Empty;
                rw["Published_2"] = 1;
                rw["ImageFilenameOverride_2"] = String.Empty;

                // The row is added only after all its columns are set, so each added row is
                // complete.
                tbl.Rows.Add(rw);
            }

            // Cleanup, retrun table
            dv.Dispose();
            // The view is disposed before the copy it reads. tbl does not depend on either of
            // them, so it is returned intact.
            dv = null;
            tmpStock.Dispose();
            tmpStock = null;

            return tbl;
        }
        /// <summary>
        /// Builds a Wins inventory table from the one-line-per-part report. Each filtered part
        /// becomes one row with today's date, the given Wins location, its part number, a fixed NEW
        /// condition, its description, unit of measure and quantity. Text values are cut to the
        /// widths written beside the columns.
        /// </summary>
        public static DataTable MParts_ForWins(string ConnectionString,
                                                     string EBis_LocationID,
                                                     bool IsIndivInspect,
                                                     string Filters,
                                                     string Wins_LocationID)
        {

            // Retrieve the olip SP
            DataTable tmpStock
                = MParts_OneLineItemPerPart(ConnectionString,
                                             EBis_LocationID,
                                             IsIndivInspect).Copy();

            // Create a new table
            DataTable tbl = new DataTable("Wins");
            // The number after each column is the width the loop cuts values to. Rows are written
            // by position, rw[0] to rw[6], so the columns must stay in this order.
            tbl.Columns.Add("date", System.Type.GetType("System.String"));//8
            tbl.Columns.Add("location id", System.Type.GetType("System.String"));//20
            tbl.Columns.Add("catalog id", System.Type.GetType("System.String"));//30
            tbl.Columns.Add("condition", System.Type.GetType("System.String"));//3
            tbl.Columns.Add("description", System.Type.GetType("System.String"));//40
            tbl.Columns.Add("unit of measure", System.Type.GetType("System.String"));//3
            // qty available is a Double column, although its value is built as text below and
            // converted on assignment.
            tbl.Columns.Add("qty available", System.Type.GetType("System.Double"));//3


            // Apply filters
            DataView dv = new DataView(tmpStock);
            // Same filter rule as the storefront export: "" keeps every row, and any other text is
            // used as a RowFilter expression.
            if (Filters != "")
            {
                dv.RowFilter = Filters;
            }

            // Add data to the table
            int count = dv.Count;
            // Left with 20 is applied once, before the loop, because every row reuses the same
            // location id.
            Wins_LocationID = CalvaTia.Text.TextFuncs.Left(Wins_LocationID, 20);
            // The date is taken once, so all rows share one eight-character yyyyMMdd stamp even if
            // the loop runs past midnight.
            string DateStamp = DateTime.Now.ToString("yyyyMMdd");

            for (int i = 0; i < count; i++)
            {
                DataRow rw = tbl.NewRow();
                rw[0] = DateStamp;
                rw[1] = Wins_LocationID;
                // Part numbers are cut with Left to 30, descriptions to 40 and unit of measure to
                // 3, matching the widths beside the columns.
                rw[2] = CalvaTia.Text.TextFuncs.Left(dv[i]["part_number"].ToString(), 30);
                rw[3] = "NEW";
                // Carriage returns and line feeds are removed before the cut. A description such
                // as "Seal\r\nKit" becomes "SealKit", and the 40-character limit counts no line
                // breaks.
                rw[4] = CalvaTia.Text.TextFuncs.Left(dv[i]["descrip"].ToString().Replace("\r", "").Replace("\n", ""), 40);
                rw[5] = CalvaTia.Text.TextFuncs.Left(dv[i]["unit_measure"].ToString(), 3);
                // qty is turned into text and cut with Left to three characters before it goes
                // into the Double column, which converts it back to a number. A quantity of 25
                // passes through as 25.
                rw[6] = CalvaTia.Text.TextFuncs.Left(dv[i]["qty"].ToString(), 3);
                tbl.Rows.Add(rw);
            }

            // Cleanup, return table
            dv.Dispose();
            // The copy is disposed only after the loop, since the view reads its rows until then.
            dv = null;
            tmpStock.Dispose();
            tmpStock = null;

            return tbl;
        }

        /// <summary>
        /// Returns a trimmed copy of the one-line report that keeps only part_number, descrip and
        /// qty. With QtyOnly true, only rows with qty greater than zero are kept, in a new table
        /// built from the filtered view. Otherwise the trimmed copy is returned with every row.
        /// </summary>
        public static DataTable MParts_JustBasicOnly(string ConnectionString,
                                                     string LocationID,
                                                     bool IsIndivInspect,
                                                     bool QtyOnly)
        {
            // Retrieve the olip SP
            DataTable tmpStock
                = MParts_OneLineItemPerPart(ConnectionString,
                                             LocationID,
                                             IsIndivInspect).Copy();

            // Cut off unneeded columns
            System.Collections.ArrayList strlist = new System.Collections.ArrayList();
            // Column names are gathered first because removing columns while walking
            // tmpStock.Columns by index would shift the later columns down and skip some of them.
            for (int i = 0; i < tmpStock.Columns.Count; i++)
            {
                strlist.Add(tmpStock.Columns[i].ColumnName);
            }

            // The removal loop walks the saved name list, which stays fixed while columns
            // disappear from the table.
            for (int i = 0; i < strlist.Count; i++)
            {
                // Any column other than the three kept names is removed. The names are compared
                // exactly, including case.
                if ((strlist[i].ToString() != "part_number") &&
                    (strlist[i].ToString() != @"descrip") &&
                    (strlist[i].ToString() != "qty"))
                {
                    tmpStock.Columns.Remove(strlist[i].ToString());
                }
            }

            // The column removal happens first in both branches, so the qty filter below runs on
            // the trimmed table.
            if (QtyOnly == true)
            {
                DataView dv = new DataView(tmpStock);
                // Rows with qty 0 or below are left out of the view.
                dv.RowFilter = "qty > 0";
                // MakeTableFromDataView builds the returned table from the filtered view, so only
                // the kept rows reach the caller.
                DataTable tbl
                    = CalvaTia.Data.MakeTableFromDataView.MakeTable(dv);

                return tbl;
            }
            else
            {
                // Without QtyOnly the trimmed copy is returned as is, including parts with zero or
                // negative qty.
                return tmpStock;
            }
        }
        #endregion

        /// <summary>
        /// Maps a sort choice, as typed or shown, to a report column name. Matching is on the
        /// lower-cased text, so "Stock Qty", "STOCK QTY" and "qty" all give qty. Any text not
        /// listed comes back lower-cased, for example "Vendor" gives "vendor", which only sorts if
        /// the view has such a column. A null FieldName throws at ToLower.
        /// </summary>
        public static string ProcessSortOrder(string FieldName)
        {
            // The input is lower-cased once for the switch, and the cases are written in lower
            // case to match it.
            switch (FieldName.ToLower())
            {
                case "part number":
                    return "part_number";

                // Several labels can name the same column: both description labels give descrip,
                // and the three date labels give date_log.
                case "description":
                case "part description":
                    return "descrip";

                case "stock qty":
                case "qty":
                case "stock quantity":
                    return "qty";

                case "location":
                    return "location";

                case "retail":
                    return "retail";

                case "cost":
                    return "cost";

                case "supplier":
                    return "supplier";

                // "part type" maps to the column named type, the same column the part-type filter
                // tests.
                case "part type":
                    return "type";

                case "qty used":
                    return "qty_used";

                case "date logged":
                case "date log":
                case "date used":
                    return "date_log";

                // Unknown choices pass through lower-cased rather than failing, so an unmatched
                // name only fails later when the view's Sort is set, inside the callers' try
                // blocks.
                default:
                    return FieldName.ToLower();
            }
        }

        /// <summary>
        /// Runs the cores report procedure and returns its DataSet with the first two tables
        /// renamed Horiz_Info and Vert_Info. The renaming needs at least two tables back; with
        /// fewer, Tables[1] throws.
        /// </summary>
        public static DataSet CoreReport(string ConnectionString, string LocationID)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // DataSet_SP is used here instead of Table_SP because this procedure returns more than
            // one result table.
            DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString,
                                                                   "MParts_Report_CoresInMParts",
                                                                   cmd);

            // Renaming lets callers find the tables by name, for example ds.Tables["Vert_Info"],
            // instead of by position.
            ds.Tables[0].TableName = "Horiz_Info";
            ds.Tables[1].TableName = "Vert_Info";
            // AcceptChanges sets every row to Unchanged, so callers see no pending edits in the
            // returned set.
            ds.AcceptChanges();

            return ds;
        }

        /// <summary>
        /// Filters and sorts the one-line-per-part report by a FilterOptions and returns the view.
        /// The where text grows one condition at a time, each only when its Use flag is set. The
        /// advanced filter and the current-date step go only into finalwhere, so baseWhere stays
        /// available as a fallback without them. Retail and cost sorts are renamed to the general_
        /// columns of this report.
        /// </summary>
        public static DataView CostAndRetail_OneLine(string ConnectionString,
                                                      string LocationID,
                                                      bool IsIndivInspect,
                                                      FilterOptions o)
        {
            // This view wraps the table the wrapper returned, not a copy, so edits made through
            // the view reach that table.
            DataTable stock = MParts_OneLineItemPerPart(ConnectionString,
                                                         LocationID,
                                                         IsIndivInspect);

            DataView dv = new DataView(stock);

            // Make base where statement
            string baseWhere = "";

            // Location ranges test general_location here, while the breakdown-based reports below
            // test location.
            if (o.UseLocation == true)
            {
                // Each call appends one condition to baseWhere by reference. The TextRange form
                // takes the From and To texts, TextEqual takes the single value, and the trailing
                // number is 0 except for NumberGreater filters.
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "general_location",
                                                                            "",
                                                                            o.Location_From, o.Location_To, 0);
            }

            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "part_number",
                                                                            "",
                                                                            o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "type",
                                                                            o.PartType,
                                                                            "", "", 0);
            }

            // The stock condition compares qty against StockQty. A reset FilterOptions has
            // StockQty 0.
            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.NumberGreater,
                                                                            "qty",
                                                                            "",
                                                                            "", "", o.StockQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }

            // Make final where
            string finalwhere = baseWhere;
            // An empty AdvancedFilter adds nothing, so finalwhere equals baseWhere until the date
            // step.
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref finalwhere, o.AdvancedFilter);
            }
            // InsertCurrentDate is applied to finalwhere only, so the baseWhere fallback never
            // goes through it.
            finalwhere = CalvaTia.Data.MakeWhere.InsertCurrentDate(finalwhere);

            // Make base sort
            string baseSort = "";
            // Without UseSort, baseSort stays "", which leaves the view in table order when no
            // advanced sort is given.
            if (o.UseSort == true)
            {
                // Example: SortOrder "Retail" becomes "retail ASC", the replace turns it into
                // "general_retail ASC", and the tie-breaker makes "general_retail ASC, part_number
                // ASC".
                baseSort = ProcessSortOrder(o.SortOrder) + " ASC";

                // Fix retail and cost fieldnames
                baseSort = baseSort.Replace("retail", "general_retail");
                baseSort = baseSort.Replace("cost", "general_cost");

                // The tie-breaker test compares the raw SortOrder text, not the mapped name, so it
                // is skipped only when SortOrder is exactly part_number.
                if (o.SortOrder != "part_number")
                {
                    baseSort = baseSort + ", part_number ASC";
                }
            }

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = finalwhere;
            }
            catch (Exception)
            {
                // The richer where is tried first. If the view rejects it, baseWhere is tried, and
                // if that fails too the filter is cleared, so a bad expression yields every row
                // instead of an error.
                try
                {
                    // Try basic filter
                    dv.RowFilter = baseWhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Try sort 
            try
            {
                // An advanced sort takes precedence over the option sort. If the view rejects it,
                // baseSort is tried, and after that no sort.
                if (o.AdvancedSort != "")
                {
                    try
                    {
                        // Try fancy sort
                        dv.Sort = o.AdvancedSort;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            // This fallback uses baseSort as built above, without the location
                            // rename that the branch below applies.
                            dv.Sort = baseSort;
                        }
                        catch (Exception)
                        {
                            dv.Sort = "";
                        }
                    }
                }
                else
                {
                    // Try basic sort
                    baseSort = baseSort.Replace("location", "general_location");
                    // Here location has just been renamed to general_location, so "location ASC,
                    // part_number ASC" becomes "general_location ASC, part_number ASC". A failure
                    // is caught by the outer catch, which clears the sort.
                    dv.Sort = baseSort;
                }
            }
            catch (Exception)
            {
                // Unsorted
                dv.Sort = "";
            }

            // The caller gets the view as far as its expressions could be applied: full filter,
            // base filter or none, and sorted or unsorted.
            return dv;
        }

        /// <summary>
        /// Same filter-and-sort scheme as CostAndRetail_OneLine, but over the all-customer
        /// breakdown. Location ranges test location, sort names are used as ProcessSortOrder
        /// returns them so retail stays retail, and unless ShowAllOwners is set only rows whose
        /// cust_id is 'Stock' or empty are kept.
        /// </summary>
        public static DataView CostAndRetail_Breakdown(
            string ConnectionString,
            string LocationID,
            FilterOptions o)
        {
            // The two-argument overload asks for no cheapest-vendor data.
            DataTable stock = MParts_Breakdown_AllCustIDs(ConnectionString,
                                                           LocationID);
            DataView dv = new DataView(stock);

            // Make base where statement
            string baseWhere = "";

            // The location range here tests the location column, not general_location.
            if (o.UseLocation == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "location",
                                                                            "",
                                                                            o.Location_From, o.Location_To, 0);
            }

            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "part_number",
                                                                            "",
                                                                            o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "type",
                                                                            o.PartType,
                                                                            "", "", 0);
            }

            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.NumberGreater,
                                                                            "qty",
                                                                            "",
                                                                            "", "", o.StockQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }

            // The owner condition goes into baseWhere, so it stays in force when the advanced
            // filter fails and baseWhere is used. It is dropped only when both expressions fail
            // and the filter is cleared.
            if (o.ShowAllOwners == false)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref baseWhere,
                    "(cust_id = 'Stock' OR cust_id = '')");
            }

            // Make final where
            string finalwhere = baseWhere;
            // The advanced filter is added on top of all the option conditions, including the
            // owner one, so it can only narrow them.
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref finalwhere, o.AdvancedFilter);
            }
            finalwhere = CalvaTia.Data.MakeWhere.InsertCurrentDate(finalwhere);

            // Make base sort
            string baseSort = "";
            // Example: SortOrder "Supplier" gives "supplier ASC, part_number ASC".
            if (o.UseSort == true)
            {
                baseSort = ProcessSortOrder(o.SortOrder) + " ASC";
                // As in the one-line report, only a raw SortOrder of exactly part_number skips the
                // tie-breaker.
                if (o.SortOrder != "part_number")
                {
                    baseSort = baseSort + ", part_number ASC";
                }
            }

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = finalwhere;
            }
            catch (Exception)
            {
                // Same three-step fallback: finalwhere, then baseWhere, then no filter.
                try
                {
                    // Try basic filter
                    dv.RowFilter = baseWhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Try sort 
            try
            {
                // Unlike the one-line version, no location rename is applied to the basic sort
                // here.
                if (o.AdvancedSort != "")
                {
                    try
                    {
                        // Try fancy sort
                        dv.Sort = o.AdvancedSort;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            dv.Sort = baseSort;
                        }
                        catch (Exception)
                        {
                            dv.Sort = "";
                        }
                    }
                }
                else
                {
                    // Try basic sort
                    dv.Sort = baseSort;
                }
            }
            catch (Exception)
            {
                // Unsorted
                dv.Sort = "";
            }

            // The view wraps the breakdown table, and the caller sees only rows passing whichever
            // filter stuck.
            return dv;
        }

        /// <summary>
        /// Reorder report. It runs MParts_Reports_OrderForStock for the location, then filters and
        /// sorts the rows with the same scheme as the cost reports. The location range and
        /// ShowAllOwners options are not read here.
        /// </summary>
        public static DataView OrderForStock(string ConnectionString,
                                              string LocationID,
                                              FilterOptions o)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // The table from Table_SP is reachable only through the view that wraps it.
            DataView dv = new DataView(CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_OrderForStock",
                                                               cmd));

            // Make base where statement
            string baseWhere = "";

            // The conditions name part_number, type, qty and supplier. If the procedure's result
            // lacks one of them, the expression fails and the fallback below takes over.
            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "part_number",
                                                                            "",
                                                                            o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "type",
                                                                            o.PartType,
                                                                            "", "", 0);
            }

            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.NumberGreater,
                                                                            "qty",
                                                                            "",
                                                                            "", "", o.StockQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }

            // Make final where
            string finalwhere = baseWhere;
            // An advanced filter is appended only to finalwhere, leaving baseWhere as the plain
            // fallback.
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref finalwhere, o.AdvancedFilter);
            }
            // The date step again touches only finalwhere.
            finalwhere = CalvaTia.Data.MakeWhere.InsertCurrentDate(finalwhere);

            // Make base sort
            string baseSort = "";
            // Example: SortOrder "Part Type" gives "type ASC, part_number ASC".
            if (o.UseSort == true)
            {
                baseSort = ProcessSortOrder(o.SortOrder) + " ASC";
                if (o.SortOrder != "part_number")
                {
                    baseSort = baseSort + ", part_number ASC";
                }
            }

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = finalwhere;
            }
            catch (Exception)
            {
                // Fallback: baseWhere after finalwhere fails, then no filter at all.
                try
                {
                    // Try basic filter
                    dv.RowFilter = baseWhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Try sort 
            try
            {
                // An advanced sort is tried first, then baseSort, then none.
                if (o.AdvancedSort != "")
                {
                    try
                    {
                        // Try fancy sort
                        dv.Sort = o.AdvancedSort;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            dv.Sort = baseSort;
                        }
                        catch (Exception)
                        {
                            dv.Sort = "";
                        }
                    }
                }
                else
                {
                    // Try basic sort
                    dv.Sort = baseSort;
                }
            }
            catch (Exception)
            {
                // Unsorted
                dv.Sort = "";
            }

            return dv;
        }

        /// <summary>
        /// Same as OrderForStock but over MParts_Reports_OrderForStock_Simple. The filtering and
        /// sorting steps match it exactly.
        /// </summary>
        public static DataView OrderForStock_Simple(string ConnectionString,
                                              string LocationID,
                                              FilterOptions o)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // As in OrderForStock, the returned table is kept only by the view.
            DataView dv = new DataView(CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_OrderForStock_Simple",
                                                               cmd));

            // Make base where statement
            string baseWhere = "";

            // The same four conditions as OrderForStock: part number range, part type, stock
            // quantity and supplier.
            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "part_number",
                                                                            "",
                                                                            o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "type",
                                                                            o.PartType,
                                                                            "", "", 0);
            }

            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.NumberGreater,
                                                                            "qty",
                                                                            "",
                                                                            "", "", o.StockQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }

            // Make final where
            string finalwhere = baseWhere;
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref finalwhere, o.AdvancedFilter);
            }
            // InsertCurrentDate runs on finalwhere alone.
            finalwhere = CalvaTia.Data.MakeWhere.InsertCurrentDate(finalwhere);

            // Make base sort
            string baseSort = "";
            // Example: SortOrder "Date Used" gives "date_log ASC, part_number ASC".
            if (o.UseSort == true)
            {
                baseSort = ProcessSortOrder(o.SortOrder) + " ASC";
                if (o.SortOrder != "part_number")
                {
                    baseSort = baseSort + ", part_number ASC";
                }
            }

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = finalwhere;
            }
            catch (Exception)
            {
                // Fallback order: finalwhere, baseWhere, then every row.
                try
                {
                    // Try basic filter
                    dv.RowFilter = baseWhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Try sort 
            try
            {
                // Sort order of attempts: AdvancedSort, then baseSort, then unsorted.
                if (o.AdvancedSort != "")
                {
                    try
                    {
                        // Try fancy sort
                        dv.Sort = o.AdvancedSort;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            dv.Sort = baseSort;
                        }
                        catch (Exception)
                        {
                            dv.Sort = "";
                        }
                    }
                }
                else
                {
                    // Try basic sort
                    dv.Sort = baseSort;
                }
            }
            catch (Exception)
            {
                // Unsorted
                dv.Sort = "";
            }

            // Returns the filtered and sorted view of the simple reorder rows.
            return dv;
        }

        /// <summary>
        /// All the parts in master parts, sorted by part number, formatted for
        /// physical inventory
        /// </summary>
        /// <param name="ConnectionString">DB Connection</param>
        /// <param name="LocationID">LocationID for query</param>
        /// <param name="o">Report filter options</param>
        /// <returns>DataView of part number groups w/ breakdown quantities</returns>
        public static DataView PhysicalInventory_ByPartNumber(string ConnectionString,
                                                               string LocationID,
                                                               FilterOptions o)
        {
            // Passes SortByLocation false, so rows sort by part number first.
            return PhysicalInventory(ConnectionString, LocationID, o, false);
        }

        /// <summary>
        /// All the parts in master parts, sorted by location, formatted for
        /// physical inventory
        /// </summary>
        /// <param name="ConnectionString">DB Connection</param>
        /// <param name="LocationID">LocationID for query</param>
        /// <param name="o">Report filter options</param>
        /// <returns>DataView of part number groups w/ breakdown quantities</returns>
        public static DataView PhysicalInventory_ByLocation(string ConnectionString,
                                                               string LocationID,
                                                               FilterOptions o)
        {
            // Passes SortByLocation true, so rows sort by location first.
            return PhysicalInventory(ConnectionString, LocationID, o, true);
        }


        /// <summary>
        /// All the parts in master parts, formatted for
        /// physical inventory
        /// </summary>
        /// <param name="ConnectionString">DB Connection</param>
        /// <param name="LocationID">LocationID for query</param>
        /// <param name="o">Report filter options</param>
        /// <param name="SortByLocation">True: Sorted by location. False: sorted by P/N</param>
        /// <returns>DataView of part number groups w/ breakdown quantities</returns>
        private static DataView PhysicalInventory(string ConnectionString,
                                                   string LocationID,
                                                   FilterOptions o,
                                                   bool SortByLocation)
        {
            // Uses the breakdown that includes blanks with all customer IDs, so the owner
            // condition below alone decides whose items are counted.
            DataTable stock = MParts_Breakdown_AllItems(ConnectionString,
                                                         LocationID, true);
            // The view wraps that breakdown table directly.
            DataView dv = new DataView(stock);

            // Filter
            // Make base where statement
            string baseWhere = "";

            // Location ranges test location even when the sort later uses general_location.
            if (o.UseLocation == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "location",
                                                                            "",
                                                                            o.Location_From, o.Location_To, 0);
            }

            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                                            "part_number",
                                                                            "",
                                                                            o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "type",
                                                                            o.PartType,
                                                                            "", "", 0);
            }

            // StockQty works as in the other reports: with the flag set, only rows whose qty
            // passes the NumberGreater test against it stay.
            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.NumberGreater,
                                                                            "qty",
                                                                            "",
                                                                            "", "", o.StockQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref baseWhere,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }

            // Unless ShowAllOwners is set, only items whose cust_id is 'Stock' or empty are
            // counted.
            if (o.ShowAllOwners == false)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref baseWhere,
                    "(cust_id = 'Stock' or cust_id = '')");
            }

            // Make final where
            string finalwhere = baseWhere;
            // The advanced filter extends only finalwhere, on top of the owner condition.
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref finalwhere, o.AdvancedFilter);
            }
            // As elsewhere, the date step leaves baseWhere untouched.
            finalwhere = CalvaTia.Data.MakeWhere.InsertCurrentDate(finalwhere);

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = finalwhere;
            }
            catch (Exception)
            {
                // Fallback: baseWhere after finalwhere fails, then every row.
                try
                {
                    // Try basic filter
                    dv.RowFilter = baseWhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Automatic sort
            bool UseGenLoc = false;
            // UseGenLoc starts false and is set from the location's option procedure. Any
            // exception leaves it false, so the sort falls back to the location column instead of
            // the report failing.
            try
            {
                System.Data.SqlClient.SqlCommand cmd =
                    new System.Data.SqlClient.SqlCommand();
                cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
                cmd.Parameters["@loc_id"].Value = LocationID;
                // Boolean_SP reads the option for this location, so the choice can differ between
                // locations.
                UseGenLoc = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString,
                                                                 "Options_MPartsPhysInvent_UseGenLoc",
                                                                 cmd);
                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            { }

            // The sort ignores UseSort, SortOrder and AdvancedSort, and only SortByLocation and
            // UseGenLoc choose it. For example, SortByLocation true with UseGenLoc false gives
            // "location ASC, part_number ASC". None of the four assignments is inside a try, so a
            // missing column throws to the caller.
            if (SortByLocation == false)
            {
                // Sort by part number, location
                if (UseGenLoc == true)
                {
                    dv.Sort = "part_number ASC, general_location ASC";
                }
                else
                {
                    // Part-number order with location as the second key puts each part's rows in
                    // shelf order.
                    dv.Sort = "part_number ASC, location ASC";
                }
            }
            else
            {
                // Sort by location, part number
                if (UseGenLoc == true)
                {
                    // With general locations on, the general_location column leads the sort for a
                    // location walk.
                    dv.Sort = "general_location ASC, part_number ASC";
                }
                else
                {
                    dv.Sort = "location ASC, part_number ASC";
                }
            }

            return dv;
        }

        /// <summary>
        /// Returns the simple lost-sales range for a location. The dates arrive as text and are
        /// parsed below, and LostSales_Detailed differs only in the procedure it calls.
        /// </summary>
        public static DataTable LostSales_Simple(string ConnectionString,
                                                  string LocationID,
                                                  string StartDate,
                                                  string EndDate)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // @loc_id is added with a value, so its SQL type is inferred from the string instead
            // of being fixed to VarChar 50 as in most methods here.
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // DateTime.Parse uses the current culture and throws on text it cannot read.
            // Taking the date part drops any time of day, so the range starts and ends on
            // whole days.
            DateTime dt = DateTime.Parse(StartDate);
            cmd.Parameters["@start_date"].Value = dt.Date;
            // The end date is reduced to its date as well, so an end value with a time of day goes
            // to the procedure as midnight at the start of that day.
            cmd.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                               "MParts_Reports_LostSales_SimpleRange",
                                                               cmd);
        }

        /// <summary>
        /// Runs MParts_BackToStockFromWORO with the location, the WorkOrder text and a date range.
        /// Both dates are parsed with the current culture and reduced to their date, and unparsable
        /// text throws before the procedure runs.
        /// </summary>
        public static DataTable PartsBackToStock_FromWORO(string ConnectionString,
                                                  string LocationID,
                                                  string StartDate,
                                                  string EndDate,
                                                  string WorkOrder)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // Location and work order go as VarChar 50, and both dates as DateTime.
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters.Add("@work_order", SqlDbType.VarChar, 50);
            cmd.Parameters["@work_order"].Value = WorkOrder;
            cmd.Parameters.Add("@date_start", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@date_end", SqlDbType.DateTime, 8);

            // StartDate is parsed before EndDate, so a bad start throws before the end is looked
            // at.
            DateTime dt = DateTime.Parse(StartDate);
            cmd.Parameters["@date_start"].Value = dt.Date;
            cmd.Parameters["@date_end"].Value = DateTime.Parse(EndDate).Date;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_BackToStockFromWORO", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Runs MParts_Usage_NotUsed with the location and NumberDays, which goes as an Int
        /// parameter.
        /// </summary>
        public static DataTable PartsUsage_NotUsed(string ConnectionString,
                                                  string LocationID, int NumberDays)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            // Both parameters are declared first and given values after, which has the same effect
            // as setting each as it is added.
            cmd.Parameters.Add("@days", SqlDbType.Int, 4);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@days"].Value = NumberDays;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_Usage_NotUsed", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Detailed counterpart of LostSales_Simple, with the same parameters and date handling but
        /// a different procedure.
        /// </summary>
        public static DataTable LostSales_Detailed(string ConnectionString,
                                                  string LocationID,
                                                  string StartDate,
                                                  string EndDate)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // As in the simple version, @loc_id's type is inferred from the string value.
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // Remove the time from the entries so the report
            // covers the whole day
            DateTime dt = DateTime.Parse(StartDate);


            // Both dates go to the procedure with the time of day removed.
            cmd.Parameters["@start_date"].Value = dt.Date;
            cmd.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                                                 "MParts_Reports_LostSales_DetailedRange",
                                                 cmd);
        }


        /// <summary>
        /// Shortcut that keeps every owner: AllOwners true, OnlyOwner false, no name.
        /// </summary>
        public static DataView ExpiringParts(string ConnectionString,
                                                   string LocationID,
                                                   int DaysAhead)
        {
            return ExpiringParts(ConnectionString, LocationID,
                DaysAhead, true, false, "");
        }
        /// <summary>
        /// Returns breakdown rows whose shelf_life passes the test shelf_life &lt;= the date
        /// DaysAhead days from now, sorted by shelf_life and then part number. With OnlyOwner and a
        /// name, only that cust_id is kept. With AllOwners, every owner is kept. With neither, only
        /// 'Stock' and empty cust_id are kept. If the filter expression is rejected, the view shows
        /// every row.
        /// </summary>
        public static DataView ExpiringParts(string ConnectionString,
            string LocationID,
            int DaysAhead,
            bool AllOwners,
            bool OnlyOwner,
            string OnlyOwner_Name)
        {
            // Get data
            DataTable stock = MParts_Breakdown_AllCustIDs(ConnectionString,
                LocationID, true);

            // Create dataview
            DataView dv = new DataView(stock);

            // Create filter
            string date, filter;
            // DaysAhead is added to the current time and the result is written with
            // ToShortDateString, which follows the current culture. With DaysAhead 30 the cutoff
            // is the date 30 days from today, and a negative value moves it into the past.
            date = DateTime.Now.AddDays(Convert.ToDouble(DaysAhead)).ToShortDateString();
            filter = "";
            // The filter starts from the shelf-life test, and the owner conditions below are added
            // to it.
            filter = "shelf_life <= '" + date + "'";
            // When OnlyOwner is true with an empty name, no owner condition is added and the
            // stock-only rule below is skipped too, so rows of every owner pass.
            if (OnlyOwner == true)
            {
                // Insert ownership column
                if (OnlyOwner_Name != "")
                {
                    // Single quotes in the name are doubled so it stays inside the literal: Shop's
                    // becomes Shop''s.
                    CalvaTia.Data.MakeWhere.AddToWhereStatement(ref filter,
                        "cust_id = '" + OnlyOwner_Name.Replace("'", "''") + "'");
                }
            }
            // With neither all owners nor a single owner, only shop stock is kept.
            if ((AllOwners == false) && (OnlyOwner == false))
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(ref filter,
                    "(cust_id = 'Stock' OR cust_id = '')");
            }
            try
            {
                // If the expression fails, the filter is cleared instead of reduced, so both the
                // date and the owner limits are dropped and every row shows.
                dv.RowFilter = filter;
            }
            catch (Exception)
            {
                dv.RowFilter = "";
            }
            // The sort is set outside any try, so a missing shelf_life or part_number column
            // throws to the caller.
            dv.Sort = "shelf_life ASC, part_number ASC";

            return dv;
        }


        /// <summary>
        /// Parts that have a non-empty family, sorted by family and then part number. Neither the
        /// filter nor the sort is inside a try, so a result without a family column throws instead
        /// of showing every row.
        /// </summary>
        public static DataView Family_All(string ConnectionString,
                                                   string LocationID,
                                                   bool IsIndivInspect)
        {
            // Get data
            DataTable stock = MParts_OneLineItemPerPart(ConnectionString,
                                                         LocationID,
                                                         IsIndivInspect);

            // Create dataview
            DataView dv = new DataView(stock);

            // Create filter
            dv.RowFilter = "family <> ''";

            // Create sort
            dv.Sort = "family ASC, part_number ASC";

            // The view wraps the one-line table directly, with no copy made.
            return dv;
        }

        /// <summary>
        /// Parts of one named family, sorted by part number. Quotes in FamilyName are doubled, so a
        /// name with an apostrophe stays one literal in the filter.
        /// </summary>
        public static DataView Family_Individual(string ConnectionString,
                                                   string LocationID,
                                                   bool IsIndivInspect,
                                                   string FamilyName)
        {
            // Get data
            DataTable stock = MParts_OneLineItemPerPart(ConnectionString,
                                                         LocationID,
                                                         IsIndivInspect);

            // Create dataview
            DataView dv = new DataView(stock);

            // Create filter
            dv.RowFilter = "family = '" + FamilyName.Replace("'", "''") + "'";

            // Create sort
            dv.Sort = "part_number ASC";

            // As in Family_All, a rejected expression throws to the caller because nothing catches
            // it.
            return dv;
        }

        /// <summary>
        /// Usage summary over a date range, filtered and sorted by FilterOptions, with an extra
        /// qty_used condition when UseUsageFilter is set. The names swap roles here: where gets the
        /// advanced filter and the date step and is tried first, while finalwhere is the copy taken
        /// before them and serves as the fallback.
        /// </summary>
        public static DataView PartsUsage_Summary(
            string ConnectionString,
            string LocationID,
            FilterOptions o,
            string StartDate, string EndDate)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            // @loc_id's type is inferred from the string value.
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // Remove the time so the report covers the whole day
            DateTime dt = DateTime.Parse(StartDate);

            cmd.Parameters["@start_date"].Value = dt.Date;
            cmd.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_Reports_PartsUsage_Simple", cmd);
            // The view wraps the procedure's table, which no other variable keeps.
            DataView dv = new DataView(tbl);

            // Build where
            string where = "";
            // Each condition is appended only when its Use flag is set. The location range below
            // tests general_location.
            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextRange,
                    "part_number",
                    "", o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextEqual, "type",
                    o.PartType, "", "", 0);
            }

            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.NumberGreater, "qty",
                    "", "", "", o.StockQty);
            }

            // qty_used is compared against UsageQty with the NumberGreater form. A reset
            // FilterOptions has UsageQty 0.
            if (o.UseUsageFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.NumberGreater, "qty_used",
                    "", "", "", o.UsageQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextEqual,
                    "supplier", o.Supplier, "", "", 0);
            }


            // The location range is the last condition added, after supplier, and tests
            // general_location.
            if (o.UseLocation == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextRange,
                    "general_location", "", o.Location_From, o.Location_To, 0);
            }


            // finalwhere is copied before the advanced filter and the date step, so it holds only
            // the option conditions and is the plain fallback below.
            string finalwhere = where;
            // The advanced filter is added to where, not to finalwhere, the reverse of the naming
            // in the other reports.
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(
                    ref where, o.AdvancedFilter);
            }
            where = CalvaTia.Data.MakeWhere.InsertCurrentDate(where);

            // Build order by
            string baseSort = "";
            if (o.UseSort == true)
            {
                // A SortOrder of exactly "Qty Used" sorts descending: "qty_used DESC, part_number
                // ASC". This test is case-sensitive, so "qty used" keeps ASC even though
                // ProcessSortOrder maps both to qty_used.
                baseSort = ProcessSortOrder(o.SortOrder) + " ASC";
                if (o.SortOrder == "Qty Used")
                {
                    baseSort = ProcessSortOrder(o.SortOrder) + " DESC";
                }
                // The tie-breaker is added to the descending sort as well, so parts with equal
                // usage stay in part-number order.
                if (o.SortOrder != "part_number")
                {
                    baseSort = baseSort + ", part_number ASC";
                }
            }

            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = where;
            }
            catch (Exception)
            {
                // Fallback order: where, then finalwhere, then every row.
                try
                {
                    // Try basic filter
                    dv.RowFilter = finalwhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // Try sort 
            try
            {
                // An advanced sort is tried first, then baseSort, then none.
                if (o.AdvancedSort != "")
                {
                    try
                    {
                        // Try fancy sort
                        dv.Sort = o.AdvancedSort;
                    }
                    catch (Exception)
                    {
                        try
                        {
                            dv.Sort = baseSort;
                        }
                        catch (Exception)
                        {
                            dv.Sort = "";
                        }
                    }
                }
                else
                {
                    // Try basic sort
                    dv.Sort = baseSort;
                }
            }
            catch (Exception)
            {
                // Unsorted
                dv.Sort = "";
            }

            return dv;
        }

        /// <summary>
        /// Detailed usage over a date range. It uses the same filter building and fallback as
        /// PartsUsage_Summary, but no sort is set, so UseSort and AdvancedSort are ignored and rows
        /// stay in the order the procedure returned.
        /// </summary>
        public static DataView PartsUsage_Detailed(
            string ConnectionString,
            string LocationID,
            FilterOptions o,
            string StartDate, string EndDate)
        {
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime, 8);

            // Remove the time so the report covers the whole day
            DateTime dt = DateTime.Parse(StartDate);

            cmd.Parameters["@start_date"].Value = dt.Date;
            cmd.Parameters["@end_date"].Value = DateTime.Parse(EndDate).Date;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_Reports_PartsUsage_Detailed", cmd);
            // The view wraps the detailed usage table and only gets a filter.
            DataView dv = new DataView(tbl);

            // Build where
            string where = "";
            if (o.UsePartNumber == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextRange,
                    "part_number",
                    "",
                    o.PartNumber_From, o.PartNumber_To, 0);
            }

            if (o.UsePartType == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.TextEqual,
                    "type",
                    o.PartType, "", "", 0);
            }

            if (o.UseStockFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                    CalvaTia.Data.AddFilterType.NumberGreater,
                    "qty",
                    "",
                    "", "", o.StockQty);
            }

            // The usage condition uses qty_used and UsageQty, as in the summary.
            if (o.UseUsageFilter == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                                CalvaTia.Data.AddFilterType.NumberGreater,
                                "qty_used",
                                "",
                                "", "", o.UsageQty);
            }

            if (o.UseSupplier == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                                                                            CalvaTia.Data.AddFilterType.TextEqual,
                                                                            "supplier",
                                                                            o.Supplier,
                                                                            "", "", 0);
            }


            if (o.UseLocation == true)
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement_AndMakeWhere(ref where,
                                                            CalvaTia.Data.AddFilterType.TextRange,
                                                            "general_location",
                                                            "", o.Location_From, o.Location_To, 0);
            }


            // Same role swap as the summary: finalwhere is the plain fallback taken before the
            // advanced filter and the date step.
            string finalwhere = where;
            if (o.AdvancedFilter != "")
            {
                CalvaTia.Data.MakeWhere.AddToWhereStatement(
                    ref where, o.AdvancedFilter);
            }
            where = CalvaTia.Data.MakeWhere.InsertCurrentDate(where);


            // Try filters
            try
            {
                // Try fancy filter
                dv.RowFilter = where;
            }
            catch (Exception)
            {
                // Fallback order: where, then finalwhere, then every row.
                try
                {
                    // Try basic filter
                    dv.RowFilter = finalwhere;
                }
                catch (Exception)
                {
                    // Show all
                    dv.RowFilter = "";
                }
            }

            // The rows come back unsorted, in the procedure's order.
            return dv;
        }

        public static DataTable AllPartsNeeded_WORO(string ConnectionString,
                                                              string LocationID,
                                                              bool IsIndivInspection,
                                                              string WOStatus,
                                                              string DueDate)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@IsIndivInspect", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@status", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@due_date", SqlDbType.DateTime, 8);
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;
            cmd.Parameters["@status"].Value = WOStatus;
            // The empty test comes first, so IsDate is asked only about non-empty text. When it
            // reports false, DBNull goes to the procedure instead of a bad date.
            if ((DueDate == "") || (CalvaTia.Text.TextFuncs.IsDate(DueDate) == false))
            {
                cmd.Parameters["@due_date"].Value = System.DBNull.Value;
            }
            else
            {
                // DateTime.Parse only runs on text that IsDate accepted, and the time of day is
                // dropped.
                cmd.Parameters["@due_date"].Value = DateTime.Parse(DueDate).Date;
            }

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_Reports_AllPartsNeededWORO", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }

        /// <summary>
        /// Turns the parts-needed rows, for every status and no due date, into one row per work
        /// order: id, work-order text, customer, and the count of needed parts without a purchase
        /// order. Rows that already have a po_num are not counted and cannot start a work order's
        /// row.
        /// </summary>
        public static DataTable AllPartsNeeded_WORO_ForLists(string ConnectionString,
            string LocationID,
            bool IsIndivInspection)
        {

            // Empty status and due date are passed, so the due date goes to the procedure as
            // DBNull.
            DataView dv = new DataView(AllPartsNeeded_WORO(ConnectionString, LocationID,
                IsIndivInspection, "", ""));
            // Sorting by work_order brings each work order's rows together. The loop groups by
            // wo_id and relies on rows of one wo_id being adjacent; a wo_id seen again after
            // another would start a second row.
            dv.Sort = "work_order ASC";

            // Easier to load it locally and add it to the list
            DataTable holder = new DataTable();
            // Columns are written by position below (0 id, 1 work order, 2 customer, 3 count), so
            // their order matters.
            holder.Columns.Add("id", Type.GetType("System.Int64"));
            holder.Columns.Add("Work Order", Type.GetType("System.String"));
            holder.Columns.Add("Customer", Type.GetType("System.String"));
            holder.Columns.Add("Parts Needed", Type.GetType("System.Int32"));

            // LastWo_ID 0 means no work order has started yet, and Qty is the running count for
            // the current row.
            long LastWo_ID = 0;
            long WO_ID = 0;
            DataRow dr;
            int Qty = 0;
            string Cust = "";

            for (int i = 0; i < dv.Count; i++)
            {
                // wo_id is converted to Int64 on each row, and a DBNull value there throws.
                WO_ID = Convert.ToInt64(dv[i]["wo_id"]);
                // A row starts a new group when its wo_id differs from the last started one or
                // nothing has started. A row with a po_num leaves LastWo_ID unchanged, so a later
                // row of the same order can still start it. Example for one order with po_num
                // values PO1, "", "": the first row is skipped, the second starts the row with
                // count 1, and the third raises it to 2.
                if ((LastWo_ID != WO_ID) || (LastWo_ID == 0))
                {
                    if (dv[i]["po_num"].ToString() == "")
                    {
                        // Set the count of the previous work order
                        if (holder.Rows.Count > 0)
                        {
                            // The previous order's final count is written when the next one
                            // starts, because the count is known only once its rows end.
                            holder.Rows[holder.Rows.Count - 1][3] = Qty;
                        }

                        LastWo_ID = WO_ID;
                        dr = holder.NewRow();
                        dr[0] = LastWo_ID;
                        dr[1] = dv[i]["work_order"].ToString();

                        // Each new work order costs up to three Overview lookups by id: primary
                        // billing customer, repair-order check and, for non-repair orders, the
                        // registration number.
                        Cust = LanraRel.Records.WO.Overview.GetBillingPrimaryCustomer(ConnectionString, LastWo_ID);

                        // Repair orders keep the bare customer text, without the registration
                        // prefix.
                        if (LanraRel.Records.WO.Overview.IsRepairOrder(ConnectionString, LastWo_ID) == false)
                        {
                            Cust = "(" + LanraRel.Records.WO.Overview.GetRegistrationNumber(ConnectionString, LastWo_ID) + ") " + Cust;

                        }

                        dr[2] = Cust;
                        // 1 is a placeholder. The real count is written when the group ends.
                        dr[3] = 1;
                        holder.Rows.Add(dr);
                        Qty = 1;
                    }
                }
                else
                {
                    // Within a group, only rows without a po_num raise the count.
                    if (dv[i]["po_num"].ToString() == "")
                    {
                        Qty += 1;
                    }
                }
            }

            // Fill in the last count
            if (holder.Rows.Count > 0)
            {
                // The last group has no following order to trigger its count, so it is written
                // after the loop.
                holder.Rows[holder.Rows.Count - 1][3] = Qty;
            }

            return holder;
        }

        /// <summary>
        /// Runs MParts_FindLots with the part number, lot text and location, each sent as VarChar
        /// 50.
        /// </summary>
        public static DataTable Find_LotNumbers(string ConnectionString,
                                                              string LocationID,
                                                              string PartNumber,
                                                              string LotNumber)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@lot", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters["@lot"].Value = LotNumber;
            cmd.Parameters["@loc_id"].Value = LocationID;


            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_FindLots", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }


        /// <summary>
        /// Returns the snapshot list for a location from MP_SNAPSHOT_LIST. Snapshot_Make returns
        /// the same list after a run.
        /// </summary>
        public static DataTable Snapshot_List(string ConnectionString,
                                                              string LocationID)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MP_SNAPSHOT_LIST", cmd);
            cmd.Dispose();
            cmd = null;
            return tbl;
        }


        /// <summary>
        /// Returns one stored snapshot by its BigInt id. No location is sent, so the id alone
        /// selects it.
        /// </summary>
        public static DataTable Snapshot_Retrieve(string ConnectionString, long ID)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = ID;
            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MP_SNAPSHOT_RETRIEVE", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        public static DataTable Snapshot_Retrieve(string ConnectionString,
            string LocationID)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@run_live_data", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@run_live_data_loc", SqlDbType.VarChar, 50);
            // true here and a real location distinguish this call from Snapshot_Make's run of the
            // same procedure.
            cmd.Parameters["@run_live_data"].Value = true;
            cmd.Parameters["@run_live_data_loc"].Value = LocationID;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MP_SNAPSHOT_RUN", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

        public static DataTable Snapshot_Make(string ConnectionString,
            string LocationID)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@run_live_data", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@run_live_data_loc", SqlDbType.VarChar, 50);
            // false and "" are the values that mark this call as a stored run rather than a live
            // one.
            cmd.Parameters["@run_live_data"].Value = false;
            cmd.Parameters["@run_live_data_loc"].Value = "";
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString,
                "MP_SNAPSHOT_RUN", cmd, 0);
            cmd.Dispose();
            cmd = null;

            // The list is fetched after the run finishes, so it reflects whatever the run added.
            return Snapshot_List(ConnectionString, LocationID);
        }

        /// <summary>
        /// Runs MParts_Rpt_StockForDay for a location and a day, and returns the rows.
        /// </summary>
        public static DataTable Report_QtyHistory(string ConnectionString,
            string LocationID, string DateToRun)
        {
            // Call the SP
            System.Data.SqlClient.SqlCommand cmd =
                new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@date", SqlDbType.DateTime, 8);
            cmd.Parameters["@loc_id"].Value = LocationID;
            // Unlike the other date reports, DateToRun goes into the DateTime parameter as the raw
            // string, with no parsing here and no time of day removed. Its conversion is left to
            // the command when it runs.
            cmd.Parameters["@date"].Value = DateToRun;

            DataTable tbl;
            tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,
                "MParts_Rpt_StockForDay", cmd);
            cmd.Dispose();
            cmd = null;

            return tbl;
        }

    }
}
