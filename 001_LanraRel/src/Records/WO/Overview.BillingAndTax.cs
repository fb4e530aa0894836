/*
 * Exposes the billing, discount, tax and record-type settings of a work order as properties over
 * the first row of the first table in the shared DataSet ds. Getters return an empty string, false
 * or 0 when that table or row is missing. Each getter that reads a bool or double column also
 * replaces a value that fails to convert with that default, writing it into the row itself.
 * Setters other than Status run the same guard chain before any value check: work-order lock, then
 * record lock, then objSec.CanEdit. They then write the row and set IsDirty. The
 * no-charge-shipping and special-rate setters also raise Changed_SpecialRate, and Status changes
 * go through UserChangedStatus instead of a direct column write.
 */
using System;

using LanraRel.Security;

using LanraRel.Records;
using LanraRel.Records.Customers;


namespace LanraRel.Records.WO
{
	public partial class Overview : EBisGeneral_Record
	{

		#region Public Properties

		/// <summary>
		/// Reads loc_id_accnt as text, so a DBNull column comes back as "" through ToString.
		/// </summary>
		public string AirportIdentifier
		{
			get
			{

				// Checking the table count before the row count lets an unloaded record be read
				// without an indexer exception. The same two-step guard opens every column getter
				// in this file.
				if (ds.Tables.Count == 0)
					return "";
				if (ds.Tables[0].Rows.Count == 0)
					return "";

				return ds.Tables[0].Rows[0]["loc_id_accnt"].ToString();
			}
			set
			{

				// The guard order decides which code is reported. bWOIsLocked gives db700 before
				// IsLocked gives ui100, and both come before the security check, so a locked
				// record never reaches value validation.
				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				// objSec is dereferenced directly here, so it must already be loaded; only the
				// Status setter loads it on demand.
				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				// Length is measured before Trim, so at most 4 characters pass. "ABCD" is
				// accepted, but "ABC  " (5 characters) is rejected even though it would be stored
				// as "ABC". A null value throws NullReferenceException at this check.
				if (value.Length >= 5)
					throw new ApplicationException("ui101");

				// Unlike the getter, the setter indexes row 0 without checking, so it throws when
				// no table or row is loaded.
				ds.Tables[0].Rows[0]["loc_id_accnt"] = value.Trim();

				// IsDirty is set even when the new value equals the stored one.
				IsDirty = true;
			}
		}

		/// <summary>
		/// Repair orders return "" without touching the database. Otherwise each call builds a new
		/// Aircraft on the shared connection string and loads it by RegNumber. Year 1978, make "X"
		/// and model "Y" give "1978 X Y", and empty parts still keep their separating spaces.
		/// </summary>
		public string Get_Aircraft_YearMakeModel()
		{

			if (Is_RepairOrder)
				return "";

			Aircraft aircraft = new Aircraft(EBisGeneral_Record.dbString, "");
			aircraft.Load(RegNumber);

			return aircraft.AircraftYear + " " + aircraft.AircraftMake + " " + aircraft.AircraftModel;

		}

		/// <summary>
		/// Loads the aircraft separately from Get_Aircraft_YearMakeModel, so a caller that needs
		/// both values triggers two loads.
		/// </summary>
		public string Get_Aircraft_Serial()
		{

			if (Is_RepairOrder)
				return "";

			Aircraft aircraft = new Aircraft(EBisGeneral_Record.dbString, "");
			aircraft.Load(RegNumber);

			return aircraft.Serial;

		}

