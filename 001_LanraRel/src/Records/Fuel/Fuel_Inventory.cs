using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;


namespace LanraRel.Records.Fuel
{
	/// <summary>
	/// Each method fills a SqlCommand with parameters only. The stored procedure name and
	/// connection string go to AccessSP, except in UpdateQty and UpdateCost, which run the command
	/// themselves.
	/// </summary>
	public class Fuel_Inventory
	{
		public Fuel_Inventory()
		{			
		}


		//***** AddInventory ***********************************
		//INPUT:  ConnectionString, t as type of type
		//				,FromItemID, ToItemID, Cost, Qty, InvoiceID
		//				, Meter_Begin1, Meter_End1, Meter_Begin2, Meter_End2
		//OUTPUT: none
		//Return error msg if any, or "" if none
		//Add Fuel Inventory Information.
		public static string AddInventory(string ConnectionString
			, string UserName
			, InventoryAddType t, int FromItemID, int ToItemID, double Cost, double Qty
			, int InvoiceID, double Meter_Begin1, double Meter_End1, double Meter_Begin2, double Meter_End2)
		{
			string sResult="";
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@type", SqlDbType.Int, 4);
			cmd.Parameters.Add("@from_item", SqlDbType.Int, 4);
			cmd.Parameters.Add("@to_item", SqlDbType.Int, 4);
			cmd.Parameters.Add("@cost", SqlDbType.Float, 8);
			cmd.Parameters.Add("@qty", SqlDbType.Float, 8);
			cmd.Parameters.Add("@username", SqlDbType.VarChar, 50);
			cmd.Parameters.Add("@fid_invoice", SqlDbType.Int, 4);
			cmd.Parameters.Add("@meter_b1", SqlDbType.Float, 8);
			cmd.Parameters.Add("@meter_b2", SqlDbType.Float, 8);
			cmd.Parameters.Add("@meter_e1", SqlDbType.Float, 8);
			cmd.Parameters.Add("@meter_e2", SqlDbType.Float, 8);		
		
			cmd.Parameters["@type"].Value=(int)t;
			cmd.Parameters["@from_item"].Value=FromItemID;
			cmd.Parameters["@to_item"].Value=ToItemID;
			cmd.Parameters["@cost"].Value=Cost;
			cmd.Parameters["@qty"].Value=Qty;

			// A second meter of -1 means no second meter and is stored as 0, e.g. begin2 -1 and
			// end2 -1 become 0 and 0. The first meter pair is sent as given, so -1 there reaches
			// the procedure unchanged.
			if(Meter_Begin2==-1) Meter_Begin2=0;
			if(Meter_End2==-1) Meter_End2=0;
			cmd.Parameters["@meter_b1"].Value=Meter_Begin1;
			cmd.Parameters["@meter_b2"].Value=Meter_Begin2;
			cmd.Parameters["@meter_e1"].Value=Meter_End1;
			cmd.Parameters["@meter_e2"].Value=Meter_End2;

			cmd.Parameters["@username"].Value=UserName;

			// Invoice ID 0 means the movement has no invoice and is sent as NULL. Any other value,
			// including a negative one, is sent as is.
			if(InvoiceID==0) cmd.Parameters["@fid_invoice"].Value=System.DBNull.Value;
				else cmd.Parameters["@fid_invoice"].Value=InvoiceID;
	

			// Returns whatever String_SP gives back for Fuel_Invent002, "" on success per the
			// header.
			sResult=AccessSP.String_SP(ConnectionString,"Fuel_Invent002",cmd);
		
			//cleanup
			cmd.Dispose();
			cmd=null;

			return sResult;
		}//end, add inventory


		//***** ListFuel_ForItem ***********************************
		//INPUT:  ConnectionString, ItemID
		//OUTPUT: none
		//Return DataTable with Fuel Inventory Information. Empty=NONE
		public static DataTable ListFuel_ForItem(string ConnectionString, int ItemID)
		{
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@item", SqlDbType.Int, 4);
			cmd.Parameters["@item"].Value=ItemID;
			

			DataTable d=AccessSP.Table_SP(ConnectionString, "Fuel_Invent004", cmd);

			cmd.Dispose();
			cmd=null;
			return d;
		}//end, ListFuel_ForItem


		//***** ListTrucksAndQtys ***********************************
		//INPUT:  ConnectionString, LocationID
		//OUTPUT: none
		//Return DataTable with ID, Reg, and Qty. Empty=NONE
		public static DataTable ListTrucksAndQtys(string ConnectionString, string LocationID)
		{
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value=LocationID;
			

			DataTable d=AccessSP.Table_SP(ConnectionString, "Fuel_Invent011", cmd);

			cmd.Dispose();
			cmd=null;
			return d;
		}//end, ListTrucksAndQtys


