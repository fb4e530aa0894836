using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using CalvaTia.Data;

namespace LanraRel.Records.Customers {
    /// <summary>
    /// Static wrappers over the tach profile stored procedures. Every method builds its own
    /// SqlCommand, hands it to AccessSP, disposes it, and then names the returned tables so callers
    /// can look them up by name rather than by position.
    /// </summary>
    public class Aircraft_Times_Profiles {

        /// <summary>
        /// Get Reading, Date strings, returning strings[0] = readings.   strings[1] = date_strings   
        /// </summary>
        public static string[] GetReadings(string dbString, string ProfileName, string RegNumber, long WOID, Boolean IsForLogBook) {
            // Index 0 holds the readings and index 1 holds the date strings. Both start as "" so
            // that a result set that is missing or short still gives the caller two non-null
            // strings.
            string[] return_string = new string[2];

            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@profile_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            myCommand.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCommand.Parameters.Add("@output_as_tbl", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@for_logbook", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@populate_date", SqlDbType.Bit, 1);

            myCommand.Parameters["@profile_name"].Value = ProfileName;
            myCommand.Parameters["@nnumber"].Value = RegNumber;
            myCommand.Parameters["@wo_id"].Value = WOID;
            // With output_as_tbl false the procedure is read as returning single-cell result sets.
            // Setting it true gives the table shape that GetReadings_Table expects instead.
            myCommand.Parameters["@output_as_tbl"].Value = false;
            myCommand.Parameters["@for_logbook"].Value = IsForLogBook;
            // Dates are never populated in this string form. Only GetReadings_Table passes
            // PopulateDate through.
            myCommand.Parameters["@populate_date"].Value = false;

            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_GetData", myCommand);
            myCommand.Dispose();
            myCommand = null;

            return_string[0] = "";
            return_string[1] = "";
            // This checks only that the table exists. If the procedure returns an empty table,
            // Rows[0] still throws.
            if (dataSet.Tables.Count>=1) {
                return_string[0] = dataSet.Tables[0].Rows[0][0].ToString();
            }
            // The second result set is optional. When it is absent, return_string[1] stays "".
            if (dataSet.Tables.Count>=2) {
                return_string[1] = dataSet.Tables[1].Rows[0][0].ToString();
            }
            
            return return_string;
        }

        /// <summary>
        /// Get Reading, Date Table, returning Table
        /// </summary>
        public static DataTable GetReadings_Table(string dbString, string ProfileName, string RegNumber, long WOID, Boolean IsForLogBook, Boolean PopulateDate) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@profile_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            myCommand.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCommand.Parameters.Add("@output_as_tbl", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@for_logbook", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@populate_date", SqlDbType.Bit, 1);

            myCommand.Parameters["@profile_name"].Value = ProfileName;
            myCommand.Parameters["@nnumber"].Value = RegNumber;
            myCommand.Parameters["@wo_id"].Value = WOID;
            // This is the same procedure as GetReadings, with output_as_tbl set true so the
            // readings come back as rows.
            myCommand.Parameters["@output_as_tbl"].Value = true;
            myCommand.Parameters["@for_logbook"].Value = IsForLogBook;
            myCommand.Parameters["@populate_date"].Value = PopulateDate;

            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_GetData", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // Tables[0] is read without a count check, so an empty DataSet throws here instead of
            // returning null.
            return dataSet.Tables[0];
        }

