using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Collections.Generic;
using CalvaTia.Text;
using CalvaTia.Data;
using CalvaTia.Records;
using LanraRel.Security;
using LanraRel.Records.MasterParts;

namespace LanraRel.Records.OTC
{
    /// <summary>
    /// Holds one OTC_Parts line in ds.Tables[0].Rows[0]. Most setters refuse writes when the record
    /// is locked, the user lacks edit rights or the invoice is closed. Saving happens through
    /// SaveInfo, and loading another line saves the current one first.
    /// </summary>
    public class Parts : EBisGeneral_Record
	{
		/// <summary>
		/// Backing delegates for the four events below. They are invoked directly, and a missing
		/// subscriber is caught as NullReferenceException where each one is raised.
		/// </summary>
		private InsertedRecord Inserted_Record_Event;
		private UpdatedRecord Updated_Record_Event;
		private DeletedRecord Deleted_Record_Event;
		private DidChangePartNumber Did_ChangePartNumber_Event;
        private string tblName;
        /// <summary>
        /// Qty_Shipped as of the last load or save; AdjustedQuantity is measured from it.
        /// </summary>
        private double dPreviousQty;
        /// <summary>
        /// True only for rows read from the database. A row created by LoadInfo keeps it false so
        /// its first save does not log a serial change.
        /// </summary>
        private bool forSerialTrack_CanNowCompare;
        private Security_Base objSec;
        private bool bIsInvoice;
        /// <summary>
        /// Starts true and only changes through RefreshOTCStatus, so every open-invoice check
        /// passes until one of those is called.
        /// </summary>
        private bool IsInvoiceOpen = true;
        /// <summary>
        /// The serial as of the last load or logged change; SaveInfo compares against it.
        /// </summary>
        private string strPreviousSerial = "";
       

