/*
 * Defines the empty DataSet schema that a work-order report fills, plus helpers that build
 * one-line summaries and collect tax figures. MakeDataTables only creates tables and columns; rows
 * are added elsewhere, and any code that adds rows by value array or reads tables by index depends
 * on the order set here. The two tax helpers share class fields with the rest of the partial
 * class. Each call appends to tax_breakdown and tax_items, so the order of calls becomes the order
 * of lines, and CalculateTaxForItem also raises totTaxableAmount. GetCalculatedTax_ForExtraTaxes
 * reads charge amounts from a row whose columns match Vert_Totals and writes one row per extra tax
 * into a table shaped by MakeExtraTaxItemsDataTable.
 */
using System;
using System.Data;
using LanraRel.Config;
using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
	public partial class EstimateInvoice
	{
		// This method takes the caption and val to determine if val should be added to FullInfo
		// and if FullInfo should get a line separator before appending val.
		private void FilterForRO(ref string FullInfo, string caption, string val)
		{
			// Only the empty string is skipped. A non-empty val is prefixed with its caption, so
			// caption "PO" and val "123" are passed on as "PO: 123" with ", " as the separator.
			if (val != "")
				FullInfo = Formatting.AddToLine(FullInfo, caption + ": " + val, ", ");
		}

		/// <summary>
		/// Builds the status line from myOv. The status part is always present, and the lead
		/// technician and the sales person are added only when their fields are non-empty. Each
		/// person who is shown is turned into initials by a Users.GetInitials call that uses
		/// dbString.
		/// </summary>
		private string GetStatusSalesRepLead_Line()
		{
			string OtherInfo = "";
			// The status part is never left out, even when myOv.Status is empty, so the result
			// always starts with "Status: ".
			OtherInfo = "Status: " + myOv.Status;

			// Lead is tested before Rep, so with both set the pieces come in the order Status,
			// Lead, Rep, each added with ", ".
			if(myOv.LeadTechnician != "")
				OtherInfo = Formatting.AddToLine(OtherInfo, "Lead: " + Users.GetInitials(dbString, myOv.LeadTechnician), ", ");
			
			if(myOv.SalesPerson != "")
				OtherInfo = Formatting.AddToLine(OtherInfo, "Rep: " + Users.GetInitials(dbString, myOv.SalesPerson), ", ");
			

			// With no lead and no rep, the result is the status part alone.
			return OtherInfo;
		}

		/// <summary>
		/// Creates the empty table that GetCalculatedTax_ForExtraTaxes fills with one row per extra
		/// tax. That method writes its cells by index 0, 1 and 2, so the name, amount and percent
		/// columns must stay in this order.
		/// </summary>
		private DataTable MakeExtraTaxItemsDataTable()
		{
			DataTable dtExtraTaxItems = new DataTable("ExtraTaxInfo");
			dtExtraTaxItems.Columns.Add("name", Type.GetType("System.String"));
			// amount receives the computed tax, or 0 for a tax the customer is exempt from.
			dtExtraTaxItems.Columns.Add("amount", Type.GetType("System.Double"));
			// percent receives the Tax_Percentage of the loaded ExtraTax.
			dtExtraTaxItems.Columns.Add("percent", Type.GetType("System.Double"));

			return dtExtraTaxItems;
		}

		/// <summary>
		/// The report's empty data set. The order of the tables is fixed: Force_ItemSort takes
		/// tables 0 to 4 by position (Horiz_IndivItems, Horiz_ItemSubtotals, Vert_Totals,
		/// Horiz_DepartmentSubtotals, GroupingTotals) and OSR by name. GroupingTotals and OSR rows
		/// are added as value arrays, so their columns are read in this order.
		/// </summary>
		public DataSet MakeDataTables()
		{
			// Tables are added to ds in the order they are built below, which fixes the positions
			// the summary relies on. Inserting a new table before GroupingTotals would shift every
			// later index.
			DataSet ds = new DataSet();

			// One row per item line and per part line of an item.
			DataTable dtIndiv = new DataTable("Horiz_IndivItems");
			// Type.GetType with these full names resolves to the core types, so each column is
			// typed as long, string, int, double, DateTime or bool. The column names are the keys
			// that readers use, so renaming a column here without renaming its readers breaks
			// those lookups.
			dtIndiv.Columns.Add("wo_estimate_id", Type.GetType("System.Int64"));
			dtIndiv.Columns.Add("avconnect_id", Type.GetType("System.String"));
			dtIndiv.Columns.Add("item_num", Type.GetType("System.Int32"));
			dtIndiv.Columns.Add("auto_number", Type.GetType("System.Int32"));
			dtIndiv.Columns.Add("item_header", Type.GetType("System.String"));
			dtIndiv.Columns.Add("category", Type.GetType("System.String"));
			dtIndiv.Columns.Add("department", Type.GetType("System.String"));
			dtIndiv.Columns.Add("labor_kit", Type.GetType("System.String"));
			dtIndiv.Columns.Add("grouping", Type.GetType("System.String"));
			dtIndiv.Columns.Add("billing_type", Type.GetType("System.String"));
			dtIndiv.Columns.Add("hours_actual", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("hours_raw", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("hours_estimated", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("hours_display", Type.GetType("System.String"));
			dtIndiv.Columns.Add("warranty_name", Type.GetType("System.String"));
			dtIndiv.Columns.Add("customer_name", Type.GetType("System.String"));
			dtIndiv.Columns.Add("owner_auth", Type.GetType("System.String"));
			dtIndiv.Columns.Add("ata_code", Type.GetType("System.String"));
			dtIndiv.Columns.Add("date_created", Type.GetType("System.DateTime"));
			dtIndiv.Columns.Add("is_simple_laborkit", Type.GetType("System.Boolean"));
			dtIndiv.Columns.Add("discrep", Type.GetType("System.String"));
			dtIndiv.Columns.Add("caction", Type.GetType("System.String"));
			dtIndiv.Columns.Add("discrep_raw", Type.GetType("System.String"));
			dtIndiv.Columns.Add("caction_raw", Type.GetType("System.String"));
			dtIndiv.Columns.Add("currency_name", Type.GetType("System.String"));
			dtIndiv.Columns.Add("currency_lcid", Type.GetType("System.Int32"));
			dtIndiv.Columns.Add("labor_total", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("labor_justshop", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("labor_justosr", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("item_subtotal", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_number", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_qty", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_qty_needed", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_is_kit", Type.GetType("System.Boolean"));
			dtIndiv.Columns.Add("part_is_partofkit", Type.GetType("System.Boolean"));
			dtIndiv.Columns.Add("part_description", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_description_simple", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_unit_measure", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_serial_number", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_taxed", Type.GetType("System.Boolean"));
			dtIndiv.Columns.Add("part_price_unit", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_cost", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_price_subtotal", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_shipping_in", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_shipping_out", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_shipping_total", Type.GetType("System.Double"));
			dtIndiv.Columns.Add("part_department", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_added", Type.GetType("System.String"));
			dtIndiv.Columns.Add("part_profit_margin", Type.GetType("System.Double"));
			ds.Tables.Add(dtIndiv);

			// One row per item (or per combined labor kit).
			DataTable dtItemSub = new DataTable("Horiz_ItemSubtotals");
			// Uses the same column names and types as Horiz_IndivItems for wo_estimate_id,
			// item_num and department.
			dtItemSub.Columns.Add("wo_estimate_id", Type.GetType("System.Int64"));
			dtItemSub.Columns.Add("item_num", Type.GetType("System.Int32"));
			dtItemSub.Columns.Add("department", Type.GetType("System.String"));
			dtItemSub.Columns.Add("customer_name", Type.GetType("System.String"));
			dtItemSub.Columns.Add("warranty_name", Type.GetType("System.String"));
			dtItemSub.Columns.Add("labor", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("labor_justshop", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("labor_justosr", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("parts", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("parts_justshop", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("parts_justosr", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("hours_billed", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("shipping_in", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("shipping_out", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("item_subtotal", Type.GetType("System.Double"));
			// The taxable_ columns sit beside the plain labor, parts, shipping_in and shipping_out
			// amounts, so an item's full figures and its taxable share are kept in separate
			// columns.
			dtItemSub.Columns.Add("taxable_labor", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("taxable_parts", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("taxable_shipin", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("taxable_shipout", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("labor_justosr_cost", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("parts_justosr_cost", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("parts_justshop_cost", Type.GetType("System.Double"));
			// The grouping_ columns repeat, on each item row, the figures that GroupingTotals
			// holds once per grouping: labor, parts, shipping, total, num_items, labor_shop,
			// osr_laborparts and parts_shop.
			dtItemSub.Columns.Add("grouping", Type.GetType("System.String"));
			dtItemSub.Columns.Add("grouping_showtotals", Type.GetType("System.Boolean"));
			dtItemSub.Columns.Add("grouping_labor", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_parts", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_shipping", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_total", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_num_items", Type.GetType("System.Int32"));
			dtItemSub.Columns.Add("grouping_labor_shop", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_osr_laborparts", Type.GetType("System.Double"));
			dtItemSub.Columns.Add("grouping_parts_shop", Type.GetType("System.Double"));
			ds.Tables.Add(dtItemSub);

			// The single row of totals, charges, tax and header information.
			DataTable dtVert = new DataTable("Vert_Totals");
			// date_created is a DateTime column, while date_completed_text, date_to_show,
			// date_to_show_usa and due_date are strings, so those values are stored already
			// formatted.
			dtVert.Columns.Add("wo_overview_id", Type.GetType("System.Int64"));
			dtVert.Columns.Add("show_total_at_top", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("totals_woro_id", Type.GetType("System.Int64"));
			dtVert.Columns.Add("number_currencies", Type.GetType("System.Int32"));
			dtVert.Columns.Add("number", Type.GetType("System.String"));
			dtVert.Columns.Add("date_completed_text", Type.GetType("System.String"));
			dtVert.Columns.Add("date_created", Type.GetType("System.DateTime"));
			dtVert.Columns.Add("reg_number", Type.GetType("System.String"));
			dtVert.Columns.Add("number_warranty", Type.GetType("System.String"));
			dtVert.Columns.Add("number_wording", Type.GetType("System.String"));
			dtVert.Columns.Add("currency_override", Type.GetType("System.String"));
			dtVert.Columns.Add("number_wording_abbrev", Type.GetType("System.String"));
			dtVert.Columns.Add("currency_lcid", Type.GetType("System.Int32"));
			dtVert.Columns.Add("currency_name", Type.GetType("System.String"));
			dtVert.Columns.Add("company_name", Type.GetType("System.String"));
			dtVert.Columns.Add("is_ro", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("is_warranty", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("date_to_show", Type.GetType("System.String"));
			dtVert.Columns.Add("date_to_show_usa", Type.GetType("System.String"));
			dtVert.Columns.Add("loc_id", Type.GetType("System.String"));
			dtVert.Columns.Add("report_name", Type.GetType("System.String"));
			dtVert.Columns.Add("aircraft_make", Type.GetType("System.String"));
			dtVert.Columns.Add("aircraft_model", Type.GetType("System.String"));
			dtVert.Columns.Add("aircraft_year", Type.GetType("System.String"));
			dtVert.Columns.Add("ac_serial", Type.GetType("System.String"));
			dtVert.Columns.Add("customer_id", Type.GetType("System.Int64"));
			dtVert.Columns.Add("tax_id", Type.GetType("System.String"));
			dtVert.Columns.Add("customer_name", Type.GetType("System.String"));
			dtVert.Columns.Add("address_info", Type.GetType("System.String"));
			dtVert.Columns.Add("envelope_address", Type.GetType("System.String"));
			dtVert.Columns.Add("envelope_topright", Type.GetType("System.String"));
			dtVert.Columns.Add("customer_po", Type.GetType("System.String"));
			dtVert.Columns.Add("translate_to", Type.GetType("System.String"));
			dtVert.Columns.Add("hide_add_charges", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("is_primary_billto", Type.GetType("System.Boolean"));
			// labor and parts each have _justshop and _justosr splits with matching _cost columns,
			// so the revenue and cost of each kind sit side by side on the one row.
			dtVert.Columns.Add("labor", Type.GetType("System.Double"));
			dtVert.Columns.Add("labor_justshop", Type.GetType("System.Double"));
			dtVert.Columns.Add("labor_justosr", Type.GetType("System.Double"));
			dtVert.Columns.Add("labor_justosr_cost", Type.GetType("System.Double"));
			dtVert.Columns.Add("labor_justshop_cost", Type.GetType("System.Double"));
			dtVert.Columns.Add("osr_laborparts", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justshop", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justshop_cost", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justshop_profitmargin", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justosr", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justosr_cost", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justshop_profit", Type.GetType("System.Double"));
			dtVert.Columns.Add("parts_justosr_profit", Type.GetType("System.Double"));
			dtVert.Columns.Add("ship_in", Type.GetType("System.Double"));
			dtVert.Columns.Add("ship_out", Type.GetType("System.Double"));
			dtVert.Columns.Add("ship_total", Type.GetType("System.Double"));
			// pilot, tire, epa, oil_analysis, fuel, misc and supplies are the seven columns that
			// GetCalculatedTax_ForExtraTaxes casts with (double). A DBNull in any of them makes
			// that cast throw, so they must hold numbers before extra taxes are calculated.
			dtVert.Columns.Add("pilot", Type.GetType("System.Double"));
			dtVert.Columns.Add("tire", Type.GetType("System.Double"));
			dtVert.Columns.Add("tire_number", Type.GetType("System.Double"));
			dtVert.Columns.Add("epa", Type.GetType("System.Double"));
			dtVert.Columns.Add("oil_analysis", Type.GetType("System.Double"));
			dtVert.Columns.Add("fuel", Type.GetType("System.Double"));
			dtVert.Columns.Add("misc", Type.GetType("System.Double"));
			dtVert.Columns.Add("supplies", Type.GetType("System.Double"));
			dtVert.Columns.Add("add_charges_total", Type.GetType("System.Double"));
			dtVert.Columns.Add("deposit", Type.GetType("System.Double"));
			// tax and tax_before_warr_adjust are separate doubles, so both figures fit on one row.
			// taxed_items, taxed_breakdown and taxed_breakdown_final are text.
			dtVert.Columns.Add("tax_wording", Type.GetType("System.String"));
			dtVert.Columns.Add("tax_before_warr_adjust", Type.GetType("System.Double"));
			dtVert.Columns.Add("tax", Type.GetType("System.Double"));
			dtVert.Columns.Add("taxed_items", Type.GetType("System.String"));
			dtVert.Columns.Add("taxed_breakdown", Type.GetType("System.String"));
			dtVert.Columns.Add("taxed_breakdown_final", Type.GetType("System.String"));
			dtVert.Columns.Add("tax_default_currency_lcid", Type.GetType("System.Int32"));
			dtVert.Columns.Add("tax_default_currency", Type.GetType("System.Double"));
			dtVert.Columns.Add("amount_due_before_deposit", Type.GetType("System.Double"));
			dtVert.Columns.Add("amount_due_before_deposit_before_tax", Type.GetType("System.Double"));
			dtVert.Columns.Add("amount_due_after_deposit", Type.GetType("System.Double"));
			dtVert.Columns.Add("discount_amount_labor", Type.GetType("System.Double"));
			dtVert.Columns.Add("discount_amount_parts", Type.GetType("System.Double"));
			dtVert.Columns.Add("discount_text", Type.GetType("System.String"));
			dtVert.Columns.Add("total_hours_worked", Type.GetType("System.Double"));
			dtVert.Columns.Add("total_hours_worked_text", Type.GetType("System.String"));
			dtVert.Columns.Add("estimate_amount", Type.GetType("System.Double"));
			dtVert.Columns.Add("estimate_amount_text", Type.GetType("System.String"));
			dtVert.Columns.Add("tech_summary", Type.GetType("System.String"));
			dtVert.Columns.Add("disclaimer", Type.GetType("System.String"));
			dtVert.Columns.Add("info_box_text", Type.GetType("System.String"));
			dtVert.Columns.Add("department_breakdown", Type.GetType("System.String"));
			dtVert.Columns.Add("credit_cards", Type.GetType("System.String"));
			dtVert.Columns.Add("number_of_parts", Type.GetType("System.Int32"));
			dtVert.Columns.Add("show_caction_on_estimate", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("invoice_totalcosts", Type.GetType("System.Double"));
			dtVert.Columns.Add("invoice_totalprofit", Type.GetType("System.Double"));
			dtVert.Columns.Add("taxed_info_xml", Type.GetType("System.String"));
			dtVert.Columns.Add("tech_grouping_totals_xml", Type.GetType("System.String"));
			dtVert.Columns.Add("wo_type", Type.GetType("System.String"));
			dtVert.Columns.Add("tax_county", Type.GetType("System.String"));
			// Most acct_ columns are strings. acct_qb_use_ebisno, acct_qb_department and
			// acct_qb_warranty_cr_memo are the three Boolean flags among them.
			dtVert.Columns.Add("acct_shop_parts", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_shop_labor", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_outside_labor", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_outside_parts", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_shipin", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_shipout", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_epa", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_fuel", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_misc", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_oil", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_pilot", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_shop_supplies", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_tire", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_tax_account", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_non_tax_account", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_use_ebisno", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("acct_qb_department", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("acct_qb_parts_db", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_parts_cr", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_labor_cogs_account_db", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_labor_cogs_account_cr", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_labor_osr_cogs_account_db", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_labor_osr_cogs_account_cr", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_parts_osr_cogs_account_db", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_parts_osr_cogs_account_cr", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_warranty_cr_memo", Type.GetType("System.Boolean"));
			dtVert.Columns.Add("acct_qb_warranty_cr_acct_sub", Type.GetType("System.String"));
			dtVert.Columns.Add("acct_qb_warranty_cr_acct_tax", Type.GetType("System.String"));
			dtVert.Columns.Add("sales_rep", Type.GetType("System.String"));
			dtVert.Columns.Add("due_date", Type.GetType("System.String"));
			ds.Tables.Add(dtVert);

			// One row per department of the work order.
			DataTable dtDepart = new DataTable("Horiz_DepartmentSubtotals");
			// This table has no item key; department identifies a row. It also carries work-order
			// fields such as wo_overview_id, work_order, reg_number and the aircraft_ columns.
			dtDepart.Columns.Add("department", Type.GetType("System.String"));
			dtDepart.Columns.Add("labor", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_justshop", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_justosr", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_justosr_cost", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_justshop_cost", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts_justshop", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts_justshop_cost", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts_justosr", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts_justosr_cost", Type.GetType("System.Double"));
			dtDepart.Columns.Add("shipping_in", Type.GetType("System.Double"));
			dtDepart.Columns.Add("shipping_out", Type.GetType("System.Double"));
			dtDepart.Columns.Add("shipping_total", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total", Type.GetType("System.Double"));
			dtDepart.Columns.Add("wo_overview_id", Type.GetType("System.Int64"));
			dtDepart.Columns.Add("work_order", Type.GetType("System.String"));
			dtDepart.Columns.Add("is_ro", Type.GetType("System.Boolean"));
			dtDepart.Columns.Add("primary_customer_name", Type.GetType("System.String"));
			dtDepart.Columns.Add("reg_number", Type.GetType("System.String"));
			dtDepart.Columns.Add("number_items", Type.GetType("System.Int32"));
			dtDepart.Columns.Add("wo_date_created", Type.GetType("System.String"));
			dtDepart.Columns.Add("wo_aging", Type.GetType("System.Int32"));
			dtDepart.Columns.Add("aircraft_make", Type.GetType("System.String"));
			dtDepart.Columns.Add("aircraft_model", Type.GetType("System.String"));
			dtDepart.Columns.Add("aircraft_year", Type.GetType("System.String"));
			dtDepart.Columns.Add("pilot", Type.GetType("System.Double"));
			dtDepart.Columns.Add("tire", Type.GetType("System.Double"));
			dtDepart.Columns.Add("epa", Type.GetType("System.Double"));
			dtDepart.Columns.Add("oil", Type.GetType("System.Double"));
			dtDepart.Columns.Add("shop", Type.GetType("System.Double"));
			dtDepart.Columns.Add("fuel", Type.GetType("System.Double"));
			dtDepart.Columns.Add("misc", Type.GetType("System.Double"));
			// total_revenue, total_cost and total_profit are stored as separate columns. No
			// expression column links them here, so whatever fills the row must keep them
			// consistent.
			dtDepart.Columns.Add("total_revenue", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total_cost", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total_profit", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total_hrs_actual", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total_hrs_billed", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_lostperc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("labor_profitperc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("osr_profitperc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("parts_profitperc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("osrparts_profitperc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("total_profit_perc", Type.GetType("System.Double"));
			dtDepart.Columns.Add("currency_name", Type.GetType("System.String"));
			ds.Tables.Add(dtDepart);

			// GroupingTotals rows are added as value arrays, so a new column must be appended at
			// the end, with its value supplied in the same position. Inserting one in the middle
			// would shift later values into the wrong columns or make a type conversion fail.
			DataTable dtGrouping = new DataTable("GroupingTotals");
			dtGrouping.Columns.Add("grouping", Type.GetType("System.String"));
			dtGrouping.Columns.Add("labor", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("parts", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("shipping", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("total", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("num_items", Type.GetType("System.Int32"));
			// last_item_num has no counterpart among the grouping_ columns of Horiz_ItemSubtotals.
			dtGrouping.Columns.Add("last_item_num", Type.GetType("System.Int32"));
			dtGrouping.Columns.Add("labor_shop", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("osr_laborparts", Type.GetType("System.Double"));
			dtGrouping.Columns.Add("parts_shop", Type.GetType("System.Double"));
			ds.Tables.Add(dtGrouping);

			// Outside repairs, one row each.
			DataTable dtOSR = new DataTable("OSR");
			// OSR rows are also added as value arrays, so the same ordering rule applies. This is
			// the only table that keeps cost and charge pairs per row, labor_cost with
			// labor_charge and parts_cost with parts_charge.
			dtOSR.Columns.Add("item_num", Type.GetType("System.Int32"));
			dtOSR.Columns.Add("vendor", Type.GetType("System.String"));
			dtOSR.Columns.Add("descrip", Type.GetType("System.String"));
			dtOSR.Columns.Add("part_number", Type.GetType("System.String"));
			dtOSR.Columns.Add("old_sn", Type.GetType("System.String"));
			dtOSR.Columns.Add("new_sn", Type.GetType("System.String"));
			dtOSR.Columns.Add("condition", Type.GetType("System.String"));
			dtOSR.Columns.Add("invoice", Type.GetType("System.String"));
			dtOSR.Columns.Add("po_num", Type.GetType("System.String"));
			dtOSR.Columns.Add("labor_cost", Type.GetType("System.Double"));
			dtOSR.Columns.Add("parts_cost", Type.GetType("System.Double"));
			dtOSR.Columns.Add("labor_charge", Type.GetType("System.Double"));
			dtOSR.Columns.Add("parts_charge", Type.GetType("System.Double"));
			dtOSR.Columns.Add("ship_in", Type.GetType("System.Double"));
			dtOSR.Columns.Add("ship_out", Type.GetType("System.Double"));
			// tax_labor and tax_parts are per-row Boolean flags, not amounts.
			dtOSR.Columns.Add("tax_labor", Type.GetType("System.Boolean"));
			dtOSR.Columns.Add("tax_parts", Type.GetType("System.Boolean"));
			ds.Tables.Add(dtOSR);

			// The returned set holds six empty tables; nothing here adds rows, keys or relations
			// between them.
			return ds;
		}

		/// <summary>
		/// Sums the extra taxes listed for myOv.PrimaryKey and records each one. A tax flagged
		/// Always_Tax is computed on the full totals (totLaborShop, totPartsOSR and the rest) even
		/// for an exempt customer. Other taxes use the taxable totals (totTaxLabor and the rest)
		/// only when CustomerIsNotTaxable is false, and are 0 otherwise. Both CalculateTax calls
		/// pass the same thirteen amounts in the same order.
		/// </summary>
		private double GetCalculatedTax_ForExtraTaxes(DataRow dr, DataTable dtExtraTaxItems, bool CustomerIsNotTaxable)
		{
			long PrimaryKey = 0;
			double dblCalculatedTax = 0, NewTax = 0; 
			// One ExtraTax object is created up front and reloaded with Load for each listed id.
			// Its Always_Tax and Tax_Percentage are read after that load, so they belong to the
			// current loop row.
			ExtraTax et = new ExtraTax(dbString, "");
		
			//I need to get the list of extra taxes here.
			DataTable dt = ExtraTax.ListNames(dbString, myOv.PrimaryKey);
			// With no listed extra taxes the loop does not run: no header is written,
			// dtExtraTaxItems gets no rows and 0 is returned.
			for(int i = 0 ; i < dt.Rows.Count ; i++)
			{
				// The header line is written only before the first tax, so the extra taxes appear
				// as one block under it in tax_breakdown.
				if(i == 0)
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, "***Calculated Extra Taxes***");
				
				// The unboxing cast needs the id column to hold a 64-bit integer; an int or a
				// DBNull there would throw InvalidCastException.
				PrimaryKey = (long)dt.Rows[i]["id"];
				et.Load(PrimaryKey);
				 
				string name = et.Name;
				if(et.Always_Tax)
				{
					//Always tax - tax it regardless
					NewTax = et.CalculateTax(
						totLaborShop, 
						totLaborOSR, 
						totPartsShop, 
						totPartsOSR, 
						totShipIn, 
						totShipOut, 
						(double)dr["epa"], 
						(double)dr["oil_analysis"], 
						(double)dr["pilot"], 
						(double)dr["supplies"], 
						(double)dr["misc"], 
						(double)dr["fuel"],
						(double)dr["tire"]);
					// For example, two listed taxes returning 12.5 and 7.25 give a result of
					// 19.75. Each adds its own line, such as "name: 12.50" under an en-US culture,
					// because "n" formats with group separators and two decimals.
					dblCalculatedTax += NewTax;
					//Add to breakdown
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, dt.Rows[i]["name"].ToString() + ": " + NewTax.ToString("n"));
					// The tax name comes from the listing row, not from the loaded object, and
					// tax_items gets it once for each tax that is applied.
					tax_items = Formatting.AddToLine(tax_items, dt.Rows[i]["name"].ToString(), ", ");
				}
				else if(!CustomerIsNotTaxable)
				{
					//Not always tax, but if we're still looking at it's because it is taxable. 
					NewTax = et.CalculateTax( 
						totTaxLabor, 
						totTaxLabor_OSR, 
						totTaxParts, 
						totTaxParts_OSR,
						totTaxShipIn, 
						totTaxShipOut, 
						(double)dr["epa"], 
						(double)dr["oil_analysis"], 
						(double)dr["pilot"], 
						(double)dr["supplies"], 
						(double)dr["misc"], 
						(double)dr["fuel"], 
						(double)dr["tire"]);
					// Adds to the same running sum as the Always_Tax branch, so the returned total
					// mixes both kinds of taxes.
					dblCalculatedTax += NewTax;  
					//Add to breakdown
					tax_breakdown = Formatting.AddLineToString(tax_breakdown, dt.Rows[i]["name"].ToString() + ": " + NewTax.ToString("n"));
					tax_items = Formatting.AddToLine(tax_items, dt.Rows[i]["name"].ToString(), ", ");
				}
				else	//not taxed! Customer is exempt. 
				{
					// For an exempt customer, a tax that is not Always_Tax still reaches the row
					// below with amount 0, but adds nothing to tax_breakdown, tax_items or the
					// returned total.
					NewTax = 0;
				}
				// Every listed tax gets a row, taxed or not. Cells are set by index, matching the
				// name, amount and percent order from MakeExtraTaxItemsDataTable.
				DataRow drNew = dtExtraTaxItems.NewRow();
				drNew[0] = dt.Rows[i]["name"].ToString();
				drNew[1] = NewTax;
				// The percentage is stored even when the amount is 0, so an exempt row still shows
				// the tax's rate.
				drNew[2] = et.Tax_Percentage;
				dtExtraTaxItems.Rows.Add(drNew);
			}
			
			// Rows are appended to dtExtraTaxItems and never cleared here, so calling again with
			// the same table adds a second set of rows, while the returned sum covers only this
			// call.
			return dblCalculatedTax;
		}
		

		/// <summary>
		/// Records one taxable base amount. When IsTaxable is true, TaxableAmount is added to
		/// totTaxableAmount and named in tax_breakdown and tax_items; when it is false nothing
		/// changes. No rate is applied here, so the breakdown line shows the amount being taxed,
		/// unlike the extra-tax lines, which show the tax itself.
		/// </summary>
		private void CalculateTaxForItem(bool IsTaxable, string NameOfTax, double TaxableAmount)
		{
			if(IsTaxable)
			{
				// For example, calls with (true, "Parts", 250) and (true, "Labor", 400) raise
				// totTaxableAmount by 650 and add the lines "Parts: 250.00" and "Labor: 400.00"
				// under an en-US culture.
				totTaxableAmount += TaxableAmount; 
				tax_breakdown = Formatting.AddLineToString(tax_breakdown, NameOfTax + ": " + TaxableAmount.ToString("n"));
				tax_items = Formatting.AddToLine(tax_items, NameOfTax, ", ");
			}
		}

	}
}