		/// <summary>
		/// Read-only view of total_lock. Like the other flag getters, it treats a missing row as
		/// unlocked.
		/// </summary>
		public bool Is_TotallyLocked
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					// Convert.ToBoolean throws InvalidCastException for DBNull, which the catch
					// turns into false. A text value such as "yes" raises FormatException instead,
					// and this catch does not handle it.
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["total_lock"]);

				}
				catch (InvalidCastException icEx)
				{

					// The repaired false value is written without setting IsDirty, so the row
					// changes while the record does not report itself dirty.
					ds.Tables[0].Rows[0]["total_lock"] = false;
					return false;

				}
			}
		}

		/// <summary>
		/// is_ro controls whether the aircraft lookups return "" and is passed to
		/// LoadSecurityObject when Status loads security.
		/// </summary>
		public bool Is_RepairOrder
		{
			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_ro"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["is_ro"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				// The value is stored as given, so a record can be flagged as both repair order
				// and quote; nothing here clears is_quote.
				ds.Tables[0].Rows[0]["is_ro"] = value;

				IsDirty = true;

			}
		}

		public bool Is_Quote
		{
			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_quote"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["is_quote"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["is_quote"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Uses ordinal, case-sensitive string comparison, so changing "Open" to "open" counts as a
		/// status change.
		/// </summary>
		public bool Get_HasStatusChanged
		{
			get
			{

				if (Status != strOldStatus)
					return true;
				else
					return false;

			}
		}

		public string Status
		{
			get
			{

				if (ds.Tables.Count == 0)
					return "";
				if (ds.Tables[0].Rows.Count == 0)
					return "";

				return ds.Tables[0].Rows[0]["status"].ToString();
			}
			// Unlike the other setters, this one does not check bWOIsLocked. The status can still
			// change while IsLocked is false.
			set
			{

				if (IsLocked)
					throw new ApplicationException("ui100");


				// Security is loaded lazily only on this path, with the record type from
				// Is_RepairOrder. The security check below then sees a loaded objSec.
				if (objSec == null || bLoadedSecurity == false)
				{
					bLoadedSecurity = false; // don't forget to do this!
					LoadSecurityObject(Is_RepairOrder);
				}

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// At most 49 characters. The check runs before UserChangedStatus, so an overlong
				// value leaves the status untouched.
				if (value.Length >= 50)
					throw new ApplicationException("ui101");

				// The status column is written inside UserChangedStatus; this setter neither
				// writes the row nor sets IsDirty itself.
				UserChangedStatus(value);
			}
		}

		/// <summary>
		/// Looks up the status type on every call, using the current Status and the shared
		/// connection string. It then matches "Completed" exactly, case included.
		/// </summary>
		public bool IsStatusCompleted()
		{

			string status_type = LanraRel.Records.WO.Status.GetStatusType(EBisGeneral_Record.dbString, this.Status);

			if (status_type == "Completed")
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same lookup as IsStatusCompleted, matched against "Open". A status type that is neither
		/// returns false from both methods.
		/// </summary>
		public bool IsStatusOpen()
		{

			string status_type = LanraRel.Records.WO.Status.GetStatusType(EBisGeneral_Record.dbString, this.Status);

			if (status_type == "Open")
				return true;
			else
				return false;
		}


		public string Billing_Rate_Method
		{
			get
			{

				if (ds.Tables.Count == 0)
					return "";
				if (ds.Tables[0].Rows.Count == 0)
					return "";

				return ds.Tables[0].Rows[0]["billing_rate_method"].ToString();
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// Limit of 49 characters counted before trimming, so trailing blanks count toward
				// it.
				if (value.Length >= 50)
					throw new ApplicationException("ui101");

				ds.Tables[0].Rows[0]["billing_rate_method"] = value.Trim();

				IsDirty = true;
			}
		}

		public string Billing_Type
		{
			get
			{

				if (ds.Tables.Count == 0)
					return "";
				if (ds.Tables[0].Rows.Count == 0)
					return "";

				return ds.Tables[0].Rows[0]["billing_type"].ToString();
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// Same 49-character limit as Billing_Rate_Method, applied to the untrimmed value.
				if (value.Length >= 50)
					throw new ApplicationException("ui101");


				ds.Tables[0].Rows[0]["billing_type"] = value.Trim();

				IsDirty = true;
			}
		}

		/// <summary>
		/// Reads no_charge_shipping. A DBNull value is repaired to false, meaning shipping is
		/// charged.
		/// </summary>
		public bool Shipping_DoNotCharge
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_charge_shipping"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["no_charge_shipping"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				// The row is marked dirty before the Changed_SpecialRate callback runs. Any handler that
				// recalculates totals then already sees the new value and a dirty record.
				ds.Tables[0].Rows[0]["no_charge_shipping"] = value;

				IsDirty = true;

				// Changed_SpecialRate is optional. Only shipping and the special-rate settings notify it, so
				// changes to discounts or tax flags do not trigger it.
				if (this.Changed_SpecialRate != null)
					this.Changed_SpecialRate();


			}
		}

		/// <summary>
		/// On/off switch for SpecialRate. The rate value is stored separately and kept when this
		/// flag is turned off.
		/// </summary>
		public bool SpecialRate_Use
		{
			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_special_rate"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["use_special_rate"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["use_special_rate"] = value;

				IsDirty = true;

				// Switching the special rate on or off notifies Changed_SpecialRate, just like changing the rate
				// itself.
				if (this.Changed_SpecialRate != null)
					this.Changed_SpecialRate();

			}
		}

		/// <summary>
		/// Reads special_rate as a double. A DBNull value is repaired to 0 in the row without
		/// marking it dirty.
		/// </summary>
		public double SpecialRate
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["special_rate"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["special_rate"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				// The value has passed IsNumeric and is stored as given; no range check is made
				// here.
				ds.Tables[0].Rows[0]["special_rate"] = value;

				IsDirty = true;

				// The notification is raised even when the rate did not change.
				// SpecialRate_HasChanged compares against the loaded value instead.
				if (this.Changed_SpecialRate != null)
					this.Changed_SpecialRate();

			}
		}

		/// <summary>
		/// Compares with dLoadedSpecialRate using exact double equality. A value like 0.1 + 0.2
		/// stored over a loaded 0.3 counts as changed. With no row loaded, SpecialRate reads 0 and
		/// matches a loaded 0.
		/// </summary>
		public bool SpecialRate_HasChanged
		{
			get
			{
				if (dLoadedSpecialRate == SpecialRate)
					return false;
				else
					return true;
			}
		}

		/// <summary>
		/// Compares the current flag with bLoadedSpecialRateUse. Turning the flag off and back on
		/// before saving reports no change.
		/// </summary>
		public bool SpecialRateUse_HasChanged
		{
			get
			{
				if (bLoadedSpecialRateUse == SpecialRate_Use)
					return false;
				else
					return true;
			}
		}


		/// <summary>
		/// Reads billing_rate. A DBNull value becomes 0 in the row without setting IsDirty.
		/// </summary>
		public double Billing_Rate
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["billing_rate"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["billing_rate"] = 0;
					return 0;

				}


			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");

				// Stored without a range check and without raising Changed_SpecialRate, unlike the
				// special-rate setters.
				ds.Tables[0].Rows[0]["billing_rate"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tech_rate_esthr_rate, a rate column kept separately from Billing_Rate and edited
		/// by its own setter.
		/// </summary>
		public double TechRate_Estimated_BillingRate
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tech_rate_esthr_rate"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tech_rate_esthr_rate"] = 0;
					return 0;

				}


			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");

				ds.Tables[0].Rows[0]["tech_rate_esthr_rate"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads labor_discount_use. The flag is stored independently of Labor_Discount and
		/// Labor_Discount_Flat; this setter leaves both values in place.
		/// </summary>
		public bool Labor_Discount_Use
		{
			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["labor_discount_use"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["labor_discount_use"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["labor_discount_use"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads labor_discount. It is not combined here with Labor_Discount_Flat or checked
		/// against Labor_Discount_Use.
		/// </summary>
		public double Labor_Discount
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["labor_discount"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["labor_discount"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["labor_discount"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads use_dealer. A DBNull value is repaired to false.
		/// </summary>
		public bool Use_DealerPrices
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_dealer"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["use_dealer"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["use_dealer"] = value;

				IsDirty = true;

			}

		}

		/// <summary>
		/// Reads parts_discount_use, the flag paired with Parts_Discount and Parts_Discount_Flat;
		/// none of them is enforced against the others here.
		/// </summary>
		public bool Parts_Discount_Use
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_discount_use"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["parts_discount_use"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["parts_discount_use"] = value;

				IsDirty = true;

			}

		}

		public double Parts_Discount
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["parts_discount"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["parts_discount"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["parts_discount"] = value;

				IsDirty = true;

			}
		}


		/// <summary>
		/// The column name discount_parts_flat reverses the word order of the property name and
		/// must be matched exactly in queries.
		/// </summary>
		public double Parts_Discount_Flat
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["discount_parts_flat"]);
				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["discount_parts_flat"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");

				ds.Tables[0].Rows[0]["discount_parts_flat"] = value;

				IsDirty = true;

			}
		}


		/// <summary>
		/// Maps to discount_labor_flat, following the same reversed naming as the parts flat
		/// discount.
		/// </summary>
		public double Labor_Discount_Flat
		{
			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["discount_labor_flat"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["discount_labor_flat"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["discount_labor_flat"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads parts_discount_isovercost. This flag is kept separately from the parts discount
		/// amounts and is not checked against them here.
		/// </summary>
		public bool Parts_Discount_IsOverCost
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_discount_isovercost"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["parts_discount_isovercost"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				ds.Tables[0].Rows[0]["parts_discount_isovercost"] = value;

				IsDirty = true;

			}

		}


		/// <summary>
		/// Reads no_markup. Its setter follows the same guard chain as the other flags.
		/// </summary>
		public bool No_Markup_Formula
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_markup"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["no_markup"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["no_markup"] = value;

				IsDirty = true;

			}
		}


		/// <summary>
		/// Reads taxable. This class stores it independently of Tax_Labor, Tax_Parts and the
		/// shipping tax flags and does not combine them.
		/// </summary>
		public bool Taxable
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["taxable"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["taxable"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["taxable"] = value;

				IsDirty = true;

			}
		}



		public string Tax_Method
		{

			get
			{

				if (ds.Tables.Count == 0)
					return "";
				if (ds.Tables[0].Rows.Count == 0)
					return "";


				// A DBNull tax_method also yields "" through ToString, so it falls into the
				// default branch below.
				string strVal = ds.Tables[0].Rows[0]["tax_method"].ToString();

				if (strVal == "")
				{

					// Writes "Standard" and sets IsDirty from inside a getter, without the lock
					// and security checks the setter applies. Merely reading an empty method can
					// therefore leave the record needing a save.
					ds.Tables[0].Rows[0]["tax_method"] = "Standard";
					IsDirty = true;

					// The recursion stops after one level because the column now holds "Standard".
					return Tax_Method;

				}

				return strVal;
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// At most 49 characters before trimming. The setter accepts any text, including an
				// empty string, which the getter then turns back into "Standard".
				if (value.Length >= 50)
					throw new ApplicationException("ui101");


				ds.Tables[0].Rows[0]["tax_method"] = value.Trim();

				IsDirty = true;
			}
		}

		public double Tax_Rate
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_rate"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_rate"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");

				// Stored as given after IsNumeric; no scaling or range check happens here.
				ds.Tables[0].Rows[0]["tax_rate"] = value;

				IsDirty = true;

			}
		}


		/// <summary>
		/// Reads tax_above. The setters do not compare Tax_Above, Tax_Below and Tax_Breakoff with
		/// each other, so any combination is accepted.
		/// </summary>
		public double Tax_Above
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_above"]);
				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_above"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["tax_above"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_below and, like Tax_Above, repairs a DBNull value to 0 without marking the row
		/// dirty.
		/// </summary>
		public double Tax_Below
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_below"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_below"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["tax_below"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// The property name Tax_Breakoff maps to the column tax_break.
		/// </summary>
		public double Tax_Breakoff
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return 0;
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToDouble(ds.Tables[0].Rows[0]["tax_break"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_break"] = 0;
					return 0;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");


				// check for numbers
				if (IsNumeric(value) == false)
					throw new ApplicationException("ui102");


				ds.Tables[0].Rows[0]["tax_break"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_labor. Tax_Labor and Tax_Labor_OSR are separate columns with no link enforced
		/// here.
		/// </summary>
		public bool Tax_Labor
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_labor"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_labor"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_labor"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_parts, independent of Tax_Parts_OSR and Taxable.
		/// </summary>
		public bool Tax_Parts
		{

			get
			{

				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_parts"]);
				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_parts"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_parts"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_labor_osr. A DBNull value is repaired to false.
		/// </summary>
		public bool Tax_Labor_OSR
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_labor_osr"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_labor_osr"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_labor_osr"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// The property name Internal_BillAtCost maps to the column override_bill_at_cost.
		/// </summary>
		public bool Internal_BillAtCost
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["override_bill_at_cost"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["override_bill_at_cost"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["override_bill_at_cost"] = value;

				IsDirty = true;

			}
		}


		/// <summary>
		/// Reads tax_parts_osr. A DBNull value is repaired to false in the row.
		/// </summary>
		public bool Tax_Parts_OSR
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_parts_osr"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_parts_osr"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_parts_osr"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_shipout. Its OSR counterpart is spelled tax_ship_out_osr, so the two column
		/// names differ in underscores.
		/// </summary>
		public bool Tax_ShipOut
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_shipout"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_shipout"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_shipout"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// The column tax_ship_out_osr must be spelled with the extra underscore. Unlike
		/// Tax_ShipOut's column, a mismatch here would fail at the row indexer.
		/// </summary>
		public bool Tax_ShipOut_OSR
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_ship_out_osr"]);
				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_ship_out_osr"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				ds.Tables[0].Rows[0]["tax_ship_out_osr"] = value;

				IsDirty = true;

			}
		}

		/// <summary>
		/// Reads tax_shipin. It is the last of the shipping tax flags, each stored and guarded
		/// independently.
		/// </summary>
		public bool Tax_ShipIn
		{

			get
			{
				try
				{

					if (ds.Tables.Count == 0)
						return false;
					if (ds.Tables[0].Rows.Count == 0)
						return false;

					return Convert.ToBoolean(ds.Tables[0].Rows[0]["tax_shipin"]);

				}
				catch (InvalidCastException icEx)
				{

					ds.Tables[0].Rows[0]["tax_shipin"] = false;
					return false;

				}
			}
			set
			{

				if (bWOIsLocked)
					throw new ApplicationException("db700");

				if (IsLocked)
					throw new ApplicationException("ui100");

				if (!objSec.CanEdit)
					throw new ApplicationException("sec100");

				// Written only after the lock and security guards pass, then IsDirty marks the
				// record for saving like every other setter here.
				ds.Tables[0].Rows[0]["tax_shipin"] = value;

				IsDirty = true;

			}
		}

		#endregion
	}
}
