/*
 * Fetches scheduled work packages for one aircraft from the CAMP web service and returns them as
 * DataSets in CAMP_Results. List_WorkOrders logs in with the stored CAMP preferences and builds a
 * request from fixed header values, the company name and the aircraft record for the registration
 * number. It keeps the response in resp. Get_WorkOrder then reads task lines for one work order
 * from that cached response only, so it needs a prior List_WorkOrders call on the same instance.
 * Login failures are held in login_Error and login_ErrorMsg and turned into results by SetResults,
 * while secKey carries the session key from LogIn to the request and LogOut.
 */
using System;
using System.Data;
using System.Web.Services;


namespace LanraRel.Records.WO.Camp
{
    public class CampIntegration_v2
    {
        LanraRel.Config.CAMP_Preferences prefs;

        /// <summary>
        /// When true, login failures are also written to a text file at the root of drive C.
        /// </summary>
        public bool WRITE_ERRORS = false;
        private string dbString;
        /// <summary>
        /// The session key from LogIn; an empty string means no session, and LogOut resets it.
        /// </summary>
        private string secKey = "";

        private bool login_Error = false;
        private string login_ErrorMsg = "";

        /// <summary>
        /// The response from the last List_WorkOrders call; Get_WorkOrder searches only this.
        /// </summary>
        LanraRel.CAMP_v2.WORKPACAKGETASKCODESRESPONSE resp;

        public CampIntegration_v2(string ConnectionString, string LocationID)
        {
            dbString = ConnectionString;
            prefs = LanraRel.Config.Options.Get_Camp_Preferences(ConnectionString, LocationID);
        }

        private void WriteError(Exception e)
        {
            string sMsg;
            // The file name takes the first 10 hex digits of a new GUID with dashes removed, e.g.
            // c:\CAMP_3f2a9c01be.txt.
            string sFilePath = "c:\\CAMP_" + Guid.NewGuid().ToString().Replace("-","").Substring(0,10) + ".txt";

            sMsg = e.Message + "\r\n\r\nSTACK TRACE:\r\n" + e.StackTrace;
            CalvaTia.FileIO.WriteCSV.WriteStringToFile(sFilePath, sMsg);
        }


        private string HandleErrorMessage(Exception e)
        {
            // This is an exact match on the web client's 404 message text; any other wording gets
            // the full message and stack trace.
            if (e.Message == "The request failed with HTTP status 404: Not Found.")
            {
                return "The CAMP server address specified is not valid.";
            }
            else
            {
                return "The following error occurred when accessing the CAMP server:\r\n" + e.Message + "\r\n\r\n[Additional Information]\r\n" + e.StackTrace;
            }
        }

        private void LogIn()
        {
            // The error state is reset first so a failure from an earlier attempt does not carry
            // over; on failure, secKey keeps its previous value.
            login_Error = false;
            login_ErrorMsg = "";
            LanraRel.CAMP_v2.AuthenticationInfo authInfo = new LanraRel.CAMP_v2.AuthenticationInfo();
            authInfo.userName = prefs.Username;
            authInfo.password = prefs.Password;

            LanraRel.CAMP_v2.CAMPIntegration camp = new LanraRel.CAMP_v2.CAMPIntegration();
            try
            {
                secKey = camp.LogIn(authInfo);
            }
            catch (Exception e)
            {
                login_Error = true;
                login_ErrorMsg = HandleErrorMessage(e);
                if (WRITE_ERRORS)
                {
                    WriteError(e);
                }
            }
            finally
            {
                // The client is disposed whether or not the login succeeded.
                camp.Dispose();
                camp = null;
                authInfo = null;
            }

        }

        public void LogOut()
        {
            // Logs off only when a session key exists, then clears it so a second LogOut does
            // nothing.
            if (secKey != "")
            {
                LanraRel.CAMP_v2.CAMPIntegration camp = new LanraRel.CAMP_v2.CAMPIntegration();
                camp.LogOff(secKey);
                secKey = "";
                camp.Dispose();
                camp = null;
            }
        }


