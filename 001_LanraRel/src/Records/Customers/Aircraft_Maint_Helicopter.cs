/*
 * Wraps four stored-procedure calls for one helicopter maintenance record. Each static method
 * builds a new SqlCommand, declares typed parameters and copies its arguments into them. It then
 * hands the command, with a procedure name and the connection string, to AccessSP, disposes the
 * command and returns AccessSP's result. LoadRecord and RefreshLogBookValuesFromMaintenanceRecord
 * return DataTables, while SaveRecord and UpdateTimes return the string result of a non-query
 * call. The class keeps no fields, so the methods share no state and can be called in any order.
 */
namespace LanraRel.Records.Customers
{
    using CalvaTia.Data;
    using System;
    using System.Data;
    using System.Data.SqlClient;

    /// <summary>
    /// Every member is static, so no instance is needed; the public constructor only creates an
    /// object with no state.
    /// </summary>
    public class Aircraft_Maint_Helicopter
    {
        public Aircraft_Maint_Helicopter()
        {
        }

        /// <summary>
        /// Sends the registration text, the work order id and the user id together to
        /// AC_MAINT_HELI001, and returns whatever table comes back without checking it for rows.
        /// </summary>
        public static DataTable LoadRecord(string dbString, string RegNumber, long Wo_id, long User_id)
        {
            SqlCommand command = new SqlCommand();
            // SqlClient ignores the size on fixed-length types such as BigInt and Float; only the
            // VarChar size of 50 bounds the registration text.
            command.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            command.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            command.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            command.Parameters["@nnumber"].Value = RegNumber;
            command.Parameters["@wo_id"].Value = Wo_id;
            command.Parameters["@user_id"].Value = User_id;
            DataTable table = AccessSP.Table_SP(dbString, "AC_MAINT_HELI001", command);
            // The command only carries parameters, so disposing it after the call leaves the table
            // already returned by AccessSP untouched.
            command.Dispose();
            command = null;
            return table;
        }

        /// <summary>
        /// Follows the same steps as LoadRecord but runs AC_MAINT_HELI003 and has no registration
        /// parameter, so it is keyed only on work order and user.
        /// </summary>
        public static DataTable RefreshLogBookValuesFromMaintenanceRecord(string dbString, long Wo_id, long User_id)
        {
            SqlCommand command = new SqlCommand();
            command.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            command.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            command.Parameters["@wo_id"].Value = Wo_id;
            command.Parameters["@user_id"].Value = User_id;
            DataTable table = AccessSP.Table_SP(dbString, "AC_MAINT_HELI003", command);
            command.Dispose();
            command = null;
            return table;
        }

