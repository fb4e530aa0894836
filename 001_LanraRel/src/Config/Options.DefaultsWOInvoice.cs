using System;
namespace LanraRel.Config
{
	/// <summary>
	/// Provides an interface for storing options.
	/// </summary>
	public partial class Options
	{
		#region Properties
		/// <summary>
		/// Returns the default condition for a mpart.
		/// </summary>
		public string MParts_DefaultCondition
		{
			get
			{
				// Until settings are loaded, every getter returns a fixed fallback instead of
				// touching ds, which may have no table or row yet. Text settings fall back to "",
				// flags to false and numbers to 0, unless a getter says otherwise.
				if(LoadedInfo)
				{
					// All settings live in column cells of the first row of the first table. A
					// DBNull cell reads back as "" through ToString.
					return ds.Tables[0].Rows[0]["default_mpart_condition"].ToString();
				}
				else 
					return "";
			}
			set
			{
				// Before settings are loaded, the setter does nothing: the value is silently
				// dropped and IsDirty stays false.
				if(LoadedInfo)
				{
					
					// The length check runs before Trim, so a value of 50 or more characters is
					// rejected even if trimming would shorten it. For example, "ABC" followed by
					// 47 spaces throws. A null value throws NullReferenceException here rather
					// than the "ui101" error.
					if(value.Length >= 50)
					{
						// "ui101" is the message text passed to the caller; the row is left
						// unchanged when this throws.
						throw new ApplicationException("ui101");
					}

					// Only the trimmed value is stored, so the getter may return a shorter string
					// than was set.
					ds.Tables[0].Rows[0]["default_mpart_condition"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		/// <summary>
		/// Returns the default type for an RO.
		/// </summary>
		public string RO_DefaultType
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["default_ro_type"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["default_ro_type"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

// ------------------------------------ ONLINE MOONEY ITEMS------------------------------------
		/// <summary>
		/// Online offering code.
		/// </summary>
		public string Online_Code
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["online_code"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					// Online login values are trimmed and stored as plain column text, like every
					// other setting here.
					ds.Tables[0].Rows[0]["online_code"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		/// <summary>
		/// Online Username
		/// </summary>
		public string Online_UserName
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["online_username"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["online_username"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		/// <summary>
		/// eMooney Username
		/// </summary>
		public string Mooney_Username
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["mooney_username"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["mooney_username"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		/// <summary>
		/// eMooney Password
		/// </summary>
		public string Mooney_Password
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["mooney_password"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					// The password follows the same 50-character limit and trimming as the other
					// text settings.
					ds.Tables[0].Rows[0]["mooney_password"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}


// ------------------------------------ SCHEDULER ITEMS------------------------------------
		/// <summary>
		/// Returns if the scheduler will display events by Job Title or by Customer
		/// </summary>
		public string Scheduler_DisplayBy
		{
			get
			{
				if(LoadedInfo)
				{
					// The initial "" is replaced immediately by the cell's text.
					string	d = "";
					d = ds.Tables[0].Rows[0]["scheduler_display_type"].ToString();
					// An empty cell (including DBNull, whose ToString is empty) is treated as
					// unset. The getter writes "Customer Name" into the row and marks the options
					// dirty, so merely reading this property can create an unsaved change.
					if(d == "")
					{
						d = "Customer Name";
						// Storing the default makes later reads return it without rewriting, so
						// IsDirty is only raised on the first read of an empty value.
						ds.Tables[0].Rows[0]["scheduler_display_type"] = d;
						IsDirty = true;	
					}
					return d;
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["scheduler_display_type"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}
		
// ------------------------------------ PURCHASE ORDER ITEMS------------------------------------
		/// <summary>
		/// Default service department for purchase orders.
		/// </summary>
		public string PO_DefaultServiceDepartment
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["default_servicepo_depart"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["default_servicepo_depart"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		/// <summary>
		/// Default label printer for purchase order reporting.
		/// </summary>
		public string PO_DefaultLabelPrinter
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["po_label_printer"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					// This column allows up to 100 characters inclusive, unlike the other text
					// settings, which reject 50 or more. For example, a 100-character printer name
					// is accepted here, but a 50-character value is rejected by the other setters.
					if(value.Length > 100)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["po_label_printer"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}
		

// ------------------------------------ OUTRIGHT SALE ITEMS------------------------------------

		/// <summary>
		/// Gets or sets the outright sale type.
		/// </summary>
		public string Default_OTC_Type
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["default_otc_type"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["default_otc_type"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

// ------------------------------------ WORK ORDER ITEMS------------------------------------
		/// <summary>
		/// Default work order type.
		/// </summary>
		public string Default_WORO_Type
		{
			get
			{
				if(LoadedInfo)
				{
					return ds.Tables[0].Rows[0]["default_wo_type"].ToString();
				}
				else 
					return "";
			}
			set
			{
				if(LoadedInfo)
				{
					
					if(value.Length >= 50)
					{
						throw new ApplicationException("ui101");
					}

					ds.Tables[0].Rows[0]["default_wo_type"] = value.Trim();
					IsDirty = true;
				}
				
			}
		}

		public bool Cores_AutomaticallyAdd_OTC
		{
			get
			{
				if(LoadedInfo)
				{
					// Convert.ToBoolean throws on DBNull or on text other than "True" or "False",
					// so a loaded row must hold a real value in this column.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["auto_cores_otc"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					// Assigning the bool stores it in the cell, and the getter converts it back.
					// Writing the same value still sets IsDirty.
					ds.Tables[0].Rows[0]["auto_cores_otc"] = value;
					IsDirty = true;
				}


			}
		}

		public bool Cores_AddToStockFromPO
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["auto_cores_po"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["auto_cores_po"] = value;
					IsDirty = true;
				}


			}
		}

		public bool Cores_CreateRecordsForCheckedInItems_OnComplete
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["cores_create_close_pos"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["cores_create_close_pos"] = value;
					IsDirty = true;
				}


			}
		}

		public bool Cores_CreateRecords_OnClosingCheckInScreen
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["cores_create_checkin_close"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["cores_create_checkin_close"] = value;
					IsDirty = true;
				}


			}
		}

		public bool Cores_AutoAdjust_MPCoreQty
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["auto_cores_adjust_mp"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["auto_cores_adjust_mp"] = value;
					IsDirty = true;
				}


			}
		}

		public bool Cores_AutomaticallyAdd_WORO
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["auto_cores_woro"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["auto_cores_woro"] = value;
					IsDirty = true;
				}


			}
		}


// ------------------------------------ PART ITEMS------------------------------------
		/// <summary>
		/// Always use inventory based pricing for parts when cost is 0.
		/// </summary>
		public bool Parts_AlwaysUseInventoryPrice
		{
			get
			{
				if(LoadedInfo)
				{
					// The summary ties this to parts whose cost is 0.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["always_use_inventoryprice"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["always_use_inventoryprice"] = value;
					IsDirty = true;
				}


			}
		}

// ------------------------------------ INVOICE LAYOUT ITEMS------------------------------------
		/// <summary>
		/// Show tax breakdown
		/// </summary>
		public bool Show_TaxBreakdown
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_tax_breakdown"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["show_tax_breakdown"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Show tax breakdown final invoice
		/// </summary>
		public bool Show_TaxBreakdown_Final
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_tax_breakdown_final"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["show_tax_breakdown_final"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show the list of the items that were taxed.
		/// </summary>
		public bool Show_TaxedItems_Invoice
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_taxeditems_invoice"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["show_taxeditems_invoice"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Hide the list of taxable items at bottom of invoice..
		/// </summary>
		public bool Tax_HideItemsOnBottomOfInvoice
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["hide_listofitemstaxed"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["hide_listofitemstaxed"] = value;
					IsDirty = true;
				}


			}
		}

// ------------------------------------ OUTRIGHT SALE ITEMS------------------------------------
		/// <summary>
		/// Should the otc's allow the user to edit part numbers after picked from inventory.
		/// </summary>
		public bool OTC_AllowChangingExistingPartNumbers
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_allowchangepartnum"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_allowchangepartnum"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Should the otc's allow the user to edit serial numbers after picked from inventory.
		/// </summary>
		public bool OTC_AllowChangingExistingSerialNumbers
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_allowchangeserialnum"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_allowchangeserialnum"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Allows editing of qty shipped. If this is off, it means that the qty shipped is equal to the
		/// qty ordered at all times.
		/// </summary>
		public bool OTC_AllowQtyShipEdit
		{
			get
			{
				if(LoadedInfo)
				{
					// When false, the summary says quantity shipped always equals quantity
					// ordered.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_allowqtyshipedit"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_allowqtyshipedit"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Always hide credit cards from printouts.
		/// </summary>
		public bool OTC_NeverShowCreditCardOnPrintout
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_nevershowccard"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_nevershowccard"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show ship to on quote.
		/// </summary>
		public bool OTC_ShowShipTo_OnQuote
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_showshipto_onquote"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_showshipto_onquote"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Parts must be in mPart list to add.
		/// </summary>
		public bool Parts_MustBe_InMParts_ToAdd
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_mp_to_add"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["parts_mp_to_add"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// for kits, pricing will be placed on the kit rather than on the parts.
		/// </summary>
		public bool Parts_Kit_SimpleDescription
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_kit_simple"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["parts_kit_simple"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// For quotes, days until old={1,7,14,30}
		/// </summary>
		public int Parts_OTCQuote_DaysUntilOld
		{
			get
			{
				if(LoadedInfo)
				{
					// When loaded, the stored day count is returned as-is with no range check. The
					// summary lists 1, 7, 14 and 30 as the expected values.
					return Convert.ToInt32(ds.Tables[0].Rows[0]["parts_otcquote_days"]);
				}
				else 
					return 14;
			}
			set
			{
				if(LoadedInfo)
				{
					// No range check is made on the day count before storing it.
					ds.Tables[0].Rows[0]["parts_otcquote_days"] = value;
					IsDirty = true;
				}


			}
		}
		
		/// <summary>
		/// Percent markup warning
		/// </summary>
		public double OTC_WarnIfBelowPercent
		{
			get
			{
				if(LoadedInfo)
				{
					// This reads a DBNull cell as an exception, not as 0; the 0 fallback applies
					// only when settings are not loaded.
					return Convert.ToDouble(ds.Tables[0].Rows[0]["parts_otc_warnifbelowpercent"]);
				}
				else 
					return 0;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["parts_otc_warnifbelowpercent"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Restock fee unused core.
		/// </summary>
		public double OTC_RestockPercent
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToDouble(ds.Tables[0].Rows[0]["otc_restock_fee"]);
				}
				else 
					return 0;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_restock_fee"] = value;
					IsDirty = true;
				}
			}
		}

// ------------------------------------ PRINTING ITEMS------------------------------------

		/// <summary>
		/// Gets or sets if A4 paper is to be used.
		/// </summary>
		public bool Print_UseA4Paper
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["print_a4"]);

				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["print_a4"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Log purchase orders so that they can be printed as labels.
		/// </summary>
		public bool Print_LogStockPOsForLabels
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["print_labels_for_pos"]);

				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["print_labels_for_pos"] = value;
					IsDirty = true;
				}


			}
		}
// ------------------------------------ RO ITEMS------------------------------------
		/// <summary>
		/// Use technician codes.
		/// </summary>
		public bool Use_TechnicianCodes
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_tech_codes"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["use_tech_codes"] = value;
					IsDirty = true;
				}


			}
		}
	

		/// <summary>
		/// Defaults overtime for hourly people.
		/// percentage over the normal hourly rate.
		/// </summary>
		public double Overtime_PercentOver
		{
			get
			{
				try
				{
					if(LoadedInfo)
					{
						return Convert.ToDouble(ds.Tables[0].Rows[0]["ot_extra"]);
					}
					else 
						return 0;
				}
				catch(Exception)
				{
					// Any exception from the read lands here, including a DBNull or non-numeric
					// "ot_extra" cell, so a loaded but bad value yields 1.5 while not-loaded
					// yields 0. Callers cannot tell a stored 1.5 from this fallback.
					return 1.5; //default
				}
				
			}
			set
			{
				if(LoadedInfo)
				{
					// The setter stores any double without checking its range. Only the getter
					// falls back to 1.5 on a failed read.
					ds.Tables[0].Rows[0]["ot_extra"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Gets or sets wheter to show the estimate total on the work order
		/// invoice.
		/// </summary>
		public bool WO_Invoice_Show_EstimateTotal
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_est_oninvoice"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_est_oninvoice"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Gets or sets wheter to show hours worked on work order
		/// invoice.
		/// </summary>
		public bool WO_Invoice_ShowHoursWorked
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_show_hours"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_invoice_show_hours"] = value;
					IsDirty = true;
				}


			}
		}

		public bool WO_Invoice_ShowCustomerIDForMultiCustomerInvoice
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_mult_cust_showid"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_mult_cust_showid"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Gets or sets if to hide all hours and just show the lump sum.
		/// </summary>
		public bool WO_Invoice_HideAllHours
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_nohrs_anywhere"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_nohrs_anywhere"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Puts shop supplies on the right if there is no warranty labor.
		/// </summary>
		public bool WO_Invoice_ShopSuppliesNoWarrantyLabor
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_shopsupplies_nowarr"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_shopsupplies_nowarr"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Tells the WO invoice to use the grouping service.
		/// </summary>
		public bool WO_Invoice_GroupingSubtotals
		{
			get
			{
				if(LoadedInfo)
				{
					// The stored "wo_inv_groupsubtotals" value is never read here: this getter
					// returns false whether or not settings are loaded, so the setter's value and
					// IsDirty flag have no effect on what callers see.
					return false;
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					// The value is written and flagged dirty, so it is saved with the row, but the
					// getter above never reads it back.
					ds.Tables[0].Rows[0]["wo_inv_groupsubtotals"] = value;
					IsDirty = true;
				}


			}
		}
		
		/// <summary>
		/// Gets or sets if to hide all hours and just show the lump sum.
		/// </summary>
		public bool WO_Estimate_HideAllHours
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_est_nohrs_anywhere"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_est_nohrs_anywhere"] = value;
					IsDirty = true;
				}


			}
		}
		
