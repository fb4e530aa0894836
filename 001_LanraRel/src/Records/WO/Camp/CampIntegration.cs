/*
 * Wraps two web service proxies, one for login and aircraft lookup and one for work orders, and
 * turns their replies into DataSet results. A caller must call LogIn first. LogIn stores a session
 * key in secKey, every query passes that key to the service, and LogOut clears it. Each public
 * query starts with SetResults, which records any login failure or missing session. It then
 * resolves the registration number to an aircraft object and converts the fetched work order data
 * into a DataTable. Query failures are reported through the result's WasError and ErrorMessage
 * instead of being thrown, and are also written to a file when WRITE_ERRORS is set.
 */
using System;
using System.Data;
using LanraRel.Config;

namespace LanraRel.Records.WO.Camp
{
	/// <summary>
	/// Summary description for CampIntegration
	/// </summary>
	public class CampIntegration
	{
		/// <summary>
		/// Loaded once in the constructor; it supplies the credentials and optional endpoint
		/// overrides, and an empty URL means the built-in default endpoint is used.
		/// </summary>
		private LanraRel.Config.CAMP_Preferences prefs;
		/// <summary>
		/// The session key returned by LogIn; an empty string means not logged in, which
		/// CheckIfLoggedIn and LogOut both test.
		/// </summary>
		private string secKey = "";
		/// <summary>
		/// Set when LogIn fails; SetResults copies this state into every result until the next
		/// LogIn resets it.
		/// </summary>
		private bool login_Error;
		private string login_ErrorMsg = "";

        /// <summary>
        /// When true, exceptions caught by LogIn and by the queries are also dumped to a text file
        /// through WriteError.
        /// </summary>
        public bool WRITE_ERRORS;

		public CampIntegration(string ConnectionString, string LocationID)
		{
			prefs = Options.Get_Camp_Preferences(ConnectionString, LocationID);
        }

        private void WriteError(Exception e)
        {
            // Each error gets its own file, named from the first 10 of the 32 hex digits of a new
            // GUID once the dashes are removed.
            string fileName = @"c:\" + "CAMP_" + System.Guid.NewGuid().ToString().Replace("-","").Substring(0,10) + ".txt";
            CalvaTia.FileIO.WriteCSV.WriteStringToFile(fileName, e.Message + "\r\n\r\nSTACK TRACE:\r\n" + e.StackTrace);
        }

		private string HandleErrorMessage(Exception e)
		{
			// Only this exact 404 message text gets the short wording; any other exception,
			// including other HTTP errors, yields the full message plus the stack trace.
			if(e.Message == "The request failed with HTTP status 404: Not Found.")
				return "The CAMP server address specified is not valid.";
			else
				return "The following error occurred when accessing the CAMP server:\r\n" + e.Message + "\r\n\r\n[Additional Information]\r\n" + e.StackTrace;
		}

		public void LogIn()
		{
			// Reset before each attempt so that a successful retry clears an earlier failure.
			login_Error = false;
			login_ErrorMsg = "";

			LanraRel.Camp_AC.AuthenticationInfo auth = new LanraRel.Camp_AC.AuthenticationInfo();
			auth.userName = prefs.Username;
			auth.password = prefs.Password;

			LanraRel.Camp_AC.CampIntegrationGen cire = new LanraRel.Camp_AC.CampIntegrationGen();
			if(prefs.URL_Aircraft == "")
				cire.Url = "http://services.campsystems.com/cAMPINTEGRATION/2_0_1/CAMPINTEGRATIONGEN.ASMX";
			else
				cire.Url = prefs.URL_Aircraft;
			// On failure secKey keeps its previous value, but login_Error makes SetResults report
			// the failure before the session check runs.
			try
			{
				secKey = cire.LogIn(auth);
			}
			catch(Exception e)
			{
				login_Error = true;
				login_ErrorMsg = this.HandleErrorMessage(e);
                if(WRITE_ERRORS)
                    WriteError(e);
			}
			finally
			{
				// The proxy is disposed whether or not the login succeeded.
				cire.Dispose(); cire = null; auth = null;
			}
		}

		public void LogOut()
		{
			// The service is only contacted when a key exists, and the key is cleared only after
			// LogOff returns.
			if(secKey != "")
			{
				LanraRel.Camp_AC.CampIntegrationGen cire = new LanraRel.Camp_AC.CampIntegrationGen();
				cire.LogOff(secKey);
				secKey = "";
				cire.Dispose(); cire = null;
			}
		}

		private bool CheckIfLoggedIn()
		{
			if(secKey == "")
				return false;
			else
				return true;
		}

		/// <summary>
		/// Resets r to a no-error state with an empty DataSet; a login error takes precedence over
		/// the not-logged-in check, and callers go on only while WasError stays false.
		/// </summary>
		private void SetResults(ref CAMP_Results r)
		{
			r.ErrorMessage = "";
			r.WasError = false;
			r.ds = new DataSet();

			if(login_Error)
			{
				r.ErrorMessage = login_ErrorMsg;
				r.WasError = true;
				return;
			}
			if(! CheckIfLoggedIn())
			{
				r.ErrorMessage = "Internal error: the user must log-in to CAMP system before trying to retrieve results.";
				r.WasError = true;
			}
		}

