/*
 * Imports vendor rows from a 23-column file into the Vendors table. A caller sets each column
 * through SetField, starting with column 1, which clears the previous line, and then calls
 * AddRecord. AddRecord skips names that already exist in the database or are blank, and inserts
 * the rest. Problems are appended to an error log that is kept across records until ClearErrorLog
 * is called.
 */
using System;
using System.Data;

namespace LanraRel.Records.Import
{

	public class Import_Vendors
	{
		//Constructor
		public Import_Vendors(string ConnectionString)
		{
			dbString = ConnectionString;
		}

	
		private string VendorName;
		private string Contact;
		private string Address;
		private string Address2;
		private string City;
		private string State;
		private string Zip;
		private string Phone;
		private string Alt_Phone;
		private string Alt_Phone2;
		private string Fax;
		private string Email;
		private string Terms;
		private string Class;
		private string Account;
		private string Notes;
		private string Ship_Address;
		private string Ship_Address2;
		private string Ship_City;
		private string Ship_State;
		private string Ship_Zip;
		private string Country;
		private string Ship_Country;
		private string dbString;
		private string ErrorLog ="";

		public static bool FileLooksValid(string FullPath)
		{
			int NumColumns = CalvaTia.FileIO.ReadLine.NumberOfColumns(FullPath);

			// Only an exact count of 23 columns is accepted, so any extra or missing column
			// rejects the file.
			if (NumColumns == NumberOfColumns)
				return true;
			else
				return false;
		}

		private static int NumberOfColumns {get {return 23;}}

		public void AddRecord()
		{
			// Existence is checked before blankness, so a blank name is looked up too. The
			// blank-name message is logged only when that lookup finds nothing.
			if(LanraRel.Records.Vendors.Vendor.DoesVendorExist(dbString, VendorName))
			{
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Vendor: " + VendorName + ":: Already Exists in Database");
				return;
			}
			else if (VendorName == "")
			{
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Vendor name was blank, therefore could not add");
				return;
			}
				//Setup a new DataSet
			System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
			// Supplies the Vendors column layout; the SqlCommandBuilder below derives the INSERT
			// from this SELECT.
			adapter.SelectCommand.CommandText = "SELECT * FROM Vendors WHERE id = 0";	
		
			DataSet ds = new DataSet();
			// Creating and filling the adapter happen outside the try block, so a connection or
			// query failure here reaches the caller instead of the error log.
			adapter.Fill(ds);

			DataRow DataRow = ds.Tables[0].NewRow();

			try
			{
				//Set the values
				CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

				// Text columns are cut with Left to 49 characters; notes are stored whole.
				DataRow["vendor"] = CalvaTia.Text.TextFuncs.Left(VendorName, 49);
				DataRow["contact"] = CalvaTia.Text.TextFuncs.Left(Contact, 49);
				DataRow["address"] = CalvaTia.Text.TextFuncs.Left(Address, 49);
				DataRow["address2"] = CalvaTia.Text.TextFuncs.Left(Address2, 49);
				DataRow["ship_add"] = CalvaTia.Text.TextFuncs.Left(Ship_Address, 49);
				DataRow["ship_add2"] = CalvaTia.Text.TextFuncs.Left(Ship_Address2, 49);
				DataRow["city"] = CalvaTia.Text.TextFuncs.Left(City, 49);
				DataRow["ship_city"] = CalvaTia.Text.TextFuncs.Left(Ship_City, 49);
				DataRow["state"] = CalvaTia.Text.TextFuncs.Left(State, 49);
				DataRow["ship_state"] = CalvaTia.Text.TextFuncs.Left(Ship_State, 49);
				DataRow["zip"] = CalvaTia.Text.TextFuncs.Left(Zip, 49);
				DataRow["ship_zip"] = CalvaTia.Text.TextFuncs.Left(Ship_Zip, 49);
				DataRow["phone"] = CalvaTia.Text.TextFuncs.Left(Phone, 49);
				DataRow["alt_phone"] = CalvaTia.Text.TextFuncs.Left(Alt_Phone, 49);
				DataRow["alt_phone2"] = CalvaTia.Text.TextFuncs.Left(Alt_Phone2, 49);
				DataRow["fax"] = CalvaTia.Text.TextFuncs.Left(Fax, 49);
				DataRow["email"] = CalvaTia.Text.TextFuncs.Left(Email, 49);
				DataRow["terms"] = CalvaTia.Text.TextFuncs.Left(Terms, 49);
				DataRow["class"] = CalvaTia.Text.TextFuncs.Left(Class, 49);
				DataRow["account"] = CalvaTia.Text.TextFuncs.Left(Account, 49);
				DataRow["notes"] = Notes;
				// The osr, has_sep and show_country flags are always stored as false, whatever the
				// file contains.
				DataRow["osr"] = false;
				DataRow["has_sep"] = false;
				DataRow["country"] = CalvaTia.Text.TextFuncs.Left(Country, 49);
				DataRow["country_ship"] = CalvaTia.Text.TextFuncs.Left(Ship_Country, 49);
				DataRow["show_country"] = false;								
	
				ds.Tables[0].Rows.Add(DataRow);

				System.Data.SqlClient.SqlCommandBuilder builder = new System.Data.SqlClient.SqlCommandBuilder(adapter);

				DataSet changes = ds.GetChanges();
				if(changes != null)
				{
					adapter.Update(changes);
				}			
			}
			catch (System.Exception e)
			{
				// The vendor name goes into each log line so a failed row can be found in the
				// source file.
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Vendor: " + VendorName + ":: " + e.Message, false);
			}
		}