        public event InsertedRecord Inserted_Record
        {
            // Synchronized accessors lock on the instance, so handlers added or removed from
            // several threads are not lost.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Inserted_Record_Event += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Inserted_Record_Event -= value;
            }
        }
        public event UpdatedRecord Updated_Record
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Updated_Record_Event += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Updated_Record_Event -= value;
            }
        }
        public event DeletedRecord Deleted_Record
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Deleted_Record_Event += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Deleted_Record_Event -= value;
            }
        }
        public event DidChangePartNumber Did_ChangePartNumber
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                Did_ChangePartNumber_Event += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                Did_ChangePartNumber_Event -= value;
            }
        }
        
		/// <summary>
		/// Create a new Parts class object
		/// </summary>
        public Parts(string ConnectionString, string UserName)
		{
            ds = new DataSet();
            dbString = ConnectionString;
            Set_UserID(UserName);
            objSec = new Security_Base(ConnectionString, UserName, EBis_Sections.OverTheCounter);
            tblName = "OTC_Parts";
            // These hooks let the base class reload or save this record when ForceSave is reached
            // from a concurrency conflict in SaveInfo.
            ReloadInfo_ForForceSave += new GeneralDelegate(ReloadInfoForForceSave);
            SaveInfo_ForForceSave += new GeneralDelegate(SaveInfoForForceSave);
		}
        /// <summary>
        /// Dispose of all non-Garbage Collectable objects in the class.
        /// </summary>
        public void DisposeEverything()
        {
            // After this objSec is null, so any setter or rights check on the instance throws.
            tblName = "";
            tblName = null;
            strPreviousSerial = "";
            strPreviousSerial = null;
            objSec.DisposeEverything();
            objSec = null;
            Dispose_Everything();
        }
        /// <summary>
        /// The record was changed from save, so reload the record to make sure we are up-to-date.
        /// </summary>
        private void ReloadInfoForForceSave()
        {
            // IsDirty has already been cleared when ForceSave runs, so the save LoadInfo makes
            // before reloading finds nothing to write and cannot loop.
            Load(PrimaryKey);
        }
        /// <summary>
        /// The record was changed but not saved, so save it.
        /// </summary>
        private void SaveInfoForForceSave()
        {
            SaveInfo();
        }
        /// <summary>
        /// Load a part record based upon the passed primary key
        /// </summary>
        /// <param name="id">Primary kay to find in the table.</param>
        public void Load(long id)
        {
            LoadInfo(id, false, 0);
        }
        /// <summary>
        /// Loads the line with the given id. With CreateIfNotExist and no match, it inserts a blank
        /// line under foreignID and keeps that line loaded.
        /// </summary>
        private void LoadInfo(long id, bool CreateIfNotExist, long foreignID)
        {
            // Pending edits of the record already loaded are written first, because clearing ds
            // would otherwise lose them.
            if (IsLoaded == true)
            {
                //We already have a record loaded, so save it before we do anything.
                SaveInfo();
                ds.Clear();
            }
            JustLoadedRecord();
            if (da == null)
            {
                // The adapter is made once and reused for every load and save. Clearing the
                // parameters keeps a second @id from being added on reload.
                da = new SqlDataAdapter("", dbString);
            }
            else
            {
                da.SelectCommand.Parameters.Clear();
            }
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "OTC_Parts_Select";
            da.SelectCommand.Parameters.Add("@id", id);
            // The same adapter feeds the command builder in SaveInfo, so this select decides which
            // columns can be written back.
            da.Fill(ds);
            // IsLoaded is set even when nothing was found, so the next load runs SaveInfo first.
            // That writes nothing, because the record is not dirty.
            IsLoaded = true;
            // With no matching row and no creation, ds holds an empty table. Getters then return
            // their blanks, and setters, which index Rows[0] directly, throw.
            if (ds.Tables[0].Rows.Count == 0)
            {
                //We didn't find the record.  Should we create it?
                if (CreateIfNotExist == true)
                {
                    //We will need to create it.
                    SetFieldtoBlank sftb = new SetFieldtoBlank();
                    DataRow dr = ds.Tables[0].NewRow();
                    // Column 0 is left alone, and SetFieldtoBlank fills every other column before
                    // fid is set.
                    for (int i = 1; i < ds.Tables[0].Columns.Count; i++)
                    {
                        //Clear all fields to be something blank.
                        sftb.SetField(ds, dr, i);
                    }
                    //Now set some defaults.
                    dr["fid"] = foreignID;
                    ds.Tables[0].Rows.Add(dr);
                    // The new line is inserted straight away so it has a database id before any
                    // property changes. WillInsert sends SaveInfo down its insert path.
                    IsDirty = true;
                    WillInsert = true;
                    SaveInfo();
                    FoundRecord = true;
                    DidAdd = true;
                    // A new row starts with an empty serial, so comparing would log a serial
                    // change on its first save. The comparison stays off until the record is
                    // loaded from the database.
                    forSerialTrack_CanNowCompare = false;
                }
                else
                {
                    FoundRecord = false;
                }
            }
            else
            {
                FoundRecord = true;
                forSerialTrack_CanNowCompare = true;
            }
            // Loading or creating must not leave the record dirty, or the next load or cancel
            // would write it back.
            IsDirty = false;
            if (FoundRecord == true)
            {
                if (DidAdd == true)
                {
                    // Log code 1 is used when this load created the row and 4 for a plain load.
                    // SaveInfo logs 3 and Delete logs 2.
                    objSec.LogDatabaseTransaction("otc_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Add, "");
                }
                else
                {
                    objSec.LogDatabaseTransaction("otc_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.View, "");
                }
            }
            // These baselines drive CancelUpdate, the serial-change history in SaveInfo and
            // AdjustedQuantity, so they are taken after any insert.
            loadedValue = PrimaryKey;
            strPreviousSerial = SerialNumber;
            dPreviousQty = Qty_Shipped;
            // bIsInvoice decides whether Part_Total_Recalculate multiplies by Qty_Shipped or
            // Qty_Needed. It is fixed here and not updated when ForeignID is set.
            bIsInvoice = OTC_Overview.IsAnInvoice(dbString, ForeignID);
        }
		/// <summary>
		/// Save the currently loaded record to the database.
		/// </summary>
		/// <remarks>You can call this function multiple times, and it will only save if there has been a change.</remarks>
		public void SaveInfo()
		{
			// A call on a record that is not dirty does nothing, so LoadInfo and the force-save
			// hook can call this freely.
			if (IsDirty == true)
			{
				// Any field write on a row marked deleted throws DeletedRowInaccessibleException,
				// so deletes skip the stamp. An empty table has no row to stamp.
				if (WillDelete == false && ds.Tables[0].Rows.Count != 0)
				{
					//Update the last modified information
                    Last_Modified = DateTime.Now;
                    Last_Modified_Program = (int)LanraRel.Config.EBisPrograms.ProgramEBis;
                    Last_Modified_User = lngUserID;
				}
				bool HasDataInDataset = false;
				// The builder generates the insert, update and delete commands from the adapter's
				// select, so it has to exist before da.Update. A new one is made and disposed on
				// every save.
				SqlCommandBuilder scb = new SqlCommandBuilder(da);
				if(WillInsert == true)
				{
					TableNameForPKeyGet = tblName;
					// The RowUpdated handler is attached only for inserts and removed again once
					// the key has been taken. This keeps it from piling up across saves on the
					// reused adapter.
					da.RowUpdated += new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
					// The insert command's connection is kept so it can be closed after the key
					// has been read.
					cn = scb.GetUpdateCommand().Connection;
				}
				// GetChanges returns null when no row has changed. Nothing is then sent and no
				// event is raised.
				DataSet ds2 = ds.GetChanges();
				
				if(ds2 != null)
				{
					HasDataInDataset = true;
					try
					{
						// Only the copy from GetChanges is sent, so ds keeps its own row states.
						// That is why the inserted key is written back by hand and
						// ds.AcceptChanges is called afterwards.
						da.Update(ds2);
                        DidSave = true;
                        //If this was an insert, set the primary key in the dataset.
                        if (WillInsert == true)
                        {
                            // The key reported for this insert is written into ds. Without it
                            // PrimaryKey would go on reading the new row's id as empty and return
                            // 0.
                            ds.Tables[0].Rows[0]["id"] = EBisGeneral_Record.NewPKeyVal;
                        }
						// AcceptChanges runs only after a successful update. For a delete it
						// removes the row from ds altogether, which is why the row count is
						// checked before logging below and why Delete copies its values out
						// beforehand.
						ds.AcceptChanges();
						if(WillDelete == false )
						{
                            if (ds.Tables[0].Rows.Count > 0)
                            {
                                objSec.LogDatabaseTransaction("otc_parts", ds.Tables[0].Rows[0]["id"].ToString(), "", "", "", "", "", (int)ActionTaken.Modify, "");
                            }
                            if (forSerialTrack_CanNowCompare == true)
                            {
                                // Only a row read from the database is compared. A serial change
                                // writes one history entry for the part under customer STOCK with
                                // quantity 0 and both serials in the notes. The new serial then
                                // becomes the baseline so the same change is not logged twice.
                                if (strPreviousSerial != SerialNumber)
                                {
                                    //We need to change the serial in the MParts.
                                    string locID = OTC_Overview.GetOTC_Location_FromMainID(dbString, ForeignID);
                                    string otcNum = OTC_Overview.GetOTC_Number_FromMainID(dbString, ForeignID);
                                    string histNotes = "Changed Serial Number on Invoice; From: '" + strPreviousSerial + "' To '" + SerialNumber + "'";
                                    History.AddHistory(dbString, locID, objSec.UserName, PartNumber, "STOCK", 0, History_Sections.OTC, otcNum, 0, histNotes, Lot, SerialNumber);
                                    strPreviousSerial = SerialNumber;
                                }
                            }
							// Moving the baseline on every save makes AdjustedQuantity report only
							// the change since the last save.
							dPreviousQty = Qty_Shipped;
						}
					}
					catch(DBConcurrencyException dbce)
					{
						//Set the dirty flag to false, so when we call force save, we don't create an infinite loop
                        IsDirty = false;
						// The text match splits three cases. An update that matched no row with
						// its original values goes to ForceSave, a failed delete is reported as
						// db669, and anything else is wrapped with its message and stack trace.
						// IsDirty was cleared first so the reload that ForceSave triggers does not
						// save again.
						if(dbce.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0") >= 0)
						{
							ForceSave();
						}
						else 
						{
							if(dbce.Message.IndexOf("DeleteCommand") >= 0)
							{
								throw new ApplicationException("db669");
							}
							else
							{
								throw new ApplicationException("Error Saving Record\r\n" + dbce.Message + "\r\n" + dbce.StackTrace);
							}
						}
					}
				}
                if (HasDataInDataset == true)
				{
					//We inserted a new record, so we need to get the last insert ID.
					if(WillInsert == true)
					{
						da.RowUpdated -= new System.Data.SqlClient.SqlRowUpdatedEventHandler(OnRowUpdated);
						//We can't use the select SCOPE_IDENTITY() approach, because the Conncetion Pooling will not let that
						//work, so we'll access the connection object to get the value.
						cn.Close();
						// Clearing WillInsert stops the next save from taking the insert path
						// again.
						WillInsert = false;
						DidInsert = true;
						// A delegate with no subscribers throws NullReferenceException when
						// invoked, and that is caught here. A NullReferenceException raised inside
						// a subscriber is caught the same way.
						try
						{
                            Inserted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch(System.NullReferenceException)
						{
							//A delegate has not been set, which can happen if we are using this in a DLL, so catch the exception.
						}
					}
					else if(WillDelete == true)
					{
						// WillDelete is cleared once the deletion has been sent.
						WillDelete = false;
						try
						{
                            // The deleted row is no longer in ds, so the id comes from NewPKeyVal,
                            // which Delete set to this line's id before saving.
                            Deleted_Record_Event(EBisGeneral_Record.NewPKeyVal);
						}
						catch(System.NullReferenceException)
						{
							//A delegate has not been set, which can happen if we are using this in a DLL, so catch the exception.
						}
					}
					else
					{
						try
						{
							// Updates report the id read from the row, which is still present
							// after AcceptChanges.
							Updated_Record_Event(Convert.ToInt64(ds.Tables[0].Rows[0]["id"]));
						}
						catch(System.NullReferenceException)
						{
							//A delegate has not been set, which can happen if we are using this in a DLL, so catch the exception.
						}
					}
				}
				scb.Dispose();
				scb = null;
				if(ds2 != null)
				{
					ds2.Dispose();
					ds2 = null;
				}
				// IsDirty ends false on every path through the save that does not throw.
				IsDirty = false;
			}
		}
		/// <summary>
		/// Add a new record to the table
		/// </summary>
        public void AddNew(long foreignID)
		{
            // Both checks run before anything is loaded. IsInvoiceOpen reflects the last
            // RefreshOTCStatus call, not foreignID. A foreignID of zero or less does nothing and
            // leaves the current record in place.
            if (objSec.CanCreate == false)
            {
                throw new System.ApplicationException("sec102");
            }
            if (IsInvoiceOpen == false)
            {
                throw new System.ApplicationException("sec200");
            }
            if (foreignID > 0)
            {
                LoadInfo(0, true, foreignID);
            }
		}
        /// <summary>
        /// Delete the current record and add it back to the master parts list.
        /// </summary>
        /// <param name="MPartsRetailPrice">Should match Part_PriceEach, unless we are looking at the kit's that make up a record only, in which case we should override the retail price.</param>
        /// <param name="OverrideMPartsCostPrice">This value is only used when we are saving a record that was already part of a kit so that the cost that will show in the Master Parts List is the same as the cost listed in this OTC Invoice.</param>
        public void Delete_AndReaddToStock(string LocationID, bool UseIndivInfo, bool IsSerial,
            string PartLocation, bool IsReturn, double MPartsRetailPrice, bool DoNotConvertCurrency, 
            double OverrideMPartsCostPrice, bool VoidOnly)
        {
            // Rights are checked first. VoidOnly lets a closed invoice through this check, because
            // voiding keeps the line. The shipped quantity picks the path: positive goes back to
            // stock, and negative on a return is taken out of stock again. Zero, or negative when
            // IsReturn is false, changes nothing and leaves the line in place.
            if (objSec.CanDelete == false)
            {
                throw new System.ApplicationException("sec101");
            }
            if (VoidOnly == false && IsInvoiceOpen == false)
            {
                throw new System.ApplicationException("sec200");
            }
            // Zero means no separate retail price was given, so the line's own price is used.
            if (MPartsRetailPrice == 0)
            {
                MPartsRetailPrice = Part_PriceEach;
            }
            // The override goes through the Part_CostEach setter. It therefore needs edit rights
            // and an open invoice, and it marks the row dirty. A void saves it with the line; a
            // delete discards it with the row.
            if (OverrideMPartsCostPrice != 0)
            {
                //Use the override value.
                this.Part_CostEach = OverrideMPartsCostPrice;
            }
            double dCostPrice = Part_CostEach;
            double dRetailPrice = MPartsRetailPrice;
            if (Qty_Shipped > 0)
            {
                //Parts were shipped on the invoice, so add them back to the stock.
                if (General.DoesPartNumberExist(dbString, PartNumber) == true)
                {
                    // Serial, individual-owner and bulk stock are exclusive, and IsSerial takes
                    // precedence over UseIndivInfo.
                    if (IsSerial == true)
                    {
                        Part_Serialized SN_str = default(Part_Serialized);
                        InitializeStructs.SetPartSerialized(ref SN_str);
                        SN_str.Condition = this.Condition;
                        SN_str.Cost = dCostPrice;
                        SN_str.CustomerID = "STOCK";
                        SN_str.InspectInfo.ApprovedBy = this.Inspect_Approved;
                        SN_str.InspectInfo.DateReceived = this.Inspect_Date;
                        SN_str.InspectInfo.Initials = this.Inspect_Initials;
                        SN_str.InspectInfo.Invoice = this.Inspect_Invoice;
                        SN_str.InspectInfo.Lot = this.Lot;
                        SN_str.InspectInfo.PurchaseOrder = this.Inspect_PurchaseOrder;
                        SN_str.InspectInfo.ShelfLife = this.ShelfLife;
                        SN_str.InspectInfo.WarrantyExpires = this.Inspect_WarrantyExpires;
                        SN_str.InspectInfo.Vendor = this.Inspect_Vendor;
                        SN_str.Location = PartLocation;
                        SN_str.PartNumber = PartNumber;
                        SN_str.Retail = dRetailPrice;
                        SN_str.SerialNumber = SerialNumber;
                        // The serial goes back with the line's inspection data, the cost after any
                        // override, and the retail price chosen above.
                        Stock_SN.AddSerialNumber(dbString, LocationID, objSec.UserName, SN_str, false);
                    }
                    else if (UseIndivInfo == true)
                    {
                        Part_IndividualOwner po = SetIndivOwnerInfo_ForDelete(PartLocation, LocationID);
                        po.Cost = dCostPrice;
                        po.Retail = dRetailPrice;
                        MasterParts.Stock_NonSN.AddPartOwner_Record(dbString, LocationID, objSec.UserName, po, false);
                    }
                    else
                    {
                        Stock_NonSN sn = new Stock_NonSN(dbString, objSec.UserName, LocationID, UseIndivInfo);
                        sn.Load(PartNumber, true);
                        // Bulk stock rises by the shipped quantity, e.g. 7 on hand plus 3 on the
                        // line gives 10.
                        sn.Quantity += Qty_Shipped;
                        sn.SaveInfo();
                        sn.DisposeEverything();
                        sn = null;
                    }
                }
                if (VoidOnly == false)
                {
                    Delete();
                }
                else
                {
                    // A void keeps the row and only flags it. Voided_Part has no lock, rights or
                    // open-invoice check, so this also works on a closed invoice.
                    this.Voided_Part = true;
                    this.SaveInfo();
                }
            }
            else if (IsReturn == true && (Qty_Shipped < 0))
            {
                //The part came from a return, and the quantity was not 0.
                if (IsSerial == true)
                {
                    string sSerial = SerialNumber;
                    // An empty serial on the line leaves stock serials alone.
                    if (sSerial != "")
                    {
                        //We will only try to delete the stock parts, with serial numbers from the stock part if there was an
                        //actual serial number on the invoice.
                        Stock_SN objSNStock = new Stock_SN(dbString, objSec.UserName, glbLocNow);
                        objSNStock.Load(PartNumber, sSerial);
                        if (objSNStock.DidFindRecord == true)
                        {
                            //Found a serial number in the stock table, so we will get rid of it, as the serial came from a return.
                            objSNStock.Delete();
                        }
                        objSNStock.DisposeEverything();
                        objSNStock = null;
                    }
                }
                else if (UseIndivInfo == true)
                {
                    bool m_DoWePerformSave = false;
                    //This item was a return, but we've already checked the quantity field to ensure it wasn't zero.
                    long lID = Stock_NonSN.GetID_ForPartRecord(dbString, PartNumber, LocationID, Inspect_Date, Inspect_Invoice,
                        Inspect_PurchaseOrder, Lot, Inspect_Initials, Math.Abs(Qty_Shipped));
                    if (lID > 0)
                    {
                        //We found a record.
                        MasterParts.Stock_NonSN objBYV = new Stock_NonSN(dbString, objSec.UserName, LocationID, true);
                        objBYV.Load(lID);
                        if (objBYV.DidFindRecord == true)
                        {
                            // A record holding exactly the returned amount is removed; otherwise
                            // it is reduced. For example, 5 on the record and -2 on the line
                            // leaves 3.
                            if (Math.Abs(Qty_Shipped) == objBYV.Quantity)
                            {
                                objBYV.Delete();
                                m_DoWePerformSave = true;
                            }
                            else
                            {
                                objBYV.Quantity -= Math.Abs(Qty_Shipped);
                                objBYV.SaveInfo();
                                m_DoWePerformSave = true;
                            }
                        }
                        objBYV.DisposeEverything();
                        objBYV = null;
                    }
                    // When no owner record was found and changed, one is built from the line
                    // instead.
                    if (m_DoWePerformSave == false)
                    {
                        //We didn't find the record, or it was by individual owner info.
                        //We should add it back to the stock.
                        Part_IndividualOwner po = SetIndivOwnerInfo_ForDelete(PartLocation, LocationID);
                        po.Cost = dCostPrice;
                        po.Retail = dRetailPrice;
                        MasterParts.Stock_NonSN.AddPartOwner_Record(dbString, LocationID, objSec.UserName, po, false);
                    }
                }
                else
                {
                    MasterParts.Stock_NonSN sn = new Stock_NonSN(dbString, objSec.UserName, LocationID, false);
                    sn.Load(PartNumber, true);
                    // Math.Abs makes the reduction independent of the sign: 10 on hand and -4 on
                    // the line leaves 6.
                    sn.Quantity -= Math.Abs(Qty_Shipped);
                    sn.SaveInfo();
                    sn.DisposeEverything();
                    sn = null;
                }
                // The return line is deleted, not voided, whatever VoidOnly says. Delete repeats
                // the rights and open-invoice checks.
                Delete();
            }
        }
        /// <summary>
        /// Builds a STOCK owner record from the line's fields with Quantity equal to Qty_Shipped.
        /// Callers overwrite Cost and Retail with the values they worked out.
        /// </summary>
        private Part_IndividualOwner SetIndivOwnerInfo_ForDelete(string PartLocation, string LocationID)
        {
            Part_IndividualOwner po = default(Part_IndividualOwner);
            InitializeStructs.SetPartOwner(ref po);
            po.Condition = Condition;
            po.Cost = this.Part_CostEach;
            po.CustomerID = "STOCK";
            po.InspectInfo.ApprovedBy = Inspect_Approved;
            po.InspectInfo.DateReceived = Inspect_Date;
            po.InspectInfo.WarrantyExpires = Inspect_WarrantyExpires;
            po.InspectInfo.Initials = Inspect_Initials;
            po.InspectInfo.Invoice = Inspect_Invoice;
            po.InspectInfo.Lot = Lot;
            po.InspectInfo.PurchaseOrder = Inspect_PurchaseOrder;
            po.InspectInfo.ShelfLife = ShelfLife;
            po.InspectInfo.Vendor = Inspect_Vendor;
            po.Location = PartLocation;
            po.LocationID = LocationID;
            po.PartNumber = PartNumber;
            po.Quantity = Qty_Shipped;
            po.Retail = this.Part_PriceEach;
            po.SerialNumber = SerialNumber;
            return po;
        }
		/// <summary>
		/// Delete the parts record and its associated records
		/// </summary>
        public void Delete()
        {
            Delete(false);
        }
        public void Delete(bool IsQuote)
        {
            // logInfo is built before the rights checks and before the row goes, while PartNumber
            // and PrimaryKey can still be read from it.
            string logInfo = "Part Number: " + PartNumber + ", OTC #" + OTC_Overview.GetOTCNumber_FromPartID(dbString, this.PrimaryKey);
            if (objSec.CanDelete == false)
            {
                throw new System.ApplicationException("sec101");
            }
            if (IsInvoiceOpen == false)
            {
                throw new System.ApplicationException("sec200");
            }
            //Change this value to id value so we can get it from the INSERT.
            NewPKeyVal = Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
            long lngID = NewPKeyVal;
            // These values are copied out before the row is deleted. Once SaveInfo accepts the
            // deletion the row leaves the table, and PartNumber, Qty_Shipped, Lot and SerialNumber
            // would read as empty or zero for the usage and history entries below.
            double stockPartQty = this.Qty_Shipped;
            string stockPartNumber = this.PartNumber;
            string stockOTCNumber = OTC_Overview.GetOTC_Number_FromMainID(dbString, this.ForeignID);
            string stockLot = this.Lot;
            string stockSerial = this.SerialNumber;
            string stockLocationID = OTC_Overview.GetOTC_Location_FromMainID(dbString, this.ForeignID);
            // The flags are set before SaveInfo. WillInsert false keeps the insert handler off.
            // WillDelete true skips the last-modified stamp, which cannot be written to a deleted
            // row, and raises Deleted_Record instead of Updated_Record.
            DidInsert = false;
            WillInsert = false;
            WillDelete = true;
            ds.Tables[0].Rows[0].Delete();
            IsDirty = true;
            SaveInfo();
            objSec.LogDatabaseTransaction("otc_parts", lngID.ToString(), "", "", "", "", "", (int)ActionTaken.Delete, "");
            // A failure to write the deletion log is ignored, since the row is already gone by
            // this point.
            try
            {
                Item_Delete_Log.AddLog(dbString, objSec.UserName, Item_Delete_Type.OTCPart, logInfo);
            }
            catch (Exception)
            {
            }
            IsDirty = false;
            this.DidDeleteRecord(lngID);
            // Quotes and kit members leave usage and history alone. Otherwise both receive the
            // negative of the line quantity, e.g. 3 shipped is recorded as -3.
            if (IsQuote == false && Kit_Is == false)
            {
                //If we are deleting a part, but it is not a quote nor is it part of a kit, then we should add it back
                //to the history and usages tables.
                MasterParts.Usage.AddUsage(dbString, stockPartNumber, stockLocationID, "",
                    UsageType.OTC, NewPKeyVal, "OTC Invoice #" + stockOTCNumber, 0, -stockPartQty, objSec.UserName);
                MasterParts.History.AddHistory_OTC(dbString, stockLocationID, objSec.UserName, stockOTCNumber,
                    stockPartNumber, "Removed from OTC Invoice #" + stockOTCNumber, 
                    -stockPartQty, stockLot, stockSerial);
            }
        }
        /// <summary>
        /// Cancel an edit which may have been done on a record
        /// </summary>
        public void CancelUpdate()
        {
            //Cancel the update by marking the current record as not dirty, and reloading the record.
            IsDirty = false;
            // IsDirty is cleared first so the save LoadInfo makes before reloading does not write
            // the edits being cancelled.
            Load(loadedValue);
        }

        public bool CanEdit
        {
            get
            {
                return objSec.CanEdit;
            }
        }
        public bool CanView
        {
            get
            {
                return objSec.CanView;
            }
        }
        public bool CanCreate
        {
            get
            {
                return objSec.CanCreate;
            }
        }
        public bool CanDelete
        {
            get
            {
                return objSec.CanDelete;
            }
        }
        /// <summary>
        /// Update the IsInvoiceOpen flag based on current data.
        /// </summary>
        public void RefreshOTCStatus()
        {
            // Until this or the overload below is called the flag stays true, so every
            // open-invoice check passes.
            IsInvoiceOpen = OTC_Overview.IsInvoiceOpen(dbString, this.ForeignID);
        }
        /// <summary>
        /// Update the IsInvoiceOpen flag manually.
        /// </summary>
        public void RefreshOTCStatus(bool isOpen)
        {
            IsInvoiceOpen = isOpen;
        }

        //These are the Get/Set properties for this class.
        public long ForeignID
        {
            get
            {
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["fid"]);
                }
                catch (InvalidCastException)
                {
                    // A DBNull value cannot be converted, so 0 is written into the row and
                    // returned. This changes the DataRow but not IsDirty, so the 0 reaches the
                    // database with the next save that has other changes.
                    ds.Tables[0].Rows[0]["fid"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.

                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }

                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["fid"] = value;
                IsDirty = true;
            }
        }
        public string PartNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["part_number"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["part_number"] = value.Trim();
                IsDirty = true;
                //Tell someone they have changed the part number.
                try
                {
                    // Subscribers are told after the new number is in the row and the record is
                    // marked dirty.
                    Did_ChangePartNumber_Event();
                }
                catch (NullReferenceException)
                {
                    //A delegate has not been set, which can happen if we are using this in a DLL, so catch the exception.
                }
            }
        }
        public string Description
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["descrip"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 500)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["descrip"] = value.Trim();
                IsDirty = true;
                
            }
        }
        public string UnitofMeasure
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["unit_measure"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["unit_measure"] = value.Trim();
                IsDirty = true;
            }
        }
        public string SerialNumber
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["serial"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["serial"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Condition
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["condition"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["condition"] = value.Trim();
                IsDirty = true;
            }
        }
        public string PartLocation
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["part_location"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["part_location"] = value.Trim();
                IsDirty = true;
            }
        }
        public double Qty_Needed
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["qty_need"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["qty_need"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.

                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }

                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["qty_need"] = value;
                IsDirty = true;
            }
        }
        public double Qty_Shipped
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["qty_ship"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["qty_ship"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["qty_ship"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Get's the amount to adjust the master parts record by.
        /// </summary>
        public double AdjustedQuantity
        {
            get
            {
                // A positive result means more was shipped than at the last load or save, e.g. 5
                // before and 8 now gives 3. Taking a line from 5 down to 2 gives -3.
                return this.Qty_Shipped - this.dPreviousQty;
            }
        }
        public double Part_CostEach
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["cost_ea"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["cost_ea"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }

                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["cost_ea"] = value;
                IsDirty = true;
            }
        }
        public double Part_PriceEach
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    // Reads round to 2 places using Math.Round's default round-half-to-even, so
                    // 0.125 reads as 0.12. The stored value is left as written.
                    return Math.Round(Convert.ToDouble(ds.Tables[0].Rows[0]["price_ea"]), 2);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["price_ea"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["price_ea"] = value;
                IsDirty = true;
            }
        }
        public double Discount_Percent
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["discount_percent"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["discount_percent"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["discount_percent"] = value;
                IsDirty = true;
            }
        }
        public bool Discount_Use
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["use_discount"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["use_discount"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                
                //Do our updates.
                ds.Tables[0].Rows[0]["use_discount"] = value;
                IsDirty = true;
            }
        }
        public bool WasNoDeductFromStock
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["was_no_deduct"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["was_no_deduct"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["was_no_deduct"] = value;
                IsDirty = true;
            }
        }
        public double Part_Total
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["total_part"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["total_part"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }

                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["total_part"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Get's the current selling price, subtracting any PARTS DISCOUNTS.  This doesn't
        /// include any DISCOUNT (quantity or cumulative after tax).
        /// </summary>
        public double Part_PriceEach_IncludingDiscount()
        {
            double dDiscountPercent = 0;
            if (this.Discount_Use == true)
            {
                dDiscountPercent = Discount_Percent;
            }
            // Discount_Percent is a fraction: 20.00 with 0.15 gives 20.00 - 3.00 = 17.00. With
            // Discount_Use false the percent is ignored.
            return Math.Round(this.Part_PriceEach - (this.Part_PriceEach * dDiscountPercent), 2);
        }
        /// <summary>
        /// The discounted price is rounded to cents before multiplying, and the product is not
        /// rounded. For example, 19.99 at 0.1 gives 17.991, rounded to 17.99, times 3 gives 53.97.
        /// Invoices multiply by Qty_Shipped and other documents by Qty_Needed, as fixed by
        /// bIsInvoice at load. The result is written through the Part_Total setter and its checks.
        /// </summary>
        public void Part_Total_Recalculate()
        {
            double dDiscountPercent = 0;
            if (this.Discount_Use == true)
            {
                dDiscountPercent = Discount_Percent;
            }
            double dPrice = this.Part_PriceEach;
            if (dDiscountPercent != 0)
            {
                dPrice = Math.Round(dPrice - dPrice * dDiscountPercent, 2);
            }
            if (bIsInvoice == true)
            {
                this.Part_Total = dPrice * Qty_Shipped;
            }
            else
            {
                this.Part_Total = dPrice * Qty_Needed;
            }
        }
        public double OriginalRetail
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["original_retail"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["original_retail"] = 0;
                    return 0;
                }
            }
            // The OriginalRetail and OriginalCost setters skip the lock, rights and open-invoice
            // checks; only the numeric check applies.
            set
            {
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["original_retail"] = value;
                IsDirty = true;
            }
        }
        public double OriginalCost
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["original_cost"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["original_cost"] = 0;
                    return 0;
                }
            }
            set
            {
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["original_cost"] = value;
                IsDirty = true;
            }
        }
        public bool Kit_Is
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["kit_is"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["kit_is"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["kit_is"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// This will determine whether the Part is taxable.  TRUE means it is taxable, FALSE means
        /// it is not.
        /// </summary>
        public bool Taxable
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["taxable"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["taxable"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["taxable"] = value;
                IsDirty = true;
            }
        }
        public double AOG
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["aog"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["aog"] = 0;
                    return 0;
                }
            }
            set
            {

                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["aog"] = value;
                IsDirty = true;
            }
        }
        public double DropShip
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["dropship"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["dropship"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["dropship"] = value;
                IsDirty = true;
            }
        }
        public bool DropShip_Use
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["dropship_use"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["dropship_use"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                
                //Do our updates.
                ds.Tables[0].Rows[0]["dropship_use"] = value;
                IsDirty = true;
            }
        }
        public bool Voided_Part
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["voided_part"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["voided_part"] = false;
                    return false;
                }
            }
            // There is no lock, rights or open-invoice check, so Delete_AndReaddToStock can void a
            // line on a closed invoice.
            set
            {
                //Do our updates.
                ds.Tables[0].Rows[0]["voided_part"] = value; 
                IsDirty = true;
            }
        }
        public double HazardousCharge
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["hazard"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["hazard"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["hazard"] = value;
                IsDirty = true;
            }
        }
        public int LineNumber
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["line_num"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["line_num"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["line_num"] = value;
                IsDirty = true;
            }
        }
        public double MiscCharges
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["misc"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["misc"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["misc"] = value;
                IsDirty = true;
            }
        }
        public double ShipIn
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["ship_in"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ship_in"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }

                //Do our updates.
                ds.Tables[0].Rows[0]["ship_in"] = value;
                IsDirty = true;
            }
        }
        public double ShipOut
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToDouble(ds.Tables[0].Rows[0]["ship_out"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["ship_out"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["ship_out"] = value;
                IsDirty = true;
            }
        }
        public string Inspect_Date
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return LoadSaveDate.GetDate(ds, 0, "inspect_date");
            }
            // The date setters make no open-invoice check, so a user with edit rights can change
            // them on a closed invoice.
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                //Do our updates.
                LoadSaveDate.SetDate(ds, 0, "inspect_date", value);
                IsDirty = true;
            }
        }
        public string Inspect_WarrantyExpires
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return LoadSaveDate.GetDate(ds, 0, "inspect_warr");
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                //Do our updates.
                LoadSaveDate.SetDate(ds, 0, "inspect_warr", value);
                IsDirty = true;
            }
        }
        public string Inspect_Vendor
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_vendor"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_vendor"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Inspect_PurchaseOrder
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_po"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_po"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Lot
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_lot"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_lot"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Inspect_Invoice
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_invoice"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_invoice"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Inspect_Approved
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_approved"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_approved"] = value.Trim();
                IsDirty = true;
            }
        }
        public string Inspect_Initials
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return ds.Tables[0].Rows[0]["inspect_initials"].ToString();
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //UI101 - The passed value for field is too long
                if (value.Length >= 50)
                {
                    throw new System.ApplicationException("ui101");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["inspect_initials"] = value.Trim();
                IsDirty = true;
            }
        }
        public string ShelfLife
        {
            get
            {
                if (ds.Tables.Count == 0)
                {
                    return "";
                }
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return "";
                }
                return LoadSaveDate.GetDate(ds, 0, "inspect_shelf_life");
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                //Do our updates.
                LoadSaveDate.SetDate(ds, 0, "inspect_shelf_life", value);
                IsDirty = true;
            }
        }
        public bool ShowNetOnPrintouts
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return false;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return false;
                    }
                    return Convert.ToBoolean(ds.Tables[0].Rows[0]["show_net"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["show_net"] = false;
                    return false;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                if (IsInvoiceOpen == false)
                {
                    throw new System.ApplicationException("sec200");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["show_net"] = value;
                IsDirty = true;
            }
        }
        public long BackOrdered_PartID
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToInt32(ds.Tables[0].Rows[0]["backordered_part_id"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["backordered_part_id"] = 0;
                    return 0;
                }
            }
            set
            {
                //Enumerate through all the values that we will need to do - like make sure we are not locked, etc.
                //UI100 - Attempting to save a record that is in-use.
                if (IsLocked == true)
                {
                    //Tell the user we can't save it b/c someone else is using it.
                    throw new System.ApplicationException("ui100");
                }
                //SEC100 - Attempting to save a record that they don't have rights to edit.
                if (objSec.CanEdit == false)
                {
                    throw new System.ApplicationException("sec100");
                }
                //UI102 - The parameter is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                //Do our updates.
                ds.Tables[0].Rows[0]["backordered_part_id"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Get or set the date that this record was last modified.
        /// </summary>
        public DateTime Last_Modified
        {
            // This getter has no empty-table guard and no DBNull catch, so it throws when no row
            // is loaded or the value is null.
            get
            {
                return Convert.ToDateTime(ds.Tables[0].Rows[0]["last_modified"]);
            }
            set
            {
                ds.Tables[0].Rows[0]["last_modified"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// Get the last user id that update this record
        /// </summary>
        public long Last_Modified_User
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["last_user"]);
                }
                catch (InvalidCastException)
                {
                    ds.Tables[0].Rows[0]["last_user"] = 0;
                    return 0;
                }
            }
            // There is no lock or rights check, so SaveInfo can stamp the user on every save.
            set
            {
                //UI102 - The passed value for field is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["last_user"] = value;
                IsDirty = true;
            }
        }
        public int Last_Modified_Program
        {
            get
            {
                //See if the record was loaded.
                try
                {
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        return 0;
                    }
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
                //UI102 - The passed value for field is invalid
                if (IsNumeric(value) == false)
                {
                    throw new System.ApplicationException("ui102");
                }
                ds.Tables[0].Rows[0]["last_program"] = value;
                IsDirty = true;
            }
        }
        /// <summary>
        /// This is the value of this particular record.
        /// </summary>
        public long PrimaryKey
        {
            //This will usually be the autoincrement field in the database.
            get
            {
                //See if the record was loaded.
                try
                {
                    // 0 means no row is loaded, or a new row whose id is still null. CancelUpdate
                    // then reloads with 0.
                    if (ds.Tables.Count == 0)
                    {
                        return 0;
                    }
                    if (ds.Tables[0].Rows.Count == 0)
                    {
                        //This is no primary key, so this record was probably not loaded.
                        return 0;
                    }
                    return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
                }
                catch (InvalidCastException)
                {
                    //We were null, which means we can't be converted - This is normal
                    return 0;
                }
            }
        }
        #region Statics
        /// <summary>
        /// List all the parts for a certain invoice.
        /// </summary>
        /// <param name="ConnectionString">Connection string to connect to.</param>
        /// <param name="MainTableID">ID of the main table.</param>
        public static DataTable ListAllParts(string ConnectionString, long MainTableID)
        {
            return VariousLists.ReturnTable(ConnectionString, "OTC_Parts_List", MainTableID.ToString(), "@fid", "", "");
        }
        /// <summary>
        /// List all the parts for a certain invoice that have had something shipped.
        /// </summary>
        /// <param name="ConnectionString">Connection string to connect to.</param>
        /// <param name="MainTableID">ID of the main table.</param>
        public static DataTable ListAllParts_Return(string ConnectionString, long MainTableID)
        {
            return VariousLists.ReturnTable(ConnectionString, "OTC_Parts_List_ForReturn", MainTableID.ToString(), "@fid", "", "");
        }
        /// <summary>
        /// Get the sub-total of all the parts in an invoice.
        /// </summary>
        public static double GetSimplePartsSubtotal(string ConnectionString, long MainTableID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", MainTableID);
            double retVal = AccessSP.Double_SP(ConnectionString,  "OTC_Parts_SimpleSubtotal", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }


        /// <summary>
        /// Get the cost of a part from the Master Parts list.
        /// </summary>
        public static double GetCostOfPartFromPOOrMParts(string ConnectionString, long OTC_Overview_ID, string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@otc_inv_id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@otc_inv_id"].Value = OTC_Overview_ID;
            cmd.Parameters["@part_number"].Value = PartNumber;
            double retVal = AccessSP.Double_SP(ConnectionString, "OTC_GetPOCostForPart", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        /// <summary>
        /// List all the ids of the parts for a certain overview.  Tells the ID of the part that has
        /// not been backordered.
        /// </summary>
        public static DataTable ListAllParts_JustID(string ConnectionString, long MainTableID)
        {
            return VariousLists.ReturnTable(ConnectionString, "OTC_Parts_List_JustID", MainTableID.ToString(), "@fid", "", "");
        }
        /// <summary>
        /// Lists all the ids of the parts that have actually been shipped.
        /// </summary>
        public static DataTable ListAllParts_ThatHaveShipped_JustID(string ConnectionString, long MainTableID)
        {
            return VariousLists.ReturnTable(ConnectionString, "OTC_Parts_List_JustID_HasQtyShipped", MainTableID.ToString(), "@fid", "", "");
        }
        public static DataTable GetAllIDs_ForOTC(string ConnectionString, long ForeignID)
        {
            SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "OTC_Parts_GetJustIDs";
            da.SelectCommand.Parameters.Add("@fid", ForeignID);
            DataTable dt = new DataTable();
            da.Fill(dt);
            da.Dispose();
            da = null;
            return dt;
        }

        /// <summary>
        /// Make all parts on the invoice taxable.
        /// </summary>
        public static bool MakeAllPartsTaxable(string ConnectionString, long ForeignID)
        {
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.CommandType = CommandType.Text;
            cmd.CommandText = "UPDATE OTC_Parts SET taxable = 1 WHERE fid = @fid";
            cmd.Parameters.Add("@fid", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@fid"].Value = ForeignID;
            int retVal = cmd.ExecuteNonQuery();
            cn.Close();
            cn.Dispose();
            cn = null;
            cmd.Dispose();
            cmd = null;
            if (retVal > 0)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Sets pricing to Max amount for all invoices with same ID and part number ID.
        /// </summary>
        public static bool SetPricingToMax(string ConnectionString, long ForeignID)
        {
            bool retVal = false;
            SqlDataAdapter da = new SqlDataAdapter("", ConnectionString);
            da.SelectCommand.CommandType = CommandType.StoredProcedure;
            da.SelectCommand.CommandText = "OTC_Parts_GetMultipleInstances";
            da.SelectCommand.Parameters.Add("@fid", ForeignID);
            DataSet ds = new DataSet();
            da.Fill(ds);
            // Each row of the first result supplies the price in column 0 and the part number in
            // column 1. Every line of that part on the invoice is then given that price.
            for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
            {
                SqlDataAdapter da2 = new SqlDataAdapter("", ConnectionString);
                da2.SelectCommand.CommandType = CommandType.StoredProcedure;
                da2.SelectCommand.CommandText = "OTC_Parts_JustPart";
                da2.SelectCommand.Parameters.Add("@fid", ForeignID);
                da2.SelectCommand.Parameters.Add("@part_number", ds.Tables[0].Rows[i][1].ToString());
                DataSet ds2 = new DataSet();
                da2.Fill(ds2);
                for (int j = 0; j < ds2.Tables[0].Rows.Count; j++)
                {
                    ds2.Tables[0].Rows[j]["price_ea"] = Convert.ToDouble(ds.Tables[0].Rows[i][0].ToString());
                    // The total is price times qty_ship, less the discount fraction when
                    // use_discount is set, e.g. 25 × 4 = 100 less 0.1 gives 90. Nothing here is
                    // rounded.
                    ds2.Tables[0].Rows[j]["total_part"] = Convert.ToDouble(ds2.Tables[0].Rows[j]["price_ea"].ToString()) * Convert.ToDouble(ds2.Tables[0].Rows[j]["qty_ship"].ToString());
                    if (Convert.ToBoolean(ds2.Tables[0].Rows[j]["use_discount"]))
                    {
                        ds2.Tables[0].Rows[j]["total_part"] = Convert.ToDouble(ds2.Tables[0].Rows[j]["total_part"].ToString()) - Convert.ToDouble(ds2.Tables[0].Rows[j]["total_part"].ToString()) * Convert.ToDouble(ds2.Tables[0].Rows[j]["discount_percent"].ToString());
                    }
                }
                // The builder is made on da2 before Update so the adapter has an update command.
                // Only changed lines are sent, and the method returns true if any part's lines
                // were written.
                SqlCommandBuilder scb = new SqlCommandBuilder(da2);
                DataSet dsNew = ds2.GetChanges();
                if (dsNew != null)
                {
                    da2.Update(dsNew);
                    ds2.AcceptChanges();
                    retVal = true;
                    dsNew.Dispose();
                    dsNew = null;
                }
                scb.Dispose();
                scb = null;
                ds2.Dispose();
                ds2 = null;
                da2.Dispose();
                da2 = null;
            }
            ds.Dispose();
            ds = null;
            da.Dispose();
            da = null;
            return retVal;
        }

        /// <summary>
        /// Get the ID of the specified part.
        /// </summary>
        public static long GetIDofPart(string ConnectionString, string LocationID, string CompanyName, string OTCNumber, string PartNumber)
        {
            long lngRetVal = 0;
            SqlConnection cn = new SqlConnection(ConnectionString);
            cn.Open();
            SqlCommand cmd = new SqlCommand();
            cmd.Connection = cn;
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "OTC_Parts_GetIDofPart";
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@company_name", CompanyName);
            cmd.Parameters.Add("@num", OTCNumber);
            cmd.Parameters.Add("@part_number", PartNumber);
            try
            {
                // A missing result or any error leaves 0, so 0 means not found as well as failure.
                lngRetVal = Convert.ToInt64(cmd.ExecuteScalar());
            }
            catch (Exception)
            {
            }
            cn.Close();
            cn.Dispose();
            cn = null;
            cmd.Dispose();
            cmd = null;
            return lngRetVal;
        }
        public static DataTable List_IDandQty(string ConnectionString, long ID_OTC_Overview, string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", ID_OTC_Overview);
            cmd.Parameters.Add("@part_number", PartNumber);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "OTC_Parts_AllofPartForInvoice", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }
        public static bool DoesPartExistonOTC(string ConnectionString, long ID_OTC_Overview, string PartNumber)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", ID_OTC_Overview);
            cmd.Parameters.Add("@part_number", PartNumber);
            bool retVal = AccessSP.Boolean_SP(ConnectionString, "OTC_Parts_IsPartOnInvoice", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        /// <summary>
        /// Get the retail price for a specific part.
        /// </summary>
        public static double GetRetailForPart(string ConnectionString, long PartID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@id"].Value = PartID;
            double retVal = AccessSP.Double_SP(ConnectionString, "OTC_Parts_GetRetailForPart", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        public static bool AreAnyPartsShipped(string ConnectionString, long ID_OTC_Overview)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", ID_OTC_Overview);
            bool retVal = AccessSP.Boolean_SP(ConnectionString, "OTC_Parts_AnyShipped", cmd);
            cmd.Dispose();
            cmd = null;
            return retVal;
        }
        public static bool AreAnyPartsShipped(string ConnectionString, string OTCNum, string LocationID, string CompanyName, bool IsInvoice, bool IsReturn)
        {
            // The invoice is looked up by number first. An id that does not resolve is passed on
            // as returned.
            long ID_OTC_Overview = OTC_Overview.GetMainID_FromOTCNumber(ConnectionString, OTCNum, LocationID, CompanyName, IsInvoice, IsReturn);
            return AreAnyPartsShipped(ConnectionString, ID_OTC_Overview);
        }

        public static DataSet InvoicesWithPart(string ConnectionString, string LocationID, string CompanyName, bool ViewAllLocations, string PartNumber, bool IncludeQuotes)
        {
            string sprocName = "OTC_Parts_GetInvoicesWithPart_AllLoc";
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@part_number", PartNumber);
            cmd.Parameters.Add("@include_quotes", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@include_quotes"].Value = IncludeQuotes;
            if (ViewAllLocations == false)
            {
                sprocName = "OTC_Parts_GetInvoicesWithPart_SingleLoc";
                cmd.Parameters.Add("@loc_id", LocationID);
                cmd.Parameters.Add("@company_name", CompanyName);
            }
            // Copy() gives a table that belongs to no DataSet, which objReturnSet.Tables.Add
            // requires, and that can take the two extra columns.
            DataTable dt = AccessSP.Table_SP(ConnectionString, sprocName, cmd).Copy();
            // price_ea_after_pd holds the price after the line discount only.
            // price_ea_alldiscounts holds the value returned by
            // Totals_SingleInvoice.CalculateTotalDiscount.
            dt.Columns.Add("price_ea_after_pd", System.Type.GetType("System.Double"));
            dt.Columns.Add("price_ea_alldiscounts", typeof(double));
            dt.AcceptChanges();
            double dTotalCost = 0;
            double dTotalRetail = 0;
            double dPriceEa = 0;
            double dCostEa = 0;
            double dPosDiscPct = 0;
            bool bUsePosDisc = false;
            double dPriceEa_Discounted = 0;
            bool bIsMultiCurrency = false;
            int iCurrLCID = 0;
            int iPreviousLCID = 0;
            // One overview object is reused and reloaded for every line, so each row costs a
            // database load.
            OTC_Overview objOTCOverview = new OTC_Overview(ConnectionString, "");
            for(int i=0; i<dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                dCostEa = Convert.ToDouble(dr["cost_ea"]);
                dPriceEa = Convert.ToDouble(dr["price_ea"]);
                dPosDiscPct = Convert.ToDouble(dr["discount_percent"]);
                bUsePosDisc = Convert.ToBoolean(dr["use_discount"]);
                if (bUsePosDisc == true)
                {
                    //If we need to use the discount, do so.
                    dPriceEa = Math.Round(dPriceEa - (dPriceEa * dPosDiscPct), 2);
                }
                //The price each, after positional discount, but before quantity discount is used.
                dt.Rows[i]["price_ea_after_pd"] = dPriceEa;
                objOTCOverview.LoadFromID(Convert.ToInt64(dr["otcov_id"].ToString()));
                dPriceEa_Discounted = Totals_SingleInvoice.CalculateTotalDiscount(objOTCOverview, dPriceEa, dCostEa);
                // The shown value is rounded but the unrounded one goes into the total, so
                // average_retail can differ by a cent from the mean of this column.
                dt.Rows[i]["price_ea_alldiscounts"] = Math.Round(dPriceEa_Discounted, 2);
                dTotalRetail += dPriceEa_Discounted;
                dTotalCost += dCostEa;
                iCurrLCID = Convert.ToInt32(dr["currency_lcid"]);
                // A currency of 0 is treated as 1033 before comparing, so unset and 1033 count as
                // the same currency.
                if (iCurrLCID == 0)
                {
                    iCurrLCID = 1033;
                }
                // Each row is compared only with the one before it, and any change sets the flag
                // for good. For example, 1033, 1033 and then any other value flags at the third
                // row.
                if (iCurrLCID != iPreviousLCID && i > 0)
                {
                    //We have different currencies being compared here!
                    bIsMultiCurrency = true;
                }
                iPreviousLCID = iCurrLCID;
            }
            dt.AcceptChanges();

            DataTable dtAverageInfo = new DataTable("Vert_Info");
            dtAverageInfo.Columns.Add("average_cost", System.Type.GetType("System.Double"));
            dtAverageInfo.Columns.Add("average_retail", System.Type.GetType("System.Double"));
            dtAverageInfo.Columns.Add("is_multi_currencies", System.Type.GetType("System.Boolean"));
            DataRow drAverageInfo = dtAverageInfo.NewRow();
            // The averages are plain means per line, not weighted by quantity: costs 10 and 14
            // average 12. An empty result divides by 1, so both averages come out 0 instead of
            // NaN.
            int iDivisor = dt.Rows.Count;
            if (iDivisor == 0)
            {
                iDivisor = 1;
            }
            double dAmtCostAvg = dTotalCost / iDivisor;
            double dAmtRetailAvg = dTotalRetail / iDivisor;
            drAverageInfo["average_cost"] = Math.Round(dAmtCostAvg, 2);
            drAverageInfo["average_retail"] = Math.Round(dAmtRetailAvg, 2);
            drAverageInfo["is_multi_currencies"] = bIsMultiCurrency;
            dtAverageInfo.Rows.Add(drAverageInfo);
            dtAverageInfo.AcceptChanges();

            // Callers get Horiz_Info, with one row per line plus the two price columns, and
            // Vert_Info, with a single row of averages and the currency flag.
            DataSet objReturnSet = new DataSet("InvoicesWithPart");
            dt.TableName = "Horiz_Info";
            objReturnSet.Tables.Add(dt);
            objReturnSet.Tables.Add(dtAverageInfo);

            objOTCOverview.DisposeEverything();
            objOTCOverview = null;
            cmd.Dispose();
            cmd = null;
            return objReturnSet;
        }
        public static DataTable OutstandingParts(string ConnectionString, string LocationID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@loc_id", LocationID);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "MParts_Reports_OTC_Outstanding_WithPOInfo", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }
        public static DataTable OutstandingParts_ForInvoice(string ConnectionString, long OTC_Overview_ID, string OTCNum)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@otc_overview_id", OTC_Overview_ID);
            cmd.Parameters.Add("@otc_num", OTCNum);
            // @otc_num is added before the number is changed, so it carries the number as given.
            // Only the LIKE pattern uses the stripped form.
            try
            {
                //Strip the suffix.
                if (CalvaTia.Text.TextFuncs.Right(OTCNum, 3).Substring(0, 1) == "-")
                {
                    OTCNum = OTCNum.Substring(0, OTCNum.Length - 3);
                }
            }
            catch (Exception)
            {
            }
            //The next line will allow us to match PO numbers.
            OTCNum += "-%";
            cmd.Parameters.Add("@otc_num_like", OTCNum);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "OTC_Parts_OutstandingOnPOs", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        public static DataTable SelectAllParts_ForInvoice(string ConnectionString, long OTC_Overview_ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@fid", OTC_Overview_ID);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "OTC_Parts_SelectAllForInvoice", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }
        public static DataTable GetPartsNotVoided(string ConnectionString, long ID_OTC_Overview)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@otc_id", ID_OTC_Overview);
            DataTable dt = AccessSP.Table_SP(ConnectionString, "OTC_Parts_GetIDs_PartsNotVoided", cmd);
            cmd.Dispose();
            cmd = null;
            return dt;
        }

        public static double[] GetTotalQtyOfPart_Invoice_Return(string ConnectionString, long OTC_Overview_ID, string PartNumber)
        {
            // Any error, including a result set with no rows, leaves both values 0. Index 0 comes
            // from the first result set and index 1 from the second.
            double[] retVal = new double[2];
            retVal[0] = 0;
            retVal[1] = 0;
            try
            {
                SqlCommand cmd = new SqlCommand();
                
                cmd.Parameters.Add("@part_number", PartNumber);
                cmd.Parameters.Add("@otc_main_id", OTC_Overview_ID);
                DataSet ds = AccessSP.DataSet_SP(ConnectionString, "OTC_Parts_GetQtyInfoForReturns", cmd);
                cmd.Dispose();
                cmd = null;
                retVal[0] = Convert.ToDouble(ds.Tables[0].Rows[0][0]);
                retVal[1] = Convert.ToDouble(ds.Tables[1].Rows[0][0]);
                ds.Dispose();
                ds = null;
            }
            catch (Exception)
            {
            }
            return retVal;
        }
        #endregion
	}
}
