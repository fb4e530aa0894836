/*
 * Exposes a block of settings as typed properties over a single data row: each getter reads a
 * named column from Rows[0] of ds.Tables[0], and each setter writes that column and then raises
 * IsDirty. LoadedInfo gates both directions, so it has to be true before a read reflects stored
 * data or a write is kept. The boolean getters come in two forms. Most wrap the read in try/catch
 * and turn any failure into false, while the rest let lookup and conversion exceptions reach the
 * caller. The four string options check a length limit on write and store the trimmed text,
 * throwing ApplicationException when the limit is exceeded.
 */
using System;
using System.Data;

namespace LanraRel.Config
{
    /// <summary>
    /// Options. Each option is a property accessor that reads and writes its value directly in the loaded DataSet.
    /// 
    /// Setting an option sets the IsDirty flag to true, so that the changed values can be written back to the database.
    /// The LoadedInfo flag makes sure the DataSet has been loaded first; until then reading an option returns its default
    /// and setting it does nothing.
    /// </summary>

    public partial class Options
    {
        #region Version 1.00.0006	5/18/2006

        /// <summary>
        /// Maps to column parts_online_use_matrix. The getter and setter each spell the column name
        /// separately, so a change to one string must be matched in the other, or reads and writes
        /// will hit different columns.
        /// </summary>
        public bool Parts_Online_UseAutomaticMatrix
        {
            get
            {
                // The catch covers both the row lookup and the conversion. A DBNull in the column
                // makes Convert.ToBoolean throw InvalidCastException, a missing column throws from
                // the DataRow indexer, and an empty table throws on Rows[0]. Each of these yields
                // false instead of an exception.
                try
                {
                    // The LoadedInfo test sits inside the try, so the not-loaded case and every
                    // failure case return the same false, and callers cannot tell them apart.
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_online_use_matrix"]);
                    else
                        return false;
                }
                catch (Exception)
                {
                    // Worked conversions: an integer 1 gives true and 0 gives false, and the
                    // string "True" gives true. The string "1" makes Convert.ToBoolean throw
                    // FormatException, which lands here as false.
                    return false;
                }
            }
            set
            {
                // When LoadedInfo is false, the value is dropped and IsDirty keeps whatever it
                // held before.
                if (LoadedInfo)
                {
                    // Unlike the getter, the setter has no try/catch. An exception from the row
                    // indexer, such as a missing column or no Rows[0], reaches the caller.
                    ds.Tables[0].Rows[0]["parts_online_use_matrix"] = value;
                    // IsDirty is raised only after the store succeeds, so a failed assignment does
                    // not mark the data changed. Assigning the value that is already stored still
                    // raises it, because nothing compares old and new values.
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Reads and writes column parts_updateindivretail_priceupdate with the same guarded read
        /// as above. Not loaded, DBNull, a missing column and unconvertible content all come back
        /// as false.
        /// </summary>
        public bool Parts_ExternalPriceUpdate_DoIndivParts
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_updateindivretail_priceupdate"]);
                    else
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
                    ds.Tables[0].Rows[0]["parts_updateindivretail_priceupdate"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Backed by column mparts_use_manuf_num. A failed read and a stored false look identical,
        /// so a caller cannot detect a damaged or absent column through this property.
        /// </summary>
        public bool Parts_UseManufacturerPartNumber
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["mparts_use_manuf_num"]);
                    else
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
                    ds.Tables[0].Rows[0]["mparts_use_manuf_num"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_useshipto_default. A stored integer works as well as a bit, since
        /// Convert.ToBoolean gives true for any nonzero number: 2 or -1 read as true.
        /// </summary>
        public bool PO_UseShipToByDefault
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_useshipto_default"]);
                    else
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
                    ds.Tables[0].Rows[0]["po_useshipto_default"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_quote_warnnoship. The setter stores the bool boxed in the row, and later
        /// reads convert it back through Convert.ToBoolean, so a value just set round-trips
        /// unchanged.
        /// </summary>
        public bool OTC_Quote_WarnNoShipping
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_quote_warnnoship"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_quote_warnnoship"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_convert_quote_newdate. Setting this flag touches only its own column plus
        /// IsDirty, like every other setter in this file. No option here updates or checks another.
        /// </summary>
        public bool OTC_ConvertQuote_UseCurrentDate
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_convert_quote_newdate"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_convert_quote_newdate"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_invoice_warnnoship, kept apart from otc_quote_warnnoship, so turning one on
        /// leaves the other as it was.
        /// </summary>
        public bool OTC_Invoice_WarnNoShipping
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_invoice_warnnoship"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_invoice_warnnoship"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// String option on column otc_askbeforequote. Unlike the boolean flags, its getter has no
        /// try/catch, so a missing column or row throws to the caller.
        /// </summary>
        public string OTC_AskBeforeQuote
        {
            get
            {
                // ToString turns a DBNull in the column into an empty string, so an unset value
                // and the not-loaded fallback both read as "".
                if (LoadedInfo)
                    return ds.Tables[0].Rows[0]["otc_askbeforequote"].ToString();
                else
                    return "";
            }
            set
            {
                // The value is inspected only inside this branch. While not loaded, even a null or
                // oversized string is accepted silently, with no exception and no store.
                if (LoadedInfo)
                {
                    // 500 is the database field type for this option.
                    if (value.Length > 500)
                        throw new ApplicationException("ui101");

                    // The length check runs on the untrimmed text. So 501 characters that would
                    // trim to 10 are still rejected, while exactly 500 characters pass because the
                    // test is greater-than. A null value throws NullReferenceException at
                    // value.Length before reaching this store.
                    ds.Tables[0].Rows[0]["otc_askbeforequote"] = value.Trim();
                    // IsDirty is reached only when the length check passed and the store
                    // completed. A rejected value leaves both the row and IsDirty untouched.
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Same contract as OTC_AskBeforeQuote, but on column otc_askbeforeinvoice. It accepts up
        /// to 500 characters measured before trimming, reads DBNull back as an empty string and has
        /// no try/catch around the read.
        /// </summary>
        public string OTC_AskBeforeInvoice
        {
            get
            {
                if (LoadedInfo)
                    return ds.Tables[0].Rows[0]["otc_askbeforeinvoice"].ToString();
                else
                    return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // 500 is the database field type for this option.
                    if (value.Length > 500)
                        throw new ApplicationException("ui101");

                    // Trimmed text is what gets stored. Writing "  abc  " and reading it back
                    // gives "abc", so a caller comparing the read value to its input sees a
                    // difference.
                    ds.Tables[0].Rows[0]["otc_askbeforeinvoice"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_showlinkedpo, with the guarded read that returns false on any failure.
        /// </summary>
        public bool OTC_ShowLinkedPO
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_showlinkedpo"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_showlinkedpo"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_labels_woro. It is stored independently of po_labels_otc below, so both,
        /// either or neither may be true.
        /// </summary>
        public bool PO_Labels_WORO
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_labels_woro"]);
                    else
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
                    ds.Tables[0].Rows[0]["po_labels_woro"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_labels_otc. Its setter does not look at po_labels_woro.
        /// </summary>
        public bool PO_Labels_OTC
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_labels_otc"]);
                    else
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
                    ds.Tables[0].Rows[0]["po_labels_otc"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_mustapprove_beforestatuschg. The property only holds the setting, and nothing
        /// in this file applies it.
        /// </summary>
        public bool PO_MustBeApprovedToChangeStatus
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_mustapprove_beforestatuschg"]);
                    else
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
                    ds.Tables[0].Rows[0]["po_mustapprove_beforestatuschg"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_invoice_hidepo. The column wording differs from the property name, so tracing
        /// its use in queries means searching for the column string.
        /// </summary>
        public bool OTC_HidePurchaseOrderNum
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_invoice_hidepo"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_invoice_hidepo"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_create_usecustname, guarded read defaulting to false.
        /// </summary>
        public bool OTC_Create_UseCustomerName
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_create_usecustname"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_create_usecustname"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column use_biggerfont_lbook. This flag and the two font flags that follow are three
        /// separate columns. Nothing here makes them exclusive, so more than one can be true at
        /// once.
        /// </summary>
        public bool LogBook_UseBiggerFont
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_biggerfont_lbook"]);
                    else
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
                    ds.Tables[0].Rows[0]["use_biggerfont_lbook"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_logbook_extralargefont. Setting it does not clear use_biggerfont_lbook or
        /// wo_logbook_xxlfont.
        /// </summary>
        public bool LogBook_UseExtraLargeFont
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_logbook_extralargefont"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_logbook_extralargefont"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_logbook_xxlfont, the third independent font flag.
        /// </summary>
        public bool LogBook_UseXXLFont
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_logbook_xxlfont"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_logbook_xxlfont"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column logbook_notach_jet, with a guarded read.
        /// </summary>
        public bool LogBook_DoNotShowTach_OnJet
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["logbook_notach_jet"]);
                    else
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
                    ds.Tables[0].Rows[0]["logbook_notach_jet"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column lb_floatcategory, with a guarded read returning false on DBNull or a missing
        /// column.
        /// </summary>
        public bool LogBook_UseFloatCategory
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["lb_floatcategory"]);
                    else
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
                    ds.Tables[0].Rows[0]["lb_floatcategory"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column lbook_ia_is_license.
        /// </summary>
        public bool LogBook_RenameIA_License
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["lbook_ia_is_license"]);
                    else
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
                    ds.Tables[0].Rows[0]["lbook_ia_is_license"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column lbook_show_discrep_also.
        /// </summary>
        public bool LogBook_ShowDiscrep_Also
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["lbook_show_discrep_also"]);
                    else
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
                    ds.Tables[0].Rows[0]["lbook_show_discrep_also"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_noinsert_lkitname. For this negatively worded flag, a failed read returns
        /// false, which means the fallback is the setting's off state, not its "do not" behaviour.
        /// </summary>
        public bool WO_DoNotInsertLaborKitName
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_noinsert_lkitname"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_noinsert_lkitname"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column dontshow_tachtimes_wo_lb. Like the flag above, its fallback of false leaves the
        /// "do not" behaviour off.
        /// </summary>
        public bool WO_DoNotShowTimes_BeforeLogBookOrInvoice
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["dontshow_tachtimes_wo_lb"]);
                    else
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
                    ds.Tables[0].Rows[0]["dontshow_tachtimes_wo_lb"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column parts_noask_location. It is separate from never_ask_location below, and setting
        /// either one leaves the other unchanged.
        /// </summary>
        public bool Part_Delete_DoNotAsk_Location
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_noask_location"]);
                    else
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
                    ds.Tables[0].Rows[0]["parts_noask_location"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column never_ask_location. The name lacks the parts_ prefix used by its neighbour, so
        /// the two strings must not be confused when tracing use.
        /// </summary>
        public bool Part_Delete_NeverAsk_Location
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["never_ask_location"]);
                    else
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
                    ds.Tables[0].Rows[0]["never_ask_location"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column parts_noask_retail.
        /// </summary>
        public bool Part_Delete_DoNotAsk_Retail
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_noask_retail"]);
                    else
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
                    ds.Tables[0].Rows[0]["parts_noask_retail"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_inv_expandpkit.
        /// </summary>
        public bool OTC_ExpandPKits_OnInvoice
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_inv_expandpkit"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_inv_expandpkit"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column divisions_sep_instruct. It is stored independently of second_comp_is_division, so
        /// it keeps its value when that flag is turned off.
        /// </summary>
        public bool SecondCompanyDivision_UseSeparateInstructions
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["divisions_sep_instruct"]);
                    else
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
                    ds.Tables[0].Rows[0]["divisions_sep_instruct"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column second_comp_is_division. Its setter does not touch divisions_sep_instruct.
        /// </summary>
        public bool SecondCompany_IsDivision
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["second_comp_is_division"]);
                    else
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
                    ds.Tables[0].Rows[0]["second_comp_is_division"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_show_caction_est.
        /// </summary>
        public bool WO_Estimate_ShowCorrectiveAction
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_show_caction_est"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_show_caction_est"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_lb_asktimes_always.
        /// </summary>
        public bool WO_LogBook_AlwaysAskTimes
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_lb_asktimes_always"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_lb_asktimes_always"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wos_lb_pagenumattop. Note the wos_ prefix rather than wo_, which the string must
        /// keep to match the stored column.
        /// </summary>
        public bool WO_LogBook_ShowPageNumAtTop
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wos_lb_pagenumattop"]);
                    else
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
                    ds.Tables[0].Rows[0]["wos_lb_pagenumattop"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wos_lb_pgbrk, also under the wos_ prefix.
        /// </summary>
        public bool WO_LogBook_SupportPageBreaks
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wos_lb_pgbrk"]);
                    else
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
                    ds.Tables[0].Rows[0]["wos_lb_pgbrk"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_custest_nocreditcards. A failed read gives false, so the fallback is the "do
        /// not" behaviour being off.
        /// </summary>
        public bool WO_Estimate_DoNotShowCreditCards
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_custest_nocreditcards"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_custest_nocreditcards"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column woro_nostatuschange_amongopen.
        /// </summary>
        public bool WORO_DoNotAllowStatusChangeAmongOpenItems
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_nostatuschange_amongopen"]);
                    else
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
                    ds.Tables[0].Rows[0]["woro_nostatuschange_amongopen"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column woro_noeditstatus_whencontinued.
        /// </summary>
        public bool WORO_DoNotChangeStatus_AfterAddingContinuedItems
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["woro_noeditstatus_whencontinued"]);
                    else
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
                    ds.Tables[0].Rows[0]["woro_noeditstatus_whencontinued"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column continue_towo_markasopen. The column name does not share the property's WORO_
        /// wording.
        /// </summary>
        public bool WORO_ChangeStatus_ToWO_ToOpen
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["continue_towo_markasopen"]);
                    else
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
                    ds.Tables[0].Rows[0]["continue_towo_markasopen"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_verify_ownerauth_no.
        /// </summary>
        public bool WORO_VerifyOwnerAuthorizationNo
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_verify_ownerauth_no"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_verify_ownerauth_no"] = value;
                    IsDirty = true;
                }
            }
        }

        /// <summary>
        /// Column wo_est_donottotalwarr, with the guarded read like the rest of this group.
        /// </summary>
        public bool WO_Estimate_DoNotTotalWarrantyItems
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_est_donottotalwarr"]);
                    else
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
                    ds.Tables[0].Rows[0]["wo_est_donottotalwarr"] = value;
                    IsDirty = true;
                }
            }
        }

        #endregion

        #region Version 1.00.0005	4/25/2006
        /// <summary>
        /// Column levels_over_cost. It is guarded like the group above, so a DBNull read returns
        /// false rather than throwing.
        /// </summary>
        public bool DiscountLevels_AreOverCost
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["levels_over_cost"]);
                    else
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
                    ds.Tables[0].Rows[0]["levels_over_cost"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column parts_no_markup. It is guarded, and false on failure means the no-markup setting
        /// falls back to off.
        /// </summary>
        public bool Parts_NoMarkUpFormula
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_no_markup"]);
                    else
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
                    ds.Tables[0].Rows[0]["parts_no_markup"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column otc_po_editable_line_nos.
        /// </summary>
        public bool Parts_OTCPO_UseLineNumbers
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["otc_po_editable_line_nos"]);
                    else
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
                    ds.Tables[0].Rows[0]["otc_po_editable_line_nos"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0001	1/4/2006
        /// <summary>
        /// Column use_auto_price_parts, with no try/catch. A DBNull in the column makes
        /// Convert.ToBoolean throw InvalidCastException to the caller, and a missing column or
        /// missing row throws too. The guarded flags above return false in those cases.
        /// </summary>
        public bool Parts_AutoPrice
        {
            get
            {
                // Only the LoadedInfo test chooses the fallback here. Once loaded, every lookup or
                // conversion fault propagates to whoever read the property.
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_auto_price_parts"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_auto_price_parts"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column parts_indiv_inspect, unguarded. A DBNull value throws instead of reading as
        /// false.
        /// </summary>
        public bool Parts_UseIndivInspect
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_indiv_inspect"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["parts_indiv_inspect"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column use_partsrequeststatus, unguarded read.
        /// </summary>
        public bool WO_PartsRequestStatus_Use
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_partsrequeststatus"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_partsrequeststatus"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_checkin_useinvoice_in_lot, unguarded read.
        /// </summary>
        public bool PO_CheckIn_UseInvoiceNumberInLotField
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_checkin_useinvoice_in_lot"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_checkin_useinvoice_in_lot"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column mp_owner_all_aircraft, unguarded read.
        /// </summary>
        public bool Parts_StockOwner_IsAllAircraftForCustomer
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_owner_all_aircraft"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["mp_owner_all_aircraft"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column mp_delete_askreason, unguarded read.
        /// </summary>
        public bool Parts_AskForReasonOnMPQtyDelete
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_delete_askreason"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["mp_delete_askreason"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column update_online_realtime, unguarded. An unconvertible string such as "yes" throws
        /// FormatException to the caller.
        /// </summary>
        public bool Update_Online_RealTime
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["update_online_realtime"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["update_online_realtime"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column parts_no_indinsp_nonewrecords. Unlike its neighbours in this group it is guarded,
        /// so failures read as false. It is stored separately from parts_indiv_inspect, and nothing
        /// here links the two.
        /// </summary>
        public bool Parts_NoIndivInspect_DoNotAddDuplicatePartInstances
        {
            get
            {
                try
                {
                    if (LoadedInfo)
                        return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_no_indinsp_nonewrecords"]);
                    else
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
                    ds.Tables[0].Rows[0]["parts_no_indinsp_nonewrecords"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0000	Release Date: 11/29/2005
        /// <summary>
        /// Column server_notdecimalseparator, unguarded read.
        /// </summary>
        public bool Server_NotDecimalSeparator
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["server_notdecimalseparator"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["server_notdecimalseparator"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0002	Released: 2/9/2006
        /// <summary>
        /// Column parts_indiv_autoadd, unguarded. It is stored apart from parts_indiv_inspect, so
        /// enabling it does not turn that flag on.
        /// </summary>
        public bool Parts_IndivInspect_AutoAdd
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_indiv_autoadd"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["parts_indiv_autoadd"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0004	Released: 3/20/2006
        /// <summary>
        /// Column parts_auto_adjust_retail, unguarded read.
        /// </summary>
        public bool Parts_AutoAdjust_Retail
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["parts_auto_adjust_retail"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["parts_auto_adjust_retail"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0005	Released: 5/3/2006
        /// <summary>
        /// Column use_po_departments, unguarded read.
        /// </summary>
        public bool PO_UseDepartments
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_po_departments"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["use_po_departments"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column pos_use_backorder. Note the pos_ prefix, which the string must keep to match the
        /// stored column.
        /// </summary>
        public bool PO_UseBackOrder
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["pos_use_backorder"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["pos_use_backorder"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_no_complete_openitems, unguarded read.
        /// </summary>
        public bool PO_DoNotAllowCompleteIfOpenItems
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_no_complete_openitems"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_no_complete_openitems"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_checkin_ifopen, unguarded read.
        /// </summary>
        public bool PO_AllowCheckIn_IfStatusOpen
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_checkin_ifopen"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_checkin_ifopen"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_serv_show_partdescrip, unguarded read.
        /// </summary>
        public bool PO_Service_ShowPartsDescription
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_serv_show_partdescrip"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_serv_show_partdescrip"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0006	Released: 5/17/2006

        /// <summary>
        /// Column po_ask_depart_onwocreate. It is separate from po_ask_depart_onwocreate_parts
        /// below, and setting either leaves the other as it was.
        /// </summary>
        public bool PO_Service_AskForDepartmentOnWOCreate
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_ask_depart_onwocreate"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_ask_depart_onwocreate"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_checkin_shipiscost, unguarded read.
        /// </summary>
        public bool PO_Parts_CheckIn_ShippingIsCost
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_checkin_shipiscost"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_checkin_shipiscost"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_ask_depart_onwocreate_parts, the _parts counterpart of
        /// po_ask_depart_onwocreate.
        /// </summary>
        public bool PO_Parts_AskForDepartmentOnWOCreate
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_ask_depart_onwocreate_parts"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_ask_depart_onwocreate_parts"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column po_show_approval_invoice. It is named for an invoice although the property names
        /// a printout, so search by this string when tracing stored data.
        /// </summary>
        public bool PO_ShowApprovalonPrintout
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_show_approval_invoice"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_show_approval_invoice"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0007	Released: 6/14/2006
        /// <summary>
        /// Column po_serv_noaskserial, unguarded read.
        /// </summary>
        public bool PO_Service_DoNotAskForSerialNumber
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["po_serv_noaskserial"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["po_serv_noaskserial"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column qtyused_instock_woro, unguarded read.
        /// </summary>
        public bool Parts_WORO_QtyUsedMustBeInStock
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["qtyused_instock_woro"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["qtyused_instock_woro"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column wo_lb_show_techs_above_disclaimer, unguarded read.
        /// </summary>
        public bool WO_LogBook_ShowTechsAboveDisclaimer
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["wo_lb_show_techs_above_disclaimer"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["wo_lb_show_techs_above_disclaimer"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0008	Released: 8/10/2006
        /// <summary>
        /// String option on column auto_order_department. The limit test is greater-or-equal, so 49
        /// characters is the longest accepted and a 50-character value throws ApplicationException.
        /// The two 500-limit options, by contrast, accept exactly 500.
        /// </summary>
        public string PO_AutoOrder_Department
        {
            get
            {
                if (LoadedInfo)
                    return ds.Tables[0].Rows[0]["auto_order_department"].ToString();
                else
                    return "";
            }
            set
            {
                // As with the other string options, the length is measured before trimming, and a
                // null value throws NullReferenceException at value.Length. Neither check runs
                // while not loaded.
                if (LoadedInfo)
                {
                    // 50 is the database field type for this option.
                    if (value.Length >= 50)
                        throw new ApplicationException("ui101");

                    // The stored text is trimmed, so a 49-character input with padding is stored
                    // shorter and read back without the spaces.
                    ds.Tables[0].Rows[0]["auto_order_department"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column default_mpart_type, with the same 49-character ceiling, pre-trim measurement and
        /// empty-string fallback for DBNull or not loaded.
        /// </summary>
        public string MParts_DefaultPartType
        {
            get
            {
                if (LoadedInfo)
                    return ds.Tables[0].Rows[0]["default_mpart_type"].ToString();
                else
                    return "";
            }
            set
            {
                if (LoadedInfo)
                {
                    // 50 is the database field type for this option.
                    if (value.Length >= 50)
                        throw new ApplicationException("ui101");

                    ds.Tables[0].Rows[0]["default_mpart_type"] = value.Trim();
                    IsDirty = true;
                }
            }
        }
        #endregion

        #region Version 1.00.0009 Released: 1/10/2007
        /// <summary>
        /// Column mp_orderstk_showprefvend, unguarded read.
        /// </summary>
        public bool MParts_ShowPreferredVendorOnOrderForStock
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_orderstk_showprefvend"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["mp_orderstk_showprefvend"] = value;
                    IsDirty = true;
                }
            }
        }
        /// <summary>
        /// Column mp_costretailrpt_matrixprice, unguarded. A DBNull or missing column throws to the
        /// caller rather than reading as false.
        /// </summary>
        public bool MParts_UseMatrixOnCostRetail
        {
            get
            {
                if (LoadedInfo)
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["mp_costretailrpt_matrixprice"]);
                else
                    return false;
            }
            set
            {
                if (LoadedInfo)
                {
                    ds.Tables[0].Rows[0]["mp_costretailrpt_matrixprice"] = value;
                    IsDirty = true;
                }
            }
        }
        #endregion
    }
}
