/*
 * Wraps scheduler stored procedures as data-table lookups. Each static method builds a fresh
 * SqlCommand that carries only parameters, names a stored procedure, and hands both, with the
 * connection string, to CalvaTia.Data.AccessSP.Table_SP, returning its DataTable. The two
 * date-range methods first widen the range to whole days, so records anywhere on the end day fall
 * inside it. No state is kept between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.Scheduler
{
    public class Scheduler
    {
        public Scheduler()
        {
        }

        public static DataTable ListForRegistrationNumber(string ConnectionString, string RegNumber)
        {
            SqlCommand cmd = new SqlCommand();
            // No SqlDbType is given here, so the parameter type is inferred from the string value.
            cmd.Parameters.Add("@nnumber", RegNumber);
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Scheduler_ListForRegNumber", cmd);
        }

        public static DataTable LoadSchedulerRecord(string ConnectionString, Int64 ID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", ID);
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Scheduler_GetInfo", cmd);
        }

        public static DataTable ListForReport(string ConnectionString, string LocationID, DateTime startDate, DateTime endDate, string Department, bool ShowGarnoDorServices, bool ShowSick, bool ShowTraining, bool ShowVacation, bool ShowMisc)
        {
            SqlCommand cmd = new SqlCommand();

            // Date drops the time of day, so an input of 14:30 becomes 00:00:00 that day; the
            // zero-hour, zero-minute and zero-second additions leave it unchanged.
            startDate = startDate.Date; startDate = startDate.AddHours(0); startDate = startDate.AddMinutes(0); startDate = startDate.AddSeconds(0);
            // The end moves to 23:59:59 of its own day, so 08:15 becomes 23:59:59, making the
            // range cover the whole end date.
            endDate = endDate.Date; endDate = endDate.AddHours(23); endDate = endDate.AddMinutes(59); endDate = endDate.AddSeconds(59);
            startDate.ToShortTimeString(); endDate.ToShortTimeString();

            cmd.Parameters.Add("@StartDate", startDate);
            cmd.Parameters.Add("@EndDate", endDate);
            cmd.Parameters.Add("@loc_id", LocationID);
            cmd.Parameters.Add("@department", Department);

            // The five category flags are declared as Bit parameters first and receive their
            // values from the matching Show arguments below.
            cmd.Parameters.Add("@garnodor_services", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@sick", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@training", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@vacation", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@misc", SqlDbType.Bit, 1);

            cmd.Parameters["@garnodor_services"].Value = ShowGarnoDorServices;
            cmd.Parameters["@sick"].Value = ShowSick;
            cmd.Parameters["@training"].Value = ShowTraining;
            cmd.Parameters["@vacation"].Value = ShowVacation;
            cmd.Parameters["@misc"].Value = ShowMisc;

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Scheduler_GetForReport", cmd);
        }

        public static DataTable ExportEmployeeInfo(string ConnectionString, string LocationID, DateTime startDate, DateTime endDate, bool ShowEachRecord)
        {
            SqlCommand cmd = new SqlCommand();

            startDate = startDate.Date; startDate = startDate.AddHours(0); startDate = startDate.AddMinutes(0); startDate = startDate.AddSeconds(0);
            endDate = endDate.Date; endDate = endDate.AddHours(23); endDate = endDate.AddMinutes(59); endDate = endDate.AddSeconds(59);
            startDate.ToShortTimeString(); endDate.ToShortTimeString();

            // Unlike the report query, these parameters get explicit types, with the location
            // declared as VarChar with size 50.
            cmd.Parameters.Add("@start_date", SqlDbType.DateTime);
            cmd.Parameters.Add("@end_date", SqlDbType.DateTime);
            cmd.Parameters.Add("@loc_id", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@show_each_record", SqlDbType.Bit, 1);

            cmd.Parameters["@start_date"].Value = startDate;
            cmd.Parameters["@end_date"].Value = endDate;
            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@show_each_record"].Value = ShowEachRecord;

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Scheduler_EmployeeInfo", cmd);
        }
    }
}
