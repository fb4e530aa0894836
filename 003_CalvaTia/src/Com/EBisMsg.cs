/*
 * Builds EBis messages as XML strings. Each public method fills a DataSet named "EBisMsg" with a
 * one-row MessageType table holding the numeric MessageType, adds any payload table, and returns
 * DataSet.GetXml(). A warning adds one row of sender, creation time and text, while a shutdown
 * message carries the type alone. Create_To turns a list into a one-column Recipients table,
 * writing each item as a string.
 */
using System;
using System.Data;

namespace CalvaTia.Com
{
	/// <summary>
	/// Written as a number into the message's MessageType table.
	/// </summary>
	public enum MessageType { Message_Warning, ShutDownEBis }

	/// <summary>
	/// EBisMessages class helps to send and receive messages in EBis format.
	/// </summary>
	public class EBisMsg
	{
		public EBisMsg()
		{					
		}
		#region Helpers
		//To
		private DataTable Create_To(System.Collections.ArrayList l)
		{
			DataTable dt=new DataTable("Recipients");
			dt.Columns.Add("To",System.Type.GetType("System.String"));
			for(int a=0;a<l.Count;a++)
			{
				DataRow dr=dt.NewRow();
				dr[0]=Convert.ToString(l[a]);
				dt.Rows.Add(dr);
			}
			dt.AcceptChanges();
			return dt;
		}

		private DataTable Create_MessageType(MessageType t)
		{
			DataTable dt=new DataTable("MessageType");
			dt.Columns.Add("Type",System.Type.GetType("System.String"));
			DataRow dr=dt.NewRow();
			// The enum's integer goes into a string column, so Message_Warning is stored as "0"
			// and ShutDownEBis as "1".
			dr[0]=(int)t;
			dt.Rows.Add(dr);
			dt.AcceptChanges();
			return dt;
		}

		#endregion

		#region Messsages

		//warning
		public string Create_MessageWarning(string from, string message)
		{
			DataTable dtType=Create_MessageType(MessageType.Message_Warning);
			//--------------------
			DataTable dtMsg=new DataTable("Message_Warning");
			dtMsg.Columns.Add("From",System.Type.GetType("System.String"));
			dtMsg.Columns.Add("Timestamp",System.Type.GetType("System.DateTime"));
			dtMsg.Columns.Add("Message",System.Type.GetType("System.String"));
			
			DataRow drMsg=dtMsg.NewRow();
			drMsg[0]=from;
			// DateTime.Now stamps the local time at the moment the message is built, not UTC.
			drMsg[1]=DateTime.Now;
			drMsg[2]=message;
			dtMsg.Rows.Add(drMsg);
			dtMsg.AcceptChanges();

			DataSet ds=new DataSet("EBisMsg");
			ds.Tables.Add(dtType);			
			ds.Tables.Add(dtMsg);
			
			return ds.GetXml();
		}

		//Shutdown all EBis Computers
		public string Create_ShutDownAllComputers()
		{
			DataTable dtType=Create_MessageType(MessageType.ShutDownEBis);

			DataSet ds=new DataSet("EBisMsg");
			ds.Tables.Add(dtType);
			
			return ds.GetXml();
		}

		#endregion

	}
}
