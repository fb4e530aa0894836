using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Security;
using LanraRel.Records.PO;
using LanraRel.Records.Kits;

namespace LanraRel.Records.WO
{
	/// <summary>
	///   Public Class : Estimate, EBisGeneral_Record
	///	Inherits From : EBisGeneral_Record
	/// 
	/// Estimate : 
	///   fields for table [WO_Estimate]
	///     int32 ItemNumber                       , db name = item_num        
	///     int64 ForeignID                        , db name = fid             
	///     char Discrepancy, varbinary(4000)      , db name = discrepancy     
	///     char CorrectiveAction, varbinary(4000) , db name = corrective_action
	///     decimal Estimate_Hours                 , db name = estimate_hours  
	///     int32 FlatRate                         , db name = flat_rate       
	///     int32 FlatRate_Qty                     , db name = flat_rate_qty   
	///     int32 BillingMethod                    , db name = billing_method  
	///     int32 Category                         , db name = category        
	///     decimal SpecialHourRate                , db name = special_hourrate
	///     int32 SpecialHourRate_Use              , db name = special_hourrate_use
	///     int32 Warranty                         , db name = warranty        
	///     int32 Warranty_Use                     , db name = warranty_use    
	///     char LogBook_Category, varchar(50)     , db name = logbook_category
	///     int32 LogBook_DoNotUse                 , db name = logbook_donotuse
	///     char Grouping, varchar(50)             , db name = grouping        
	///     char Department, varchar(50)           , db name = department      
	///     char ATA_Code, varchar(50)             , db name = ata_code        
	///     int32 Task_ID                          , db name = task_id_num     
	/// </summary>
	public partial class Estimate : LanraRel.Records.EBisGeneral_Record
	{

/// <summary>
/// Copies each unfinished item of the source work order onto this order, with its parts, outside
/// services and tools, and marks where each item came from in its notes.
/// </summary>
public void AddContinuedItems(string From_WorkOrderNumber, string To_WorkOrderNumber)
{
	try
	{
		/* New Info */
		long NewPrimaryKey = 0;
		// Captured before the loop because AddNewItem and SaveInfo reposition this record on each
		// new item, while every copy must attach to the same destination order.
		long To_ForeignID = this.ForeignID;
		double Restored_Hours = 0;
		// Repair-order state and location decide which option flags apply and how the part and
		// service records are built.
		bool IsRO = LanraRel.Records.WO.Overview.IsRepairOrder(dbString, ForeignID);
		string LocID = LanraRel.Records.WO.Overview.GetLocationID(dbString, ForeignID);
		bool bOption_1 = LanraRel.Config.Options.WORO__ChangeStatus_ToWO_ToOpen(dbString, LocID);
		
		/* Previous Info */
		Estimate old_est = new Estimate(dbString, objSec.UserName);
		Parts old_parts = new Parts(dbString, objSec.UserName, LocID, true, IsRO);
		Parts new_parts = new Parts(dbString, objSec.UserName, LocID, true, IsRO);
		OSR old_osr = new OSR(dbString, objSec.UserName, IsRO);
		OSR new_osr = new OSR(dbString, objSec.UserName, IsRO);
		Tools old_tools = new Tools(dbString, objSec.UserName);
		Tools new_tools = new Tools(dbString, objSec.UserName);
		
		// Each row's first column is the key of a source item to continue; with no rows nothing is
		// added and the record is left as it was.
		DataTable itemdt = Continued_IndividualItemsForWO(dbString, this.ForeignID, From_WorkOrderNumber);
		
		bool bOption_2 = LanraRel.Config.Options.WORO_DoNotChangeStatus_AfterAddingContinuedItem(dbString, LocID);
		
		int i; int j;
		for (i = 0; i < itemdt.Rows.Count; i++)
		{
			old_est.Load(Convert.ToInt64(itemdt.Rows[i][0]));
			// This record becomes a fresh item on the destination order, so row 0 of its table is
			// the new item, not the previously loaded one.
			this.AddNewItem(To_ForeignID);
			
			DataRow destDR = this.GetActualDataTable().Rows[0];
			DataRow sourceDR = old_est.GetActualDataTable().Rows[0];
			
			//Fire Update
			if (Import_StatusChanged_Event != null) { Import_StatusChanged_Event("Importing Items, On Item #" + sourceDR["item_num"].ToString()); }
			
			//Copy Values
			CalvaTia.Data.CopyDataTable_Row.CopyData(sourceDR, destDR, "id", "fid", "item_num");
			
			//Bring Item in as Open, if we need to be here...
			if (bOption_1)
			{
				destDR["item_status"] = "Open";
			}
			
			/* Reduce the Estimated Bill Hours with what the Technicains worked on the Item before Completing it */
			Restored_Hours = LanraRel.Records.WO.Service.TotalHoursWorkedForItem(dbString, Convert.ToInt64(sourceDR["id"]));
			// Hours already worked are taken off the estimate; for example 10 estimated less 3.5
			// worked carries 6.5 forward, and 2 less 3.5 is clamped to 0.
			this.Estimate_Hours -= Restored_Hours;
			if (this.Estimate_Hours < 0)
			{ this.Estimate_Hours = 0; }
			

			//Add this Item To the Notes
			if (this.Notes != "") 
				{ this.Notes = "Continued from: " + From_WorkOrderNumber + ", Item #" + sourceDR["item_num"].ToString() + "\r\n\r\n" + Notes; }
				else { this.Notes = "Continued from: " + From_WorkOrderNumber + ", Item #" + sourceDR["item_num"].ToString(); }
			
			//Let Original Item hit a Status of "Finished" if Continued from.....
			if (!bOption_2) { old_est.SetItemStatus_ToFinished_IfContinued(); old_est.SaveInfo(); }
			
			//Save
			this.IsDirty = true;
			// The item must be saved before its parts, services and tools are copied, because they
			// take this item's new primary key as their fid.
			this.SaveInfo();
			// Only the first new item's key is kept so the record can be reloaded on it after the
			// loop.
			if (i == 0) { NewPrimaryKey = this.PrimaryKey; }
			
			/* Continue With the OTHER STUFF */
				
			
			//==========Do the Parts
			DataTable parts_dt = Continued_PartsForItem(dbString, old_est.PrimaryKey);
			for (j = 0; j < parts_dt.Rows.Count; j++)
			{
				old_parts.Load(Convert.ToInt64(parts_dt.Rows[j][0]));
				// Loading key 0 leaves an empty set, so the single row added below is the one that
				// gets inserted.
				new_parts.Load(0);
				
				DataRow  o_dr = old_parts.GetActualDataTable().Rows[0];
				DataRow  n_dr = new_parts.GetActualDataTable().NewRow();
				
				//Copy what we can
				CalvaTia.Data.CopyDataTable_Row.CopyData(o_dr, n_dr, "id", "fid", "");
				
				//Save/Change some stuff
				n_dr["fid"] = this.PrimaryKey;
				// Only the quantity still outstanding moves over; for example 5 needed with 2 used
				// carries 3.
				n_dr["qty_needed"] = (old_parts.QtyNeeded - old_parts.QtyUsed);
				n_dr["qty_used"] = 0;
				// Cost, shipping, kit flags, inspection and pull details belong to the old use of
				// the part and are reset on the copy.
				n_dr["cost"] = 0;
				n_dr["new_sn"] = "";
				n_dr["ship_in"] = 0;
				n_dr["ship_out"] = 0;
				n_dr["kit_ov_is"] = false;
				n_dr["kit_ov_price_use"] = false;
				n_dr["kit_part_ov_id"] = false;
				n_dr["kit_part_is"] = false;
				n_dr["kit_part_qty_need"] = false;
				n_dr["inspect_date"] = System.DBNull.Value;
				n_dr["inspect_vendor"] = "";
				n_dr["inspect_po"] = "";
				n_dr["inspect_lot"] = "";
				n_dr["inspect_invoice"] = "";
				n_dr["inspect_approved"] = "";
				n_dr["inspect_initials"] = "";
				n_dr["inspect_shelf_life"] = System.DBNull.Value;
				n_dr["pull_stock_number"] = "";
				n_dr["pull_stock_qty"] = 0;
				n_dr["pull_po_number"] = "";
				n_dr["pull_po_qty"] = 0;
				
				//Put back in Table
				new_parts.GetActualDataTable().Rows.Add(n_dr);
				
				//Save
				new_parts.Set_WillInsert(true);
				new_parts.IsDirty = true;
				new_parts.SaveInfo();
				
				//Since This Part was Handled, Destination, save the following...like before, to the Destination Information
				LanraRel.Records.PO.Parts.Destinations.UpdateDestinationsForContinuedItem(
						dbString,
						old_parts.PartNumber,
						old_est.PrimaryKey,
						this.PrimaryKey,
						To_WorkOrderNumber,
						this.ItemNumber
					);
			}
			
			parts_dt.Dispose();
			parts_dt = null;
			
			
			
			//==========Do the OSR
			DataTable osr_dt = Continued_OSRForItem(dbString, old_est.PrimaryKey);
			for (j = 0; j < osr_dt.Rows.Count; j++)
			{
				old_osr.Load(Convert.ToInt64(osr_dt.Rows[j][0]));
				// Outside-service charges and costs are zeroed on the copy so amounts already
				// billed on the source order are not carried forward.
				new_osr.Load(0);
				
				DataRow  o_dr = old_osr.GetActualDataTable().Rows[0];
				DataRow  n_dr = new_osr.GetActualDataTable().NewRow();
				
				//Copy what we can
				CalvaTia.Data.CopyDataTable_Row.CopyData(o_dr, n_dr, "id", "fid", "");
				
				//Save/Change some stuff
				n_dr["fid"] = this.PrimaryKey;
				n_dr["labor_charge"] = 0;
				n_dr["labor_cost"] = 0;
				n_dr["parts_charge"] = 0;
				n_dr["parts_cost"] = 0;
				n_dr["ship_in"] = 0;
				n_dr["ship_out"] = 0;
				
				//Put back in Table
				new_osr.GetActualDataTable().Rows.Add(n_dr);
				
				//Save
				new_osr.Set_WillInsert(true);
				new_osr.IsDirty = true;
				new_osr.SaveInfo();
				
				//Since This OSR was Handled, Destination, save the following...like before, to the Destination Information
				LanraRel.Records.PO.Service.Service.UpdateDestinationsForContinuedItem(
						dbString,
						old_osr.PartNumber,
						old_est.PrimaryKey,
						this.PrimaryKey,
						To_WorkOrderNumber,
						this.ItemNumber
					);
			}
			osr_dt.Dispose();
			osr_dt = null;
			
			
			
			//==========Do the Tools
			DataTable tools_dt = Continued_ToolsForItem(dbString, old_est.PrimaryKey);
			for (j = 0; j < tools_dt.Rows.Count; j++)
			{			
				old_tools.Load(Convert.ToInt64(tools_dt.Rows[j][0]));
				// Tools keep every copied value except id and fid, and have no destination record
				// to update.
				new_tools.Load(0);
				
				DataRow  o_dr = old_tools.GetActualDataTable().Rows[0];
				DataRow  n_dr = new_tools.GetActualDataTable().NewRow();
				
				//Copy what we can
				CalvaTia.Data.CopyDataTable_Row.CopyData(o_dr, n_dr, "id", "fid", "");
				
				//Save/Change some stuff
				n_dr["fid"] = this.PrimaryKey;
				
				//Put back in Table
				new_tools.GetActualDataTable().Rows.Add(n_dr);
				
				//Save
				new_tools.Set_WillInsert(true);
				new_tools.IsDirty = true;
				new_tools.SaveInfo();
				
				//Since this is a Tool, there is no Destination...skip this area...
			}
			tools_dt.Dispose();
			tools_dt = null;
			
		}
		
		
		old_est.DisposeEverything();
		old_est = null;
		
		old_parts.DisposeEverything();
		old_parts = null;
		
		new_parts.DisposeEverything();
		new_parts = null;
		
		old_osr.DisposeEverything();
		old_osr = null;
		
		new_osr.DisposeEverything();
		new_osr = null;
		
		old_tools.DisposeEverything();
		old_tools = null;
		
		new_tools.DisposeEverything();
		new_tools = null;
		
		itemdt.Dispose();
		itemdt = null;
				
		/* ReLoad the first Item in WO_Estimate */
		if (NewPrimaryKey > 0) { this.Load(NewPrimaryKey); }
	}
	catch (Exception ex)
	{ throw new System.ApplicationException(ex.Message, ex.InnerException); }
}
}
}
