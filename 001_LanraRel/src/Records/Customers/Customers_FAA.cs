/*
 * Moves FAA registration data into the customer tables through stored procedures, and reads it
 * back. ImportCustomer and ImportAircraft each fill a SqlCommand with sized parameters and hand it
 * to AccessSP. ClearInfo runs a clearing procedure with no parameters. Import_FromFAA_ToEBis
 * passes one FAA record ID to a procedure and returns the two IDs from the first row it gets back.
 * ImportCustomer and UpdateRegistrationExpires share the same conversion of a YYYYMMDD string into
 * a date. Get_Info looks a record up by registration number and builds one strct_FAACustomer from
 * up to four result tables, using SetInfo to copy a row; the methods are static and share no
 * state.
 */
using System;
using System.Data;
using LanraRel.Records;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Text;

namespace LanraRel.Records.Customers
{
	public class Customers_FAA
	{
		public Customers_FAA()
		{
		}
		/// <summary>
		/// This takes the Imported FAA customers and imports them while creating default work orders and invoices for import for each aircraft
		/// </summary>
		public static long[] Import_FromFAA_ToEBis(string ConnectionString, long FAA_ID)
		{
			// Index 0 receives the first column and index 1 the second column of the procedure's
			// first result row. Both stay 0 when no row comes back or a value will not convert. If
			// only the second conversion fails, the first value is kept.
			long[]i = new long[2];  // this returns the cust_id and ac_id
			i[0] = 0;
			i[1] = 0;
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@faa_id", SqlDbType.BigInt, 8);
			myCommand.Parameters["@faa_id"].Value = FAA_ID;

			DataSet ds = AccessSP.DataSet_SP(ConnectionString, "Customer_CreateFromFAAInfo", myCommand);
			myCommand.Dispose();
			myCommand = null;
			try
			{
				i[0] = Convert.ToInt64(ds.Tables[0].Rows[0][0]);
				i[1] = Convert.ToInt64(ds.Tables[0].Rows[0][1]);
			}
			catch (Exception)
			{
			}
			ds.Dispose();
			ds = null;

			return i;
		}
		/// <summary>
		/// Clears the FAA Import files in preparation for new ones that are being copied over
		/// </summary>
		public static void ClearInfo(string ConnectionString)
		{
			SqlCommand myCommand = new SqlCommand();
			// Runs "ClearAll" with an empty parameter collection, so the procedure alone decides
			// what is removed.
			AccessSP.NonQuery(ConnectionString, "ClearAll", myCommand);
			myCommand.Dispose();
			myCommand = null;
		}
		public static void ImportCustomer(
			string ConnectionString, 
			string RegistrationNumber, 
			string Serial, 
			string AC_Year, 
			string AC_Code, 
			string Name, 
			string Address, 
			string Address2,
			string City,
			string State,
			string Zip,
			string Country,
			string AC_RegExpires)
		{
			// Each text parameter's declared size matches the length given to TextFuncs.Left for
			// its value; for example, @name is 50 and Name goes through Left(Name, 50).
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 10);
			myCommand.Parameters.Add("@serial", SqlDbType.VarChar, 25);
			myCommand.Parameters.Add("@ac_year", SqlDbType.VarChar, 5);
			myCommand.Parameters.Add("@ac_code", SqlDbType.VarChar, 10);
			myCommand.Parameters.Add("@name", SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@address", SqlDbType.VarChar, 100);
			myCommand.Parameters.Add("@address2", SqlDbType.VarChar, 100);
			myCommand.Parameters.Add("@city", SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@state", SqlDbType.VarChar, 20);
			myCommand.Parameters.Add("@zip", SqlDbType.VarChar, 20);
			myCommand.Parameters.Add("@country", SqlDbType.VarChar, 50);
			myCommand.Parameters.Add("@expires", SqlDbType.DateTime, 8);
			
			myCommand.Parameters["@nnumber"].Value = TextFuncs.Left(RegistrationNumber, 10);
			myCommand.Parameters["@serial"].Value = TextFuncs.Left(Serial, 25);
			myCommand.Parameters["@ac_year"].Value = TextFuncs.Left(AC_Year, 5);
			myCommand.Parameters["@ac_code"].Value = TextFuncs.Left(AC_Code, 10);
			myCommand.Parameters["@name"].Value = TextFuncs.Left(Name, 50);
			myCommand.Parameters["@address"].Value = TextFuncs.Left(Address, 100);
			myCommand.Parameters["@address2"].Value = TextFuncs.Left(Address2, 100);
			myCommand.Parameters["@city"].Value = TextFuncs.Left(City, 50);
			myCommand.Parameters["@state"].Value = TextFuncs.Left(State, 20);
			myCommand.Parameters["@zip"].Value = TextFuncs.Left(Zip, 20);
			myCommand.Parameters["@country"].Value = TextFuncs.Left(Country, 50);
			try 
			{
				// AC_RegExpires is read as eight characters in year-month-day order and rearranged
				// into month/day/year. Characters 4-5 become the month, 6-7 the day and 0-3 the
				// year. DateTime.Parse then reads that string with the current culture's rules.
				string TheDateString = 
					AC_RegExpires.Substring(4, 2)
					+ "/"
					+ AC_RegExpires.Substring(6, 2)
					+ "/"
					+ AC_RegExpires.Substring(0, 4);
				DateTime aDate = DateTime.Parse(TheDateString);
				myCommand.Parameters["@expires"].Value = aDate.ToShortDateString();
			}
			catch (Exception)
			{
				// A null input, one shorter than eight characters, or text that will not parse
				// lands here, so the customer is still added, with no expiry date.
				myCommand.Parameters["@expires"].Value = System.DBNull.Value;
			}
			AccessSP.String_SP(ConnectionString, "Customers_Add", myCommand);
			myCommand.Dispose();
			myCommand = null;
		}
		public static void ImportAircraft(
			string ConnectionString, 
			string AC_Code, 
			string Make, 
			string Model)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@ac_code", SqlDbType.VarChar, 10);
			myCommand.Parameters.Add("@make", SqlDbType.VarChar, 20);
			myCommand.Parameters.Add("@model", SqlDbType.VarChar, 20);
			
			// Make and model are limited to 20 characters, matching their parameter sizes. The
			// aircraft code is limited to 10, the same limit ImportCustomer uses for @ac_code.
			myCommand.Parameters["@ac_code"].Value = TextFuncs.Left(AC_Code, 10);
			myCommand.Parameters["@make"].Value = TextFuncs.Left(Make, 20);
			myCommand.Parameters["@model"].Value = TextFuncs.Left(Model, 20);
			AccessSP.String_SP(ConnectionString, "Aircraft_Add", myCommand);
			myCommand.Dispose();
			myCommand = null;
		}
		public static void UpdateRegistrationExpires(
			string ConnectionString, 
			string NNumber, 
			string DateInYYYYMMDDFormat)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 10);
			myCommand.Parameters.Add("@expires", SqlDbType.DateTime, 8);