		/// <summary>
		/// Log book print settings.
		/// </summary>
		public double WO_LogBook_Nudge_4x6
		{
			get
			{
				if(LoadedInfo)
				{
					// Nudge values are stored and returned unchanged, and negative values are
					// allowed. The 0 default applies only before loading.
					return Convert.ToDouble(ds.Tables[0].Rows[0]["lb_nudge_4x6"]);
				}
				else 
					return 0;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lb_nudge_4x6"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Log book print settings.
		/// </summary>
		public double WO_LogBook_Nudge_3x5
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToDouble(ds.Tables[0].Rows[0]["lb_nudge_3x5"]);
				}
				else 
					return 0;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lb_nudge_3x5"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Log book print settings.
		/// </summary>
		public double WO_LogBook_Nudge_Full
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToDouble(ds.Tables[0].Rows[0]["lb_nudge_full"]);
				}
				else 
					return 0;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lb_nudge_full"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Displays taxed parts on invoice or estimate.
		/// </summary>
		public bool WO_Invoice_Show_Taxed_Parts
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_taxed_parts"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_taxed_parts"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Shows the shop labor only for the subtotal field.
		/// </summary>
		public bool WO_Invoice_ShowShopLaborOnly_OnSubtotalField
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_shoplabor_only_sub"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_shoplabor_only_sub"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show date completed for ro tasks on invoices
		/// </summary>
		public bool WO_Invoice_Show_DateCompleted
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wos_inv_show_date_completed"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wos_inv_show_date_completed"] = value;
					IsDirty = true;
				}

			}
		}



		/// <summary>
		/// Show date created for ro tasks on invoices
		/// </summary>
		public bool WO_Invoice_Show_DateCreated
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wos_inv_show_date_created"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wos_inv_show_date_created"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Displays customer discount amounts on invoice or estimate.
		/// </summary>
		public bool WO_Invoice_Show_CustomerDiscountAmount
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_cust_discounts"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_cust_discounts"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Shows any purchase orders for parts on the invoice.
		/// </summary>
		public bool WO_Invoice_Show_PONumbersForParts
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_pos_for_parts"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_pos_for_parts"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Set if we should hide the invoice number for OSRs.
		/// </summary>
		public bool WO_Invoice_Hide_InvoiceNumForOSR
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_no_osr_inv"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_no_osr_inv"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Set if we should hide the OSR Vendor for OSR's 
		/// </summary>
		public bool WO_Invoice_Hide_OSRVendor
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["hide_osr_vendor_estinv"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["hide_osr_vendor_estinv"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Set if we should hide the OSR's if there is an authorization number.
		/// </summary>
		public bool WO_Invoice_Hide_OSRIfAuthNo
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_inv_hideosr_authno"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_inv_hideosr_authno"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Ask if we should hide the overtime.
		/// </summary>
		public bool WO_Invoice_AskIfHideOvertime
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_askifhideovertime"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_askifhideovertime"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Ask if to print as a draft.
		/// </summary>
		public bool WO_Invoice_AskIfDraft
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_inv_askifdraft"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_inv_askifdraft"] = value;
					IsDirty = true;
				}

			}
		}


		/// <summary>
		/// Ask if we should show the status of tasks if we are drafting.
		/// </summary>
		public bool WO_Invoice_IfDraftShowItemStatus
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_inv_ifdraft_itemstatus"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_inv_ifdraft_itemstatus"] = value;
					IsDirty = true;
				}

			}
		}

		/// <summary>
		/// Show the hours flat rather than the one small box off on the side.
		/// </summary>
		public bool WO_Invoice_Show_Hours_Flat
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_hours_flat"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_hours_flat"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Show the tax breakdown
		/// </summary>
		public bool WO_Invoice_Show_TaxBreakdown
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_tax_breakdown"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_tax_breakdown"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show the tax breakdown on the final invoice.
		/// </summary>
		public bool WO_Invoice_Show_TaxBreakdown_Final
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_tax_breakdown_final"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_tax_breakdown_final"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Show technician times
		/// </summary>
		public bool WO_Invoice_Show_TechnicianTimes
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_techs"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_techs"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show technician name only, no time.
		/// </summary>
		public bool WO_Invoice_Show_Technician_NamesOnly
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_techs_justnames"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_techs_justnames"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// For Technician logs, default the date range to today.
		/// If false, the date range will always open as the last look range.
		/// </summary>
		public bool WO_TechLogsDefaultDateRangeToday
		{
			get
			{
				if(LoadedInfo)
				{
					// When false, the summary says the date range opens as the last range looked
					// at.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tech_logs_default_today"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["tech_logs_default_today"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Shows the initials on the maintenance report.
		/// </summary>
		public bool WO_MaintenanceReport_ShowInitials
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_maint_rpt_showinitials"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_maint_rpt_showinitials"] = value;
					IsDirty = true;
				}


			}
		}
		/// <summary>
		/// Shows the final inspection initials on the maintenance report.
		/// </summary>
		public bool WO_MaintenanceReport_ShowFinalInspectionInitials
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_maint_rpt_showfinalinspect"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_maint_rpt_showfinalinspect"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Shows the RSN on the maintenance initials.
		/// </summary>
		public bool WO_MaintenanceReport_ShowRSN
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_maint_rpt_show_rsn"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_maint_rpt_show_rsn"] = value;
					IsDirty = true;
				}
			}
		}

		/// <summary>
		/// Asks for the date when printing the maintenance report.
		/// </summary>
		public bool WO_MaintenanceReport_AskForDate
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_maint_rpt_ask_date"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_maint_rpt_ask_date"] = value;
					IsDirty = true;
				}
			}
		}
		


		/// <summary>
		/// Do not show repair station numbers on 8130 forms.
		/// </summary>
		public bool RO_No_RepairStations_on_8130s
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_rsn_8130s"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["no_rsn_8130s"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Show the invoice number on warranty price.
		/// </summary>
		public bool WO_Invoice_Show_InvoiceNumOnWarranty
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_invoice_onwarranty"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_show_invoice_onwarranty"] = value;
					IsDirty = true;
				}


			}
		}

	
		/// <summary>
		/// Use the log book printed date rather than the invoice date on the invoice.
		/// </summary>
		public bool WO_Invoice_UseLogBookPrintedDate
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_use_lb_date"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_inv_use_lb_date"] = value;
					IsDirty = true;
				}


			}
		}
	

		
		/// <summary>
		/// Allow over the job signoff for users even though they have limited inspector privileges.
		/// </summary>
		public bool WO_AllowOTJSignoffs_LimitedInspectors
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_allowotjsignoff_withlimitedinspectors"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_allowotjsignoff_withlimitedinspectors"] = value;
					IsDirty = true;
				}


			}
		}

	
		
		/// <summary>
		/// Show over the job hours as not being billable on the invoice.
		/// </summary>
		public bool WO_Invoice_OTJHoursNotBillable
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_otj_not_billable"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_otj_not_billable"] = value;
					IsDirty = true;
				}


			}
		}


		/// <summary>
		/// Show the work description for outside services.
		/// </summary>
		public bool WO_Invoice_Show_OSRWorkDescription
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_custinv_showosrdescrip"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_custinv_showosrdescrip"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Expands the parts kits into their base components on work order invoices
		/// rather than keeping them in a package.
		/// </summary>
		public bool WO_Invoice_Show_ExpandPartsKits
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_expand_pkits"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_expand_pkits"] = value;
					IsDirty = true;
				}


			}
		}

		public bool WO_Invoice_Show_CombineLaborKits
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_combine_lkits"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_combine_lkits"] = value;
					IsDirty = true;
				}


			}
		}

		/// <summary>
		/// Does the item authorization default to being yes?
		/// </summary>
		public bool WO_ItemAuthorizationDefaultsToYes
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_item_auth_yes"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_item_auth_yes"] = value;
					IsDirty = true;
				}


			}
		}

		
		
		/// <summary>
		/// Warn when part/labor is close to going past the hours set in the
		/// item because of auto closure or forced closure.
		/// </summary>
		public bool WO_WarnWhenHrsGettingClose
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_warnclose_exceedhrs"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_warnclose_exceedhrs"] = value;
					IsDirty = true;
				}


			}
		}

		public bool WO_ComplianceAddWithNotes
		{
			get
			{
				if(LoadedInfo)
				{
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_addnotes_compliance"]);
				}
				else 
					return false;
			}
			set
			{
				if(LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_addnotes_compliance"] = value;
					IsDirty = true;
				}


			}
		}

		
		
		#endregion
	}
}
