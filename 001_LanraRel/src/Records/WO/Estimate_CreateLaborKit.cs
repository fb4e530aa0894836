using System;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;

using LanraRel.Security;
using LanraRel.Records.Kits;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{

public class Estimate_CreateLaborKit
{
	private string ConnectionString;
	private string Username;
	private string MAPPED_DRIVE;



	public event GeneralDelegate_String Updated_OnItem;
	private void FireUpdated_OnItem(int OnItem)
	{
		if(Updated_OnItem != null)
		{
			Updated_OnItem(OnItem.ToString());
		}
	}

	
	public Estimate_CreateLaborKit(string ConnectionString, string Username, string MAPPED_DRIVE)
	{
		this.ConnectionString = ConnectionString;
		this.Username = Username;
		this.MAPPED_DRIVE = MAPPED_DRIVE;
	}	
	
	
	/// <summary>
	/// Copies items First_ItemNum through Last_ItemNum of a work order into a new labor kit, with
	/// their services, parts, tools and files.
	/// </summary>
	public void MakeLaborKit(string LaborKit_Name, long WO_Overview_ID, int First_ItemNum, int Last_ItemNum)
	{
		/* Check the Records.Kits for this record */
		if (LanraRel.Records.Kits.LaborKits.DoesKitExist(ConnectionString, LaborKit_Name))
			{ throw new System.ApplicationException("db710");}	
	
	
	
		/* get all of the Item Numbers */
		DataTable Item_Numbers = Estimate.Get_JustItemNumbers(ConnectionString, WO_Overview_ID);
	
		/* Some Stuff to change */
		bool bBreakOutOfLoop = false;
		bool bHasSavedKit = false;
		int CurrentItem = 0;
		
		bool IsRO = LanraRel.Records.WO.Overview.IsRepairOrder(ConnectionString, WO_Overview_ID);
		string LocID = LanraRel.Records.WO.Overview.GetLocationID(ConnectionString, WO_Overview_ID);
		bool bOption_1 = LanraRel.Config.Options.IsIndividualInspection(ConnectionString, LocID);
		
		/* get enumerator for Est, ESR, OSR and Parts */
		LaborKits lk = new LaborKits(ConnectionString, "", "");
		Estimate est = new Estimate(ConnectionString, Username);
		OSR osr = new OSR(ConnectionString, this.Username, IsRO);
		Parts parts = new Parts(ConnectionString, this.Username, LocID, bOption_1, IsRO);
		Tools tools = new Tools(ConnectionString, Username);
		
		
		/* Start Walking Items, Begining to Ending */
		int i;
		// The walk assumes item numbers arrive in ascending order, since the first number past
		// Last_ItemNum ends it.
		for (i = 0; i < Item_Numbers.Rows.Count && !bBreakOutOfLoop; i++)
		{
			/* get the most current Item Number */
			CurrentItem = Convert.ToInt32(Item_Numbers.Rows[i][0]);
			
			/* See if we need to break out of the loop */
			if (CurrentItem > Last_ItemNum)
			{
				bBreakOutOfLoop = true;
				continue;
			}
			
			/* Seeing this Item Number within the Last and Begining Range? */
			if (CurrentItem >= First_ItemNum &&
				Last_ItemNum >= CurrentItem)
			{
				/* Fire Item Number */
				FireUpdated_OnItem(CurrentItem);
				
				
				/* build the Labor Kit */
				if (!bHasSavedKit)
				{
					// The kit header is created only when the first item in range is reached, so a
					// range with no items creates no kit.
					lk.AddNew(LaborKit_Name);
					bHasSavedKit = true;
				}
					
					
				/* Load the Estimate numbers */
				est.Load(WO_Overview_ID, CurrentItem);
				
				/** Now get the meat and potatoes **/
				if (est.DidFindRecord)
				{
					// Only the descriptive and billing fields go into the kit; status and the
					// order link stay behind on the source item.
					lk.myEstInfo.AddNew();
					lk.myEstInfo.Discrepancy = est.Discrepancy;
					lk.myEstInfo.CorrectiveAction = est.CorrectiveAction;
					lk.myEstInfo.Estimate_Hours = est.Estimate_Hours;
					lk.myEstInfo.FlatRate = est.FlatRate;
					lk.myEstInfo.FlatRate_Qty = est.FlatRate_Qty;
					lk.myEstInfo.BillingMethod = est.BillingMethod;
					lk.myEstInfo.Category = est.Category;
					lk.myEstInfo.SpecialHourRate = est.SpecialHourRate;
					lk.myEstInfo.SpecialHourRate_Use = est.SpecialHourRate_Use;

					//Labor Billing
					lk.myEstInfo.Warranty = est.Warranty;
					lk.myEstInfo.Warranty_Use = est.Warranty_Use;
					lk.myEstInfo.LogBook_Category = est.LogBook_Category;
					lk.myEstInfo.LogBook_DoNotUse = est.LogBook_DoNotUse;
					lk.myEstInfo.Grouping = est.Grouping;
					lk.myEstInfo.Department = est.Department;
					lk.myEstInfo.ATA_Code = est.ATA_Code;
					

					lk.myEstInfo.SaveInfo();
					
					/* Get OSR and Save/Load as necessary */
					DataTable dtOsr = LanraRel.Records.WO.OSR.ListForItem(ConnectionString, est.PrimaryKey);
					
					/* Walk OSR List */
					int j;
					for (j = 0; j < dtOsr.Rows.Count; j++)
					{
						//Set
						osr.Load(Convert.ToInt64(dtOsr.Rows[j][0]));
						if (osr.DidFindRecord)
						{
							lk.myOSR.AddNew();
							lk.myOSR.Vendor = osr.Vendor;
							lk.myOSR.PartNumber = osr.PartNumber;
							lk.myOSR.Labor_Charge = osr.Labor_Charge;
							lk.myOSR.Parts_Charge = osr.Parts_Charge;
							lk.myOSR.Tax_Labor = osr.Tax_Labor;
							lk.myOSR.Tax_Parts = osr.Tax_Parts;
							lk.myOSR.Ship_In = osr.Ship_In;
							lk.myOSR.Ship_Out = osr.Ship_Out;
							lk.myOSR.Labor_Cost = osr.Labor_Cost;
							lk.myOSR.Parts_Cost = osr.Parts_Cost;
							lk.myOSR.Description = osr.Description;
							lk.myOSR.SaveInfo();
						}
					}
					
					
					/* Get Parts and Save/Load as necessary */
					DataTable dtParts = Parts.List_Item_Simple(ConnectionString, est.PrimaryKey);
					
					/* Walk Parts List */
					int k;
					for (k = 0; k < dtParts.Rows.Count; k++)
					{
						/* Set */
						parts.Load(Convert.ToInt64(dtParts.Rows[k][0]));
						if (parts.DidFindRecord)
						{
							// The kit keeps the needed quantity and retail price of each part, not
							// usage or cost.
							lk.myParts.AddNew(
								parts.PartNumber, 
								parts.Description, 
								parts.QtyNeeded, 
								parts.Kit_Overview_Is, 
								parts.RetailPrice, 
								true, 
								false
							);
						}
					}
					
					/* Get Tools */
					DataTable dtTools = Tools.ListForItem(ConnectionString, est.PrimaryKey);
					
					/* wALK Tools List */
					int l;
					for (l = 0; l < dtTools.Rows.Count; l++)
					{
						/* Set */
						tools.Load(Convert.ToInt64(dtTools.Rows[l][0]));
						if (tools.DidFindRecord)
						{
							lk.myTools.AddNew();
							lk.myTools.Tool_Name = tools.Tool_Name;
							lk.myTools.SaveInfo();
						}
					}
					
					
					/* Save Files */
					try
					{
						// Files are copied only when a mapped drive is given, and a failed copy is
						// ignored so the kit still completes.
						if (this.MAPPED_DRIVE != "")
						{
							LanraRel.Records.WO.Files.BatchCopyAll_ToLaborKit_FromWorkOrder(ConnectionString, this.MAPPED_DRIVE, est.PrimaryKey, lk.myEstInfo.PrimaryKey);
						}
					}
					catch(Exception)
					{
					}
				} //end generic if (est.DidFindRecord)
			
			} //end if currentitem...
				
		} //end for...
		
		
		//Clean Up
		est.DisposeEverything();
		est = null;
		
		osr.DisposeEverything();
		osr = null;
		
		parts.DisposeEverything();
		parts = null;
		
		tools.DisposeEverything();
		tools = null;
		
		lk.DisposeEverything();
		lk = null;
		
	}		
}	

}//end namespace