        /// <summary>
        /// Add a new Profile, Profile Names can be edited/changed after they are created.
        /// </summary>
        public static DataSet Profile_Add(string dbString, string profileName) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@profile_name", SqlDbType.VarChar, 100);
            myCommand.Parameters["@profile_name"].Value = profileName;

            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_004", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // One table with one column is the procedure's error shape. Any other shape is treated
            // as overview plus list_indiv. A valid overview that had only one column would be
            // mislabelled as "error".
            if (dataSet.Tables.Count == 1 && dataSet.Tables[0].Columns.Count == 1) {
                dataSet.Tables[0].TableName = "error";
            }
            else {
                // These guards allow fewer tables than expected. Callers must check for the table
                // by name before using it.
                if (dataSet.Tables.Count >= 1) {
                    dataSet.Tables[0].TableName = "overview";
                }
                if (dataSet.Tables.Count >= 2) {
                    dataSet.Tables[1].TableName = "list_indiv";
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Load a Profile.
        ///   Move between profiles without saving by using navdirection (0 = next, 1 = prev), loading ID is ignored. Returns current record
        ///     if prev or next is tried on a profile that has no prev or next profile.
        /// 	    0: move to next profile
        /// 	    1: move to previous profile
        ///   Load profile by providing the profile name to gotoName
        /// 	        &lt;1: gotoName is ignored
        /// 	        0: LB_Side - ENG ANY TOTAL
        /// 	        1: Name is "LB_Name [ LB_Side ]"
        ///   Load new profile by setting loadID to 1, gotoName is ignored ; loadID must be GREATER than 1 : loadID has variable environment use
        ///   Loaded will return -3001 if the record the returned is not the one requested (such as trying to get to next when there is no next).
        /// </summary>
        /// <param name="loadID">0 and 1 are reserved. Start at 2 if using. </param>
        public static DataSet Profile_Load(string dbString, int currentID, string gotoName, int loadID, int navDirection) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@current_id", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@goto_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@load_id", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@nav_direction", SqlDbType.Int, 4);

            myCommand.Parameters["@current_id"].Value = currentID;
            myCommand.Parameters["@goto_name"].Value = gotoName;
            myCommand.Parameters["@load_id"].Value = loadID;
            myCommand.Parameters["@nav_direction"].Value = navDirection;

            // No error table is detected here. When navigation fails, the procedure's own return
            // is used as it stands, including the -3001 "Loaded" value described above.
            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_001", myCommand);
            myCommand.Dispose();
            myCommand = null;

            if (dataSet.Tables.Count >= 1) {
                dataSet.Tables[0].TableName = "overview";
            }
            if (dataSet.Tables.Count >= 2) {
                dataSet.Tables[1].TableName = "list_indiv";
            }
            return dataSet;
        }

        /// <summary>
        /// Save a profile
        ///   Move between profiles without saving by using navdirection (0 = next, 1 = prev), pass these into the save statement, use current id
        ///     to establish parent (current) record:  nav_direction : 
        ///     0 = next, 1 = prev, Load profile by providing the profile name to gotoName
        /// 	    0: move to next profile
        /// 	    1: move to previous profile
        /// 
        ///   Load profile by providing the profile name to gotoName
        /// 	        &lt;1: gotoName is ignored
        /// 	        0: LB_Side - ENG ANY TOTAL
        /// 	        1: Name is "LB_Name [ LB_Side ]"
        /// 
        ///  Returns 2 tables, 1: overview that the loaded profile is set too or 2: if save is successful, the current profile. 
        ///     If there is an error, the table [save_error] is returned with one column called [msg]
        /// 
        /// </summary>
        public static DataSet Profile_Save(string dbString, int currentID, string profileName, Boolean showBlanks, Boolean showZeros, Boolean isHelicopter, int navDirection,
                                                string gotoName) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@current_id", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@profile_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@show_blanks", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@show_zeros", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@is_heli", SqlDbType.Bit, 1);
            myCommand.Parameters.Add("@nav_direction", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@goto_name", SqlDbType.VarChar, 100);

            myCommand.Parameters["@current_id"].Value = currentID;
            myCommand.Parameters["@profile_name"].Value = profileName;
            myCommand.Parameters["@show_blanks"].Value = showBlanks;
            myCommand.Parameters["@show_zeros"].Value = showZeros;
            myCommand.Parameters["@is_heli"].Value = isHelicopter;
            myCommand.Parameters["@nav_direction"].Value = navDirection;
            myCommand.Parameters["@goto_name"].Value = gotoName;

            // Save, navigate and goto all happen in one call. currentID is the record being saved,
            // and navDirection/gotoName choose what is loaded afterwards.
            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_002", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // Uses the same one-table, one-column test as Profile_Add, but the table is named
            // "save_error" here. Callers must look for that name, not "error".
            if (dataSet.Tables.Count == 1 && dataSet.Tables[0].Columns.Count == 1) {
                dataSet.Tables[0].TableName = "save_error";
            }
            else {
                if (dataSet.Tables.Count >= 1) {
                    dataSet.Tables[0].TableName = "overview";
                }
                if (dataSet.Tables.Count >= 2) {
                    dataSet.Tables[1].TableName = "list_indiv";
                }
            }
            return dataSet;
        }

