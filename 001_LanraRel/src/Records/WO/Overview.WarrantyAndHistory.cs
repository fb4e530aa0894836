/*
 * Most of these static helpers wrap one stored procedure each through AccessSP: they build a
 * SqlCommand holding only typed parameters, run the procedure, dispose the command and return the
 * DataSet, DataTable, count or nothing the call yields. The warranty group covers a send cycle:
 * fetch and validate the data to send, count packages already sent or queued to resend, clear or
 * mark the send status, and then write an approval response back onto Estimate and Parts records.
 * Other helpers list open work orders for a maintenance update, export history, validate outside
 * and internal repair orders before invoicing, and read or add status-note log entries.
 * GetMaintenanceTask_AircraftInfo builds a labelled text block of aircraft and engine times.
 */
using System;
using System.Windows.Forms;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.Formatting;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using LanraRel.Config;
using LanraRel.Records.Customers;

namespace LanraRel.Records.WO
{
	public partial class Overview : EBisGeneral_Record
	{
		//Property Methods
		public bool NoAuthYesWhenBillTypeChange {
			// Read-only; the getter returns the bNoAuthYesWhenBillTypeNoCharge field, and there is
			// no setter.
			get { return bNoAuthYesWhenBillTypeNoCharge; }
		}

		/// <summary>
		/// WO_GetForWarrantySend must return at least five tables: table 0 holds credentials
		/// (column 0 username, column 1 password) and table 4 the items to send. When a check
		/// fails, the method throws ApplicationException with a short code as its message
		/// ("no_items", "no_username" or "no_password") rather than returning the DataSet.
		/// </summary>
		public static DataSet Warranty_GetForSend(string ConnectionString,long WO_Overview_ID,string WarrantyCompany)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_overview_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_overview_id"].Value=WO_Overview_ID;

			pCmd.Parameters.Add("@warranty_name",SqlDbType.VarChar,50);
			pCmd.Parameters["@warranty_name"].Value=WarrantyCompany;


			DataSet dsRes=AccessSP.DataSet_SP(ConnectionString,"WO_GetForWarrantySend",pCmd);

			//Check for problems
			string ProblemCode="";
			// The checks run in this order and only the first failure is reported, so a work order
			// with no items gives "no_items" even when the credentials are blank too.
			if (dsRes.Tables[4].Rows.Count==0)
				ProblemCode="no_items";

			else if (dsRes.Tables[0].Rows.Count==0)
				ProblemCode="no_username";

			else if (dsRes.Tables[0].Rows[0][0].ToString()=="")
				ProblemCode="no_username";

			else if (dsRes.Tables[0].Rows[0][1].ToString()=="")
				ProblemCode="no_password";

			//Only invoked if a problem
			if (ProblemCode!="")
				throw new ApplicationException(ProblemCode);


			pCmd.Dispose();
			pCmd=null;

			return dsRes;
		}

		/// <summary>
		/// Returns a two-element array: [0] is the first cell of table 0 (sent count) and [1] is
		/// the first cell of table 1 (resend count). If either table has no row, Rows[0] throws.
		/// </summary>
		public static int[] Warranty_HaveItemsBeenSent(string ConnectionString,long WO_Overview_ID,string WarrantyCompany)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_overview_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_overview_id"].Value=WO_Overview_ID;

			pCmd.Parameters.Add("@warranty_name",SqlDbType.VarChar,50);
			pCmd.Parameters["@warranty_name"].Value=WarrantyCompany;

			DataSet dsRes=AccessSP.DataSet_SP(ConnectionString,"WO_Estimate_HaveItemsBeenSentAlready",pCmd);

			pCmd.Dispose();
			pCmd=null;

			int WarrantySentResult=Convert.ToInt32(dsRes.Tables[0].Rows[0][0]);

			int WarrantyResendResult=Convert.ToInt32(dsRes.Tables[1].Rows[0][0]);

