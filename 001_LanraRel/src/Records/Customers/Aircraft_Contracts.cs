using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Records.Customers
{
    public class Aircraft_Contracts
    {
        public Aircraft_Contracts()
        {
        }

        #region Functions

        /// <summary>
        /// Performs new record insert, or update to existing in regards to one aircraft item
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber_ID">Aircraft ID</param>
        /// <param name="Department">Department</param>
        /// <param name="Rate">Rate</param>
        public static void AddNew(string ConnectionString, long RegNumber_ID, string Department,
                                  double Rate)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@nnumber_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd.Parameters["@nnumber_id"].Value = RegNumber_ID;

            // Department names are sent with size 50. Keep them within 50 characters so they match
            // the names stored in the location department settings.
            sqlcmd.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@department"].Value = Department;

            // Rate goes out as an 8-byte SQL float, the same type as the double, so no decimal
            // rounding is applied on the way.
            sqlcmd.Parameters.Add("@rate", System.Data.SqlDbType.Float, 8);
            sqlcmd.Parameters["@rate"].Value = Rate;

            // One procedure handles both cases. Calling this for a pair that already exists
            // changes its rate rather than adding a second row.
            AccessSP.NonQuery(ConnectionString, "Aircraft_Contracts_InsertUpdate", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;
        }

        /// <summary>
        /// Updates the rate for an aircraft department, using the same insert/update as AddNew
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber_ID">Aircraft ID</param>
        /// <param name="Department">Department</param>
        /// <param name="Rate">Rate</param>
        public static void UpdateRate(string ConnectionString, long RegNumber_ID, string Department,
                                  double Rate)
        {
            // Because this shares the insert/update path, updating a pair that does not exist
            // creates it instead of failing.
            AddNew(ConnectionString, RegNumber_ID, Department, Rate);
        }

        /// <summary>
        /// Performs record delete for a given aircraft and department
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber_ID">Aircraft ID</param>
        /// <param name="Department">Department</param>
        public static void DeleteRate(string ConnectionString, long RegNumber_ID, string Department)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@nnumber_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd.Parameters["@nnumber_id"].Value = RegNumber_ID;

            sqlcmd.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@department"].Value = Department;

            // Removes only this aircraft's row for the department. Its other departments stay.
            AccessSP.NonQuery(ConnectionString, "Aircraft_Contracts_Delete", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;
        }

        /// <summary>
        /// Lists all existing aircraft pricing record departments + rates
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber_ID">Aircraft ID</param>
        /// <returns>Datatable of existing rate departments</returns>
        public static DataTable ListDepartments_ForAircraft(string ConnectionString, long RegNumber_ID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@nnumber_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd.Parameters["@nnumber_id"].Value = RegNumber_ID;

            DataTable resultTable = AccessSP.Table_SP(ConnectionString, "Aircraft_Contracts_ListForRegNumber", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;

            return resultTable;
        }

        /// <summary>
        /// Lists all departments defined for a given location, that do not already exist as pricing rates for a given aircraft
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber_ID">Aircraft ID</param>
        /// <param name="LocationID">Location Acronym code</param>
        /// <returns>Department list for adding more aircraft pricing rate departments</returns>
        public static DataTable ListDepartments_NotAddedToAC(string ConnectionString, long RegNumber_ID,
                                                             string LocationID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@nnumber_id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd.Parameters["@nnumber_id"].Value = RegNumber_ID;

            sqlcmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@loc_id"].Value = LocationID;

            // Returns the location's departments minus those already rated for this aircraft. A
            // department added through AddNew drops out of this list.
            DataTable resultTable = AccessSP.Table_SP(ConnectionString, "Aircraft_Contracts_ListUnaddedDepartments", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;

            return resultTable;
        }

        /// <summary>
        /// Performs an update to all aircraft rate pricing records, with a particular name changed
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="Old_Department">Department old name</param>
        /// <param name="New_Department">New Depatment name</param>
        public static void RenameDepartment(string ConnectionString,
                                            string Old_Department, string New_Department)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@old_department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@old_department"].Value = Old_Department;

            sqlcmd.Parameters.Add("@new_department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@new_department"].Value = New_Department;

            // There is no aircraft or location parameter, so the rename applies to every
            // aircraft's rates at once.
            AccessSP.NonQuery(ConnectionString, "Aircraft_Contracts_UpdateDepartmentName", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;
        }

        /// <summary>
        /// Performs record delete to all aircraft rate pricing records, for a given department
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="Department">Department name</param>
        public static void DeleteDepartment(string ConnectionString, string Department)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@department"].Value = Department;

            // Deletes the department's rate from every aircraft. With no location parameter, a
            // department of the same name used at several locations loses all its rates.
            AccessSP.NonQuery(ConnectionString, "Aircraft_Contracts_DeleteDepartmentForAll", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;
        }

        /// <summary>
        /// Deletes all department rate pricing records not named in any Location/Departments definitions
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        public static void ClearDepartmentsNoLongerValid(string ConnectionString)
        {
            SqlCommand sqlcmd = new SqlCommand();
            // Whole-table cleanup with no parameters. If a department is renamed in the location
            // settings before RenameDepartment carries the new name here, this deletes that
            // department's rates.
            AccessSP.NonQuery(ConnectionString, "Aircraft_Contracts_ClearOldDepartments", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;
        }

        /// <summary>
        /// Gets the specified pricing rate from an aircraft rate pricing record, using the Primary Key
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="Aircraft_Contract_ID">Primary Key for aircraft contract pricing item</param>
        /// <returns>Value of specified pricing record</returns>
        public static double GetRate(string ConnectionString, long Aircraft_Contract_ID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
            sqlcmd.Parameters["@id"].Value = Aircraft_Contract_ID;

            double retVal = AccessSP.Double_SP(ConnectionString, "Aircraft_Contracts_GetRate", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;

            return retVal;
        }

        /// <summary>
        /// Gets the pricing rate from an aircraft rate pricing record, using the registration number and department
        /// </summary>
        /// <param name="ConnectionString">Database connection string</param>
        /// <param name="RegNumber">Aircraft Registration No</param>
        /// <param name="Department">Pricing Rate Department</param>
        /// <returns>Value of specified pricing record</returns>
        public static double GetRate(string ConnectionString, string RegNumber, string Department)
        {
            // This overload matches on the registration text (@nnumber), not the numeric aircraft
            // ID used elsewhere in this class.
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@nnumber"].Value = RegNumber;

            sqlcmd.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
            sqlcmd.Parameters["@department"].Value = Department;

            double retVal = AccessSP.Double_SP(ConnectionString, "Aircraft_Contracts_GetRateForDepartment", sqlcmd);

            sqlcmd.Dispose();
            sqlcmd = null;

            return retVal;
        }

        #endregion
    }
}
