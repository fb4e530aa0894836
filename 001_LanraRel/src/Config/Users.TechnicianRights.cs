/*
 * Exposes one user's technician settings, permission flags and logging switches as typed
 * properties over the first row of the first table in the inherited DataSet ds. Each getter reads
 * one named column from that row and converts it. When the table has no rows it returns false, 0
 * or an empty string. Most getters also catch the InvalidCastException that a DBNull column
 * raises, write the default back into the row, and return that default. Guarded setters check
 * IsLocked, then any numeric or length rule, then store the value and set IsDirty, so row 0 must
 * already be loaded before any property is written. The date and time properties work differently:
 * they go through LoadSaveDate and skip the lock check.
 */
using System;
using System.ComponentModel;
using LanraRel.Records;

namespace LanraRel.Config
{
	public partial class Users : LanraRel.Records.EBisGeneral_Record
	{
        /// <summary>
        /// Every boolean flag in this class uses the same getter shape. It returns false when table
        /// 0 has no rows, and otherwise returns Convert.ToBoolean of the column. A bit column
        /// holding 1, or a string column holding "True", therefore reads as true, and 0 or "False"
        /// reads as false.
        /// </summary>
        [Description("Whether or not to use the printer emulator")]
        public bool Use_Gray_Printouts
        {
            get
            {
                // Only InvalidCastException is caught. Convert.ToBoolean raises it for a DBNull
                // value, so this block exists to repair unset columns, and other conversion errors
                // propagate to the caller.
                try
                {
                    // Tables[0] is indexed without checking Tables.Count, unlike the date
                    // properties further down. This getter therefore assumes ds already holds at
                    // least one table.
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_gray_printouts"]);
                }
                catch (InvalidCastException)
                {
                    // Writing false back normalises the DBNull so later reads convert cleanly.
                    // IsDirty is not set here, so this repair alone does not flag the record as
                    // changed by the user.
                    ds.Tables[0].Rows[0]["use_gray_printouts"] = false;
                    return false;
                }
            }
            set
            {
                // The guarded setters test the lock before touching the row, so a locked record
                // throws and keeps its previous value unchanged.
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                // There is no empty-table check in the setters. If no row was loaded, the Rows[0]
                // indexer throws before anything is stored.
                ds.Tables[0].Rows[0]["use_gray_printouts"] = value;
                // IsDirty is set only after the write succeeds. A throw from the lock check or
                // from the row indexer leaves it untouched.
                this.IsDirty = true;
            }

        }

