/*
 * Builds the DataSet behind a printed maintenance log book label for one work order.
 * GetLogBookLabel copies its arguments into fields, reads the location's extra log book options
 * and creates the "General_Info" table. SetInfo then picks a header builder for a motorcycle, a
 * repair-order engine or an aircraft. Each builder returns three strings (left block, right block,
 * title) and adds name/value rows to an "ACInfo" table as it goes. GetAllItems loads the "Items"
 * table, CombineAllItems joins the items into one text, and GetListOfTechsForItems fetches the
 * technicians. RecombineItems and the static SeparateDataIfPageBreaks rework that result
 * afterwards, and ForceCompanyOverride only changes the statement if it is called before
 * GetLogBookLabel.
 */
using System;
using System.Data;
using System.Web;
using System.Data.SqlClient;

using CalvaTia.Data;
using CalvaTia.Formatting;
using CalvaTia.Text;

using LanraRel.Config;
using LanraRel.Records.Customers;
using System.Windows.Forms;

//Log Books - For Aircraft, Engines, Props, and APUs

namespace LanraRel.Records.WO.Reports
{
    public class LogBooks
    {
        /// <summary>
        /// Connection string used for every option lookup, record load and stored procedure call
        /// made by this instance.
        /// </summary>
        private string dbString = "";
        /// <summary>
        /// Work order overview set by GetLogBookLabel. Every header builder, SetInfo and
        /// GetListOfTechsForItems read it, so GetLogBookLabel must run before RecombineItems.
        /// </summary>
        private Overview myOv;

        /// <summary>
        /// Chooses which text SetInfo writes under the signature. It only matters when
        /// strFooterTech is not empty.
        /// </summary>
        private LogBookFooterOptions fOptions;

        private string strLogBookStatus = "";
        /// <summary>
        /// Print date text. GetLogBookLabel turns it into a short date when it parses. A value that
        /// starts with "_" is a blank placeholder, and SetInfo shows it as an empty date.
        /// </summary>
        private string strDateToPrint = "";
        /// <summary>
        /// Technician name for the footer. When it is empty, InfoUnderSignature stays empty
        /// whatever fOptions says.
        /// </summary>
        private string strFooterTech = "";
        private bool bSortByItemGroup = false;
        /// <summary>
        /// When false, the Statement column is left empty and no statement lookup is made.
        /// </summary>
        private bool bUseStatement = false;
        private string strStatementName = "";
        private string SignOff_Only = "";
        private string SignOff_Tech = "";
        /// <summary>
        /// Certificate number used only by the AirCarrier footer option.
        /// </summary>
        private string _OtherCertNumber = "";

        /// <summary>
        /// Result DataSet. Table order matters: General_Info is added first, Items second
        /// (RecombineItems removes index 1), and ACInfo last, and only when it has rows.
        /// </summary>
        private DataSet dsT;

        /// <summary>
        /// Location type passed on to the statement markup translation and to the repair station
        /// number lookup.
        /// </summary>
        private int intLocType;

        /// <summary>
        /// When true, and IsMotorcycle is false, SetInfo builds the headers from the repair-order
        /// engine record instead of the aircraft.
        /// </summary>
        private bool bIsROEngine = false;

        /// <summary>
        /// Checked first in SetInfo, so a motorcycle label ignores bIsROEngine.
        /// </summary>
        private bool IsMotorcycle = false;

        /// <summary>
        /// Set from index 0 of LogBook_AdditionalOptions. It changes the IA footer label to
        /// "License".
        /// </summary>
        private bool _renameIAToLicense = false;
        private bool _showDiscepAlso = false;
        /// <summary>
        /// When true, a TSMOH line is shown even when its value is empty or "0".
        /// </summary>
        private bool _showTSMOHif0 = false;
        private bool _showTSPOHif0 = false;
        /// <summary>
        /// Copied to ListTechnicians_Show so the report can show or hide the technician list.
        /// </summary>
        private bool _listTechs = false;
        /// <summary>
        /// When true, the work order line is left out of every header built here except the
        /// motorcycle one, and the WorkOrder_* columns are blanked.
        /// </summary>
        private bool _hideWONumber = false;

        /// <summary>
        /// Name/value pairs ("Type", "Current Value") collected by the header builders. It is
        /// rebuilt on each GetLogBookLabel call and keeps rows in the order they were added, with
        /// no check for repeats.
        /// </summary>
        private DataTable dtAC;

        /// <summary>
        /// Only stores the connection string and the motorcycle flag. All other state is set by
        /// GetLogBookLabel.
        /// </summary>
        public LogBooks(string ConnectionString, bool IsMotorCycle)
            : base()
        {
            this.dbString = ConnectionString;
            this.IsMotorcycle = IsMotorCycle;
        }

        /// <summary>
        /// Builds one line of log book item text from the WO_Estimate_GetForLogBookHelper
        /// procedure. It expects at least three result sets: table 0 holds the separator, table 1
        /// holds a flag for showing item numbers, and table 2 holds the items (column 0 number,
        /// column 1 text). For example, with the flag on and items 1 "Oil changed" and 2 "Filter
        /// replaced", each piece becomes "(1) Oil changed" and "(2) Filter replaced", and
        /// Formatting.AddToLine joins them with the separator.
        /// </summary>
        public static string GetLogBookHelper(string ConnectionString, long WO_Overview_ID, bool SortByStatus)
        {
            // Default separator, used when table 0 has no rows or its value is empty.
            string st = "... ";
            string lines = "";
            bool WantToShowDisDif = false;

            SqlCommand cm = new SqlCommand();
            cm.Parameters.Add("@wo_overview_id", WO_Overview_ID);
            cm.Parameters.Add("@sort_by_status", SortByStatus);

            DataSet dss = AccessSP.DataSet_SP(ConnectionString, "WO_Estimate_GetForLogBookHelper", cm);

            // When table 0 is empty, the separator stays at the default and the number flag stays
            // false. Table 2 is still read.
            if (dss.Tables[0].Rows.Count > 0)
            {
                st = dss.Tables[0].Rows[0][0].ToString();
                // A missing table or row, or a value that is not boolean, leaves the flag false
                // instead of failing the call.
                try
                {
                    WantToShowDisDif = System.Convert.ToBoolean(dss.Tables[1].Rows[0][0]);
                }
                catch (Exception) { }
                if (st == "") { st = "... "; }
                // Adds a trailing space so that, for example, a separator of "..." becomes "... "
                // and the next item does not run into it.
                if (TextFuncs.Right(st, 1) != " ") { st += " "; }
            }

            for (int i = 0; i < dss.Tables[2].Rows.Count; i++)
            {
                if (WantToShowDisDif)
                {
                    lines = Formatting.AddToLine(lines, "(" + dss.Tables[2].Rows[i][0].ToString() + ") " + dss.Tables[2].Rows[i][1].ToString(), st);
                }
                else
                {
                    lines = Formatting.AddToLine(lines, dss.Tables[2].Rows[i][1].ToString(), st);
                }
            }
            // Turns the two-character sequence backslash-n, stored in separators or item text,
            // into a real line break.
            lines = lines.Replace("\\n", "\r\n");

            cm.Dispose(); cm = null;
            dss.Dispose(); dss = null;

            return lines;
        }

        /// <summary>
        /// Creates a logbook for a specific Engine Log Book for a Work Order
        /// </summary>
        /// <returns>Returns data set of logbook</returns>
        public DataSet GetLogBookLabel(Overview ov, int LocType, string LogBookStatus, string DateToPrint, LogBookFooterOptions o, string TechnicianName, bool SortByItemGrouping, bool UseStatement, string StatementName, bool IsROEngine, string SignOffOnly, string SignOffTechnician, string OtherCertNumber, bool IsForExport)
        {
            // The arguments are stored in fields because the private builders read these fields
            // instead of taking parameters.
            myOv = ov;
            intLocType = LocType;
            strLogBookStatus = LogBookStatus;
            strDateToPrint = DateToPrint;
            bIsROEngine = IsROEngine;
            SignOff_Only = SignOffOnly;
            SignOff_Tech = SignOffTechnician;
            _OtherCertNumber = OtherCertNumber;

            // A parsable date is normalised to the current culture's short date. A placeholder
            // such as "____/____/____" fails to parse and is kept as given.
            try
            {
                DateTime dt = DateTime.Parse(strDateToPrint);
                strDateToPrint = dt.ToShortDateString();
            }
            catch (Exception) { }

            fOptions = o;
            strFooterTech = TechnicianName;
            bSortByItemGroup = SortByItemGrouping;
            bUseStatement = UseStatement;  strStatementName = StatementName; 

            // The array indexes map to the flags in order: 0 license wording, 1 discrepancy, 2
            // TSMOH, 3 technician list, 4 TSPOH, 5 hide work order number.
            bool[] bb = Options.LogBook_AdditionalOptions(dbString, myOv.LocationID);
            _renameIAToLicense = bb[0];
            _showDiscepAlso = bb[1];
            _showTSMOHif0 = bb[2];
            _listTechs = bb[3];
            _showTSPOHif0 = bb[4];
            _hideWONumber = bb[5];

            // A fresh ACInfo table each call, so rows from an earlier label do not carry over.
            dtAC = new DataTable("ACInfo");
            dtAC.Columns.Add("Type", System.Type.GetType("System.String"));
            dtAC.Columns.Add("Current Value", System.Type.GetType("System.String"));

            // BuildDataTables must run before SetInfo, because SetInfo creates its row from the
            // General_Info table.
            dsT = new DataSet("LogBookLabel");
            BuildDataTables();

            // IsForExport reaches SetInfo as GetFinalSignoff, and from there the items procedure's
            // @also_get_finalsignoff parameter.
            SetInfo(IsForExport);

            // Added after SetInfo has added Items, so Items keeps index 1. An empty ACInfo table
            // is never added.
            if (dtAC.Rows.Count > 0) { dsT.Tables.Add(dtAC); }

            return dsT;
        }

        /// <summary>
        /// Appends one name/value pair to dtAC. It is called as a side effect of building the
        /// header text.
        /// </summary>
        private void AddToACInfo(string Name, string Value)
        {
            dtAC.Rows.Add(new object[2] { Name, Value });
        }

