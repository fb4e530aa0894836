using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Data;

namespace LanraRel.Config
{
    /// <summary>
    /// Reads per-location PO department settings. Parameters here use Add(name, value), so the SQL
    /// type is inferred from the .NET value: long becomes BigInt and string becomes NVarChar.
    /// </summary>
    public class PO_Departments
    {
        public PO_Departments() { }

        #region User Database Options - POs

        /// <summary>
        /// Function returns the Location ID Acronym from a Options_PO_Departments record
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="id">Options_PO_Departments Primaary Key</param>
        /// <returns>Location ID Acronym</returns>
        public static string GetLocationFromID(string ConnectionString, long id)
        {
            string retString = "";
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@id", id);
            DataTable retDataTable = AccessSP.Table_SP(ConnectionString, "Options_PO_Departments_SelectFromID", sqlcmd);

            // An id with no matching row gives an empty string rather than an error.
            if (retDataTable.Rows.Count > 0)
            {
                retString = retDataTable.Rows[0]["loc_id"].ToString();
            }

            return retString;
        }

        /// <summary>
        /// Returns department results for a given location setting
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Result table of departments</returns>
        public static DataTable GetDepartments(string ConnectionString, string LocationID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);

            return AccessSP.Table_SP(ConnectionString, "Options_PO_Departments_GetForIndivLocation", sqlcmd);
        }

        /// <summary>
        /// Gets a department list for a given location, with the name field first
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Result table of department list</returns>
        public static DataTable GetDepartments_NameFirst(string ConnectionString, string LocationID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);

            // Takes the same input as GetDepartments but calls a separate procedure. Per the
            // summary, that procedure's table has the name column first, so callers reading
            // columns by position must pick the right method.
            return AccessSP.Table_SP(ConnectionString, "Options_PO_Departments_GetForIndivLocation2", sqlcmd);
        }

        /// <summary>
        /// Obtains the Department name specific to a given prefix-location definition
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <param name="Prefix">Location prefix</param>
        /// <returns>Department Name</returns>
        public static string GetDepartmentFromPrefix(string ConnectionString,
            string LocationID, string Prefix)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@prefix", Prefix);

            // The lookup needs both the location and the prefix. A prefix alone is not enough to
            // pick a department.
            return AccessSP.String_SP(ConnectionString, "Options_PO_Departments_GetNameFromPrefix", sqlcmd);
        }

        /// <summary>
        /// Obtains the location prefix from department name and location seting in Options_PO_Departments
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">LocationID</param>
        /// <param name="DepartmentName">Department name</param>
        /// <returns>Location prefix</returns>
        public static string GetPrefixFromDepartment(string ConnectionString, string LocationID,
                                                    string DepartmentName)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);
            sqlcmd.Parameters.Add("@department_name", DepartmentName);

            // This is the reverse of GetDepartmentFromPrefix and is also scoped by location.
            return AccessSP.String_SP(ConnectionString, "Options_PO_Departments_GetPrefixFromName", sqlcmd);
        }

        /// <summary>
        /// Gets the default department flag for a given location, as specified in PO configuration
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Department Name</returns>
        public static string DefaultDepartment_ForAutoOrder(string ConnectionString, string LocationID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);

            return AccessSP.String_SP(ConnectionString, "Options_Department_AutoOrder", sqlcmd);
        }

        /// <summary>
        /// Gets the prefix associated with the default department for auto-order
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Department prefix</returns>
        public static string DefaultDepartment_Prefix_ForAutoOrder(string ConnectionString,
            string LocationID)
        {
            // Takes two calls: first the configured default name, then that name's prefix at the
            // same location. The prefix therefore always follows whatever name the default
            // currently holds.
            string department = DefaultDepartment_ForAutoOrder(ConnectionString, LocationID);

            return GetPrefixFromDepartment(ConnectionString, LocationID, department);
        }

        /// <summary>
        /// Gets the prefix associated with the default service department
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Department prefix</returns>
        public static string DefaultServiceDepartment_Prefix(string ConnectionString,
            string LocationID)
        {
            // Same two-step path as the auto-order default: first the service department name,
            // then its prefix at this location.
            string department = DefaultServiceDepartment(ConnectionString, LocationID);
            return GetPrefixFromDepartment(ConnectionString, LocationID, department);
        }

        /// <summary>
        /// Gets the default service department, as described in maintenance service sheets, for
        /// a location as specified in Options_PO_Departments
        /// </summary>
        /// <param name="ConnectionString">Database Connection String</param>
        /// <param name="LocationID">Location Acronym</param>
        /// <returns>Service Department name</returns>
        public static string DefaultServiceDepartment(string ConnectionString, string LocationID)
        {
            SqlCommand sqlcmd = new SqlCommand();
            sqlcmd.Parameters.Add("@loc_id", LocationID);

            return AccessSP.String_SP(ConnectionString, "Options_GetDefaultServiceDepart", sqlcmd);
        }

        #endregion
    }
}
