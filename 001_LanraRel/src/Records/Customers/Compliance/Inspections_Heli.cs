/*
 * Static data-access layer for helicopter compliance items and their inspections. Each method
 * builds a SqlCommand that holds only typed parameters. It passes that command, the connection
 * string and a stored procedure name to AccessSP, then disposes the command and returns the
 * DataSet, DataTable or string that AccessSP produced. No state is kept between calls, so the
 * methods can be called in any order, and the procedures decide what each result contains.
 * SaveRecord is the only method that reshapes its input, mapping the type and engine strings to
 * small integers before sending them.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using CalvaTia.Data;
using CalvaTia.Text;

namespace LanraRel.Records.Customers.Compliance
{
	/// <summary>
	/// Summary description for Inspections_Heli.
	/// </summary>
	public class Inspections_Heli
	{
		/// <summary>
		/// Every member is static, so an instance carries nothing.
		/// </summary>
		public Inspections_Heli()
		{
		
		}

		/// <summary>
		/// All four inputs go to procedure 001 in one call; how the id, the navigation values and
		/// the name combine is settled inside that procedure.
		/// </summary>
		public static DataSet LoadRecord(string dbString, int RecordID, string GotoName, long Navigate_ACID, int Navigate_Direction) 
		{
			SqlCommand myCommand = new SqlCommand();

			myCommand.Parameters.Add("@id", SqlDbType.Int);
			myCommand.Parameters.Add("@nav_acid", SqlDbType.BigInt);
			myCommand.Parameters.Add("@nav_direction", SqlDbType.Int);
            // GotoName is declared varchar(50); a longer string is cut to that size when the
            // command runs.
            myCommand.Parameters.Add("@goto_name", SqlDbType.VarChar, 50);

			myCommand.Parameters["@id"].Value = RecordID;
			myCommand.Parameters["@nav_acid"].Value = Navigate_ACID;
			myCommand.Parameters["@nav_direction"].Value = Navigate_Direction;
            myCommand.Parameters["@goto_name"].Value = GotoName;

			DataSet ds;
			ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_001", myCommand);
			myCommand.Dispose(); myCommand = null;
			return ds;
		}


        /// <summary>
        /// Passes the aircraft id and user id to procedure 004 and returns the DataSet it produces.
        /// </summary>
        public static DataSet AddNewRecord(string dbString, long UserID, long ACID)
		{
			SqlCommand myCommand = new SqlCommand();

			myCommand.Parameters.Add("@acid", SqlDbType.BigInt);
            myCommand.Parameters.Add("@userid", SqlDbType.BigInt);

            myCommand.Parameters["@acid"].Value = ACID;
            myCommand.Parameters["@userid"].Value = UserID;

			DataSet ds;
            ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_004", myCommand);
			myCommand.Dispose(); myCommand = null;
			return ds;
		}



        public static DataSet DeleteRecord(string dbString, int ID, long UserID, bool LoadNextRecord) 
		{
			SqlCommand myCommand = new SqlCommand();

			myCommand.Parameters.Add("@id", SqlDbType.Int);
            myCommand.Parameters.Add("@userid", SqlDbType.BigInt);
            myCommand.Parameters.Add("@load_record", SqlDbType.Bit);

			myCommand.Parameters["@id"].Value = ID;
            myCommand.Parameters["@userid"].Value = UserID;
            myCommand.Parameters["@load_record"].Value = LoadNextRecord;

			DataSet ds;
			ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_003", myCommand);
			myCommand.Dispose(); myCommand = null;
			return ds;
		}


        public static DataTable GotoNames(string dbString, long ACID)
		{
			// should only be used for helicopters!!
			SqlCommand myCommand = new SqlCommand();

			myCommand.Parameters.Add("@acid", SqlDbType.BigInt);
			myCommand.Parameters["@acid"].Value = ACID;

			DataTable dt;
            // Uses AccessSP.Table_SP, so the caller gets a single DataTable rather than a DataSet.
            dt = AccessSP.Table_SP(dbString, "Compliance_Insp_Heli_005", myCommand);
			myCommand.Dispose(); myCommand = null;
			return dt;
		}




		public static DataSet SaveRecord(string dbString, long Userid, 
			bool Reload_Record, long Id, string Name, string Chapter_ref,
			string Notes, bool Inactive,  string Type, bool AllowNegHours,
			bool Is_Days, string EngineNum, string Meter, bool Is_Bulletin,
            string AmendmentNo, bool IsOneTime, double Interval_hrs,
			double Interval_cycles, double Interval_months) 
		{
			// "OH" maps to 1 and "OC" to 2. Anything else maps to 0, including null, "oh" or "
			// OH", because == compares strings exactly.
			int myType = 0; 
			if(Type == "OH") 
				myType = 1; 
			else if(Type == "OC") 
				myType = 2; 
			else
				myType = 0; // do nothing

			// The engine number defaults to 1, and only the exact string "#2" selects 2, so "#1",
			// "", null or "2" all send 1.
			int myEngNum = 1;
			if(EngineNum == "#2")
				myEngNum = 2;

			SqlCommand myCommand = new SqlCommand();
            myCommand.Parameters.Add("@userid", SqlDbType.BigInt);
            myCommand.Parameters.Add("@reload_record", SqlDbType.Bit);
            myCommand.Parameters.Add("@id", SqlDbType.BigInt);
			myCommand.Parameters.Add("@name", SqlDbType.VarChar, 50);
			// Size -1 declares varchar(max), so notes are not held to 50 characters like the other
			// text parameters.
			myCommand.Parameters.Add("@notes", SqlDbType.VarChar, -1);
			myCommand.Parameters.Add("@chapter_ref", SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@inactive", SqlDbType.Bit);
			myCommand.Parameters.Add("@type", SqlDbType.SmallInt);
			myCommand.Parameters.Add("@allow_neg_hours", SqlDbType.Bit);
			myCommand.Parameters.Add("@interval_hrs", SqlDbType.Float);
			myCommand.Parameters.Add("@interval_cycles", SqlDbType.Float);
			// Interval_months arrives as a double but is declared Int, so it is converted when the
			// command executes.
			myCommand.Parameters.Add("@interval_months", SqlDbType.Int);
			myCommand.Parameters.Add("@is_days", SqlDbType.Bit);
			myCommand.Parameters.Add("@eng_num", SqlDbType.TinyInt);
			myCommand.Parameters.Add("@meter", SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@is_bulletin", SqlDbType.Bit);
            myCommand.Parameters.Add("@is_one_time", SqlDbType.Bit);
            myCommand.Parameters.Add("@amendment_no", SqlDbType.VarChar, 50);


            // Values are assigned by name, so their order need not match the Add calls above;
            // @type and @eng_num get the mapped codes, not the raw strings.
            myCommand.Parameters["@userid"].Value = Userid;
            myCommand.Parameters["@reload_record"].Value = Reload_Record;
            myCommand.Parameters["@id"].Value = Id;
			myCommand.Parameters["@name"].Value = Name;
			myCommand.Parameters["@notes"].Value = Notes;
			myCommand.Parameters["@chapter_ref"].Value = Chapter_ref;
			myCommand.Parameters["@inactive"].Value = Inactive;
			myCommand.Parameters["@allow_neg_hours"].Value = AllowNegHours;
			myCommand.Parameters["@type"].Value = myType;
			myCommand.Parameters["@interval_hrs"].Value = Interval_hrs;
			myCommand.Parameters["@interval_cycles"].Value = Interval_cycles;
			myCommand.Parameters["@interval_months"].Value = Interval_months;
			myCommand.Parameters["@is_days"].Value = Is_Days;
			myCommand.Parameters["@eng_num"].Value = myEngNum;
			myCommand.Parameters["@meter"].Value = Meter;
			myCommand.Parameters["@is_bulletin"].Value = Is_Bulletin;
            myCommand.Parameters["@is_one_time"].Value = IsOneTime;
            myCommand.Parameters["@amendment_no"].Value = AmendmentNo;


			DataSet ds;
			ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_002", myCommand);
			myCommand.Dispose(); myCommand = null;
			return ds;
		}
		
		

		/// <summary>
		/// Sends Compliance_id, the two user ids, Actt, Actc, the inspection date, the historical
		/// flag and the notes to procedure 006, and returns its DataSet.
		/// </summary>
		public static DataSet AddInspection(string dbString, int Compliance_id, long Ebis_user, long Signoff_user, double Actt,double Actc, 
										string Date_inspect, bool Is_historical, string Notes) 
		{
			SqlCommand c = new SqlCommand();

			c.Parameters.Add("@compliance_id", SqlDbType.Int);
			c.Parameters.Add("@ebis_user", SqlDbType.BigInt);
            c.Parameters.Add("@signoff_user", SqlDbType.BigInt);
			c.Parameters.Add("@actt", SqlDbType.Float);
			c.Parameters.Add("@actc", SqlDbType.Float);
			c.Parameters.Add("@date_inspect", SqlDbType.DateTime);
			c.Parameters.Add("@is_historical", SqlDbType.Bit);
			c.Parameters.Add("@notes", SqlDbType.VarChar, 100);

			c.Parameters["@compliance_id"].Value = Compliance_id;
            c.Parameters["@ebis_user"].Value = Ebis_user;
            c.Parameters["@signoff_user"].Value = Signoff_user;
			c.Parameters["@actt"].Value = Actt;
			c.Parameters["@actc"].Value = Actc;
			// An empty string, or one that TextFuncs.IsDate rejects, is sent as DBNull instead of
			// reaching the DateTime parameter as text. A string that passes, such as "3/14/2010",
			// is sent as is and converted when the command executes.
			if(Date_inspect == "" || !TextFuncs.IsDate(Date_inspect))
				c.Parameters["@date_inspect"].Value = DBNull.Value;
			else 
				c.Parameters["@date_inspect"].Value = Date_inspect;

			c.Parameters["@is_historical"].Value = Is_historical;
			// Notes are declared varchar(100) here, unlike the varchar(max) notes in SaveRecord.
			c.Parameters["@notes"].Value = Notes;

			DataSet ds;
			ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_006", c);
			c.Dispose(); c = null;
			return ds;
		}


		/// <summary>
		/// Both the parent compliance id and the inspection id go to procedure 007, which returns a
		/// DataSet.
		/// </summary>
		public static DataSet DeleteInspection(string dbString, int Compliance_id, int ID) 
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@compliance_id", SqlDbType.Int);
			c.Parameters.Add("@id", SqlDbType.Int);

			c.Parameters["@compliance_id"].Value = Compliance_id;
			c.Parameters["@id"].Value = ID;

			DataSet ds;
			ds = AccessSP.DataSet_SP(dbString, "Compliance_Insp_Heli_007", c);
			c.Dispose(); c = null;
			return ds;
		}


        /// <summary>
        /// Sends the registration string, the inspection type and the one-time bulletin flag to
        /// Compliance_Heli_ListItems and returns the resulting table.
        /// </summary>
        public static DataTable List_AllItems(string ConnectionString, string RegNumber, int InspectionType, bool IncludeOneTimeBulletins)
        {
            SqlCommand c = new SqlCommand();
            c.Parameters.Add("@nnumber", SqlDbType.VarChar, 50);
            c.Parameters.Add("@type", SqlDbType.Int);
            c.Parameters.Add("@include_one_time", SqlDbType.Int);

            c.Parameters["@nnumber"].Value = RegNumber;
            c.Parameters["@type"].Value = InspectionType;
            c.Parameters["@include_one_time"].Value = IncludeOneTimeBulletins;

            DataTable dt = AccessSP.Table_SP(ConnectionString, "Compliance_Heli_ListItems", c);
            c.Dispose();
            c = null;

            return dt;
        }



        /// <summary>
        /// Sends the source and target registration strings, the three Do_ flags, the one-time
        /// bulletin flag and the user id to Compliance_Helicopter_Duplicate.
        /// </summary>
        public static string Duplicate_Compliance_Items(string ConnectionString, long User_id, string From_nnumber, string To_nnumber,
            bool Do_inspect, bool IncludeOneTimeBulletins, bool Do_airframe, bool Do_engine)
        {
            SqlCommand c = new SqlCommand();
            c.Parameters.Add("@from_nnumber", SqlDbType.VarChar, 50);
            c.Parameters.Add("@to_nnumber", SqlDbType.VarChar, 50);
            c.Parameters.Add("@do_inspect", SqlDbType.Bit);
            c.Parameters.Add("@do_airframe", SqlDbType.Bit);
            c.Parameters.Add("@do_engine", SqlDbType.Bit);
            c.Parameters.Add("@user_id", SqlDbType.BigInt);
            c.Parameters.Add("@include_one_time_sb", SqlDbType.Bit);

            c.Parameters["@from_nnumber"].Value = From_nnumber;
            c.Parameters["@to_nnumber"].Value = To_nnumber;
            c.Parameters["@do_inspect"].Value = Do_inspect;
            c.Parameters["@do_airframe"].Value = Do_airframe;
            c.Parameters["@do_engine"].Value = Do_engine;
            c.Parameters["@user_id"].Value = User_id;
            c.Parameters["@include_one_time_sb"].Value = IncludeOneTimeBulletins;

            string sRet = "";
            // The string from AccessSP replaces the empty default and is returned unchanged.
            sRet = AccessSP.NonQuery_ReturnStringResult(ConnectionString, "Compliance_Helicopter_Duplicate", c);
            c.Dispose();
            c = null;
            return sRet;
        }
	}   // end Inspections_Heli
}