		/// <summary>
		/// Fetches every aircraft visible to the session and matches on regNo ignoring case, so
		/// "n123ab" matches "N123AB". The loop stops at the first match, and the fields are copied
		/// into a Camp_WO.Aircraft because the work order proxy's methods take that type. If
		/// nothing matches it throws, and the callers turn that into a not-found message.
		/// </summary>
		private LanraRel.Camp_WO.Aircraft GetAircraftObject(string RegNumber)
		{
			bool bMatch = false;

			LanraRel.Camp_WO.Aircraft ReturnMe = new LanraRel.Camp_WO.Aircraft();
			LanraRel.Camp_AC.CampIntegrationGen cire = new LanraRel.Camp_AC.CampIntegrationGen();
            if (prefs.URL_Aircraft == "")
				cire.Url = "http://services.campsystems.com/cAMPINTEGRATION/2_0_1/CAMPINTEGRATIONGEN.ASMX";
			else
				cire.Url = prefs.URL_Aircraft;
			LanraRel.Camp_AC.Aircraft[] validAircraft = cire.GetValidAircraft(this.secKey);
			for(int i=0; i<validAircraft.Length && ! bMatch; i++)
			{
				if(validAircraft[i].regNo.ToLower() == RegNumber.ToLower())
				{
					ReturnMe.modelName = validAircraft[i].modelName;
					ReturnMe.regNo = validAircraft[i].regNo;
					ReturnMe.serial = validAircraft[i].serial;
					bMatch = true;
				}
			}

			if(! bMatch)
				throw new ApplicationException("Did not find registration number");

			return ReturnMe;
		}

		/// <summary>
		/// Every column is a string, because the dates are stored already formatted, or empty when
		/// unset.
		/// </summary>
		private DataTable Tables_CreateListWOs()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("work_order", Type.GetType("System.String"));
			dt.Columns.Add("type", Type.GetType("System.String"));
			dt.Columns.Add("date_opened", Type.GetType("System.String"));
			dt.Columns.Add("date_closed", Type.GetType("System.String"));
			dt.Columns.Add("status", Type.GetType("System.String"));
			return dt;
		}

