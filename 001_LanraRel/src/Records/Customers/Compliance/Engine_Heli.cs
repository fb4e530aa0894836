/*
 * Does the same five record operations as the airframe wrapper, but for the
 * Compliance_Engine_Heli_00x procedures. Each static method fills a fresh SqlCommand with typed
 * parameters, hands it with the connection string and procedure name to AccessSP.Table_SP,
 * disposes it, and returns the resulting DataTable. Nothing is shared between calls. SaveRecord
 * adds one engine-specific step: it turns the engine label into a number. Its set of fields
 * differs too: engine totals replace the aircraft ones, and several limit and toggle flags are
 * absent.
 */
namespace LanraRel.Records.Customers.Compliance
{
    using System;
    using System.Data;
    using System.Data.SqlClient;
    using CalvaTia.Text;
    using CalvaTia.Data;

    /// <summary>
    /// All members are static and there are no fields, so instances carry nothing.
    /// </summary>
    public class Engine_Heli
    {
        /// <summary>
        /// This constructor has nothing to initialise.
        /// </summary>
        public Engine_Heli()
        {
        }

        /// <summary>
        /// Passes the id, aircraft id, direction and goto name to Compliance_Engine_Heli_001 every
        /// time. The procedure alone decides which of them picks the row. The id is an int here,
        /// while SaveRecord takes a long.
        /// </summary>
        public static DataTable LoadRecord(string dbString, int RecordID, string GotoName, long Navigate_ACID, int Navigate_Direction)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@id", SqlDbType.Int, 4);
            cmd.Parameters.Add("@nav_acid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@nav_direction", SqlDbType.Int, 4);
            cmd.Parameters.Add("@goto_name", SqlDbType.VarChar, 50);

            cmd.Parameters["@id"].Value = RecordID;
            cmd.Parameters["@nav_acid"].Value = Navigate_ACID;
            cmd.Parameters["@nav_direction"].Value = Navigate_Direction;
            cmd.Parameters["@goto_name"].Value = GotoName;

            // The returned table goes straight back to the caller with no checks on its rows.
            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Engine_Heli_001", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Creates a record through Compliance_Engine_Heli_004 from just the aircraft id and user
        /// id. No field values come from the caller.
        /// </summary>
        public static DataTable AddNewRecord(string dbString, long UserID, long ACID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@acid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);