			int[] NumberOfPackages=new int[2];
			NumberOfPackages[0]=WarrantySentResult;
			NumberOfPackages[1]=WarrantyResendResult;

			dsRes.Dispose();
			dsRes=null;

			return NumberOfPackages;
		}

		/// <summary>
		/// Resets the warranty status of this work order's items for the named company so they can
		/// be sent again. Warranty_MarkAsSent below sets it after a send.
		/// </summary>
		public static void Warranty_ClearSentItems_ToResend(string ConnectionString,long WO_Overview_ID,string WarrantyCompany)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_overview_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_overview_id"].Value=WO_Overview_ID;

			pCmd.Parameters.Add("@warranty_name",SqlDbType.VarChar,50);
			pCmd.Parameters["@warranty_name"].Value=WarrantyCompany;

			AccessSP.NonQuery(ConnectionString,"WO_Estimate_ClearAllWarrantyStatusToResend",pCmd);

			pCmd.Dispose();
			pCmd=null;
		}


		/// <summary>
		/// Counterpart of Warranty_ClearSentItems_ToResend, run for the same work order and company
		/// once the send is done.
		/// </summary>
		public static void Warranty_MarkAsSent(string ConnectionString,long WO_Overview_ID,string WarrantyCompany)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_overview_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_overview_id"].Value=WO_Overview_ID;

			pCmd.Parameters.Add("@warranty_name",SqlDbType.VarChar,50);
			pCmd.Parameters["@warranty_name"].Value=WarrantyCompany;

			AccessSP.NonQuery(ConnectionString,"WO_Estimate_MarkWarrantyAsSent",pCmd);

			pCmd.Dispose();
			pCmd=null;
		}

		//Called after response is received
		public static void Warranty_ProcessApprovalInfo(string ConnectionString,string Username,DataSet ds)
		{
			// Expects ds in three tables: table 0 is a header row whose column 0 is the overview
			// ID, table 1 holds estimate approval rows and table 2 holds part approval rows.
			long OverviewID=Convert.ToInt64(ds.Tables[0].Rows[0][0]);

			DateTime dCompleted=DateTime.Now;
			try
			{
				// If date_completed is DBNull or will not convert, Convert throws and the value
				// falls back to 1/1/1900.
				dCompleted=Convert.ToDateTime(ds.Tables[0].Rows[0]["date_completed"]);

			}
			catch(Exception)
			{
				dCompleted=Convert.ToDateTime("1/1/1900");
			}

			string sCompleted=ds.Tables[0].Rows[0]["user_completed"].ToString();

			// The location ID and the repair-order flag are needed to build the Parts object
			// below.
			string LocID=WO.Overview.GetLocationID(ConnectionString,OverviewID);

			bool IsRO=WO.Overview.IsRepairOrder(ConnectionString,OverviewID);


			long wo_estimate_id=0;
			// One Estimate instance is reused for every row; each Load replaces its state. Rows
			// whose estimate is not found are skipped without error.
			Estimate est=new Estimate(ConnectionString,Username);
			for (int x=0;x<ds.Tables[1].Rows.Count;x++)
			{
				wo_estimate_id=Convert.ToInt64(ds.Tables[1].Rows[x]["wo_estimate_id"]);
				est.Load(wo_estimate_id);
				if (est.DidFindRecord)
				{
					// The claim number and notes are replaced by the approval values and the
					// status is set to 2. Lines noting approved changes are then appended to those
					// notes.
					est.Warranty_ClaimNumber=ds.Tables[1].Rows[x]["claim_num"].ToString();
					est.Warranty_Notes=ds.Tables[1].Rows[x]["approval_notes"].ToString();
					est.Warranty_Status=2;

					// Exact double comparison: approval_est_hours 3.5 against Estimate_Hours 2
					// appends "*** Changed estimated hours to: 3.50 from 2.00" (the "n" format
					// uses the culture's separators).
					if (Convert.ToDouble(ds.Tables[1].Rows[x]["approval_est_hours"])!=est.Estimate_Hours)
						est.Warranty_Notes=Formatting.AddLineToString(est.Warranty_Notes,"*** Changed estimated hours to: "+Convert.ToDouble(ds.Tables[1].Rows[x]["approval_est_hours"]).ToString("n")+" from "+est.Estimate_Hours.ToString("n"));

					if (Convert.ToDouble(ds.Tables[1].Rows[x]["approval_est_rate"])!=est.Estimate_Rate)
						est.Warranty_Notes=Formatting.AddLineToString(est.Warranty_Notes,"*** Changed estimated rate to: "+Convert.ToDouble(ds.Tables[1].Rows[x]["approval_est_rate"]).ToString("n")+" from "+est.Estimate_Rate.ToString("n"));

					// The extra CRLF at the start of this line leaves a blank line before the
					// rejected-parts note.
					if (ds.Tables[1].Rows[x]["rejected_parts"].ToString()!="")
						est.Warranty_Notes=Formatting.AddLineToString(est.Warranty_Notes,"\r\n*** Rejected parts: "+ds.Tables[1].Rows[x]["rejected_parts"].ToString());

					// The flat rate is compared only when BillingMethod is exactly "Flat"; other
					// methods ignore approval_flat_rate.
					if (est.BillingMethod=="Flat")
					{
						if (Convert.ToDouble(ds.Tables[1].Rows[x]["approval_flat_rate"])!=est.FlatRate)
							est.Warranty_Notes=Formatting.AddLineToString(est.Warranty_Notes,"*** Changed flat rate to: "+Convert.ToDouble(ds.Tables[1].Rows[x]["approval_flat_rate"]).ToString("n")+" from "+est.FlatRate.ToString("n"));
					}

					// Each estimate is saved on its own, inside the loop.
					est.SaveInfo();
				}
			}

			//dsParts:
			//wo_parts_id, spec_retail, rejected, use_different_price
			double sell_price;

			Parts prt=new Parts(ConnectionString,Username,LocID,Options.IsIndividualInspection(ConnectionString,LocID),IsRO);
			for (int x=0;x<ds.Tables[2].Rows.Count;x++)
			{
				// spec_retail is read before the Load, so a missing column or a bad value throws
				// even for a part that is not found.
				sell_price=Convert.ToDouble(ds.Tables[2].Rows[x]["spec_retail"]);

				// wo_estimate_id is reused here to hold the wo_parts_id of the part row.
				wo_estimate_id=Convert.ToInt64(ds.Tables[2].Rows[x]["wo_parts_id"]);
				prt.Load(wo_estimate_id);
				if (prt.DidFindRecord)
				{
					// Part notes are cleared on each approval, so only this response's notes
					// remain.
					prt.Warranty_Notes="";

					// The price changes only when use_different_price is true and the value
					// differs. For example, spec_retail 120 against RetailPrice 100 sets the note
					// "Approved retail price is now: 120.00 (previously: 100.00)" and the price to
					// 120.
					if (Convert.ToBoolean(ds.Tables[2].Rows[x]["use_different_price"]))
					{
						if (sell_price!=prt.RetailPrice)
						{
							prt.Warranty_Notes="Approved retail price is now: "+sell_price.ToString("n")+" (previously: "+prt.RetailPrice.ToString("n")+")";
							prt.RetailPrice=sell_price;
						}
					}

					//Approval for this part was rejected, so update parts record
					if (Convert.ToBoolean(ds.Tables[2].Rows[x]["rejected"]))
					{
						// The flag is set in both branches, so a part rejected earlier and
						// approved now is cleared.
						prt.Warranty_Rejected=true;
						prt.Warranty_Notes=CalvaTia.Formatting.Formatting.AddLineToString(prt.Warranty_Notes,"*** This part was rejected ***");
					}
					else
						prt.Warranty_Rejected=false;

					prt.SaveInfo();
				}
			}

		} //Warranty_ProcessApprovalInfo


        //Maintenance database update
		public static DataSet UpdatedMaintInfo_List_OpenWOs(string ConnectionString, string RegNumber)
		{
			// @nnumber takes the aircraft registration number; the procedure's tables are returned
			// unchanged.
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@nnumber",SqlDbType.VarChar,50);
			pCmd.Parameters["@nnumber"].Value=RegNumber;

			DataSet dsRes=AccessSP.DataSet_SP(ConnectionString,"WO_ListOpenWOs_MaintUpdate",pCmd);

			pCmd.Dispose();
			pCmd=null;

			return dsRes;
		}


        //Maintenance database update
		public static int UpdatedMaintInfo_List_OpenWOs_Num(string ConnectionString,string RegNumber)
		{
			// Count companion to UpdatedMaintInfo_List_OpenWOs, taking the same @nnumber
			// parameter; the value is whatever Int_SP returns.
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@nnumber",SqlDbType.VarChar,50);
			pCmd.Parameters["@nnumber"].Value=RegNumber;

			int RecordCount=AccessSP.Int_SP(ConnectionString,"WO_ListOpenWOs_MaintUpdate_Num",pCmd);

			pCmd.Dispose();
			pCmd=null;

			return RecordCount;
		}


		/// <summary>
		/// Filters by both registration number (up to 50 characters) and customer (up to 100
		/// characters).
		/// </summary>
		public static DataSet Export_WORO_ForCustomerAircraft(string ConnectionString,string RegNumber,string Customer)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@nnumber",SqlDbType.VarChar,50);
			pCmd.Parameters.Add("@customer",SqlDbType.VarChar,100);
			pCmd.Parameters["@nnumber"].Value=RegNumber;
			pCmd.Parameters["@customer"].Value=Customer;

			DataSet dsRes=AccessSP.DataSet_SP(ConnectionString,"Customer_WOHistoryExport",pCmd);

			pCmd.Dispose();
			pCmd=null;

			return dsRes;
		}


		/// <summary>
		/// Returns the raw validation DataSet; the caller decides from its contents whether
		/// invoicing may go ahead.
		/// </summary>
		public static DataSet ValidateOSRAndInternalROsBeforeInvoice(string ConnectionString,long WO_Overview_ID)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_id"].Value=WO_Overview_ID;

			DataSet dsRes=AccessSP.DataSet_SP(ConnectionString,"WO_ValidateOSROs",pCmd);

			pCmd.Dispose();
			pCmd=null;

			return dsRes;
		}


		/// <summary>
		/// Reads the status-change log of one work order as a single table.
		/// </summary>
		public static DataTable StatusHistory(string ConnectionString,long WO_Overview_ID)
		{
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@wo_id",SqlDbType.BigInt,8);
			pCmd.Parameters["@wo_id"].Value=WO_Overview_ID;


			DataTable dtRes=AccessSP.Table_SP(ConnectionString,"WO_Overview_StatusHist_ViewLog",pCmd);


			pCmd.Dispose();
			pCmd=null;

			return dtRes;
		}

		//History - Status Notes
		public static void AddHistory_StatusNotes(string ConnectionString,long WO_Overview_ID,long UserID,string Notes)
		{
			// The long UserID is narrowed to int for @user_id, so Convert.ToInt32 throws
			// OverflowException outside the int range. The notes parameter is declared as 255
			// characters.
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@id",SqlDbType.BigInt,8);
			pCmd.Parameters.Add("@user_id",SqlDbType.Int,4);
			pCmd.Parameters.Add("@field1",SqlDbType.VarChar,255);
			pCmd.Parameters["@id"].Value=WO_Overview_ID;
			pCmd.Parameters["@user_id"].Value=Convert.ToInt32(UserID);
			pCmd.Parameters["@field1"].Value=Notes;


			AccessSP.NonQuery(ConnectionString,"WO_Log_StatusNotes_Add",pCmd);

			pCmd.Dispose();
			pCmd=null;
		}

		//History - Status Notes
		public static DataTable History_StatusNotes_List(string ConnectionString,long WO_Overview_ID)
		{
			// Lists the status-note entries that AddHistory_StatusNotes writes for the same work
			// order ID.
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@id",SqlDbType.BigInt,8);
			pCmd.Parameters["@id"].Value=WO_Overview_ID;


			DataTable dtRes=AccessSP.Table_SP(ConnectionString,"WO_Log_StatusNotes_List",pCmd);


			pCmd.Dispose();
			pCmd=null;

			return dtRes;
		}

		//History - Status Notes
		public static WO.History_DiscrepAction_Item History_StatusNotes_Item(string ConnectionString,long ID)
		{
			// ID is narrowed with Convert.ToInt32 even though @id is BigInt, so IDs above the int
			// range throw. If no row is found, an item with three empty strings is returned
			// instead of null.
			SqlCommand pCmd = new SqlCommand();

			pCmd.Parameters.Add("@id",SqlDbType.BigInt,8);
			pCmd.Parameters["@id"].Value=Convert.ToInt32(ID);


			DataTable dtRes=AccessSP.Table_SP(ConnectionString,"WO_Log_StatusNotes_Select",pCmd);

			pCmd.Dispose();
			pCmd=null;

			WO.History_DiscrepAction_Item Item=new History_DiscrepAction_Item();
			Item.DateLogged="";
			Item.FieldValue="";
			Item.Username="";

			if (dtRes.Rows.Count > 0)
			{
				Item.DateLogged=dtRes.Rows[0]["date_log"].ToString();
				Item.FieldValue=dtRes.Rows[0]["field1"].ToString();
				Item.Username=dtRes.Rows[0]["username"].ToString();
			}

			dtRes.Dispose();
			dtRes=null;

			return Item;
		}


        /// <summary>
        /// Appends a label and value to the two parallel lists, which keep equal counts. With a
        /// row, the column is added only when not DBNull, formatted "n2" (1234.5 becomes 1,234.50
        /// in an English culture). With a null row, EBisVal is added as-is when non-empty, and
        /// columnName is ignored.
        /// </summary>
        private static void Maint_AddToList(ref ArrayList headers,ref ArrayList vals,string label,string EBisVal,DataRow r,string columnName)
        {
            if (r!=null)
            {
                if (r[columnName]!=DBNull.Value)
                {
                    headers.Add(label);
                    vals.Add(Convert.ToDouble(r[columnName]).ToString("n2"));
                }
            }
            else
            {
                if (EBisVal!="")
                {
                    headers.Add(label);
                    vals.Add(EBisVal);
                }
            }
        }

        //This one is used to add text when sending a WO
        public static string GetMaintenanceTask_AircraftInfo(string dbString,long WOID,string NNumber)
        {
            // Returns "" when nothing is collected.
            string results="";

            ArrayList headers=new ArrayList();
            ArrayList vals=new ArrayList();

            // Helicopters read numeric columns straight from the helicopter maintenance table;
            // other aircraft read string fields from an Aircraft_Maintenance record.
            if (GetEngineType(dbString,WOID)=="Helicopter")
            {
                DataTable dtRes=Aircraft_Maint_Helicopter.LoadRecord(dbString,"",WOID,0);
                if(dtRes.Rows.Count>0)
                {
                    DataRow r=dtRes.Rows[0];

                    Maint_AddToList(ref headers,ref vals,"AC TT: ","",r,"actt");
                    Maint_AddToList(ref headers,ref vals,"AC HOBBS: ","",r,"hobbs");
                    Maint_AddToList(ref headers,ref vals,"AC TC: ","",r,"actc");
                    Maint_AddToList(ref headers, ref vals, "ENG TTSN: ", "", r, "eng1_ttsn");
                    Maint_AddToList(ref headers, ref vals, "ENG TC: ", "", r, "eng1_tcsn");
                    Maint_AddToList(ref headers, ref vals, "ENG NP: ", "", r, "eng1_np");
                    Maint_AddToList(ref headers, ref vals, "ENG NG: ", "", r, "eng1_ng");
                }
            }
            else
            {
                Aircraft_Maintenance maint=new Aircraft_Maintenance(dbString,"");
                maint.Load(WOID,NNumber,false);
                if (maint.DidFindRecord)
                {
                    string EngType=maint.Get_EngineType();
                    // This line survives only when no labels are collected, for example when the
                    // engine type is none of Single, Twin, Turbine or Jet. Any collected label
                    // causes the formatting below to overwrite results.
                    if (maint.Aircraft_TT!="")
                        results=Formatting.AddLineToString(results,"A/C TT: "+maint.Aircraft_TT);

                    if (EngType=="Single")
                    {
                        Maint_AddToList(ref headers,ref vals,"ENG TSMOH: ",maint.Engine_Left_TSMOH,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG TSN: ",maint.Engine_Left_TSN,null,"");
                        Maint_AddToList(ref headers,ref vals,"AC TT: ",maint.Aircraft_TT,null,"");
                        Maint_AddToList(ref headers,ref vals,"HOBBS: ",maint.Aircraft_Hobbs,null,"");
                    }
                    else if (EngType=="Twin")
                    {
                        Maint_AddToList(ref headers,ref vals,"ENG TSMOH (L): ",maint.Engine_Left_TSMOH,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG TSMOH (R): ",maint.Engine_Right_TSMOH,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG TSN (L): ",maint.Engine_Left_TSN,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG TSN (R): ",maint.Engine_Right_TSN,null,"");
                        Maint_AddToList(ref headers,ref vals,"AC TT: ",maint.Aircraft_TT,null,"");
                        // For twins, Hobbs time is listed only when Aircraft_Hobbs_Use is set.
                        if(maint.Aircraft_Hobbs_Use)
                            Maint_AddToList(ref headers,ref vals,"HOBBS: ",maint.Aircraft_Hobbs,null,"");
                    }
                    else if (EngType=="Turbine" || EngType=="Jet")
                    {
                        Maint_AddToList(ref headers,ref vals,"ENG #1 TSO: ",maint.Engine1_TSO,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG #2 TSO: ",maint.Engine2_TSO,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG #3 TSO: ",maint.Engine3_TSO,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG #1 TT: ",maint.Engine1_TT,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG #2 TT: ",maint.Engine2_TT,null,"");
                        Maint_AddToList(ref headers,ref vals,"ENG #3 TT: ",maint.Engine3_TT,null,"");
                        Maint_AddToList(ref headers,ref vals,"AC TT: ",maint.Aircraft_TT,null,"");
                        Maint_AddToList(ref headers,ref vals,"HOBBS: ",maint.Aircraft_Hobbs,null,"");
                    }
                }
            }

            // More than five entries are paired two per line with " · ". For seven helicopter
            // entries, x=1, 3 and 5 join with " · " and x=2, 4 and 6 start a new line, giving four
            // lines: 0·1, 2·3, 4·5 and 6.
            if (headers.Count>5)
            {
                results="";
                for (int x=0;x<headers.Count;x++)
                {
                    if (x==0)
                        results=headers[x].ToString()+vals[x].ToString();
                    else
                    {
                        if (x%2==1)
                            results=results+" · "+headers[x].ToString()+vals[x].ToString();
                        else
                            results=results+"\r\n"+headers[x].ToString()+vals[x].ToString();
                    }
                }
            }
            else if (headers.Count>0)
            {
                // Five or fewer entries are written one per line.
                for (int x=0;x<headers.Count;x++)
                {
                    if (x==0)
                        results=headers[x].ToString()+vals[x].ToString();
                    else
                        results=results+"\r\n"+headers[x].ToString()+vals[x].ToString();
                }
            }

            return results;
        } //GetMaintenanceTask_AircraftInfo


	} //Overview
} //LanraRel.Records.WO
