/*
 * Keeps one work order item, the single row in ds.Tables[0], in memory and writes it back through
 * the data adapter da. Each property setter checks the item lock, the work order lock, IsLocked
 * and the security object objSec, in that order, before it writes to the row and sets IsDirty.
 * SaveInfo sends the pending changes and then runs the follow-up work: the integration log,
 * grouping and warranty events, currency conversion, text history and item number updates. Delete
 * marks the row deleted and sends it through SaveInfo with WillDelete set. Item status strings map
 * to sort numbers, which are stored next to the status.
 */
#region Using directives

using System;
using System.Data;
using System.Data.SqlClient;
using LanraRel;
using LanraRel.Config;
using LanraRel.Records.Customers;
using CalvaTia.Data;
using LanraRel.Security;
using CalvaTia.Text;

#endregion

namespace LanraRel.Records.WO {
    public partial class Estimate : EBisGeneral_Record {
        /// <summary>
        /// Does nothing unless IsDirty is set. The order of the steps matters: the lock and null
        /// checks and the before-save veto run first, then the audit stamp, then the update, and
        /// the follow-up actions run only after the database write has succeeded.
        /// </summary>
        public void SaveInfo(){
            // Both flags start false on every call, so an Event_OnBeforeSave handler can cancel
            // only this save by setting them.
            bCancelSave = false;
            bCancelSaveButKeepDirty = false;
            // Records whether ForItem_ConvertCurrency ran, so Event_CurrencyForItemChangedFinished
            // is raised once, after all the cleanup at the end.
            bool bDidCurrencyChange = false;

            if(IsDirty){
                // When the only change is the switch to Finished made by
                // SetItemStatus_ToFinished_IfContinued, the work order lock test is skipped, so
                // that change can still be written. Otherwise a locked work order clears IsDirty
                // and returns without writing, while the edited values stay in ds.
                if(!IsDirty_ChangedStatusToFinished){
                    if(Overview.ShouldWorkOrderBeLocked(dbString, lngLoadedWOID)){
                        IsDirty = false;
                        return;
                    }
                }

                // Deletes skip this check because the row is already marked deleted, and ADO.NET
                // throws when the current values of a deleted row are read.
                if(!WillDelete){
                    // A null in any of these seven text columns stops the save. With a subscriber,
                    // the event is raised and the method returns with IsDirty still true. With no
                    // subscriber, an ApplicationException is thrown.
                    if(ds.Tables[0].Rows[0]["discrep"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["caction"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["status_logbook"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["grouping"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["bill_to"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["warranty"] == System.DBNull.Value ||
                        ds.Tables[0].Rows[0]["warranty_claim"] == System.DBNull.Value)
                    {
                        bStopLoad = true;
                        bStopDueToTextNulls = true;
                        if(Event_RecordHasTextNulls != null){
                            Event_RecordHasTextNulls();
                            return;
                        }
                        else{
                            throw new System.ApplicationException("RecordHasTextNulls");
                        }
                    }
                }

                if(!WillDelete){
                    // bNoFireBeforeSave skips the before-save event for one save only, because the
                    // flag is cleared again after this block.
                    if(!bNoFireBeforeSave){
                        if(Event_OnBeforeSave != null){
                            Event_OnBeforeSave();
                        }
                        // A handler cancels the save by setting bCancelSave. IsDirty is cleared
                        // unless bCancelSaveButKeepDirty is also set, in which case the edits stay
                        // pending for a later save.
                        if(bCancelSave){
                            if(!bCancelSaveButKeepDirty){
                                IsDirty = false;
                            }
                            IsDirty_ChangedStatusToFinished = false;
                            bCancelSave = false;
                            bCancelSaveButKeepDirty = false;
                            return;
                        }
                    }
                }
                // Cleared on every path that reaches here, deletes included, so the skip never
                // carries over to the next call.
                bNoFireBeforeSave = false;

                if(!WillDelete){
                    // The audit columns are set before GetChanges, so they travel in the same
                    // update as the user's edits.
                    if(ds.Tables[0].Rows.Count > 0){
                        Last_Modified = System.DateTime.Now;
                        Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
                        Last_Modified_User = lngUserID;
                    }
                }

                bool bGetChange = false;
                // The command builder derives the insert, update and delete commands from da.
                // OverwriteChanges matches rows on the key alone, so a row that someone else
                // changed is overwritten instead of being rejected.
                SqlCommandBuilder cb = new SqlCommandBuilder(da);
                cb.ConflictOption = System.Data.ConflictOption.OverwriteChanges;

                // For an insert, the base class OnRowUpdated handler is attached and told the
                // table name. The new id is then read from NewPKeyVal. The connection is kept in
                // cn so it can be closed once the insert is done.
                if(WillInsert){
                    TableNameForPKeyGet = tblName;
                    da.RowUpdated += new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                    cn = cb.GetUpdateCommand().Connection;
                }

                // GetChanges returns null when nothing changed. In that case no update runs and no
                // success event is raised, but the dirty flags are still cleared below.
                System.Data.DataSet dsTempo = ds.GetChanges();
                if(dsTempo != null){
                    bGetChange = true;
                    try{
                        da.Update(dsTempo);
                        DidSave = true;
                        if(WillInsert){
                            // The update ran on the copy dsTempo, so the new id is written into ds
                            // by hand before AcceptChanges. That way the row keeps its id as an
                            // unchanged value.
                            ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
                        }
                        // Without this, ds would still report its rows as changed, and the next
                        // GetChanges would send them again.
                        ds.AcceptChanges();
                        if(!WillDelete){
                            if(ds.Tables[0].Rows.Count > 0){
                                if(!TurnOffIntegrationLogging){
                                    objSec.LogDatabaseTransaction("wo_estimate", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Modify, "");
                                }
                            }
                            // strPrevGrouping holds the last saved grouping. Any exception from
                            // the handler is swallowed, including the one raised when nothing is
                            // subscribed, so the save goes on.
                            if(strPrevGrouping != Grouping){
                                try{
                                    Event_GroupNameHasChanged();
                                }
                                catch(System.Exception){}
                                strPrevGrouping = Grouping;
                            }
                            // Runs when the warranty name or its use flag differs from the last
                            // saved values. If the warranty name has no entry yet under this work
                            // order (ForeignID), one is added.
                            if(strPrevWarranty != Warranty || strPrevWarrantyUse != Warranty_Use){
                                if(Warranty != "" && Warranty_ForWO.DoesWarrantyNameExist(dbString, ForeignID, Warranty) == false){
                                    Warranty_ForWO objWarr = new Records.WO.Warranty_ForWO(dbString, strUserName);
                                    objWarr.AddNew(ForeignID, Warranty);
                                    objWarr.DisposeEverything();
                                    objWarr = null;
                                }

                                // Both values start equal, so when no branch below matches, no
                                // conversion happens. For example, this is the case when the name
                                // changes while Warranty_Use stays false.
                                int intPrevCurrency = 1033;
                                int intNewCurrency = 1033;
                                // Both the old and new warranty are in use and their names differ,
                                // so the conversion is from the old warranty's currency to the new
                                // one's. If both warranties share a currency, the two values match
                                // and nothing is converted.
                                if(strPrevWarrantyUse && Warranty_Use && strPrevWarranty != "" && Warranty != "" && strPrevWarranty != Warranty){
                                    intPrevCurrency = Warranty_ForWO.Currency_LCID(dbString, ForeignID, strPrevWarranty);
                                    intNewCurrency = Warranty_ForWO.Currency_LCID(dbString, ForeignID, Warranty);
                                }
                                else if(strPrevWarrantyUse && !Warranty_Use && strPrevWarranty != ""){
                                    intPrevCurrency = Warranty_ForWO.Currency_LCID(dbString, ForeignID, strPrevWarranty);
                                    intNewCurrency = Currency_Default.GetDefault_LCID(dbString);
                                }
                                else if(!strPrevWarrantyUse && Warranty_Use && Warranty != ""){
                                    intPrevCurrency = Currency_Default.GetDefault_LCID(dbString);
                                    intNewCurrency = Warranty_ForWO.Currency_LCID(dbString, ForeignID, Warranty);
                                }

                                // Event_CurrencyForItemChanged is raised before the item's amounts
                                // are converted under PrimaryKey, so subscribers hear of it first.
                                if(intPrevCurrency != intNewCurrency){
                                    if(Event_CurrencyForItemChanged != null){
                                        Event_CurrencyForItemChanged();
                                    }
                                    ForItem_ConvertCurrency(dbString, PrimaryKey, intPrevCurrency, intNewCurrency);
                                    bDidCurrencyChange = true;
                                }

                                try{
                                    Event_ChargeToHasChanged();
                                }
                                catch(System.Exception){}
                                strPrevWarranty = Warranty;
                                strPrevWarrantyUse = Warranty_Use;
                            }

                            // History rows are added only when TrackingActionItemChanges is on.
                            // The baselines below are reset either way, so the next save compares
                            // against what was just saved.
                            if(TrackingActionItemChanges){
                                if(strLoadedDiscrep != Discrepancy){ Estimate.AddHistory_Discrepancy(dbString, PrimaryKey, lngUserID, Discrepancy); }
                                if(strLoadedCAction != CorrectiveAction){ Estimate.AddHistory_CAction(dbString, PrimaryKey, lngUserID, CorrectiveAction); }
                                if(strLoadedNotes != Notes){ Estimate.AddHistory_Notes(dbString, PrimaryKey, lngUserID, Notes); }
                            }

                            strLoadedDiscrep = Discrepancy;
                            strLoadedCAction = CorrectiveAction;
                            strLoadedNotes = Notes;

                            // A new item number is pushed to the tech logs and purchase order
                            // destinations that reference this item, and it then becomes the new
                            // baseline.
                            if(intPrevItem != ItemNumber){
                                Estimate.UpdateTechLogs_ChangedItemNumber(dbString, PrimaryKey, ItemNumber);
                                Estimate.UpdatePODestinations_ChangedItemNumber(dbString, PrimaryKey, ItemNumber);
                                intPrevItem = ItemNumber;
                            }
                        }
                    }
                    catch(DBConcurrencyException ex){
                        IsDirty = false;
                        IsDirty_ChangedStatusToFinished = false;
                        if(ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0){
                            ForceSave();
                        }
                        else{
                            if(ex.Message.IndexOf("DeleteCommand") >= 0){
                                throw new System.ApplicationException("db669");
                            }
                            throw new System.ApplicationException("Error Saving Record" + "\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                        }
                    }
                    catch(System.Exception ex){
                        IsDirty = false;
                        IsDirty_ChangedStatusToFinished = false;
                        if(ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0){
                            ForceSave();
                        }
                        else{
                            if(ex.Message.IndexOf("DeleteCommand") >= 0){
                                throw new System.ApplicationException("db669");
                            }
                            throw new System.ApplicationException("Error Saving Record" + "\r\n" + ex.Message + "\r\n" + ex.StackTrace);
                        }
                    }
                }

                // Runs only when changes were actually sent.
                if(bGetChange){
                    // For an insert, the handler is detached so later updates through da don't
                    // raise it again. The connection is closed and WillInsert becomes DidInsert. A
                    // missing subscriber shows up as a NullReferenceException, which is swallowed.
                    if(WillInsert){
                        da.RowUpdated -= new SqlRowUpdatedEventHandler(EBisGeneral_Record.OnRowUpdated);
                        cn.Close();
                        WillInsert = false;
                        DidInsert = true;
                        try{ Event_RecordSuccessfullyInserted(NewPKeyVal); }
                        catch(System.NullReferenceException){}
                    }
                    else if(WillDelete){
                        IsDirty = false;
                        IsDirty_ChangedStatusToFinished = false;
                        WillDelete = false;
                        try{ Event_RecordSuccessfullyDeleted(NewPKeyVal, intItemNumBeforeDelete); }
                        catch(System.NullReferenceException){}
                    }
                    else{
                        // An ordinary save reports the row's id from ds.
                        try{ Event_RecordSuccessfullySaved(System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"])); }
                        catch(System.NullReferenceException){}
                    }
                }

                cb.Dispose();
                cb = null;
                if(dsTempo != null){
                    dsTempo.Dispose();
                    dsTempo = null;
                }
                // These are cleared even when GetChanges found nothing to send.
                // strLoadedItemStatus becomes the baseline that ItemStatus_HasChanged compares
                // against.
                IsDirty = false;
                IsDirty_ChangedStatusToFinished = false;
                strLoadedItemStatus = ItemStatus;

                if(bDidCurrencyChange){
                    if(Event_CurrencyForItemChangedFinished != null){
                        Event_CurrencyForItemChangedFinished();
                    }
                }
            }
        }


        /// <summary>
        /// Creates objSec if needed, choosing it by whether the work order is a repair order.
        /// Throws db700 for a locked work order and sec102 without create rights. An id of zero or
        /// less passes the checks but loads nothing.
        /// </summary>
        public void AddNewItem(long WO_Overview_ID){
            if(objSec == null){
                SetSecurityObject(Overview.IsRepairOrder(dbString, WO_Overview_ID));
            }
            if(Overview.ShouldWorkOrderBeLocked(dbString, WO_Overview_ID)){
                throw new System.ApplicationException("db700");
            }
            if(objSec.CanCreate == false){
                throw new System.ApplicationException("sec102");
            }
            if(WO_Overview_ID > 0){
                LoadInfo(0, WO_Overview_ID, 0, true);
            }
        }

        /// <summary>
        /// Same as the overload above, then applies info through SetInfo. On failure, the new
        /// ApplicationException keeps the message and the inner exception of the caught one, not
        /// the caught exception itself.
        /// </summary>
        public void AddNewItem(long WO_Overview_ID, GeneralEstimateInfo info){
            if(objSec == null){
                SetSecurityObject(Overview.IsRepairOrder(dbString, WO_Overview_ID));
            }
            if(Overview.ShouldWorkOrderBeLocked(dbString, WO_Overview_ID)){
                throw new System.ApplicationException("db700");
            }
            if(objSec.CanCreate == false){
                throw new System.ApplicationException("sec102");
            }
            if(WO_Overview_ID > 0){
                LoadInfo(0, WO_Overview_ID, 0, true);
                try{
                    SetInfo(info);
                }
                catch(System.Exception ex){
                    throw new System.ApplicationException(ex.Message, ex.InnerException);
                }
            }
        }


        /// <summary>
        /// Throws db700 for a locked item and sec101 without delete rights. NewPKeyVal is set to
        /// the current id, so SaveInfo's deleted event reports it.
        /// </summary>
        public void Delete(){
            if(bItemIsLocked == true){
                throw new System.ApplicationException("db700");
            }
            if(objSec.CanDelete == false){
                throw new System.ApplicationException("sec101");
            }

            NewPKeyVal = System.Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            string strDesc = "";
            // Builds the text for the delete log. It names the work order number, the item, the
            // kit if there is one, and the corrective action, or the discrepancy when the action
            // is empty. It is cut to 249 characters. Any failure keeps whatever text was built so
            // far, which may be empty.
            try{
                strDesc = "W/O: " + Overview.GetWorkOrderNumber(dbString, ForeignID) + ", Item #" + ItemNumber.ToString();
                if(LaborKit_Name != ""){
                    strDesc += ", Kit: " + LaborKit_Name;
                }
                if(CorrectiveAction == ""){
                    strDesc += ", Discrep: " + Discrepancy;
                }
                else{
                    strDesc += ", CAction: " + CorrectiveAction;
                }
                strDesc = TextFuncs.Left(strDesc, 249);
            }
            catch(System.Exception){}
            long lngDeletedID = NewPKeyVal;

            // The item number must be read now, because after the row is deleted ItemNumber would
            // read from a deleted row and throw.
            intItemNumBeforeDelete = ItemNumber;
            DidInsert = false;
            WillInsert = false;
            // WillDelete makes SaveInfo skip the null check, the before-save event and the audit
            // stamp, and raise the deleted event instead.
            WillDelete = true;
            ds.Tables[0].Rows[0].Delete();
            // SaveInfo does nothing unless IsDirty is set. Its work order lock check still applies
            // here.
            IsDirty = true;
            SaveInfo();
            IsDirty = false;

            if(!TurnOffIntegrationLogging){
                objSec.LogDatabaseTransaction("wo_estimate", lngDeletedID.ToString(), "", "", "", "", "", (int)ActionTaken.Delete, "");
            }
            // The delete log entry is written only after the save has returned normally.
            Item_Delete_Log.AddLog(dbString, strUserName, Item_Delete_Type.WorkOrderItem, strDesc);

            IsDirty = false;
            DidDeleteRecord(lngDeletedID);
        }


        /// <summary>
        /// Discards the in-memory edits by reloading the row for PrimaryKey.
        /// </summary>
        public void CancelUpdate(){
            IsDirty = false;
            Load(PrimaryKey);
        }


        #region Security Stuff
            /// <summary>
            /// Creates objSec on first use, choosing the repair order or work order section.
            /// CanView, CanCreate, CanDelete and CanEditWhenInspected read objSec directly, so
            /// objSec must already exist before they are read.
            /// </summary>
            public bool CanEdit{
                get{
                    if(objSec == null){
                        if(Overview.IsRepairOrder(dbString, ForeignID)){
                            bIsRO = true;
                            objSec = new LanraRel.Security.Security_Base(dbString, strUserName, EBis_Sections.RepairOrder_General);
                        }
                        else{
                            bIsRO = false;
                            objSec = new LanraRel.Security.Security_Base(dbString, strUserName, EBis_Sections.WorkOrder_General);
                        }
                    }
                    return objSec.CanEdit;
                }
            }

            public bool CanEdit_OwnerAuthorization{
                get{
                    return bCanEditOwner;
                }
            }

            public bool CanView{
                get{
                    return objSec.CanView;
                }
            }

            public bool CanCreate{
                get{
                    return objSec.CanCreate;
                }
            }

            public bool CanDelete{
                get{
                    return objSec.CanDelete;
                }
            }

            public bool CanEditWhenInspected{
                get{
                    return objSec.CanEditWhenInspected;
                }
            }

            public bool CanEditWhenInspected_NonVitalInfo{
                get{
                    return bGet_EditNonVitalInfoIfInspected;
                }
            }


            /// <summary>
            /// Refreshes both lock flags from the database. The item lock is lifted when the work
            /// order is not locked and the user may edit inspected items. For example, a locked
            /// item on an unlocked work order becomes editable, but the same item on a locked work
            /// order stays locked.
            /// </summary>
            public void UpdateIfItemLocked(){
                bItemIsLocked = ShouldItemBeLocked(dbString, PrimaryKey);
                bWO_IsLocked = Overview.ShouldWorkOrderBeLocked(dbString, ForeignID);

                if(objSec == null){
                    SetSecurityObject(Overview.IsRepairOrder(dbString, ForeignID));
                }
                if(!bWO_IsLocked && objSec.CanEditWhenInspected){     //if wo_overview is locked, even though you can edit when inspected, you can't
                    bItemIsLocked = false;
                }
            }


            public bool Get_ItemIsLocked{
                get{

                    return bItemIsLocked;
                }
            }

            public bool Get_WOIsLocked{
                get{
                    return bWO_IsLocked;
                }
            }

            public bool Get_NoEditBillingInfo{
                get{
                    return bGet_NoEditBilling;
                }
            }

            public bool Get_EditBillingInfoOverride_OnQuotes{
                get{
                    return bGet_AllowBillingInfoEdit_Quotes;
                }
            }


            /// <summary>
            /// fid is the parent work order id used by the Overview calls. With no table or row,
            /// the getter returns 0. A value that can't be converted to a number is replaced with 0
            /// in the row; this changes the row without setting IsDirty.
            /// </summary>
            public long ForeignID{
                get{
                    try{
                        if(ds.Tables.Count == 0){	return 0;	}
                        if(ds.Tables[0].Rows.Count == 0){	return 0;	}
                        return System.Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
                    }
                    catch(System.InvalidCastException){
                        ds.Tables[0].Rows[0]["fid"] = 0;
                        return 0;
                    }
                }

                // The checks run in order: item lock (db700), IsLocked (ui100), edit rights
                // (sec100), then the numeric check (ui102).
                set{
                    if(bItemIsLocked == true){
                        throw new System.ApplicationException("db700");
                    }
                    if(IsLocked == true){
                        throw new System.ApplicationException("ui100");
                    }
                    if(objSec.CanEdit == false){
                        throw new System.ApplicationException("sec100");
                    }

                    if (IsNumeric(value) == false){
                        throw new System.ApplicationException("ui102");
                    }

                    ds.Tables[0].Rows[0]["fid"] = value;
                    IsDirty = true;
                }
            }


            /// <summary>
            /// When true, SaveInfo adds history rows for changes to the discrepancy, corrective
            /// action and notes.
            /// </summary>
            public bool TrackingActionItemChanges{
                get{
                    return bLogBigTextChanges;
                }
            }

            public bool UserOnlyLogInToYesItems{
                get{
                    return bOnlyLogInYesItems;
                }
            }
        #endregion Security Stuff


        /// <summary>
        /// Read like ForeignID, with 0 for a missing row or a non-numeric value. A changed value
        /// makes SaveInfo update the tech logs and purchase order destinations.
        /// </summary>
        public int ItemNumber{
            get{
                try{
                    if(ds.Tables.Count == 0){	return 0;	}
                    if(ds.Tables[0].Rows.Count == 0){	return 0;	}
                    return System.Convert.ToInt32(ds.Tables[0].Rows[0]["item_num"]);
                }
                catch(System.InvalidCastException){
                    ds.Tables[0].Rows[0]["item_num"] = 0;
                    return 0;
                }
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (IsNumeric(value) == false){
                    throw new System.ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["item_num"] = value;
                IsDirty = true;
            }
        }


        /// <summary>
        /// Values of 50 characters or more are rejected. The length is checked before trimming, so
        /// surrounding spaces count toward the limit. The setter also refreshes item_status_n.
        /// </summary>
        public string ItemStatus{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["item_status"].ToString();
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 50){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["item_status"] = value.Trim();
                IsDirty = true;
                SetItemStatusNumber();
            }
        }


        /// <summary>
        /// Compares the current status with the value recorded at the end of the last SaveInfo.
        /// </summary>
        public bool ItemStatus_HasChanged{
            get{
                if(strLoadedItemStatus == ItemStatus){
                    return false;
                }
                return true;
            }
        }
        
        
        /// <summary>
        /// Skips the lock and security checks that the ItemStatus setter runs. It sets
        /// IsDirty_ChangedStatusToFinished so that SaveInfo skips its work order lock test for this
        /// change.
        /// </summary>
        public void SetItemStatus_ToFinished_IfContinued(){
            if(ItemStatus == "Continued"){
                ds.Tables[0].Rows[0]["item_status"] = "Finished";
                IsDirty = true;
                IsDirty_ChangedStatusToFinished = true;
            }
        }


        private void SetItemStatusNumber(){
            ds.Tables[0].Rows[0]["item_status_n"] = GetItemStatusNumber(ItemStatus);
            IsDirty = true;
        }


        /// <summary>
        /// Looks up the sort number of a user-defined status through a stored procedure and rounds
        /// it to an int. Any failure returns 0.
        /// </summary>
        private static int GetCustomItemStatusNumber(string itemStatus){
            try{
                double dbl = 0;
                SqlCommand cmd = new SqlCommand();
                cmd.Parameters.Add("@status", itemStatus);
                dbl = CalvaTia.Data.AccessSP.Double_SP(dbString, "WO_Status_OfItem_GetSortNumber", cmd);
                cmd.Dispose();
                cmd = null;
                return System.Convert.ToInt32(dbl);
            }
            catch(System.Exception){
                return 0;
            }
        }


        public static System.Data.DataTable ListCustomItemStatus(string ConnectionString){
            SqlCommand cmd = new SqlCommand();
            System.Data.DataTable RetTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Status_OfItem_List", cmd);
            cmd.Dispose();
            cmd = null;
            return RetTable;
        }


        public static System.Data.DataTable ListAllItemStatus(string ConnectionString){
            SqlCommand cmd = new SqlCommand();
            System.Data.DataTable RetTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_LISTITEMSTATUS", cmd);
            cmd.Dispose();
            cmd = null;
            return RetTable;
        }

        public static System.Data.DataTable LaborKits_DisplayOptions(string ConnectionString, long WOID){
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = WOID;
            System.Data.DataTable RetTable = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_GETKITINFO", cmd);
            cmd.Dispose();
            cmd = null;
            return RetTable;
        }

        /// <summary>
        /// The match is case-sensitive. Built-in statuses get fixed numbers. Any other status gets
        /// 11 plus its custom sort number, so a custom status with sort number 5 gives 16, and an
        /// unknown status or a failed lookup gives 11.
        /// </summary>
        public static int GetItemStatusNumber(string itemStatus){
            switch(itemStatus){
                case "Open":    return 10;
                case "Insp. Required":  return 50;
                case "Finished":    return 100;
                case "Rejected":    return 200;
                case "Continued":	return 300;
                default:    return (11 + GetCustomItemStatusNumber(itemStatus));
            }
        }


        /// <summary>
        /// Read like ItemNumber, with 0 for a missing row or a non-numeric value.
        /// </summary>
        private int ItemStatusNumber{
            get{
                try{
                    if(ds.Tables.Count == 0){	return 0;	}
                    if(ds.Tables[0].Rows.Count == 0){	return 0;	}
                    return System.Convert.ToInt32(ds.Tables[0].Rows[0]["item_status_n"]);
                }
                catch(System.InvalidCastException){
                    ds.Tables[0].Rows[0]["item_status_n"] = 0;
                    return 0;
                }
            }
        }


        public string Created_Date{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}

                return LoadSaveDate.GetDate(ds, 0, "created_on");
            }
        }


        /// <summary>
        /// Up to 50 characters are allowed here, unlike ItemStatus, which rejects a value of 50
        /// characters.
        /// </summary>
        public string CreatedBy{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["created_by"].ToString();
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length > 50){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["created_by"] = value.Trim();
                IsDirty = true;
            }
        }


        /// <summary>
        /// This column is one of the seven that SaveInfo requires to be non-null. A change is
        /// recorded in history when tracking is on.
        /// </summary>
        public string Discrepancy{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["discrep"].ToString();
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 1073741823){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["discrep"] = value.Trim();
                IsDirty = true;
            }
        }


        public string CorrectiveAction{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["caction"].ToString();
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 1073741823){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["caction"] = value.Trim();
                IsDirty = true;
            }
        }


        /// <summary>
        /// Stored in the status column. A locked item may still change this when non-vital edits
        /// are allowed after inspection, but a locked work order always blocks it.
        /// </summary>
        public string Category{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["status"].ToString();
            }

            set{
                if(bItemIsLocked == true && bGet_EditNonVitalInfoIfInspected == false){
                    throw new System.ApplicationException("db700");
                }
                if(bWO_IsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 50){
                    throw new System.ApplicationException("ui101");
                }


                // The previous value is kept to detect a real change and to restore it if the rate
                // check below fails.
                string strPrev = ds.Tables[0].Rows[0]["status"].ToString();
                ds.Tables[0].Rows[0]["status"] = value.Trim();
                if(strPrev != Category){
                    if(Category != ""){
                        // The category's rate is looked up by the work order's company name and
                        // location. The lookup is skipped when contract rates are on and apply to
                        // this aircraft's department.
                        if(!bUseContractRates || (bUseContractRates && Aircraft.IsContractRates_Department(dbString, strLoadedRegNum, Department) == false)){
                            string[] aryCompany = Overview.GetCompanyNameAndLocation(dbString, ForeignID);
                            double dblRate = Categories_Rates.GetUniqueRateForCategory(dbString, aryCompany[0], aryCompany[1], Category);
                            if(dblRate > 0){
                                // On a locked item that got past the non-vital rule, a rate change
                                // is refused: the category is put back and db700 is thrown. For
                                // example, with SpecialHourRate at 85 and a category rate of 95
                                // the change fails, while a rate of 85 goes through.
                                if(bItemIsLocked == true && dblRate != SpecialHourRate){
                                    ds.Tables[0].Rows[0]["status"] = strPrev;
                                    IsDirty = true;
                                    throw new System.ApplicationException("db700");
                                }
                                SpecialHourRate = dblRate;
                                SpecialHourRate_Use = true;
                                Estimate_Rate = dblRate;
                                if(Event_Categories_RatesResultFound != null){
                                    Event_Categories_RatesResultFound();
                                }
                            }
                        }

                        // Choosing the configured reject category sets owner authorization to No,
                        // but only when the user may edit owner authorization.
                        if(defRejectCategory != "" && defRejectCategory == Category && bCanEditOwner == true){
                            OwnerAuthorization = "No";
                        }
                    }
                }
                // Set even when the value did not change.
                IsDirty = true;
            }
        }


        /// <summary>
        /// Uses the same non-vital lock rule as Category. This column is one of the seven that
        /// SaveInfo requires to be non-null.
        /// </summary>
        public string LogBook_Category{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["status_logbook"].ToString();
            }

            set{
                if(bItemIsLocked == true && bGet_EditNonVitalInfoIfInspected == false){
                    throw new System.ApplicationException("db700");
                }
                if(bWO_IsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 50){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["status_logbook"] = value.Trim();
                IsDirty = true;
            }
        }


        /// <summary>
        /// The prefix test is case-sensitive, while the switch compares in lower case. "Engine -
        /// #2" gives Two, "Engine - L" gives Left, and "engine - #2" or "Engine - #4" gives None.
        /// </summary>
        public EnumEngineNumber Get_EngineNumber{
            get{
                EnumEngineNumber kResults = EnumEngineNumber.None;
                if(TextFuncs.Left(LogBook_Category, 6) == "Engine"){
                    switch(LogBook_Category.ToLower()){
                        case "engine - #1": kResults = EnumEngineNumber.One; break;
                        case "engine - #2": kResults = EnumEngineNumber.Two; break;
                        case "engine - #3": kResults = EnumEngineNumber.Three; break;
                        case "engine - l": kResults = EnumEngineNumber.Left; break;
                        case "engine - r": kResults = EnumEngineNumber.Right; break;
                        case "engine": kResults = EnumEngineNumber.Single; break;
                    }
                }
                return kResults;
            }
        }



        /// <summary>
        /// Reads and writes the status_logbook_use column, with false for a missing row or a
        /// non-boolean value. The setter uses the non-vital lock rule.
        /// </summary>
        public bool LogBook_DoNotUse{
            get{
                try{
                    if(ds.Tables.Count == 0){	return false;	}
                    if(ds.Tables[0].Rows.Count == 0){	return false;	}
                    return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["status_logbook_use"]);
                }
                catch(System.InvalidCastException){
                    ds.Tables[0].Rows[0]["status_logbook_use"] = false;
                    return false;
                }
            }

            set{
                if(bItemIsLocked == true && bGet_EditNonVitalInfoIfInspected == false){
                    throw new System.ApplicationException("db700");
                }
                if(bWO_IsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }
                ds.Tables[0].Rows[0]["status_logbook_use"] = value;
                IsDirty = true;
            }
        }


        /// <summary>
        /// Stored in the rii column, read as false when missing or not boolean. The setter uses the
        /// non-vital lock rule.
        /// </summary>
        public bool RII_Use{
            get{
                try{
                    if(ds.Tables.Count == 0){	return false;	}
                    if(ds.Tables[0].Rows.Count == 0){	return false;	}
                    return System.Convert.ToBoolean(ds.Tables[0].Rows[0]["rii"]);
                }
                catch(System.InvalidCastException){
                    ds.Tables[0].Rows[0]["rii"] = false;
                    return false;
                }
            }

            set{
                if(bItemIsLocked == true && bGet_EditNonVitalInfoIfInspected == false){
                    throw new System.ApplicationException("db700");
                }
                if(bWO_IsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }
                ds.Tables[0].Rows[0]["rii"] = value;
                IsDirty = true;
            }
        }


        /// <summary>
        /// Uses the non-vital lock rule. A change makes SaveInfo raise Event_GroupNameHasChanged.
        /// </summary>
        public string Grouping{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["grouping"].ToString();
            }

            set{
                if(bItemIsLocked == true && bGet_EditNonVitalInfoIfInspected == false){
                    throw new System.ApplicationException("db700");
                }
                if(bWO_IsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length >= 50){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["grouping"] = value.Trim();
                IsDirty = true;
            }
        }



        /// <summary>
        /// Up to 100 characters are allowed.
        /// </summary>
        public string ATA_Code{
            get{
                if(ds.Tables.Count == 0){	return "";	}
                if(ds.Tables[0].Rows.Count == 0){	return "";	}
                return ds.Tables[0].Rows[0]["ata_code"].ToString();
            }

            set{
                if(bItemIsLocked == true){
                    throw new System.ApplicationException("db700");
                }
                if(IsLocked == true){
                    throw new System.ApplicationException("ui100");
                }
                if(objSec.CanEdit == false){
                    throw new System.ApplicationException("sec100");
                }

                if (value.Length > 100){
                    throw new System.ApplicationException("ui101");
                }
                ds.Tables[0].Rows[0]["ata_code"] = value.Trim();
                IsDirty = true;
            }
        }


        /// <summary>
        /// Reading this property updates strPrevLKit. A changed kit name therefore returns true
        /// once, and a second read returns false.
        /// </summary>
        public bool LaborKit_Name_HasChanged{
            get{
                if(strPrevLKit != LaborKit_Name){
                    strPrevLKit = LaborKit_Name;
                    return true;
                }
                return false;
            }
        }


        #region Labor Kits
            /// <summary>
            /// The kit name appears in the description that Delete writes to the delete log.
            /// </summary>
            public string LaborKit_Name{
                get{
                    if(ds.Tables.Count == 0){	return "";	}
                    if(ds.Tables[0].Rows.Count == 0){	return "";	}
                    return ds.Tables[0].Rows[0]["labor_kit"].ToString();
                }

                set{
                    if(bItemIsLocked == true){
                        throw new System.ApplicationException("db700");
                    }
                    if(IsLocked == true){
                        throw new System.ApplicationException("ui100");
                    }
                    if(objSec.CanEdit == false){
                        throw new System.ApplicationException("sec100");
                    }

                    if (value.Length > 50){
                        throw new System.ApplicationException("ui101");
                    }
                    ds.Tables[0].Rows[0]["labor_kit"] = value.Trim();
                    IsDirty = true;
                }
            }


            /// <summary>
            /// Uses the full edit checks, not the non-vital rule, with the same length limit as the
            /// discrepancy.
            /// </summary>
            public string LaborKit_Description{
                get{
                    if(ds.Tables.Count == 0){	return "";	}
                    if(ds.Tables[0].Rows.Count == 0){	return "";	}
                    return ds.Tables[0].Rows[0]["lkit_descrip"].ToString();
                }

                set{
                    if(bItemIsLocked == true){
                        throw new System.ApplicationException("db700");
                    }
                    if(IsLocked == true){
                        throw new System.ApplicationException("ui100");
                    }
                    if(objSec.CanEdit == false){
                        throw new System.ApplicationException("sec100");
                    }

                    if (value.Length >= 1073741823){
                        throw new System.ApplicationException("ui101");
                    }

                    ds.Tables[0].Rows[0]["lkit_descrip"] = value.Trim();
                    IsDirty = true;
                }
            }
        #endregion Labor Kits
    }
}
