/*
 * Loads the work order items awaiting signoff into an editable table, writes edits back, and
 * summarises what is still uninspected. An instance keeps one SqlDataAdapter and the table it
 * filled. LoadList must run before SaveChanges, which builds the update commands from that
 * adapter. The static methods stand alone and run one stored procedure each.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using LanraRel.Security;

namespace LanraRel.Records.WO{


public class Estimate_ListForSignoff
{
	
	//Declaraction
	private SqlDataAdapter da;
	/// <summary>
	/// Public so callers can edit rows directly before SaveChanges writes them back.
	/// </summary>
	public DataTable dtList;
	
	private string dbString;
	
	public Estimate_ListForSignoff(string ConnectionString)
	{
		dbString = ConnectionString;
	}
	
	/// <summary>
	/// After this, LoadList cannot reconnect because the connection string is gone.
	/// </summary>
	public void DisposeEverything()
	{
		dbString = "";
		
		dbString = null;
		
		if (dtList != null) { dtList.Dispose(); dtList = null; }		
		if (da != null) { da.Dispose(); da = null; }					
	}


	public void LoadList(long WO_Overview_ID)
	{
		// The adapter is created once and reused; later calls only clear the old parameter so it
		// is not added twice.
		if (da == null) { da = new SqlDataAdapter("", dbString); }
		else { da.SelectCommand.Parameters.Clear(); }

		// Each load starts from a new table, so pending unsaved edits are discarded.
		if (dtList != null) { dtList = null; }
		dtList = new DataTable();
		
		da.SelectCommand.CommandText = "WO_Estimate_ListItemsForSignoff";
		da.SelectCommand.Parameters.Add("@wo_overview_id", WO_Overview_ID);
		da.SelectCommand.CommandType = CommandType.StoredProcedure;
		
		da.Fill(dtList);
	}

	//Generic
	public void SaveChanges()
	{
		try
		{
			// The command builder derives insert, update and delete commands from the adapter's
			// select command.
			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			da.Update(dtList);
			dtList.AcceptChanges();

			cb.Dispose();
			cb = null;
		}
		catch (DBConcurrencyException ex)
		{
			// Zero rows affected by an update becomes code db668, a failed delete becomes db669,
			// and anything else reports the message and stack trace.
			if (ex.Message.IndexOf("Concurrency violation: the UpdateCommand affected 0")>=0)
				{ throw new System.ApplicationException("db668");  }
			else if (ex.Message.IndexOf("DeleteCommand")>=0)
				{ throw new System.ApplicationException("db669");  }
			else { throw new System.ApplicationException("Error Saving Record\r\n" + ex.Message + "\r\n" + ex.StackTrace); }
		}
	}

//-----

	public static DataSet ListItemsNotInspected(string ConnectionString, long WO_Overview_ID)
	{
		SqlCommand cmd = new SqlCommand();
		cmd.Parameters.Add("@wo_overview_id", WO_Overview_ID);
		DataSet ds = AccessSP.DataSet_SP(ConnectionString, "WO_Estimate_ListOfNonSignedOff", cmd);
		
		cmd.Dispose();
		cmd = null;
		
		return ds;
	}
	
	public static InspectionInfoForItem NumberNotInspected_ForItem(string ConnectionString, long WO_Estimate_ID)
	{
		InspectionInfoForItem info = new InspectionInfoForItem();
		
		SqlCommand cmd = new SqlCommand();
		cmd.Parameters.Add("@wo_estimate_id", WO_Estimate_ID);
		DataTable dt = AccessSP.Table_SP(ConnectionString, "WO_Estimate_NonSignedOff_ForItem", cmd);
		
		// All four counts stay 0 and the date stays empty when the procedure returns no row.
		int[] n = { 0, 0, 0, 0};
		
		info.DateInspected = "";
		if (dt.Rows.Count > 0) 
		{
			// The first four columns of the first row are read by position into the count array.
			n[0] = Convert.ToInt32(dt.Rows[0][0]);
			n[1] = Convert.ToInt32(dt.Rows[0][1]);
			n[2] = Convert.ToInt32(dt.Rows[0][2]);
			n[3] = Convert.ToInt32(dt.Rows[0][3]);
			
			info.DateInspected = LoadSaveDate.GetDate(dt, 0, "inspection_date");
		}
		
		info.NumberInfo = n;
		
		cmd.Dispose();
		cmd = null;
		
		dt.Dispose();
		dt = null;
		
		return info;
	}
}	

}//end namespace