		//***** ListTransactionLog_ForItem ***********************************
		//INPUT:  ConnectionString, ItemID
		//OUTPUT: none
		//Return DataTable with type, WO, InvoID, etc. Empty=NONE
		public static DataTable ListTransactionLog_ForItem(string ConnectionString, int ItemID)
		{
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@item", SqlDbType.Int, 4);
			cmd.Parameters["@item"].Value=ItemID;
			

			DataTable d=AccessSP.Table_SP(ConnectionString, "Fuel_Invent006", cmd);

			cmd.Dispose();
			cmd=null;
			return d;
		}//end, ListTransactionLog_ForItem


		//***** GetQtyAndAverageCost ***********************************
		//INPUT:  ConnectionString, LocationID, ItemName
		//OUTPUT: none
		//Return array with Qty, Average Cost, Total Qty, and Total Cost or zeros if none
		public static double[] GetQtyAndAverageCost(string ConnectionString, string LocationID, string ItemName)
		{
			//1) get item id
			int ItemID=Items.GetID_ForName(ConnectionString, LocationID, ItemName);
			
			// Whatever ID the name lookup returns for an unknown name is queried as is.
			// Fuel_Invent003 then decides whether any row comes back.
			return GetQtyAndAverageCost(ConnectionString, ItemID);
		}//end, GetQtyAndAverageCost

		//***** GetQtyAndAverageCost ***********************************
		//INPUT:  ConnectionString, ItemID
		//OUTPUT: none
		//Return array with Qty, Average Cost, Total Qty, and Total Cost or zeros if none
		public static double[] GetQtyAndAverageCost(string ConnectionString, int ItemID)
		{
			// Stays all zeros when the procedure returns no rows. Only the first row is read.
			double[] tmp=new double[4] {0, 0, 0, 0};

			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@item", SqlDbType.Int, 4);
			cmd.Parameters["@item"].Value=ItemID;

			DataTable d=AccessSP.Table_SP(ConnectionString, "Fuel_Invent003", cmd);

			cmd.Dispose();
			cmd=null;

			if(d.Rows.Count>0)
			{
				tmp[0]=Convert.ToDouble(d.Rows[0][0]);
				tmp[1]=Convert.ToDouble(d.Rows[0][1]);
				tmp[2]=Convert.ToDouble(d.Rows[0][2]);
				tmp[3]=Convert.ToDouble(d.Rows[0][3]);
			}

			d.Dispose();
			d=null;

			return tmp;
		}//end, GetQtyAndAverageCost


		//***** GetCapacity ***********************************
		//INPUT:  ConnectionString, ItemID
		//OUTPUT: none
		//Return Capacity or 0
		public static double GetCapacity(string ConnectionString, int ItemID)
		{
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@item_id", SqlDbType.Int, 4);
			cmd.Parameters["@item_id"].Value=ItemID;

			double tmp=AccessSP.Double_SP(ConnectionString, "Fuel_Invent007", cmd);

			cmd.Dispose();
			cmd=null;
			return tmp;
		}//end, GetCapacity


		//***** UpdateQty ***********************************
		//INPUT:  ConnectionString, Indiv_ID, UserID, NewQty
		//OUTPUT: none
		//Return blank if OK or error msg
		public static string UpdateQty(string ConnectionString, int Indiv_ID
			, long UserID, double NewQty)
		{
			string sResult="";

			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.Int, 4);
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@new_qty", SqlDbType.Float, 8);
			cmd.Parameters["@id"].Value=Indiv_ID;
			cmd.Parameters["@user_id"].Value=UserID;
			cmd.Parameters["@new_qty"].Value=NewQty;
			
			
			// The procedure reports through this output parameter. Text over 200 characters comes
			// back cut at 200.
			SqlParameter rslt
				= cmd.Parameters.Add("@result", SqlDbType.VarChar, 200);
			rslt.Direction=ParameterDirection.Output;
			

			//get connection
			SqlConnection cnn=new SqlConnection(ConnectionString);
			// The connection is opened here and closed at the end. If Open throws, nothing below
			// runs and the exception reaches the caller.
			cnn.Open();
			cmd.Connection=cnn;

			//setup info for the query
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="Fuel_Invent008";

			//try
			try
			{
				//execute SQL
				cmd.ExecuteNonQuery();
			}
			catch(Exception E5)
			{
				sResult=E5.Message;
			}