        /// <summary>
        /// Sends the whole record in one call to AC_MAINT_HELI002, mapping each argument one to one
        /// onto a parameter of matching name. The engine groups differ: engine 2 has no gear
        /// values, and NG and NP exist for engine 1 only. Adding a field therefore means changing
        /// the signature, the Add list and the Value list together.
        /// </summary>
        public static string SaveRecord(string dbString, int ID, long User_id, string Notes, double Actt, double Actc, double Ac_trq, double Hoist_trq, double Rins, double Iids, double Hobbs, double Correction, double Eng1_ttsn, double Eng1_tcsn, double Eng1_tso, double Eng1_cso, double Eng1_comp_ttsn, double Eng1_comp_tcsn, double Eng1_comp_ttsoh, double Eng1_turb_ttsn, double Eng1_turb_tcsn, double Eng1_ttsoh, double Eng1_gear_ttsn, double Eng1_gear_tcsn, double Eng1_gear_ttsoh, double Eng2_ttsn, double Eng2_tcsn, double Eng2_tso, double Eng2_cso, double Eng2_comp_ttsn, double Eng2_comp_tcsn, double Eng2_comp_ttsoh, double Eng2_turb_ttsn, double Eng2_turb_tcsn, double Eng2_ttsoh, string RegistrationExpires, string GrossWeight, double Eng1_NG, double Eng1_NP, double XTube_Landings, double Eng1_Correction, double Eng2_Correction)
        {
            SqlCommand command = new SqlCommand();
            command.Parameters.Add("@id", SqlDbType.Int, 4);
            command.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            // A size of -1 declares a varchar(max) parameter, so Notes has no length cap on the
            // client side.
            command.Parameters.Add("@notes", SqlDbType.VarChar, -1);
            command.Parameters.Add("@actt", SqlDbType.Float, 8);
            command.Parameters.Add("@actc", SqlDbType.Float, 8);
            command.Parameters.Add("@ac_trq", SqlDbType.Float, 8);
            command.Parameters.Add("@hoist_trq", SqlDbType.Float, 8);
            command.Parameters.Add("@rins", SqlDbType.Float, 8);
            command.Parameters.Add("@iids", SqlDbType.Float, 8);
            command.Parameters.Add("@hobbs", SqlDbType.Float, 8);
            command.Parameters.Add("@correction", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_tso", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_cso", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_comp_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_comp_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_comp_ttsoh", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_turb_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_turb_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_ttsoh", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_gear_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_gear_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_gear_ttsoh", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_tso", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_cso", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_comp_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_comp_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_comp_ttsoh", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_turb_ttsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_turb_tcsn", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_ttsoh", SqlDbType.Float, 8);
            // @reg_expires is declared here with the others but gets its value only after the date
            // check further down.
            command.Parameters.Add("@reg_expires", SqlDbType.DateTime, 8);
            command.Parameters.Add("@gross_weight", SqlDbType.VarChar, 20);
            command.Parameters.Add("@eng1_ng", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_np", SqlDbType.Float, 8);
            command.Parameters.Add("@xtube_landings", SqlDbType.Float, 8);
            command.Parameters.Add("@eng1_correction", SqlDbType.Float, 8);
            command.Parameters.Add("@eng2_correction", SqlDbType.Float, 8);
            command.Parameters["@id"].Value = ID;
            command.Parameters["@user_id"].Value = User_id;
            command.Parameters["@notes"].Value = Notes;
            command.Parameters["@actt"].Value = Actt;
            command.Parameters["@actc"].Value = Actc;
            command.Parameters["@ac_trq"].Value = Ac_trq;
            command.Parameters["@hoist_trq"].Value = Hoist_trq;
            command.Parameters["@rins"].Value = Rins;
            command.Parameters["@iids"].Value = Iids;
            command.Parameters["@hobbs"].Value = Hobbs;
            command.Parameters["@correction"].Value = Correction;
            command.Parameters["@eng1_ttsn"].Value = Eng1_ttsn;
            command.Parameters["@eng1_tcsn"].Value = Eng1_tcsn;
            command.Parameters["@eng1_tso"].Value = Eng1_tso;
            command.Parameters["@eng1_cso"].Value = Eng1_cso;
            command.Parameters["@eng1_comp_ttsn"].Value = Eng1_comp_ttsn;
            command.Parameters["@eng1_comp_tcsn"].Value = Eng1_comp_tcsn;
            command.Parameters["@eng1_comp_ttsoh"].Value = Eng1_comp_ttsoh;
            command.Parameters["@eng1_turb_ttsn"].Value = Eng1_turb_ttsn;
            command.Parameters["@eng1_turb_tcsn"].Value = Eng1_turb_tcsn;
            command.Parameters["@eng1_ttsoh"].Value = Eng1_ttsoh;
            command.Parameters["@eng1_gear_ttsn"].Value = Eng1_gear_ttsn;
            command.Parameters["@eng1_gear_tcsn"].Value = Eng1_gear_tcsn;
            command.Parameters["@eng1_gear_ttsoh"].Value = Eng1_gear_ttsoh;
            command.Parameters["@eng2_ttsn"].Value = Eng2_ttsn;
            command.Parameters["@eng2_tcsn"].Value = Eng2_tcsn;
            command.Parameters["@eng2_tso"].Value = Eng2_tso;
            command.Parameters["@eng2_cso"].Value = Eng2_cso;
            command.Parameters["@eng2_comp_ttsn"].Value = Eng2_comp_ttsn;
            command.Parameters["@eng2_comp_tcsn"].Value = Eng2_comp_tcsn;
            command.Parameters["@eng2_comp_ttsoh"].Value = Eng2_comp_ttsoh;
            command.Parameters["@eng2_turb_ttsn"].Value = Eng2_turb_ttsn;
            command.Parameters["@eng2_turb_tcsn"].Value = Eng2_turb_tcsn;
            command.Parameters["@eng2_ttsoh"].Value = Eng2_ttsoh;
            // GrossWeight stays text in a VarChar(20) parameter rather than a number, so the
            // caller's string is sent as given.
            command.Parameters["@gross_weight"].Value = GrossWeight;
            command.Parameters["@eng1_ng"].Value = Eng1_NG;
            command.Parameters["@eng1_np"].Value = Eng1_NP;
            command.Parameters["@xtube_landings"].Value = XTube_Landings;
            command.Parameters["@eng1_correction"].Value = Eng1_Correction;
            command.Parameters["@eng2_correction"].Value = Eng2_Correction;
            // Text that is empty or that TextFuncs.IsDate rejects is stored as SQL NULL instead of
            // failing the call. The empty test runs first, so "" sends DBNull without reaching
            // IsDate. A string that IsDate accepts is passed on as text for the DateTime parameter
            // to convert.
            if ((RegistrationExpires == "") || !CalvaTia.Text.TextFuncs.IsDate(RegistrationExpires))
            {
                command.Parameters["@reg_expires"].Value = DBNull.Value;
            }
            else
            {
                command.Parameters["@reg_expires"].Value = RegistrationExpires;
            }
            // The string the procedure reports is returned unchanged; this method does not
            // interpret it.
            string str = AccessSP.NonQuery_ReturnStringResult(dbString, "AC_MAINT_HELI002", command);
            command.Dispose();
            command = null;
            return str;
        }

        /// <summary>
        /// Forwards TT, TC and CurrentHobbs as floats and Is_direct_add as a bit for the aircraft
        /// given by NNumber to AC_MAINT_HELI_UPDATETIMES. Any meaning of the flag lies in the
        /// procedure, and the method returns its string result as is.
        /// </summary>
        public static string UpdateTimes(string dbString, long User_id, string NNumber, bool Is_direct_add, double TT, double TC, double CurrentHobbs)
        {
            SqlCommand command = new SqlCommand();
            command.Parameters.Add("@user_id", SqlDbType.BigInt, 8);
            command.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            // The bool maps directly onto the Bit parameter: true becomes 1 and false becomes 0.
            command.Parameters.Add("@is_direct_add", SqlDbType.Bit, 1);
            command.Parameters.Add("@tt", SqlDbType.Float, 8);
            command.Parameters.Add("@tc", SqlDbType.Float, 8);
            command.Parameters.Add("@current_hobbs", SqlDbType.Float, 8);
            command.Parameters["@user_id"].Value = User_id;
            command.Parameters["@nnumber"].Value = NNumber;
            command.Parameters["@is_direct_add"].Value = Is_direct_add;
            command.Parameters["@tt"].Value = TT;
            command.Parameters["@tc"].Value = TC;
            command.Parameters["@current_hobbs"].Value = CurrentHobbs;
            string str = AccessSP.NonQuery_ReturnStringResult(dbString, "AC_MAINT_HELI_UPDATETIMES", command);
            command.Dispose();
            command = null;
            return str;
        }
    }
}
