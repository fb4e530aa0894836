/*
 * Reads kit parts reports by running the Kits_Parts_Report_ListAll and
 * Kits_Parts_Report_ListForKit stored procedures through AccessSP.Table_SP. Each method packs its
 * arguments into a SqlCommand's parameters, and the two DataView methods wrap ListForKit's table,
 * so each call makes a fresh database round trip.
 */
using System.Data;
using System.Data.SqlClient;


using CalvaTia.Data;
using CalvaTia;

namespace LanraRel.Records.Kits.Reports
{
	/// <summary>
	/// Summary description for PartsKitsReports.
	/// </summary>
	public class PartsKitsReports
	{
		public PartsKitsReports() { }

        /*
        CREATE PROCEDURE [dbo].[Kits_Parts_Report_ListAll]
            @loc_id	nvarchar(255),
            @IsIndivInspect bit  = 1
        
        CREATE PROCEDURE [dbo].[Kits_Parts_Report_ListForKit]
            @loc_id nvarchar(255),
            @IsIndivInspect bit  = 1,
            @kit_name nvarchar(64)
        */

        public static DataTable ListAllKits(string ConnectionString, 
            string LocationID, bool UseIndivInspection)
                {
                    SqlCommand myCommand = new SqlCommand();
                    // The parameter names must match the procedure's declarations above, since
                    // AccessSP.Table_SP receives only the procedure name and this command's
                    // parameters.
                    myCommand.Parameters.Add("@loc_id", LocationID);
                    myCommand.Parameters.Add("@IsIndivInspect", UseIndivInspection);
                    
                    return AccessSP.Table_SP(ConnectionString, "Kits_Parts_Report_ListAll", myCommand);
                }


        public static DataTable ListForKit(string ConnectionString,
            string LocationID, bool UseIndivInspection, string KitName)
        {
            SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@loc_id", LocationID);
            myCommand.Parameters.Add("@IsIndivInspect", UseIndivInspection);
            myCommand.Parameters.Add("@kit_name", KitName);

            return AccessSP.Table_SP(ConnectionString, "Kits_Parts_Report_ListForKit", myCommand);
        }

        public static DataView ListForKit_ByPartNumber(string ConnectionString,
            string LocationID, bool UseIndivInspection, string KitName)
        {
            // No Sort is set here, so the view keeps the row order of ListForKit's table.
            return new DataView(ListForKit(ConnectionString, LocationID, UseIndivInspection, KitName));
        }

        public static DataView ListForKit_ByLocation(string ConnectionString,
            string LocationID, bool UseIndivInspection, string KitName)
        {
            DataView dv = new DataView(ListForKit(ConnectionString, LocationID, UseIndivInspection, KitName));
            // Both general_location and part_number must be columns of the result; DataView throws
            // if a sort column is missing.
            dv.Sort="general_location ASC, part_number ASC";
            return dv;
        }


	}//End-class
}
