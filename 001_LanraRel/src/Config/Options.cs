/*
 * Holds one location's option settings as a single database row and exposes its columns as typed
 * properties. A caller constructs it with a connection string and location, then calls LoadInfo to
 * fill the DataSet through the Options_Select stored procedure. It then reads or sets properties
 * and calls SaveInfo, which pushes the changes through a SqlCommandBuilder; DisposeEverything
 * releases the adapter and DataSet. When no row exists for the location, LoadInfo builds one with
 * default values, inserts it at once and reads the new identity back into the id column. Every
 * property works on row 0 of table 0 and returns a fallback or does nothing until LoadedInfo is
 * true, and each setter raises IsDirty, which SaveInfo checks before writing.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using LanraRel.Records;

namespace LanraRel.Config
{
	public partial class Options
	{
		/// <summary>
		/// Connection string kept so that a newly inserted row can be followed by
		/// Defaults.CreateDefaultsIfNeeded against the same database.
		/// </summary>
		String dbString = "";
		String glbLocNow = "";
		/// <summary>
		/// Its SelectCommand is configured in LoadInfo, and SaveInfo builds the insert and update
		/// commands from that same select, so LoadInfo must run before any save.
		/// </summary>
		private SqlDataAdapter da;
		/// <summary>
		/// Public DataSet; row 0 of table 0 is the one record that every property reads and writes.
		/// </summary>
		public DataSet ds;
		/// <summary>
		/// Static so that the static OnRowUpdated handler can reach the connection SaveInfo takes
		/// from the generated command; it is shared by every instance of the class.
		/// </summary>
		private static SqlConnection cn;
		/// <summary>
		/// Guards every property and SaveInfo. It is false until LoadInfo finishes and is reset to
		/// false at the start of each load, so a failed Fill leaves the object unloaded.
		/// </summary>
		private bool LoadedInfo = false;
		/// <summary>
		/// Set by each setter, by the Parts_Percentage getter when it repairs an empty value, and
		/// by the create path of LoadInfo; SaveInfo writes nothing while it is false.
		/// </summary>
		public Boolean IsDirty = false;
		/// <summary>
		/// True only from the moment LoadInfo creates a new row until SaveInfo's Update succeeds;
		/// it selects the identity read-back path.
		/// </summary>
		private bool WillInsert = false;
		
		/// <summary>
		/// No database work happens here; the empty command text is replaced in LoadInfo, which
		/// must run before any property returns stored data.
		/// </summary>
		public Options(String ConnectionString,String LocationNow) 
		{
			dbString = ConnectionString;
			glbLocNow = LocationNow;

			da = new SqlDataAdapter("", ConnectionString);
			ds = new DataSet();
		}


		/// <summary>
		/// Clears the strings and disposes the adapter and DataSet. Afterwards da and ds are null,
		/// so the object must not be loaded or saved again; Boolean getters then fall into their
		/// catch and return false if LoadedInfo is still true.
		/// </summary>
		public void DisposeEverything()
		{
			dbString = "";
			dbString = null;
			glbLocNow = "";
			glbLocNow = null;
			da.Dispose();
			da = null;
			ds.Dispose();
			ds = null;
		} //endDisposeEveting


		/// <summary>
		/// Default overload: creates and inserts a default row when the location has none.
		/// </summary>
		public void LoadInfo()
		{
			LoadInfo(false);
		} //end LoadInfo loadnow

		/// <summary>
		/// When DoNotCreateIfNotExist is true and no row is found, LoadedInfo still becomes true
		/// with table 0 empty. Boolean getters then return false through their catch, while setters
		/// and Parts_Percentage index a row that is not there.
		/// </summary>
		public void LoadInfo(Boolean DoNotCreateIfNotExist)
		{
			LoadedInfo = false;
			// Used only on the create path, to fill each column of the new row before the specific
			// defaults are applied.
			SetFieldtoBlank thisblanker = new SetFieldtoBlank();

			// The select text, type and location parameter are set on each call rather than in the
			// constructor.
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "Options_Select";
			da.SelectCommand.Parameters.Add("@loc_id",SqlDbType.VarChar, 50);
			da.SelectCommand.Parameters["@loc_id"].Value = glbLocNow;

			// Fill opens and closes the adapter's connection itself and adds the result to ds as
			// table 0.
			da.Fill(ds);
			// Example: a location with no stored row, loaded through the default overload, gives a
			// Count of 0 and a false flag, so the create path runs; with a row present, the code
			// falls through to the plain load.
			if (ds.Tables[0].Rows.Count == 0 & DoNotCreateIfNotExist == false)
			{
				WillInsert = true;

				// NewRow takes the schema that Fill returned, so each column name assigned below
				// must exist in the Options_Select result, or the assignment throws.
				DataRow newRow = ds.Tables[0].NewRow();
				int j = 0;
				int colCountsd = ds.Tables[0].Columns.Count;

				// Starts at column index 1, so column 0 keeps whatever NewRow gave it; every other
				// column goes through SetField before the defaults below overwrite some of them.
				for (j = 1;j < colCountsd;j++)
				{
					thisblanker.SetField(ds,newRow,j);
				} //end for j

				// Set Defualt Values Here
				newRow["wo_upcoming_days"] = 20;
				newRow["wo_upcoming_hrs"] = 20;
				newRow["wo_upcoming_cycles"] = 20;
				newRow["wo_upcoming_landings"] = 20;

				newRow["mp_owner_all_aircraft"] = true;
				newRow["wo_inv_validate_rototalsasosr"] = true;
				newRow["wo_inv_miscchrgnotes_extraspaces"] = true;
				newRow["no_rsn_8130s"] = true;
				newRow["wo_signoff_goto_next_final"] = true;
				newRow["wo_partsrpt_alts"] = true;
				
				newRow["use_partsrequeststatus"] = false;
				// loc_id ties the row to the constructor's location, so the next Options_Select
				// for that location finds it.
				newRow["loc_id"] = glbLocNow;
				newRow["parts_per"] = "Off Retail";
				newRow["parts_otcquote_days"] = 14;
				newRow["parts_indiv_inspect"] = true;
				newRow["auto_cores_otc"] = true;
				newRow["auto_cores_woro"] = true;
				newRow["auto_cores_adjust_mp"] = true;
				newRow["auto_cores_po"] = true;

				newRow["parts_otc_warnifbelowpercent"] = 0.30;
				newRow["ot_extra"] = 1.5;
				newRow["qtyused_instock_woro"] = true;
				newRow["wo_show_est_oninvoice"] = false;
				newRow["wo_show_hours_flat"] = false;
				newRow["wo_show_tax_breakdown"] = true;
				newRow["wo_show_techs"] = true;
				newRow["wo_show_invoice_onwarranty"] = true;
				newRow["wo_combine_lkits"] = true;
				newRow["show_taxeditems_invoice"] = true;
				newRow["wo_showparts_on_comblkits"] = true;
				newRow["wo_expand_pkits"] = true;
				newRow["wo_show_taxed_parts"] = true;
				newRow["wo_show_cust_discounts"] = true;
				newRow["wo_show_pos_for_parts"] = true;
				newRow["wo_check_blank_caction"] = true;
				newRow["wo_check_nopriceparts"] = true;
				newRow["wo_check_needvsused"] = true;
				newRow["scheduler_display_type"] = "Customer Name";
				newRow["parts_no_indinsp_nonewrecords"] = false;
				newRow["parts_noask_location"] = false;
				newRow["parts_noask_retail"] = false;
				newRow["wo_inv_advancedsort"] = true;
				newRow["wo_inv_shoplabor_only_sub"] = true;
				newRow["wo_est_donottotalwarr"] = true;
				newRow["wo_totals_noship_inprofit"] = true;
				newRow["wo_invoice_itemtotals_right"] = true;
				newRow["hide_osr_vendor_estinv"] = true;
				newRow["wo_estinfo_checkifmodified"] = true;
				newRow["mparts_physinv_showcost"] = true;
				newRow["otc_create_usecustname"] = true;
				newRow["po_no_complete_openitems"] = true;
				newRow["po_parts_showacserial"] = true;
				newRow["line_always_tax_fuel"] = true;
				newRow["wo_logbook_extralargefont"] = true;
				newRow["wo_est_show_ownerauth"] = true;
				newRow["woro_inv_askifdraft"] = true;
				// wo_inv_miscchrgnotes_extraspaces is assigned here a second time, with the same
				// true value.
				newRow["wo_inv_miscchrgnotes_extraspaces"] = true;
				newRow["wo_inv_show_total_top"] = true;
				newRow["wo_estinv_breakout_osr"] = true;
				newRow["wo_inv_showosr_pn_serial"] = true;
				newRow["wo_inv_osr_show_shipping"] = true;
				newRow["wo_custinv_showosrdescrip"] = true;
				newRow["wo_inv_showretail_if_discounted"] = true;
				newRow["wo_invoice_showspecialrate"] = true;
				newRow["wo_inv_total_osr_amount"] = true;
				newRow["wo_invoice_sumosr_byitemvendor"] = true;
				newRow["continue_towo_markasopen"] = true;
				newRow["nofinish_outstandparts"] = true;
				newRow["woro_list_f_air"] = true;
				newRow["wo_verify_ownerauth_no"] = true;
				newRow["wo_warnclose_exceedhrs"] = true;
				newRow["wo_lb_asktimes_always"] = true;
				newRow["lbook_hide1of1"] = true;
				newRow["lbook_showtsmoh_if0"] = true;
				newRow["lbook_showtspoh_if0"] = true;
				newRow["wo_lb_show_techs_above_disclaimer"] = true;
				newRow["cores_create_checkin_close"] = true;
				newRow["cores_create_close_pos"] = true;
				newRow["mp_delete_askreason"] = true;
				newRow["labels_dymo30256_nobarcodes"] = true;
				newRow["parts_labels_shelf_life"] = true;
				newRow["pos_use_backorder"] = true;
				newRow["techlog_noamountgen"] = true;
				newRow["wo_pullticket_show_warr_date"] = true;
				// parts_noask_location and parts_noask_retail were set false above; these later
				// lines overwrite them, so the inserted row holds true for both.
				newRow["parts_noask_location"] = true;
				newRow["parts_noask_retail"] = true;
				// The row is added in the Added state, which GetChanges in SaveInfo picks up as an
				// insert.
				ds.Tables[0].Rows.Add(newRow);

				// Both flags are raised before SaveInfo because its guard returns without writing
				// unless LoadedInfo and IsDirty are true.
				IsDirty = true;
				LoadedInfo = true;
				SaveInfo();
				// Runs only after the insert has been saved; a DBConcurrencyException from
				// SaveInfo propagates and skips this call.
				Defaults.CreateDefaultsIfNeeded(dbString, glbLocNow);
				// Returning here skips the IsDirty reset below; SaveInfo has already cleared the
				// flag on success.
				return;
			} //end if tables 0 rows count = 0 then

			// An existing row was loaded and nothing is pending, so IsDirty starts false.
			LoadedInfo = true;
			IsDirty = false;
		} //end LoadInfo


		/// <summary>
		/// Writes only pending changes, and only after a load that left something dirty; otherwise
		/// it returns without doing anything.
		/// </summary>
		public void SaveInfo() 
		{
		
			if (LoadedInfo && IsDirty) 
			{
				try 
				{

					// The builder derives insert, update and delete commands from the adapter's
					// select command, and da.Update uses them.
					SqlCommandBuilder cb = new SqlCommandBuilder(da);

					if (WillInsert)
					{
						// The handler runs after each row is sent, while the adapter still holds
						// the connection open, so the identity query shares the insert's session.
						da.RowUpdated +=new SqlRowUpdatedEventHandler(OnRowUpdated);
						// The generated command's connection is the one the adapter uses; it is
						// stored in the static cn so the handler can reach it.
						cn = cb.GetUpdateCommand().Connection;
					} //End If WillInsert = True

					// GetChanges returns null when no row is added, modified or deleted; nothing
					// is then sent, and IsDirty stays true.
					DataSet dsChanges = ds.GetChanges();

					if (dsChanges != null) 
					{
						// Sends the changed copy rather than ds itself, so rows in ds keep their
						// pending state until AcceptChanges below.
						da.Update(dsChanges);

						if (WillInsert)
						{
							WillInsert = false;
							da.RowUpdated -=new SqlRowUpdatedEventHandler(OnRowUpdated);
							// The insert ran against the copy, so the identity read in
							// OnRowUpdated is copied into the id column of row 0 in the live
							// DataSet.
							ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
							cn.Close();
						} //End If WillInsert = True

						// Marks every row Unchanged, including the id just assigned, so the next
						// save does not send that id as an update.
						ds.AcceptChanges();
 						IsDirty = false;
					}
  
				}
				catch (DBConcurrencyException ex) 
				{
					// On the insert path the static connection is also closed here; WillInsert
					// itself is not cleared, so a later save repeats the insert path.
					if (WillInsert)
					{
						cn.Close();
					}
					// Cleared before throwing, so calling SaveInfo again does nothing until a
					// setter marks the object dirty.
					IsDirty = false;

					// The exception text is matched as plain substrings: an update that touched
					// zero rows maps to db668, a message naming DeleteCommand maps to db669, and
					// anything else becomes a message with the details and stack trace. Other
					// exception types from Update reach the caller unchanged.
					if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
					{
						throw new ApplicationException("db668");
					}
					else if (ex.Message.IndexOf("DeleteCommand") >= 0)
					{
						throw new ApplicationException("db669");
					}
					else
					{
						throw new ApplicationException("Error Saving Record\r\n" + ex.Message + "\r\n" + ex.StackTrace);
					}
				}
			} //end if loadedinfo = true
		} //end SaveInfo



		/// <summary>
		/// Static handler attached only during an insert save; it runs once per updated row and
		/// stores the last identity produced on cn in NewPKeyVal.
		/// </summary>
		private static void OnRowUpdated(object sender, SqlRowUpdatedEventArgs e) 
		{
			SqlCommand cmd = new SqlCommand();
			cmd.CommandText = "SELECT @@IDENTITY FROM Options";
			cmd.CommandType = CommandType.Text;
			cmd.Connection = cn;
			// ExecuteScalar returns the first column of the first row, which Convert.ToInt64 turns
			// into the key that SaveInfo writes to id.
			NewPKeyVal = Convert.ToInt64(cmd.ExecuteScalar());
			cmd.Dispose();
		}


		/// <summary>
		/// Text setting for parts pricing; the only value this file tests for is "Over Cost".
		/// </summary>
		public String Parts_Percentage
		{
			get
			{
				if (LoadedInfo)
				{
					// DBNull converts to an empty string here, so a null column takes the same
					// repair path as a blank one.
					string myInfo = ds.Tables[0].Rows[0]["parts_per"].ToString();
					if (myInfo == "")
					{
						myInfo = "Off Retail";
						// Reading can change the row: an empty value is replaced by "Off Retail",
						// the same default a new row gets, and IsDirty is set, so the next
						// SaveInfo writes it.
						ds.Tables[0].Rows[0]["parts_per"] = myInfo;
						IsDirty = true;
					}
					return myInfo;
				}
				// Before LoadInfo the getter returns an empty string without touching ds.
				return "";
			}
			set
			{
				if (LoadedInfo)
				{
					// The value is trimmed before storing, so " Over Cost " is saved as "Over
					// Cost" and matches Parts_IsOverCost; a null value throws on Trim.
					ds.Tables[0].Rows[0]["parts_per"] = value.Trim();
					IsDirty = true;
				}
			}
		} // end Part_Percentage


		/// <summary>
		/// Read-only; its value is derived from Parts_Percentage.
		/// </summary>
		public Boolean Parts_IsOverCost
		{
			get
			{
				try 
				{
					// Exact, case-sensitive comparison: "over cost", the default "Off Retail" and
					// the "" returned before loading all give false. Reading this can set IsDirty
					// through the repair in Parts_Percentage.
					if (Parts_Percentage == "Over Cost")
						return true;
					else
						return false;
				} 
				catch (Exception) 
				{
					// Errors from reading a missing row or column are caught and reported as
					// false.
					return false;
				}
			}
		} // end Boolean Part_IsOverCost


		/// <summary>
		/// Same shape as every Boolean property below: the getter returns the column converted to
		/// Boolean, false before loading, and false when the lookup or conversion throws; the
		/// setter writes only after loading and marks the object dirty.
		/// </summary>
		public Boolean Envelope_UseTwoWindows
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						// Convert.ToBoolean throws on DBNull, so a NULL column reaches the catch
						// and reads as false.
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["envelope_twowindows"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			// The setter has no try block, so a missing row or column throws to the caller instead
			// of being swallowed.
			set
			{
				if (LoadedInfo)
				{
					// Assigning the value the column already holds still sets IsDirty, so SaveInfo
					// will send an update.
					ds.Tables[0].Rows[0]["envelope_twowindows"] = value;
					IsDirty = true;
				}
			}
		} // end Envelope_UseTwoWindows


		public Boolean WO_DoNotChangeAuthYesWhenChangeNoCharge
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_noauthyes_billasnocharge"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_noauthyes_billasnocharge"] = value;
					IsDirty = true;
				}
			}
		} // end WO_DoNotChange


		public Boolean WO_UseRODisclaimers
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_userodisclaimers"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_userodisclaimers"] = value;
					IsDirty = true;
				}
			}
		} // end WO_UseRODisclaimers


		/// <summary>
		/// LoadInfo sets wo_partsrpt_alts true on a newly created row, so this reads true until
		/// changed.
		/// </summary>
		public Boolean WO_PartsReport_Alts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_partsrpt_alts"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_partsrpt_alts"] = value;
					IsDirty = true;
				}
			}
		} // end WO_PartsReport_Alts


		public Boolean WORO_Show_OTCResaleNumber
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_show_otcresalenumber"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_show_otcresalenumber"] = value;
					IsDirty = true;
				}
			}
		} // end WORO_Show_OTCResaleNumber


		public Boolean AC_CustomerRecord_LimitWOHistory
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["ac_custrec_limit_wo_hist"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["ac_custrec_limit_wo_hist"] = value;
					IsDirty = true;
				}
			}
		} // end AC_CustomerRecord_LimitWOHistory


		public Boolean WO_Rpt_DiscrepancyList_ShowSignoffInfo
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_rpt_discreplist_showsignoffs"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_rpt_discreplist_showsignoffs"] = value;
					IsDirty = true;
				}
			}
		} // end WO_Rpt_DiscrepancyList_ShowSignoffInfo


		/// <summary>
		/// lbook_hide1of1 is set true on a newly created row.
		/// </summary>
		public Boolean WO_LogBook_HidePage1of1
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["lbook_hide1of1"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lbook_hide1of1"] = value;
					IsDirty = true;
				}
			}
		} // end WO_LogBook_HidePage1of1


		public Boolean Fuel_Is_Liters
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_is_liters"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["fuel_is_liters"] = value;
					IsDirty = true;
				}
			}
		} // end Fuel_Is_Liters


		public Boolean WO_EstimateInvoice_NoDates
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_est_inv_no_dates"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woro_est_inv_no_dates"] = value;
					IsDirty = true;
				}
			}
		} // end WO_EstimateInvoice_NoDates


		/// <summary>
		/// lbook_showtsmoh_if0 and lbook_showtspoh_if0, used by the next property, are both set
		/// true on a new row.
		/// </summary>
		public Boolean WO_LogBook_ShowTSMOHIfZero
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["lbook_showtsmoh_if0"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lbook_showtsmoh_if0"] = value;
					IsDirty = true;
				}
			}
		} // end WO_LogBook_ShowTSMOHIfZero


		public Boolean WO_LogBook_ShowTSPOHIfZero
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["lbook_showtspoh_if0"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["lbook_showtspoh_if0"] = value;
					IsDirty = true;
				}
			}
		} // end WO_LogBook_ShowTSPOHIfZero


		/// <summary>
		/// parts_labels_shelf_life defaults to true on a new row.
		/// </summary>
		public Boolean PartsLabels_UseShelfLife
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_labels_shelf_life"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["parts_labels_shelf_life"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_UseShelfLife


		/// <summary>
		/// Backs labels_dymo30256_nobarcodes, which is set true on a newly created row.
		/// </summary>
		public Boolean PartsLabels_UseLargeFontNoBarcodeLabel_IfDymo
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_dymo30256_nobarcodes"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_dymo30256_nobarcodes"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_UseLargeFontNoBarcodeLabel_IfDymo


		/// <summary>
		/// Each Zebra and Dymo label property uses its own column, and nothing in this class clears
		/// one when another is set, so several can read true at once.
		/// </summary>
		public Boolean PartsLabels_Zebra_2x3
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_use_zebra2x3"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_use_zebra2x3"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_Zebra_2x3


		public Boolean PartsLabels_Zebra_1x2
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_use_zebra1x2"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_use_zebra1x2"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_Zebra_1x2


		public Boolean PartsLabels_Dymo_30252_Address
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_use_dymo30252"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_use_dymo30252"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_Dymo_30252_Address


		public Boolean PartsLabels_Dymo_30252_Address_Barcode
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_use_dymo30252bc"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_use_dymo30252bc"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_Dymo_30252_Address_Barcode


		public Boolean PartsLabels_UseDymo2p125x1
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["labels_use_dymo2p125x1"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["labels_use_dymo2p125x1"] = value;
					IsDirty = true;
				}
			}
		} // end PartsLabels_UseDymo2p125x1


		public Boolean ShowLogBookCategories_Austrailia
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_logbook_austrailia"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["wo_logbook_austrailia"] = value;
					IsDirty = true;
				}
			}
		} // end ShowLogBookCategories_Austrailia


		public Boolean PO_Parts_UpdateRetail_AndList
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_updatempartretail_alsolist"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["po_updatempartretail_alsolist"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Parts_UpdateRetail_AndList


		/// <summary>
		/// line_always_tax_fuel is set true on a new row.
		/// </summary>
		public Boolean LineServices_AlwaysTaxFuel
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_always_tax_fuel"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_always_tax_fuel"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_AlwaysTaxFuel


		/// <summary>
		/// Independent of LineServices_AlwaysTaxFuel; each property stores its own column.
		/// </summary>
		public Boolean LineServices_CalcTaxFromLineTotal
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_tax_by_total"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_tax_by_total"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_CalcTaxFromLineTotal


		public Boolean LineServices_ComplFromCreateDate
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_compl_is_create"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_compl_is_create"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_ComplFromCreateDate


		public Boolean Compliance_Reports_AtBottom
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["compliance_rpts_bottom"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["compliance_rpts_bottom"] = value;
					IsDirty = true;
				}
			}
		} // end Compliance_Reports_AtBottom


		public Boolean LineServices_ShowCustomerDiscounts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_showcustdiscounts"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_showcustdiscounts"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_ShowCustomerDiscounts


		public Boolean LineServices_ShowDatesAddedForFuel_Invoice
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_show_fueladded_dates_invoice"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_show_fueladded_dates_invoice"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_ShowDatesAddedForFuel_Invoice


		public Boolean LineServices_ShowTaxBreakdown
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_taxbreakdown"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_taxbreakdown"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_ShowTaxBreakdown


		public Boolean LineServices_NoMarkupForFuelCalculations
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_nomarkup_fuelcalcs"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_nomarkup_fuelcalcs"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_NoMarkupForFuelCalculations


		public Boolean LineServices_AddToInvoice_EnterGallonNumber
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_addfuelinv_entergall"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_addfuelinv_entergall"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_AddToInvoice_EnterGallonNumber


		public Boolean LineServices_DoNotCombineSameFuelOnInvoice
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["line_donotcombinefuel_invoice"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["line_donotcombinefuel_invoice"] = value;
					IsDirty = true;
				}
			}
		} // end LineServices_DoNotCombineSameFuelOnInvoice


		public Boolean OTC_HideMPartsRetailOnInvoice
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_hide_mparts_retail"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_hide_mparts_retail"] = value;
					IsDirty = true;
				}
			}
		} // end OTC_HideMPartsRetailOnInvoice


		public Boolean OTC_List_FilterBySalesperson
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_list_filterbysalesperson"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_list_filterbysalesperson"] = value;
					IsDirty = true;
				}
			}
		} // end OTC_List_FilterBySalesperson


		public Boolean OTC_ShowTrackingNumberOnInvoice
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_show_track_num"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_show_track_num"] = value;
					IsDirty = true;
				}
			}
		} // end OTC_ShowTrackingNumberOnInvoice


		public Boolean OTC_ShowCustomerDiscountPercentOnInvoice
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_show_customerdiscountpercent"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["otc_show_customerdiscountpercent"] = value;
					IsDirty = true;
				}
			}
		} // end OTC_ShowCustomerDiscountPercentOnInvoice


		public Boolean PO_OnlyCurrentUserCanInspectItemOnArrival
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["currentuseronly_inspect_po"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["currentuseronly_inspect_po"] = value;
					IsDirty = true;
				}
			}
		} // end PO_OnlyCurrentUserCanInspectItemOnArrival


		/// <summary>
		/// po_parts_showacserial starts true on a newly created row.
		/// </summary>
		public Boolean PO_Parts_ShowACSerialOnPrintouts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_parts_showacserial"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["po_parts_showacserial"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Parts_ShowACSerialOnPrintouts


		public Boolean PO_Parts_ShowNotesAlways
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["pop_show_notes"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["pop_show_notes"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Parts_ShowNotesAlways


		public Boolean PO_Service_ShowEstArrival
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["pos_show_estarrivaldates"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["pos_show_estarrivaldates"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Service_ShowEstArrival


		public Boolean WO_Invoice_HidePartsOnAuthNoItems
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["woinv_hideparts_itemsauthno_items"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["woinv_hideparts_itemsauthno_items"] = value;
					IsDirty = true;
				}
			}
		} // end WO_Invoice_HidePartsOnAuthNoItems


		public Boolean PO_Parts_ShowNNumberOnPrintouts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_show_nnumber_printout"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["po_show_nnumber_printout"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Parts_ShowNNumberOnPrintouts


		/// <summary>
		/// Uses a separate column from PO_Parts_ShowNNumberOnPrintouts, so parts and service
		/// printouts are set independently.
		/// </summary>
		public Boolean PO_Service_ShowNNumberOnPrintouts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_serv_show_nnumber_printout"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["po_serv_show_nnumber_printout"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Service_ShowNNumberOnPrintouts


		public Boolean PO_Parts_ShowACMakeModelOnPrintouts
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_show_acmakemodel_printout"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["po_show_acmakemodel_printout"] = value;
					IsDirty = true;
				}
			}
		} // end PO_Parts_ShowACMakeModelOnPrintouts


		public Boolean FingerPrintReader
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_fingerprint"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["use_fingerprint"] = value;
					IsDirty = true;
				}
			}
		} // end FingerPrintReader


		/// <summary>
		/// Like the others, this property changes only ds; the value reaches the database only when
		/// SaveInfo runs.
		/// </summary>
		public Boolean Accounting_UsingSBA
		{
			get
			{
				try
				{
					if (LoadedInfo)
					{
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_sba"]);
					}
					return false;
				}
				catch (Exception)
				{
					return false;
				}
			}
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["using_sba"] = value;
					IsDirty = true;
				}
			}
		} // end Accounting_UsingSBA

	} // end class Options
} // end namespace LanraRel.Config