            cmd.Parameters["@acid"].Value = ACID;
            cmd.Parameters["@userid"].Value = UserID;

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Engine_Heli_004", cmd);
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

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Engine_Heli_003", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Lists goto names for one aircraft id through Compliance_Engine_Heli_005. These are the
        /// names LoadRecord accepts as GotoName.
        /// </summary>
        public static DataTable GotoNames(string dbString, long ACID)
        {
            SqlCommand cmd = new SqlCommand();
            cmd.Parameters.Add("@acid", System.Data.SqlDbType.BigInt, 8);
            cmd.Parameters["@acid"].Value = ACID;

            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Engine_Heli_005", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }

        /// <summary>
        /// Saves a full record through Compliance_Engine_Heli_002, and every argument is sent on
        /// every call. Unlike the airframe save, it has no time-limit-disable, due-date-use or
        /// cycles-use flags. It also carries engine totals (engtt/engtc) and an engine number
        /// alongside actt at install.
        /// </summary>
        public static DataTable SaveRecord(string dbString, long Userid, bool Is_direct_edit, bool Reload_Record, long Id, string Name, string Part_number, string Serial, string Chapter_ref, string Notes, bool Inactive, double Time_limit, double Time_at_install, double engtt_at_install, string EngineNum, string Type, string Date_install, int Calendar_limit_months, int Calendar_time_on_part, double Cycles_limit_part, double Cycles_at_install, double Cycles_eng_at_install, double Actt_at_install, bool Is_Days, string Meter, double C_time_on_part, double C_cycles_on_part, double C_current_engtt, double C_current_engtc, double C_due_engtt, double C_due_engtc, string C_due_date, double C_engtt_remain, double C_engtc_remain)
        {
            // Type is mapped by exact case-sensitive match: "OH" becomes 1, "OC" becomes 2, and
            // any other text or null becomes 0.
            int Types = 0;
            if (Type == "OH")
            {
                Types = 1;
            }
            else if (Type == "OC")
            {
                Types = 2;
            }

            // Only the exact text "#2" selects engine 2. "#1", "2", an empty string or null all
            // fall through to engine 1.
            int engine_num = 1;
            if (EngineNum == "#2")
            {
                engine_num = 2;
            }
            SqlCommand cmd = new SqlCommand();

            cmd.Parameters.Add("@userid", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@is_direct_edit", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@reload_record", SqlDbType.Bit, 1);

            cmd.Parameters.Add("@id", SqlDbType.BigInt, 8);
            cmd.Parameters.Add("@name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@notes", SqlDbType.VarChar, -1);
            cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@serial", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@chapter_ref", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@inactive", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@time_limit", SqlDbType.Float, 8);
            cmd.Parameters.Add("@time_at_install", SqlDbType.Float, 8);
            cmd.Parameters.Add("@engtt_at_install", SqlDbType.Float, 8);
            cmd.Parameters.Add("@type", SqlDbType.SmallInt, 2);
            // The TinyInt parameter only ever receives 1 or 2 from the mapping above.
            cmd.Parameters.Add("@engine_num", SqlDbType.TinyInt, 1);

            cmd.Parameters.Add("@date_install", System.Data.SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@calendar_limit_months", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@calendar_time_on_part", System.Data.SqlDbType.Int, 4);
            cmd.Parameters.Add("@cycles_limit_part", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@cycles_at_install", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@cycles_eng_at_install", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@actt_at_install", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_time_on_part", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_cycles_on_part", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_current_engtt", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_current_engtc", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_engtt", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_engtc", SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_due_date", System.Data.SqlDbType.DateTime, 8);
            cmd.Parameters.Add("@c_engtt_remain", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@c_engtc_remain", System.Data.SqlDbType.Float, 8);
            cmd.Parameters.Add("@is_days", System.Data.SqlDbType.Bit, 1);

            // @meter is added last and set last. Binding is by name, so its position has no effect
            // on which value it gets.
            cmd.Parameters.Add("@meter", System.Data.SqlDbType.VarChar, 50);


            cmd.Parameters["@userid"].Value = Userid;
            cmd.Parameters["@is_direct_edit"].Value = Is_direct_edit;
            cmd.Parameters["@reload_record"].Value = Reload_Record;

            cmd.Parameters["@id"].Value = Id;
            cmd.Parameters["@name"].Value = Name;
            cmd.Parameters["@notes"].Value = Notes;
            cmd.Parameters["@part_number"].Value = Part_number;
            cmd.Parameters["@serial"].Value = Serial;
            cmd.Parameters["@chapter_ref"].Value = Chapter_ref;
            cmd.Parameters["@inactive"].Value = Inactive;
            cmd.Parameters["@time_limit"].Value = Time_limit;
            cmd.Parameters["@time_at_install"].Value = Time_at_install;
            cmd.Parameters["@engtt_at_install"].Value = engtt_at_install;
            cmd.Parameters["@type"].Value = Types;
            cmd.Parameters["@engine_num"].Value = engine_num;
            // Empty text, or text TextFuncs.IsDate turns down, is stored as database null.
            // Otherwise the date text itself becomes the parameter value.
            if (Date_install == "" || !TextFuncs.IsDate(Date_install))
            {
                cmd.Parameters["@date_install"].Value = System.DBNull.Value;
            }
            else
            {
                cmd.Parameters["@date_install"].Value = Date_install;
            }

            cmd.Parameters["@calendar_limit_months"].Value = Calendar_limit_months;
            cmd.Parameters["@calendar_time_on_part"].Value = Calendar_time_on_part;
            cmd.Parameters["@cycles_limit_part"].Value = Cycles_limit_part;
            cmd.Parameters["@cycles_at_install"].Value = Cycles_at_install;
            cmd.Parameters["@cycles_eng_at_install"].Value = Cycles_eng_at_install;
            cmd.Parameters["@actt_at_install"].Value = Actt_at_install;
            cmd.Parameters["@c_time_on_part"].Value = C_time_on_part;
            cmd.Parameters["@c_cycles_on_part"].Value = C_cycles_on_part;
            cmd.Parameters["@c_current_engtt"].Value = C_current_engtt;
            cmd.Parameters["@c_current_engtc"].Value = C_current_engtc;
            cmd.Parameters["@c_due_engtt"].Value = C_due_engtt;
            cmd.Parameters["@c_due_engtc"].Value = C_due_engtc;
            // The due date gets the same treatment: empty or rejected text becomes null, and
            // accepted text is passed as it is.
            if (C_due_date == "" || !TextFuncs.IsDate(C_due_date))
            {
                cmd.Parameters["@c_due_date"].Value = System.DBNull.Value;
            }
            else
            {
                cmd.Parameters["@c_due_date"].Value = C_due_date;
            }

            cmd.Parameters["@c_engtt_remain"].Value = C_engtt_remain;
            cmd.Parameters["@c_engtc_remain"].Value = C_engtc_remain;
            cmd.Parameters["@is_days"].Value = Is_Days;
            cmd.Parameters["@meter"].Value = Meter;

            // Reload_Record and the procedure decide what the returned table holds. The command is
            // disposed before it is returned.
            DataTable table = AccessSP.Table_SP(dbString, "Compliance_Engine_Heli_002", cmd);
            cmd.Dispose();
            cmd = null;
            return table;
        }
    }
}
