/*
 * Maps work-order, invoice, parts, CAMP and accounting settings of Options onto single fields of
 * row 0 of table 0 in ds, one property per column. Every getter first checks LoadedInfo and
 * returns false or an empty string when it is not set, and bool getters also turn any read or
 * conversion error into false. Every setter does nothing unless LoadedInfo is true; otherwise it
 * writes the field and sets IsDirty, so values assigned before loading are dropped without notice.
 * String setters check the length of the untrimmed value against a per-field limit and throw
 * ApplicationException("ui101") when it is exceeded, then store the trimmed text.
 */
using System;

namespace LanraRel.Config
{
	/// <summary>
	/// Summary description for Options.
	/// </summary>
	public partial class Options
    {
        #region Vars
        /// <summary>
        /// The getter returns true only when LoadedInfo is set and Convert.ToBoolean of the
        /// pick_lb_items field gives true; a stored true or a nonzero number does. A DBNull field
        /// makes Convert.ToBoolean throw InvalidCastException, and an empty table makes Rows[0]
        /// throw, and the catch turns both into false. So a null field reads the same as a stored
        /// false.
        /// </summary>
        public bool Pick_LogBookItems_ToShow
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["pick_lb_items"]);
                    }
                    return false;
                }
                catch (Exception)
                {
                    return false;
                }
            }
            // When LoadedInfo is false the assignment is dropped and IsDirty keeps its old value.
            // Otherwise IsDirty is set even when the new value equals the stored one, so any
            // assignment after loading marks the options as changed. There is no try/catch here,
            // so an error from the row assignment reaches the caller.
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["pick_lb_items"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// The column-name string is the only link between this property and its stored field, and
        /// the two names differ (wo_signoff_goto_next_final here), so renaming the property leaves
        /// storage unchanged while changing the string moves it to another field.
        /// </summary>
        public bool WO_Signoff_GotoNext_Final
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_signoff_goto_next_final"]);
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
                    ds.Tables[0].Rows[0]["wo_signoff_goto_next_final"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// A result of false can mean three things: LoadedInfo is not set, the field could not be
        /// read or converted, or the stored value is false. Callers cannot tell these apart from
        /// the return value.
        /// </summary>
        public bool WO_CheckForPartOnItemWhenAdding
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                    {
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["check_for_part_onitem"]);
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
                    ds.Tables[0].Rows[0]["check_for_part_onitem"] = value;
                    IsDirty = true;
                }
            }
        }
		/// <summary>
		/// If the field holds text, Convert.ToBoolean parses it as a bool, so "True" or "false" in
		/// any letter case work, while "1" or "yes" throw FormatException and the catch returns
		/// false.
		/// </summary>
		public bool WO_AlwaysChargeMinHrsOnItems {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_alwaysminhrs_items"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			// The bool is assigned as given. Reading it back passes through Convert.ToBoolean
			// again, so true written here reads back as true once LoadedInfo is set.
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_alwaysminhrs_items"]=value;
					IsDirty=true;
				}
			}
		}	
		public bool WO_NoDeleteItemConfirmationIfLaborParts {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_no_dbl_delitem_confirm"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_no_dbl_delitem_confirm"]=value;
					IsDirty=true;
				}
			}
		}	
		/// <summary>
		/// Stored in wo_require_ata_code, apart from WO_AskForATACodeWhenNewItem's
		/// wo_everyitem_atacode column; setting one never changes the other.
		/// </summary>
		public bool WO_RequireATACodeBeforeWork {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_require_ata_code"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_require_ata_code"]=value;
					IsDirty=true;
				}
			}
		}	
		public bool WO_AskWhoCreatedItemIfShopAccount {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_askcreateby_shop"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_askcreateby_shop"]=value;
					IsDirty=true;
				}
			}
		}	
		public bool WO_AskForATACodeWhenNewItem {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_everyitem_atacode"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_everyitem_atacode"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// WO_OverridesDetailed and WO_OverridesDetailed_Only live in separate columns, and no code
		/// here ties one to the other, so each can be set on its own.
		/// </summary>
		public bool WO_OverridesDetailed {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_detailed_overrides"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_detailed_overrides"]=value;
					IsDirty=true;
				}
			}
		}	
		public bool WO_OverridesDetailed_Only {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_detailed_overrides_only"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_detailed_overrides_only"]=value;
					IsDirty=true;
				}
			}
		}	
		/// <summary>
		/// Like every bool flag here, reading before loading yields false, so code that reads this
		/// flag early sees the same value as a stored false.
		/// </summary>
		public bool WORO_AutomaticOvertimeIsByWO {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_auto_ot_isbywo"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_auto_ot_isbywo"]=value;
					IsDirty=true;
				}
			}
		}
		public bool WORO_CustomerReview_AlsoHideLaborFields {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_custreview_hide_wolabor"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_custreview_hide_wolabor"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Setting this writes only wo_pullticket_show_warr_date; it does not touch any other
		/// display flag in the row.
		/// </summary>
		public bool WO_ShowWarrantyDate_PullTicket {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_pullticket_show_warr_date"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_pullticket_show_warr_date"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Invoices_ShowLotNumber {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_invoice_showlotnumber"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_invoice_showlotnumber"]=value;
					IsDirty=true;
				}
			}
		}	
		/// <summary>
		/// This property has only a getter, so hide_wo_num_lbook can be read through it but not
		/// assigned, and reading it never sets IsDirty.
		/// </summary>
		public bool Hide_WONumber_LogBook {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["hide_wo_num_lbook"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
		}
		/// <summary>
		/// This property is read-only in the same way: format_tax_percentage is returned as a bool,
		/// with errors and the unloaded state both giving false.
		/// </summary>
		public bool TaxPercent_SpecialFormat {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["format_tax_percentage"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
		}
		/// <summary>
		/// Invoices_ShowTaxPercentage is stored in invoices_showtaxpercent, apart from the
		/// read-only TaxPercent_SpecialFormat flag above; assigning it does not affect that flag.
		/// </summary>
		public bool Invoices_ShowTaxPercentage {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["invoices_showtaxpercent"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["invoices_showtaxpercent"]=value;
					IsDirty=true;
				}
			}
		}		
		/// <summary>
		/// Unlike the bool getters, string getters have no try/catch, so a missing column or empty
		/// table after loading throws to the caller. A DBNull field reads as an empty string,
		/// because DBNull.ToString returns String.Empty.
		/// </summary>
		public string Rename_Tax {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["rename_tax"].ToString();
				}
				return "";
			}	
			// The limit here is 19 characters, because 20 or more throws. The length is checked
			// before Trim, so 18 letters plus two trailing spaces (20 characters) throws even
			// though 18 would be stored. A null value throws NullReferenceException at
			// value.Length before the row is touched.
			set {
				if(LoadedInfo) {
					if(value.Length>=20) {
						throw new ApplicationException("ui101");
					}
					// Trim runs after the check, so the stored text can be shorter than the
					// assigned text. Reading the property back after assigning " GST " gives
					// "GST".
					ds.Tables[0].Rows[0]["rename_tax"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// An empty result means either LoadedInfo is not set or the stored field is empty or null;
		/// the getter does not tell these apart.
		/// </summary>
		public string WORO_ConvertedQuote_Status {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["woro_convert_quote_status"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					// This limit is inclusive: exactly 50 characters is accepted, while most
					// string setters here reject 50. Example: a 50-character status passes here
					// but would throw in Obbero_VendorName.
					if(value.Length>50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["woro_convert_quote_status"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/* Parts */
		public string Obbero_VendorName {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["obbero_vendor_name"].ToString();
				}
				return "";
			}	
			// The limit is 49 characters, because 50 or more throws. A 49-character name passes,
			// is trimmed and is stored, and IsDirty is set.
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["obbero_vendor_name"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		public string Obbero_DefaultDepartment {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["obbero_default_depart"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["obbero_default_depart"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// The limit and trimming match the other obbero_ text fields, so a value accepted by
		/// Obbero_DefaultDepartment is also accepted here.
		/// </summary>
		public string Obbero_DefaultShipTo {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["obbero_default_ship"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["obbero_default_ship"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Stored in obbero_always_new_po, independent of obbero_allowbackorders below; each flag
		/// reads false until it is loaded and stored as true.
		/// </summary>
		public bool Obbero_AlwaysNewPO {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["obbero_always_new_po"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["obbero_always_new_po"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Obbero_AllowBackorders {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["obbero_allowbackorders"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["obbero_allowbackorders"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Trailing spaces returned here can come only from the row itself, because the setter
		/// trims on write.
		/// </summary>
		public string Obbero_ShipCode {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["obbero_shipcode"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					// This check uses > rather than >=, so exactly 20 characters is accepted. A
					// 20-character code passes here, but the same length throws in Rename_Tax.
					if(value.Length>20) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["obbero_shipcode"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/* END Parts */
		//CAMP
		public string CAMP_Username {
			// Returns the camp_username text as stored. The setter trims, so values written
			// through this class never carry leading or trailing spaces.
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["camp_username"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["camp_username"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// The password is returned exactly as held in camp_password, and the setter trims it on
		/// write, so " abc " is stored and read back as "abc". Passwords that need edge spaces
		/// cannot be kept through this property.
		/// </summary>
		public string CAMP_Password {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["camp_password"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["camp_password"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// CAMP_ImportATA and CAMP_ImportATA_SetRegNumberLimit are separate columns; setting the
		/// limit flag does not switch on the import flag or the reverse.
		/// </summary>
		public bool CAMP_ImportATA {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["camp_import_ata"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["camp_import_ata"]=value;
					IsDirty=true;
				}
			}
		}
		public bool CAMP_ImportATA_SetRegNumberLimit {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["camp_import_ata_limitnnum"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["camp_import_ata_limitnnum"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Backed by the evlevia_pass_to_complete column. It follows the same 49-character limit
		/// and trimming as the other text settings, and reads as an empty string before loading.
		/// </summary>
		public string Accounting_PasswordToComplete {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["evlevia_pass_to_complete"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["evlevia_pass_to_complete"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Stored in wo_inv_parts_showship; the getter converts whatever the field holds, and any
		/// failure reads as false.
		/// </summary>
		public bool WO_Invoice_Parts_ShowShipping {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_parts_showship"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_inv_parts_showship"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// The column dontask_tachtimes_wo holds the flag as named by the property, so true read
		/// here means the stored value is true, not its inverse.
		/// </summary>
		public bool WO_DontAskForTachTimes_OnCreate {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["dontask_tachtimes_wo"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["dontask_tachtimes_wo"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// There are six separate department flags (labor, parts, OSR, OSR parts, ship-in,
		/// ship-out), each in its own using_evlevia_wo_departs column. Setting one leaves the other
		/// five unchanged.
		/// </summary>
		public bool Accounting_EVLEVIA_UseWODepartmentsForLabor {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Accounting_EVLEVIA_UseWODepartmentsForParts {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs_parts"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs_parts"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Before loading this reads false, which looks the same as accounts not being marked set
		/// up in the stored row.
		/// </summary>
		public bool Accounting_EVLEVIA_AccountsAreSet {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["evlevia_accounts_are_setup"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["evlevia_accounts_are_setup"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Stored in evlevia_po_useinvnum; like the other flags, a later assignment marks IsDirty
		/// even when the value is unchanged.
		/// </summary>
		public bool Accounting_EVLEVIA_UsePOInvoiceNumbersInstead {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["evlevia_po_useinvnum"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["evlevia_po_useinvnum"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Accounting_EVLEVIA_UseWODepartmentsForOSR {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs_osr"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs_osr"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Accounting_EVLEVIA_UseWODepartmentsForOSRParts {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs_osr_parts"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs_osr_parts"]=value;
					IsDirty=true;
				}
			}
		}
		public bool Accounting_EVLEVIA_UseWODepartmentsForShipIn {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs_shipin"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs_shipin"]=value;
					IsDirty=true;
				}
			}
		}	
		public bool Accounting_EVLEVIA_UseWODepartmentsForShipOut {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_wo_departs_shipout"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_wo_departs_shipout"]=value;
					IsDirty=true;
				}
			}	
		}
		/// <summary>
		/// The property name and the column name evlevia_usenewtaxmethod differ, so a search for
		/// the column string is needed to find this field's other uses.
		/// </summary>
		public bool Accounting_EVLEVIA_UseTaxSystem {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["evlevia_usenewtaxmethod"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["evlevia_usenewtaxmethod"]=value;
					IsDirty=true;
				}
			}	
		}
		/// <summary>
		/// Stored in using_evlevia_extratax, a column separate from evlevia_usenewtaxmethod; the
		/// two flags are read and set independently.
		/// </summary>
		public bool Accounting_EVLEVIA_BreakdownExtraTaxes {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["using_evlevia_extratax"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["using_evlevia_extratax"]=value;
					IsDirty=true;
				}
			}	
		}
		/// <summary>
		/// Stored in allowsignoff_noca. A read error gives false, the same as a stored false.
		/// </summary>
		public bool WO_Allow_SignoffsIfNoCaction {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["allowsignoff_noca"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["allowsignoff_noca"]=value;
					IsDirty=true;
				}
			}
		}
		public bool WO_LogBook_ShowADandSB {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_lb_show_ad_sb"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_lb_show_ad_sb"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// This is one of four separate finish and completion flags (this one, the serialized-parts
		/// flag, the outstanding-parts flag and the blank-signoffs flag), each with its own column
		/// and no link between them here.
		/// </summary>
		public bool WO_CannotMarkFinished_WithNoPrimarySignoff {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_nofinished_wout_primary"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_nofinished_wout_primary"]=value;
					IsDirty=true;
				}
			}
		}
		public bool WO_CannotFinalSignoff_MissingSerializedParts {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_nomissingpartsns_b4_finalinsp"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_nomissingpartsns_b4_finalinsp"]=value;
					IsDirty=true;
				}
			}
		}
		public bool WO_CannotMarkFinished_WithOutstandingParts {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["nofinish_outstandparts"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["nofinish_outstandparts"]=value;
					IsDirty=true;
				}
			}
		}
        /// <summary>
        /// String getters return the field's ToString text. A non-string column value would come
        /// back in its default string form rather than throwing.
        /// </summary>
        public string Accounting_EVLEVIA_Vendor_Payable
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["evlevia_vendor_acctpayable"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // The check counts the untrimmed length, so 49 characters pass and 50 throw
                    // ApplicationException("ui101"). The row and IsDirty stay unchanged when it
                    // throws.
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["evlevia_vendor_acctpayable"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        public string Accounting_EVLEVIA_TaxGroup
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["evlevia_taxgroup"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["evlevia_taxgroup"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Backed by evlevia_deposit_acctreceivable. Its limit, trimming and dirty marking match
        /// the other EVLEVIA account text fields.
        /// </summary>
        public string Accounting_EVLEVIA_Deposit_Receive
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["evlevia_deposit_acctreceivable"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["evlevia_deposit_acctreceivable"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        public string Accounting_EVLEVIA_OTCReturn
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["evlevia_otc_return"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["evlevia_otc_return"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Backed by evlevia_deposit_undeposited. An empty string is accepted and stored, and
        /// reading it back gives "".
        /// </summary>
        public string Accounting_EVLEVIA_Deposit_Undeposited
        {
            get
            {
                if (LoadedInfo)
                {
                    return ds.Tables[0].Rows[0]["evlevia_deposit_undeposited"].ToString();
                }
                return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    if (value.Length >= 50)
                    {
                        throw new ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["evlevia_deposit_undeposited"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
		/// <summary>
		/// Stored in no_wo_complete_open_signoffs, a column distinct from
		/// wo_nofinished_wout_primary; the two flags are set separately.
		/// </summary>
		public bool WO_CannotMarkCompleted_WithBlankPrimarySignoffs {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_wo_complete_open_signoffs"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["no_wo_complete_open_signoffs"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// The column name is wo_inv_showstattechrep, which does not follow the property name word
		/// for word; the column string is what decides the stored field.
		/// </summary>
		public bool WO_Invoice_ShowStatusLeadSalesRep {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_showstattechrep"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_inv_showstattechrep"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Stored in wo_inv_esthrs_flat; nothing here reads or changes other invoice flags when
		/// this one is set.
		/// </summary>
		public bool WO_Invoice_ShowEstimatedHours_ForFlatRate {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_esthrs_flat"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_inv_esthrs_flat"]=value;
					IsDirty=true;
				}
			}
		}	
		/// <summary>
		/// Stored in wo_inv_showretail_if_discounted; an assignment before LoadedInfo is set is
		/// lost, not queued.
		/// </summary>
		public bool WO_Invoice_ShowRetailIfDiscounted {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_inv_showretail_if_discounted"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_inv_showretail_if_discounted"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Reads techlog_noamountgen; a DBNull field reads as false through the catch.
		/// </summary>
		public bool TechLogs_DoNotShowAmountGenerated {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["techlog_noamountgen"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["techlog_noamountgen"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// OTC quotes, OTC invoices and PO parts each keep their own sort-by-created flag
		/// (otc_quote_bydatecreated, otc_inv_sortbydatecreate and po_parts_bydatecreated), so
		/// changing one sort order does not change the others.
		/// </summary>
		public bool OTC_Quote_SortByDateCreated {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_quote_bydatecreated"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["otc_quote_bydatecreated"]=value;
					IsDirty=true;
				}
			}
		}
		public bool OTC_Invoice_SortByDateCreated {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_inv_sortbydatecreate"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["otc_inv_sortbydatecreate"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// The limit here is 49 characters, much wider than Rename_Tax's 19. Example: a
		/// 30-character name is accepted here but would throw in Rename_Tax.
		/// </summary>
		public string OTC_UsageTaxRename {
			get {
				if(LoadedInfo) {
					return ds.Tables[0].Rows[0]["otc_usage_rename"].ToString();
				}
				return "";
			}	
			set {
				if(LoadedInfo) {
					if(value.Length>=50) {
						throw new ApplicationException("ui101");
					}
					ds.Tables[0].Rows[0]["otc_usage_rename"]=value.Trim();
					IsDirty=true;
				}
			}
		}
		#region MParts - Physical Inventory
		/// <summary>
		/// Stored in mparts_physinv_showcost; it reads false until a true value has been loaded
		/// into the row.
		/// </summary>
		public bool MParts_PhysicalInventory_ShowCost_Instead {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["mparts_physinv_showcost"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["mparts_physinv_showcost"]=value;
					IsDirty=true;
				}
			}
		}
		/// <summary>
		/// Stored in mparts_physinvrpt_usegenloc, independent of the show-cost flag above; both can
		/// be true at once.
		/// </summary>
		public bool MParts_PhysicalInventory_ShowGeneralLocation {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["mparts_physinvrpt_usegenloc"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["mparts_physinvrpt_usegenloc"]=value;
					IsDirty=true;
				}
			}
		}
		#endregion
		#region PO - Parts
		/// <summary>
		/// Stored in po_parts_bydatecreated; like all setters here it writes the bool and sets
		/// IsDirty only after loading.
		/// </summary>
		public bool PO_Parts_SortByDateCreated {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_parts_bydatecreated"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["po_parts_bydatecreated"]=value;
					IsDirty=true;
				}
			}
		}
		#endregion
		#region WO Tech
		/// <summary>
		/// Stored in no_advanced_taxchecking_wo. Reading before loading, or reading a null field,
		/// gives false.
		/// </summary>
		public bool WO_NoAdvancedTaxChecking {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["no_advanced_taxchecking_wo"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["no_advanced_taxchecking_wo"]=value;
					IsDirty=true;
				}	
			}		
		}	
		/// <summary>
		/// Stored in wo_estinfo_checkifmodified; assigning it after loading always sets IsDirty,
		/// even to the current value.
		/// </summary>
		public bool WO_Estimate_CheckIfModified {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_estinfo_checkifmodified"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_estinfo_checkifmodified"]=value;
					IsDirty=true;
				}	
			}		
		}	
		/// <summary>
		/// Stored in wo_est_show_ownerauth. It works like the other flags: the getter gives false
		/// on any error, and the setter is a no-op until LoadedInfo is true.
		/// </summary>
		public bool WO_Estimate_ShowOwnerAuthorization {
			get {
				try {
					if(LoadedInfo) {
						return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_est_show_ownerauth"]);
					}
					return false;
				}
				catch(Exception){
					return false;
				}
			}
			set {
				if(LoadedInfo) {
					ds.Tables[0].Rows[0]["wo_est_show_ownerauth"]=value;
					IsDirty=true;
				}	
			}		
		}	
		#endregion
		#endregion Vars
    }
}
