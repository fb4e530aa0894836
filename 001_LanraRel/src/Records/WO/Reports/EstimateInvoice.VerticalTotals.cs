/*
 * Builds one summary row for an estimate or invoice and appends it to the "Vert_Totals" table of
 * dsFinal. The row is first filled with defaults. Then come the header fields and two text
 * buffers: one describing the unit, either an aircraft or a repair-order component, and one
 * holding the customer or warranty address blocks. After that the method derives the extra
 * charges, discounts, tax, amounts due, hours text, disclaimer and info box, XML snapshots of the
 * tax lines and technician hours, and the accounting account numbers. It reads running totals held
 * in class fields such as totLaborShop, totPartsShop, totTaxLabor and nonPrimaryShopLabor, and it
 * changes some of them: each call subtracts the flat discounts again and resets the tax
 * accumulators. Where a step is optional, the column keeps the default it got from the first pass.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using LanraRel;
using LanraRel.Records;
using LanraRel.Records.Customers;

using CalvaTia.Text;
using CalvaTia.Data;

namespace LanraRel.Records.WO.Reports
{
	public partial class EstimateInvoice
	{
		/// <summary>
		/// CustomerName picks the bill-to customer whose address, deposit, translation language and
		/// county are used. WarrantyName picks the warranty record when IsWarrantyInvoice is set,
		/// and it also goes to the totals id and labor-cost lookups. The method's only output is
		/// the single row added to dsFinal at the end, plus the changes it makes to the class's
		/// total and tax fields.
		/// </summary>
		private void Process_VerticalTotals(string CustomerName, string WarrantyName)
		{
			FireUpdate_PrintingStatus("Processing Totals");
			// aa collects the unit description lines (registration, make, model, times, serials or
			// component data). ae is a scratch buffer reused in turn for the address block, the
			// envelope top-right block, the discount text, the disclaimer and the info box, so
			// each use first resets it.
			string ae = "";
			string aa = "";

			double amt = 0;
			// For repair orders, FilterForRO adds label and value pieces into this string by ref.
			// A trailing ", " is trimmed later, and the result is put in front of the disclaimer.
			string part_illustration = "";

			// GetCalculatedTax_ForExtraTaxes fills this table with extra-tax lines. A "Sales Tax"
			// row is later inserted at index 0, and the table is written out as XML into
			// taxed_info_xml.
			DataTable et_items_tbl = MakeExtraTaxItemsDataTable();

			// populate line for tax/charges
			DataRow dr = dsFinal.Tables["Vert_Totals"].NewRow();
			// Every column gets a default first. The later direct casts such as
			// (double)dr["pilot"] depend on those columns already holding a double, because the
			// charge columns are only assigned inside optional branches.
			for (int z = 0; z < dr.Table.Columns.Count; z++)
				myBlank.SetField(dr, z, false);

			dr["wo_overview_id"] = myOv.PrimaryKey;
			dr["show_total_at_top"] = myOptions.WO_Invoice_ShowTotalAtTop;

			dr["totals_woro_id"] = Get_Customers_Totals_WORO_ID(CustomerName, WarrantyName);
			dr["number_currencies"] = Overview.NumberOfCurrencies(dbString, myOv.PrimaryKey);

			string multiple_customer = "";
			// The customer-id suffix applies only to regular invoices (neither warranty nor
			// estimate) when the unique-number flag is on and the work order has more than one
			// bill-to name. For example, work order 1234 and customer id 57 give "1234-57". An id
			// of 0 or less adds no suffix.
			if ((!this.IsWarrantyInvoice && !this.IsEstimate) && (this.bMakeInvoiceNumUniqueIfMoreThanOneCust == true))
			{
				if (Estimate.ListBillToNames(this.dbString, myOv.PrimaryKey).Rows.Count > 1)
				{
					long id = LanraRel.Records.Customers.Customer.GetCustomerID(this.dbString, CustomerName);
					if (id > 0)
					{
						multiple_customer = "-" + id.ToString();
					}
				}
			}

			// The same suffixed number is reused in number_warranty, both wording fields and the
			// disclaimer markup, so all of them show the same identifier.
			dr["number"] = myOv.WorkOrderNumber + multiple_customer;
			dr["date_completed_text"] = myOv.Date_Completed;
			try
			{
				// If Date_Created does not parse, the exception is swallowed and date_created
				// keeps its default.
				dr["date_created"] = DateTime.Parse(myOv.Date_Created);
			}
			catch (Exception) { }
			// The registration number is only written for work orders; repair orders keep the
			// default.
			if (myOv.Is_RepairOrder == false) dr["reg_number"] = myOv.RegNumber;

			dr["number_warranty"] = myOv.WorkOrderNumber + multiple_customer;
			// Warranty invoices drop the customer suffix and use the first four characters of the
			// warranty name instead. For example, "Acme Aero" on work order 1234 gives
			// "1234-Acme".
			if (this.IsWarrantyInvoice == true)
				dr["number_warranty"] = myOv.WorkOrderNumber + "-" + TextFuncs.Left(WarrantyName, 4);

			dr["number_wording"] = myOv.Wording_WO_or_RO + ": " + myOv.WorkOrderNumber + multiple_customer;

			// This local rate is only used to build the tax_wording text further down. The tax
			// calls pass myOv or myWarr rates directly, and the Sales Tax breakdown row stores
			// myOv.Tax_Rate.
			double tax_rate = myOv.Tax_Rate;
			if (this.IsWarrantyInvoice == true) tax_rate = myWarr.Tax_Rate;

			dr["currency_override"] = myOv.Currency_Override;
			if (this.IsWarrantyInvoice == true)
			{
				// Only element 0 of the returned currency info is used, and it replaces the work
				// order's currency override on warranty invoices.
				string[] cust_info = Warranty_ForWO.CurrencyInfo(this.dbString, myOv.PrimaryKey, WarrantyName);
				dr["currency_override"] = cust_info[0];
			}

			// On warranty invoices the long wording becomes just the warranty number. The
			// abbreviated wording keeps its prefix and gets the warranty suffix added after any
			// customer suffix, for example "WO: 1234-Acme".
			if (this.IsWarrantyInvoice == true) dr["number_wording"] = dr["number_warranty"].ToString();
			dr["number_wording_abbrev"] = myOv.Wording_WO_or_RO_Abbrev + ": " + myOv.WorkOrderNumber + multiple_customer;
			if (this.IsWarrantyInvoice == true) dr["number_wording_abbrev"] = dr["number_wording_abbrev"].ToString() + "-" + TextFuncs.Left(WarrantyName, 4);
			dr["currency_lcid"] = currency_ID;
			dr["currency_name"] = currency_Name;

			dr["company_name"] = myOv.CompanyName;
			dr["is_ro"] = myOv.Is_RepairOrder;
			dr["is_warranty"] = this.IsWarrantyInvoice;

			string LogBookDate = Overview.GetLogBookDateForInvoice(dbString, myOv.PrimaryKey);

			// The shown date is chosen in this order: the log book date (invoices only), then the
			// current date and time if the job is not completed, then the completion date. The USA
			// form is always built from a yyyy-MM-dd string so that the local culture does not
			// change how it is read.
			if ((LogBookDate != "") && (this.IsEstimate == false))
			{
				dr["date_to_show"] = DateTime.Parse(LogBookDate).ToShortDateString();
				dr["date_to_show_usa"] = TextFuncs.Format_ShortDate_USAFormat(Convert.ToDateTime(LogBookDate).ToString("yyyy-MM-dd"));
			}
			else if (myOv.Date_Completed == "")
			{
				dr["date_to_show"] = DateTime.Now.ToShortDateString() + ", " + DateTime.Now.ToShortTimeString();
				dr["date_to_show_usa"] = TextFuncs.Format_ShortDate_USAFormat(DateTime.Now.ToString("yyyy-MM-dd"));
			}
			else
			{
				dr["date_to_show"] = myOv.Date_Completed;
				// This branch formats the raw date_complete column from the first row of the
				// overview's data table, not the Date_Completed text already shown in
				// date_to_show.
				dr["date_to_show_usa"] = TextFuncs.Format_ShortDate_USAFormat(Convert.ToDateTime(myOv.GetActualDataTable().Rows[0]["date_complete"].ToString()).ToString("yyyy-MM-dd"));
			}
			dr["loc_id"] = myOv.LocationID;

			// The first flag that matches sets the title, so the order matters. A pitot static job
			// that is also flagged as an estimate is still titled "Pitot Static Invoice", and the
			// avionics check runs before the plain estimate check.
			if (this.IsPitotStatic == true)
				dr["report_name"] = "Pitot Static Invoice";
			else if (this.IsRejectedItemsOnly == true)
				dr["report_name"] = "Customer Invoice (Rejected Items)";
			else if (this.IsInvoiceAdjustment == true)
				dr["report_name"] = "Invoice Adjustment";
			else if (this.IsAvionicsEstimate == true)
				dr["report_name"] = "Avionics Estimate";
			else if (this.IsEstimate == true)
				dr["report_name"] = "Customer Estimate";
			else if (this.IsWarrantyInvoice == true)
			{
				// An empty configured name means the built-in "Warranty Invoice" title is used.
				string renamed_warranty_invoice = LanraRel.Config.Options_All.Get_WarrantyInvoiceRename(this.dbString);
				if (renamed_warranty_invoice == "")
					dr["report_name"] = "Warranty Invoice";
				else
					dr["report_name"] = renamed_warranty_invoice;
			}
			else
				dr["report_name"] = "Customer Invoice";

			// get aircraft info
			ae = "";

			// Work-order branch: aa starts with the registration line, or for motorcycles a
			// license line plus a VIN line when a serial exists. Then a year, make and model line
			// is appended when any of those is non-empty, for example "Reg. No: ABC" followed by
			// "1978 Make Model".
			if (myOv.Is_RepairOrder == false)
			{
				aa = "";
				string line1 = "";
				
				LanraRel.Records.Customers.Aircraft ac_info = new LanraRel.Records.Customers.Aircraft(dbString, strUserName);
				ac_info.Load(myOv.RegNumber);
				if (this.IsMotorCycle == true)
				{
					aa = "License. No: " + myOv.RegNumber;
					if (ac_info.Serial != "")
						aa = aa + "\r\nVIN: " + ac_info.Serial;
				}
				else
					aa = "Reg. No: " + myOv.RegNumber;

				line1 = CalvaTia.Formatting.Formatting.AddToLine(line1, ac_info.AircraftYear, " ");
				line1 = CalvaTia.Formatting.Formatting.AddToLine(line1, ac_info.AircraftMake, " ");
				line1 = CalvaTia.Formatting.Formatting.AddToLine(line1, ac_info.AircraftModel, " ");

				dr["aircraft_make"] = ac_info.AircraftMake;
				dr["aircraft_model"] = ac_info.AircraftModel;
				dr["aircraft_year"] = ac_info.AircraftYear;
				dr["ac_serial"] = ac_info.Serial;

				// These values are copied into class fields before ac_info is disposed at the end
				// of this branch, so they are still available after this point.
				ac_make = ac_info.AircraftMake;
				ac_model = ac_info.AircraftModel;
				ac_year = ac_info.AircraftYear;

				if (line1 != "")
					aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, line1);

				// if a custom ac time profile is set, override whats on the acft maintenance form
				if ((myOv.EstimateInvoice_ACTime_Profile != "") && (myOv.EstimateInvoice_ACTime_Profile != "(Use Default)"))
				{
					string[] translated_times = Aircraft_Times_Profiles.GetReadings(this.dbString, myOv.EstimateInvoice_ACTime_Profile, "", myOv.PrimaryKey, false);
					aa = translated_times[0];
				}
				else if (ac_info.EngineType == "Helicopter")
				{
					// get the maintenance info
					// since this is a helicopter, the maintenance is loaded with an id of 0, since its really the main unit
					DataTable heli_mf = Aircraft_Maint_Helicopter.LoadRecord(this.dbString, "", myOv.PrimaryKey, 0);

					if (heli_mf.Rows.Count > 0)
					{
						// The column lookups below run only when the table has more than two
						// columns. An empty table adds nothing to aa.
						if (heli_mf.Columns.Count > 2)
						{
							DataRow heli_mf_row = heli_mf.Rows[0];

							if (heli_mf_row["actt"] != DBNull.Value && heli_mf_row["actt"].ToString() != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "A/C TT: " + heli_mf_row["actt"].ToString());
							if (heli_mf_row["rins"] != DBNull.Value && heli_mf_row["rins"].ToString() != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "RINS: " + heli_mf_row["rins"].ToString());
							if (heli_mf_row["hobbs"] != DBNull.Value && heli_mf_row["hobbs"].ToString() != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "HOBBS: " + heli_mf_row["hobbs"].ToString());

							if (ac_info.Serial != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "SERIAL: " + ac_info.Serial);
							// Reading a column the table does not have throws, and the empty catch
							// turns that into no gross-weight line.
							try
							{
								if (heli_mf_row["gross_weight"] != DBNull.Value && heli_mf_row["gross_weight"].ToString() != "")
									aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "GROSS WEIGHT: " + heli_mf_row["gross_weight"].ToString());
							}
							catch (Exception) { }
						}
					}
				}
				else
				{
					// get the maintenance info
					//
					// ******* MARKER LOAD AIRCRAFT MAINTENANCE
					Aircraft_Maintenance ac_maint = new Aircraft_Maintenance(this.dbString, strUserName);
					ac_maint.Load(myOv.PrimaryKey, myOv.RegNumber); // we need the airport id, for older wo's now the airport is the wo #!!

					// some of these could have not been filled out on the wo page w/ the acft maintenance stuff, since wasnt required
					if ((ac_maint.DidFindRecord == true) && (this.IsMotorCycle == false))
					{
						if (ac_maint.Get_EngineType_Enum() == MaintenanceType.Turbine)
						{
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Current A/C TT: " + ac_maint.Aircraft_TT + ", A/C Landings: " + ac_maint.Airframe_Landings);
							if (ac_maint.Aircraft_Hobbs_Use == true)
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Hobbs: " + ac_maint.Aircraft_Hobbs);
						}
						else if (ac_maint.Get_EngineType_Enum() == MaintenanceType.Jet)
						{
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Current A/C TT: " + ac_maint.Aircraft_TT + ", A/C Landings: " + ac_maint.Airframe_Landings);
							if (ac_maint.Aircraft_Hobbs_Use == true)
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Hobbs: " + ac_maint.Aircraft_Hobbs);
						}
						else if (ac_maint.Aircraft_Hobbs_Use == true)
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Current A/C TT: " + ac_maint.Aircraft_TT + ", Hobbs: " + ac_maint.Aircraft_Hobbs);
						else if (ac_maint.Aircraft_TachIsFlightTime == true)
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Current A/C TT: " + ac_maint.Aircraft_TT + ", FlightTime: " + ac_maint.Aircraft_Tach);
						else
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Current A/C TT: " + ac_maint.Aircraft_TT + ", Tach: " + ac_maint.Aircraft_Tach);

						if (ac_info.Serial != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "A/C Serial: " + ac_info.Serial);

						// A failure while building the gross-weight line is swallowed, so the rest
						// of the block still runs.
						try
						{
							if (ac_maint.GrossWeight != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Gross Weight: " + ac_maint.GrossWeight.ToString());
						}
						catch (Exception) { }
						// Warranty invoices also list the warranty date, but only if it parses,
						// and the engine serial numbers.
						if (this.IsWarrantyInvoice == true)
						{
							if (ac_maint.Aircraft_WarrantyDate != "")
							{
								string temp = ac_maint.Aircraft_WarrantyDate;
								try
								{
									DateTime temp_date = DateTime.Parse(temp);
									aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Warranty Date: " + temp_date.ToShortDateString());
								}
								catch (Exception) { }
							} // warranty date from wo info screen

							// The serial labels depend on EngineType. Single gives "Engine S/N"
							// and Twin gives left and right. Any other type gives #1 to #3. A
							// Single or Twin with an empty left serial falls through to the #1
							// line when Engine1_Serial is set. The #2 and #3 lines are skipped for
							// Single and Twin.
							if (ac_info.EngineType == "Single" && ac_maint.Engine_Left_SerialNumber != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N: " + ac_maint.Engine_Left_SerialNumber);
							else if (ac_info.EngineType == "Twin" && ac_maint.Engine_Left_SerialNumber != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N-L: " + ac_maint.Engine_Left_SerialNumber);
							else if (ac_maint.Engine1_Serial != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N #1: " + ac_maint.Engine1_Serial);

							if (ac_info.EngineType == "Twin" && ac_maint.Engine_Right_SerialNumber != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N-R: " + ac_maint.Engine_Right_SerialNumber);
							else if (ac_info.EngineType != "Single" && ac_info.EngineType != "Twin" && ac_maint.Engine2_Serial != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N #2: " + ac_maint.Engine2_Serial);


							if (ac_info.EngineType != "Single" && ac_info.EngineType != "Twin" && ac_maint.Engine3_Serial != "")
								aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine S/N #3: " + ac_maint.Engine3_Serial);
						}
					}
					// Both loaded records are disposed and dropped as soon as their values have
					// been copied into aa, dr and the class fields.
					ac_maint.DisposeEverything();
					ac_maint = null;
				}
				ac_info.DisposeEverything();
				ac_info = null;
			}
			else
			{
				// line for repair order
				aa = "";
				// Repair orders have no aircraft record here, so the aircraft columns are set to
				// empty strings instead of being loaded.
				dr["aircraft_make"] = "";
				dr["aircraft_model"] = "";
				dr["aircraft_year"] = "";

				// ******** MARKER LOAD RO INFO
				RO_Info ro_info = new RO_Info(this.dbString, this.strUserName);
				ro_info.Load(myOv.PrimaryKey);
				if (ro_info.DidFindRecord == true)
				{
					// RepairOrder_Type selects which fields feed aa and part_illustration. Any
					// type not listed falls to the default branch, which reads the accessory
					// fields and prefixes the labels with the type name. For example, type
					// "Starter" with unit "X" gives "Starter Unit: X".
					switch (ro_info.RepairOrder_Type)
					{
						case "Engine":
							if (ro_info.Eng_Make != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine Make: " + ro_info.Eng_Make);
							if (ro_info.Eng_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine Model: " + ro_info.Eng_Model);
							if (ro_info.Eng_Serial != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Engine Serial: " + ro_info.Eng_Serial);
							if (ro_info.Warranty_Date != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Warranty Date: " + ro_info.Warranty_Date);

							// Engine orders also record the aircraft, engine time and cylinder
							// fields in part_illustration, which later appears at the top of the
							// disclaimer.
							FilterForRO(ref part_illustration, "A/C Year", ro_info.AC_Year);
							FilterForRO(ref part_illustration, "A/C Make", ro_info.AC_Make);
							FilterForRO(ref part_illustration, "A/C Model", ro_info.AC_Model);
							FilterForRO(ref part_illustration, "Reg. Number", ro_info.AC_RegNumber);
							FilterForRO(ref part_illustration, "Eng. HP", ro_info.Eng_HorsePower);
							FilterForRO(ref part_illustration, "Eng. TT", ro_info.Eng_TT);
							FilterForRO(ref part_illustration, "Eng. Tach", ro_info.Eng_Tach);
							FilterForRO(ref part_illustration, "Eng. TSO", ro_info.Eng_TSO);
							FilterForRO(ref part_illustration, "Eng. Hobbs", ro_info.Eng_Hobbs);
							FilterForRO(ref part_illustration, "Eng. Revision", ro_info.Eng_Revision);

							FilterForRO(ref part_illustration, "Cyl. Make", ro_info.Cyl_Make);
							FilterForRO(ref part_illustration, "Cyl. Model", ro_info.Cyl_Model);
							FilterForRO(ref part_illustration, "Cyl. 1", ro_info.Cyl_Serial1);
							FilterForRO(ref part_illustration, "Cyl. 2", ro_info.Cyl_Serial2);
							FilterForRO(ref part_illustration, "Cyl. 3", ro_info.Cyl_Serial3);
							FilterForRO(ref part_illustration, "Cyl. 4", ro_info.Cyl_Serial4);
							FilterForRO(ref part_illustration, "Cyl. 5", ro_info.Cyl_Serial5);
							FilterForRO(ref part_illustration, "Cyl. 6", ro_info.Cyl_Serial6);
							break;
						// For propellers, the "Hub Make" line in aa is built from Prop_Hub_Model.
						case "Propeller":
							if (ro_info.Prop_Make != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Prop Make: " + ro_info.Prop_Make);
							if (ro_info.Prop_Hub_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Hub Make: " + ro_info.Prop_Hub_Model);
							if (ro_info.Prop_Hub_SerialNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Hub Serial: " + ro_info.Prop_Hub_SerialNumber);
							if (ro_info.Prop_Blade_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Blade Model: " + ro_info.Prop_Blade_Model);

							FilterForRO(ref part_illustration, "A/C Year", ro_info.AC_Year);
							FilterForRO(ref part_illustration, "A/C Make", ro_info.AC_Make);
							FilterForRO(ref part_illustration, "A/C Model", ro_info.AC_Model);
							FilterForRO(ref part_illustration, "Reg. Number", ro_info.AC_RegNumber);
							FilterForRO(ref part_illustration, "Prop Make", ro_info.Prop_Make);
							FilterForRO(ref part_illustration, "Hub Model", ro_info.Prop_Hub_Model);
							FilterForRO(ref part_illustration, "Hub Serial", ro_info.Prop_Hub_SerialNumber);
							FilterForRO(ref part_illustration, "Prop Revision", ro_info.Prop_Revision);
							FilterForRO(ref part_illustration, "Blade Model", ro_info.Prop_Blade_Model);
							FilterForRO(ref part_illustration, "Blade Serial 1", ro_info.Prop_Blade_Serial1);
							FilterForRO(ref part_illustration, "Blade Serial 2", ro_info.Prop_Blade_Serial2);
							FilterForRO(ref part_illustration, "Blade Serial 3", ro_info.Prop_Blade_Serial3);
							FilterForRO(ref part_illustration, "Blade Serial 4", ro_info.Prop_Blade_Serial4);
							FilterForRO(ref part_illustration, "Blade Serial 5", ro_info.Prop_Blade_Serial5);
							FilterForRO(ref part_illustration, "Blade Serial 6", ro_info.Prop_Blade_Serial6);
							break;
						// Governor orders reuse the propeller make, hub model, hub serial and
						// revision fields under governor labels.
						case "Governor":
							if (ro_info.Prop_Make != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Gov Make: " + ro_info.Prop_Make);
							if (ro_info.Prop_Hub_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Gov Model: " + ro_info.Prop_Hub_Model);
							if (ro_info.Prop_Hub_SerialNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Gov Serial: " + ro_info.Prop_Hub_SerialNumber);

							FilterForRO(ref part_illustration, "A/C Year", ro_info.AC_Year);
							FilterForRO(ref part_illustration, "A/C Make", ro_info.AC_Make);
							FilterForRO(ref part_illustration, "A/C Model", ro_info.AC_Model);
							FilterForRO(ref part_illustration, "Reg. Number", ro_info.AC_RegNumber);
							FilterForRO(ref part_illustration, "Gov Make", ro_info.Prop_Make);
							FilterForRO(ref part_illustration, "Gov Model", ro_info.Prop_Hub_Model);
							FilterForRO(ref part_illustration, "Gov Serial", ro_info.Prop_Hub_SerialNumber);
							FilterForRO(ref part_illustration, "Gov Revision", ro_info.Prop_Revision);
							break;
						// Cylinder orders list only cylinder data in part_illustration, with no
						// aircraft fields.
						case "Cylinder":
							if (ro_info.Cyl_Make != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Cylinder Make: " + ro_info.Cyl_Make);
							if (ro_info.Cyl_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Cylinder Model: " + ro_info.Cyl_Model);
							if (ro_info.Cyl_Revision != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Cylinder Revision: " + ro_info.Cyl_Revision);
							if (ro_info.Warranty_Date != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Warranty Date: " + ro_info.Warranty_Date);

							FilterForRO(ref part_illustration, "Make", ro_info.Cyl_Make);
							FilterForRO(ref part_illustration, "Model", ro_info.Cyl_Model);
							FilterForRO(ref part_illustration, "Revision No", ro_info.Cyl_Revision);
							FilterForRO(ref part_illustration, "Cyl. Serial 1", ro_info.Cyl_Serial1);
							FilterForRO(ref part_illustration, "Cyl. Serial 2", ro_info.Cyl_Serial2);
							FilterForRO(ref part_illustration, "Cyl. Serial 3", ro_info.Cyl_Serial3);
							FilterForRO(ref part_illustration, "Cyl. Serial 4", ro_info.Cyl_Serial4);
							FilterForRO(ref part_illustration, "Cyl. Serial 5", ro_info.Cyl_Serial5);
							FilterForRO(ref part_illustration, "Cyl. Serial 6", ro_info.Cyl_Serial6);
							break;
						case "Accessory":
							if (ro_info.Accessory_Unit != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Accessory Unit: " + ro_info.Accessory_Unit);
							if (ro_info.Accessory_Manufacturer != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Accessory Manufacturer: " + ro_info.Accessory_Manufacturer);
							if (ro_info.Accessory_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Accessory Model: " + ro_info.Accessory_Model);
							if (ro_info.Accessory_PartNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Accessory Part Number: " + ro_info.Accessory_PartNumber);
							if (ro_info.Accessory_SerialNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Accessory Serial: " + ro_info.Accessory_SerialNumber);

							FilterForRO(ref part_illustration, "Unit", ro_info.Accessory_Unit);
							FilterForRO(ref part_illustration, "Manufacturer", ro_info.Accessory_Manufacturer);
							FilterForRO(ref part_illustration, "Model/Type", ro_info.Accessory_Model);
							FilterForRO(ref part_illustration, "Part No.", ro_info.Accessory_PartNumber);
							FilterForRO(ref part_illustration, "Revision", ro_info.Accessory_Revision);
							FilterForRO(ref part_illustration, "Serial No.", ro_info.Accessory_SerialNumber);
							break;
						default:
							if (ro_info.Accessory_Unit != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, ro_info.RepairOrder_Type + " Unit: " + ro_info.Accessory_Unit);
							if (ro_info.Accessory_Manufacturer != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, ro_info.RepairOrder_Type + " Manufacturer: " + ro_info.Accessory_Manufacturer);
							if (ro_info.Accessory_Model != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, ro_info.RepairOrder_Type + " Model: " + ro_info.Accessory_Model);
							if (ro_info.Accessory_PartNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, ro_info.RepairOrder_Type + " Part Number: " + ro_info.Accessory_PartNumber);
							if (ro_info.Accessory_SerialNumber != "") aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, ro_info.RepairOrder_Type + " Serial: " + ro_info.Accessory_SerialNumber);

							FilterForRO(ref part_illustration, "Unit", ro_info.Accessory_Unit);
							FilterForRO(ref part_illustration, "Manufacturer", ro_info.Accessory_Manufacturer);
							FilterForRO(ref part_illustration, "Model/Type", ro_info.Accessory_Model);
							FilterForRO(ref part_illustration, "Part No.", ro_info.Accessory_PartNumber);
							FilterForRO(ref part_illustration, "Revision", ro_info.Accessory_Revision);
							FilterForRO(ref part_illustration, "Serial No.", ro_info.Accessory_SerialNumber);
							break;
					}


					// The nested if is the whole body of this if. The aircraft registration is
					// added only for Engine, Governor, Propeller and Accessory orders, never for
					// Cylinder or the default branch.
					if (ro_info.AC_RegNumber != "")

						if (ro_info.RepairOrder_Type == "Engine" ||
							ro_info.RepairOrder_Type == "Governor" ||
							ro_info.RepairOrder_Type == "Propeller" ||
							ro_info.RepairOrder_Type == "Accessory")
						{
							aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "A/C Reg. No: " + ro_info.AC_RegNumber);
						}

					// Removes the separator left after the last piece, when present.
					part_illustration = CalvaTia.Formatting.Formatting.TrimLastCharactersIfExist(part_illustration, ", ");

					// The final approval note is appended to the same line as the filtered pieces,
					// not on a new line.
					if (ro_info.Final_Approval != "")
						part_illustration = CalvaTia.Formatting.Formatting.AddToLine(part_illustration, " (Final Approval By: " + ro_info.Final_Approval + " on " + ro_info.Final_Approve_Date + ")");

					// The W/O or P/O number goes into aa, so it appears wherever aa is spliced
					// into the address blocks.
					if (ro_info.WorkOrder_Number != "")
						aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "W/O or P/O No.: " + ro_info.WorkOrder_Number);

					// Add ship method so you know if you ship it w/ ups/fedex etc
					if (myOv.RO_Ship_Method != "")
					{
						// A ship date, when present, is added to the ship-method line after a
						// space, in the form "Ship Method: Ground (<ship date>)". Without a ship
						// method the date is not shown at all.
						aa = CalvaTia.Formatting.Formatting.AddLineToString(aa, "Ship Method: " + myOv.RO_Ship_Method);
						if (myOv.RO_Ship_Date != "")
							aa = CalvaTia.Formatting.Formatting.AddToLine(aa, " (" + myOv.RO_Ship_Date + ")", " ");
					}
				}
			}

			// owner stays empty for repair orders. For work orders it holds the registered owner
			// names, cleared when they equal the bill-to name so the same name is not printed
			// twice. It feeds the motorcycle "Owner" line and the "A/C Owner" line of the envelope
			// block.
			string owner = "";
			// *** MARKER FOR LOOKING UP CUSTOMER INFO
			if (myOv.Is_RepairOrder == false)
			{
				owner = LanraRel.Records.Customers.Aircraft.IsActualOwner_GetNames(myOv.ConnString, myOv.RegNumber);

				if (owner == CustomerName) owner = "";
			}

			// Warranty branch. Nothing here is written unless the warranty-for-work-order record
			// is found. In that case the customer_id column gets that record's key, while the
			// "Customer ID" text comes from the warranty record's Customer_ID.
			if (this.IsWarrantyInvoice == true)
			{
				string cust_id = "";
				Warranty warr = new Warranty(this.dbString, "");
				warr.Load(WarrantyName);
				if (warr.Customer_ID != "")
					cust_id = warr.Customer_ID;
				warr.DisposeEverything();
				warr = null;

				// Three blocks are built from this record: address_info, envelope_address
				// (warranty name, contact and address) and envelope_topright (ids, unit lines,
				// sales rep and created date).
				Warranty_ForWO warr_wo = new Warranty_ForWO(this.dbString, "");
				warr_wo.Load(myOv.PrimaryKey, WarrantyName);
				if (warr_wo.DidFindRecord == true)
				{
					dr["customer_id"] = warr_wo.PrimaryKey;
					if (cust_id != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Customer ID: " + cust_id);

					if (this.IsMotorCycle == true)
					{
						if (owner != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Owner: " + owner);
						else if (owner != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "A/C Owner: " + owner);
					}

					// contact
					if (warr_wo.Contact != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Contact: " + warr_wo.Contact);

					// The address comes from the myWarr field, not from the warr object loaded
					// above, which was already disposed.
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", myWarr.Address, myWarr.Address2, "", myWarr.City, myWarr.State, myWarr.Zip, myWarr.Country, myWarr.Country_Show));

					if (warr_wo.Phone != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, warr_wo.Phone);

					// The unit description lines are spliced in after the contact details,
					// followed by the primary customer's name.
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, aa);

					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Customer: " + myOv.PrimaryCustomer);

					// tax_id is looked up by warranty name and is used both for the column and for
					// the text lines of two blocks.
					string tax_id = Warranty.Get_TaxID(this.dbString, WarrantyName);
					dr["tax_id"] = tax_id;
					if (tax_id != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Tax ID: " + tax_id);

					// lead sales rep
					if (myOptions.WO_Invoice_ShowStatusLeadSalesRep == true)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, GetStatusSalesRepLead_Line());

					try
					{
						// An unparsable created date throws inside the try and only that line is
						// left out.
						if (myOptions.WO_Invoice_Show_DateCreated == true)
							if (myOv.Date_Created != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Created on: " + DateTime.Parse(myOv.Date_Created).ToShortDateString());
					}
					catch (Exception) { }

					try
					{
						if (myOptions.WO_Invoice_Show_DateCompleted == true)
							if (myOv.Date_Completed != "" && myOv.Date_Completed != null)
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Completed on: " + DateTime.Parse(myOv.Date_Completed).ToShortDateString());
					}
					catch (Exception) { }

					// these are all now redundant with what is above, but it wont hurt to leave it there
					dr["customer_name"] = WarrantyName;
					dr["address_info"] = ae;

					// ae is rebuilt from scratch for the envelope address. The first assignment is
					// overwritten immediately by the warranty name.
					ae = "";
					ae = WarrantyName;
					if (warr_wo.Contact != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, warr_wo.Contact);
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", this.myWarr.Address, this.myWarr.Address2, "", this.myWarr.City, this.myWarr.State, this.myWarr.Zip, this.myWarr.Country, this.myWarr.Country_Show));
					dr["envelope_address"] = ae;

					// The envelope top-right block repeats the ids and unit lines but has no
					// completed-date line.
					ae = "";
					if (cust_id != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Customer ID: " + cust_id);

					if (tax_id != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Tax ID: " + tax_id);

					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, aa);

					// lead sales rep
					if (myOptions.WO_Invoice_ShowStatusLeadSalesRep == true)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, GetStatusSalesRepLead_Line());

					try
					{
						if (myOptions.WO_Invoice_Show_DateCreated == true)
							if (myOv.Date_Created != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Created on: " + DateTime.Parse(myOv.Date_Created).ToShortDateString());
					}
					catch (Exception) { }

					dr["envelope_topright"] = ae;
				}
			}
			else
			{
				// Customer Address Info
				LanraRel.Records.Customers.Customer customer_info = new LanraRel.Records.Customers.Customer(this.dbString, this.strUserName);
				customer_info.Load(CustomerName);
				if (customer_info.DidFindRecord == true)
				{
					dr["customer_id"] = customer_info.PrimaryKey;

					if (this.IsMotorCycle == true)
					{
						if (owner != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Owner: " + owner);
						else if (owner != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "A/C Owner: " + owner);
					}

					// account is for RO
					if (customer_info.AccountNumber != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Account: " + customer_info.AccountNumber);

					// in AR, OTC resale number is needed
					string cust_otc_resale = "";
					// if the option is set, try to get the OTC resale number, if its nothing, dont include it at all (empty)
					if (myOptions.WORO_Show_OTCResaleNumber == true)
					{
						// The resale line is added only when the option is on and the lookup
						// returns a non-empty value. The value is also kept for the Name2 case
						// below.
						cust_otc_resale = LanraRel.Records.Customers.Customer.GetOTCResaleForCustomer(this.dbString, customer_info.PrimaryKey);
						if (cust_otc_resale != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Resale No.: " + cust_otc_resale);
					}

					string ship_to_address = "";
					string bill_to_address = "";

					// Address modes: 0 is a work order. 1 is a repair order showing only the
					// billing address. 2 is "Only Shipping Address", where the shipping address is
					// also used as the billing address. 3 is "Show Billing & Shipping" with a
					// non-empty ship-to. A "Show Billing & Shipping" order with an empty ship-to
					// stays in mode 1.
					int which_shipping_address = 0;

					// LoadRecord the repair order shipping address if needed
					if (this.myOv.Is_RepairOrder == true)
					{
						which_shipping_address = 1;

						// ******* MARKER FOR LOADING RO
						RO_Info ro_info = new RO_Info(this.dbString, "");
						ro_info.Load(myOv.PrimaryKey);

						if (ro_info.Print_Address_ToDisplay == "Only Shipping Address")
						{
							which_shipping_address = 2;
							ship_to_address = ro_info.Print_Address_ShipTo;
							bill_to_address = ship_to_address;
						}
						else if (ro_info.Print_Address_ToDisplay == "Show Billing & Shipping" && ro_info.Print_Address_ShipTo != "")
						{
							which_shipping_address = 3;
							ship_to_address = ro_info.Print_Address_ShipTo;
							bill_to_address = CalvaTia.Formatting.Formatting.AddLineToString("", CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", customer_info.Address, customer_info.Address2, "", customer_info.City, customer_info.State, customer_info.Zip, customer_info.Country, customer_info.Use_country));
						}

						// When Name2 is shown, ae is replaced by Name2 and the resale line is
						// re-added, so the Account line added earlier does not appear in this
						// block.
						if (customer_info.Show_name2 == true)
						{
							ae = customer_info.Name2;
							if (cust_otc_resale != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Resale No.: " + cust_otc_resale);
						}

						// Mode 2 prints contact details, then the "(Ship to)" label and the
						// shipping address. The customer's own address is not printed here.
						if (which_shipping_address == 2)
						{
							// contact
							if (customer_info.Get_OnePhoneNumber != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Get_OnePhoneNumber);

							if (customer_info.Email != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Email);
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "(Ship to)");
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, ship_to_address);
						}
						else
						{
							// The "(Bill to)" label is only written in mode 3, and mode 3 then
							// adds the labelled shipping address after the contact lines.
							if (which_shipping_address == 3) ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "(Bill to)");
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", customer_info.Address, customer_info.Address2, "", customer_info.City, customer_info.State, customer_info.Zip, customer_info.Country, customer_info.Use_country));

							// In mode 1, bill_to_address is still empty at this point, so it is
							// filled from the customer record for the envelope.
							if (bill_to_address == "")
								bill_to_address = CalvaTia.Formatting.Formatting.AddLineToString("", CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", customer_info.Address, customer_info.Address2, "", customer_info.City, customer_info.State, customer_info.Zip, customer_info.Country, customer_info.Use_country));

							// contact
							if (customer_info.Get_OnePhoneNumber != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Get_OnePhoneNumber);

							if (customer_info.Email != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Email);

							if (which_shipping_address == 3)
							{
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "(Ship to)");
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, ship_to_address);
							}
						}
					}
					else
					{
						// Work orders reload the latest address before formatting, and use the
						// same text for both ship-to and bill-to.
						customer_info.LoadLatestAddressInfo();

						ship_to_address = CalvaTia.Formatting.Formatting.MakeFullAddressInfo("", customer_info.Address, customer_info.Address2, "", customer_info.City, customer_info.State, customer_info.Zip, customer_info.Country, customer_info.Use_country);
						bill_to_address = ship_to_address;

						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, ship_to_address);
						// contact
						if (customer_info.Get_OnePhoneNumber != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Get_OnePhoneNumber);

						if (customer_info.Email != "")
							ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Email);
					}

					// cust po
					if (myOv.Customer_PO != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Customer P/O: " + myOv.Customer_PO);

					// The unit lines come after the customer P/O and before the terms.
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, aa);

					// terms
					if (myOv.Terms != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Terms: " + myOv.Terms);


					dr["customer_name"] = CustomerName;
					// Repair orders already placed Name2 at the start of ae above, so only work
					// orders prepend it here.
					if ((customer_info.Show_name2 == true) && (customer_info.Name2 != "") && (myOv.Is_RepairOrder == false))
						ae = customer_info.Name2 + "\r\n" + ae;

					// The tax id line is joined with a plain newline. A renamed tax label is used
					// when set, for example Rename_Tax "VAT" gives "VAT ID: 123".
					if (customer_info.TaxID != "")
					{
						dr["tax_id"] = customer_info.TaxID;
						if (myOptions.Rename_Tax != "")
							ae = ae + "\r\n" + myOptions.Rename_Tax + " ID: " + customer_info.TaxID;
						else
							ae = ae + "\r\nTax ID: " + customer_info.TaxID;
					}

					// lead sales rep
					if (myOptions.WO_Invoice_ShowStatusLeadSalesRep == true)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, GetStatusSalesRepLead_Line());

					try
					{
						if (myOptions.WO_Invoice_Show_DateCreated == true)
							if (myOv.Date_Created != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Created on: " + DateTime.Parse(myOv.Date_Created).ToShortDateString());
					}
					catch (Exception) { }

					try
					{
						// Both the empty-string check and the null check guard the parse. Any
						// parse failure is swallowed.
						if (myOptions.WO_Invoice_Show_DateCompleted == true)
							if (myOv.Date_Completed != "" && myOv.Date_Completed != null)
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Completed on: " + DateTime.Parse(myOv.Date_Completed).ToShortDateString());
					}
					catch (Exception) { }

					dr["address_info"] = ae;

					// The envelope address is the customer name, then Name2 when shown and
					// non-empty, then the billing address. In mode 2 that billing address is the
					// shipping address.
					bill_to_address = CustomerName + "\r\n" + (((customer_info.Show_name2 == true) && (customer_info.Name2 != "")) ? customer_info.Name2 + "\r\n" : "") + bill_to_address;
					dr["envelope_address"] = bill_to_address;

					// The envelope top-right block is built in a fixed order: phone, email, owner,
					// account, P/O, terms, tax id, unit lines, sales rep, created date.
					ae = "";

					// contact
					if (customer_info.Get_OnePhoneNumber != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Get_OnePhoneNumber);

					if (customer_info.Email != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, customer_info.Email);

					if (owner != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "A/C Owner: " + owner);

					if (customer_info.AccountNumber != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Account: " + customer_info.AccountNumber);
					if (myOv.Customer_PO != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Customer P/O: " + myOv.Customer_PO);
					if (myOv.Terms != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Terms: " + myOv.Terms);

					if (customer_info.TaxID != "")
					{
						dr["tax_id"] = customer_info.TaxID;
						if (myOptions.Rename_Tax != "")
							ae = ae + "\r\n" + myOptions.Rename_Tax + " ID: " + customer_info.TaxID;
						else
							ae = ae + "\r\nTax ID: " + customer_info.TaxID;
					}

					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, aa);

					// lead sales rep
					if (myOptions.WO_Invoice_ShowStatusLeadSalesRep == true)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, GetStatusSalesRepLead_Line());

					try
					{
						if (myOptions.WO_Invoice_Show_DateCreated == true)
							if (myOv.Date_Created != "")
								ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Created on: " + DateTime.Parse(myOv.Date_Created).ToShortDateString());
					}
					catch (Exception) { }
					dr["envelope_topright"] = ae;
				}
				customer_info.DisposeEverything();
				customer_info = null;
			}

			dr["customer_po"] = myOv.Customer_PO;
			// translate_to drives the disclaimer and misc-notes translation below. An empty value
			// means no translation.
			dr["translate_to"] = LanraRel.Records.Customers.Customer.GetTranslateTo(dbString, CustomerName);

			dr["hide_add_charges"] = false;
			// On warranty invoices, customer_name holds the warranty name, so this comparison is
			// false and the add-on charges are hidden. The same happens when the customer lookup
			// failed and the column kept its default.
			if (dr["customer_name"].ToString() == myOv.PrimaryCustomer)
				dr["is_primary_billto"] = true;
			else
			{
				dr["is_primary_billto"] = false;
				dr["hide_add_charges"] = true;
			}

			// Pitot static, invoice adjustment and rejected-items invoices always hide the add-on
			// charges, whatever the bill-to.
			if (this.IsPitotStatic == true || this.IsRejectedItemsOnly == true || this.IsInvoiceAdjustment == true) dr["hide_add_charges"] = true;

			//
			// make sure new overhaul discount works correctly
			//
			if (myOv.Labor_Discount_Flat > 0 && myOv.Labor_Discount_Use == false)
			{
				totLaborShop = Math.Round(totLaborShop - myOv.Labor_Discount_Flat, 2);
				totTaxLabor = Math.Round(totTaxLabor - myOv.Labor_Discount_Flat, 2);
			}
			if (myOv.Parts_Discount_Flat > 0 && myOv.Parts_Discount_Use == false)
			{
				totPartsShop = Math.Round(totPartsShop - myOv.Parts_Discount_Flat, 2);
				totTaxParts = Math.Round(totTaxParts - myOv.Parts_Discount_Flat, 2);
			}

			// Only the parts totals are rounded here; the labor totals are used as they stand.
			totPartsShop = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(totPartsShop);
			totPartsOSR = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(totPartsOSR);

			dr["labor"] = totLaborShop + totLaborOSR;
			dr["labor_justshop"] = totLaborShop;
			dr["labor_justosr"] = totLaborOSR;
			dr["labor_justosr_cost"] = totLaborOSR_Cost;

			// This column combines outside labor and outside parts, each taken from its own
			// running total.
			dr["osr_laborparts"] = totLaborOSR + totPartsOSR;

			dr["parts"] = totPartsShop + totPartsOSR;
			dr["parts_justshop"] = totPartsShop;
			dr["parts_justshop_cost"] = totPartsShop_Cost;

			// A zero sell total or cost gives 0 instead of dividing by zero. With sell 150 and
			// cost 100, the no-markup formula gives 150/100 - 1 = 0.5, and the other formula gives
			// 1 - 100/150 = 0.33.
			if (totPartsShop == 0 || totPartsShop_Cost == 0)
				dr["parts_justshop_profitmargin"] = 0;
			else
				if (myOv.No_Markup_Formula == true)
				dr["parts_justshop_profitmargin"] = Math.Round((totPartsShop / totPartsShop_Cost) - 1, 2); // (Sell Price / Total Cost) - 1
			else
				dr["parts_justshop_profitmargin"] = Math.Round(1 - (totPartsShop_Cost / totPartsShop), 2); // 1 - (Total Cost / Sell Price)

			dr["parts_justosr"] = totPartsOSR;
			dr["parts_justosr_cost"] = totPartsOSR_Cost;

			dr["parts_justshop_profit"] = totPartsShop - totPartsShop_Cost;
			dr["parts_justosr_profit"] = totPartsOSR - totPartsOSR_Cost;

			dr["ship_in"] = totShipIn;
			dr["ship_out"] = totShipOut;
			// ship_total is later subtracted from the profit when bDoNotIncludeShippingInProfit is
			// set.
			dr["ship_total"] = totShipIn + totShipOut;

			// internal "cost" info
			dr["labor_justshop_cost"] = Get_TotalLaborCost(dbString, myOv.PrimaryKey, CustomerName, WarrantyName);

			// Add/Charges amounts.. so taxes can be figured

			if (this.IsPitotStatic == false && this.IsInvoiceAdjustment == false && this.IsRejectedItemsOnly == false)
			{
				// Add-on charges apply to a non-warranty primary customer, or to a non-warranty
				// estimate that either shows all items or is broken down for the primary customer.
				// In every other case the charge columns and add_charges_total keep their
				// defaults.
				if (((this.IsPrimaryCustomer == true) && (this.IsWarrantyInvoice == false)) || ((this.IsEstimate == true) && (this.IsWarrantyInvoice == false) && (this.bShowAllItems == true)) ||
					(((this.IsEstimate == true) && (this.IsWarrantyInvoice == false) && (this.bShowAllItems == false) && (this.BreakDown_CustomerName == myOv.PrimaryCustomer))))
				{
					if (myOv.Pilot_Services_Use == true) dr["pilot"] = myOv.Pilot_Services_Amount;
					//  calculates automatically, based on number of tires
					if (myOv.Tire_Use == true)
					{
						// For example, 15 per tire with 4 tires gives 60. tire_number is recorded
						// next to it.
						dr["tire"] = myOv.Tire_Amount_PerTire * myOv.Tire_Number;
						dr["tire_number"] = myOv.Tire_Number;
					}

					if (myOv.EPA_Use == true)
					{
						// Twin aircraft pay the single EPA or oil amount twice, for example 25
						// becomes 50.
						if (myOv.EPA_Twin == true)
							dr["epa"] = myOv.EPA_Single_Amount * 2;
						else
							dr["epa"] = myOv.EPA_Single_Amount;
					}

					if (myOv.Oil_Use == true)
					{
						if (myOv.Oil_Twin == true)
							dr["oil_analysis"] = myOv.Oil_Single_Amount * 2;
						else
							dr["oil_analysis"] = myOv.Oil_Single_Amount;
					}

					if (myOv.Fuel_Charge == true)
						dr["fuel"] = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(myOv.Fuel_Gallon_Number * myOv.Fuel_Gallon_Price);


					if (myOv.Misc_Charges_Use == true) dr["misc"] = myOv.Misc_Charges_Amount;

					// Markers for shop supplies
					//
					// add the supplies - *** AND weve already got the labor calculated shop-side!
					if (myOv.Shop_Supplies_Use == true)
					{
						// **Marker for shop supplies
						if (myOv.Shop_Supplies_Method == "Manual")
							dr["supplies"] = myOv.Shop_Supplies_Number;
						else if (myOv.Shop_Supplies_Percentage_Method == "Use Standard %")
							dr["supplies"] = (totLaborShop + nonPrimaryShopLabor) * myOv.Shop_Supplies_Number;
						else if (myOv.Shop_Supplies_Percentage_Method == "Use Dual Rate %")
						{
							// Dual rate splits the base at the breakoff. For example, a base of
							// 1500, breakoff 1000, below rate 0.05 and above rate 0.03 give
							// 1000×0.05 + 500×0.03 = 65. At or below the breakoff, the whole base
							// uses the below rate.
							if ((totLaborShop + nonPrimaryShopLabor) > myOv.Shop_Supplies_Percent_Breakoff)
							{
								double difference = (totLaborShop + nonPrimaryShopLabor) - myOv.Shop_Supplies_Percent_Breakoff;
								double under_part = myOv.Shop_Supplies_Percent_Breakoff;
								
								double amt_above = Math.Round(myOv.Shop_Supplies_Percent_Above * difference, 4);
								double amt_below = Math.Round(myOv.Shop_Supplies_Percent_Below * under_part, 4);
								dr["supplies"] = amt_above + amt_below;
							}
							else
								dr["supplies"] = (totLaborShop + nonPrimaryShopLabor) * myOv.Shop_Supplies_Percent_Below;
						}
						else
						{
							// Any other method applies a single rate to the whole base, chosen by
							// the breakoff. For example, 1500 over 1000 at 0.03 gives 45.
							if ((totLaborShop + nonPrimaryShopLabor) > myOv.Shop_Supplies_Percent_Breakoff)
								dr["supplies"] = (totLaborShop + nonPrimaryShopLabor) * myOv.Shop_Supplies_Percent_Above;
							else
								dr["supplies"] = (totLaborShop + nonPrimaryShopLabor) * myOv.Shop_Supplies_Percent_Below;
						}
						// The supplies amount is rounded to cents before it is summed, taxed and
						// shown.
						dr["supplies"] = Math.Round(Convert.ToDouble(dr["supplies"]), 2);
					}

					// All seven charge columns are added and the sum is rounded. Charges that were
					// not enabled still hold their defaults from the first pass.
					dr["add_charges_total"] = (double)dr["pilot"] + (double)dr["tire"] + (double)dr["epa"] + (double)dr["oil_analysis"] +
						(double)dr["fuel"] + (double)dr["misc"] + (double)dr["supplies"];
					dr["add_charges_total"] = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(Convert.ToDouble(dr["add_charges_total"]));
				}
			}

			
			
			if (this.IsWarrantyInvoice == false)
			{
				// Estimates showing all items take the whole deposit, and breakdown estimates take
				// the deposit for BreakDown_CustomerName. Invoices take the deposit for
				// CustomerName. Warranty invoices leave the deposit at its default.
				if (this.IsEstimate && this.bShowAllItems == true)
					dr["deposit"] = Overview.GetDepositAmount(dbString, myOv.PrimaryKey);
				else if (this.IsEstimate && this.bShowAllItems == false)
					dr["deposit"] = Overview.GetDepositAmount(dbString, myOv.PrimaryKey, this.BreakDown_CustomerName);
				else
					dr["deposit"] = Overview.GetDepositAmount(dbString, myOv.PrimaryKey, CustomerName);
			}

			if (this.IsPitotStatic == true || this.IsInvoiceAdjustment == true || this.IsRejectedItemsOnly == true)
				dr["deposit"] = 0;

			// Taxes
			double extra_taxes_amt = 0;

			// The tax accumulators are class fields, so they are cleared here before the per-item
			// tax calls build them up for this row.
			totTaxableAmount = 0;
			tax = 0;
			tax_breakdown = "";
			tax_breakdown_final = "";
			tax_items = "";

			if ((this.IsWarrantyInvoice == false))
			{
				if (myOv.Taxable == true)
				{
					// epa_rename is a class field, so the default label set here stays for later
					// calls.
					if (epa_rename == "")
						epa_rename = "EPA Charge";

					// Calculate the taxes on each item, if tax is needed on that item
					CalculateTaxForItem(myOv.Tax_EPACharge, epa_rename, (double)dr["epa"]);
					CalculateTaxForItem(myOv.Tax_Fuel, "Fuel", (double)dr["fuel"]);
					CalculateTaxForItem(myOv.Tax_Labor, "Shop Labor", totTaxLabor);
					CalculateTaxForItem(myOv.Tax_Labor_OSR, "OSR Labor", totTaxLabor_OSR);
					CalculateTaxForItem(myOv.Tax_MiscCharges, "Misc. Charges", (double)dr["misc"]);
					CalculateTaxForItem(myOv.Tax_OilAnalysis, "Oil Analysis", (double)dr["oil_analysis"]);
					CalculateTaxForItem(myOv.Tax_Parts, "Shop Parts", totTaxParts);
					CalculateTaxForItem(myOv.Tax_Parts_OSR, "OSR Parts", totTaxParts_OSR);
					CalculateTaxForItem(myOv.Tax_PilotServices, "Pilot Services", (double)dr["pilot"]);
					CalculateTaxForItem(myOv.Tax_ShipIn, "Shipping In", totTaxShipIn);
					CalculateTaxForItem(myOv.Tax_ShipOut, "Shipping Out", totTaxShipOut);
					CalculateTaxForItem(myOv.Tax_ShopSupplies, "Shop Supplies", (double)dr["supplies"]);
					CalculateTaxForItem(myOv.Tax_TireDisposal, "Tire Disposal", (double)dr["tire"]);
					CalculateTaxForItem(myOv.Tax_Credit_Use, "Tax Credit", myOv.Tax_Credit_Amount);

					// ok, this has to go AFTER the totTaxableAmount has been calculated - this will add the extra taxes
					// on if needed
					extra_taxes_amt = GetCalculatedTax_ForExtraTaxes(dr, et_items_tbl, false);

					// The final sales tax uses the work order's method, rate, below and above
					// rates and breakoff, applied to the total taxable amount gathered by the item
					// calls.
					tax = LanraRel.Config.Tax.FigureOutActualTax(
						totTaxableAmount,
						myOv.Tax_Method,
						myOv.Tax_Rate,
						myOv.Tax_Below,
						myOv.Tax_Above,
						myOv.Tax_Breakoff);
				}
				else
				{
					// this has to go AFTER the totTaxableAmount has been calculated - this will add the extr taxes on
					// for non-taxable items
					extra_taxes_amt = GetCalculatedTax_ForExtraTaxes(dr, et_items_tbl, true);
				}
			}
			else
			{
				// for warranty invoices., use the tax here
				if (myWarr.Taxable == true)
				{
					// Taxable warranty invoices tax only labor, parts and shipping. Each item's
					// taxable flag still comes from the work order, while the rate and method come
					// from the warranty.
					CalculateTaxForItem(myOv.Tax_Labor, "Shop Labor", totTaxLabor);
					CalculateTaxForItem(myOv.Tax_Labor_OSR, "OSR Labor", totTaxLabor_OSR);
					CalculateTaxForItem(myOv.Tax_Parts, "Shop Parts", totTaxParts);
					CalculateTaxForItem(myOv.Tax_Parts_OSR, "OSR Parts", totTaxParts_OSR);
					CalculateTaxForItem(myOv.Tax_ShipIn, "Shipping In", totTaxShipIn);
					CalculateTaxForItem(myOv.Tax_ShipOut, "Shipping Out", totTaxShipOut);

					// ok, this has to go AFTER the totTaxableAmount has been calculated - this will add the extra taxes
					// on if needed
					extra_taxes_amt = GetCalculatedTax_ForExtraTaxes(dr, et_items_tbl, false);

					tax = LanraRel.Config.Tax.FigureOutActualTax(
						totTaxableAmount,
						myWarr.Tax_Method,
						myWarr.Tax_Rate,
						myWarr.Tax_Below,
						myWarr.Tax_Above,
						myWarr.Tax_Breakoff);
				}
			}

			// tax figured by the accounting software overrides
			if (gp_use == true) tax = gp_tax;

			// *** MARKER TO ADD ET BREAKDOWN
			DataRow xt_row = et_items_tbl.NewRow();
			// The breakdown row's columns are name, amount and rate. Inserting at index 0 puts
			// Sales Tax first, ahead of the extra taxes.
			xt_row[0] = "Sales Tax";
			xt_row[1] = tax;
			xt_row[2] = myOv.Tax_Rate;
			et_items_tbl.Rows.InsertAt(xt_row, 0);


			tax_breakdown_final = "";

			// The final breakdown is only built when at least one extra tax exists. Each line
			// reads name, optional rate and amount, for example "Sales Tax (7.00%): 35.00"; the
			// exact percent format depends on the culture.
			if (et_items_tbl.Rows.Count > 1)
			{
				for (int z = 0; z < et_items_tbl.Rows.Count; z++)
					// tax (percentage) item: amount
					tax_breakdown_final = CalvaTia.Formatting.Formatting.AddLineToString(tax_breakdown_final,
						et_items_tbl.Rows[z][0].ToString() +
						(myOptions.Invoices_ShowTaxPercentage ? " (" + Convert.ToDouble(et_items_tbl.Rows[z][2]).ToString("p2") + ")" : "") + ": " +
						Convert.ToDouble(et_items_tbl.Rows[z][1].ToString()).ToString("n2")
						, false);
			}

			LanraRel.Config.Tax.FormatTaxAsPercentage(tax_rate);
			// The rate is shown in the tax label only when percentages are enabled, the work order
			// is taxable and there are no extra-tax rows. With a renamed tax the label is the new
			// name, otherwise "Tax". A rate of 0.075 shows as about 7.50% with the "p" format, or
			// as FormatTaxAsPercentage returns when the special format is on.
			if (myOptions.Rename_Tax != "" && myOptions.Invoices_ShowTaxPercentage && myOv.Taxable && et_items_tbl.Rows.Count <= 1)
			{
				string addthis = tax_rate.ToString("p");
				if (myOptions.TaxPercent_SpecialFormat)
					addthis = LanraRel.Config.Tax.FormatTaxAsPercentage(tax_rate);
				dr["tax_wording"] = myOptions.Rename_Tax + " (" + addthis + ")";
			}
			else if (myOptions.Rename_Tax != "")
				dr["tax_wording"] = myOptions.Rename_Tax;
			else if (myOptions.Invoices_ShowTaxPercentage && myOv.Taxable && et_items_tbl.Rows.Count <= 1)
			{
				string addthis = tax_rate.ToString("p");
				if (myOptions.TaxPercent_SpecialFormat)
					addthis = LanraRel.Config.Tax.FormatTaxAsPercentage(tax_rate);
				dr["tax_wording"] = "Tax (" + addthis + ")";
			}
			else
				dr["tax_wording"] = "";

			// Now combine the normal tax with the extra taxes (if any)
			tax = tax + extra_taxes_amt;

			// for warranty invoices that are primary customer billed, add the amount to the tax
			if (this.IsPrimaryCustomer == true)
			{
				// tax on primary customer pays warr.
				tax = tax + tax_warranty_amount;
				// The warranty tax amount is always added for a primary customer, but the
				// breakdown text and the item label are only added when it is positive.
				if (tax_warranty_amount > 0)
				{
					tax_breakdown = CalvaTia.Formatting.Formatting.AddLineToString(tax_breakdown, "---\r\nFrom Warranty Items:\r\n" + tax_warranty_breakdown);
					tax_items = CalvaTia.Formatting.Formatting.AddToLine(tax_items, "Tax From Warranty Items", ", ");
				}
			}

			if (gp_use == true)
			{
				// The accounting override replaces the whole tax again, dropping the extra taxes
				// and the warranty tax added above, and clears the taxed-items text.
				tax = gp_tax;
				tax_items = "";
				tax_breakdown = "**Tax calculated in accounting software**";
			}
			// The tax is stored before the warranty adjustment below can set it to zero, so the
			// amount is still available afterwards.
			dr["tax_before_warr_adjust"] = tax;
			if (this.IsWarrantyInvoice == true && myWarr.Tax_BillCustomer == true)
			{
				// When the warranty bills its tax to the customer, this invoice shows zero tax.
				// Clearing the table also leaves taxed_info_xml without any tax rows.
				tax = 0;
				dr["tax"] = 0;
				if (myOptions.Rename_Tax != "")
					dr["taxed_items"] = "(Primary Customer Pays " + myOptions.Rename_Tax + ")";
				else
					dr["taxed_items"] = "(Primary Customer Pays Tax)";
				dr["taxed_breakdown"] = "";
				dr["taxed_breakdown_final"] = "";

				// clear out the tax info for xml exporting too
				et_items_tbl.Clear();
			}
			else
			{
				dr["tax"] = tax;
				dr["taxed_items"] = tax_items;
				dr["taxed_breakdown"] = tax_breakdown;
				dr["taxed_breakdown_final"] = tax_breakdown_final;
			}

			//'****
			//'* Calculate total of estimate in default currency, and if needed, in the
			//'* the currency for the CUSTOMER - which might be different from the default currency
			//'*
			//'* the warranty might specify a currency that is different from default currency

			int default_currency_id = LanraRel.Config.Currency_Default.GetDefault_LCID(this.dbString);
			string default_currency = LanraRel.Config.Currency_Default.GetDefault(this.dbString);

			dr["tax_default_currency_lcid"] = default_currency_id;
			// Only warranty invoices that keep their own tax, with the default-currency option on,
			// convert the tax from the invoice currency to the default currency, and only when
			// their LCIDs differ. Every other case copies tax unchanged.
			if (this.IsWarrantyInvoice == true && myWarr.Tax_BillCustomer == false)
			{
				if (LanraRel.Config.Options_All.WO__Invoice_DefaultCurrencyForTax(this.dbString) == true)
				{
					// for warranty invoices, shown the TAX amount in the USD if default currency is used
					if (default_currency_id != currency_ID)
						dr["tax_default_currency"] = ConvertCurrency(tax, currency_Name, default_currency);
					else
						dr["tax_default_currency"] = tax;
				}
				else
					dr["tax_default_currency"] = tax;
			}
			else
				dr["tax_default_currency"] = tax;

			// add up tax amount, and these 4 amounts - that's the total amount for the customer
			dr["amount_due_before_deposit"] = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(totLaborOSR + totLaborShop + totPartsOSR + totPartsShop + totShipIn + totShipOut + (double)dr["add_charges_total"] + tax);
			dr["amount_due_before_deposit_before_tax"] = CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(totLaborOSR + totLaborShop + totPartsOSR + totPartsShop + totShipIn + totShipOut + (double)dr["add_charges_total"]);

			// subtract deposit and that's what's left
			dr["amount_due_after_deposit"] = (double)dr["amount_due_before_deposit"] - CalvaTia.Math.PricingCalcs.RoundAvoidingBankersCrap(Convert.ToDouble(dr["deposit"]));

			// Discount Calcs
			ae = "";

			// **********************************************
			// figure out discounts here
			// *********************************************
			if (myOv.Labor_Discount_Use == true || myOv.Labor_Discount_Flat > 0)
			{
				amt = 0;

				// A percentage discount saves the difference between shop labor before and after
				// the discount. A flat discount saves the flat amount. The "%" wording only
				// appears when no flat amount is set.
				if (myOv.Labor_Discount_Use == true)
					amt = totLaborShop_BeforeDiscount - totLaborShop;
				else
					amt = myOv.Labor_Discount_Flat;

				dr["discount_amount_labor"] = amt;

				if (myOv.Labor_Discount_Flat > 0)
					ae = "Reflects labor discount, saving " + amt.ToString("c");
				else
					ae = "Reflects " + myOv.Labor_Discount.ToString("p") + " labor discount, saving " + amt.ToString("c");
			}

			if (myOv.Parts_Discount_Use == true || myOv.Parts_Discount_Flat > 0)
			{
				amt = 0;

				// The parts discount works like the labor one. Its text goes on a new line after
				// any labor line.
				if (myOv.Parts_Discount_Use == true)
					amt = totPartsShop_BeforeDiscount - totPartsShop;
				else
					amt = amt + myOv.Parts_Discount_Flat;

				dr["discount_amount_parts"] = amt;

				if (myOv.Parts_Discount_Flat > 0)
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Reflects parts discount, saving " + amt.ToString("c"));
				else
					ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Reflects " + myOv.Parts_Discount.ToString("p") + " parts discount, saving " + amt.ToString("c"));
			}

			// discount_text is only filled when the option is on. The amounts in
			// discount_amount_labor and discount_amount_parts are written either way.
			if (myOptions.WO_Invoice_Show_CustomerDiscountAmount)
				dr["discount_text"] = ae;

			// total hours worked line for estimates is actual hrs
			if (this.IsEstimate == true)
				amt = totLaborShop_Hours;
			else
				amt = totLaborShop_Hours;

			// The hours come from totLaborShop_Hours for both estimates and invoices.
			dr["total_hours_worked"] = amt;

			if (this.IsEstimate == true)
			{
				// Estimates show a sentence with the estimated hours unless every hour figure is
				// hidden.
				if (myOptions.WO_Estimate_HideAllHours == true)
					dr["total_hours_worked_text"] = "";
				else
					dr["total_hours_worked_text"] = "It will take an estimated " + amt.ToString("n") + " hours to complete the necessary work.";
			}
			else
			{
				if (myOptions.WO_Invoice_ShowHoursWorked == true && myOptions.WO_Invoice_HideAllHours == false)
					dr["total_hours_worked_text"] = amt.ToString("n") + " hours were needed to complete this " + myOv.Wording_WO_or_RO;
				else
					dr["total_hours_worked_text"] = "";

				// The overtime sentence is appended on a new line only when hours are shown on the
				// invoice, overtime is not hidden and the overtime hours are above zero.
				if ((HideOvertime == false) && (myOptions.WO_Invoice_ShowHoursWorked == true) && (myOptions.WO_Invoice_HideAllHours == false) && (totTotalHrs_Overtime > 0))
					dr["total_hours_worked_text"] = dr["total_hours_worked_text"] + "\r\n" + totTotalHrs_Overtime.ToString("n") + " of the " + amt.ToString("n") + " hours worked were overtime.";
			}

			// this is run during the invoice process, and sticks on the estimate amt if the option, so they can
			// use it as the detailer
			if (myOptions.WO_Invoice_Show_EstimateTotal == true && this.IsEstimate == false)
			{
				// A separate EstimateInvoice runs the estimate for the same work order, and its
				// first Vert_Totals row supplies the estimated total. Any failure is swallowed,
				// and the estimate columns keep their defaults.
				EstimateInvoice reportEst = new EstimateInvoice(this.dbString, this.strUserName, this.locType);
				
				try
				{
					DataSet ds = reportEst.CalculateEstimate(myOv.PrimaryKey);
					amt = (double)ds.Tables["Vert_Totals"].Rows[0]["amount_due_before_deposit"];
					dr["estimate_amount"] = amt;
					dr["estimate_amount_text"] = "The estimated total was " + amt.ToString("c");
				}
				catch(Exception)
				{ }
			}

			// Show time schedule for customers ONLY
			if ((this.IsEstimate == false && myOptions.WO_Invoice_Show_Technician_NamesOnly == false && myOptions.WO_Invoice_HideAllHours == false) || IsExport == true)
				dr["tech_summary"] = Service.GetTechnicianTimeInfo(this.dbString, myOv.PrimaryKey, 0, 32000, false);
			else
				dr["tech_summary"] = "";


			//'*** Set up text messages at bottom of page
			string locinfo_used_comp_name = myOv.CompanyName;
			// The forced company name is used for the instructions only when the location keeps
			// separate instructions for a second division. Otherwise the work order's company name
			// is used.
			if ((this.bForceCompanyName == true) && (LanraRel.Config.Options.SecondCompanyDivision__UseSeparateInstructions(this.dbString, myOv.LocationID) == true))
			{
				locinfo_used_comp_name = this.sForceCompanyName;
			}

			bool bOverrideTranslatedDisclaimer = false;

			LanraRel.Config.Instructions locinfo = new LanraRel.Config.Instructions(this.dbString, "", myOv.LocationID, locinfo_used_comp_name);
			locinfo.Load();

			// Estimates: work orders without repair-order disclaimers use the quote or estimate
			// text. Otherwise a regular or empty disclaimer choice picks the repair-order quote or
			// work-order estimate text. A named disclaimer is looked up and blocks translation.
			if (this.IsEstimate == true)
			{
				// use repair order stuff here..
				if ((myOv.Is_RepairOrder == false) && (myOptions.WO_UseRODisclaimers == false))
				{
					if (myOv.Is_Quote == true) ae = locinfo.WorkOrder_Quote_Estimate;
					else ae = locinfo.WorkOrder_Estimate;
				}
				else
				{
					if (myOv.Invoice_Disclaimer == "Use Regular Disclaimer" || myOv.Invoice_Disclaimer == "")
					{
						if (myOv.Is_RepairOrder == true)
							ae = locinfo.RepairOrder_Quote;
						else
							ae = locinfo.WorkOrder_Estimate;
					}
					else
					{
						// ok, it wasnt regular disc., so use what was passed
						ae = LanraRel.Config.RO_Disclaimers.GetActualStatement(this.dbString, myOv.LocationID, myOv.Invoice_Disclaimer);
						bOverrideTranslatedDisclaimer = true;
					}
				}
			}
			else
			{
				ae = "";
				// Invoices follow the same choice, but warranty invoices always use the warranty
				// text. A regular disclaimer on a repair order uses the location's default
				// repair-order statement.
				if (this.IsWarrantyInvoice == true)
					ae = locinfo.WorkOrder_Warranty;
				else
				{
					// use repair order stuff here..
					if ((myOv.Is_RepairOrder == false) && (myOptions.WO_UseRODisclaimers == false))
					{
						ae = locinfo.WorkOrder_Invoice;
					}
					else
					{
						if (myOv.Invoice_Disclaimer == "Use Regular Disclaimer" || myOv.Invoice_Disclaimer == "")
						{
							// if a repair order, use the default repair order statement
							if (myOv.Is_RepairOrder == false)
								ae = locinfo.WorkOrder_Invoice;
							else
							{
								ae = locinfo.Get_RepairOrderDisclaimer(LanraRel.Config.Instructions.GetDefault_ROStatement(this.dbString, myOv.LocationID));
							}
						}
						else
						{
							ae = locinfo.Get_RepairOrderDisclaimer(myOv.Invoice_Disclaimer);
							bOverrideTranslatedDisclaimer = true;
						}
					}
				}

				// Pitot static invoices put their info and release text in front of whatever
				// disclaimer was chosen.
				if (IsPitotStatic == true) ae = locinfo.PitotStatic_Info + "\r\n\r\nRELEASE:\r\n" + locinfo.PitotStatic_Disclaimer + "\r\n\r\nIMPORTANT INFORMATION:" + ae;
			}

			// The markup date is the completion date when one is set, otherwise today.
			string date_to_use = DateTime.Now.ToShortDateString();

			if (myOv.Date_Completed != "")
				date_to_use = myOv.Date_Completed;

			// A translated disclaimer replaces the chosen text only when a language is set, no
			// named disclaimer was picked and the translation is non-empty.
			if (dr["translate_to"].ToString() != "" && bOverrideTranslatedDisclaimer == false)
			{
				string translate_name = "W/O Customer Estimate Disclaimer";

				if (this.IsEstimate == false)
					translate_name = "W/O Customer Invoice Disclaimer";

				// translate the disclaimer text if needed - also know here we are dealing with work orders
				string translated_text = LanraRel.Reports.Translate.Setup_Disclaimer_Load(this.dbString, dr["translate_to"].ToString(), translate_name);

				if (translated_text != "")
					ae = translated_text;
			}

			// The markup pass fills in the company name, which is the forced name when
			// bForceCompanyName is set, plus the suffixed number, the registration, the
			// repair-order and quote flags and the date.
			if (bForceCompanyName)
				dr["disclaimer"] = LanraRel.Config.Instructions.AfterMarkupTranslation(this.dbString, this.locType, myOv.LocationID, sForceCompanyName, ae, myOv.WorkOrderNumber + multiple_customer, myOv.RegNumber, "", myOv.Is_RepairOrder, myOv.Is_Quote, date_to_use);
			else
				dr["disclaimer"] = LanraRel.Config.Instructions.AfterMarkupTranslation(this.dbString, this.locType, myOv.LocationID, myOv.CompanyName, ae, myOv.WorkOrderNumber + multiple_customer, myOv.RegNumber, "", myOv.Is_RepairOrder, myOv.Is_Quote, date_to_use);

			dr["disclaimer"] = LanraRel.Config.Instructions.AfterMarkupTranslation_CurrencyOnly(this.dbString, dr["disclaimer"].ToString(), myOv.Currency_Override, date_to_use);

			if (dr["disclaimer"].ToString().IndexOf("[*BankInfo*]") != -1)
			{
				if (myOv.Currency_Override != "" || currency_Name != "")
				{
					// The bank info follows the invoice currency, or the work order's override
					// when that is empty. With neither currency set, or no bank info found, the
					// placeholder is removed.
					string bank_info = LanraRel.Config.Currency.BankInfo_Get(this.dbString, (currency_Name == "" ? myOv.Currency_Override : currency_Name));
					if (bank_info == "")
						dr["disclaimer"] = dr["disclaimer"].ToString().Replace("[*BankInfo*]", "");
					else
						dr["disclaimer"] = dr["disclaimer"].ToString().Replace("[*BankInfo*]", bank_info);
				}
				else
					dr["disclaimer"] = dr["disclaimer"].ToString().Replace("[*BankInfo*]", "");
			}

			if ((myOv.Is_RepairOrder == false) && (myOv.RegNumber != ""))
			{

				// The aircraft is loaded only when a make, model or year token is present. If the
				// record is not found, the tokens stay in the text.
				if ((dr["disclaimer"].ToString().IndexOf("[*Make*]") != -1) || (dr["disclaimer"].ToString().IndexOf("[*Model*]") != -1) || (dr["disclaimer"].ToString().IndexOf("[*Year*]") != -1))
				{
					// ******** MARKER LOAD AIRCRAFT FOR FILTER STATEMENT
					Aircraft ac_load = new Aircraft(this.dbString, this.strUserName);
					ac_load.Load(myOv.RegNumber);
					if (ac_load.DidFindRecord == true)
						dr["disclaimer"] = dr["disclaimer"].ToString().Replace("[*Make*]", ac_load.AircraftMake).Replace("[*Model*]", ac_load.AircraftModel).Replace("[*Year*]", ac_load.AircraftYear);
					ac_load.DisposeEverything();
					ac_load = null;
				}
			}

			if (myOv.Is_RepairOrder == true)
			{
				// The repair-order component summary goes at the top of the disclaimer, separated
				// by a blank line.
				if (part_illustration != "")
					dr["disclaimer"] = part_illustration + "\r\n\r\n" + dr["disclaimer"].ToString();
			}

			string more_text_details = "MISC. CHARGES NOTES:\r\n";

			// Only the header is translated; the notes themselves are inserted as written.
			if (dr["translate_to"].ToString() != "")
				more_text_details = LanraRel.Reports.Translate.ConvertTextToLanguage(this.dbString, dr["translate_to"].ToString(), more_text_details);

			// Misc notes go above everything else on non-warranty invoices. The option adds two
			// extra blank lines before the disclaimer.
			if (myOv.Misc_Charges_Notes != "" && this.IsWarrantyInvoice == false)
				dr["disclaimer"] = more_text_details + myOv.Misc_Charges_Notes + "\r\n" + (this.myOptions.WO_Invoice_ExtraSpacingAfterMiscChargeNotes == true ? "\r\n\r\n" : "") + dr["disclaimer"].ToString();

			// set up info box text
			ae = "";


			if (this.IsEstimate == true)
			{
				// The estimate info box holds the hours text, then optionally the taxed items and
				// the two tax breakdowns. The breakdowns are suppressed when money is hidden.
				ae = dr["total_hours_worked_text"].ToString();
				if (dr["taxed_items"].ToString() != "")
				{
					// should the list of taxed items be hidden at the bottom of the page
					if (myOptions.Tax_HideItemsOnBottomOfInvoice == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Taxed Items:\r\n" + dr["taxed_items"].ToString(), true);
				}

				if (myOptions.WO_Invoice_Show_TaxBreakdown == true)
				{
					if (dr["taxed_breakdown"].ToString() != "" && this.bDoNotShowMoney == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Tax Breakdown: (Before Calculated)\r\n" + dr["taxed_breakdown"].ToString(), true);
				}

				if (myOptions.WO_Invoice_Show_TaxBreakdown_Final == true)
				{
					if (dr["taxed_breakdown_final"].ToString() != "" && this.bDoNotShowMoney == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Final Tax Breakdown:\r\n" + dr["taxed_breakdown_final"].ToString(), true);
				}
			}
			else
			{
				ae = dr["total_hours_worked_text"].ToString();
				if (myOptions.WO_Invoice_Show_EstimateTotal == true || IsExport == true)
					if (this.bDoNotShowMoney == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, dr["estimate_amount_text"].ToString());

				// Invoices also get the estimate total and a "[*DEPARTBREAKDOWN*]" marker line. An
				// export forces the taxed items, the first breakdown and the technician summary to
				// appear even when their options are off.
				ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "[*DEPARTBREAKDOWN*]");

				if (dr["taxed_items"].ToString() != "")
					if (myOptions.Tax_HideItemsOnBottomOfInvoice == false || IsExport == true)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Taxed Items:\r\n" + dr["taxed_items"].ToString(), true);

				if (myOptions.WO_Invoice_Show_TaxBreakdown == true || IsExport == true)
				{
					if (dr["taxed_breakdown"].ToString() != "" && this.bDoNotShowMoney == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Tax Breakdown: (Before Calculated)\r\n" + dr["taxed_breakdown"].ToString(), true);
				}

				if (myOptions.WO_Invoice_Show_TaxBreakdown_Final == true)
				{
					if (dr["taxed_breakdown_final"].ToString() != "" && this.bDoNotShowMoney == false)
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Final Tax Breakdown:\r\n" + dr["taxed_breakdown_final"].ToString(), true);
				}

				if (myOptions.WO_Invoice_Show_TechnicianTimes == true || IsExport == true)
					if (dr["tech_summary"].ToString() != "")
						ae = CalvaTia.Formatting.Formatting.AddLineToString(ae, "Technician Summary:\r\n" + dr["tech_summary"].ToString(), true);
			}

			dr["info_box_text"] = ae;

			if (this.IsEstimate == true)
			{
				dr["credit_cards"] = LanraRel.Config.Options.GetCreditCardsForInvoice(this.dbString);
			}

			// delete the various text from the disclaimer and info boxes if its a pitot static invoice
			if (this.IsPitotStatic == true || this.IsInvoiceAdjustment == true || this.IsRejectedItemsOnly == true)
			{
				dr["discount_text"] = "";
				dr["tech_summary"] = "";
				dr["estimate_amount_text"] = "";
				dr["info_box_text"] = "";
			}

			dr["number_of_parts"] = this.number_of_parts;
			dr["show_caction_on_estimate"] = myOptions.WO_Estimate_ShowCorrectiveAction;


			// For example, an amount due of 893.45 less add-on charges 65, costs 500 and tax 58.45
			// gives a profit of 270. Shipping is also taken off when the flag is set.
			dr["invoice_totalcosts"] = Convert.ToDouble(dr["labor_justshop_cost"]) + Convert.ToDouble(dr["labor_justosr_cost"]) + Convert.ToDouble(dr["parts_justshop_cost"]) + Convert.ToDouble(dr["parts_justosr_cost"]);
			dr["invoice_totalprofit"] = Convert.ToDouble(dr["amount_due_before_deposit"]) - Convert.ToDouble(dr["add_charges_total"]) - Convert.ToDouble(dr["invoice_totalcosts"]) - Convert.ToDouble(dr["tax"]);
			if (this.bDoNotIncludeShippingInProfit == true)
				dr["invoice_totalprofit"] = Convert.ToDouble(dr["invoice_totalprofit"]) - Convert.ToDouble(dr["ship_total"]);

			// The tax table is attached to its own named DataSet so WriteXml produces a
			// self-contained document, with "TaxedInfo" as the element name.
			System.Data.DataSet xml_ds = new DataSet("TaxBreakdown");
			et_items_tbl.TableName = "TaxedInfo";
			xml_ds.Tables.Add(et_items_tbl);

			System.IO.StringWriter sw = new System.IO.StringWriter();
			xml_ds.WriteXml(sw);

			dr["taxed_info_xml"] = sw.ToString();
			sw.Close();

			// retrieve service
			DataSet xml_ds2 = new DataSet("TechGroupInfo");
			// A DataTable can belong to only one DataSet. Copying the returned table lets it be
			// added and renamed without touching the source table.
			DataTable tech_xml = Service.GetHoursWorked_ByGroup(this.dbString, myOv.PrimaryKey).Copy();
			tech_xml.TableName = "GroupingInfo";
			xml_ds2.Tables.Add(tech_xml);

			System.IO.StringWriter sw2 = new System.IO.StringWriter();
			xml_ds2.WriteXml(sw2);

			dr["tech_grouping_totals_xml"] = sw2.ToString();
			sw2.Close();



			dr["wo_type"] = myOv.WO_Type;

			// The county is only recorded when the location uses individual tax rates.
			if ((((LanraRel.Config.Tax.UsingIndividualTaxRates(this.dbString, myOv.LocationID)) == true)))
				dr["tax_county"] = LanraRel.Records.Customers.Customer.GetCountyForCustomer(this.dbString, CustomerName);
			else
				dr["tax_county"] = "";

			// Acct System Stuff for Export
			LanraRel.Config.Accounting.WO acct_wo = new LanraRel.Config.Accounting.WO(this.dbString);
			// The account numbers depend on the work order type and location, and are copied into
			// the row for the accounting export.
			acct_wo.Load(myOv.WO_Type, myOv.LocationID);

			dr["acct_shop_parts"] = acct_wo.ShopParts;
			dr["acct_shop_labor"] = acct_wo.Labor_Shop;
			dr["acct_outside_labor"] = acct_wo.Labor_Outside;
			dr["acct_outside_parts"] = acct_wo.Parts_Outside;
			dr["acct_shipin"] = acct_wo.ShipIn;
			dr["acct_shipout"] = acct_wo.ShipOut;
			dr["acct_epa"] = acct_wo.EPA_Charge;
			dr["acct_fuel"] = acct_wo.Fuel;
			dr["acct_misc"] = acct_wo.MiscCharges;
			dr["acct_oil"] = acct_wo.OilAnalysis;
			dr["acct_pilot"] = acct_wo.PilotServices;
			dr["acct_shop_supplies"] = acct_wo.ShopSupplies;
			dr["acct_tire"] = acct_wo.Tire;
			dr["acct_tax_account"] = acct_wo.TaxAccount;
			dr["acct_non_tax_account"] = acct_wo.NonTaxAccount;

			dr["acct_qb_use_ebisno"] = acct_wo.QB_UseEBisNumbers;
			dr["acct_qb_department"] = acct_wo.QB_DepartmentBreakdown;
			dr["acct_qb_parts_db"] = acct_wo.QB_Parts_DB;
			dr["acct_qb_parts_cr"] = acct_wo.QB_Parts_CR;
			dr["acct_qb_labor_cogs_account_db"] = acct_wo.QB_LaborCost_COGS_DB;
			dr["acct_qb_labor_cogs_account_cr"] = acct_wo.QB_LaborCost_COGS_CR;
			dr["acct_qb_labor_osr_cogs_account_db"] = acct_wo.QB_OSR_Labor_COGS_DB;
			dr["acct_qb_labor_osr_cogs_account_cr"] = acct_wo.QB_OSR_Labor_COGS_CR;
			dr["acct_qb_parts_osr_cogs_account_db"] = acct_wo.QB_OSR_Parts_COGS_DB;
			dr["acct_qb_parts_osr_cogs_account_cr"] = acct_wo.QB_OSR_Parts_COGS_CR;
			dr["acct_qb_warranty_cr_memo"] = acct_wo.QB_WarrantyIsCredit;
			dr["acct_qb_warranty_cr_acct_sub"] = acct_wo.QB_WarrantyIsCredit_Subtotal;
			dr["acct_qb_warranty_cr_acct_tax"] = acct_wo.QB_WarrantyIsCredit_Tax;

			dr["sales_rep"] = myOv.SalesPerson;
			dr["due_date"] = myOv.Date_Due;
			// The row joins the table only here, so an exception anywhere above leaves Vert_Totals
			// without a row for this call.
			dsFinal.Tables["Vert_Totals"].Rows.Add(dr); // "total_report_info"
		}
	}
}
