/*
 * Wraps the internal messaging stored procedures: each method fills a fresh SqlCommand with
 * parameters and hands it, with a connection string, to AccessSP, which runs the named procedure
 * and returns a table, number, string or identity. Instance methods use the connection string
 * captured by the constructor, while the static ones take it as an argument. Send_Message writes a
 * Message_ExtraInfo as XML text stored with the message, and View_Message reads that text back
 * through LoadInfo, except for types 25 and 101, whose column holds a bare number.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Xml;
using CalvaTia.Data;

namespace LanraRel.Records.Messages
{
    public class Messages
    {
        private string dbString;

        public Messages(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		# region List Subroutines
		/// <summary>
		/// The name goes in as a VarChar(50) parameter; the columns of the returned table are
		/// whatever Internal_Messages_ListAllForUser yields.
		/// </summary>
		public DataTable ListMessages(string UserName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@username", SqlDbType.VarChar,50);
			myCommand.Parameters["@username"].Value = UserName;
			DataTable dt = AccessSP.Table_SP(dbString , "Internal_Messages_ListAllForUser", myCommand);
			myCommand.Dispose();
			myCommand = null;
			return dt;
		}
		
		public DataTable ListOutstandingMessages_OutBox(string UserName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@username", UserName);
			return AccessSP.Table_SP(dbString, "Internal_Messages_OutBox_NotReadYet", myCommand);
		}

		public static DataTable ListNewMessages_ForUser_JustMsgIDs(string ConnectionString, string UserName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@username", SqlDbType.VarChar,50);
			myCommand.Parameters["@username"].Value = UserName;
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Internal_Messages_ListNewIDs_ForUser", myCommand);
			myCommand.Dispose();
			myCommand = null;
			return dt;
		}
		# endregion

		# region Static utility routines
		public static long NumberOfNewMessages(string ConnectionString, string UserName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@to", SqlDbType.VarChar,50);
			myCommand.Parameters["@to"].Value = UserName;
			long returnValue = AccessSP.Long_SP(ConnectionString, "Internal_Messages_NumNew", myCommand);
			myCommand.Dispose();
			myCommand = null;
			return returnValue;
		}

		# region Linked Messages Routines
		public DataTable ListMessages_Linked(string UserName, int Type, string Field1)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@username", UserName);
			myCommand.Parameters.Add("@type", Type);
			myCommand.Parameters.Add("@field1", Field1);
			return AccessSP.Table_SP(dbString, "Internal_Messages_Links_List", myCommand);
		}
		# endregion
	
		/// <summary>
		/// True only when Internal_Messages_DoesExist returns a positive number; zero or a negative
		/// result both count as not valid.
		/// </summary>
		public static bool IsMessageValid(string ConnectionString, long ID)
		{
			bool Valid = false;
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", ID);
			int Result = AccessSP.Int_SP(ConnectionString, "Internal_Messages_DoesExist", myCommand);
			myCommand.Dispose();
			myCommand = null;
			if(Result > 0)
				Valid = true;
			else
				Valid = false;
			return Valid;
		}
		# endregion
		
		# region View Routines
		/// <summary>
		/// Starts from a fully defaulted Message, so an ID with no row comes back as an empty
		/// message with ID 0 rather than null, and SentOn is left unset. When a row exists its
		/// columns are copied over, and the linked work order or repair order text is fetched with
		/// a second call to GetLinked_WORO.
		/// </summary>
		public Message View_Message(long ID)
		{
			Message m = new Message();
			m.Body = "";
			m.From = "";
			m.ID = 0;
			m.WorkOrder_RepairOrder = "";
			ClearMsgExtraInfo(ref m.Msg_ExtraInfo);
			m.Msg_Type = 0;
			m.Subject = "";
			m.To = "";
			m.WasReceived = false;

			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", ID);
			DataTable dt = AccessSP.Table_SP(dbString, "Internal_Messages_View", myCommand);
			if(dt.Rows.Count > 0)
			{
				DataRow dr = dt.Rows[0];
				m.Body = dr["msg_text"].ToString();
				m.From = dr["msg_from"].ToString();
				m.ID = (long) dr["id"];
				m.Msg_Type = (int) dr["msg_type"];
				m.SentOn = System.DateTime.Parse(dr["msg_senton"].ToString());
				m.Subject = dr["msg_subject"].ToString();
				m.To = dr["msg_to"].ToString();
				m.WasReceived = (bool) dr["was_received"];
				m.WorkOrder_RepairOrder = GetLinked_WORO(m.ID);
				// For types 25 and 101 the extra info column holds a bare number, not XML, so it
				// is converted directly and type and what_event are set to the message type; an
				// empty column leaves id at 0.
				if(m.Msg_Type == 25)
				{
					//QUOTE Message-old
					if(dr["msg_extrainfo"].ToString() != "")
						m.Msg_ExtraInfo.id = Convert.ToInt64(dr["msg_extrainfo"]);
					m.Msg_ExtraInfo.type = 25;
					m.Msg_ExtraInfo.what_event = 25;
				}
				else if(m.Msg_Type == 101)
				{
					//QUOTE Message-old
					if(dr["msg_extrainfo"].ToString() != "")
						m.Msg_ExtraInfo.id = Convert.ToInt64(dr["msg_extrainfo"]);
					m.Msg_ExtraInfo.type = 101;
					m.Msg_ExtraInfo.what_event = 101;
				}
				else
				{
					//Await XML data
					m.Msg_ExtraInfo = LoadInfo(dr["msg_extrainfo"].ToString());
				}
			}

			return m;
		}
		# endregion
		
		# region Send, linked, etc.
		/// <summary>
		/// Returns the identity of the inserted message. A To value containing a semicolon is split
		/// and each recipient is sent by calling this method again, so the ID returned is the one
		/// from the last recipient.
		/// </summary>
		public long Send_Message(string To, string From, string Subject, string Body, int Message_Type, Message_ExtraInfo e)
		{
			long newID = 0;
			SqlCommand myCommand = new SqlCommand();
			if(To.IndexOf(";") != -1)
			{
				//This is a To:<LIST>
				// So for each user, send a single message.
				string User="";
				int i=0;
                
				// Example: To = "u1; u2" finds the semicolon at 2, sends to "u1" and keeps "u2";
				// the next pass finds no semicolon, sends "u2" whole and empties To, ending the
				// loop. A trailing semicolon ends the loop early, while an empty segment between
				// two semicolons is passed on as an empty recipient.
				while(To != "")
				{
					i = To.IndexOf(";");
						
					if(To.Length > i && i!= -1)
					{
						User = To.Substring(0, i);
						To = To.Substring(i+1).Trim();
					}
					else
					{
						User = To;
						To = "";
					}
					// With semicolons stripped, the recursive call always takes the
					// single-recipient branch.
					User = User.Replace(";", "").Trim();
					newID = Send_Message(User, From, Subject, Body, Message_Type, e);
				}
			} 
			else
			{
				//This is a single send\to value.
				myCommand.Parameters.Add("@to", To);
				myCommand.Parameters.Add("@from", From);
				myCommand.Parameters.Add("@subject", Subject);
				myCommand.Parameters.Add("@message", Body);
				myCommand.Parameters.Add("@message_type", Message_Type);
				// A zero type means no extra info and an empty string is stored; otherwise the
				// four fields become one row of the MsgExtraInfo DataSet and are written as XML
				// text that LoadInfo can read back. If building the XML throws, the message is
				// still sent with an empty extra info string.
				if(e.type != 0)
				{
					//We have extrainfo, let's pump it in
					string ExtraInfoString = "";
					try
					{
						DataSet dsExtraInfo = MakeExtraInfoDataSet();
						DataRow dr = dsExtraInfo.Tables[0].NewRow();
						dr["id"] = e.id;
						dr["id2"] = e.id2;
						dr["type"] = e.type;
						dr["what_event"] = e.what_event;
						dsExtraInfo.Tables[0].Rows.Add(dr);
						StringWriter sw = new StringWriter();
						dsExtraInfo.WriteXml(sw);
						ExtraInfoString = sw.ToString();
					} 
					catch (Exception)
					{
					}
					myCommand.Parameters.Add("@message_extrainfo", ExtraInfoString);
				}
				else
				{
					myCommand.Parameters.Add("@message_extrainfo", "");
				}
				newID = AccessSP.NonQuery_ReturnIdentity(this.dbString, "Internal_Messages_Send", myCommand);
			}
			return newID;
		}
		
		public void Make_LinkedMessage(long Message_ID, int Type, string Field1)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@fid" , Message_ID);
			myCommand.Parameters.Add("@type", Type);
			myCommand.Parameters.Add("@field1" , Field1);
			AccessSP.NonQuery(dbString, "Internal_Messages_Links_Insert", myCommand);
			myCommand.Dispose();
			myCommand = null;
		}
		
		# region WORO

		public string GetLinked_WORO(long Message_ID)
		{
			string s = "";
			SqlCommand myCommand = new SqlCommand();
			
			myCommand.Parameters.Add("@msg_id",SqlDbType.BigInt,8);
			myCommand.Parameters["@msg_id"].Value=Message_ID;
			s = AccessSP.String_SP(dbString, "Internal_Messages_GetWORO", myCommand);
			myCommand.Dispose();
			myCommand = null;
			return s;
			
		}
		# endregion
		
		public void Delete_Message(long ID)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", ID);
			AccessSP.NonQuery(dbString, "Internal_Messages_DeleteMessage", myCommand);
		}
		
		/// <summary>
		/// Sets the was_received flag that View_Message reads back into WasReceived.
		/// </summary>
		public void Mark_Message(long ID, bool HasBeenRead)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@id", ID);
			myCommand.Parameters.Add("@was_received", HasBeenRead);
			AccessSP.NonQuery(dbString, "Internal_Messages_MarkMessageRead", myCommand);
		}

		/// <summary>
		/// Any exception is swallowed and reported as 0, so a failure looks the same as having no
		/// new message.
		/// </summary>
		public static long LastNewMessageID(string ConnectionString, string UserName)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@username", UserName);
			try
			{
				return AccessSP.Long_SP(ConnectionString, "Internal_Messages_CheckForNewMsgs", myCommand);
			}
			catch (Exception)
			{
				return 0;
			}
		}
		# endregion

		# region Little routines
		/// <summary>
		/// The schema for serialization: a MsgExtraInfo DataSet with one ExtraInfo table whose
		/// columns match the fields of Message_ExtraInfo.
		/// </summary>
		private DataSet MakeExtraInfoDataSet()
		{
			DataTable mTable = new DataTable("ExtraInfo");
			mTable.Columns.Add("type", Type.GetType("System.Int32"));
			mTable.Columns.Add("id", Type.GetType("System.Int64"));
			mTable.Columns.Add("id2", Type.GetType("System.Int64"));
			mTable.Columns.Add("what_event", Type.GetType("System.Int32"));
			DataSet mDataSet = new DataSet("MsgExtraInfo");
			mDataSet.Tables.Add(mTable);
			return mDataSet;
		}

		/// <summary>
		/// Reverse of the serialization in Send_Message: an empty string yields a cleared record;
		/// otherwise the XML is read with DTDs rejected and no resolver, and the first row of the
		/// first table fills the four fields.
		/// </summary>
		private Message_ExtraInfo LoadInfo (string ExtraInfoString)
		{
			Message_ExtraInfo e = new Message_ExtraInfo();
			ClearMsgExtraInfo(ref e);
			if(ExtraInfoString != "")
			{
				DataSet dsExtraInfo = new DataSet();
				StringReader sr = new StringReader(ExtraInfoString);
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				using (XmlReader xr = XmlReader.Create(sr, settings))
				{
					dsExtraInfo.ReadXml(xr);
				}
				if(dsExtraInfo.Tables.Count > 0)
				{
					DataRow dr = dsExtraInfo.Tables[0].Rows[0];
					e.id = Convert.ToInt64(dr["id"]);
					e.id2 = Convert.ToInt64(dr["id2"]);
					e.type = Convert.ToInt32(dr["type"]);
					e.what_event = Convert.ToInt32(dr["what_event"]);
				}
				sr.Close();
			}
			return e;
			
		}

		/// <summary>
		/// Zeroes all four fields; a type of 0 is what Send_Message treats as no extra info.
		/// </summary>
		private void ClearMsgExtraInfo(ref Message_ExtraInfo e)
		{
			e.id = 0;
			e.id2 = 0;
			e.type = 0;
			e.what_event = 0;
		}
		# endregion
	}
}
