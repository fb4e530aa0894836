/*
 * Maps work-order, invoice, scheduler and QuickBooks settings onto columns of the first row of the
 * first table in the shared DataSet ds, and adds static lookups that read single location options
 * through stored procedures. Most instance properties test LoadedInfo before reading or writing,
 * return false, 0 or an empty string when it is false, and set IsDirty after a write so the rest
 * of the class can see that the row has pending changes. The date and time properties check the
 * table and row counts themselves and go through LoadSaveDate. The static methods never touch ds.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Records;

namespace LanraRel.Config
{
	public partial class Options
	{
		/// <summary>
		/// The getter tests LoadedInfo before indexing, so an unloaded instance reports false
		/// instead of throwing on Tables[0] or Rows[0]. Once loaded, Convert.ToBoolean turns the
		/// stored value into a bool, and a DBNull value throws there instead of falling back to
		/// false.
		/// </summary>
		public bool WORO_OwnerAuthNoChangeToYesWhenMarkWarranty
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_warranty_nochgauthtoyes"]) : false;
			}
			set
			{
				// When nothing is loaded, the assignment is dropped without an error and IsDirty
				// is left as it was. Every bool, double and int setter below repeats this guard.
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_warranty_nochgauthtoyes"] = value;
					// IsDirty is raised only after the row has been written. The new value is not
					// compared with the old one, so assigning the current value again still marks
					// the options dirty.
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Show_PartsOnLaborKits
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_showparts_on_comblkits"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_showparts_on_comblkits"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The column name does not follow the property name, so anyone looking for this setting in
		/// the stored row must search for the column string used here.
		/// </summary>
		public bool WORO_ListLeadTechSalesPersonStatusNotes
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_list_f_air"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_list_f_air"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_LimitHoursToEstimatedHours
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_limit_hrs_to_estimate"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_limit_hrs_to_estimate"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_SignoffsScreen_ShowTime
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_signoffscreen_showtime"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_signoffscreen_showtime"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Check_BlankCorrectiveActions
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_blank_caction"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_blank_caction"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// This is the only getter in this group that wraps the read in a try block.
		/// </summary>
		public bool WO_Invoice_ExtraSpacingAfterMiscChargeNotes
		{
			get
			{
				// Any exception from the lookup or the conversion is reported as false, for
				// example a column missing from the loaded table (ArgumentException) or a DBNull
				// value (InvalidCastException).
				try
				{
					return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_miscchrgnotes_extraspaces"]) : false;
				}
				catch(Exception)
				{
					return false;
				}
			}
			// The setter has no matching try, so writing to a missing column still throws even
			// though reading it returns false.
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_miscchrgnotes_extraspaces"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_KeepItemTogether
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_keepitemtogether"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_keepitemtogether"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_ShowSpecialHrRate
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_showspecialrate"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_showspecialrate"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_AdvancedSort
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_advancedsort"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_advancedsort"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_SummaryOSRInfoByItemVendor
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_sumosr_byitemvendor"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_sumosr_byitemvendor"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_OSR_ShowShippingInfo
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_osr_show_shipping"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_osr_show_shipping"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_OSR_ShowNewSerialAndPN
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_showosr_pn_serial"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_showosr_pn_serial"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_ShowATACode
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_show_ata_code"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_show_ata_code"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// This flag has its own column and is read on its own. Nothing in this accessor checks
		/// WO_Invoice_ShowATACode, so any combination of the two flags can be stored.
		/// </summary>
		public bool WO_Invoice_ShowATACode_WarrantyOnly
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_show_ata_code_warronly"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_show_ata_code_warronly"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_TotalOSRAmount
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_total_osr_amount"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_total_osr_amount"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_SummarizeDepartments
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_departbrkdwn"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_departbrkdwn"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The value is stored as is. Nothing here ties it to WO_Invoice_SummarizeDepartments
		/// above.
		/// </summary>
		public bool WO_Departments_UseRates
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_departments_userates"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_departments_userates"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_DontAskIf_Progressive
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_noask_progressive"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_noask_progressive"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The backing column name differs from the property name, so the stored setting is found
		/// under that column string.
		/// </summary>
		public bool WO_Parts_CheckForNonMaxPricedParts
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["check_multi_prices"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["check_multi_prices"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_KeepItemTotalsToRight
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_itemtotals_right"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_itemtotals_right"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Check_NoPriceParts
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_nopriceparts"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_nopriceparts"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_EstimateInvoice_BreakoutOSR
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_estinv_breakout_osr"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_estinv_breakout_osr"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Check_NoOSRPrices
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_zero_osrs"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_zero_osrs"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// This is separate from WO_Invoice_Check_NoOSRPrices, and neither setter updates the
		/// other. The same split holds for the two no-price-parts flags and the two
		/// hide-discrepancy flags.
		/// </summary>
		public bool WO_Invoice_Check_NoOSRPrices_All
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_zero_osrs_all"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_zero_osrs_all"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_HideDiscrepancy
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_hide_discrepancy"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_hide_discrepancy"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Warranty_HideDiscrepancy
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_hide_discrepancy_warr"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_hide_discrepancy_warr"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_AlwaysHideParts
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_alwayshideparts"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_alwayshideparts"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_BillEstHrs_IfMoreThanHrsWorked
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_billesthrs_ifmore"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_billesthrs_ifmore"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_DeleteParts_AskForReason
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_askreason_deletepart"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_askreason_deletepart"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The static WO__DeletePartsMustGoToStock further down reads through a stored procedure,
		/// not from ds. Because of that, it does not see a value assigned here that only exists in
		/// the loaded row.
		/// </summary>
		public bool WO_DeletePartsMustGoToStock
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_delete_parts_must_go_stock"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_delete_parts_must_go_stock"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_AlwaysHideAddCharges
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_alwayshideaddchrgs"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_alwayshideaddchrgs"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_AlwaysHideOvertime_FlatRate
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_hideot_flatrate"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_hideot_flatrate"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Unlike its neighbours this property has no WO_ prefix, but it uses the same guarded
		/// first-row pattern on an invoice column.
		/// </summary>
		public bool DepositsAreDepositsAndCredits
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_isdepositandcredits"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_isdepositandcredits"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_ShowTotalAtTop
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_show_total_top"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_show_total_top"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_FormatHeaderForEnvelope
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_envelopeheader"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_envelopeheader"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Check_NoPriceParts_All
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_nopriceparts_doall"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_nopriceparts_doall"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_Check_Parts_NeedMoreThanUsed
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_check_needvsused"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_check_needvsused"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The property name and the column name differ. The stored setting lives under the column
		/// string used here.
		/// </summary>
		public bool WO_Invoice_CheckOSRROs
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_validate_rototalsasosr"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_validate_rototalsasosr"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Invoice_DoNotValidateWarrantyItems
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_validate_ignore_warr"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_validate_ignore_warr"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Unlike the bool properties, this getter does not use LoadedInfo. It checks the table and
		/// row counts directly and returns an empty string when either is zero.
		/// </summary>
		public string Scheduler_StartWorkDay
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				// The whole first row is passed to LoadSaveDate.GetTime along with the column
				// name, and that helper decides how the stored value becomes a string.
				return LoadSaveDate.GetTime(ds.Tables[0].Rows[0],"scheduler_workday_start");
			}
			set
			{
				// There is no LoadedInfo or count check before the write. The DataSet and table
				// index 0 go to LoadSaveDate.SetDate, which handles an empty table in whatever way
				// it does.
				LoadSaveDate.SetDate(ds, 0, "scheduler_workday_start", value);
				// IsDirty is set on every assignment, whether or not SetDate stored anything.
				IsDirty = true;
			}
		}
		/// <summary>
		/// This mirrors Scheduler_StartWorkDay for the workday end column: it returns an empty
		/// string on no tables or no rows, reads through GetTime and writes through SetDate.
		/// </summary>
		public string Scheduler_EndWorkDay
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				return LoadSaveDate.GetTime(ds.Tables[0].Rows[0],"scheduler_workday_end");
			}
			set
			{
				LoadSaveDate.SetDate(ds, 0, "scheduler_workday_end", value);
				IsDirty = true;
			}
		}
		public bool OTC_AskForDateCompleted
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_askfordatecompleted"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_askfordatecompleted"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_Maint_UpdateTimes_CheckNoWos
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_maint_updatetimes_checknowos"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_maint_updatetimes_checknowos"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_AskForDateCompleted
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_askfordatecompleted"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_askfordatecompleted"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The name has a WO_ prefix, but the backing column carries the woro_ prefix.
		/// </summary>
		public bool WO_AskForSignOffDate
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_signoffs_enter_date"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_signoffs_enter_date"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// This is a plain stored flag. The rule it names is applied only by code that reads it,
		/// not here.
		/// </summary>
		public bool RII_CannotWorkOnItem
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["rii_cannot_work_on_item"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["rii_cannot_work_on_item"] = value;
					IsDirty = true;
				}
			}
		}
		public bool RII_SameAsFinalInspector
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["rii_same_as_final"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["rii_same_as_final"] = value;
					IsDirty = true;
				}
			}
		}
		public bool WO_DoNotIncludeShippingInProfitTotals
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_totals_noship_inprofit"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_totals_noship_inprofit"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Numeric settings fall back to 0 when nothing is loaded, so callers cannot tell an
		/// unloaded instance from a stored zero.
		/// </summary>
		public double WO_AddedHours_Inspection
		{
			get
			{
				return (LoadedInfo) ? Convert.ToDouble(ds.Tables[0].Rows[0]["added_inspect_hrs"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["added_inspect_hrs"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// Convert.ToInt32 rounds a fractional stored value to the nearest even integer. For
		/// example, 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		public int WO_Upcoming_Days
		{
			get
			{
				return (LoadedInfo) ? Convert.ToInt32(ds.Tables[0].Rows[0]["wo_upcoming_days"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_upcoming_days"] = value;
					IsDirty = true;
				}
			}
		}
		public double WO_Upcoming_Hours
		{
			get
			{
				return (LoadedInfo) ? Convert.ToDouble(ds.Tables[0].Rows[0]["wo_upcoming_hrs"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_upcoming_hrs"] = value;
					IsDirty = true;
				}
			}
		}
		public double WO_Upcoming_Cycles
		{
			get
			{
				return (LoadedInfo) ? Convert.ToDouble(ds.Tables[0].Rows[0]["wo_upcoming_cycles"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_upcoming_cycles"] = value;
					IsDirty = true;
				}
			}
		}
		public double WO_Upcoming_Landings
		{
			get
			{
				return (LoadedInfo) ? Convert.ToDouble(ds.Tables[0].Rows[0]["wo_upcoming_landings"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_upcoming_landings"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The QuickBooks settings start here. They use the same LoadedInfo-guarded read and write
		/// on the first row as the work-order flags above.
		/// </summary>
		public bool QB_NoZeroInvoices
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_no_zero_invoices"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_no_zero_invoices"] = value;
					IsDirty = true;
				}
			}
		}
		
		public bool QB_NoPurchaseOrders
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_no_pos"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_no_pos"] = value;
					IsDirty = true;
				}
			}
		}

		public bool QB_PartsIndivLines
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_part_indiv_lines"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_part_indiv_lines"] = value;
					IsDirty = true;
				}
			}
		}
		public bool QB_InventorySnapshots
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_mp_snapshot_everyday"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_mp_snapshot_everyday"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// This double threshold reads as 0 when unloaded. Converting a DBNull stored value throws
		/// rather than returning 0.
		/// </summary>
		public double QB_WarnPartsOverAmount
		{
			get
			{
				return (LoadedInfo) ? Convert.ToDouble(ds.Tables[0].Rows[0]["qb_warn_parts_over"]) : 0;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_warn_parts_over"] = value;
					IsDirty = true;
				}
			}
		}
		public bool QB_NoDeposits
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_no_deposits"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_no_deposits"] = value;
					IsDirty = true;
				}
			}
		}
		public bool QB_TaxItemsNeverUseCounty
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_tax_no_county"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_tax_no_county"] = value;
					IsDirty = true;
				}
			}
		}
		public bool QB_RegNumbersInQBAltContact
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_cust_nnumbers_altcont"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_cust_nnumbers_altcont"] = value;
					IsDirty = true;
				}
			}
		}
		public bool QB_RegNumberInMemo
		{
			get
			{
				return (LoadedInfo) ? Convert.ToBoolean(ds.Tables[0].Rows[0]["qb_wo_nnumber_memo"]) : false;
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["qb_wo_nnumber_memo"] = value;
					IsDirty = true;
				}
			}
		}
		/// <summary>
		/// The guard matches the scheduler properties: it returns an empty string when there is no
		/// table or no row.
		/// </summary>
		public string QB_TimeClockStart
		{
			get
			{
				if (ds.Tables.Count == 0)
				{
					return "";
				}
				if (ds.Tables[0].Rows.Count == 0)
				{
					return "";
				}
				// This passes the DataSet and table index 0 to LoadSaveDate.GetDate, not the row
				// itself as the scheduler getters do.
				return LoadSaveDate.GetDate(ds, 0, "qb_timeclock_start_date");
			}
			set
			{
				// As with the scheduler setters, the write and the IsDirty flag are not guarded by
				// LoadedInfo or any count check.
				LoadSaveDate.SetDate(ds, 0, "qb_timeclock_start_date", value);
				IsDirty = true;
			}
		}
		public string QB_ClassTracking
		{
			get
			{
				// DBNull.ToString gives an empty string, so a null column reads the same as an
				// unloaded instance.
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_class_track"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// The length test runs before trimming. A 49-character value passes and a
					// 50-character value throws, even if trimming would have shortened it. A null
					// value throws at value.Length. No length check happens when nothing is
					// loaded, because the whole block is skipped.
					if (value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}
					// The value is trimmed only after it passes the check, so the stored and
					// returned text can be shorter than what the caller assigned.
					ds.Tables[0].Rows[0]["qb_class_track"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		public string QB_SalesTaxOverride
		{
			get
			{
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_salestax_override"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// This limit is inclusive: 40 characters are accepted and 41 throw. The other
					// string setters here use >=.
					if (value.Length > 40)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["qb_salestax_override"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		public string QB_NoSalesTaxOverride
		{
			get
			{
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_nosalestax_override"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// Like QB_SalesTaxOverride, up to 40 untrimmed characters are allowed before
					// the exception.
					if (value.Length > 40)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["qb_nosalestax_override"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		public string QB_CustomerTaxCode
		{
			get
			{
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_cust_taxcode"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// With >= 20, the longest accepted value is 19 characters, counted before
					// trimming.
					if (value.Length >= 20)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["qb_cust_taxcode"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		public string QB_CustomerTaxItem
		{
			get
			{
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_cust_taxitem"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// The 19-character ceiling here works the same way as in QB_CustomerTaxCode.
					if (value.Length >= 20)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["qb_cust_taxitem"] = value.Trim();
					IsDirty = true;
				}
			}
		}
		public string QB_DateFormatOverride
		{
			get
			{
				return (LoadedInfo) ? ds.Tables[0].Rows[0]["qb_dateformat"].ToString() : "";
			}
			set
			{
				if (LoadedInfo)
				{
					// The date format override keeps the same 19-character ceiling. It is stored
					// as trimmed text with no check that it is a valid format.
					if (value.Length >= 20)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["qb_dateformat"] = value.Trim();
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// This static query needs no loaded Options instance. It answers for one location by
		/// calling a stored procedure on the given connection string.
		/// </summary>
		public static bool IsA4Paper(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			// The parameter is declared as VarChar(50). SqlParameter truncates a longer LocationID
			// to 50 characters when it is sent.
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			// The command carries only the parameter. The connection string and the procedure name
			// are passed separately to AccessSP.Boolean_SP, and its bool is returned unchanged.
			return AccessSP.Boolean_SP(ConnectionString, "Options_IsPaperA4", cmd);
		}	

		public static bool Parts__OTCPO_UseLineNumbers(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_OTCPO_EditableLineNos", cmd);
		}
		
		/// <summary>
		/// This follows the same per-location stored procedure pattern and does not read the
		/// DataSet ds.
		/// </summary>
		public static bool WORO__ShowItemStatusIfDraft(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_WORO_DraftItemStatus", cmd);
		}
		
		/// <summary>
		/// This follows the same pattern. The result comes only from the database, so edits held in
		/// a loaded instance do not affect it.
		/// </summary>
		public static bool WO__ComplianceAddWithNotes(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_WO_AddComplianceNotes", cmd);
		}
		public static bool WO__TechLogsDefaultDateRangeToday(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_TechLogsDefaultToday", cmd);
		}
		/// <summary>
		/// This follows the same pattern, calling the stored procedure named below for the given
		/// location.
		/// </summary>
		public static bool TechLogs__ShowDiscrepancy(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_WOsTechLog_ShowDiscrep", cmd);
		}

		/// <summary>
		/// This is the database-side counterpart of the instance property
		/// WO_DeletePartsMustGoToStock. It is answered by a stored procedure, not by the loaded
		/// row.
		/// </summary>
		public static bool WO__DeletePartsMustGoToStock(string ConnectionString, string LocationID)
		{
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			return AccessSP.Boolean_SP(ConnectionString, "Options_WoDeletePartsMustGoStock", cmd);
		}
	}
}
