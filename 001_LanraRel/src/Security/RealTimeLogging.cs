using System;
using LanraRel.Config;

namespace LanraRel.Security
{
	/// <summary>
	/// Class will spawn a thread so it can do many serial writes without the main program hanging up waiting
	/// Logs the actions to be done on a part
	/// </summary>
	public class RealTimeLogging
	{
		private const string dbString_REMOTE = "Network Library=DBMSSOCN;Data Source=203.0.113.10,5656;Initial Catalog=ExtPartsInfo;User Id=<USER_ID>;Password=<PASSWORD>";

		string dbString;
		System.Threading.Thread myThr;
		string type = "", partnumber = "", loc_id = "", code = "", username = "";
		int what_event;

		/// <summary>
		/// Only stores the connection string; the location's online code is read when Update is
		/// called.
		/// </summary>
		public RealTimeLogging(string ConnectionString)
		{
			dbString = ConnectionString;
		}

		public void Update(string Type, string PartNumber, string LocationID, int What_Event)
		{
			try
			{
				type = Type.ToLower();
				partnumber = PartNumber;
				loc_id = LocationID;
				what_event = What_Event;
				// Expects at least two entries: the user name comes from index 0 and the code from
				// index 1.
				string[] arr = LanraRel.Config.Options.GetOnlineCode(dbString, LocationID);
				username = arr[0];
				code = arr[1];
				arr = null;

				// The work runs on a new foreground thread so the caller does not wait; any
				// failure before Start, including a short array, is swallowed and no update
				// happens.
				myThr = new System.Threading.Thread(new System.Threading.ThreadStart(DoUpdate));
				myThr.Name = "RealTime_Parts_Update";
				myThr.Start();
			}
			catch (Exception) { }
		}

		private void DoUpdate()
		{
            // Exceptions are caught here because an unhandled one on this thread would end the
            // process.
            try
            {
			
				if (type == "mparts")
				{
					if (what_event == (int)ActionTaken.Modify)
					{
                        // not supported for now
					}
					else
					{
                        // not supported for now
                    }
				}
            }
			catch (Exception) { }
		}
	}
}