        private bool CheckIfLoggedIn()
        {
            if (secKey == "")
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Always replaces r.ds with an empty DataSet. A stored login error wins; otherwise a
        /// missing session key is reported, and with a key, r stays error-free.
        /// </summary>
        private void SetResults(ref CAMP_Results r)
        {
            r.ErrorMessage = "";
            r.WasError = false;

            r.ds = new DataSet();
            if (login_Error)
            {
                r.ErrorMessage = login_ErrorMsg;
                r.WasError = true;
            }
            else
            {
                if (!CheckIfLoggedIn())
                {
                    r.ErrorMessage = "Internal error: the user must log-in to CAMP system before trying to retrieve results.";
                    r.WasError = true;
                }
            }
        }

        private DataTable Tables_CreateListWOs()
        {
            DataTable dt = new DataTable();
            // The column order must match the object arrays in List_WorkOrders, which fill the
            // last two columns with empty strings.
            dt.Columns.Add("work_order", System.Type.GetType("System.String"));
            dt.Columns.Add("type", System.Type.GetType("System.String"));
            dt.Columns.Add("date_opened", System.Type.GetType("System.String")); 
            dt.Columns.Add("date_closed", System.Type.GetType("System.String"));
            dt.Columns.Add("status", System.Type.GetType("System.String"));
            return dt;
        }


        private DataTable Tables_CreateWODetail()
        {
            DataTable dt = new DataTable();
            // The column order must match the rows built in Get_WorkOrder, which put 0 in
            // est_hours and an empty string in ata_code.
            dt.Columns.Add("camp_id", System.Type.GetType("System.String"));
            dt.Columns.Add("item_number", System.Type.GetType("System.Int32"));
            dt.Columns.Add("est_hours", System.Type.GetType("System.Double"));
            dt.Columns.Add("ata_code", System.Type.GetType("System.String"));
            dt.Columns.Add("discrep", System.Type.GetType("System.String")); 
            dt.Columns.Add("caction", System.Type.GetType("System.String"));
            return dt;
        }

       
        public CAMP_Results List_WorkOrders(string RegNumber, bool OpenOnly)
        {
            CAMP_Results r = new CAMP_Results();
            
            this.LogIn();

            // Returns early only when this login failed and no key exists; if LogIn failed but
            // secKey still holds a key from an earlier call, the request goes ahead with that key.
            if (login_Error && (this.secKey == ""))
            {
                SetResults(ref r);
                return r;
            }

            LanraRel.CAMP_v2.CAMPIntegration camp = new LanraRel.CAMP_v2.CAMPIntegration();

            //Create the WO Request Object var
            LanraRel.CAMP_v2.WORKPACAKGETASKCODESREQUEST woReq = new LanraRel.CAMP_v2.WORKPACAKGETASKCODESREQUEST();
            woReq.AID_Segment = new LanraRel.CAMP_v2.AID_Segment();
            woReq.HDR_Segment = new LanraRel.CAMP_v2.HDR_Segment();

            //Assign Header Information
            woReq.HDR_Segment.CHG = "X";
            woReq.HDR_Segment.ROC = "XXXX"; //4 character repair facility code
            // The main company name from the database fills both RON and WHO.
            woReq.HDR_Segment.RON = LanraRel.Config.CompanyInfo.GetMainCompanyName(dbString);
            woReq.HDR_Segment.OPR = "XXXX"; //4 character operator certificate number
            woReq.HDR_Segment.WHO = LanraRel.Config.CompanyInfo.GetMainCompanyName(dbString);
            // Both dates are today's local date in yyyy-MM-dd form.
            woReq.HDR_Segment.RDT = System.DateTime.Now.ToString("yyyy-MM-dd");
            woReq.HDR_Segment.RSD = System.DateTime.Now.ToString("yyyy-MM-dd");

            //Assign AID Information
            LanraRel.Records.Customers.Aircraft ac = new LanraRel.Records.Customers.Aircraft(this.dbString, "");
            // The aircraft record supplies the serial, model, make and registration, and is
            // disposed once these are copied into the request.
            ac.Load(RegNumber);

            woReq.AID_Segment.AIN = ac.Serial;
            woReq.AID_Segment.AMC = ac.AircraftModel;
            woReq.AID_Segment.MFN = ac.AircraftMake;
            woReq.AID_Segment.REG = ac.RegistrationNumber;

            //Note: we may not be able to fill out the data below, since it's not set in some systems
            //      initially.
            woReq.AID_Segment.MFR = "";
            
            ac.DisposeEverything();
            ac = null;

            //Try to retrieve the WO data
            resp = camp.GetWorkorderRequest(this.secKey, woReq);

            // There is one row per work package, with WON, WDT and WOD filling the first three
            // columns by position.
            DataTable dt = Tables_CreateListWOs();
            for (int i = 0; i < resp.ScheduledTasks.WorkPackageDetails.Length; i++)
            {
                dt.Rows.Add(new object[] {resp.ScheduledTasks.WorkPackageDetails[i].WPI_Segment.WON,
                                          resp.ScheduledTasks.WorkPackageDetails[i].WPI_Segment.WDT,
                                          resp.ScheduledTasks.WorkPackageDetails[i].WPI_Segment.WOD,
                                          "",
                                          ""});
            }

            r.ds = new DataSet();
            r.ds.Tables.Add(dt);
            r.WasError = false;
            return r;
        }

        public CAMP_Results Get_WorkOrder(string CampWorkOrderNumber)
        {
            CAMP_Results r = new CAMP_Results();
            DataTable dt = Tables_CreateWODetail();

            // Works only from resp; a null resp, or one with no work packages, gives an error
            // result telling the caller to run List_WorkOrders first.
            if ((resp != null) && (resp.ScheduledTasks.WorkPackageDetails.Length != 0))
            {
                int iWO = -1;
                 for (int i = 0; i < resp.ScheduledTasks.WorkPackageDetails.Length; i++)
                 {
                     // The first package whose WON equals CampWorkOrderNumber exactly is used.
                     if (resp.ScheduledTasks.WorkPackageDetails[i].WPI_Segment.WON == CampWorkOrderNumber)
                     {
                         iWO = i;
                         break;
                     }
                 }

                 if (iWO == -1)
                 {
                     r.WasError = true;
                     r.ErrorMessage = "The work order specified could not be found.";
                 }
                 else
                 {
                     for (int i = 0; i < resp.ScheduledTasks.WorkPackageDetails[iWO].ScheduledMaintenanceDetails.Length; i++)
                     {
                         // Each task line gets a 1-based item number, so the third entry is item
                         // 3, and a discrepancy text made of TCD and OCD joined by ": ".
                         dt.Rows.Add(new object[] { resp.ScheduledTasks.WorkPackageDetails[iWO].ScheduledMaintenanceDetails[i].HCD_Segment.HRI,
                                                    i + 1,
                                                    0,
                                                    "",
                                                    resp.ScheduledTasks.WorkPackageDetails[iWO].ScheduledMaintenanceDetails[i].HCD_Segment.TCD + ": " + resp.ScheduledTasks.WorkPackageDetails[iWO].ScheduledMaintenanceDetails[i].HCD_Segment.OCD,
                                                    resp.ScheduledTasks.WorkPackageDetails[iWO].ScheduledMaintenanceDetails[i].HCD_Segment.REM }); 
                     }

                     r.WasError = false;
                     r.ds = new DataSet();
                     r.ds.Tables.Add(dt);
                 }
            }
            else
            {
                r.WasError = true;
                r.ErrorMessage = "No work orders were found in the response - run the List_WorkOrders(...) first.";
            }
            return r;
        }
    }
}
