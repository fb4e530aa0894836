/*
 * Applies preset permission profiles to a user's record, copies one user's profile under a new
 * username, and wraps stored procedures for per-user settings: list sorting, limited work-order
 * statuses, parts-request access, item-list view mode and employee-cost visibility. SetAccess is
 * the one instance method: it rewrites the first row of the record's loaded dataset `ds` in layers
 * and saves it. Every other method is static, takes a connection string on each call, and hands a
 * parameter-only SqlCommand plus a procedure name to a CalvaTia.Data.AccessSP helper.
 * ListSorts_Get and ListSorts_Set share one procedure, with @is_set choosing read or write, and
 * use -1 as the column value meaning no saved sort. Only the two list-sort methods catch
 * exceptions; the others have no catch of their own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using LanraRel;
using LanraRel.Records;

namespace LanraRel.Config
{
    public partial class Users : EBisGeneral_Record
    {
        /// <summary>
        /// Builds the preset in layers on the record's first row. None clears the row through
        /// SetAllBooleans(false). Any other type starts from SetAllBooleans(true), then a shared
        /// block turns a long list of columns off, then the switch adjusts four specific roles. A
        /// type not named in the switch keeps the shared result. Many columns are assigned more
        /// than once, and the last assignment in execution order decides what is stored.
        /// </summary>
        public void SetAccess(AccessType t)
        {
            // This first SaveInfo runs before the row is fetched; the preset then writes over that
            // row, and a second SaveInfo follows at the end.
            SaveInfo();
            // Only row 0 of table 0 is changed. If no row is loaded, this indexer throws
            // IndexOutOfRangeException before anything is written.
            DataRow dr = ds.Tables[0].Rows[0];
            // None is handled entirely by the blanket false fill; none of the exception lists or
            // role cases below run for it.
            if (t == AccessType.None)
            {
                // Set access to nothing
                CalvaTia.Data.SetFields.SetAllBooleans(dr, false);
            }
            else
            {
                // Start from every boolean set to true, so any column not named below, such as
                // create_wo or view_mp, stays granted for a non-None type unless a role case turns
                // it off.
                CalvaTia.Data.SetFields.SetAllBooleans(dr, true);

                // Exceptions to All Access
                dr["ro_canreceive"] = false;
                dr["mp_export_history"] = false;
                dr["mparts_doall_markup"] = false;
                dr["acc_otc_no_reopen_processed"] = false;
                dr["acc_otc_cannot_edit_review"] = false;
                dr["fuel_invoice_limit_to_truck"] = false;
                dr["fuel_invoice_hide_costs"] = false;
                dr["po_status_movedown"] = false;
                dr["approve_pos"] = false;
                dr["po_chgnums"] = false;
                dr["wo_general_editwheninspect_nonvit"] = false;
                dr["ro_general_editwheninspect_nonvit"] = false;
                dr["tech_noaddnametoservice"] = false;
                // Picture and file columns for each area start off here; each role case re-enables
                // only the areas it works in, e.g. Technician_Normal gets back just acc_AC_Pics
                // and acc_AC_Files.
                dr["acc_Tools_Pics"] = false;
                dr["acc_Tools_Files"] = false;
                dr["acc_MP_Pics"] = false;
                dr["acc_MP_Files"] = false;
                dr["acc_PO_Pics"] = false;
                dr["acc_PO_Files"] = false;
                dr["acc_OTC_Pics"] = false;
                dr["acc_OTC_Files"] = false;
                dr["acc_AC_Pics"] = false;
                dr["acc_AC_Files"] = false;
                dr["acc_Cust_Pics"] = false;
                dr["acc_Cust_Files"] = false;
                dr["acc_Vend_Pics"] = false;
                dr["acc_Vend_Files"] = false;
                dr["acc_Cores_Pics"] = false;
                dr["acc_Cores_Files"] = false;
                dr["wo_techlog_delete"] = false;
                dr["admin_menu_techtrack"] = false;
                dr["wo_parts_default_qtyused_0"] = false;
                // po_chgnums is set false here and again further down; repeating the same value
                // changes nothing, and System_Administrator and Parts still set it true in the
                // switch.
                dr["po_chgnums"] = false;
                dr["noprnt_lb_ifnotcompleted"] = false;
                dr["inspect_rii"] = false;
                dr["wo_status_no_reopen"] = false;
                dr["ro_status_no_reopen"] = false;
                dr["tclock_adjustments"] = false;
                dr["mp_snapshot_view"] = false;
                dr["mp_snapshot_create"] = false;

                // Notification columns start off; System_Administrator and Parts turn all six back
                // on, while Technician_Inspector enables only the tool and vendor-approval ones.
                dr["notify_mp_expiring"] = false;
                dr["notify_mp_minlevels"] = false;
                dr["notify_tools_expiring"] = false;
                dr["notify_mp_expired"] = false;
                dr["notify_tools_expired"] = false;
                dr["notify_vendor_approval"] = false;
                dr["acc_Cores_Pics"] = false;
                dr["acc_Cores_Files"] = false;
                dr["acc_AC_DuplicateComplianceHeli"] = false;
                dr["ot_hours_start"] = false;
                dr["ot_hours_start_timeclock"] = false;


                // New access for all access

                dr["wo_parts_nodeduct"] = false;
                dr["ro_parts_nodeduct"] = false;
                dr["ac_duplicate_ad_appliances"] = false;

                dr["wo_parts_chgpn"] = false;
                dr["ro_parts_chgpn"] = false;
                dr["wo_item_auth_yes"] = false;
                dr["ro_item_auth_yes"] = false;

                // Parts-request columns start off for every role: System_Administrator enables all
                // five, and Parts enables only mark_issued and mark_received.
                dr["wo_preq_always_approve"] = false;
                dr["wo_preq_batch_approve"] = false;
                dr["wo_preq_mark_issued"] = false;
                dr["wo_preq_mark_received"] = false;
                dr["wo_preq_movebackuplist"] = false;
                dr["vendor_edit_approval"] = false;
                dr["parts_assign_tech"] = false;

                // This number replaces the false assigned to the same column earlier, so every
                // non-None preset stores 8 in ot_hours_start_timeclock, while ot_hours_start keeps
                // false.
                dr["ot_hours_start_timeclock"] = 8;
                dr["acc_AC_DuplicateComplianceHeli"] = false;

                dr["acc_Cores_Pics"] = false;

                dr["po_chgnums"] = false;
                dr["mp_vendorprice_add"] = false;
                dr["mp_vendorprice_delete"] = false;
                dr["limit_wo_signoffs"] = false;
                dr["wo_general_editwheninspect_nonvit"] = false;
                dr["ro_general_editwheninspect_nonvit"] = false;
                dr["wo_general_editwheninspect"] = false;
                dr["wo_parts_editwheninspect"] = false;
                dr["ro_general_editwheninspect"] = false;
                dr["ro_parts_editwheninspect"] = false;
                // No role case touches is_disabled, so every non-None preset leaves the account
                // with this flag false.
                dr["is_disabled"] = false;
                dr["does_integration"] = false;
                dr["view_at"] = false;
                dr["view_tech"] = false;
                dr["view_prefs"] = false;
                dr["admin_delete_all"] = false;
                // admin_menu stays false for every role except System_Administrator, which is the
                // only case that sets it true.
                dr["admin_menu"] = false;
                dr["edit_currencies"] = false;
                dr["log_creates"] = false;
                dr["log_deletes"] = false;
                dr["log_edits"] = false;
                dr["log_views"] = false;
                dr["log_prints"] = false;
                dr["chg_tech_info"] = false;
                dr["time_over"] = false;
                // Inspection columns start off; System_Administrator and Technician_Inspector set
                // is_inspect and inspect_p true, Parts sets only inspect_p, and always_inspect_p
                // is never re-enabled.
                dr["inspect_p"] = false;
                dr["always_inspect_p"] = false;
                dr["is_inspect"] = false;
                dr["colorful_ui"] = false;
                // is_tech is turned back on by System_Administrator, Technician_Normal and
                // Technician_Inspector, but not by Parts.
                dr["is_tech"] = false;
                // This column receives the number 0 rather than a boolean, and no role case
                // changes it.
                dr["is_tech_allloc"] = 0;
                dr["is_training"] = false;
                // access_all_loc, is_training and the log_* columns are not re-enabled by any role
                // case, so even administrators end with them false.
                dr["access_all_loc"] = false;
                dr["receive_cores"] = false;
                dr["import_export_wos"] = false;
                dr["wo_pic_access"] = false;
                dr["create_cores"] = false;
                dr["delete_cores"] = false;
                dr["edit_cores"] = false;
                dr["view_cores"] = false;
                dr["receive_cores"] = false;
                dr["edit_customitems"] = false;
                dr["check_upgrades"] = false;
                dr["ac_times_only"] = false;
                dr["limit_caction_use"] = false;
                dr["mparts_batch_price_update"] = false;
                dr["view_timeclock_active"] = false;
                dr["allow_login_no_tclock"] = false;
                dr["view_sma_log"] = false;
                dr["wo_hideallrates_rpts"] = false;
                dr["is_general_account"] = false;

                dr["log_stock_chgs"] = false;

                // For new users
                dr["upgrade_only_notify"] = true;
                // upgrade_only_notify, set just above, is the one true default in this block; only
                // System_Administrator turns it back off.
                dr["default_manuf_number"] = false;
                dr["allow_login_no_tclock"] = false;
                dr["no_login_only"] = false;
                dr["wo_no_billing_info"] = false;
                dr["ro_no_billing_info"] = false;
                dr["receive_parts_request_msgs"] = false;
                dr["wo_login_yes_only"] = false;
                dr["default_customer_review_mode"] = false;
                dr["warn_no_backup"] = false;
                dr["limit_wo_signoffs"] = false;
                dr["view_totals_wo"] = false;
                dr["woro_chg_nnum_or_cust"] = false;
                dr["override_billinginfoedit_quotes"] = false;
                dr["view_totals_otc"] = false;
                dr["view_totals_po"] = false;
                // tclock_adjust starts off and is granted only by System_Administrator.
                dr["tclock_adjust"] = false;

                dr["notify_tools_expiring"] = false;

                // This true overrides the false set a few lines earlier, so every non-None preset
                // logs stock changes.
                dr["log_stock_chgs"] = true;

                // Only four roles get extra changes; any other non-None AccessType keeps the
                // shared defaults above. Each case writes over those defaults, so a column the
                // case doesn't mention keeps its shared value.
                switch (t)
                {
                    // Re-enables most columns the shared block switched off, including admin_menu,
                    // approvals, notifications, exports and every attachment column. It still
                    // leaves is_disabled, access_all_loc, admin_delete_all and the log_* columns
                    // at false.
                    case AccessType.System_Administrator:
                        {
                            dr["mp_export_history"] = true;
                            dr["ro_canreceive"] = true;

                            dr["acc_Cores_Pics"] = true;
                            dr["parts_assign_tech"] = true;
                            dr["acc_AC_DuplicateComplianceHeli"] = true;
                            dr["warn_no_backup"] = true;

                            dr["notify_mp_expiring"] = true;
                            dr["notify_mp_minlevels"] = true;
                            dr["wo_techlog_delete"] = true;
                            dr["vendor_edit_approval"] = true;
                            dr["woro_big_export"] = true;

                            dr["notify_mp_expired"] = true;
                            dr["notify_tools_expired"] = true;
                            dr["notify_tools_expiring"] = true;
                            dr["notify_vendor_approval"] = true;

                            dr["ac_duplicate_ad_appliances"] = true;

                            dr["view_sma_log"] = true;
                            dr["is_tech"] = true;

                            dr["chg_tech_info"] = true;
                            dr["time_over"] = true;

                            dr["is_inspect"] = true;
                            dr["inspect_rii"] = true;

                            dr["mp_snapshot_view"] = true;
                            dr["mp_snapshot_create"] = true;

                            dr["mp_vendorprice_add"] = true;
                            dr["mp_vendorprice_delete"] = true;

                            dr["tclock_adjust"] = true;
                            dr["view_totals_otc"] = true;
                            dr["view_totals_po"] = true;
                            dr["tclock_adjust"] = true;

                            dr["warn_no_backup"] = true;
                            dr["check_upgrades"] = true;
                            dr["acc_AC_DuplicateComplianceHeli"] = true;

                            dr["woro_chg_nnum_or_cust"] = true;
                            dr["override_billinginfoedit_quotes"] = true;
                            dr["view_totals_wo"] = true;
                            dr["inspect_rii"] = true;
                            dr["po_chgnums"] = true;

                            dr["approve_pos"] = true;
                            dr["wo_preq_always_approve"] = true;
                            dr["wo_preq_batch_approve"] = true;
                            dr["wo_preq_mark_issued"] = true;
                            dr["wo_preq_mark_received"] = true;
                            dr["wo_preq_movebackuplist"] = true;

                            dr["inspect_p"] = true;

                            dr["admin_menu"] = true;

                            dr["import_export_wos"] = true;
                            dr["wo_pic_access"] = true;

                            dr["mparts_batch_price_update"] = true;

                            dr["view_sma_log"] = true;

                            dr["create_cores"] = true;
                            dr["delete_cores"] = true;
                            dr["edit_cores"] = true;
                            dr["view_cores"] = true;

                            dr["receive_cores"] = true;


                            dr["view_at"] = true;
                            dr["view_tech"] = true;
                            dr["view_prefs"] = true;

                            dr["edit_customitems"] = true;

                            dr["view_timeclock_active"] = true;

                            dr["edit_currencies"] = true;

                            // These false values override the shared block; upgrade_only_notify
                            // was set true there, so administrators end with it off.
                            dr["upgrade_only_notify"] = false;
                            dr["wo_hideallrates_rpts"] = false;
                            dr["wo_no_view_timereport_cost"] = false;
                            // The two _nonvit columns are set false and then true just below, so
                            // the later true is what is saved.
                            dr["wo_general_editwheninspect_nonvit"] = false;
                            dr["ro_general_editwheninspect_nonvit"] = false;
                            dr["ro_general_editwheninspect_nonvit"] = true;
                            dr["wo_general_editwheninspect_nonvit"] = true;

                            dr["acc_Tools_Pics"] = true;
                            dr["acc_Tools_Files"] = true;

                            dr["acc_MP_Pics"] = true;
                            dr["acc_MP_Files"] = true;

                            dr["acc_PO_Pics"] = true;
                            dr["acc_PO_Files"] = true;

                            dr["acc_OTC_Pics"] = true;
                            dr["acc_OTC_Files"] = true;

                            dr["acc_AC_Pics"] = true;
                            dr["acc_AC_Files"] = true;

                            dr["acc_Cust_Pics"] = true;
                            dr["acc_Cust_Files"] = true;

                            dr["acc_Vend_Pics"] = true;
                            dr["acc_Vend_Files"] = true;

                            dr["acc_Cores_Pics"] = true;
                            dr["acc_Cores_Files"] = true;
                            break;
                        }
                    // Grants parts, purchasing, cores, price and notification columns, and takes
                    // away work orders, repair orders, schedules, aircraft records and action
                    // items. Columns such as create_mp or view_po are not named here, so they keep
                    // whatever the blanket true fill gave them.
                    case AccessType.Parts:
                        {
                            dr["acc_Cores_Pics"] = true;
                            dr["parts_assign_tech"] = true;

                            // view_activetimers_full is not in the shared block, so this line is
                            // what turns it off for Parts; view_totals_wo was already false and is
                            // restated.
                            dr["view_activetimers_full"] = false;
                            dr["view_totals_wo"] = false;
                            dr["view_totals_otc"] = true;
                            dr["view_totals_po"] = true;
                            dr["po_chgnums"] = true;
                            dr["wo_preq_mark_issued"] = true;
                            dr["wo_preq_mark_received"] = true;
                            dr["approve_pos"] = true;

                            dr["inspect_p"] = true;

                            dr["mp_snapshot_view"] = true;
                            dr["mp_snapshot_create"] = true;

                            dr["mp_vendorprice_add"] = true;
                            dr["mp_vendorprice_delete"] = true;

                            dr["notify_mp_expiring"] = true;
                            dr["notify_mp_minlevels"] = true;
                            dr["notify_mp_expired"] = true;
                            dr["notify_tools_expired"] = true;
                            dr["notify_vendor_approval"] = true;
                            dr["notify_tools_expiring"] = true;

                            // Work-order and repair-order create, status and delete columns are
                            // cleared here, since the blanket true fill would otherwise leave them
                            // granted to this role.
                            dr["create_wo"] = false;
                            dr["status_wo"] = false;
                            dr["delete_wo"] = false;

                            dr["create_ro"] = false;
                            dr["status_ro"] = false;
                            dr["delete_ro"] = false;

                            dr["create_sch"] = false;
                            dr["delete_sch"] = false;
                            dr["edit_sch"] = false;
                            dr["view_sch"] = false;

                            dr["create_ac"] = false;
                            dr["delete_ac"] = false;
                            dr["edit_ac"] = false;
                            dr["view_ac"] = false;

                            dr["create_cores"] = true;
                            dr["delete_cores"] = true;
                            dr["edit_cores"] = true;
                            dr["view_cores"] = true;

                            dr["receive_cores"] = true;

                            dr["edit_actionitems"] = false;

                            dr["wo_general_create"] = false;
                            dr["wo_general_edit"] = false;
                            dr["wo_general_delete"] = false;

                            dr["ro_general_create"] = false;
                            dr["ro_general_edit"] = false;
                            dr["ro_general_delete"] = false;

                            // Owner columns for work and repair orders are cleared along with the
                            // general create/edit/delete rights above.
                            dr["wo_general_owner"] = false;
                            dr["ro_general_owner"] = false;

                            dr["view_at"] = false;
                            dr["view_tech"] = false;
                            dr["view_prefs"] = false;

                            dr["mparts_batch_price_update"] = true;
                            dr["log_stock_chgs"] = true;

                            dr["receive_parts_request_msgs"] = true;
                            dr["upgrade_only_notify"] = true;
                            dr["wo_hideallrates_rpts"] = false;
                            dr["wo_no_view_timereport_cost"] = false;

                            dr["acc_MP_Pics"] = true;
                            dr["acc_MP_Files"] = true;

                            dr["acc_PO_Pics"] = true;
                            dr["acc_PO_Files"] = true;

                            dr["acc_OTC_Pics"] = true;
                            dr["acc_OTC_Files"] = true;

                            dr["acc_Vend_Pics"] = true;
                            dr["acc_Vend_Files"] = true;
                            dr["acc_Cores_Pics"] = true;
                            dr["acc_Cores_Files"] = true;
                            break;
                        }
                    // Grants general create and edit on work and repair orders, but not top-level
                    // create_wo/create_ro, status or delete. Parts, tools, OTC, PO and mv records
                    // are hidden entirely, and schedules may be created and viewed but not edited
                    // or deleted.
                    case AccessType.Technician_Normal:
                        {
                            dr["time_over"] = true;
                            // wo_login_yes_only is false in the shared block and is turned on only
                            // for the two technician roles.
                            dr["wo_login_yes_only"] = true;
                            dr["is_tech"] = true;
                            dr["wo_pic_access"] = true;

                            dr["create_wo"] = false;
                            dr["status_wo"] = false;
                            dr["delete_wo"] = false;

                            dr["create_ro"] = false;
                            dr["status_ro"] = false;
                            dr["delete_ro"] = false;

                            dr["create_sch"] = true;
                            dr["delete_sch"] = false;
                            dr["edit_sch"] = false;
                            dr["view_sch"] = true;

                            dr["create_mv"] = false;
                            dr["delete_mv"] = false;
                            dr["edit_mv"] = false;
                            dr["view_mv"] = false;

                            dr["create_mp"] = false;
                            dr["delete_mp"] = false;
                            dr["edit_mp"] = false;
                            // Parts records cannot be viewed by this role.
                            dr["view_mp"] = false;

                            dr["create_tools"] = false;
                            dr["delete_tools"] = false;
                            dr["edit_tools"] = false;
                            dr["view_tools"] = false;

                            dr["create_otc"] = false;
                            dr["delete_otc"] = false;
                            dr["edit_otc"] = false;
                            dr["view_otc"] = false;
                            dr["status_otc"] = false;

                            dr["create_po"] = false;
                            dr["delete_po"] = false;
                            dr["edit_po"] = false;
                            dr["view_po"] = false;
                            dr["status_po"] = false;

                            dr["wo_general_create"] = true;
                            dr["wo_general_edit"] = true;
                            dr["wo_general_delete"] = false;

                            dr["ro_general_create"] = true;
                            dr["ro_general_edit"] = true;
                            dr["ro_general_delete"] = false;

                            dr["view_at"] = true;
                            dr["view_tech"] = true;
                            dr["view_prefs"] = false;


                            dr["upgrade_only_notify"] = true;
                            dr["wo_hideallrates_rpts"] = false;
                            dr["wo_no_view_timereport_cost"] = false;

                            dr["acc_AC_Pics"] = true;
                            dr["acc_AC_Files"] = true;


                            // These two OTC columns are not named in the shared block, so without
                            // these lines they would keep the blanket true.
                            dr["otc_allowpartsdeduction_onadd"] = false;
                            dr["otc_edit_deduct"] = false;

                            break;
                        }

                    // This case has no braces and ends at its own break. It adds inspection,
                    // repair-order receiving, duplicate-compliance and export columns on top of
                    // technician rights. It does not name create_wo, status_wo or the schedule
                    // columns, so unlike Technician_Normal they keep the shared-layer value.
                    case AccessType.Technician_Inspector:
                        dr["ro_canreceive"] = true;
                        dr["notify_vendor_approval"] = true;

                        dr["otc_allowpartsdeduction_onadd"] = false;
                        dr["otc_edit_deduct"] = false;

                        dr["woro_chg_nnum_or_cust"] = true;
                        dr["override_billinginfoedit_quotes"] = true;
                        dr["inspect_rii"] = true;
                        dr["woro_big_export"] = true;

                        // view_prefs is set false here and true again further down in this case;
                        // the later true is what the preset stores.
                        dr["view_prefs"] = false;

                        dr["notify_tools_expiring"] = true;
                        dr["notify_tools_expired"] = true;
                        dr["notify_tools_expiring"] = true;
                        dr["wo_login_yes_only"] = true;


                        dr["acc_AC_DuplicateComplianceHeli"] = true;
                        dr["ac_duplicate_ad_appliances"] = true;

                        // The _nonvit edit columns are set true here and again lower in the case;
                        // both assignments give the same result.
                        dr["wo_general_editwheninspect_nonvit"] = true;
                        dr["ro_general_editwheninspect_nonvit"] = true;

                        dr["is_tech"] = true;
                        dr["inspect_p"] = true;
                        dr["is_inspect"] = true;

                        dr["chg_tech_info"] = true;
                        dr["time_over"] = true;
                        dr["wo_pic_access"] = true;
                        dr["view_timeclock_active"] = true;

                        dr["create_mv"] = false;
                        dr["delete_mv"] = false;
                        dr["edit_mv"] = false;
                        dr["view_mv"] = false;

                        dr["create_mp"] = false;
                        dr["delete_mp"] = false;
                        dr["edit_mp"] = false;
                        dr["view_mp"] = false;

                        dr["create_otc"] = false;
                        dr["delete_otc"] = false;
                        dr["edit_otc"] = false;
                        dr["view_otc"] = false;
                        dr["status_otc"] = false;

                        dr["create_po"] = false;
                        dr["delete_po"] = false;
                        dr["edit_po"] = false;
                        dr["view_po"] = false;
                        dr["status_po"] = false;

                        dr["create_tools"] = false;
                        dr["delete_tools"] = false;
                        dr["edit_tools"] = false;
                        dr["view_tools"] = false;

                        dr["view_at"] = true;
                        dr["view_tech"] = true;
                        dr["view_prefs"] = true;

                        dr["upgrade_only_notify"] = true;
                        dr["wo_hideallrates_rpts"] = false;
                        dr["wo_no_view_timereport_cost"] = false;
                        dr["wo_general_editwheninspect_nonvit"] = true;
                        dr["ro_general_editwheninspect_nonvit"] = true;

                        dr["acc_Tools_Pics"] = true;
                        dr["acc_Tools_Files"] = true;

                        dr["acc_AC_Pics"] = true;
                        dr["acc_AC_Files"] = true;

                        dr["acc_Cust_Pics"] = true;
                        dr["acc_Cust_Files"] = true;


                        break;
                }
            }


            // IsDirty is raised before saving, the same pairing Duplicate_UserProfile uses before
            // its SaveInfo, so the rewritten row is treated as changed.
            IsDirty = true;
            SaveInfo();
        }

        /// <summary>
        /// Creates a new user row whose columns are copied from an existing user, then saves it as
        /// an insert. Both names are checked first through GetID, where 0 means not found. A
        /// missing source or an already-used target throws ApplicationException before anything is
        /// written; for example, copying userA to userB when userB already has an ID throws the
        /// second exception.
        /// </summary>
        public static void Duplicate_UserProfile(string ConnectionString, string Current_UserName, string New_Username)
        {
            if (GetID(ConnectionString, Current_UserName) == 0)
            {
                throw new System.ApplicationException("The username you specified does not exist.");
            }

            if (GetID(ConnectionString, New_Username) != 0)
            {
                throw new System.ApplicationException("The new username specified already exists in GarnoDor.");
            }

            Users u = new Users(ConnectionString, "");
            // u holds the source profile, and its row 0 is the copy source.
            u.LoadInfo(0, Current_UserName, false);

            Users u2 = new Users(ConnectionString, "");
            // u2 is loaded only so its table can supply the schema and the save path for the new
            // row.
            u2.LoadInfo(0, "", false);

            // Do not copy new user's info
            DataTable dt2 = u2.GetActualDataTable();
            // NewRow builds a detached row with dt2's columns; it joins the table only at Rows.Add
            // below.
            DataRow dr2 = dt2.NewRow();

            // Copies the source's row 0 into the detached row. id, username, password, initials
            // and inspect_password are passed as the columns to leave out, so credential and key
            // values are not carried over while permission columns are.
            CalvaTia.Data.CopyDataTable_Row.CopyData_IgnoreErrors(u.GetActualDataTable().Rows[0], dr2, "id", "username", "password", "initials", "inspect_password");

            // first_name, last_name and timeclock_code were copied from the source, so they are
            // overwritten after the copy along with the new username.
            dr2["username"] = New_Username;
            dr2["first_name"] = "";
            dr2["last_name"] = "";
            dr2["timeclock_code"] = "";

            // WillInsert and IsDirty are both set before SaveInfo, so the save treats the added
            // row as a new record to insert.
            dt2.Rows.Add(dr2);
            u2.WillInsert = true;
            u2.IsDirty = true;
            u2.SaveInfo();

            // Both records are released with Dispose_Everything once the insert has run.
            u2.Dispose_Everything();
            u2 = null;

            u.Dispose_Everything();
            u = null;
        }

        /// <summary>
        /// Reads a saved list-sort setting for one user and list type. It starts from Column = -1
        /// and IsDescending = false, the values returned when nothing is stored or any step fails,
        /// since every exception is caught and discarded. Example: a user who never sorted the list
        /// gets Column -1, which ListSorts_Set treats as nothing to save.
        /// </summary>
        public static ListSorts_Settings ListSorts_Get(string ConnectionString, string UserName, ListSorts_Type t)
        {
            ListSorts_Settings ret = new ListSorts_Settings();
            ret.Column = -1;
            ret.IsDescending = false;

            try
            {
                SqlCommand cmd = new SqlCommand();
                // The same five parameters as ListSorts_Set are declared because both methods go
                // through one procedure; @is_set tells a read from a write.
                cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
                cmd.Parameters.Add("@type", SqlDbType.Int, 4);
                cmd.Parameters.Add("@is_set", SqlDbType.Bit, 1);
                cmd.Parameters.Add("@col", SqlDbType.SmallInt, 2);
                cmd.Parameters.Add("@desc", SqlDbType.Bit, 1);

                cmd.Parameters["@username"].Value = UserName;
                cmd.Parameters["@type"].Value = (int)t;
                // @is_set false makes this call a read; @col and @desc carry the placeholders 0
                // and false rather than anything from the caller.
                cmd.Parameters["@is_set"].Value = false;
                cmd.Parameters["@col"].Value = 0;
                cmd.Parameters["@desc"].Value = false;

                DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_Windows_GetSet_ListSorts", cmd);
                // Only the first row is used: column 0 is the sort column and column 1 the
                // descending flag. If converting column 1 throws, Column has already been
                // assigned, and that partly filled result is returned.
                if (dt.Rows.Count != 0)
                {
                    ret.Column = Convert.ToInt32(dt.Rows[0][0]);
                    ret.IsDescending = Convert.ToBoolean(dt.Rows[0][1]);
                }

                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            {
            }

            return ret;
        }

        public static void ListSorts_Set(string ConnectionString, string UserName, ListSorts_Type t, int Col, bool IsDescending)
        {
            if (Col == -1) return;

            try
            {
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
                cmd.Parameters.Add("@type", SqlDbType.Int, 4);
                cmd.Parameters.Add("@is_set", SqlDbType.Bit, 1);
                // @col is SmallInt, so Col must fit within -32768..32767; a value outside that
                // range fails when the command runs, and the catch below absorbs that failure.
                cmd.Parameters.Add("@col", SqlDbType.SmallInt, 2);
                cmd.Parameters.Add("@desc", SqlDbType.Bit, 1);

                cmd.Parameters["@username"].Value = UserName;
                cmd.Parameters["@type"].Value = (int)t;
                cmd.Parameters["@is_set"].Value = true;
                cmd.Parameters["@col"].Value = Col;
                cmd.Parameters["@desc"].Value = IsDescending;

                CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "Users_Windows_GetSet_ListSorts", cmd);

                cmd.Dispose();
                cmd = null;
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Adds a work-order status to the user's limited list through Users_WO_Status002 and
        /// returns whatever table the procedure produces. There is no catch here, so a failing call
        /// reaches the caller.
        /// </summary>
        public static DataTable LimitedStatus_Add(string ConnectionString, string UserName, string WOStatus)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            // Both the username and the status are VarChar(50) parameters, so longer values do not
            // fit these declared sizes.
            cmd.Parameters.Add("@status", SqlDbType.VarChar, 50);

            cmd.Parameters["@username"].Value = UserName;
            cmd.Parameters["@status"].Value = WOStatus;

            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_WO_Status002", cmd);

            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Lists the user's limited statuses through Users_WO_Status001 and returns the table as
        /// the procedure builds it.
        /// </summary>
        public static DataTable LimitedStatus_List(string ConnectionString, string UserName)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;

            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_WO_Status001", cmd);

            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Removes one limited-status entry by passing both the entry ID and the username to
        /// Users_WO_Status003, then returns the procedure's result table.
        /// </summary>
        public static DataTable LimitedStatus_Remove(string ConnectionString, string UserName, int ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters["@id"].Value = ID;
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = UserName;

            DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Users_WO_Status003", cmd);

            cmd.Dispose();
            cmd = null;

            return dt;
        }

        /// <summary>
        /// Asks Users_PartsRequestAccess_Ordered for a yes/no answer keyed by numeric user ID
        /// rather than username; Boolean_SP turns the procedure's result into the return value.
        /// </summary>
        public static bool PartsRequestStatus_AccessTo_Ordered(string ConnectionString, long UserID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@user_id"].Value = UserID;

            bool Ret = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Users_PartsRequestAccess_Ordered", cmd);

            cmd.Dispose();
            cmd = null;

            return Ret;
        }

        /// <summary>
        /// Stores the user's last item-list view mode by user ID. Mode is passed through without
        /// any range check, and WOItem_ListMode_Get reads back what was stored.
        /// </summary>
        public static void WOItem_ListMode_Set(string ConnectionString, long UserID, int Mode)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@mode", SqlDbType.Int, 4);
            cmd.Parameters["@user_id"].Value = UserID;
            cmd.Parameters["@mode"].Value = Mode;

            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "WO_ItemsList_SetLastViewMode", cmd);

            cmd.Dispose();
            cmd = null;
        }

        /// <summary>
        /// Reads the mode stored by WOItem_ListMode_Set as an int from Int_SP; what comes back for
        /// a user with no stored mode depends on the procedure and that helper.
        /// </summary>
        public static int WOItem_ListMode_Get(string ConnectionString, long UserID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            cmd.Parameters["@user_id"].Value = UserID;

            int ret = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_ItemsList_GetLastViewMode", cmd);

            cmd.Dispose();
            cmd = null;

            return ret;
        }

        /// <summary>
        /// Looks up by username, not ID, whether employee cost may be shown; each call runs
        /// Users_CanShowEmployeeCosts again through Boolean_SP, and nothing is cached here.
        /// </summary>
        public static bool CanShowEmployeeCost(string ConnectionString, string Username)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
            cmd.Parameters["@username"].Value = Username;

            bool ret = CalvaTia.Data.AccessSP.Boolean_SP(ConnectionString, "Users_CanShowEmployeeCosts", cmd);

            cmd.Dispose();
            cmd = null;

            return ret;
        }

    }
}