        /// <summary>
        /// Company name used in the statement markup when bForceCompanyName is set. The
        /// company_name column still takes the overview's name.
        /// </summary>
        string sForceCompanyName = "";
        bool bForceCompanyName = false;
        /// <summary>
        /// An empty name switches the override off. Any other value replaces the overview's company
        /// name in later statement translations.
        /// </summary>
        public void ForceCompanyOverride(string CompanyName)
        {
            if (CompanyName == "") 
            { 
                bForceCompanyName = false;
                sForceCompanyName = "";
                return;
            }
            bForceCompanyName = true;
            sForceCompanyName = CompanyName;
        }

        /// <summary>
        /// Loads the vehicle by the work order's registration number and builds the motorcycle
        /// header. The title becomes "&lt;status&gt; Entries". The left and right blocks lose a
        /// trailing line break, and a double line break becomes a single one.
        /// </summary>
        private string[] GetMotorcycleInfo()
        {
            string[] strHeaders = new string[3];  strHeaders[0] = "";   strHeaders[1] = "";  strHeaders[2] = "";

            Records.Customers.Aircraft ac = new Records.Customers.Aircraft(dbString, "");
            ac.Load(myOv.RegNumber);

            strHeaders = Headers_Motorcycle(ac);
            strHeaders[2] = strLogBookStatus + " Entries";

            strHeaders[0] = Formatting.TrimLastCharactersIfExist(strHeaders[0], "\r\n").Replace("\r\n\r\n", "\r\n");
            strHeaders[1] = Formatting.TrimLastCharactersIfExist(strHeaders[1], "\r\n").Replace("\r\n\r\n", "\r\n");

            return strHeaders;
        }

        /// <summary>
        /// Left block holds make, model, year and the work order line; right block holds license
        /// and VIN. The title is left empty here and set by GetMotorcycleInfo.
        /// </summary>
        private string[] Headers_Motorcycle(Records.Customers.Aircraft myAc)
        {
            try
            {
                if (strDateToPrint != "____/____/____" && strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    ddt.ToString("dd MMMM, yyyy");
                }
            } catch (Exception) {}

            string[] strHeaders = new string[3];
            strHeaders[0] = "";   strHeaders[1] = "";   strHeaders[2] = "";

            strHeaders[0] = "MAKE: " + myAc.AircraftMake + "\r\n" +
                        "MODEL: " + myAc.AircraftModel + "\r\n" +
                        "YEAR: " + myAc.AircraftYear + "\r\n" +
                        myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber;

            strHeaders[1] = "LICENSE: " + myAc.RegistrationNumber + "\r\n" +
                            "VIN: " + myAc.Serial;

            return strHeaders;
        }