			try
			{
				// Read only after execution. A DBNull output becomes "", the same text the caller
				// reads as OK.
				if(sResult=="") sResult=cmd.Parameters["@result"].Value.ToString();
			}
			catch(Exception E1)
			{
				string s=E1.Message;
			}

			//cleanup
			cmd.Dispose();
			cmd=null;
			cnn.Close();
			cnn.Dispose();
			cnn=null;
			
			return sResult;
		}//end, UpdateQty


		//***** UpdateCost ***********************************
		//INPUT:  ConnectionString, Indiv_ID, UserID, NewCost
		//OUTPUT: none
		//Return blank if OK or error msg
		public static string UpdateCost(string ConnectionString, int Indiv_ID
			, long UserID, double NewCost)
		{
			string sResult="";

			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.Int, 4);
			cmd.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@new_cost", SqlDbType.Float, 8);
			cmd.Parameters["@id"].Value=Indiv_ID;
			cmd.Parameters["@user_id"].Value=UserID;
			cmd.Parameters["@new_cost"].Value=NewCost;
			
			
			// Same output contract as UpdateQty: at most 200 characters, blank meaning no message.
			SqlParameter rslt
				= cmd.Parameters.Add("@result", SqlDbType.VarChar, 200);
			rslt.Direction=ParameterDirection.Output;
			

			//get connection
			SqlConnection cnn=new SqlConnection(ConnectionString);
			cnn.Open();
			cmd.Connection=cnn;

			//setup info for the query
			cmd.CommandType=CommandType.StoredProcedure;
			cmd.CommandText="Fuel_Invent009";

			//try
			try
			{
				//execute SQL
				cmd.ExecuteNonQuery();
			}
			catch(Exception E5)
			{
				sResult=E5.Message;
			}

			try
			{
				// A DBNull output becomes "", read by the caller as OK.
				if(sResult=="") sResult=cmd.Parameters["@result"].Value.ToString();
			}
			catch(Exception E1)
			{
				string s=E1.Message;
			}

			//cleanup
			cmd.Dispose();
			cmd=null;
			cnn.Close();
			cnn.Dispose();
			cnn=null;
			
			return sResult;
		}//end, UpdateCost


		//***** GetHistoryLine_ForDisplay ***********************************
		//INPUT:  ConnectionString, LogID, Show4Decimals (format 4 decimals instead of 2 decimals)
		//OUTPUT: none
		//Return lines of text to display or "" if none
		public static string GetHistoryLine_ForDisplay(string ConnectionString
			, int LogID, bool Show4Decimals)
		{
			string sResult="";
			// "n" uses the current culture's default decimals and group separators, "n4" exactly
			// four. Under en-US, 1234.5 shows as "1,234.50" or "1,234.5000". Quantities below
			// always use "n", whatever the flag.
			string strFormat="n";
			if(Show4Decimals) strFormat="n4";


			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@id", SqlDbType.Int, 4);
			cmd.Parameters["@id"].Value=LogID;

			DataTable d=AccessSP.Table_SP(ConnectionString, "Fuel_Invent010", cmd);

			cmd.Dispose();
			cmd=null;

			// No log row for the ID gives "".
			if(d.Rows.Count>0)
			{
				double cost_before=0;
				double cost_after=0;
				double cost_diff=0;

				double qty_before=0;
				double qty_after=0;
				double qty_diff=0;
			
				
				// The procedure must return columns cost_before, cost, qty_before and qty. A NULL
				// in any of them throws.
				cost_before=Convert.ToDouble(d.Rows[0]["cost_before"]);
				cost_after=Convert.ToDouble(d.Rows[0]["cost"]);
				// After minus before, so a drop shows negative, e.g. cost 3.25 before and 3.10
				// after gives -0.15.
				cost_diff=cost_after-cost_before;

				qty_before=Convert.ToDouble(d.Rows[0]["qty_before"]);
				qty_after=Convert.ToDouble(d.Rows[0]["qty"]);
				qty_diff=qty_after-qty_before;


				//modify display line per user options (set above)
				//how many decimals
				sResult="Cost Before: "+cost_before.ToString(strFormat)+"\r\n"
					+"Cost After: "+cost_after.ToString(strFormat)+"\r\n"
					+"Cost Difference: "+cost_diff.ToString(strFormat)
					+"\r\n\r\n"
					+"Qty Before: "+qty_before.ToString("n")+"\r\n"
					+"Qty After: "+qty_after.ToString("n")+"\r\n"
					+"Qty Difference: "+qty_diff.ToString("n");
					
			}//end, if any rows
		
			d.Dispose();
			d=null;
			return sResult;
		}//end, GetHistoryLine_ForDisplay

	}
}