        /// <summary>
        /// The rate is held as a float, so Convert.ToSingle keeps about seven significant digits. A
        /// stored 12.3456789 reads back near 12.345679.
        /// </summary>
        [Description("What default loaded rate to use")]
		public float Rate
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToSingle(ds.Tables[0].Rows[0]["rate"]);
				}
				catch (InvalidCastException)
				{
					// The fallback writes integer 0 into the column, which the DataColumn converts
					// to its own type. A DBNull rate thus becomes zero both in the row and in the
					// returned value.
					ds.Tables[0].Rows[0]["rate"] = 0;
					return 0;
				}
			}
			set 
			{
				if (this.IsLocked)
					throw new ApplicationException("ui100");

				// IsNumeric receives an already typed float, so C# has accepted the value before
				// this check runs. Code ui102 is thrown whenever IsNumeric refuses it.
				if (!this.IsNumeric(value))
					throw new ApplicationException("ui102");

				// Assigning through the DataRow indexer lets ADO.NET convert the float to the
				// column's declared type on storage.
				ds.Tables[0].Rows[0]["rate"] = value;
				this.IsDirty = true;
			}
		}

        /// <summary>
        /// Cost follows the same read, repair and write rules as Rate, but against the cost column.
        /// The two values are independent, and nothing here keeps one above or below the other.
        /// </summary>
        [Description("What default internal cost rate to use for loaded rates")]
		public float Cost
		{
			get
			{
				try
				{
					if (ds.Tables[0].Rows.Count == 0)
						return 0;

					return Convert.ToSingle(ds.Tables[0].Rows[0]["cost"]);
				}
				catch (InvalidCastException)
				{
					// A DBNull cost is replaced by zero in the row, just as for the rate column.
					ds.Tables[0].Rows[0]["cost"] = 0;
					return 0;
				}
			}
			set 
			{
				if (this.IsLocked)
					throw new ApplicationException("ui100");

				if (!this.IsNumeric(value))
					throw new ApplicationException("ui102");

				ds.Tables[0].Rows[0]["cost"] = value;
				this.IsDirty = true;
			}
		}

        /// <summary>
        /// The value is read with Convert.ToInt32, which rounds a fractional stored value to the
        /// nearest even integer. A stored 2.5 reads as 2 and 3.5 reads as 4. No sign or range rule
        /// is applied, so a negative offset is kept as given.
        /// </summary>
        [Description("What are the hourly offset limits for Time Clock entries (+/-)")]
        public int TimeClock_HourOffset
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

                    return Convert.ToInt32(ds.Tables[0].Rows[0]["timeclock_offset"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["timeclock_offset"] = 0;
                    return 0;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                // IsNumeric sees an int here, so only whole hour offsets ever reach the column.
                if (!this.IsNumeric(value))
                    throw new ApplicationException("ui102");

                ds.Tables[0].Rows[0]["timeclock_offset"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The threshold is stored and returned as a double with no range check. Zero is both the
        /// empty-table result and the DBNull repair value, so a caller cannot tell an unset
        /// threshold from a real zero.
        /// </summary>
        [Description("What is the global automatic overtime start hours for shop employees.  When an employee works greater thatn this, the entire work order becomes overtime")]
        public double WORO_AutomaticOvertime
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

                    // A decimal column holding 8.5 converts to the double 8.5 here.
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["ot_hours_start"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ot_hours_start"] = 0;
                    return 0;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                if (!this.IsNumeric(value))
                    throw new ApplicationException("ui102");

                ds.Tables[0].Rows[0]["ot_hours_start"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This threshold lives in ot_hours_start_timeclock, a different column from the work order
        /// threshold above. Each is read and written on its own.
        /// </summary>
        [Description("What is the global automatic overtime start hours for Time Clocks.  Hours over entered value = overtime")]
        public double TimeClock_RegularHrsADay
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return 0;

                    return Convert.ToDouble(ds.Tables[0].Rows[0]["ot_hours_start_timeclock"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ot_hours_start_timeclock"] = 0;
                    return 0;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                if (!this.IsNumeric(value))
                    throw new ApplicationException("ui102");

                // Storing this value has no effect on ot_hours_start. Changing one threshold never
                // moves the other.
                ds.Tables[0].Rows[0]["ot_hours_start_timeclock"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The date and time properties check Tables.Count as well as the row count, so they return
        /// an empty string even when the DataSet holds no tables at all.
        /// </summary>
        [Description("What is the start of the 24 hour Time Clock.  All entries fall within a 24 hour period starting at this time")]
        public string TimeClock_StartOf24HourPeriod
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";

                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                // The text is produced by LoadSaveDate.GetTime from the timeclock_start column of
                // row 0, and that formatting is not done here.
                return LoadSaveDate.GetTime(ds.Tables[0].Rows[0], "timeclock_start");
            }
            set
            {
                // The setter passes the whole DataSet and table index 0 to LoadSaveDate.SetDate,
                // which is the same helper the license dates use, although the getter reads with
                // GetTime. It has no IsLocked check, and IsDirty is set as soon as SetDate
                // returns.
                LoadSaveDate.SetDate(ds, 0, "timeclock_start", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// This property reads through LoadSaveDate.GetDate on license_expires. A missing table or
        /// missing row gives an empty string rather than a default date.
        /// </summary>
        [Description("What is the date of expiration for this Technicians government license")]
        public string Technician_LicenseExpires
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";

                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds.Tables[0].Rows[0], "license_expires");
            }
            set
            {
                // There is no lock or length check here. Any validation of the date text is left
                // to SetDate, and the record is marked dirty once SetDate returns.
                LoadSaveDate.SetDate(ds, 0, "license_expires", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// This works like the first license date but on license_expires2. The two expiry dates are
        /// stored separately and never compared with each other.
        /// </summary>
        [Description("What is the date of expiration for this Technicians second license")]
        public string Technician_LicenseExpires2
        {
            get
            {
                if (ds.Tables.Count == 0)
                    return "";

                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return LoadSaveDate.GetDate(ds.Tables[0].Rows[0], "license_expires2");
            }
            set
            {
                LoadSaveDate.SetDate(ds, 0, "license_expires2", value);
                IsDirty = true;
            }
        }

        /// <summary>
        /// The string getters return the column through ToString. A DBNull column therefore reads
        /// as an empty string without needing a catch block.
        /// </summary>
        [Description("What is the government license number for this Technician's second license")]
        public string Technician_License2_Name
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["license2_name"].ToString();
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");
                // The length is checked before Trim, so padding counts against the limit. For
                // example, 49 characters plus two trailing spaces make 51, which is rejected even
                // though only 49 would be stored. A null value throws on Length before the row is
                // touched.
                if (value.Length > 50)
                    throw new ApplicationException("ui101");

                // Only the trimmed text is stored, so leading and trailing spaces never reach the
                // column.
                ds.Tables[0].Rows[0]["license2_name"] = value.Trim();
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// All groups are held in one string of up to 255 characters. No splitting or checking of
        /// individual group names happens in this property.
        /// </summary>
        [Description("What group(s) is this user part of on the scheduler")]
        public string SchedulerGroups
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["scheduler_groups"].ToString();
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");
                // The limit is inclusive: 255 characters pass and 256 throw ui101, measured before
                // trimming.
                if (value.Length > 255)
                    throw new ApplicationException("ui101");

                ds.Tables[0].Rows[0]["scheduler_groups"] = value.Trim();
                this.IsDirty = true;
            }
        }

        [Description("What is the IA Number for this Technician")]
        public string IANumber
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["ia_num"].ToString();
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");
                // This limit uses >=, so at most 49 characters pass, one fewer than the second
                // license name. A 50-character number throws ui101.
                if (value.Length >= 50)
                    throw new ApplicationException("ui101");

                // Like the other string setters, only the trimmed text is written.
                ds.Tables[0].Rows[0]["ia_num"] = value.Trim();
                this.IsDirty = true;
            }
        }

        [Description("What is a section of the business this Technician works in")]
        public string Grouping
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["grouping"].ToString();
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");
                // Grouping uses the same 49-character ceiling as IANumber, counted on the
                // untrimmed value.
                if (value.Length >= 50)
                    throw new ApplicationException("ui101");

                ds.Tables[0].Rows[0]["grouping"] = value.Trim();
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This property holds the loc_id text only. Nothing here checks that the value matches an
        /// existing location.
        /// </summary>
        [Description("What is the default location for this user")]
        public string DefaultLocation
        {
            get
            {
                if (ds.Tables[0].Rows.Count == 0)
                    return "";

                return ds.Tables[0].Rows[0]["loc_id"].ToString();
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");
                // The same 49-character limit applies here, measured before Trim, so a
                // 49-character id padded with one space is refused.
                if (value.Length >= 50)
                    throw new ApplicationException("ui101");

                ds.Tables[0].Rows[0]["loc_id"] = value.Trim();
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// A missing row or a DBNull value both read as false. A record that is unloaded or unset
        /// therefore reports the account as not disabled.
        /// </summary>
        [Description("Is the account disabled")]
        public bool AccountIsDisabled
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["is_disabled"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["is_disabled"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                // No other column changes when an account is disabled here; the flag is stored on
                // its own.
                ds.Tables[0].Rows[0]["is_disabled"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by use_main_comp_only, and the getter returns that column exactly as
        /// stored, with no inversion between the property name and the column.
        /// </summary>
        [Description("Disable the select of a different company")]
        public bool DisableUseDifferentCompany
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_main_comp_only"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["use_main_comp_only"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["use_main_comp_only"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag defaults to false when no row is loaded. The getter opens its brace on the get
        /// line but follows the same read and repair steps as the other flags.
        /// </summary>
        [Description("Warn user when they try to exit with unsaved changes")]
        public bool Warn_No_Backup
        {
            get {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["warn_no_backup"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["warn_no_backup"] = false;
                    return false;
                }
            }
            set 
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["warn_no_backup"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is stored independently of PartsRequest_BatchApprove, and setting one never
        /// changes the other.
        /// </summary>
        [Description("Always Approve Parts Requests (no need for approval for closed technician roles")]
        public bool PartsRequest_AlwaysApprove
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_preq_always_approve"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_preq_always_approve"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_preq_always_approve"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// Batch approval lives in wo_preq_batch_approve and follows the shared rules: false on an
        /// empty table, false written back on DBNull.
        /// </summary>
        [Description("Parts Requests shows check boxes next to the request.  All selected requests can be approved in one motion")]
        public bool PartsRequest_BatchApprove
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_preq_batch_approve"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_preq_batch_approve"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_preq_batch_approve"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The wo_preq_mark_issued flag is read and written alone. It does not depend on the
        /// approval flags above it.
        /// </summary>
        [Description("Allow the issueing of parts requests")]
        public bool PartsRequest_MarkIssued
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_preq_mark_issued"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_preq_mark_issued"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_preq_mark_issued"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by wo_preq_movebackuplist and guarded by the lock check like every
        /// other boolean setter.
        /// </summary>
        [Description("Allow moving orders from back-up list to normal list")]
        public bool PartsRequest_MoveBackUpList
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_preq_movebackuplist"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_preq_movebackuplist"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_preq_movebackuplist"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The wo_techlog_delete column defaults to false when missing or unset, so deletion stays
        /// off until the column is explicitly stored as true.
        /// </summary>
        [Description("Allow deleting tech log entries")]
        public bool WO_TechLog_Delete
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_techlog_delete"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_techlog_delete"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_techlog_delete"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by wo_preq_mark_received. It is independent of
        /// PartsRequest_MarkIssued, and either can be true without the other.
        /// </summary>
        [Description("Allow the mark received flag")]
        public bool PartsRequest_Received
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_preq_mark_received"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["wo_preq_mark_received"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["wo_preq_mark_received"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by no_login_only. The getter returns the column as stored, with no
        /// negation, whatever the property name suggests.
        /// </summary>
        [Description("Only allow this user to login if they are configured to use a login only")]
        public bool DisableLogin_Only
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_login_only"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["no_login_only"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["no_login_only"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is stored in default_manuf_number. A repaired DBNull becomes false, which
        /// leaves the default turned off.
        /// </summary>
        [Description("Default to manufacturer number for searching and new Customer Part Numbers")]
        public bool Parts_DefaultToManufacturerNumber
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["default_manuf_number"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["default_manuf_number"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["default_manuf_number"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is independent of DefaultLocation. Setting it true leaves loc_id exactly as it
        /// was stored.
        /// </summary>
        [Description("Allow Access to all locations for this company")]
        public bool AccessAllLocations
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["access_all_loc"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["access_all_loc"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["access_all_loc"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by time_over, with the same DBNull repair that writes false into the
        /// row.
        /// </summary>
        [Description("Allow removing the automatic regular start time for log times")]
        public bool TimeOverrides
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["time_over"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["time_over"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["time_over"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The chg_tech_info flag is read and written for this record only. No other user's row is
        /// touched by these accessors.
        /// </summary>
        [Description("Allow changing other technicians information")]
        public bool ChangeOtherTechInfo        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["chg_tech_info"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["chg_tech_info"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["chg_tech_info"] = value;
                this.IsDirty = true;
            }
        }
        
        /// <summary>
        /// This flag is stored in inspect_p and is read with the shared boolean conversion, so a
        /// bit 1 reads as true.
        /// </summary>
        [Description("Default to inspect parts when creating Work Order Parts")]
        public bool InspectParts        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["inspect_p"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["inspect_p"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["inspect_p"] = value;
                this.IsDirty = true;
            }
        }
        
        /// <summary>
        /// This flag is stored separately from InspectParts. Setting it true does not force
        /// inspect_p on, and each column keeps its own value.
        /// </summary>
        [Description("Always require inspection when creating Work Order Parts")]
        public bool AlwaysInspectParts        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["always_inspect_p"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["always_inspect_p"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["always_inspect_p"] = value;
                this.IsDirty = true;
            }
        }
    
        /// <summary>
        /// The approve_pos column holds this permission, and a locked record refuses changes with
        /// ui100.
        /// </summary>
        [Description("Allow approving Purchase Orders")]
        public bool ApprovePurchaseOrders        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["approve_pos"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["approve_pos"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["approve_pos"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The edit_currencies flag uses the shared getter, so an unset value reads as false.
        /// </summary>
        [Description("Allow editing currencies")]
        public bool Edit_Currencies
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_currencies"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["edit_currencies"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["edit_currencies"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by edit_lkits_atas and follows the same lock, write and dirty steps
        /// as the other flags.
        /// </summary>
        [Description("Allow editing labor kits ATA Codes")]
        public bool Edit_LaborKits_ATACodes        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_lkits_atas"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["edit_lkits_atas"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["edit_lkits_atas"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The admin_menu column is read independently of admin_menu_techtrack below.
        /// </summary>
        [Description("Access admin menu")]
        public bool AccessAdminMenu        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["admin_menu"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["admin_menu"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["admin_menu"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is separate from AccessAdminMenu. Neither setter touches the other's column,
        /// so both can be true at the same time.
        /// </summary>
        [Description("Access admin menu with only tech track available")]
        public bool AccessAdminMenu_TechTrackOnly        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["admin_menu_techtrack"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["admin_menu_techtrack"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["admin_menu_techtrack"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The view_otj_reports column is read as a boolean and repaired to false when it holds
        /// DBNull.
        /// </summary>
        [Description("View OTJ Reports")]
        public bool View_OTJ_Reports
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_otj_reports"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_otj_reports"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_otj_reports"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by tclock_adjust, and its value is stored without reference to
        /// TimeClock_HourOffset.
        /// </summary>
        [Description("Allow this technician to adjust entire Time Clock log entries")]
        public bool View_TimeClockAdjustment        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_adjust"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["tclock_adjust"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["tclock_adjust"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The view_prefs flag uses the shared boolean rules; an empty table reads as false.
        /// </summary>
        [Description("Allow the use of preferences")]
        public bool ViewPreferences        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_prefs"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_prefs"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_prefs"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is stored in view_at and is read independently of the full-screen and time
        /// clock variants.
        /// </summary>
        [Description("Enable Active Timers for this user")]
        public bool ViewActiveTimers        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_at"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_at"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_at"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The view_timeclock_active flag is separate from view_at, so active timers and active
        /// time clocks are switched independently.
        /// </summary>
        [Description("Enable Active Time Clocks for this user")]
        public bool ViewActiveTimeClocks        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_timeclock_active"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_timeclock_active"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_timeclock_active"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is stored apart from ViewActiveTimers. A true value here does not turn that
        /// flag on.
        /// </summary>
        [Description("Enable full screen Active Timer for this user")]
        public bool ViewActiveTimers_FullScreen        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_activetimers_full"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_activetimers_full"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_activetimers_full"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The view_tech flag affects only what this property reports. Reading it never changes any
        /// other row.
        /// </summary>
        [Description("Allow the viewing of other technicians logs")]
        public bool ViewTechnicianLogs        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["view_tech"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["view_tech"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["view_tech"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is backed by edit_customitems, with false written back into the row when the
        /// column is DBNull.
        /// </summary>
        [Description("Allow the editing of custom items")]
        public bool EditCustomItems     
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["edit_customitems"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["edit_customitems"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["edit_customitems"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// The compliance_overrides column holds this permission, and a locked record keeps its old
        /// value.
        /// </summary>
        [Description("Allow compliance overrides when editing dates")]
        public bool AC_Compliance_OverrideDates        
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["compliance_overrides"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["compliance_overrides"] = false;
                    return false;
                }
            }
            set            
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["compliance_overrides"] = value;
                this.IsDirty = true;
            }
        }

        /// <summary>
        /// This flag is stored in ro_canreceive and follows the shared boolean getter and guarded
        /// setter.
        /// </summary>
        [Description("Allow this user to receive aircraft")]
        public bool RO_CanReceive
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ro_canreceive"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ro_canreceive"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["ro_canreceive"] = value;
                this.IsDirty = true;
            }
        }        

        /// <summary>
        /// The mp_export_history flag defaults to false when no row is loaded or the column is
        /// unset.
        /// </summary>
        [Description("Allow this user to export thier complete history")]
        public bool MParts_ExportFullHistory
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_export_history"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["mp_export_history"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["mp_export_history"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// This is the first of five logging flags, log_creates through log_prints. Each is read
        /// and written on its own, and the getter only reports the stored value.
        /// </summary>
        [Description("Should Log all creates?")]
        public bool Log_creates
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_creates"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["log_creates"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["log_creates"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// The log_deletes flag is independent of log_creates, so deletes can be logged while
        /// creates are not.
        /// </summary>
        [Description("Should Log All Deletes?")]
        public bool Log_deletes
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_deletes"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["log_deletes"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["log_deletes"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// The log_edits flag uses the same DBNull repair, which writes false back without marking
        /// the record dirty.
        /// </summary>
        [Description("Should Log All Edits?")]
        public bool Log_edits
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_edits"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["log_edits"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["log_edits"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// The log_views flag is read from row 0 only, so a DataSet holding several users' rows
        /// still reports only the first.
        /// </summary>
        [Description("Log all views")]
        public bool Log_views
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_views"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["log_views"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["log_views"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// The log_prints flag is the last of the logging switches and follows the same lock and
        /// dirty rules.
        /// </summary>
        [Description("Log all prints")]
        public bool Log_prints
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_prints"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["log_prints"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["log_prints"] = value;
                this.IsDirty = true;
            }        
        }
        
        /// <summary>
        /// This flag is backed by create_mv and is stored independently of delete_mv below.
        /// </summary>
        [Description("Allow the creation of mobile technicians")]
        public bool Create_mv
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["create_mv"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["create_mv"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["create_mv"] = value;
                this.IsDirty = true;
            }
        }
        
        /// <summary>
        /// This flag is separate from Create_mv. Allowing deletion does not grant creation, or the
        /// other way around.
        /// </summary>
        [Description("Allow the deletion of mobile technicians")]
        public bool Delete_mv
        {
            get
            {
                try
                {
                    if (ds.Tables[0].Rows.Count == 0)
                        return false;

                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["delete_mv"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["delete_mv"] = false;
                    return false;
                }
            }
            set
            {
                if (this.IsLocked)
                    throw new ApplicationException("ui100");

                ds.Tables[0].Rows[0]["delete_mv"] = value;
                this.IsDirty = true;
            }
        }
	}
}
