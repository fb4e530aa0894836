/*
 * Loads, edits and saves one row of application-wide settings kept in the first table of a
 * DataSet, and also offers static shortcuts that read or write single settings straight from the
 * database. An instance is built from a connection string, and LoadInfo must run before any
 * property does anything: until then every getter returns its fallback and every setter drops its
 * value. LoadInfo fills the DataSet from a stored procedure and, when no row comes back, builds a
 * default row and inserts it through SaveInfo, which uses a command builder and a row-updated
 * handler to read back the new identity value. The properties all read and write row 0 of that
 * table and raise IsDirty, which SaveInfo checks before sending changes. The static methods each
 * pass a procedure name or query text with a fresh command to the CalvaTia.Data.AccessSP helper
 * and use no instance state.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Config
{
	/// <summary>
	/// The static connection and identity fields are shared by every instance, so an insert made
	/// through one instance leaves NewPKeyVal and cn set for all of them.
	/// </summary>
	public class Options_All
	{
        #region Var declarations

        //variable declarations here
        private SqlDataAdapter da;
		/// <summary>
		/// Holds the fetched options; every property reads and writes ds.Tables[0].Rows[0], so the
		/// first table must hold at least one row once LoadInfo has run, which LoadInfo ensures by
		/// adding a default row when the fetch returns none.
		/// </summary>
		public DataSet ds;
		
		/// <summary>
		/// Static, so it is shared across instances; SaveInfo sets it only on the insert path, and
		/// the static OnRowUpdated handler reaches the connection only through this field.
		/// </summary>
		private static SqlConnection cn;
		/// <summary>
		/// Gate for every property: false until LoadInfo finishes, and LoadInfo sets it back to
		/// false at its start so that a failed fetch leaves the accessors inert.
		/// </summary>
		private bool LoadedInfo;
		/// <summary>
		/// Raised by every setter that stores a value and by LoadInfo when it creates a default
		/// row; SaveInfo does nothing unless it is true, and clears it after a successful update or
		/// after a concurrency exception.
		/// </summary>
		public bool IsDirty;
		/// <summary>
		/// True only between LoadInfo creating a default row and the next save that sends changes;
		/// it switches SaveInfo onto the path that wires OnRowUpdated and copies the new identity
		/// into the row.
		/// </summary>
		private bool WillInsert;
		/// <summary>
		/// Static holder for the identity value OnRowUpdated reads back; SaveInfo copies it into
		/// the row's id column right after Update returns.
		/// </summary>
		private static Int64 NewPKeyVal = 0;
        string dbString = "", glbLocNow = "";
        #endregion

        #region Initialization

        //class & variable initialization here
        public Options_All(string ConnectionString)
		{
            dbString = ConnectionString;
			// The adapter starts with empty select text, so it has no usable select command until
			// LoadInfo sets the procedure name and command type.
			da = new SqlDataAdapter("", ConnectionString);
			ds = new DataSet();
        }

        //class and variable disposal here
        public void DisposeEverything()
        {
        }

        //load info
        public void LoadInfo()
        {
            // Cleared first so that if Fill throws, the properties stay inert rather than reading
            // a partly filled DataSet.
            LoadedInfo = false;
            // The select command becomes a call to the Options_All_Select procedure; the command
            // builder in SaveInfo later derives its insert and update commands from this same
            // select command.
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "Options_All_Select";
            // Fill adds the result set into ds; on the first call it creates Tables[0] with the
            // columns the procedure returns.
            da.Fill(ds);
            // An empty result means no options row exists yet, so a default row is built and
            // inserted at once, which is what lets every accessor index Rows[0] afterwards.
            if (ds.Tables[0].Rows.Count == 0)
            {
                // Tells SaveInfo to take the insert path, which reads back the identity produced
                // for the new row.
                WillInsert = true;
                //create new blank row
                LanraRel.Records.SetFieldtoBlank SFTB = new LanraRel.Records.SetFieldtoBlank();
                // NewRow gives a detached row carrying the table's schema; it is not part of the
                // table until Rows.Add below.
                DataRow myDR = ds.Tables[0].NewRow();
                int ColCount = 0;
                int MaxCols = ds.Tables[0].Columns.Count;
                // The loop starts at index 1, so column 0 keeps whatever NewRow gave it and every
                // later column is handed to SetField by index; for a table of 5 columns, SetField
                // runs for indexes 1, 2, 3 and 4.
                for (ColCount = 1; ColCount < MaxCols; ColCount++)
                {
                    SFTB.SetField(ds, myDR, ColCount);
                }

                //Set default values
                myDR["mp_snapshot_runfirstmonth"] = true; //default to true
                // These assignments run after the loop, so they replace whatever SetField wrote
                // into the same columns; the status labels set here are also the texts the AD_
                // getters fall back to when a column is empty.
                myDR["signoff_lock_item"] = "Inspector Code";
                myDR["def_status"] = "Airworthy Airframe";
                myDR["def_status_estimate"] = "Avionics Estimate";
                myDR["def_status_osr"] = "Outside Labor";
                myDR["def_status_rejected"] = "Customer Rejected";
                myDR["def_status_pitotstatic"] = "Pitot Static";
                myDR["ad_status_airframe"] = "Airworthy Airframe";
                myDR["ad_status_prop"] = "Airworthy Prop";
                myDR["ad_status_engine"] = "Airworthy Engine";
                myDR["ad_status_appliance"] = "Airworthy Appliance";
                myDR["auto_reject_text"] = "...Customer declined any corrective action at this time.";
                myDR["ad_status_appliance"] = "Airworthy Appliance";
                myDR["default_department_woro"] = "Maintenance";
                // Flags set to true here start enabled in a newly created options row, while every
                // other flag keeps the value SetField wrote.
                myDR["mpart_list_nothread"] = true;
                myDR["log_wo_txt_chg"] = true;
                myDR["lb_af_on_eng"] = true;
                myDR["customer_spent_current_yr"] = true;

                // Adding the row gives it the Added state, so GetChanges in SaveInfo picks it up
                // and the adapter sends it as an insert.
                ds.Tables[0].Rows.Add(myDR);
                // Both flags are raised before SaveInfo is called, because SaveInfo returns
                // without doing anything unless LoadedInfo and IsDirty are both true.
                IsDirty = true;
                LoadedInfo = true;
                // Saved at once so the default row reaches the database without the caller having
                // to call SaveInfo.
                SaveInfo();
            }
            else { LoadedInfo = true; IsDirty = false; }
        }

        //save info
        public void SaveInfo()
        {
            // Without a prior LoadInfo, or with no property set since the last save, the call does
            // nothing; edits made directly to the public ds without raising IsDirty are not sent.
            if (LoadedInfo && IsDirty)
            {
                try
                {
                    // The command builder derives insert, update and delete commands for da from
                    // its select command, and supplies them when Update runs; a new builder is
                    // made on each save.
                    SqlCommandBuilder cb = new SqlCommandBuilder(da);

                    // Only the first save after LoadInfo created a default row wires the handler
                    // and captures the connection.
                    if (WillInsert)
                    {
                        // OnRowUpdated runs after each row the adapter sends, and uses it to read
                        // back the identity value the insert produced.
                        da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
                        //'this line is here b/c of a weird sqlclient bug
                        cn = cb.GetUpdateCommand().Connection;
                    }

                    //'get only the changes to the dataset, if any
                    DataSet changes = ds.GetChanges();
                    //'make sure changes (a dataset object) is not rpt not null
                    if (changes != null)
                    {
                        // Update sends the changed copy rather than ds itself, so the rows in ds
                        // keep their Added or Modified state until AcceptChanges below; when
                        // GetChanges returned null, nothing is sent and IsDirty stays true, so the
                        // next save tries again.
                        da.Update(changes);
                        // On the insert path the identity captured during Update is moved into ds
                        // and the handler and connection are released.
                        if (WillInsert)
                        {
                            WillInsert = false; 
                            // The handler is detached so later saves, which only update the
                            // existing row, do not run the identity query.
                            da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
                            // The identity goes into the row held in ds, since the row that was
                            // inserted lives in the separate changes copy; setting it before
                            // AcceptChanges means the id is accepted along with the insert instead
                            // of being sent as a later update.
                            ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                            // The connection captured from the command builder is closed here,
                            // after the identity has been read on it.
                            cn.Close();
                        }
                        // AcceptChanges sets every row in ds to Unchanged, so the next GetChanges
                        // sees only edits made after this save.
                        ds.AcceptChanges();
                        IsDirty = false;
                    }
                }
                catch (DBConcurrencyException dbcex)
                {
                    // On the insert path the captured connection is closed before the error is
                    // turned into an ApplicationException.
                    if (WillInsert)
                    {
                        cn.Close();
                    }
                    // IsDirty is cleared even though the save failed, so a later SaveInfo call
                    // does nothing until a property is set again; the unsent edits stay in ds with
                    // their row states.
                    IsDirty = false;
                    // The adapter's message is matched by substring: an update that affected no
                    // rows becomes ApplicationException "db668", a message naming DeleteCommand
                    // becomes "db669", and any other concurrency error is rethrown with its
                    // message and stack trace; exceptions other than DBConcurrencyException are
                    // not caught here and reach the caller unchanged.
                    if (dbcex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
                    {
                        throw new ApplicationException("db668");
                    }
                    else if (dbcex.Message.IndexOf("DeleteCommand") >= 0)
                    {
                        throw new ApplicationException("db669");
                    }
                    else
                    {
                        throw new ApplicationException("Error Saving Record\r\n" + dbcex.Message + "\r\n" + dbcex.StackTrace);
                    }
                }
            }
        }
        //will need for sequential updates to the options db
        private static void OnRowUpdated(object sender, SqlRowUpdatedEventArgs e)
        {
            // Runs inside da.Update for each sent row, using the static cn that SaveInfo took from
            // the command builder before Update, so the query runs on the connection the insert
            // itself used.
            SqlCommand cmdNewID = new SqlCommand();
            // @@IDENTITY gives the last identity value generated on this connection, which is the
            // one the insert just produced; selecting it FROM Options_All returns one copy per
            // table row and ExecuteScalar takes the first, so with a single options row the result
            // is that row's new id.
            cmdNewID.CommandText = "SELECT @@IDENTITY FROM Options_All";
            cmdNewID.CommandType = CommandType.Text;
            cmdNewID.Connection = cn;
            // If the query returns no row, ExecuteScalar gives null and Convert.ToInt64 turns it
            // into 0, which SaveInfo would then write into the id column.
            NewPKeyVal = Convert.ToInt64(cmdNewID.ExecuteScalar());
            cmdNewID.Dispose();
        }        
        #endregion

        #region Properties

        //properties here
        public bool LogIntegration
		{
			// Every property below follows this pattern: once LoadInfo has run the getter reads
			// its column from row 0, otherwise it returns a fallback, false for flags;
			// Convert.ToBoolean throws on a DBNull value, and the row indexer throws if the column
			// is missing from the fetched table.
			get
			{
				if (LoadedInfo)
				{
					// Any value Convert.ToBoolean accepts works here, such as a bit, a nonzero
					// number or the text "True".
					return Convert.ToBoolean(ds.Tables[0].Rows[0]["ilog"]);
				}
				return false;
			}
			// Setters store only after LoadInfo; before that the value is dropped and IsDirty is
			// left alone, and in every case nothing reaches the database until SaveInfo runs.
			set
			{
				if (LoadedInfo)
				{
					ds.Tables[0].Rows[0]["ilog"] = value;
					IsDirty = true;
				}
			}
		}

        /// <summary>
        /// As with every flag setter, IsDirty is raised even when the new value equals the stored
        /// one, so the next SaveInfo still takes its save path.
        /// </summary>
        public bool Currencies_UpdateDayRatesOnFirstLogin
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["update_currency_start_of_day"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["update_currency_start_of_day"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool CustomerNotTaxableByDefault
        {
            get
            {
                // Unlike most getters here, any exception while reading, such as a DBNull value or
                // a column the procedure did not return, is caught and reported as false.
                try
                {
                    if (LoadedInfo)
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["customer_not_taxable"]);
                    }
                    return false;
                }
                catch (System.Exception ex)
                { return false; }
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["customer_not_taxable"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool OTC_RollupSerialsOnInvoice
        {
            get
            {
                // Wrapped like CustomerNotTaxableByDefault, so a missing or null column reads as
                // false instead of throwing; the setter has no such guard and throws if the column
                // is absent.
                try
                {
                    if (LoadedInfo)
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_invoice_rollupserials"]);
                    }
                    return false;
                }
                catch (System.Exception ex)
                { return false; }
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["otc_invoice_rollupserials"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// LoadInfo sets this column to true in a newly created row, so on a fresh options table
        /// this reads true until changed.
        /// </summary>
        public bool LogBook_UseAirframeOnEngines
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["lb_af_on_eng"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["lb_af_on_eng"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Also defaulted to true when LoadInfo creates the options row.
        /// </summary>
        public bool CustomerTotals_ShowByYear
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["customer_spent_current_yr"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["customer_spent_current_yr"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Track_Wo_ItemAdjustment_Reasons
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["track_wo_adjust_reasons"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["track_wo_adjust_reasons"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool MPartsUsage_ShowByYear
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_usage_current_yr"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["parts_usage_current_yr"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Fuel_RetailIsPreTax
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["fuel_retail_pretax"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["fuel_retail_pretax"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool WO_LogBookAndSignoffs_UseMonthName
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_month_name"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_month_name"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool UseRichTextBoxes
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_richtext"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_richtext"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Another flag that a newly created options row starts with set to true.
        /// </summary>
        public bool WO_TrackDiscrepCactionChanges
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["log_wo_txt_chg"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["log_wo_txt_chg"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool WO_Signoffs_DoAllForItemAtOnce
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_signoffs_doall"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["wo_signoffs_doall"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool WO_Signoffs_Priority_RemoveOnly
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["signoffs_priority_removeonly"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["signoffs_priority_removeonly"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Defaulted to true in a new options row, unlike most flags, which keep the value SetField
        /// wrote.
        /// </summary>
        public bool MParts_Lists_NoSeparateThread
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mpart_list_nothread"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["mpart_list_nothread"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool LogIntegration_Parts
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["ilog_parts"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["ilog_parts"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool SelectLotScreen_ShowPONumberInsteadofLocation
        {
            get
            {

                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["selectlot_showponum"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["selectlot_showponum"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool ProXXL_StockQty_ShowAllLocations
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["proxxl_stock_showall"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["proxxl_stock_showall"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool ProXXL_WO_FindNNum_ShowAllLocations
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["proxxl_wo_findnnum_showall"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["proxxl_wo_findnnum_showall"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool ProXXL_Tools_ShowAllLocations
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["proxxl_tools_showall"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["proxxl_tools_showall"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool PO_Receive_Warranty_DefaultToBlank
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_receive_warranty_blank"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_receive_warranty_blank"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool PO_OnlyCreateForApprovedVendors
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_onlycreate_approved"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_onlycreate_approved"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Reports_No_Carriage_Returns
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["reports_no_carriage_returns"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["reports_no_carriage_returns"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool LogBook_FullPage_AlwaysShowHeader
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["logbook_fullpage_hdralways"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["logbook_fullpage_hdralways"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Use_FAA_Database_Customers
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_faa_db"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_faa_db"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool LogTimeClock
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_logging"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_logging"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_OvertimeIsByWeek
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_otbyweek"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_otbyweek"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_LastNameFirst
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_lastnamefirst"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_lastnamefirst"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_JobCodeTracking
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_jobcode_tracking"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_jobcode_tracking"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_Entries_DefaultAndNoPrompt
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_jobcode_entries_default"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_jobcode_entries_default"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_UseActiveTClockForInactiveActiveTimers
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inacttimers_tclockusrs"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["wo_inacttimers_tclockusrs"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_ExportJobCodeDescription
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["tclock_jobcode_export_descrip"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["tclock_jobcode_export_descrip"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// String getters turn a DBNull cell into an empty string through ToString, so callers get
        /// "" both before LoadInfo and for an unset column.
        /// </summary>
        public string TimeClock_DefaultJobCode
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["tclock_jobcode_default"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // The length check runs on the untrimmed value and the trimmed value is what
                    // gets stored: with this limit of 50, a 51-character value ending in a space
                    // is rejected even though trimming would bring it to 50. A rejected value
                    // leaves the row and IsDirty untouched, and the value must not be null, since
                    // value.Length is read first.
                    if (value.Length > 50) { throw new ApplicationException("ui101"); }
                    else { ds.Tables[0].Rows[0]["tclock_jobcode_default"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string TimeClock_OperationCode
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["tclock_operation_code"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 50) { throw new ApplicationException("ui101"); }
                    else { ds.Tables[0].Rows[0]["tclock_operation_code"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public bool PO_Service_EnableGeneralEstimateArrival
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_est_arrival_servicepo"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_est_arrival_servicepo"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Disable_SendDatcoMedia_Message
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["disable_send_garritix"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["disable_send_garritix"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Disable_PO_Shop_Destination{
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_hide_shop_dest"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_hide_shop_dest"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Disable_POShippingPoint01
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_shipping_no_p01_add"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_shipping_no_p01_add"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Compliance_Upcoming_AskForIndividualFilter
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["compl_upcom_askfilterindiv"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["compl_upcom_askfilterindiv"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool WO_Invoice_DefaultCurrencyForTax
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_defaultcurrencyfortax"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["wo_inv_defaultcurrencyfortax"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool ShowEasaForm1
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_easa_form1"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["show_easa_form1"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Compliance_Reports_SortByCreationOrder
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["compl_rpts_byid"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["compl_rpts_byid"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool TimeClock_Reports_NoOvertime
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["timeclock_rpt_no_ot"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["timeclock_rpt_no_ot"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// A new options row starts with this set to "Inspector Code"; values may be at most 49
        /// characters before trimming.
        /// </summary>
        public string Signoff_LockItem
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["signoff_lock_item"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["signoff_lock_item"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string Signoff_WO_MaintReport_AsMechanicField
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["wo_signoff_rptmaint_mechanic"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["wo_signoff_rptmaint_mechanic"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string TaxID_Disclaimer
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["tax_id_disclaimer"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // Allows up to 199 characters, measured before Trim removes leading and
                    // trailing whitespace.
                    if (value.Length > 199) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["tax_id_disclaimer"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string MaintRptTask_OtherSignoffs
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["maintprint_task_othersignoffs"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // The largest limit among these text options: up to 400 characters before
                    // trimming.
                    if (value.Length > 400) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["maintprint_task_othersignoffs"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string Translate_Default
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["translate_default"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 100) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["translate_default"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string SBA07_Employee_Expense
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["sba07_tclock_expense_acct"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["sba07_tclock_expense_acct"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string SBA07_Employee_Liability
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["sba07_tclock_liability_acct"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["sba07_tclock_liability_acct"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string WO_Pics_MappedDriveLocation
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["pics_location"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 100) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["pics_location"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string GarnoDorShared_Override_AC
        {
            get
            {
                // Read-only, and any failure to read the column, including its absence from the
                // fetched table, yields an empty string.
                try
                {
                    if (LoadedInfo)
                    {
                        return ds.Tables[0].Rows[0]["ebisshared_ac"].ToString();
                    }
                    return "";
                }
                catch (System.Exception ex)
                { return ""; }
            }
        }

        public string EPACharge_Rename
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["epa_rename"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["epa_rename"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public bool Four_Decimals
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["four_decimals"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["four_decimals"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool Four_Decimals_Fuel
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["four_decimals_fuel"]);
                }
                return false;
            }
            set
            { 
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["four_decimals_fuel"] = value;
                    IsDirty = true;
                }
            }
        }

        public string DefaultStatus_Default
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["def_status"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["def_status"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string ThousandSeparator
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["thousand_separator"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // At most one character passes the check, and Trim runs afterwards: "," is
                    // stored as is, ", " is rejected for having two characters, and a single space
                    // passes but is stored as an empty string.
                    if (value.Length > 1) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["thousand_separator"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string ProxyServer
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["proxy_server"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // Up to 255 characters; no format check is done, only the length and the trim.
                    if (value.Length > 255) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["proxy_server"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Integer properties take no range check, so any int, negative ones included, is stored as
        /// given; the getter returns 0 before LoadInfo and throws from Convert.ToInt32 if the
        /// column holds DBNull.
        /// </summary>
        public int Printer_ErrorHandlingMode
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["logbook_mode"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["logbook_mode"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Same unchecked integer pattern; a value of 0 is stored and read back as 0 with no
        /// special meaning in this class.
        /// </summary>
        public int WO_CheckOtherUsersOnItem_Seconds
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["wo_otheraccesscheck_seconds"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["wo_otheraccesscheck_seconds"] = value;
                    IsDirty = true;
                }
            }
        }

        public int Cores_DaysAheadDue
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["cores_days_due"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["cores_days_due"] = value;
                    IsDirty = true;
                }
            }
        }

        public int Backup_Warning_Days
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["backup_check_days"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["backup_check_days"] = value;
                    IsDirty = true;
                }
            }
        }

        public string FingerPrint_Server
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["fp_server"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 24) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["fp_server"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public int FingerPrint_ServerPort
        {
            get
            {
                if (LoadedInfo)
                {
                    // A stored 0 is treated as unset: the getter returns 1200 and also writes 1200
                    // back through the setter, which raises IsDirty, so the next SaveInfo stores
                    // it. With fp_port at 0, the first read returns 1200 and changes the row to
                    // 1200; later reads return the stored value directly.
                    int ReturnVar = Convert.ToInt32(ds.Tables[0].Rows[0]["fp_port"]);
                    if (ReturnVar == 0)
                    {
                        //default to 1200
                        ReturnVar = 1200;
                        FingerPrint_ServerPort = ReturnVar;
                    }
                    return ReturnVar;
                }
                // Before LoadInfo the fallback is 1200 rather than the 0 the other integer getters
                // return, matching the value used for a stored 0.
                return 1200;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["fp_port"] = value;
                    IsDirty = true;
                }
            }
        }

        public string WO_OnlyTrueOpenStatusForNewItems
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["only_add_items_to_status"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 99) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["only_add_items_to_status"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string WO_OpenButLocked_Status
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["status_open_butlocked"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 99) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["status_open_butlocked"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public int Scheduler_MessagerSend_MinutesRange
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["scheduler_message_min"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["scheduler_message_min"] = value;
                    IsDirty = true;
                }
            }
        }

        public string DefaultStatus_AvionicsEstimate
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["def_status_estimate"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["def_status_estimate"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string DefaultStatus_OSR
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["def_status_osr"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["def_status_osr"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Has no setter, so through this class the column can only be changed by writing the
        /// public ds directly.
        /// </summary>
        public bool WONoTechLoginCheck
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_no_tech_login_check"]);
                }
                return false;
            }
        }

        /// <summary>
        /// Read-only like WONoTechLoginCheck; a DBNull value in the column throws from
        /// Convert.ToBoolean.
        /// </summary>
        public bool EnableCVC
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["enable_cvc"]);
                }
                return false;
            }
        }

        public bool FAA8130_UseUniqueTrackNumber
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["f8130_3_uniquetrack"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["f8130_3_uniquetrack"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Another read-only flag with the usual false fallback before LoadInfo.
        /// </summary>
        public bool Translate_Invoices
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["translate_invoices"]);
                }
                return false;
            }
        }

        public bool FAA8130_UseMonthDDYYYY
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["faa8130_monthddyy"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["faa8130_monthddyy"] = value;
                    IsDirty = true;
                }
            }
        }

        public bool EasaForm1_UseUniqueTrackNumber
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["easaform1_uniquetrack"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {


                    ds.Tables[0].Rows[0]["easaform1_uniquetrack"] = value;
                    IsDirty = true;
                }
            }
        }

        public string DefaultStatus_Rejected
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["def_status_rejected"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["def_status_rejected"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string DefaultStatus_PitotStatic
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["def_status_pitotstatic"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["def_status_pitotstatic"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string WORO_AutoRejected_Text
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["auto_reject_text"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 253) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["auto_reject_text"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string AD_Airframe
        {
            get
            {
                if (LoadedInfo)
                {
                    // An empty stored value, which includes DBNull since ToString turns it into
                    // "", is replaced by the same label LoadInfo writes into a new row; unlike
                    // other string getters, the fallback before LoadInfo is that label rather than
                    // "".
                    if (ds.Tables[0].Rows[0]["ad_status_airframe"].ToString() == "")
                    { return "Airworthy Airframe"; }
                    return ds.Tables[0].Rows[0]["ad_status_airframe"].ToString();
                }
                return "Airworthy Airframe";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["ad_status_airframe"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Falls back to its default label both before LoadInfo and when the column is empty, so
        /// callers never receive an empty string.
        /// </summary>
        public string AD_Prop
        {
            get
            {
                if (LoadedInfo)
                {
                    if (ds.Tables[0].Rows[0]["ad_status_prop"].ToString() == "")
                    { return "Airworthy Prop"; }
                    return ds.Tables[0].Rows[0]["ad_status_prop"].ToString();
                }
                return "Airworthy Prop";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["ad_status_prop"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Same fallback rule as AD_Airframe and AD_Prop, with its own default label.
        /// </summary>
        public string AD_Engine
        {
            get
            {
                if (LoadedInfo)
                {
                    if (ds.Tables[0].Rows[0]["ad_status_engine"].ToString() == "")
                    { return "Airworthy Engine"; }
                    return ds.Tables[0].Rows[0]["ad_status_engine"].ToString();
                }
                return "Airworthy Engine";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["ad_status_engine"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Completes the four status fallbacks; the setter still accepts an empty string, which the
        /// getter then reads back as the default label.
        /// </summary>
        public string AD_Appliance
        {
            get
            {
                if (LoadedInfo)
                {
                    if (ds.Tables[0].Rows[0]["ad_status_appliance"].ToString() == "")
                    { return "Airworthy Appliance"; }
                    return ds.Tables[0].Rows[0]["ad_status_appliance"].ToString();
                }
                return "Airworthy Appliance";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["ad_status_appliance"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string Default_Department_WORO
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["default_department_woro"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["default_department_woro"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string Rename_Discrepancy
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["wo_inv_rename_discrep"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 100) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["wo_inv_rename_discrep"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string Rename_CorrectiveAction
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["wo_inv_rename_caction"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 100) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["wo_inv_rename_caction"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        //AviationConnect options
        public string Parts_Username
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["parts_username"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["parts_username"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        /// <summary>
        /// Stored and returned as plain text in the row; the setter only trims it and checks the
        /// 49-character limit.
        /// </summary>
        public string Parts_Password
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["parts_password"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 49) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["parts_password"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string AvConnect_Username
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["avc_username"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 50) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["avc_username"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string AvConnect_Password
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["avc_password"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 50) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["avc_password"] = value.Trim(); IsDirty = true; }
                }
            }
        }

        public string AvConnect_UploadOptions
        {
            get
            {
                if (LoadedInfo)
                {
                    // Maps the stored integer to a label: 1 and 2 give the two option texts, and
                    // any other number, including 0, gives "Disabled"; before LoadInfo the getter
                    // returns "" rather than "Disabled".
                    switch (Convert.ToInt32(ds.Tables[0].Rows[0]["avc_option"]))
                    {
                        case 1:
                            return "Limited - upload only aircraft managed by AvConnect";
                        case 2:
                            return "Always, even if aircraft is not managed by AvConnect";
                        default: return "Disabled";
                    }
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // Matching is exact and case-sensitive on the whole label, so any other text,
                    // including "Disabled", an empty string, null or a label with different
                    // spacing, stores 0; a value read from the getter and set back therefore keeps
                    // its number.
                    switch (value)
                    {
                        case "Limited - upload only aircraft managed by AvConnect":
                            ds.Tables[0].Rows[0]["avc_option"] = 1;
                            break;
                        case "Always, even if aircraft is not managed by AvConnect":
                            ds.Tables[0].Rows[0]["avc_option"] = 2;
                            break;
                        default: ds.Tables[0].Rows[0]["avc_option"] = 0; break;
                    }
                    // IsDirty is raised in every case, even when the mapped number equals the one
                    // already stored.
                    IsDirty = true;
                }
            }
        }

        public bool AvConnect_TestServer
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["avc_test_server"]);
                }
                return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["avc_test_server"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Unchecked integer like the other numeric options; 0 is both the fallback before LoadInfo
        /// and a storable value.
        /// </summary>
        public int AvConnect_FBOID
        {
            get
            {
                if (LoadedInfo)
                {
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["avc_fbo_id"]);
                }
                return 0;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["avc_fbo_id"] = value;
                    IsDirty = true;
                }
            }
        }

        public string AvConnect_IntegrateOnStatus
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["avc_integrate_on_status"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length > 50) { throw new ApplicationException("ui101"); }
                    else
                    { ds.Tables[0].Rows[0]["avc_integrate_on_status"] = value.Trim(); IsDirty = true; }
                }
                
            }
        }
        #endregion

        #region Public Functions

        //AccessSPs
        public static string Get_Signoff_LockItem(string ConnectionString)
        {
            // Each static reader creates a fresh SqlCommand, hands it with a procedure name to the
            // CalvaTia.Data.AccessSP helper and returns the helper's result unchanged; none of
            // them touch the DataSet or any instance field, so they see only what is stored in the
            // database, not unsaved edits held by an instance.
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_GetSignoffLock", cmdSP);
        }

        public static bool MParts_Rpt_Breakdowns_UseV2(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // Same shape as the string reader above, but through Boolean_SP, so the caller gets a
            // bool.
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_UseMPBrkDownv2", cmdSP);
        }

        public static void SetFinalSignoffStatusChangeIfNeeded(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // Runs the procedure for its effect only; nothing is returned to the caller, and the
            // command is disposed afterwards.
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Options_Signoffs_SetFinalInspect", cmdSP);
            cmdSP.Dispose();
            cmdSP = null;
        }

        public static bool EncryptedPasswords(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_PassEncrypt", cmdSP);
        }

        public static bool Customer_NotTaxableByDefault(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_CustomerNotTaxable", cmdSP);
        }

        public static bool Mapped_Drive_AllowNetworkPath(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_AllowNetworkPath", cmdSP);
        }

        public static string Get_AirCarrierCert(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_GetAirCarrierCert", cmdSP);
        }

        public static string TaxID__Disclaimer(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_TaxDisclaimer", cmdSP);
        }

        public static string GetSQLVersionInfo(string ConnectionString)
        {
            // Runs query text rather than a procedure, and passes a null command instead of a new
            // one; @@version is the server's version text.
            return CalvaTia.Data.AccessSP.Manual_Query_String(ConnectionString, "SELECT @@version", (SqlCommand)null);
        }

        public static string LogBooks_AllItems_CategoryName(string ConnectionString)
        {
            // TOP 1 limits the result to a single row, so the helper receives one value even if
            // the table holds several rows.
            return CalvaTia.Data.AccessSP.Manual_Query_String(ConnectionString, "SELECT TOP 1 lbook_allitems_name FROM Options_All", (SqlCommand)null);
        }

        public static string Get_PicsLocation(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_GetPicsLocation", cmdSP);
        }

        public static string Get_PilotServicesRename(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_PilotServicesRename", cmdSP);
        }

        public static string Get_ObberoWSOverride(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_ObberoWSOverride", cmdSP);
        }

        public static string Get_WarrantyInvoiceRename(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_WarrantyRename", cmdSP);
        }

        public static string Get_ReportRename(string ConnectionString, string ReportRename_FieldName)
        {
            var cmdSP = new SqlCommand();
            // The field name is wrapped in square brackets with each closing bracket doubled, so
            // the server reads it as one column identifier: "rename_x" becomes "[rename_x]", "a]b"
            // becomes "[a]]b]", and a null name becomes "[]".
            string SafeFieldName = "[" + (ReportRename_FieldName ?? "").Replace("]", "]]") + "]";
            // Only the column name varies; the table is fixed to Report_Renames and only its first
            // returned row is read.
            return CalvaTia.Data.AccessSP.Manual_Query_String(ConnectionString, "SELECT TOP 1 " + SafeFieldName + " FROM Report_Renames", cmdSP);
        }

        public static bool Get_TClockLogging(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_TClockLog", cmdSP);
        }

        public static bool NoCellPhonePriority(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "OptionsAll_NoCellPhonePriority", cmdSP);
        }
        public static bool FAA8130__UseMonthDDYYYY(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_8130MonthDDYY", cmdSP);
        }
        public static bool MParts__List_NoThread(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_NoMPartListThread", cmdSP);
        }
        public static bool IsMotorCycle(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_IsMo", cmdSP);
        }
        public static bool UseNewUserCount(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_UNUC", cmdSP);
        }
        public static bool WO__TrackDiscrepCactionChanges(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // The result is held in a local so the command can be disposed before it is returned;
            // the readers below that follow this shape do the same.
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_LogWOTxtChgs", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool PO__Receive_Warranty_DefaultToBlank(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_POReceiveWarrantyBlank", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Reports__No_Carriage_Returns(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_ReportsNoCarriageReturns", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool LogBook__FullPage_AlwaysShowHeader(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_LogBookFullPageHdrAlways", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool TimeClock__Reports_NoOvertime(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_TimeClock_Rpt_NoOT", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static int Get_SchedulerWriteMode(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // Integer variant of the same pattern, through Int_SP.
            var ReturnValue = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Options_All_SchedulerWriteMode", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static int Get_Cores_DaysAheadDue(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Options_All_GetDaysDueForCores", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string Get_LastBackup_Information(string ConnectionString, string CatalogName)
        {
            // Any exception, from building the parameter, from the connection or from the
            // procedure, is caught and returned as an empty string, so "" stands for both a
            // failure and an empty result.
            try
            {
                var cmdSP = new SqlCommand();
                // The catalog name is declared as VarChar of size 50, so a longer name is cut to
                // its first 50 characters when sent.
                cmdSP.Parameters.Add("@catalog", SqlDbType.VarChar, 50);
                cmdSP.Parameters["@catalog"].Value = CatalogName;
                var ReturnStrings = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "CheckLastBackup", cmdSP);
                cmdSP.Dispose(); cmdSP = null;
                return ReturnStrings;
            }
            catch(System.Exception ex)
            { return ""; }
        }
        public static bool Get_IsGreatPlains(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_UsingGP", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Disable__SendDatcoMedia_Message(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_DisableSendGARRITIXMsg", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Compliance__Reports_SortByCreationOrder(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_ComplianceRptByID", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool PO__Service_EnableGeneralEstimateArrival(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_GetUseEstArrivalServicePO", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool SelectLotScreen__ShowPONumberInsteadofLocation(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_SelectLotShowPONum", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool WO__Invoice_DefaultCurrencyForTax(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_DefaultCurrencyForTax", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Use__FAA_Database_Customers(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_UseFAADB", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool WO__HideWarrantyWorkByWordsOnInvoice(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_HideWarrantyWords", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string DefaultStatus(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_GetDefaultStatus", cmdSP);
        }

        public static string Obbero_OverrideOrderType(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_GetOrderType", cmdSP);
        }

        public static string Get_EPAChargeRename(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_GetEPARename", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string Get_Far91411Rename(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_Far91411_Rename", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string Get_Far91413Rename(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_Far91413_Rename", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string WO__OpenButLocked_Status(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_StatOpenButLocked", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string WO__OnlyTrueOpenStatusForNewItems(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_WOOnlyNewItemsToStatus", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static string DefaultDepartmentForWORO(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Options_All_DefaultDepartWORO", cmdSP);
        }
        public static string GetNewWOStatusOverride(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // The NOLOCK table hint reads without waiting on locks held by other sessions, so the
            // returned status may include changes not yet committed.
            return CalvaTia.Data.AccessSP.Manual_Query_String(ConnectionString, "SELECT TOP 1 wo_new_status FROM Options_All with(nolock)", cmdSP);
        }
        public static bool AskForPasswordOnReopen(string ConnectionString)
        {
            // Any exception, such as the column not existing, is caught and reported as false.
            try
            {
                var cmdSP = new SqlCommand();
                return CalvaTia.Data.AccessSP.Manual_Query_Boolean(ConnectionString, "SELECT TOP 1 wo_reopen_ask_pwd FROM Options_All with(nolock)", cmdSP); 
            }
            catch
            { return false; }
        }

        public static string[] GetRejectedInfo(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_GetRejectionInfo", cmdSP);
            // Both slots start empty and stay empty when the procedure returns no rows; otherwise
            // slots 0 and 1 take the first two columns of the first row, later rows are ignored,
            // and a DBNull cell becomes "".
            string[] ReturnStrings = { "", "" }; // 2 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = DataDisplay.Rows[0][0].ToString();
                ReturnStrings[1] = DataDisplay.Rows[0][1].ToString();
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }
        public static string[] FAA8130_SecondaryReport(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            // Same two-slot shape as GetRejectedInfo, read from the first row of a different
            // procedure; the returned table is disposed before the array is returned.
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "F8130_RPT_HEADERS", cmdSP);
            string[] ReturnStrings = { "", "" }; // 2 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = DataDisplay.Rows[0][0].ToString();
                ReturnStrings[1] = DataDisplay.Rows[0][1].ToString();
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }
        public static string[] CustomerBillingSummary_GetInfo(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_BillingInfo_Get", cmdSP);
            // Slots 2 and 3 start null rather than "", so with no rows the caller gets { "", "",
            // null, null }. With a row, columns 0 and 2 are copied as text and the flags in
            // columns 1 and 3 become "1" or "0": a row of ("Summary", true, "Text", false) gives {
            // "Summary", "1", "Text", "0" }.
            string[] ReturnStrings = { "", "", null, null }; // 4 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = DataDisplay.Rows[0][0].ToString();
                ReturnStrings[2] = DataDisplay.Rows[0][2].ToString();
                // The flag columns go through Convert.ToBoolean, so a DBNull in column 1 or 3
                // throws instead of falling back to "0".
                if (Convert.ToBoolean(DataDisplay.Rows[0][1])) ReturnStrings[1] = "1"; else ReturnStrings[1] = "0";
                if (Convert.ToBoolean(DataDisplay.Rows[0][3])) ReturnStrings[3] = "1"; else ReturnStrings[3] = "0";
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }
        public static string[] FAA8130_EasaRenames(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_GetForm1AndEasaRenames", cmdSP);
            string[] ReturnStrings = { "", "" }; // 2 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = DataDisplay.Rows[0][0].ToString();
                ReturnStrings[1] = DataDisplay.Rows[0][1].ToString();
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }
        public static string WOMaintenancePrintout_Rename(string ConnectionString)
        {
            string ReturnString; //1 array
            var cmdSP = new SqlCommand();
            // Returns column 0 of the first row as text, or "" when the procedure returns no rows.
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_GetWOMaintRename", cmdSP);
            ReturnString = "";
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnString = DataDisplay.Rows[0][0].ToString();
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnString;
        }

        public static string[] FingerPrint_ServerInfo(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_GetFPInfo", cmdSP);
            string[] ReturnStrings = { "", "" }; // 2 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = DataDisplay.Rows[0][0].ToString();
                ReturnStrings[1] = DataDisplay.Rows[0][1].ToString();
                // A port of "0" or "" becomes "1200", the same fallback FingerPrint_ServerPort
                // uses; with no rows both slots stay "", so the 1200 fallback applies only when a
                // row comes back.
                if (ReturnStrings[1] == "0" || ReturnStrings[1] == "") ReturnStrings[1] = "1200";
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }

        public static bool[] FAA8130_EasaUseUniqueTrackNumbers(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var DataDisplay = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Options_All_GetForm1AndEasaUniqueTracks", cmdSP);
            // Both flags are false when no row is returned; with a row, a DBNull cell throws from
            // Convert.ToBoolean rather than falling back to false.
            bool[] ReturnStrings = { false, false }; // 2 array
            if (DataDisplay.Rows.Count > 0)
            {
                ReturnStrings[0] = Convert.ToBoolean(DataDisplay.Rows[0][0]);
                ReturnStrings[1] = Convert.ToBoolean(DataDisplay.Rows[0][1]);
            }
            cmdSP.Dispose(); cmdSP = null;
            DataDisplay.Dispose(); DataDisplay = null;

            return ReturnStrings;
        }

        public static bool UseMonthNameWhenPossible(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_UseMonthName", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool DisableNoConnectPoolWarning(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_DisableNoConnectPoolWarning", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool WO_Maint_Report_CustomFENRIMEXSettings(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_GetMaintFENRIMEXCust", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static void CustomerBillingSummary_SetInfo(string ConnectionString, string ReportName, bool UseDateRangeInNumber, string Disclaimer, bool ShowParts)
        {
            var cmdSP = new SqlCommand();
            // Each parameter has an explicit type and size: the report name goes as VarChar(50)
            // and the disclaimer as VarChar(3999), so longer strings are cut to those lengths when
            // sent, and the two bools go as Bit.
            cmdSP.Parameters.Add("@report_name", SqlDbType.VarChar, 50);
            cmdSP.Parameters.Add("@use_range", SqlDbType.Bit, 1);
            cmdSP.Parameters.Add("@show_parts", SqlDbType.Bit, 1);
            // Values are assigned by name after all four parameters exist, so the order of these
            // Add calls does not decide which value each parameter gets.
            cmdSP.Parameters.Add("@disclaimer", SqlDbType.VarChar, 3999);
            cmdSP.Parameters["@report_name"].Value = ReportName;
            cmdSP.Parameters["@use_range"].Value = UseDateRangeInNumber;
            cmdSP.Parameters["@show_parts"].Value = ShowParts;
            cmdSP.Parameters["@disclaimer"].Value = Disclaimer;
            // Runs the procedure for its effect only, then disposes the command.
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Options_All_BillingInfo_Set", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
        }

        public static bool Log_ForIntegration(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            return CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_ILog", cmdSP);
        }
        public static bool Log_ForPartsOnlyIntegration(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_SelectILogParts", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool UseFourDecimals(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_Use4Decimals", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Show_EasaForm1(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_ShowEasa", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Translate__Invoices(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_AllowTranslateInvoices", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Compliance__Upcoming_AskForIndividualFilter(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_AskFilterComplUpcom", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }

        public static bool LogBook__UseAirframeOnEngines(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_AFonEng", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }

        public static int Printer_ErrorHandleMode(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Options_All_LogBookMode", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static void ActivateIntegrationLogging(string ConnectionString, bool Activate)
        {
            var cmdSP = new SqlCommand();
            // This Add overload takes the value itself and infers the parameter type from it, a
            // bit for a bool; unlike the other writers, the command is not disposed here.
            cmdSP.Parameters.Add("@ilog", Activate);
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Options_All_ILog_Set", cmdSP);
        }
        public static bool Mooney_UpdatePartsOnline(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_UpdateMooneyOnline", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool Obbero_IsSAP(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_ObberoIsSAP", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }
        public static bool DisablePOShippingPoint01(string ConnectionString)
        {
            var cmdSP = new SqlCommand();
            var ReturnValue = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Options_All_GetShippingNoP01", cmdSP);
            cmdSP.Dispose(); cmdSP = null;
            return ReturnValue;
        }

        public static bool NoRepairStationWording(string ConnectionString)
        {
            try
            {
                var cmdSP = new SqlCommand();
                // Reads the first returned row's flag through query text; any exception, such as a
                // missing column or a failed connection, is caught and reported as false.
                var ReturnValue = CalvaTia.Data.AccessSP.Manual_Query_Boolean(ConnectionString, "SELECT TOP 1 no_wording_rprstn FROM Options_All", cmdSP);
                cmdSP.Dispose(); cmdSP = null;
                return ReturnValue;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        #endregion
    }
}
