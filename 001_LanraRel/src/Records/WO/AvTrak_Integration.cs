/*
 * Pulls an aircraft's due list from the AvTrak web service into work-order estimate items, and
 * sends completed items back as a compliance update. ImportItems creates an Estimate row for each
 * due item, plus a linked Estimate_AvTrak row holding that item's due data. AddCompliance later
 * reads those linked rows for a work order, joins each one to its estimate and to the aircraft's
 * engine times, and posts them all in one call. Both methods open a fresh service connection
 * through Make_Connection, report progress through Update_Status, and end by raising it with an
 * empty status and zero counts.
 */
using System;
using LanraRel.AvTrak;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// Summary description for AvTrak_Integration.
	/// </summary>
	public class AvTrak_Integration
	{
		private string dbString, strUserName;

		public AvTrak_Integration(string ConnectionString,string UserName)
		{
			dbString = ConnectionString;
			strUserName = UserName;
		}

		/// <summary>
		/// Raising is skipped when no handler is attached, so callers need not subscribe.
		/// </summary>
		private void FireUpdate_Status(string status,int onRecord,int totalRecords)
		{
			if (Update_Status != null)
			{	Update_Status(status,onRecord,totalRecords);	}
		}

		public event dlgAvTrakImportStatus Update_Status;


		/// <summary>
		/// Each call builds a new proxy that carries a username token in its SOAP security header;
		/// the caller must dispose it.
		/// </summary>
		private static AvtrakServicesBasicWse Make_Connection()
		{
			AvtrakServicesBasicWse avcon = new AvtrakServicesBasicWse();
			avcon.RequestSoapContext.Security.Tokens.Add(new Microsoft.Web.Services.Security.UsernameToken("AVTRAK_USERNAME","AVTRAK_PASSWORD",Microsoft.Web.Services.Security.PasswordOption.SendPlainText));
			avcon.Url = "http://203.0.113.19/AvtrakServices/Basic/Services.asmx";
			return avcon;
		}


		/// <summary>
		/// Returns the primary key of the first estimate item created, or 0 when the due list has
		/// no items.
		/// </summary>
		public long ImportItems(long WO_Overview_ID,string RegistrationNumber,int projDays)
		{
			long retVal = 0;

			AvtrakServicesBasicWse avcon = Make_Connection();
			Aircraft acCraft = avcon.GetAircraft(RegistrationNumber);
			User avUser = new User();
			avUser.CompanyID = "1";
			avUser.Username = "WS User";
			DueList dlData = avcon.GetDueList(avUser,acCraft,projDays);


			LanraRel.Records.WO.Estimate est = new LanraRel.Records.WO.Estimate(dbString,strUserName);
			est.SetSecurityObject(false);
			Estimate_AvTrak est_avTrak = new Estimate_AvTrak(dbString,strUserName);
			// Progress counts from 1, so the last report shows step equal to totalsteps, e.g. 3 of
			// 3.
			int step = 0;
			int totalsteps = dlData.DueItems.Length;
			GeneralEstimateInfo gei;
			foreach (DueItem di in dlData.DueItems)
			{
				step ++;
				this.FireUpdate_Status("ATA Number: " + di.AtaNumber,step,totalsteps);

				est.AddNewItem(WO_Overview_ID);
				// A known ATA code fills the estimate from its stored code info; otherwise only
				// the AvTrak description and ATA number are copied.
				if (ATACodes.DoesCodeExist(dbString,di.AtaNumber))
				{
					gei = ATACodes.GetCodeInfo(dbString,di.AtaNumber);
					est.SetInfo(gei);
				}
				else
				{
					est.Discrepancy = di.Description;
					est.ATA_Code = di.AtaNumber;
				}
				// The estimate is saved before AddNew because the AvTrak row is keyed by
				// est.PrimaryKey, which holds the new key only after the insert.
				est.SaveInfo();
				if (retVal == 0) 
				{	retVal = est.PrimaryKey;	}

				// One Estimate_AvTrak object is reused for every item; AddNew saves and clears the
				// row it held before loading the next.
				est_avTrak.AddNew(est.PrimaryKey);
				est_avTrak.Aircraft_ID = di.AircraftID;
				est_avTrak.ATA_Number = di.AtaNumber;
				est_avTrak.Due_Cycles = (double)di.DueCycles;
				est_avTrak.Due_Date = di.DueDate.ToShortDateString();
				est_avTrak.Due_Hours = (double)di.DueHours;
				est_avTrak.Earliest_Due_Date = di.EarliestDueDate.ToShortDateString();
				est_avTrak.Earliest_Due_Date_D = di.EarliestDueDateD;
				est_avTrak.Remain_Cycles = (double)di.RemainCycles;
				est_avTrak.Remain_Hours = (double)di.RemainHours;
				est_avTrak.SaveInfo();
				
			}
			avcon.Dispose();
			avcon = null;
			avUser = null;
			acCraft = null;
			dlData = null;
			est.DisposeEverything();
			est = null;
			est_avTrak.DisposeEverything();
			est_avTrak = null;

			// The empty status with zero counts tells listeners the run has ended.
			FireUpdate_Status("",0,0);

			return retVal;
		}
		
		
		/// <summary>
		/// Builds a single Compliance entry for the work order, with one AtaCode per linked AvTrak
		/// row, and posts it in one AddCompliance call after the loop.
		/// </summary>
		public void AddCompliance(long WO_Overview_ID)
		{
			//	Pull Some Information
			string sWorkOrderNumber = Overview.GetWorkOrderNumber(dbString,WO_Overview_ID);
			string sTailNumber = Overview.GetRegistrationNumber(dbString,WO_Overview_ID);
			string sLocationID = Overview.GetLocationID(dbString,WO_Overview_ID);
			System.DateTime dtCurrentTime = Service.GetCurrentDateTime(dbString,sLocationID);


			//	Connect to AvTrak
			AvtrakServicesBasicWse avcon = Make_Connection();


			// Create the Compliance Update Class 
			ComplianceUpdate cu = new ComplianceUpdate();
			cu.TransactID = "1";
			cu.Compliance = new Compliance[1];
			cu.Compliance[0] = new Compliance();
			cu.Compliance[0].AircraftID = Estimate_AvTrak.AvTrak_AircraftID(dbString,WO_Overview_ID);
			cu.Compliance[0].CertNumber = "cert_number_goes_here";
			cu.Compliance[0].WorkOrderNumber = sWorkOrderNumber;
			

			//	Prepare the Records
			Estimate_AvTrak est_avTrak = new Estimate_AvTrak(dbString,strUserName);
			LanraRel.Records.WO.Estimate est = new LanraRel.Records.WO.Estimate(dbString,strUserName);	
			LanraRel.Records.Customers.Aircraft_Maintenance ac = new LanraRel.Records.Customers.Aircraft_Maintenance(dbString,strUserName);
			ac.Load(WO_Overview_ID,sTailNumber);


			//	ForEach Estimate Item I
			System.Data.DataTable dtEstimates = Estimate_AvTrak.List_AvTrakItems(dbString,WO_Overview_ID);
			
			// The array is sized from the row count, so index iLoop gives each row its own slot.
			cu.Compliance[0].AtaCodes = new AtaCode[dtEstimates.Rows.Count];


			for (int iLoop = 0;iLoop < dtEstimates.Rows.Count;iLoop++)
			{
				//	Get the Avtrak Record
				est_avTrak.Load((long) dtEstimates.Rows[iLoop][0]);
				
				//	Get the Estimate Record
				est.Load(est_avTrak.ForeignID);

				// Unlike ImportItems, this count starts at 0, so the last report shows one less
				// than the total.
				this.FireUpdate_Status("On Item Number: " + est.ItemNumber.ToString(),iLoop,dtEstimates.Rows.Count);

				//	Save It to Avtrack
				cu.Compliance[0].AtaCodes[iLoop] = new AtaCode();
				cu.Compliance[0].AtaCodes[iLoop].complianceID = est_avTrak.Source_ID;
				cu.Compliance[0].AtaCodes[iLoop].Comments = est.CorrectiveAction; 
				cu.Compliance[0].AtaCodes[iLoop].Status = "defined_in_future";
				cu.Compliance[0].AtaCodes[iLoop].CwTimes = new AircraftEventTime();
				cu.Compliance[0].AtaCodes[iLoop].CwTimes.Date = dtCurrentTime;
				// Left and Single both report the left engine's total time, and only One to Three
				// also set cycles; any other engine value leaves hours and cycles unset.
				switch (est.Get_EngineNumber)
				{
					case  EnumEngineNumber.Left:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine_Left_TT); 
						break;
					case EnumEngineNumber.Right:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine_Right_TT); 
						break;
					case EnumEngineNumber.Single:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine_Left_TT); 
						break;
					case EnumEngineNumber.One:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine1_TT); 
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Cycles = CalvaTia.Text.TextFuncs.ConvertToInteger(ac.Engine1_TC); 
						break;
					case EnumEngineNumber.Two:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine2_TT); 
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Cycles = CalvaTia.Text.TextFuncs.ConvertToInteger(ac.Engine2_TC); 
						break;
					case EnumEngineNumber.Three:
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Hours = CalvaTia.Text.TextFuncs.ConvertToDecimal(ac.Engine3_TT); 
						cu.Compliance[0].AtaCodes[iLoop].CwTimes.Cycles = CalvaTia.Text.TextFuncs.ConvertToInteger(ac.Engine3_TC); 
						break;
				}
			}
			avcon.AddCompliance(cu);
			
			ac.DisposeEverything();
			ac = null;
			est.DisposeEverything();
			est = null;
			est_avTrak.DisposeEverything();
			est_avTrak = null;
			avcon.Dispose();
			avcon = null;
			dtEstimates.Dispose();
			dtEstimates = null;	
			
			FireUpdate_Status("",0,0);
		}
	}
}