		private DataTable Tables_CreateWODetail()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("item_number", Type.GetType("System.Int32"));
			dt.Columns.Add("est_hours", Type.GetType("System.Double"));
			dt.Columns.Add("ata_code", Type.GetType("System.String"));
			dt.Columns.Add("discrep", Type.GetType("System.String"));
			dt.Columns.Add("caction", Type.GetType("System.String"));
			return dt;
		}

		public CAMP_Results List_WorkOrders(string RegNumber, bool OpenOnly)
		{
			CAMP_Results r = new CAMP_Results();
			this.SetResults(ref r);
			r.retrieveType = CAMP_Enum.ListWorkOrders;
			LanraRel.Camp_WO.Aircraft a = new LanraRel.Camp_WO.Aircraft();

			// If both login and parsing was OK, to go:
			if(! r.WasError)
			{
				try
				{
					a = this.GetAircraftObject(RegNumber);
				}
				catch(Exception e)
				{
					r.WasError = true;
					r.ErrorMessage = "The registration number entered (" + RegNumber + ") could not be found in CAMP.";
                    if(WRITE_ERRORS)
                        WriteError(e);
				}

				// If reg number parsed OK, to go:
				if(! r.WasError)
				{
					LanraRel.Camp_WO.CampIntegrationWrk cwrk = new LanraRel.Camp_WO.CampIntegrationWrk();
                    if (prefs.URL_WO == "")
						cwrk.Url = "http://services.campsystems.com/cAMPINTEGRATION/2_0_1/CAMPINTEGRATIONWRK.ASMX";
					else
						cwrk.Url = prefs.URL_WO;
					try
					{
						LanraRel.Camp_WO.Workorder wo_list = cwrk.GetWorkOrders(this.secKey, a);
						
						//=== Build results
						DataTable dt = this.Tables_CreateListWOs();
						for(int i=0; i<wo_list.workorderHeaderInfo.Length; i++)
						{
							bool AddIt = true;
							// With OpenOnly set, only status "1" rows are kept; the switch below
							// maps 0, 1 and 2 and labels anything else "(Undefined)".
							if(OpenOnly && wo_list.workorderHeaderInfo[i].workorderStatus != "1")
								AddIt = false;
							// '1' means it is open.
							if(AddIt)
							{
								DataRow dr = dt.NewRow();
								dr["work_order"] = wo_list.workorderHeaderInfo[i].workorderNbr;
								dr["type"] = wo_list.workorderHeaderInfo[i].jobType;
								// Year 1 is the default DateTime value, meaning the service sent
								// no date; for example, an open order's closed date is shown as an
								// empty string.
								if(wo_list.workorderHeaderInfo[i].dateOpened.Year == 1)
									dr["date_opened"] = "";
								else
									dr["date_opened"] = wo_list.workorderHeaderInfo[i].dateOpened.ToShortDateString();
								if(wo_list.workorderHeaderInfo[i].dateClosed.Year == 1)
									dr["date_closed"] = "";
								else
									dr["date_closed"] = wo_list.workorderHeaderInfo[i].dateClosed.ToShortDateString();
								switch(wo_list.workorderHeaderInfo[i].workorderStatus)
								{
									case "1":
										dr["status"] = "Open";
										break;
									case "0":
										dr["status"] = "Complied With";
										break;
									case "2":
										dr["status"] = "Cancelled";
										break;
									default:
										dr["status"] = "(Undefined)";
										break;
								}
								dt.Rows.Add(dr);
							} // if AddIt
						} // end for

						r.ds.Tables.Add(dt);
						r.WasError = false; // donno, for nicety, assuming
					}
					catch(Exception e)
					{
                        if (WRITE_ERRORS)
                            WriteError(e);
						r.WasError = true;
						r.ErrorMessage = "The following error occurred when trying to retrieve the information:\r\n" + e.Message + "\r\n\r\n[Additional Info]\r\n" + e.StackTrace;
					}
				} // if ! r.WasError (reg num was parsed OK)
			} // if ! r.WasError (first step:  login and authen)

			return r;
		}

		public CAMP_Results Get_WorkOrder(string RegNumber, string CampWorkOrderNumber)
		{
			CAMP_Results r = new CAMP_Results();
			LanraRel.Camp_WO.Aircraft a = new LanraRel.Camp_WO.Aircraft();
			this.SetResults(ref r);
			r.retrieveType = CAMP_Enum.GetWorkOrder;

			// If both login and parsing was OK, to go:
			if(! r.WasError)
			{
				// Unlike List_WorkOrders, a failed lookup here is not passed to WriteError.
				try
				{
					a = this.GetAircraftObject(RegNumber);
				}
				catch(Exception)
				{
					r.WasError = true;
					r.ErrorMessage = "The registration number entered (" + RegNumber + ") could not be found in CAMP.";
				}

				// If reg number parsed OK, to go:
				if(! r.WasError)
				{
					LanraRel.Camp_WO.CampIntegrationWrk cwrk = new LanraRel.Camp_WO.CampIntegrationWrk();
                    if (prefs.URL_WO == "")
						cwrk.Url = "http://services.campsystems.com/cAMPINTEGRATION/2_0_1/CAMPINTEGRATIONWRK.ASMX";
					else
						cwrk.Url = prefs.URL_WO;
					
					try
					{
						LanraRel.Camp_WO.Workorder wo_details = cwrk.GetWODetails(this.secKey, a, CampWorkOrderNumber);

						//=== Build results
						DataTable dt = this.Tables_CreateWODetail();
						// Only the first header entry is read; a null detail array is reported as
						// an error and no table is added.
						if(wo_details.workorderHeaderInfo[0].workorderDetailInfo == null)
						{
							r.WasError = true;
							r.ErrorMessage = "The CAMP work order selected (" + CampWorkOrderNumber + ") does not have any line items to import.";
						}
						else
						{
							for(int i=0; i<wo_details.workorderHeaderInfo[0].workorderDetailInfo.Length; i++)
							{
								DataRow dr = dt.NewRow();
								// The item number is the 1-based position in the detail array, and
								// the Int32 column converts the string.
								dr["item_number"] = (i+1).ToString();
								try
								{
									// A manHours value that cannot be converted becomes 0, so one
									// bad line item does not abort the whole import.
									dr["est_hours"] = Convert.ToDouble(wo_details.workorderHeaderInfo[0].workorderDetailInfo[i].manHours);
								}
								catch(Exception)
								{
									dr["est_hours"] = 0;
								}
								dr["ata_code"] = wo_details.workorderHeaderInfo[0].workorderDetailInfo[i].taskNbr;
								// The task number is repeated in the description, so task "A1"
								// with description "Inspect" gives "A1 - Inspect".
								dr["discrep"] = wo_details.workorderHeaderInfo[0].workorderDetailInfo[i].taskNbr + " - " + wo_details.workorderHeaderInfo[0].workorderDetailInfo[i].description;
								dr["caction"] = wo_details.workorderHeaderInfo[0].workorderDetailInfo[i].correctiveAction;

								dt.Rows.Add(dr);
							} // end for

							r.ds.Tables.Add(dt);
							r.WasError = false; // donno, for nicety, assuming
						}
					}
					catch(Exception e)
					{
						r.WasError = true;
                        if (WRITE_ERRORS)
                            WriteError(e);
						r.ErrorMessage = "The following error occurred when trying to retrieve the information:\r\n" + e.Message + "\r\n\r\n[Additional Info]\r\n" + e.StackTrace;
					}
				} // if ! r.WasError (reg num was parsed OK)
			} // if ! r.WasError (first step:  login and authen)

			return r;
		}

	}
}