			myCommand.Parameters["@nnumber"].Value = TextFuncs.Left(NNumber, 10);
			// Uses the same year-month-day rearranging as ImportCustomer, but here the stored
			// procedure call sits inside the try. A date that fails to parse skips the update
			// entirely. An error from the call itself is also swallowed, so the caller gets no
			// sign of failure.
			try 
			{
				string TheDateString = 
					DateInYYYYMMDDFormat.Substring(4, 2)
					+ "/"
					+ DateInYYYYMMDDFormat.Substring(6, 2)
					+ "/"
					+ DateInYYYYMMDDFormat.Substring(0, 4);
				DateTime aDate = DateTime.Parse(TheDateString);
				myCommand.Parameters["@expires"].Value = aDate.ToShortDateString();
				AccessSP.NonQuery(ConnectionString, "Customer_UpdateRegExpires", myCommand);

			}
			catch (Exception)
			{
			}
			myCommand.Dispose();
			myCommand = null;
		}
		#region Get Info
		/// <summary>
		/// From a datarow, populate a strct_FAACUstomer
		/// </summary>
		private static void SetInfo(ref strct_FAACustomer s, DataRow r)
		{
			// Name, addresses and city are re-cased word by word, while state, zip, country, year
			// and serial are copied unchanged. RegistrationNumber, AC_Make and AC_Model are not
			// touched, so the caller's values for them remain.
			s.Name = TextFuncs.CapitalizeFirstLetter_EveryWord(r["name"].ToString());
			s.Address = TextFuncs.CapitalizeFirstLetter_EveryWord(r["address"].ToString());
			s.Address2 = TextFuncs.CapitalizeFirstLetter_EveryWord(r["address2"].ToString());
			s.City = TextFuncs.CapitalizeFirstLetter_EveryWord(r["city"].ToString());
			s.State = r["state"].ToString();
			s.Zip = r["zip"].ToString();
			s.Country = r["country"].ToString();
			s.AC_Year = r["ac_year"].ToString();
			s.Serial = r["serial"].ToString();

		}
		public static strct_FAACustomer Get_Info(
			string ConnectionString, 
			string RegistrationNumber)
		{
			SqlCommand myCommand = new SqlCommand();
			myCommand.Parameters.Add("@nnumber", SqlDbType.VarChar, 10);
			myCommand.Parameters["@nnumber"].Value = RegistrationNumber;
			DataSet ds = AccessSP.DataSet_SP(ConnectionString, "Customers_GetInfo", myCommand);

			// Every string field starts as empty, so any field that no result row fills comes back
			// as "" rather than null. RegistrationNumber is never filled and is always returned
			// empty.
			strct_FAACustomer strct = default(strct_FAACustomer);
			strct.AC_Make = "";
			strct.AC_Model = "";
			strct.AC_Year = "";
			strct.Address = "";
			strct.Address2 = "";
			strct.City = "";
			strct.Country = "";
			strct.Name = "";
			strct.RegistrationNumber = "";
			strct.Serial = "";
			strct.State = "";
			strct.Zip = "";

			// Results are read by position: table 0 holds the main row and table 1 its make and
			// model. Tables 2 and 3 hold a second row and its make and model, which are used only
			// when the first row gave no name.
			if (ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count > 0)
			{
				DataRow Row = ds.Tables[0].Rows[0];
				SetInfo(ref strct, Row);
			}
			// make and model
			if (ds.Tables.Count > 1 && ds.Tables[1].Rows.Count > 0)
			{
				strct.AC_Make = TextFuncs.CapitalizeFirstLetter_EveryWord(ds.Tables[1].Rows[0]["make"].ToString());
				strct.AC_Model = TextFuncs.CapitalizeFirstLetter_EveryWord(ds.Tables[1].Rows[0]["model"].ToString());
			}
			// If an individual
			if (strct.Name == "" 
				&& ds.Tables.Count == 4 
				&& ds.Tables[2].Rows.Count > 0
				&& ds.Tables[3].Rows.Count > 0)
			{
				// Reached only when table 0 gave an empty or missing name, exactly four tables
				// came back, and tables 2 and 3 both have rows. This row and the make and model
				// from table 3 replace whatever tables 0 and 1 set.
				DataRow Row = ds.Tables[2].Rows[0];
				SetInfo(ref strct, Row);
				if (ds.Tables[3].Rows.Count > 0)
				{
					strct.AC_Make = TextFuncs.CapitalizeFirstLetter_EveryWord(ds.Tables[3].Rows[0]["make"].ToString());
					strct.AC_Model = TextFuncs.CapitalizeFirstLetter_EveryWord(ds.Tables[3].Rows[0]["model"].ToString());
				}

			}
			
			myCommand.Dispose();
			myCommand = null;

			return strct;
		}
		#endregion
	}
}