        /// <summary>
        /// Delete a Profile - successful return Will Load the first Profile. If only one exists, or the requested one was not found, returns 
        ///     current profile
        /// </summary>
        public static DataSet Profile_Delete(string dbString, int deleteID) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@delete_id", SqlDbType.Int, 4);
            myCommand.Parameters["@delete_id"].Value = deleteID;

            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_003", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // Whatever profile the procedure loads after the delete is labelled the same way as a
            // normal load. This is true whether the delete succeeded or not, so this labelling
            // alone does not show success.
            if (dataSet.Tables.Count >= 1) {
                dataSet.Tables[0].TableName = "overview";
            }
            if (dataSet.Tables.Count >= 2) {
                dataSet.Tables[1].TableName = "list_indiv";
            }
            return dataSet;
        }

       
        /// <summary>
        /// List all Profile (Engine Record), returns 2 columns: "id, profile_name" ordered by "profile_name"
        /// </summary>
        public static DataTable Profile_ListAll(string dbString, long WOID, string EngineType) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCommand.Parameters.Add("@engine_type", SqlDbType.VarChar, 50);
            myCommand.Parameters["@wo_id"].Value = WOID;
            myCommand.Parameters["@engine_type"].Value = EngineType;

            // The table is returned without renaming, so callers must address it by index or by
            // its default name.
            DataTable dataTable = AccessSP.Table_SP(dbString, "LogBook_TachProfiles_List", myCommand);
            myCommand.Dispose();
            myCommand = null;

            return dataTable;
        }

        /// <summary>
        /// Returns the Profile_Indiv list for a, one Profile Overview Record (OverView ID)
        ///   Returns this list in table [list_for_add]
        /// </summary>
        public static DataTable Profile_Indiv_ListForAdd(string dbString, int OVID) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@ov_id", SqlDbType.Int, 4);
            myCommand.Parameters["@ov_id"].Value = OVID;

            DataTable dataTable = AccessSP.Table_SP(dbString, "LogBook_TachProfiles_Indiv_ListForAdd", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // This name lets the table line up with the third table that Profile_Indiv_Add
            // returns.
            dataTable.TableName = "list_for_add";

            return dataTable;
        }

        /// <summary>
        /// Add a LogBook Side Record to the Profile. Returns: the Overview Profile (with updated cols), List of LogBook Sides, 
        ///   List of Addable LogBook Sides
        /// </summary>
        /// <param name="ID">Should be the ID column from the "list_for_add table"</param>
        public static DataSet Profile_Indiv_Add(string dbString, int OVID, int ID, int LB_Side) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@ov_id", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@id", SqlDbType.Int, 4);
            // This is declared as "@lb_side", but the value is set using "@LB_Side" below. The
            // lookup works because SqlParameterCollection matches names without regard to case.
            myCommand.Parameters.Add("@lb_side", SqlDbType.TinyInt, 2);
            myCommand.Parameters["@ov_id"].Value = OVID;
            myCommand.Parameters["@id"].Value = ID;
            // Converted to TinyInt, so LB_Side must lie in 0 to 255.
            myCommand.Parameters["@LB_Side"].Value = LB_Side;


            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_Indiv_Add", myCommand);
            myCommand.Dispose();
            myCommand = null;

            if (dataSet.Tables.Count >= 1) {
                dataSet.Tables[0].TableName = "overview";
            }
            if (dataSet.Tables.Count >= 2) {
                dataSet.Tables[1].TableName = "list_indiv";
            }
            if (dataSet.Tables.Count >= 3) {
                // The third table holds the sides that can still be added once this one is taken
                // out. Delete does not return this table.
                dataSet.Tables[2].TableName = "list_for_add";
            }

            return dataSet;
        }
       
        /// <summary>
        /// Delete a LogBook Side Record. Returns: the Overview Profile (with updated cols), List of LogBook Sides
        /// </summary>
        public static DataSet Profile_Indiv_Delete(string dbString, int OVID, int ID) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@ov_id", SqlDbType.Int, 4);
            myCommand.Parameters.Add("@id", SqlDbType.Int, 4);
            myCommand.Parameters["@ov_id"].Value = OVID;
            myCommand.Parameters["@id"].Value = ID;
            
            DataSet dataSet = AccessSP.DataSet_SP(dbString, "LogBook_TachProfiles_Indiv_Delete", myCommand);
            myCommand.Dispose();
            myCommand = null;

            if (dataSet.Tables.Count >= 1) {
                dataSet.Tables[0].TableName = "overview";
            }
            if (dataSet.Tables.Count >= 2) {
                dataSet.Tables[1].TableName = "list_indiv";
            }
            return dataSet;
        }

        /// <summary>
        /// Get the Reading row, separates items by "|"
        /// </summary>
        public static string GetReadingsForReport(string dbString, string ReportName, long WOID) {
            // Equivalent to calling the overload with BoldFields false, so required blank cells
            // are not marked.
            return GetReadingsForReport(dbString, ReportName, WOID, false);
        }

        /// <summary>
        /// Get the Reading row, separates items by "|"
        /// If BoldFields = true, any blank cell that is required will be returned with a "FFFF"
        /// </summary>
        public static string GetReadingsForReport(string dbString, string ReportName, long WOID, Boolean BoldFields) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@report_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            myCommand.Parameters.Add("@bold_fields", SqlDbType.Bit, 1);

            myCommand.Parameters["@report_name"].Value = ReportName;
            myCommand.Parameters["@wo_id"].Value = WOID;
            myCommand.Parameters["@bold_fields"].Value = BoldFields;


            // The result comes back through a string helper whose name suggests a 4000-character
            // output. A longer "|" list would not fit that size.
            String return_string = AccessSP.NonQuery_ReturnString4000Result(dbString, "WO_Reports_TachProfiles_GetInfo", myCommand);
            myCommand.Dispose();
            myCommand = null;

            
            return return_string;
        }

        /// <summary>
        /// Load the other Report (other than LogBook or EngineStats that have Defaults, 
        /// </summary>
        public static DataTable OtherReportDefaults_Load(string dbString) {
            // A null command is passed because this procedure takes no parameters.
            return AccessSP.Table_SP(dbString, "WO_Reports_TachProfiles_LoadForSetupScreen", null);
        }

        /// <summary>
        /// Save a single Other Report Default 
        /// </summary>
        public static void OtherReportDefaults_Save(string dbString, string ReportName, string ProfileName_AC, string ProfileName_Heli) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@report_name", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@profile_ac", SqlDbType.VarChar, 100);
            myCommand.Parameters.Add("@profile_heli", SqlDbType.VarChar, 100);

            myCommand.Parameters["@report_name"].Value = ReportName;
            myCommand.Parameters["@profile_ac"].Value = ProfileName_AC;
            myCommand.Parameters["@profile_heli"].Value = ProfileName_Heli;

            // The command returns no result, so the caller cannot tell whether a row was inserted
            // or updated.
            AccessSP.NonQuery(dbString, "WO_Reports_TachProfiles_Save", myCommand);
            myCommand.Dispose();
            myCommand = null;
        }

        /// <summary>
        /// Return the current default profiles for LogBook and EngineStats given the id (nnumber)
        /// </summary>
        public static string[] GetPrefDefaults_EstInvLogBook(string dbString, string RegNumber) {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            myCommand.Parameters["@nnumber"].Value = RegNumber;

            DataTable dataTable = AccessSP.Table_SP(dbString, "WO_Reports_TachProfiles_Defaults", myCommand);
            myCommand.Dispose();
            myCommand = null;

            // Index 0 and index 1 are the first two columns of the first row. With no rows, both
            // stay "".
            string[] return_string = new string[2];
            return_string[0] = "";
            return_string[1] = "";
            if (dataTable.Rows.Count > 0) {
                return_string[0] = dataTable.Rows[0][0].ToString();
                return_string[1] = dataTable.Rows[0][1].ToString();
            }

            return return_string;
        }

    }
}