		/// <summary>
		/// Maps column positions 1 to 23 onto the vendor fields. Column 1 clears all fields first,
		/// so it must be set first for each line, and other positions are ignored.
		/// </summary>
		public void SetField(int Count, string val)
		{
			switch (Count)
			{
				case 1:{ClearFields(); VendorName = val; break;}	
				case 2:{Contact=val; break;}
				case 3:{Address=val; break;}	
				case 4:{Address2 = val; break;}	
				case 5:{City = val; break;}	
				case 6:{State = val; break;}	
				case 7:{Zip = val; break;}	
				case 8:{Phone = val; break;}	
				case 9:{Alt_Phone=val; break;}	
				case 10:{Alt_Phone2 = val; break;}	
				case 11:{Fax = val; break;}	
				case 12:{Email = val; break;}	
				case 13: {Terms = val; break;}	
				case 14: {Class = val; break;}	
				case 15:{Account=val; break;}	
				case 16:{Notes=val; break;}
				case 17:{Ship_Address=val; break;}	
				case 18:{Ship_Address2=val; break;}	
				case 19:{Ship_City=val; break;}	
				case 20:{Ship_State=val; break;}	
				case 21:{Ship_Zip=val; break;}
				case 22:{Country=val;break;}
				case 23:{Ship_Country=val;break;}
			}
		}



		public void ClearErrorLog()
		{
			ErrorLog = "";
		}

		public string Get_ErrorLog {get {return ErrorLog;}}

		/// <summary>
		/// Resets every vendor field to an empty string so the next line starts from blanks.
		/// </summary>
		private void ClearFields()
		{
			VendorName = "";
			Contact = "";
			Address = "";
			Address2 = "";
			City = "";
			State = "";
			Zip = "";
			Phone = "";
			Alt_Phone = "";
			Alt_Phone2 = "";
			Notes ="";
			Ship_Address = "";
			Ship_Address2 = "";
			Ship_City = "";
			Ship_State = "";
			Ship_Zip = "";
			Country = "";
			Ship_Country = "";
			Fax = "";
			Email = "";
			Terms = "";
			Class = "";
			Account = "";
		}
	}
}