        /// <summary>
        /// Loads the aircraft and its maintenance times, then chooses a header builder from
        /// strLogBookStatus. A status that matches no branch leaves all three strings empty.
        /// </summary>
        private string[] GetAircraftInfo()
        {
            string[] strHeaders = new string[3];  strHeaders[0] = "";   strHeaders[1] = "";  strHeaders[2] = "";

            Records.Customers.Aircraft ac = new Records.Customers.Aircraft(dbString, "");
            Records.Customers.Aircraft_Maintenance acm = new Records.Customers.Aircraft_Maintenance(dbString, "");

            ac.Load(myOv.RegNumber);
            // Helicopter aircraft load their maintenance times in rotorcraft form; any other
            // engine type loads them as fixed wing.
            Boolean bRotor = ((ac.EngineType == "Helicopter") ? true : false);

            acm.Load(myOv.PrimaryKey, myOv.RegNumber, bRotor);

            // The airframe-style categories share Headers_Airframe and only swap the title. These
            // tests use exact matches.
            if (strLogBookStatus == "Airframe")
                strHeaders = Headers_Airframe(ac, acm);
            else if (strLogBookStatus == "Avionics")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "Avionics Entries";
            }
            else if (strLogBookStatus == "Float")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "Float Entries";
            }
            else if (strLogBookStatus == "AD")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "AD Entries";
            }
            else if (strLogBookStatus == "SB")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "SB Entries";
            }
            else if (strLogBookStatus == "SID")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "SID Entries";
            }
            else if (strLogBookStatus == "AD & SB")
            {
                strHeaders = Headers_Airframe(ac, acm);
                strHeaders[2] = "AD & SB Entries";
            }
            else if (strLogBookStatus.IndexOf("Engine") != -1)
                strHeaders = Headers_Engine(ac, acm);
            else if (strLogBookStatus.IndexOf("Prop") != -1)
                strHeaders = Headers_Prop(ac, acm);
            else if (strLogBookStatus == "APU")
                strHeaders = Headers_APU(ac, acm);
            else if (strLogBookStatus == "AMCL" || strLogBookStatus == "ARMCL" || strLogBookStatus == "EMCL" ||
                strLogBookStatus == "NRADSIMCLA" || strLogBookStatus == "NRADSIMCLE" || strLogBookStatus == "PMCL")
                strHeaders = Headers_Australia(ac, acm, strLogBookStatus);

            // The configured "all items" category name turns on time readings from a profile.
            bool AddTimesUnder2ndSig = false;
            string modelLogbookName = Options_All.LogBooks_AllItems_CategoryName(dbString);
            if (strLogBookStatus == modelLogbookName)
                AddTimesUnder2ndSig = true;

            // && binds tighter than ||. The profile readings replace the left and right blocks
            // when the status is the all-items category, or when the work order names a profile
            // other than "(Use Default)". The title from the builder above is kept.
            if (AddTimesUnder2ndSig || myOv.LogBook_ACTime_Profile != "" && myOv.LogBook_ACTime_Profile != "(Use Default)")
            {
                // The profile text may contain "[*DATE*]". It is filled with the print date,
                // written with the month name when that option is on and the date parses.
                string AC_LatestEntryDate = strDateToPrint;
                string strProfileName = myOv.LogBook_ACTime_Profile;

                try
                {
                    if (strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                    {
                        DateTime ddt = DateTime.Parse(strDateToPrint);
                        AC_LatestEntryDate = ddt.ToString("dd MMMM, yyyy");
                    }
                }
                catch (Exception) { }

                string[] aircraftTimes = Records.Customers.Aircraft_Times_Profiles.GetReadings(
                                    dbString, strProfileName, myOv.RegNumber, myOv.PrimaryKey, true);

                strHeaders[0] = aircraftTimes[0];
                strHeaders[1] = aircraftTimes[1];

                strHeaders[0] = strHeaders[0].Replace("[*DATE*]", AC_LatestEntryDate);
                strHeaders[1] = strHeaders[1].Replace("[*DATE*]", AC_LatestEntryDate);
            }

            // Drops a trailing line break and joins blank lines left by optional parts. For
            // example, "REG. NO: X\r\n" with a hidden work order line becomes "REG. NO: X".
            strHeaders[0] = Formatting.TrimLastCharactersIfExist(strHeaders[0], "\r\n").Replace("\r\n\r\n", "\r\n");
            strHeaders[1] = Formatting.TrimLastCharactersIfExist(strHeaders[1], "\r\n").Replace("\r\n\r\n", "\r\n");

            return strHeaders;
        }

        /// <summary>
        /// Builds the engine header for a repair order from RO_Info loaded by the work order key.
        /// The optional time lines are added only when not empty, and the same values go to ACInfo.
        /// For example, TT "1200" and every other time empty give a right block of "DATE:
        /// &lt;date&gt;\r\nTT: 1200".
        /// </summary>
        private string[] GetROInfo_Engine()
        {
            // An unparsable date that is not the placeholder is left as given.
            string strD = strDateToPrint;
            try
            {
                if (strDateToPrint != "____/____/____" && strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            } catch (Exception) {}

            // The title is fixed for repair-order engine labels.
            string[] strHeaders = new string[3]; strHeaders[0] = ""; strHeaders[1] = ""; strHeaders[2] = "Engine Entries";

            RO_Info ro = new RO_Info(dbString, "");
            ro.Load(myOv.PrimaryKey);

            // When the work order number is hidden, the block ends in a line break with nothing
            // after it; the trim below removes it.
            strHeaders[0] =
                "MODEL: " + ro.LogBook_EngineModel + "\r\n" +
                "SN: " + ro.LogBook_EngineSerial + "\r\n" +
                "REG. NO: " + ro.LogBook_AC_RegNumber + "\r\n" +
                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

            strHeaders[1] = "DATE: " + strD;
            if (ro.LogBook_EngineTT != "")
                strHeaders[1] += "\r\nTT: " + ro.LogBook_EngineTT;
            if (ro.LogBook_EngineTSO != "")
                strHeaders[1] += "\r\nTSO: " + ro.LogBook_EngineTSO;
            if (ro.LogBook_EngineCSN != "")
                strHeaders[1] += "\r\nCSN: " + ro.LogBook_EngineCSN;
            if (ro.LogBook_EngineCSO != "")
                strHeaders[1] += "\r\nCSO: " + ro.LogBook_EngineCSO;
            if (ro.LogBook_Aircraft_TSN != "")
                strHeaders[1] += "\r\nA/C TSN: " + ro.LogBook_Aircraft_TSN;

            strHeaders[0] = Formatting.TrimLastCharactersIfExist(strHeaders[0], "\r\n").Replace("\r\n\r\n", "\r\n");
            strHeaders[1] = Formatting.TrimLastCharactersIfExist(strHeaders[1], "\r\n").Replace("\r\n\r\n", "\r\n");


            //Get information to be added to ACInfo table
            this.AddToACInfo("Model", ro.LogBook_EngineModel);
            // ACInfo rows use the same labels as the header text, minus the colon, and follow the
            // same skip-if-empty rule for the optional times.
            this.AddToACInfo("SN", ro.LogBook_EngineSerial);
            this.AddToACInfo("REG. NO", ro.LogBook_AC_RegNumber);
            if (ro.LogBook_EngineTT != "") { this.AddToACInfo("TT", ro.LogBook_EngineTT); }
            if (ro.LogBook_EngineTSO != "") { this.AddToACInfo("TSO", ro.LogBook_EngineTSO); }
            if (ro.LogBook_EngineCSN != "") { this.AddToACInfo("CSN", ro.LogBook_EngineCSN); }
            if (ro.LogBook_EngineCSO != "") { this.AddToACInfo("CSO", ro.LogBook_EngineCSO); }
            if (ro.LogBook_Aircraft_TSN != "") { this.AddToACInfo("A/C TSN", ro.LogBook_Aircraft_TSN); }


            // Releases the RO_Info object once its values are copied into strings.
            ro.DisposeEverything();
            ro = null;
            return strHeaders;
        }

        /// <summary>
        /// Picks one time line. Hobbs wins when in use; otherwise the tach is labelled FLIGHTTIME
        /// when the tach counts flight time, else TACH.
        /// </summary>
        private string ReturnHobbsOrTachLine(Records.Customers.Aircraft_Maintenance myTimes)
        {
            string st = "";
            if (myTimes.Aircraft_Hobbs_Use)
            {
                st = "HOBBS: " + myTimes.Aircraft_Hobbs;
            }
            else if (myTimes.Aircraft_TachIsFlightTime)
            {
                st = "FLIGHTTIME: " + myTimes.Aircraft_Tach;
            }
            else
            {
                st = "TACH: " + myTimes.Aircraft_Tach;
            }
            return st;
        }

        /// <summary>
        /// Same choice as ReturnHobbsOrTachLine, written to ACInfo. The two must stay in step so
        /// the table matches the header text.
        /// </summary>
        private void GetHobbsOrTachLine_ForACTable(Records.Customers.Aircraft_Maintenance myTimes)
        {
            if (myTimes.Aircraft_Hobbs_Use)
            {
                AddToACInfo("HOBBS", myTimes.Aircraft_Hobbs);
            }
            else if (myTimes.Aircraft_TachIsFlightTime)
            {
                AddToACInfo("FLIGHTTIME", myTimes.Aircraft_Tach);
            }
            else
            {
                AddToACInfo("TACH", myTimes.Aircraft_Tach);
            }
        }

        /// <summary>
        /// Builds the airframe header. The left block holds make, model, serial, registration and
        /// the work order line. The right block depends on aircraft and engine type, and ACInfo
        /// gets the same values.
        /// </summary>
        private string[] Headers_Airframe(Records.Customers.Aircraft myAc, Records.Customers.Aircraft_Maintenance myTimes)
        {
            string strD = strDateToPrint;
            try
            {
                // The month-name form is used only when the option is on and the date is neither
                // empty nor the underscore placeholder.
                if (strDateToPrint != "____/____/____" && strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            } catch (Exception) {}

            string[] strHeaders = new string[3]; strHeaders[0] = ""; strHeaders[1] = ""; strHeaders[2] = "Airframe Entries";

            strHeaders[0] = "MAKE: " + myAc.AircraftMake + "\r\n" +
                            "MODEL: " + myAc.AircraftModel + "\r\n" +
                            "S/N: " + myAc.Serial + "\r\n" +
                            "REG. NO: " + myAc.RegistrationNumber + "\r\n" +
                            ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

            //Get information to be added to ACInfo table
            this.AddToACInfo("MAKE", myAc.AircraftMake);
            this.AddToACInfo("MODEL", myAc.AircraftModel);
            this.AddToACInfo("S/N", myAc.Serial);
            // The ACInfo registration comes from the maintenance record, while the header text
            // above uses the aircraft record.
            this.AddToACInfo("REG. NO", myTimes.RegistrationNumber);


            // Helicopter times come from the Aircraft_Maint_Helicopter record (columns actt, rins,
            // hobbs). With no row, or two or fewer columns, the right block stays empty.
            if (myAc.EngineType == "Helicopter")
            {
                DataTable dt = Records.Customers.Aircraft_Maint_Helicopter.LoadRecord(dbString, "", myOv.PrimaryKey, 0);
                if (dt.Rows.Count > 0 && dt.Columns.Count > 2)
                {
                    DataRow dr = dt.Rows[0];

                    strHeaders[1] = "DATE: " + strD + "\r\n";
                    strHeaders[1] += "A/C TT: " + dr["actt"].ToString();
                    AddToACInfo("AC TT", dr["actt"].ToString());

                    // RINS and HOBBS lines are added only when the column is neither DBNull nor
                    // empty.
                    if (dr["rins"] != System.DBNull.Value && dr["rins"].ToString() != "")
                    {
                        strHeaders[1] += "\r\nRINS: " + dr["rins"].ToString();
                        AddToACInfo("RINS", dr["rins"].ToString());
                    }
                    if (dr["hobbs"] != System.DBNull.Value && dr["hobbs"].ToString() != "")
                    {
                        strHeaders[1] += "\r\nHOBBS: " + dr["hobbs"].ToString();
                        AddToACInfo("HOBBS", dr["hobbs"].ToString());
                    }
                }
            }
            else
            {
                // Engine types other than the four listed leave the right block empty and add no
                // time rows.
                switch (myTimes.WorkOrder_EngineType)
                {
                    case "Single":
                    case "Twin":
                        strHeaders[1] = "DATE: " + strD + "\r\n" +
                            "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                            ReturnHobbsOrTachLine(myTimes);
                        // For piston aircraft the landings line is optional; the turbine and jet
                        // branches below always print it.
                        if (myTimes.Airframe_Landings != "")
                        {
                            strHeaders[1] += "\r\nLandings: " + myTimes.Airframe_Landings;
                            AddToACInfo("Landings", myTimes.Airframe_Landings);
                        }

                        AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                        GetHobbsOrTachLine_ForACTable(myTimes);
                        break;
                    case "Turbine":
                    case "Jet":
                        // A location option drops the Hobbs or tach line for turbine and jet
                        // aircraft.
                        if (Config.Options.LogBook_DoNotShowTach_Jet(dbString, myOv.LocationID))
                        {
                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                                "Landings: " + myTimes.Airframe_Landings;
                            AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                            AddToACInfo("Landings", myTimes.Airframe_Landings);
                        }
                        else
                        {
                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                                "Landings: " + myTimes.Airframe_Landings + "\r\n" +
                                ReturnHobbsOrTachLine(myTimes);
                            AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                            AddToACInfo("Landings", myTimes.Airframe_Landings);
                            GetHobbsOrTachLine_ForACTable(myTimes);
                        }
                        break;
                    default:
                        break;
                }
            }
            return strHeaders;
        }

        /// <summary>
        /// Builds the engine header for the engine chosen by strLogBookStatus. The label suffix sd,
        /// such as " (L)" or " (#2)", goes onto the serial, time and TSMOH labels. An engine
        /// designation with no matching case leaves all three strings empty.
        /// </summary>
        private string[] Headers_Engine(Records.Customers.Aircraft myAc, Records.Customers.Aircraft_Maintenance myTimes)
        {
            string strD = strDateToPrint;
            try
            {
                if (strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            } catch (Exception) {}

            string[] strHeaders = new string[3]; strHeaders[0] = "";    strHeaders[1] = "";    strHeaders[2] = "";
            string sd = "";
            // The status is changed below so the switches match plain names. This copy restores it
            // before returning, so GetAllItems still sends the full status.
            string strLogBookStatus_copy = strLogBookStatus;
            bool addedToEnd = false;

            // A status like "Engine - R (And Airframe)" is switched on as "Engine - R", and at the
            // end the title becomes "Log Entries".
            if (strLogBookStatus.IndexOf("Airframe)") != -1) { addedToEnd = true; strLogBookStatus = strLogBookStatus.Replace(" (And Airframe)", ""); }

            // Helicopters take their times from the helicopter maintenance record. Only "#1" and
            // "#2" are handled, and each adds RINS and HOBBS to the left block.
            if (myAc.EngineType == "Helicopter")
            {//need to get all the information from the Aircraft_Maint_Helicopter file
                DataTable dt = Records.Customers.Aircraft_Maint_Helicopter.LoadRecord(dbString, "", myOv.PrimaryKey, 0);
                if (dt.Rows.Count > 0 && dt.Columns.Count > 2)
                {
                    DataRow dr = dt.Rows[0];

                    switch(strLogBookStatus)
                    {
                        case "Engine - #1":
                            sd = " (#1)";
                            strHeaders[2] = "Engine #1 Entries";
                            // With the work order hidden, the conditional supplies nothing, and
                            // the A/C TT line follows the registration directly.
                            strHeaders[0] = "REG. NO: " + myAc.RegistrationNumber + "\r\n" +
                                ((_hideWONumber) ? "" : myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber + "\r\n" ) +
                                "A/C TT: " + dr["actt"].ToString();

                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            AddToACInfo("AC TT", dr["actt"].ToString());
                            if (dr["rins"] != System.DBNull.Value && dr["rins"].ToString() != "")
                            {
                                strHeaders[0] += "\r\nRINS: " + dr["rins"].ToString();
                                AddToACInfo("RINS", dr["rins"].ToString());
                            }
                            if (dr["hobbs"] != System.DBNull.Value && dr["hobbs"].ToString() != "")
                            {
                                strHeaders[0] += "\r\nHOBBS: " + dr["hobbs"].ToString();
                                AddToACInfo("HOBBS", dr["hobbs"].ToString());
                            }

                            strHeaders[1] = "DATE: " + strD;
                            // TTSN and TCSN for engine 1 are added only when present, from columns
                            // eng1_ttsn and eng1_tcsn.
                            if (dr["eng1_ttsn"] != System.DBNull.Value && dr["eng1_ttsn"].ToString() != "")
                            {
                                strHeaders[1] += "\r\nTTSN (#1): " + dr["eng1_ttsn"].ToString();
                                AddToACInfo("TTSN (#1)", dr["eng1_ttsn"].ToString());
                            }
                            if (dr["eng1_tcsn"] != System.DBNull.Value && dr["eng1_tcsn"].ToString() != "")
                            {
                                strHeaders[1] += "\r\nTCSN (#1): " + dr["eng1_tcsn"].ToString();
                                AddToACInfo("TCSN (#1)", dr["eng1_tcsn"].ToString());
                            }
                            break;
                        case "Engine - #2":
                            sd = " (#2)";
                            strHeaders[2] = "Engine #2 Entries";
                            strHeaders[0] = "REG. NO: " + myAc.RegistrationNumber + "\r\n" +
                                ((_hideWONumber) ? "" : myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber + "\r\n") +
                                "A/C TT: " + dr["actt"].ToString();

                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            AddToACInfo("AC TT", dr["actt"].ToString());
                            if (dr["rins"] != System.DBNull.Value && dr["rins"].ToString() != "")
                            {
                                strHeaders[0] += "\r\nRINS: " + dr["rins"].ToString();
                                AddToACInfo("RINS", dr["rins"].ToString());
                            }
                            if (dr["hobbs"] != System.DBNull.Value && dr["hobbs"].ToString() != "")
                            {
                                strHeaders[0] += "\r\nHOBBS: " + dr["hobbs"].ToString();
                                AddToACInfo("HOBBS", dr["hobbs"].ToString());
                            }

                            strHeaders[1] = "DATE: " + strD;
                            // Engine 2 reads columns eng2_ttsn and eng2_tcsn, otherwise the same
                            // as engine 1.
                            if (dr["eng2_ttsn"] != System.DBNull.Value && dr["eng2_ttsn"].ToString() != "")
                            {
                                strHeaders[1] += "\r\nTTSN (#2): " + dr["eng2_ttsn"].ToString();
                                AddToACInfo("TTSN (#2)", dr["eng2_ttsn"].ToString());
                            }
                            if (dr["eng2_tcsn"] != System.DBNull.Value && dr["eng2_tcsn"].ToString() != "")
                            {
                                strHeaders[1] += "\r\nTCSN (#2): " + dr["eng2_tcsn"].ToString();
                                AddToACInfo("TCSN (#2)", dr["eng2_tcsn"].ToString());
                            }
                            break;
                    }
                }
            }
            else
            {// Single or Twin Engine Airplane
                // Piston airplanes use the left/right engine fields: "Engine" and "Engine - L"
                // read the left engine, "Engine - R" the right one.
                if (myTimes.WorkOrder_EngineType == "Single" || myTimes.WorkOrder_EngineType == "Twin")
                {
                    switch (strLogBookStatus)
                    {
                        case "Engine - L":  //Twin Engine Second Page (l)
                        case "Engine":      //Airplane First Page (No Engines Designation)
                            if (strLogBookStatus == "Engine - L")
                            {//Twin Engine Second Page (l)
                                sd = " (L)";
                                strHeaders[2] = "Left Engine Entries";
                            }
                            else
                            {//Airplane First Page (No Engines Designation)
                                strHeaders[2] = "Engine Entries";
                                sd = "";
                            }

                            // On a Cessna whose model contains "337", the engines are front and
                            // back. For example, model "T337G" turns " (L)" or "" into " (F)" and
                            // the title into "Front Engine Entries".
                            if (myAc.AircraftMake.ToLower() == "cessna")
                            {
                                if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                                {
                                    sd = " (F)";
                                    strHeaders[2] = "Front Engine Entries";
                                }
                            }

                            strHeaders[0] = "ENGINE MODEL: " + myTimes.Engine_Left_Model + "\r\n" +
                                "ENGINE S/N" + sd + ": " + myTimes.Engine_Left_SerialNumber + "\r\n" +
                                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                                "ENG TT" + sd + ": " + myTimes.Engine_Left_TT + "\r\n";

                            // The right-hand test reduces to: show TSMOH when the option is on, or
                            // when the value is neither empty nor "0".
                            if (_showTSMOHif0 || (!_showTSMOHif0 && myTimes.Engine_Left_TSMOH != "" && myTimes.Engine_Left_TSMOH != "0"))
                            {
                                strHeaders[1] += "TSMOH" + sd + ": " + myTimes.Engine_Left_TSMOH + "\r\n";
                            }
                            // The Hobbs or tach line goes last, after the optional TSMOH line.
                            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);

                            AddToACInfo("ENGINE MODEL", myTimes.Engine_Left_Model);
                            AddToACInfo("ENGINE S/N" + sd, myTimes.Engine_Left_SerialNumber);
                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                            AddToACInfo("ENG TT" + sd, myTimes.Engine_Left_TT);
                            if (_showTSMOHif0 || (!_showTSMOHif0 
                                && myTimes.Engine_Left_TSMOH != "" && myTimes.Engine_Left_TSMOH != "0"))
                            {
                                AddToACInfo("TSMOH" + sd, myTimes.Engine_Left_TSMOH);
                            }
                        GetHobbsOrTachLine_ForACTable(myTimes);
                        
                            break;
                        // Right engine; on a 337 it becomes the back engine with suffix " (B)".
                        case "Engine - R":
                            sd = " (R)";
                            strHeaders[2] = "Right Engine Entries";
                            if (myAc.AircraftMake.ToLower() == "cessna")
                            {
                                if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                                {
                                    sd = " (B)";
                                    strHeaders[2] = "Back Engine Entries";
                                }
                            }

                            strHeaders[0] = "ENGINE MODEL: " + myTimes.Engine_Right_Model+ "\r\n" +
                                "ENGINE S/N" + sd + ": " + myTimes.Engine_Right_SerialNumber + "\r\n" +
                                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");
                            
                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                                "ENG TT" + sd + ": " + myTimes.Engine_Right_TT + "\r\n";
                            
                            if (_showTSMOHif0 || (!_showTSMOHif0 && myTimes.Engine_Right_TSMOH != "" && myTimes.Engine_Right_TSMOH != "0"))
                            {
                                strHeaders[1] += "TSMOH" + sd + ": " + myTimes.Engine_Right_TSMOH + "\r\n";
                            }
                            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                       
                            AddToACInfo("ENGINE MODEL", myTimes.Engine_Right_Model);
                            AddToACInfo("ENGINE S/N" + sd, myTimes.Engine_Right_SerialNumber);
                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                            AddToACInfo("ENG TT" + sd, myTimes.Engine_Right_TT);
                            if (_showTSMOHif0 || (!_showTSMOHif0 && myTimes.Engine_Right_TSMOH != "" && myTimes.Engine_Right_TSMOH != "0"))
                            {
                                AddToACInfo("TSMOH" + sd, myTimes.Engine_Right_TSMOH);
                            }
                            GetHobbsOrTachLine_ForACTable(myTimes);
                            break;
                    }
                }
                else//Engine - Airframe Engines 1, 2 and/or 3 pages
                {
                    // Any other engine type (turbine, jet) uses the numbered Engine1/2/3 fields,
                    // including cycle counts (TC). "Engine" is treated as engine #1.
                    switch(strLogBookStatus)
                    {
                        case "Engine - #1":
                        case "Engine":      //1st page for airframes (no specific numbers)
                            if (strLogBookStatus == "Engine - #1")
                            {
                                sd = " (#1)";
                                strHeaders[2] = "Engine #1 Entries";
                            }
                            else
                            {
                                sd = "";
                                strHeaders[2] = "Engine Entries";
                            }
                            if (myAc.AircraftMake.ToLower() == "cessna")
                            {
                                if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                                {
                                    sd = " (F)";
                                    strHeaders[2] = "Front Engine Entries";
                                }
                            }
                            strHeaders[0] = "ENGINE MODEL" + sd + ": " + myTimes.Engine1_Model + "\r\n" +
                                "ENGINE S/N" + sd + ": " + myTimes.Engine1_Serial + "\r\n" +
                                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                            AddToACInfo("ENGINE MODEL", myTimes.Engine1_Model);
                            AddToACInfo("ENGINE S/N" + sd , myTimes.Engine1_Serial);
                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);

                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "Airframe TT: " + myTimes.Airframe_TT + "\r\n" +
                                "ENG TT" + sd + ": " + myTimes.Engine1_TT + "\r\n" +
                                "ENG TC" + sd + ": " + myTimes.Engine1_TC + "\r\n";

                            AddToACInfo("Airframe TT", myTimes.Airframe_TT);
                            AddToACInfo("ENG TT" + sd, myTimes.Engine1_TT);
                            AddToACInfo("ENG TC" + sd, myTimes.Engine1_TC);

                            // TC2, TSO and TCSO lines appear only when they are neither empty nor
                            // "0", and each is added to ACInfo only in that case.
                            if (myTimes.Engine1_TC2 != "" && myTimes.Engine1_TC2 != "0")
                            {
                                strHeaders[1] += "ENG TC2" + sd + ": " + myTimes.Engine1_TC2 + "\r\n";
                                AddToACInfo("ENG TC2" + sd, myTimes.Engine1_TC2);
                            }
                            if (myTimes.Engine1_TSO != "" && myTimes.Engine1_TSO != "0")
                            {
                                strHeaders[1] += "ENG TSO" + sd + ": " + myTimes.Engine1_TSO + "\r\n";
                                AddToACInfo("ENG TSO" + sd, myTimes.Engine1_TSO);
                            }
                            if (myTimes.Engine1_TCSO != "" && myTimes.Engine1_TCSO != "0")
                            {
                                strHeaders[1] += "ENG TCSO" + sd + ": " + myTimes.Engine1_TCSO + "\r\n";
                                AddToACInfo("ENG TCSO" + sd, myTimes.Engine1_TCSO);
                            }
                           
                            // With the jet option set, leaving the case here skips the tach line
                            // and its ACInfo row.
                            if (Config.Options.LogBook_DoNotShowTach_Jet(dbString,myOv.LocationID))
                                break;

                            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                            GetHobbsOrTachLine_ForACTable(myTimes);
                            break;
                        case "Engine - #2":
                            strHeaders[2] = "Engine #2 Entries";
                            sd = " (#2)";
                            if (myAc.AircraftMake.ToLower() == "cessna")
                            {
                                if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                                {
                                    sd = " (B)";
                                    strHeaders[2] = "Back Engine Entries";
                                }
                            }
                            strHeaders[0] = "ENGINE MODEL" + sd + ": " + myTimes.Engine2_Model + "\r\n" +
                                "ENGINE S/N" + sd + ": " + myTimes.Engine2_Serial + "\r\n" +
                                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                            AddToACInfo("ENGINE MODEL" + sd, myTimes.Engine2_Model);
                            AddToACInfo("ENGINE S/N" + sd, myTimes.Engine2_Serial);
                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "Airframe TT: " + myTimes.Airframe_TT + "\r\n" +
                                "ENG TT" + sd + ": " + myTimes.Engine2_TT + "\r\n" +
                                "ENG TC" + sd + ": " + myTimes.Engine2_TC + "\r\n";

                            AddToACInfo("Airframe TT", myTimes.Airframe_TT);
                            AddToACInfo("ENG TT" + sd, myTimes.Engine2_TT);
                            AddToACInfo("ENG TC" + sd, myTimes.Engine2_TC);

                            if (myTimes.Engine2_TC2 != "" && myTimes.Engine2_TC2 != "0")
                            {
                                strHeaders[1] += "ENG TC2" + sd + ": " + myTimes.Engine2_TC2 + "\r\n";
                                AddToACInfo("ENG TC2" + sd, myTimes.Engine2_TC2);
                            }
                            if (myTimes.Engine2_TSO != "" && myTimes.Engine2_TSO != "0")
                            {
                                strHeaders[1] += "ENG TSO" + sd + ": " + myTimes.Engine2_TSO + "\r\n";
                                AddToACInfo("ENG TSO" + sd, myTimes.Engine2_TSO);
                            }
                            if (myTimes.Engine2_TCSO != "" && myTimes.Engine2_TCSO != "0")
                            {
                                strHeaders[1] += "ENG TCSO" + sd + ": " + myTimes.Engine2_TCSO + "\r\n";
                                AddToACInfo("ENG TCSO" + sd, myTimes.Engine2_TCSO);
                            }

                            if (Config.Options.LogBook_DoNotShowTach_Jet(dbString, myOv.LocationID))
                                break;

                            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                            GetHobbsOrTachLine_ForACTable(myTimes);
                            break;
                        // Engine #3 has no 337 relabelling, and its labels hard-code "(#3)" while
                        // sd stays empty.
                        case "Engine - #3":
                            strHeaders[2] = "Engine #3 Entries";
                           
                            strHeaders[0] = "ENGINE MODEL (#3): " + myTimes.Engine3_Model + "\r\n" +
                                "ENGINE S/N (#3): " + myTimes.Engine3_Serial + "\r\n" +
                                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                            AddToACInfo("ENGINE MODEL (#3)", myTimes.Engine3_Model);
                            AddToACInfo("ENGINE S/N (#3)" + sd, myTimes.Engine3_Serial);
                            AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                            strHeaders[1] = "DATE: " + strD + "\r\n" +
                                "Airframe TT: " + myTimes.Airframe_TT + "\r\n" +
                                "ENG TT (#3): " + myTimes.Engine3_TT + "\r\n" +
                                "ENG TC (#3): " + myTimes.Engine3_TC + "\r\n";

                            AddToACInfo("Airframe TT", myTimes.Airframe_TT);
                            AddToACInfo("ENG TT (#3)" + sd, myTimes.Engine3_TT);
                            AddToACInfo("ENG TC (#3)" + sd, myTimes.Engine3_TC);

                            if (myTimes.Engine3_TC2 != "" && myTimes.Engine3_TC2 != "0")
                            {
                                strHeaders[1] += "ENG TC2" + sd + ": " + myTimes.Engine3_TC2 + "\r\n";
                                AddToACInfo("ENG TC2" + sd, myTimes.Engine3_TC2);
                            }
                            if (myTimes.Engine3_TSO != "" && myTimes.Engine3_TSO != "0")
                            {
                                strHeaders[1] += "ENG TSO (#3): " + myTimes.Engine3_TSO + "\r\n";
                                AddToACInfo("ENG TSO (#3)", myTimes.Engine3_TSO);
                            }
                            if (myTimes.Engine3_TCSO != "" && myTimes.Engine3_TCSO != "0")
                            {
                                strHeaders[1] += "ENG TCSO (#3): " + myTimes.Engine3_TCSO + "\r\n";
                                AddToACInfo("ENG TCSO (#3)", myTimes.Engine3_TCSO);
                            }

                            if (Config.Options.LogBook_DoNotShowTach_Jet(dbString, myOv.LocationID))
                                break;

                            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                            GetHobbsOrTachLine_ForACTable(myTimes);
                            break;
                        
                    }
                }
            }
            // Restores the full status, including any " (And Airframe)" suffix, for GetAllItems.
            strLogBookStatus = strLogBookStatus_copy;
            // A combined engine-and-airframe book gets the generic title in place of the
            // engine-specific one.
            if (addedToEnd) { strHeaders[2] = "Log Entries"; }

            return strHeaders;
        }

        /// <summary>
        /// Builds the propeller header. "Prop", "Prop - L" and "Prop - #1" read the left prop
        /// fields; "Prop - R" and "Prop - #2" read the right prop fields. Any other status leaves
        /// all three strings empty.
        /// </summary>
        private string[] Headers_Prop(Records.Customers.Aircraft myAc, Records.Customers.Aircraft_Maintenance myTimes)
        {

            string strD = strDateToPrint;
            try
            {
                if (strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            }
            catch (Exception) { }
            string[] strHeaders = new string[3];
            string sd = "";
            
            strHeaders[0] = "";
            strHeaders[1] = "";
            strHeaders[2] = "";
            string strLogBookStatus_copy = strLogBookStatus;
            bool addedToEnd = false;

            // As in Headers_Engine, the " (And Airframe)" suffix is removed for matching, restored
            // at the end, and turns the title into "Log Entries".
            if (strLogBookStatus.IndexOf("Airframe)") != -1) { addedToEnd = true; strLogBookStatus = strLogBookStatus.Replace(" (And Airframe)", ""); }
            

            switch (strLogBookStatus)
            {
                case "Prop - L":   //Twin Engine Second Page (l)
                case "Prop - #1":  //Engine Airplanes
                case "Prop":       //First page for Airplane (no prop numbers specified)
                
                    if (strLogBookStatus == "Prop - L") { sd = " (L)"; strHeaders[2] = "Left Prop Entries"; }
                    else
                    {
                        if (strLogBookStatus == "Prop - #1")
                        {
                            sd = " (#1)";
                            strHeaders[2] = "Prop #1 Entries";
                        }
                        else
                        {
                            sd = "";
                            strHeaders[2] = "Prop Entries";
                        }
                    }
                    // A Cessna model containing "337" relabels the first prop as front (" (F)")
                    // and the second as back (" (B)").
                    if (myAc.AircraftMake.ToLower() == "cessna")
                    {
                        if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                        {
                            sd = " (F)"; strHeaders[2] = "Front Prop Entries";
                        }
                    }
                    strHeaders[0] = "PROP MODEL" + sd + ": " + myTimes.Prop_Left_Model + "\r\n" +
                        "PROP S/N" + sd + ": " + myTimes.Prop_Left_Serial + "\r\n" +
                        "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                        ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                    AddToACInfo("PROP MODEL", myTimes.Prop_Left_Model);
                    AddToACInfo("PROP S/N", myTimes.Prop_Left_Serial);
                    AddToACInfo("REG. NO", myTimes.RegistrationNumber);

                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                        "PROP TT" + sd + ": " + myTimes.Prop_Left_TT + "\r\n";

                    AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                    AddToACInfo("PROP TT" + sd, myTimes.Prop_Left_TT);

                    // && binds tighter than ||. TSPOH shows when the option is on, or when the
                    // value is neither empty nor "0".
                    if (_showTSPOHif0 || myTimes.Prop_Left_TSPOH != "" && myTimes.Prop_Left_TSPOH != "0")
                    {
                        strHeaders[1] += "TSPOH" + sd + ": " + myTimes.Prop_Left_TSPOH + "\r\n";
                        AddToACInfo("TSPOH " + sd, myTimes.Prop_Left_TSPOH);
                    }

                    // Piston aircraft always get the Hobbs or tach line. Other engine types get it
                    // unless the jet option hides it.
                    if (myTimes.WorkOrder_EngineType == "Single" || myTimes.WorkOrder_EngineType == "Twin" ||
                        !Config.Options.LogBook_DoNotShowTach_Jet(dbString, myOv.LocationID))
                    {
                        strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                        GetHobbsOrTachLine_ForACTable(myTimes);
                    }
                    break;
                case "Prop - R":
                case "Prop - #2":
                    if (strLogBookStatus == "Prop - R") { sd = " (R)"; strHeaders[2] = "Right Prop Entries"; }
                    else { sd = " (#2)";  strHeaders[2] = "Prop #2 Entries"; }
                    if (myAc.AircraftMake.ToLower() == "cessna")
                    {
                        if (myAc.AircraftModel == "337" || myAc.AircraftModel.ToLower().IndexOf("337") != -1)
                        {
                            sd = " (B)"; strHeaders[2] = "Back Prop Entries";
                        }
                    }
                    strHeaders[0] = "PROP MODEL" + sd + ": " + myTimes.Prop_Right_Model + "\r\n" +
                        "PROP S/N" + sd + ": " + myTimes.Prop_Right_Serial + "\r\n" +
                        "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                        ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

                    AddToACInfo("PROP MODEL" + sd, myTimes.Prop_Right_Model);
                    AddToACInfo("PROP S/N" + sd, myTimes.Prop_Right_Serial);
                    AddToACInfo("REG. NO", myTimes.RegistrationNumber);
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                        "PROP TT" + sd + ": " + myTimes.Prop_Right_TT + "\r\n";

                    AddToACInfo("A/C TSN", myTimes.Aircraft_TT);
                    AddToACInfo("PROP TT" + sd, myTimes.Prop_Right_TT);
                    if (_showTSPOHif0 || myTimes.Prop_Right_TSPOH != "" && myTimes.Prop_Right_TSPOH != "0")
                    {
                        strHeaders[1] += "TSPOH" + sd + ": " + myTimes.Prop_Right_TSPOH + "\r\n";
                        AddToACInfo("TSPOH " + sd, myTimes.Prop_Right_TSPOH);
                    }

                    if (myTimes.WorkOrder_EngineType == "Single" || myTimes.WorkOrder_EngineType == "Twin" ||
                        !Config.Options.LogBook_DoNotShowTach_Jet(dbString, myOv.LocationID))
                    {
                        strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
                        GetHobbsOrTachLine_ForACTable(myTimes);
                    }
                    break;
            }
            strLogBookStatus = strLogBookStatus_copy;
            if (addedToEnd) { strHeaders[2] = "Log Entries"; }

            return strHeaders;
        }

        /// <summary>
        /// Builds the APU header. TSO and TCSO appear only when neither empty nor "0"; TC, TSN and
        /// the Hobbs or tach line always appear. Each value shown is also added to ACInfo.
        /// </summary>
        private string[] Headers_APU(Records.Customers.Aircraft myAc, Records.Customers.Aircraft_Maintenance myTimes)
        {
            string strD = strDateToPrint;
            try
            {
                if (strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            }
            catch (Exception) { }

            string[] strHeaders = new string[3]; strHeaders[0] = ""; strHeaders[1] = ""; strHeaders[2] = "APU Entries";

            strHeaders[0] = "APU MAKE: " + myTimes.APU_Make + "\r\n" +
                "APU MODEL: " + myTimes.APU_Model + "\r\n" +
                "APU S/N: " + myTimes.APU_Serial + "\r\n" +
                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

            AddToACInfo("APU MAKE", myTimes.APU_Make);
            AddToACInfo("APU MODEL", myTimes.APU_Model);
            AddToACInfo("APU S/N", myTimes.APU_Serial);
            AddToACInfo("REG. NO", myTimes.RegistrationNumber);

            strHeaders[1] = "DATE: " + strD + "\r\n";

            if (myTimes.APU_TSO != "" && myTimes.APU_TSO != "0")
            {
                strHeaders[1] += "APU TSO: " + myTimes.APU_TSO + "\r\n";
                AddToACInfo("APU TSO", myTimes.APU_TSO);
            }
            strHeaders[1] += "APU TC: " + myTimes.APU_TC + "\r\n";
            AddToACInfo("APU TC", myTimes.APU_TC);
            if (myTimes.APU_TCSO != "" && myTimes.APU_TCSO != "0")
            {
                strHeaders[1] += "APU TCSO: " + myTimes.APU_TCSO + "\r\n";
                AddToACInfo("APU TCSO", myTimes.APU_TCSO);
            }
            strHeaders[1] += "APU TSN: " + myTimes.APU_TSN + "\r\n";
            AddToACInfo("APU TSN", myTimes.APU_TSN);
            strHeaders[1] += ReturnHobbsOrTachLine(myTimes);
            GetHobbsOrTachLine_ForACTable(myTimes);

            return strHeaders;
        }

        /// <summary>
        /// Builds headers for the certification log codes. The left block is the aircraft's make,
        /// model, serial, registration and work order, except the propeller logs, which replace it
        /// with prop details. Unlike the other builders, it adds no ACInfo rows.
        /// </summary>
        private string[] Headers_Australia(Records.Customers.Aircraft myAc, Records.Customers.Aircraft_Maintenance myTimes, string logBookCategory)
        {
            string s = "";

            string strD = strDateToPrint;
            try
            {
                if (strDateToPrint != "" && Config.Options_All.UseMonthNameWhenPossible(dbString))
                {
                    DateTime ddt = DateTime.Parse(strDateToPrint);
                    strD = ddt.ToString("dd MMMM, yyyy");
                }
            }
            catch (Exception) { }

            // A code with no matching case returns the aircraft left block with an empty right
            // block and a null title.
            string[] strHeaders = new string[3];
            strHeaders[0] = "MAKE: " + myAc.AircraftMake + "\r\n" +
                "MODEL: " + myAc.AircraftModel + "\r\n" +
                "S/N: " + myAc.Serial + "\r\n" +
                "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");

            strHeaders[1] = "";

            switch (logBookCategory)
            {
                #region Airframe Logbook
                case "AMCL":
                case "NRADSIMCLA":
                    strHeaders[2] = "";
                    // Two codes share this body, and the substring test tells them apart: "AMCL"
                    // gives the maintenance log title, "NRADSIMCLA" the non-recurring airframe
                    // title.
                    if (logBookCategory.IndexOf("AMCL") != -1)
                    { strHeaders[2] = "Aircraft Maintenance Certification Log"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (AIRFRAME)"; }

                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                        ReturnHobbsOrTachLine(myTimes) + "\r\n" +
                        "Airswitch: " + myTimes.Aircraft_Airswitch;

                    // Turbine and jet aircraft add a landings line after Airswitch.
                    if (myTimes.WorkOrder_EngineType == "Turbine" || myTimes.WorkOrder_EngineType == "Jet")
                        strHeaders[1] += "\r\nLandings: " + myTimes.Airframe_Landings;
                    break;
                #endregion
                #region Avionics Logbook
                case "ARMCL":
                    strHeaders[2] = "Aircraft Radio Maintenance Certification Log";

                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "A/C TSN: " + myTimes.Aircraft_TT + "\r\n" +
                        ReturnHobbsOrTachLine(myTimes) + "\r\n" +
                        "Airswitch: " + myTimes.Aircraft_Airswitch;

                    if (myTimes.WorkOrder_EngineType == "Turbine" || myTimes.WorkOrder_EngineType == "Jet")
                        strHeaders[1] += "\r\nLandings: " + myTimes.Airframe_Landings;
                    break;
                #endregion
                #region Engine Logbooks
                case "EMCL":
                case "NRADSIMCLE": 
                    // "EMCL" gives the engine maintenance title, otherwise the non-recurring
                    // engine title. The fields come from Engine1 with no label suffix.
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE)"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT: " + myTimes.Engine1_TT + "\r\n" +
                        "ENG TC: " + myTimes.Engine1_TC + "\r\n";

                    // TSO and TCSO are optional; each line is skipped when empty or "0".
                    if (myTimes.Engine1_TSO != "" && myTimes.Engine1_TSO != "0")
                    { strHeaders[1] += "ENG TSO: " + myTimes.Engine1_TSO + "\r\n"; }

                    if (myTimes.Engine1_TCSO != "" && myTimes.Engine1_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO: " + myTimes.Engine1_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                // Left and #1 variants read Engine1; right and #2 variants read Engine2; #3 reads
                // Engine3. Only the labels and titles differ.
                case "EMCL - L":
                case "NRADSIMCLE - L":
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log - L"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE) - L"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT (L): " + myTimes.Engine1_TT + "\r\n" +
                        "ENG TC (L): " + myTimes.Engine1_TC + "\r\n";

                    if (myTimes.Engine1_TSO != "" && myTimes.Engine1_TSO != "0")
                    { strHeaders[1] += "ENG TSO (L): " + myTimes.Engine1_TSO + "\r\n"; }

                    if (myTimes.Engine1_TCSO != "" && myTimes.Engine1_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO (L): " + myTimes.Engine1_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                case "EMCL - R":
                case "NRADSIMCLE - R":
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log - R"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE) - R"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT (R): " + myTimes.Engine2_TT + "\r\n" +
                        "ENG TC (R): " + myTimes.Engine2_TC + "\r\n";

                    if (myTimes.Engine2_TSO != "" && myTimes.Engine2_TSO != "0")
                    { strHeaders[1] += "ENG TSO (R): " + myTimes.Engine2_TSO + "\r\n"; }

                    if (myTimes.Engine2_TCSO != "" && myTimes.Engine2_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO (R): " + myTimes.Engine2_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                case "EMCL - #1":
                case "NRADSIMCLE - #1":
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log - #1"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE) - #1"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT (#1): " + myTimes.Engine1_TT + "\r\n" +
                        "ENG TC (#1): " + myTimes.Engine1_TC + "\r\n";

                    if (myTimes.Engine1_TSO != "" && myTimes.Engine1_TSO != "0")
                    { strHeaders[1] += "ENG TSO (#1): " + myTimes.Engine1_TSO + "\r\n"; }

                    if (myTimes.Engine1_TCSO != "" && myTimes.Engine1_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO (#1): " + myTimes.Engine1_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                case "EMCL - #2":
                case "NRADSIMCLE - #2":
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log - #2"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE) - #2"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT (#2): " + myTimes.Engine2_TT + "\r\n" +
                        "ENG TC (#2): " + myTimes.Engine2_TC + "\r\n";

                    if (myTimes.Engine2_TSO != "" && myTimes.Engine2_TSO != "0")
                    { strHeaders[1] += "ENG TSO (#2): " + myTimes.Engine2_TSO + "\r\n"; }

                    if (myTimes.Engine2_TCSO != "" && myTimes.Engine2_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO (#2): " + myTimes.Engine2_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                case "EMCL - #3":
                case "NRADSIMCLE - #3":
                    if (logBookCategory.IndexOf("EMCL") != -1)
                    { strHeaders[2] = "Engine Maintenance Certification Log - #3"; }
                    else
                    { strHeaders[2] = "Non-recurring AD, Special Inspection and Modification Certification Log (ENGINE) - #3"; }
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                        "ENG TT (#3): " + myTimes.Engine3_TT + "\r\n" +
                        "ENG TC (#3): " + myTimes.Engine3_TC + "\r\n";

                    if (myTimes.Engine3_TSO != "" && myTimes.Engine3_TSO != "0")
                    { strHeaders[1] += "ENG TSO (#3): " + myTimes.Engine3_TSO + "\r\n"; }

                    if (myTimes.Engine3_TCSO != "" && myTimes.Engine3_TCSO != "0")
                    { strHeaders[1] += "ENG TCSO (#3): " + myTimes.Engine3_TCSO + "\r\n"; }

                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                #endregion
                #region Propeller Logbooks
                case "PMCL - L":
                case "PMCL - #1":
                case "PMCL":
                    // These tests read strLogBookStatus, which is the same value GetAircraftInfo
                    // passes in as logBookCategory.
                    if (strLogBookStatus == "PMCL - L") { s = " (L)"; strHeaders[2] = "Propeller Maintenance Certification Log - L"; }
                    else
                    {
                        if (strLogBookStatus == "PMCL - #1")
                        {
                            s = " (#1)";
                            strHeaders[2] = "Propeller Maintenance Certification Log - #1";
                        }
                        else
                        {
                            s = "";
                            strHeaders[2] = "Propeller Maintenance Certification Log";
                        }
                    }
                    // Prop logs replace the aircraft left block with prop model, serial,
                    // registration and work order.
                    strHeaders[0] = "PROP MODEL" + s + ": " + myTimes.Prop_Left_Model + "\r\n" +
                    "PROP S/N" + s + ": " + myTimes.Prop_Left_Serial + "\r\n" +
                    "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                    ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                    "PROP TT" + s + ": " + myTimes.Prop_Left_TT + "\r\n";

                    // TSPOH uses the same option-or-nonzero rule as Headers_Prop.
                    if (_showTSPOHif0 || myTimes.Prop_Left_TSPOH != "" && myTimes.Prop_Left_TSPOH != "0")
                    { strHeaders[1] += "TSPOH" + s + ": " + myTimes.Prop_Left_TSPOH + "\r\n"; }
                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                case "PMCL - R":
                case "PMCL - #2":
                    if (strLogBookStatus == "PMCL - R") { s = " (R)"; strHeaders[2] = "Propeller Maintenance Certification Log - R"; }
                    else { s = " (#2)"; strHeaders[2] = "Propeller Maintenance Certification Log - #2"; }
                    strHeaders[0] = "PROP MODEL" + s + ": " + myTimes.Prop_Right_Model + "\r\n" +
                    "PROP S/N" + s + ": " + myTimes.Prop_Right_Serial + "\r\n" +
                    "REG. NO: " + myTimes.RegistrationNumber + "\r\n" +
                    ((!_hideWONumber) ? myOv.Wording_WO_or_RO.ToUpper() + ": " + myOv.WorkOrderNumber : "");
                    strHeaders[1] = "DATE: " + strD + "\r\n" +
                    "PROP TT" + s + ": " + myTimes.Prop_Right_TT + "\r\n";

                    if (_showTSPOHif0 || myTimes.Prop_Right_TSPOH != "" && myTimes.Prop_Right_TSPOH != "0")
                    { strHeaders[1] += "TSPOH" + s + ": " + myTimes.Prop_Right_TSPOH + "\r\n"; }
                    strHeaders[1] += ReturnHobbsOrTachLine(myTimes) + "\r\n";
                    strHeaders[1] += "Airswitch: " + myTimes.Aircraft_Airswitch;
                    break;
                #endregion
                default:
                    break;
            }

            return strHeaders;
        }

        /// <summary>
        /// Fills the single General_Info row, then loads and combines the items. The header builder
        /// runs first because it also fills dtAC. The row must be added before GetAllItems and the
        /// writes to Rows[0] that follow.
        /// </summary>
        private void SetInfo(bool GetFinalSignoff)
        {
            DataRow dr = dsT.Tables["General_Info"].NewRow();

            //create header fields for Top Of Page (dr[0]) and Under Title (dr[1])
            string[] strHeaders;
            // Motorcycle is checked before the repair-order engine, and the aircraft builder is
            // the fallback.
            if (IsMotorcycle == true)
            {
                strHeaders = GetMotorcycleInfo();
            }
            else if (bIsROEngine == true)
            {
                strHeaders = GetROInfo_Engine();
            }
            else
            {
                strHeaders = GetAircraftInfo();
            }

            // Index 0 goes to the top of the page, index 1 under the title, and index 2 is the log
            // book title.
            dr["ACInfo_Left"] = strHeaders[0];
            dr["ACInfo_Right"] = strHeaders[1];
            dr["LogBookType"] = strHeaders[2];

            dr["company_name"] = myOv.CompanyName;
            dr["loc_id"] = myOv.LocationID;

            //Add statement
            string statement;
            if (bUseStatement == true)
            {
                // The statement text is looked up by name for the location, then its markup is
                // translated with the company, work order, registration and a date.
                statement = Config.LogBook_Statements.GetActualStatement(dbString, myOv.LocationID, strStatementName);

                // Date for the markup: today, replaced by the completion date when set, then by
                // the print date unless it is empty or the underscore placeholder.
                String get_local_date = DateTime.Now.ToShortDateString();
                if (myOv.Date_Completed != "")
                    get_local_date = myOv.Date_Completed;
                if (strDateToPrint != "" && strDateToPrint.Substring(0, 1) != "_")
                    get_local_date = strDateToPrint;
                // ForceCompanyOverride changes only the company name passed to the markup; every
                // other argument is the same in both calls.
                if (bForceCompanyName)
                {
                    dr["Statement"] = LanraRel.Config.Instructions.AfterMarkupTranslation(dbString, intLocType,
                        myOv.LocationID, this.sForceCompanyName, statement, myOv.WorkOrderNumber,
                        myOv.RegNumber, "", myOv.Is_RepairOrder, myOv.Is_Quote, get_local_date);
                }
                else
                {
                    dr["Statement"] = LanraRel.Config.Instructions.AfterMarkupTranslation(dbString, intLocType, 
                        myOv.LocationID, myOv.CompanyName, statement, myOv.WorkOrderNumber,
                        myOv.RegNumber, "", myOv.Is_RepairOrder, myOv.Is_Quote, get_local_date);
                }
            }
            else
            {
                dr["Statement"] = "";
            }

            //if the statement says [*Make*], [*Model*] or [*Year*], this next bit goes and gets
            //  that aircraft and inserts the correct information into the statement.
            if (dr["Statement"].ToString().IndexOf("[*Make*]") != -1 
                || dr["Statement"].ToString().IndexOf("[*Model*]") != -1
                || dr["Statement"].ToString().IndexOf("[*Year*]") != -1)
            {
                Records.Customers.Aircraft ac = new Records.Customers.Aircraft(dbString, "");
                ac.Load(myOv.RegNumber);
                // When no aircraft is found, the [*Make*], [*Model*] and [*Year*] tokens stay in
                // the statement text.
                if (ac.DidFindRecord == true)
                {
                    dr["Statement"] = dr["Statement"].ToString().Replace("[*Make*]", ac.AircraftMake).Replace("[*Model*]", ac.AircraftModel)
                        .Replace("[*Year*]",ac.AircraftYear);
                }
                ac.DisposeEverything(); ac = null;
            }

            // Display_Date is empty for an empty date or one starting with "_". With the
            // month-name option it becomes "dd MMMM, yyyy" when it parses, and otherwise the text
            // is kept as given.
            dr["Display_Date"] = ""; 
            if (strDateToPrint != "")
            {
                if (strDateToPrint.Substring(0, 1) == "_")
                {
                    dr["Display_Date"] = "";
                }
                else
                {
                    if (Config.Options_All.UseMonthNameWhenPossible(dbString))
                    {
                        DateTime ddt;
                        if (DateTime.TryParse(strDateToPrint, out ddt)) { dr["Display_Date"] = ddt.ToString("dd MMMM, yyyy"); }
                        else { dr["Display_Date"] = strDateToPrint; }
                    }
                    else { dr["Display_Date"] = strDateToPrint; }
                }
            }

            // WorkOrder_WordsAndNum joins the wording and number, for example "RO: 1042"; all
            // three columns are emptied when the number is hidden.
            dr["WorkOrder_Wording"] = myOv.Wording_WO_or_RO;
            dr["WorkOrder_Number"] = myOv.WorkOrderNumber;
            dr["WorkOrder_WordsAndNum"] = myOv.Wording_WO_or_RO + ": " + myOv.WorkOrderNumber;

            // Defaults to true. Only the RepairStation footer with a number found clears it, so
            // the report can tell whether a number was printed.
            dr["NoRepairStationNumber"] = true;
            if (_hideWONumber)
            {
                dr["WorkOrder_Wording"] = "";
                dr["WorkOrder_Number"] = "";
                dr["WorkOrder_WordsAndNum"] = "";
            }

            dr["InfoUnderSignature"] = "";
            if (strFooterTech != "")
            {
                string s = "";
                // A&P and IA both get the number from GetIAorAMPNumber; only the label differs,
                // and IA becomes "License" when that option is on.
                switch (fOptions)
                {
                    case LogBookFooterOptions.Custom:
                        dr["InfoUnderSignature"] = strFooterTech;
                        break;
                    case LogBookFooterOptions.A_n_P_Number:
                        dr["InfoUnderSignature"] = strFooterTech + ", A&P: " + LanraRel.Config.Users.GetIAorAMPNumber(dbString, strFooterTech);
                        break;
                    case LogBookFooterOptions.IA_Number:
                        if (_renameIAToLicense)
                        {
                            dr["InfoUnderSignature"] = strFooterTech + ", License: " + LanraRel.Config.Users.GetIAorAMPNumber(dbString, strFooterTech);
                        }
                        else
                        {
                            dr["InfoUnderSignature"] = strFooterTech + ", IA: " + LanraRel.Config.Users.GetIAorAMPNumber(dbString, strFooterTech);
                        }
                        break;
                    case LogBookFooterOptions.AirCarrier:
                        // With no certificate number, this footer is empty, and the technician
                        // name is left out as well.
                        if (_OtherCertNumber != "")
                        {
                            s = "Air Carrier Certificate No. " + _OtherCertNumber;
                            s = Formatting.AddLineToString(strFooterTech, s);
                        }
                        dr["InfoUnderSignature"] = s;
                        break;
                    case LogBookFooterOptions.RepairStation:
                        // The repair station number is looked up for the overview's company. The
                        // technician name is always kept, and the certificate line is added under
                        // it only when a number exists.
                        s = LanraRel.Config.CompanyInfo.GetRSNNumberForCompany(dbString, myOv.CompanyName, intLocType, myOv.LocationID);
                        if (s != "")
                        {
                            s = "Certified Repair Station No. " + s;
                            dr["NoRepairStationNumber"] = false;
                        }
                        s = Formatting.AddLineToString(strFooterTech, s);
                        dr["InfoUnderSignature"] = s;
                        break;
                }
            }

            dsT.Tables["General_Info"].Rows.Add(dr);
            // GetAllItems adds the Items table that CombineAllItems and GetListOfTechsForItems
            // then read.
            GetAllItems(GetFinalSignoff);

            dsT.Tables["General_Info"].Rows[0]["AllItems"] = CombineAllItems();
            GetListOfTechsForItems();
        }

        /// <summary>
        /// Replaces the items with a table the caller has changed, then rebuilds AllItems and the
        /// technician list. It expects the Items table at index 1 and the new table to be named
        /// "Items", since both helpers find it by name.
        /// </summary>
        public void RecombineItems(DataTable dt)
        {
            dsT.Tables.RemoveAt(1);
            dsT.Tables.Add(dt);
            dsT.Tables["General_Info"].Rows[0]["AllItems"] = CombineAllItems();
            GetListOfTechsForItems();
        }

        /// <summary>
        /// Asks WO_LogBook_GetTechs for the technician text covering the listed items. The XML is
        /// one "&lt;Items&gt;&lt;item&gt;n&lt;/item&gt;&lt;/Items&gt;" fragment per item, built
        /// from column 0. For example, items 1 and 2 give two such fragments back to back, and no
        /// items give an empty string.
        /// </summary>
        private void GetListOfTechsForItems()
        {
            dsT.Tables["General_Info"].Rows[0]["ListTechnicians_Show"] = _listTechs;            

            string xmldata = "";
            for (int i = 0; i < dsT.Tables["Items"].Rows.Count; i++)
            {
                xmldata += "<Items><item>" + dsT.Tables["Items"].Rows[i][0].ToString() + "</item></Items>";
            }

            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@wo_id", SqlDbType.BigInt);
            cmd.Parameters.Add("@xml_data", SqlDbType.Xml, -1);
            cmd.Parameters["@wo_id"].Value = myOv.PrimaryKey;
            cmd.Parameters["@xml_data"].Value = xmldata;

            string text = AccessSP.String_SP(dbString, "WO_LogBook_GetTechs", cmd);
            cmd.Dispose(); cmd = null;

            dsT.Tables["General_Info"].Rows[0]["ListTechnicians"] = text; 
        }

        /// <summary>
        /// Joins the Items rows into one string for the AllItems column, using the location's
        /// separator. A separator containing the two characters backslash-n puts each item on its
        /// own line; otherwise items are joined inline with the separator. Item numbers are written
        /// as "(n) " when Show_Item_Numbers is set.
        /// </summary>
        private string CombineAllItems()
        {
            string specSeparator = "";
            Config.LogBook lb = new Config.LogBook(dbString);
            lb.Load(myOv.LocationID);
            specSeparator = lb.LogBook_SeparatorCharacters;
            // An empty configured separator falls back to "... ", the same default
            // GetLogBookHelper uses.
            if (specSeparator == "") { specSeparator = "... "; }
            bool breakOnReturnChar = false;
            if (specSeparator.IndexOf("\\n") != -1)
            {
                breakOnReturnChar = true;
                // The line-break marker is removed from the separator once it has switched on
                // one-item-per-line mode.
                specSeparator = specSeparator.Replace("\\n", "");
            }

            Config.LogBook myCf = lb;
            string lin = "";
            string itemBeginning = "";
            // When numbers are hidden and the separator is a bare "*" or "·", that character,
            // without leading spaces, becomes a bullet before the item text.
            if (myCf.Show_Item_Numbers == false)
            {
                if (specSeparator.Trim() == "*" || specSeparator.Trim() == "·")
                {
                    itemBeginning = specSeparator.TrimStart(' ');
                }
            }

            System.Data.DataTable dt = dsT.Tables["Items"];
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                if (breakOnReturnChar)
                {
                    if (myCf.Show_Item_Numbers)
                        lin = Formatting.AddLineToString(lin, "(" + dt.Rows[i][0].ToString() + ") " + dt.Rows[i][1].ToString());
                    else
                        lin = Formatting.AddLineToString(lin, itemBeginning + dt.Rows[i][1].ToString());
                }
                else
                {
                    if (myCf.Show_Item_Numbers)
                        lin = Formatting.AddToLine(lin, "(" + dt.Rows[i][0].ToString() + ") " + dt.Rows[i][1].ToString(), specSeparator);
                    else
                        lin = Formatting.AddToLine(lin, itemBeginning + dt.Rows[i][1].ToString(), specSeparator);
                }

                // In inline mode the bullet is cleared only after an iteration with i not 0.
                // Traced: items 0 and 1 keep the bullet, and items from 2 on do not. In line mode
                // every item keeps it.
                if (i != 0 && breakOnReturnChar == false) { itemBeginning = ""; }

            }
            return lin;
        }

        /// <summary>
        /// Loads the items for the label from WO_Estimate_GetForLogBookLabels, filtered by status,
        /// grouping and the sign-off arguments.
        /// </summary>
        private void GetAllItems(bool GetFinalSignoff)
        {
            SqlCommand cm = new SqlCommand();

            cm.Parameters.AddWithValue("@wo_overview_id", myOv.PrimaryKey);
            cm.Parameters.AddWithValue("@group_items", this.bSortByItemGroup);
            cm.Parameters.AddWithValue("@logbook_status", strLogBookStatus);
            cm.Parameters.Add("@signoff_only", SqlDbType.VarChar, 50); 
            cm.Parameters.Add("@signoff_tech", SqlDbType.VarChar, 100); 
            cm.Parameters.Add("@also_get_finalsignoff", SqlDbType.VarChar, 100);

            cm.Parameters["@signoff_only"].Value = this.SignOff_Only;
            cm.Parameters["@signoff_tech"].Value = this.SignOff_Tech;
            cm.Parameters["@also_get_finalsignoff"].Value = GetFinalSignoff;

            // Copy gives a table that belongs to no DataSet. A DataTable already owned by another
            // DataSet cannot be added to dsT.
            DataTable dt = AccessSP.Table_SP(
                dbString, "WO_Estimate_GetForLogBookLabels", cm).Copy();
            // The name "Items" is how SetInfo, CombineAllItems and GetListOfTechsForItems find
            // this table.
            dt.TableName = "Items";
            this.dsT.Tables.Add(dt);
        }

        private void BuildDataTables()
        {
            // General_Info holds one row per page section. Only the first row is fully filled;
            // rows added by SeparateDataIfPageBreaks carry just AllItems and pg_brk_after.
            System.Data.DataTable dt = new System.Data.DataTable("General_Info");

            dt.Columns.Add("LogBookType", System.Type.GetType("System.String"));
            dt.Columns.Add("ACInfo_Left", System.Type.GetType("System.String"));
            dt.Columns.Add("ACInfo_Right", System.Type.GetType("System.String"));
            dt.Columns.Add("company_name", System.Type.GetType("System.String"));
            dt.Columns.Add("loc_id", System.Type.GetType("System.String"));
            dt.Columns.Add("Statement", System.Type.GetType("System.String"));
            dt.Columns.Add("Display_Date", System.Type.GetType("System.String"));
            dt.Columns.Add("WorkOrder_Wording", System.Type.GetType("System.String"));
            dt.Columns.Add("WorkOrder_Number", System.Type.GetType("System.String"));
            dt.Columns.Add("WorkOrder_WordsAndNum", System.Type.GetType("System.String"));
            dt.Columns.Add("InfoUnderSignature", System.Type.GetType("System.String"));
            dt.Columns.Add("AllItems", System.Type.GetType("System.String"));
            dt.Columns.Add("NoRepairStationNumber", System.Type.GetType("System.Boolean"));
            dt.Columns.Add("ListTechnicians", System.Type.GetType("System.String"));
            dt.Columns.Add("ListTechnicians_Show", System.Type.GetType("System.Boolean"));

            // Set by SeparateDataIfPageBreaks to say a page break follows this row's items.
            dt.Columns.Add("pg_brk_after", System.Type.GetType("System.Boolean"));

            dsT.Tables.Add(dt);
        }

        /// <summary>
        /// Splits the first row's AllItems at each "&lt;br&gt;" marker, one row per piece, and
        /// removes up to three line breaks right after each marker. For example,
        /// "A&lt;br&gt;\r\nB&lt;br&gt;C" leaves the first row with "A" and true, and adds rows "B"
        /// with true and "C" with false. The table must have at least one row.
        /// </summary>
        public static void SeparateDataIfPageBreaks(System.Data.DataTable dt)
        {
            System.Data.DataRow dr = dt.Rows[0];
            string ss = dr["AllItems"].ToString();
            int counter = 0;
            // An empty AllItems skips the loop, so pg_brk_after stays DBNull.
            while (ss != "")
            {
                if (ss.IndexOf("<br>") != -1)
                {
                    string s1 = ss.Substring(0, ss.IndexOf("<br>"));
                    ss = ss.Substring(ss.IndexOf("<br>") + 4);
                    if (ss.StartsWith("\r\n")) { ss = ss.Substring(2); }
                    if (ss.StartsWith("\r\n")) { ss = ss.Substring(2); }
                    if (ss.StartsWith("\r\n")) { ss = ss.Substring(2); }

                    // The first piece stays in the original row, so its header columns are kept.
                    // Later pieces go into new rows with only AllItems and pg_brk_after set.
                    if (counter == 0)
                    {
                        dr["AllItems"] = s1;
                        dr["pg_brk_after"] = true;
                    }
                    else
                    {
                        System.Data.DataRow dr2 = dt.NewRow();
                        dr2["AllItems"] = s1;
                        dr2["pg_brk_after"] = true;
                        dt.Rows.Add(dr2);
                    }
                }
                else if (ss != "")
                {
                    // Text with no marker at all leaves the first row's AllItems unchanged and
                    // sets its flag to false. A trailing "<br>" ends the loop with the last piece
                    // flagged true.
                    if (counter == 0)
                    {
                        dr["pg_brk_after"] = false;
                        break;
                    }
                    System.Data.DataRow dr2 = dt.NewRow();
                    dr2["AllItems"] = ss;
                    dr2["pg_brk_after"] = false;
                    ss = "";
                    dt.Rows.Add(dr2);
                }
                counter++;
            }
            // Marks the split rows as unchanged so they are not reported as pending additions.
            dt.AcceptChanges();
        }
    }
}
