/*
 * Exposes one work order's fields, held in the first row of the first table of the dataset ds, as
 * typed properties, and adds wording helpers, a logbook category list and quote conversion. Most
 * getters return a default ("", 0 or false) when no table or row is loaded, and the numeric and
 * boolean ones turn a bad cast into that default. Most setters check the bWOIsLocked and IsLocked
 * flags and objSec.CanEdit before writing, then validate the value. Every setter marks IsDirty
 * after writing. ConvertFromQuote uses the numbering helpers, saves through SaveInfo, and then
 * calls a stored procedure to keep a copy of the quote.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

using LanraRel;
using LanraRel.Security;
using LanraRel.Config;
using LanraRel.Records.Customers;

namespace LanraRel.Records.WO
{
	public partial class Overview : EBisGeneral_Record
	{
		#region " class functions "

		// This is the fee charged for tire service
		// Tire Amount Per Tire
		public double Tire_Amount_PerTire
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tire_amount_per"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tire_amount_per"] = 0;
					return 0;
				}
			}
			// The checks run in a fixed order: bWOIsLocked (db700), then IsLocked (ui100), then
			// objSec.CanEdit (sec100), then the value check (ui102). The first one that fails
			// throws and the row is left unchanged. The write assumes Tables[0] already has a row,
			// because there is no empty-table guard here.
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (IsNumeric(value) == false) { throw new ApplicationException("ui102"); }

				ds.Tables[0].Rows[0]["tire_amount_per"] = value;
				IsDirty = true;
			}
		}
		// Determines if Tax Credit should be used when making out Logbook Entries/Invoice
		public bool Tax_Credit_Use
		{
			// Same default-and-repair pattern as the numeric getters. A DBNull column is rewritten
			// to false on first read.
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return false; }
					if (ds.Tables[0].Rows.Count == 0) { return false; }

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_credit_use"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tax_credit_use"] = false;
					return false;
				}
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				ds.Tables[0].Rows[0]["tax_credit_use"] = value;
				IsDirty = true;
			}
		}
		// This is the dollar amount of how much Tax Credit Use calculates out to
		public double Tax_Credit_Amount
		{
			// A DBNull column is replaced with 0 on read, as in Tire_Amount_PerTire. So after one
			// read of an empty value the row holds 0 rather than null.
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_credit_amount"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["tax_credit_amount"] = 0;
					return 0;
				}
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (IsNumeric(value) == false) { throw new ApplicationException("ui102"); }

				ds.Tables[0].Rows[0]["tax_credit_amount"] = value;
				IsDirty = true;
			}
		}
		// This is a notes pad of deposits for the service of this aircraft.
		public string Deposit_Notes
		{
			get
			{
				// DBNull.ToString gives an empty string, so text getters like this one need no
				// cast guard.
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["deposit_notes"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// The length check runs on the untrimmed value, so leading and trailing spaces
				// count toward the limit even though Trim removes them before storing.
				if (value.Length >= 1073741823) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["deposit_notes"] = value.Trim();
				IsDirty = true;
			}
		}

		/// <summary>
		/// Stamps date_created with the time from Service.GetCurrentDateTime for this LocationID.
		/// Unlike the Date_Created setter, it skips the lock and permission checks and does not set
		/// IsDirty; ConvertFromQuote relies on SaveInfo afterwards to persist it.
		/// </summary>
		private void ResetDateCreated()
		{
			ds.Tables[0].Rows[0]["date_created"] = Service.GetCurrentDateTime(dbString, LocationID);
		}

		// This is the date/time the work order was created
		public string Date_Created
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				// Reads through LoadSaveDate.GetDate on row 0, the same helper the other date
				// properties use. Writes go through LoadSaveDate.SetDate.
				return LoadSaveDate.GetDate(ds, 0, "date_created");
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "date_created", value);
				IsDirty = true;
			}
		}
		// This is the first date/time the service was completed
		public string Date_Completed_First
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "date_complete_first");
			}
			// This setter checks IsLocked and CanEdit but not bWOIsLocked. Completion dates can
			// therefore still change while the work-order lock flag is set, which is not true of
			// fields such as Date_Created.
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "date_complete_first", value);
				IsDirty = true;
			}
		}
		// This is the due by date for aircraft service
		public string Date_Due
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				// Builds the result from two helpers, the date part from GetDate and the time part
				// from GetTime on the same row, joined by one space.
				return (LoadSaveDate.GetDate(ds, 0, "due_by") + " " + LoadSaveDate.GetTime(ds.Tables[0].Rows[0], "due_by"));
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				// Unlike the other date setters, this one stores the raw string without going
				// through LoadSaveDate.SetDate. An empty string clears the column to DBNull.
				if (value != "")
				{
					ds.Tables[0].Rows[0]["due_by"] = value;
				}
				else
				{
					ds.Tables[0].Rows[0]["due_by"] = DBNull.Value;
				}
				IsDirty = true;
			}
		}

		// This is the last complete date
		public string Date_Completed
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "date_complete");
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "date_complete", value);
				IsDirty = true;
			}
		}
		// This is the date the Work Order was exported to Fin. Su.
		public string Export_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "export_date");
			}
			// No lock or permission checks at all. The export steps can stamp this date on a
			// locked work order.
			set
			{
				LoadSaveDate.SetDate(ds, 0, "export_date", value);
				IsDirty = true;
			}
		}
		// This is the date the Work Order was exported as a warranty claim to Fin. Su.
		public string Export_Warranty_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "export_warranty_date");
			}
			set
			{
				LoadSaveDate.SetDate(ds, 0, "export_warranty_date", value);
				IsDirty = true;
			}
		}

		// This is a string of disclaimer text that occurs in invoices
		public string Invoice_Disclaimer
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["invoice_disclaimer"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// Values of 50 characters or more are rejected, so 49 is the longest accepted. For
				// example, a 50-character disclaimer throws ui101.
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["invoice_disclaimer"] = value.Trim();
				IsDirty = true;
			}
		}

		// This is a string of logbooks selected
		public string LogBook_Selected
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["log_book_selected"].ToString();
			}
			set
			{
				// Editable under the work-order lock, since only IsLocked and CanEdit are checked.
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["log_book_selected"] = value.Trim();
				IsDirty = true;
			}
		}
		// This is the disclaimer of logbooks
		public string LogBook_Statement
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["log_book_disclaimer"].ToString();
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["log_book_disclaimer"] = value.Trim();
				IsDirty = true;
			}
		}
		// This is the date the logbooks were last printed
		public string LogBook_DateLastPrinted
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "logbook_lastdate");
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "logbook_lastdate", value);
				IsDirty = true;
			}
		}
		// This contains the profile name for which ACtime profile to check this Work Order against when calculating up to the logbook entries date
		public string LogBook_ACTime_Profile
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["logbook_actime_profile"].ToString();
			}
			set
			{
				// Uses > rather than >=, so exactly 100 characters is accepted. There are no lock
				// or permission checks, so the profile can change on a locked record.
				if (value.Length > 100) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["logbook_actime_profile"] = value.Trim();
				IsDirty = true;
			}
		}
		// This contains the profile name for which ACtime profile to check this Work Order against when calculating up to the invoice date
		public string EstimateInvoice_ACTime_Profile
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["estinv_actime_profile"].ToString();
			}
			set
			{
				if (value.Length > 100) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["estinv_actime_profile"] = value.Trim();
				IsDirty = true;
			}
		}

		// This function returns any logbook custom footer text which was set for this W/O
		public string LogBook_CustomFooterText
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["logbook_custom_footer"].ToString();
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// Limit is inclusive: 300 characters pass and 301 throw ui101.
				if (value.Length > 300) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["logbook_custom_footer"] = value.Trim();
				IsDirty = true;
			}
		}
		// This function returns the shippping method
		// UPS, FEDEX, ON PARTS, etc.
		public string RO_Ship_Method
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["ro_ship_method"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["ro_ship_method"] = value.Trim();
				IsDirty = true;
			}
		}
		// This is the date the shipment was shipped
		public string RO_Ship_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "ro_ship_date");
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "ro_ship_date", value);
				IsDirty = true;
			}
		}
		// This function returns the tracking number at UPS, FEDEX, etc.
		public string RO_Ship_TrackingNumber
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["ro_tracking_number"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// A value of 74 or more characters throws, so tracking numbers can be at most 73
				// characters before trimming.
				if (value.Length >= 74) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["ro_tracking_number"] = value.Trim();
				IsDirty = true;
			}
		}
		// This function returns the person whom is supposed to be called when the parts arrive
		public string RO_Ship_Attn
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["ro_attn"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// Uses > 50, so a 50-character attention name is accepted here while the
				// neighbouring text fields stop at 49.
				if (value.Length > 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["ro_attn"] = value.Trim();
				IsDirty = true;
			}
		}

		// This is the last modified date/time
		public DateTime Last_Modified
		{
			get
			{
				// Requires a loaded row with a non-null value. This getter has no empty-table
				// check and no cast catch, so an empty dataset or a DBNull value raises an
				// exception to the caller.
				return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
			}
			set
			{
				ds.Tables[0].Rows[0]["last_modified"] = value;
				IsDirty = true;
			}
		}
		// This is the user modifying the page
		public long Last_Modified_User
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }

					return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
				}
				catch (InvalidCastException)
				{
					// A DBNull user column is normalised to 0 in the row, as the other numeric
					// getters do.
					ds.Tables[0].Rows[0]["last_user"] = 0;
					return 0;
				}
			}
			set
			{
				// No lock or permission checks, so audit fields can be stamped even on locked
				// records.
				if (IsNumeric(value) == false) { throw new ApplicationException("ui102"); }

				ds.Tables[0].Rows[0]["last_user"] = value;
				IsDirty = true;
			}
		}
		// This is the program ID used when modifying the page
		public int Last_Modified_Program
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }

					return Convert.ToInt32(ds.Tables[0].Rows[0]["last_program"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["last_program"] = 0;
					return 0;
				}
			}
			set
			{
				if (IsNumeric(value) == false) { throw new ApplicationException("ui102"); }

				ds.Tables[0].Rows[0]["last_program"] = value;
				IsDirty = true;
			}
		}

		// This is the primary key of the database
		public long PrimaryKey
		{
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return 0; }
					if (ds.Tables[0].Rows.Count == 0) { return 0; }

					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				}
				catch (InvalidCastException)
				{
					// Returns 0 on a bad cast but, unlike the other getters, leaves the id column
					// untouched. There is no setter, so the key is read-only here.
					return 0;
				}
			}
		}
		/// <summary>
		/// Recomputes bWOIsLocked from the database through ShouldWorkOrderBeLocked using
		/// PrimaryKey. When no row is loaded, PrimaryKey is 0 and that 0 is what gets passed.
		/// Setters that check bWOIsLocked only see the result after this runs.
		/// </summary>
		public void UpdateIfWOLocked()
		{
			bWOIsLocked = ShouldWorkOrderBeLocked(dbString, PrimaryKey);
		}
		/// <summary>
		/// Returns the cached flag without querying again. Call UpdateIfWOLocked first when the
		/// current lock state matters.
		/// </summary>
		public bool Get_IsWOLocked
		{
			get
			{
				return bWOIsLocked;
			}
		}

		// USEFUL FUNCTIONS
		// These return wordings based upon if the Repair Order is a Work Order or Repair Order

		// This function returns the T.W.O. number name, either "Work Order" or "Repair Order"
		// Returns the T.W.O. Work or Repair Order 'number' name
		public string Wording_WO_or_RO
		{
			get
			{
				// Two flags give four labels. For example, Is_RepairOrder true and Is_Quote false
				// gives "Repair Order", and both false gives "Work Order".
				if (Is_RepairOrder == true)
				{
					if (Is_Quote == true)
					{
						return "Repair Order Quote";
					}
					else
					{
						return "Repair Order";
					}
				}
				else
				{
					if (Is_Quote == true)
					{
						return "Work Order Quote";
					}
					else
					{
						return "Work Order";
					}
				}
			}
		}
		// This function returns the T.W.O. number name, either "Work Order" or "Repair Order"
		// Returns the T.W.O. Work or Repair Order 'number' name abbrev
		public string Wording_WO_or_RO_Abbrev
		{
			// Same four-way choice as Wording_WO_or_RO, using the short forms "R/O" and "W/O".
			get
			{
				if (Is_RepairOrder == true)
				{
					if (Is_Quote == true)
					{
						return "R/O Quote";
					}
					else
					{
						return "R/O";
					}
				}
				else
				{
					if (Is_Quote == true)
					{
						return "W/O Quote";
					}
					else
					{
						return "W/O";
					}
				}
			}
		}
		// This puts together an array list of logbook categories for both work orders and repair orders
		public ArrayList List_LogBookCategories(bool AirframeOnEngine, bool IsMotorCycle, bool ShowAustraliaLBs)
		{
			// Returns a new list each call, built from three arguments and the class fields
			// bUseAD_SBCategory and bUseFloatCategory. Entries are added in a fixed order per
			// branch. AD comes first (after any Australia-specific entries) and SB and SID come
			// last when bUseAD_SBCategory is set.
			ArrayList a;
			a = new ArrayList();

			// IsMotorCycle is tested first, so it overrides Is_RepairOrder and the aircraft engine
			// type.
			if (IsMotorCycle == false)
			{
				if (Is_RepairOrder == false)
				{
					// Work orders look up the engine type for RegNumber in the database. The
					// switch compares the lowercased value, so "Twin" and "twin" both match.
					string typeOfEng = Aircraft.TypeOfEngine(dbString, RegNumber);
					switch (typeOfEng.ToLower())
					{
						case "helicopter":
							// The helicopter list has two numbered engines, no props, and no
							// Australia-specific entries even when ShowAustraliaLBs is true.
							if (bUseAD_SBCategory == true) { a.Add("AD"); }
							a.Add("Airframe");
							a.Add("Avionics");
							a.Add("Engine - #1");
							a.Add("Engine - #2");
							if (AirframeOnEngine == true)
							{
								a.Add("Engine - #1 (And Airframe)");
								a.Add("Engine - #2 (And Airframe)");
							}
							if (bUseFloatCategory == true) { a.Add("Float"); }
							if (bUseAD_SBCategory == true) { a.Add("SB"); }
							if (bUseAD_SBCategory == true) { a.Add("SID"); }
							break;
						case "twin":
							// Example with AirframeOnEngine true and all other flags false:
							// Airframe, Avionics, Engine - L, Engine - R, the two Engine (And
							// Airframe) entries, Prop - L, Prop - R and the two Prop (And
							// Airframe) entries, 10 in all.
							if (ShowAustraliaLBs == true)
							{
								a.Add("AMCL");
								a.Add("ARMCL");
								a.Add("EMCL - L");
								a.Add("EMCL - R");
								a.Add("NRADSIMCLA");
								a.Add("NRADSIMCLE - L");
								a.Add("NRADSIMCLE - R");
								a.Add("PMCL - L");
								a.Add("PMCL - R");
							}
							if (bUseAD_SBCategory == true) { a.Add("AD"); }
							a.Add("Airframe");
							a.Add("Avionics");
							a.Add("Engine - L");
							a.Add("Engine - R");
							if (AirframeOnEngine == true)
							{
								a.Add("Engine - L (And Airframe)");
								a.Add("Engine - R (And Airframe)");
							}
							if (bUseFloatCategory == true) { a.Add("Float"); }
							a.Add("Prop - L");
							a.Add("Prop - R");
							if (AirframeOnEngine == true)
							{
								a.Add("Prop - L (And Airframe)");
								a.Add("Prop - R (And Airframe)");
							}
							if (bUseAD_SBCategory == true) { a.Add("SB"); }
							if (bUseAD_SBCategory == true) { a.Add("SID"); }
							break;
						// Same layout as twin but with numbered sides. The Australia group lists
						// three engine entries and two prop entries.
						case "turbine":
							if (ShowAustraliaLBs == true)
							{
								a.Add("AMCL");
								a.Add("ARMCL");
								a.Add("EMCL - #1");
								a.Add("EMCL - #2");
								a.Add("EMCL - #3");
								a.Add("NRADSIMCLA");
								a.Add("NRADSIMCLE - #1");
								a.Add("NRADSIMCLE - #2");
								a.Add("NRADSIMCLE - #3");
								a.Add("PMCL - #1");
								a.Add("PMCL - #2");
							}
							if (bUseAD_SBCategory == true) { a.Add("AD"); }
							a.Add("Airframe");
							a.Add("Avionics");
							a.Add("Engine - #1");
							a.Add("Engine - #2");
							if (AirframeOnEngine == true)
							{
								a.Add("Engine - #1 (And Airframe)");
								a.Add("Engine - #2 (And Airframe)");
							}
							if (bUseFloatCategory == true) { a.Add("Float"); }
							a.Add("Prop - #1");
							a.Add("Prop - #2");
							if (AirframeOnEngine == true)
							{
								a.Add("Prop - #1 (And Airframe)");
								a.Add("Prop - #2 (And Airframe)");
							}
							if (bUseAD_SBCategory == true) { a.Add("SB"); }
							if (bUseAD_SBCategory == true) { a.Add("SID"); }
							break;
						// The jet list has three engines and adds APU, with no Float and no Prop
						// entries even when bUseFloatCategory is true.
						case "jet":
							if (ShowAustraliaLBs == true)
							{
								a.Add("AMCL");
								a.Add("ARMCL");
								a.Add("EMCL - #1");
								a.Add("EMCL - #2");
								a.Add("EMCL - #3");
								a.Add("NRADSIMCLA");
								a.Add("NRADSIMCLE - #1");
								a.Add("NRADSIMCLE - #2");
								a.Add("NRADSIMCLE - #3");
							}
							if (bUseAD_SBCategory == true) { a.Add("AD"); }
							a.Add("Airframe");
							a.Add("Avionics");
							a.Add("Engine - #1");
							a.Add("Engine - #2");
							a.Add("Engine - #3");
							if (AirframeOnEngine == true)
							{
								a.Add("Engine - #1 (And Airframe)");
								a.Add("Engine - #2 (And Airframe)");
								a.Add("Engine - #3 (And Airframe)");
							}
							a.Add("APU");
							if (bUseAD_SBCategory == true) { a.Add("SB"); }
							if (bUseAD_SBCategory == true) { a.Add("SID"); }
							break;
						// Any other engine type, including an unrecognised one, gets the
						// single-engine list without side or number suffixes.
						default:
							if (ShowAustraliaLBs == true)
							{
								a.Add("AMCL");
								a.Add("ARMCL");
								a.Add("EMCL");
								a.Add("NRADSIMCLA");
								a.Add("NRADSIMCLE");
								a.Add("PMCL");
							}
							if (bUseAD_SBCategory == true) { a.Add("AD"); }
							a.Add("Airframe");
							a.Add("Avionics");
							a.Add("Engine");
							if (AirframeOnEngine == true)
							{
								a.Add("Engine (And Airframe)");
							}
							if (bUseFloatCategory == true) { a.Add("Float"); }
							a.Add("Prop");
							if (AirframeOnEngine == true)
							{
								a.Add("Prop (And Airframe)");
							}
							if (bUseAD_SBCategory == true) { a.Add("SB"); }
							if (bUseAD_SBCategory == true) { a.Add("SID"); }
							break;
					}
				}
				else
				{
					// Repair orders skip the engine lookup and get a short fixed list: four
					// entries, or five when AirframeOnEngine is true.
					a.Add("Airframe");
					a.Add("Engine");
					if (AirframeOnEngine == true)
					{
						a.Add("Engine (And Airframe)");
					}
					a.Add("Governor");
					a.Add("Prop");
				}
			}
			else
			{
				// Motorcycles always get these five entries, whatever the other arguments are.
				a.Add("Custom");
				a.Add("Electrical");
				a.Add("Engine");
				a.Add("Maintenance");
				a.Add("Tire & Wheels");
			}
			return a;
		}

		// Determines if this work order has been sent for approval
		// This is true or false upon whether the work order has been
		// to an online session for approval of work.
		public bool OnlineApproval_Sent
		{
			// Same default-and-repair pattern: DBNull is rewritten to false when read.
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return false; }
					if (ds.Tables[0].Rows.Count == 0) { return false; }

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["sent_approval_online"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["sent_approval_online"] = false;
					return false;
				}
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				ds.Tables[0].Rows[0]["sent_approval_online"] = value;
				IsDirty = true;
			}
		}
		// The date the work order was sent off
		public string OnlineApproval_Sent_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "sent_approval_date");
			}
			set
			{
				// Like the other date setters here, this one skips the bWOIsLocked check.
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "sent_approval_date", value);
				IsDirty = true;
			}
		}
		// The username that generated the process for the work order
		public string OnlineApproval_Username
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["sent_approval_username"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				// Text is limited to 49 characters before trimming.
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["sent_approval_username"] = value.Trim();
				IsDirty = true;
			}
		}
		// The password that goes with the online approval of the work order
		public string OnlineApproval_Password
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["sent_approval_password"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["sent_approval_password"] = value.Trim();
				IsDirty = true;
			}
		}
		// This flag determines if the process was received back
		// from a person
		public bool OnlineApproval_ReceivedBack
		{
			// A DBNull received flag is rewritten to false when read, without marking the record
			// dirty.
			get
			{
				try
				{
					if (ds.Tables.Count == 0) { return false; }
					if (ds.Tables[0].Rows.Count == 0) { return false; }

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["sent_approval_received"]);
				}
				catch (InvalidCastException)
				{
					ds.Tables[0].Rows[0]["sent_approval_received"] = false;
					return false;
				}
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				ds.Tables[0].Rows[0]["sent_approval_received"] = value;
				IsDirty = true;
			}
		}
		// This defines the date the work order was received back
		public string OnlineApproval_ReceivedBack_Date
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return LoadSaveDate.GetDate(ds, 0, "sent_approval_received_date");
			}
			set
			{
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }

				LoadSaveDate.SetDate(ds, 0, "sent_approval_received_date", value);
				IsDirty = true;
			}
		}
		// This is the IP address of the messager that received back the order
		public string OnlineApproval_ReceivedBack_IPAddress
		{
			get
			{
				if (ds.Tables.Count == 0) { return ""; }
				if (ds.Tables[0].Rows.Count == 0) { return ""; }

				return ds.Tables[0].Rows[0]["sent_approval_received_ip"].ToString();
			}
			set
			{
				if (bWOIsLocked == true) { throw new ApplicationException("db700"); }
				if (IsLocked == true) { throw new ApplicationException("ui100"); }
				if (objSec.CanEdit == false) { throw new ApplicationException("sec100"); }
				if (value.Length >= 50) { throw new ApplicationException("ui101"); }

				ds.Tables[0].Rows[0]["sent_approval_received_ip"] = value.Trim();
				IsDirty = true;
			}
		}

		#endregion " class functions "

		/// <summary>
		/// Turns a quote into a numbered work or repair order in place. Nothing happens when
		/// Is_Quote is false.
		/// </summary>
		public void ConvertFromQuote()
		{
			if (Is_Quote == true)
			{
				// Uses the cached lock flag, then requires both create and edit rights. The first
				// failed check throws before any number is reserved.
				if (Get_IsWOLocked == true) { throw new ApplicationException("db700"); }
				if (CanCreate == false) { throw new ApplicationException("sec106"); }
				if (CanEdit == false) { throw new ApplicationException("sec100"); }

				string tmpNo = "";
				// Repair orders draw from their own sequence only when UseSeparateNumbersForRO is
				// true for this company and location. Otherwise they share the work-order
				// sequence.
				if (Is_RepairOrder == true && Numbers.UseSeparateNumbersForRO(dbString, CompanyName, LocationID) == true)
				{
					tmpNo = Numbers.GetNext_RepairOrder(dbString, CompanyName, LocationID);
				}
				else
				{
					tmpNo = Numbers.GetNext_WorkOrder(dbString, CompanyName, LocationID);
				}
				// The candidate number is passed through ValidateNextNumberBeforeCreate, tagged
				// with the matching order kind, and the returned value is the one used.
				tmpNo = Numbers.ValidateNextNumberBeforeCreate(dbString, LocationID, CompanyName, tmpNo, false, (Is_RepairOrder ? enumValidateNextNum.RepairOrder : enumValidateNextNum.WorkOrder));

				// The quote number must be copied into Service_Quote_Number before WorkOrderNumber
				// is overwritten. Reversing these lines would lose the quote number.
				Service_Quote_Number = WorkOrderNumber;
				WorkOrderNumber = tmpNo;

				// The converted order takes the conversion time as its creation date, and Is_Quote
				// is cleared before saving so the saved row is no longer a quote.
				ResetDateCreated();
				Is_Quote = false;
				// The record is saved before the copy is attempted. A later failure while keeping
				// the quote does not undo the conversion.
				SaveInfo();

				// Keep a copy of the original service quote
				try
				{
					// The row id and the current user are passed to WO_COPYASQUOTE. String_SP
					// returns a status string, and "OK" means success.
					SqlCommand myComm = new SqlCommand();
					myComm.Parameters.Add("@id", SqlDbType.BigInt, 8);
					myComm.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
					myComm.Parameters["@id"].Value = PrimaryKey;
					myComm.Parameters["@user_id"].Value = lngUserID;

					string strDo = AccessSP.String_SP(dbString, "WO_COPYASQUOTE", myComm);
					myComm.Dispose();
					myComm = null;

					// Any other status is reported through the ErrorKeepingQuote event when a
					// handler is attached. With no handler, the status is dropped.
					if (strDo != "OK")
					{
						if (ErrorKeepingQuote != null) { ErrorKeepingQuote(strDo); }
					}
				}
				catch (Exception ex)
				{
					// Exceptions are reported through ErrorKeepingQuote without a null check. If
					// no handler is attached, that call throws, and the inner catch rethrows an
					// ApplicationException carrying the original message.
					try
					{
						ErrorKeepingQuote("Error keeping copy of quote:\r\n" + ex.Message);
					}
					catch (Exception)
					{
						throw new ApplicationException("Error keeping copy of quote:\r\n" + ex.Message);
					}
				}
			}
		}
	}
}
