/*
 * Turns five record operations (load, add, delete, list goto names and save) into stored-procedure
 * calls against the Compliance_Airframe_Heli_00x procedures. Each static method builds a new
 * SqlCommand, fills it with typed parameters, and passes it to AccessSP.Table_SP together with the
 * caller's connection string and a procedure name. It then disposes the command and returns the
 * DataTable it got back. The methods share no state, so any ordering between calls is up to the
 * procedures. Only SaveRecord reshapes its input: it maps the type text to a number and turns
 * unusable date text into database null.
 */
namespace LanraRel.Records.Customers.Compliance
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using CalvaTia.Text;
    using CalvaTia.Data;


    /// <summary>
    /// The class has no fields and every method is static, so each call stands alone and nothing
    /// carries over from one call to the next.
    /// </summary>
    public class Airframe_Heli
    {

        /// <summary>
        /// There is nothing to set up here; no member needs an instance.
        /// </summary>
        public Airframe_Heli()
        {
        }

        /// <summary>
        /// Sends all four navigation inputs to Compliance_Airframe_Heli_001 on every call, whether
        /// or not they are used. The procedure decides which of RecordID, GotoName, Navigate_ACID
        /// and Navigate_Direction selects the returned row. Note that RecordID is an int here,
        /// while SaveRecord takes its id as a long.
        /// </summary>
        public static DataTable LoadRecord(string dbString, int RecordID, string GotoName, long Navigate_ACID, int Navigate_Direction)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@nav_acid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@nav_direction", SqlDbType.Int, 4);
            // The size of 50 bounds the goto name sent to the procedure. GotoNames is the method
            // that returns the names a caller can pick from for a given aircraft id.
            cmd.Parameters.Add("@goto_name", SqlDbType.VarChar, 50);

            cmd.Parameters["@id"].Value = RecordID;
            cmd.Parameters["@nav_acid"].Value = Navigate_ACID;
            cmd.Parameters["@nav_direction"].Value = Navigate_Direction;
            cmd.Parameters["@goto_name"].Value = GotoName;

            // Whatever table Table_SP returns for this procedure and command is handed to the
            // caller unchanged. No row or column is inspected here.
            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Airframe_Heli_001", cmd);
            // The command is disposed as soon as the table is in hand, so a command is never
            // reused; every method builds its own.
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Only the aircraft id and the user id are sent to Compliance_Airframe_Heli_004. The new
        /// record's field values are not passed in, so whatever the returned table holds comes from
        /// the procedure.
        /// </summary>
        public static DataTable AddNewRecord(string dbString, long UserID, long ACID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@acid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);

            cmd.Parameters["@acid"].Value = ACID;
            cmd.Parameters["@userid"].Value = UserID;

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Airframe_Heli_004", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        public static DataTable DeleteRecord(string dbString, int ID, long UserID, bool LoadNextRecord)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@load_record", SqlDbType.Bit, 1);

            cmd.Parameters["@id"].Value = ID;
            cmd.Parameters["@userid"].Value = UserID;
            cmd.Parameters["@load_record"].Value = LoadNextRecord;

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Airframe_Heli_003", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Asks Compliance_Airframe_Heli_005 for the goto names of one aircraft id. The caller can
        /// send one of those names back as LoadRecord's GotoName.
        /// </summary>
        public static DataTable GotoNames(string dbString, long ACID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@acid", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@acid"].Value = ACID;

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Airframe_Heli_005", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Writes one whole record to Compliance_Airframe_Heli_002 in a single call. Every field
        /// and every C_ value is always sent, because there are no optional arguments; the caller
        /// must therefore pass the full current record, not just what changed. Is_direct_edit and
        /// Reload_Record are sent as bits for the procedure to act on.
        /// </summary>
        public static DataTable SaveRecord(string dbString, long Userid, bool Is_direct_edit, bool Reload_Record, long Id, string Name, string Part_number, string Serial, string Chapter_ref, string Notes,
            bool Inactive, double Time_limit, bool Time_limit_disable, double Time_at_install, double Actt_at_install, string Type, string Date_install, bool Date_due_use, int Calendar_limit_months,
            int Calendar_time_on_part, double Cycles_limit_part, bool Cycles_use, double Cycles_at_install, double Cycles_ac_at_install, bool IsDays,
            string Meter, double C_time_on_part, double C_cycles_on_part, double C_current_actt, double C_current_actc, double C_due_actt, double C_due_actc, string C_due_date, double C_actt_remain, double C_actc_remain)
        {
            // Maps the type text to a code by exact, case-sensitive comparison. "OH" gives 1 and
            // "OC" gives 2. Anything else, including "oh", an empty string or null, stays 0.
            int Types = 0;
            if (Type == "OH")
            {
                Types = 1;
            }
            else if (Type == "OC")
            {
                Types = 2;
            }
            SqlCommand cmd = new SqlCommand();

            // Values are assigned by parameter name further down, so assignments need not follow
            // the order of these Add calls. For example, @is_days is added late but given its
            // value early.
            cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@is_direct_edit", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@reload_record", SqlDbType.Bit, 1);

            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@meter", SqlDbType.VarChar, 50);
            // A size of -1 makes @notes a varchar(max) parameter, so notes are not held to the
            // 50-character size of the other text fields.
            cmd.Parameters.Add("@notes", SqlDbType.VarChar, -1);
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@serial", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@chapter_ref", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@time_limit", SqlDbType.Float, 8);
            cmd.Parameters.Add("@time_limit_disable", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@time_at_install", SqlDbType.Float, 8);
            cmd.Parameters.Add("@actt_at_install", SqlDbType.Float, 8);
            // Receives the 0, 1 or 2 worked out from Type, never the raw text.
            cmd.Parameters.Add("@type", SqlDbType.SmallInt, 2);

            cmd.Parameters.Add("@date_install", System.Data.SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@date_due_use", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@calendar_limit_months", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@calendar_time_on_part", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@cycles_limit_part", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@cycles_use", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@is_days", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters.Add("@cycles_at_install", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@cycles_ac_at_install", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_time_on_part", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_cycles_on_part", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_current_actt", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_current_actc", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_actt", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_actc", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_date", System.Data.SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@c_actt_remain", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_actc_remain", System.Data.SqlDbType.Float, 8);

            cmd.Parameters["@userid"].Value = Userid;
            cmd.Parameters["@is_direct_edit"].Value = Is_direct_edit;
            cmd.Parameters["@reload_record"].Value = Reload_Record;

            cmd.Parameters["@id"].Value = Id;
            cmd.Parameters["@is_days"].Value = IsDays;
            cmd.Parameters["@name"].Value = Name;
            cmd.Parameters["@meter"].Value = Meter;
            cmd.Parameters["@notes"].Value = Notes;
            cmd.Parameters["@part_number"].Value = Part_number;
            cmd.Parameters["@serial"].Value = Serial;
            cmd.Parameters["@chapter_ref"].Value = Chapter_ref;
            cmd.Parameters["@inactive"].Value = Inactive;
            cmd.Parameters["@time_limit"].Value = Time_limit;
            cmd.Parameters["@time_limit_disable"].Value = Time_limit_disable;
            cmd.Parameters["@time_at_install"].Value = Time_at_install;
            cmd.Parameters["@actt_at_install"].Value = Actt_at_install;
            cmd.Parameters["@type"].Value = Types;
            // An empty string, or text that TextFuncs.IsDate rejects, stores a database null
            // rather than failing the call. For example, "n/a" goes in as null.
            if (Date_install == "" || !TextFuncs.IsDate(Date_install))
            {
                cmd.Parameters["@date_install"].Value = System.DBNull.Value;
            }
            else
            {
                // The accepted text itself is the value, not a parsed DateTime. Conversion to the
                // DateTime parameter type happens only when the command runs.
                cmd.Parameters["@date_install"].Value = Date_install;
            }

            cmd.Parameters["@date_due_use"].Value = Date_due_use;
            cmd.Parameters["@calendar_limit_months"].Value = Calendar_limit_months;
            cmd.Parameters["@calendar_time_on_part"].Value = Calendar_time_on_part;
            cmd.Parameters["@cycles_limit_part"].Value = Cycles_limit_part;
            cmd.Parameters["@cycles_use"].Value = Cycles_use;
            cmd.Parameters["@cycles_at_install"].Value = Cycles_at_install;
            cmd.Parameters["@cycles_ac_at_install"].Value = Cycles_ac_at_install;
            cmd.Parameters["@c_time_on_part"].Value = C_time_on_part;
            cmd.Parameters["@c_cycles_on_part"].Value = C_cycles_on_part;
            cmd.Parameters["@c_current_actt"].Value = C_current_actt;
            cmd.Parameters["@c_current_actc"].Value = C_current_actc;
            cmd.Parameters["@c_due_actt"].Value = C_due_actt;
            cmd.Parameters["@c_due_actc"].Value = C_due_actc;
            // The due date follows the same rule as the install date: empty or rejected text
            // becomes database null.
            if (C_due_date == "" || !TextFuncs.IsDate(C_due_date))
            {
                cmd.Parameters["@c_due_date"].Value = System.DBNull.Value;
            }
            else
            {
                cmd.Parameters["@c_due_date"].Value = C_due_date;
            }

            cmd.Parameters["@c_actt_remain"].Value = C_actt_remain;
            cmd.Parameters["@c_actc_remain"].Value = C_actc_remain;

            // The procedure's table comes back to the caller as it is. Whether it holds the saved
            // row depends on Reload_Record and on the procedure.
            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Airframe_Heli_002", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }
    }
}
