/*
 * Imports a warranty kit held in a DataSet into a work order. Each row of table 1 becomes an
 * estimate line; the rows of table 2 whose fid equals that row's id become outside-repair lines,
 * and the matching rows of table 3 become parts. Table 0 row 0 supplies the kit name. Progress
 * goes out through UpdateStatus, and the key of the first estimate created is kept for the caller.
 */
using System;
using System.Data;
using System.Runtime.CompilerServices;
using LanraRel.Records;
using CalvaTia.Records;

namespace LanraRel.Records.WO
{
	public class ImportWarrantyKit 
	{
		private string dbString;
		private string strUserName;
		private string strLocID;
		/// <summary>
		/// Reset on each import; stays 0 when table 1 has no rows.
		/// </summary>
		private long lFirstCreatedID;

		private GeneralDelegate_String UpdateStatus_Event;
		public event GeneralDelegate_String UpdateStatus
		{
			// Synchronized accessors lock the instance, so subscribers added or removed from other
			// threads do not lose updates.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				UpdateStatus_Event += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				UpdateStatus_Event -= value;
			}
		}

		public ImportWarrantyKit(string ConnectionString, string UserName, string LocationID)
		{
			dbString = ConnectionString;
			strUserName = UserName;
			strLocID = LocationID;
		}

		private void FireUpdateStatus(string val)
		{
			// Raised only when someone has subscribed.
			if ( UpdateStatus_Event != null )
			{
				UpdateStatus_Event(val);
			}
		}
		
		public void ImportItems(long WO_Overview_ID, bool Is_RepairOrder, bool UseIndivInspect, DataSet d, string WarrantyVendor)
		{

			this.lFirstCreatedID = 0;
			// A single estimate, OSR and parts worker is reused for every item; each AddNew call
			// starts a new record.
			Estimate est = new Estimate(dbString, strUserName);
			OSR osr = new OSR(dbString, strUserName, Is_RepairOrder);
			Parts parts = new Parts(dbString, strUserName, strLocID, UseIndivInspect, Is_RepairOrder);
			DataView dvPart = new DataView( d.Tables[2] );
			DataView dvParts = new DataView( d.Tables[3] );
			int i = 0;
			int j = 0;

			for ( i=0; i < d.Tables[1].Rows.Count; i++ )
			{
				// For example, "Importing Item 2 of 5".
				FireUpdateStatus("Importing Item " + (i+1).ToString() + " of " + d.Tables[1].Rows.Count);

				DataRow r = d.Tables[1].Rows[i];

				est.AddNewItem( WO_Overview_ID );
				est.ATA_Code = r["ata_code"].ToString();
				est.Discrepancy = r["discrep"].ToString();
				est.CorrectiveAction = r["caction"].ToString();
				est.Category = r["category"].ToString();
				est.LogBook_Category = r["logbook_category"].ToString();
				est.LogBook_DoNotUse = Convert.ToBoolean( r["logbook_donotuse"] );
				est.Grouping = r["grouping"].ToString();
				// Every estimate takes its kit name from the first row of table 0, which must
				// exist.
				est.LaborKit_Name = d.Tables[0].Rows[0]["kit_name"].ToString();
				est.BillingMethod = r["billing_method"].ToString();
				est.Estimate_Rate = Convert.ToDouble( r["est_hours"] );
				est.FlatRate = Convert.ToDouble( r["flat_rate"] );
				est.FlatRate_Qty = Convert.ToDouble( r["flat_rate_qty"] );
				est.SpecialHourRate = Convert.ToDouble( r["special_hr_rate"] );
				est.SpecialHourRate_Use = Convert.ToBoolean( r["special_hr_rate_use"] );
				est.Warranty			= WarrantyVendor;
				est.Warranty_Use		= true;
				// Saved before its children, so PrimaryKey is available as their parent key.
				est.SaveInfo();
				if( i==0 )
				{
					this.lFirstCreatedID	= est.PrimaryKey;
				}

				// An item with id 12 gives the filter "fid = 12"; the value is unquoted, so a
				// numeric id is expected.
				dvPart.RowFilter = "fid = " + r["id"].ToString();
				dvPart.Sort = "vendor ASC";
				for ( j=0; j < dvPart.Count; j++ )
				{
					osr.AddNew( est.PrimaryKey );
					osr.Vendor = dvPart[j]["vendor"].ToString();
					osr.PartNumber = dvPart[j]["part_number"].ToString();
					osr.Description = dvPart[j]["descrip"].ToString();
					osr.Labor_Charge = Convert.ToDouble( dvPart[j]["labor_charge"] );
					osr.Parts_Charge = Convert.ToDouble( dvPart[j]["parts_charge"] );
					osr.Labor_Cost = Convert.ToDouble( dvPart[j]["labor_cost"] );
					osr.Parts_Cost = Convert.ToDouble( dvPart[j]["parts_cost"] );
					osr.Tax_Labor = Convert.ToBoolean( dvPart[j]["tax_labor"] );
					osr.Tax_Parts = Convert.ToBoolean( dvPart[j]["tax_parts"] );
					osr.Ship_In = Convert.ToDouble( dvPart[j]["ship_in"] );
					osr.Ship_Out = Convert.ToDouble( dvPart[j]["ship_out"] );

					osr.SaveInfo();
				}

				dvParts.RowFilter = "fid = " + r["id"].ToString();
				dvParts.Sort = "part_number ASC";
				for ( j=0; j < dvParts.Count; j++ )
				{
					GeneralPartInfo gpi = new GeneralPartInfo();
					gpi.PartNumber = dvParts[j]["part_number"].ToString();
					gpi.Description = dvParts[j]["descrip"].ToString();
					gpi.QtyNeed = Convert.ToDouble( dvParts[j]["qty"] );
					gpi.QtyUsed = 0;
					gpi.HasInfo = true;
					// A true use_price takes the kit's price; otherwise the part's general retail
					// price at this location is looked up.
					if ( Convert.ToBoolean( dvParts[j]["use_price"] ) ) 
					{
						gpi.Retail = Convert.ToDouble( dvParts[j]["price"] );
					}
					else
					{
						gpi.Retail = MasterParts.General.GetGeneralRetail( dbString, gpi.PartNumber, strLocID );
					}
					parts.AddNew( est.PrimaryKey, gpi );
				}
			}
			dvPart.Dispose();
			dvPart = null;
			dvParts.Dispose();
			dvParts = null;
			est.DisposeEverything();
			est = null;
			parts.DisposeEverything();
			parts = null;
			osr.DisposeEverything();
			osr = null;

			// An empty status tells listeners the import has ended.
			this.FireUpdateStatus("");
		}

		/// <summary>
		/// Key of the first estimate created by the last ImportItems call.
		/// </summary>
		public long FirstCreatedID
		{
			get { return this.lFirstCreatedID; }
		}
	}
}
