/*
 * Seeds the option and lookup tables with starting rows when they are empty.
 * CreateDefaultsIfNeeded counts the rows of each table in turn. It calls the matching Create_
 * method only when that count is zero, so a table that already holds any row, even one entered by
 * a user, is left untouched. Each Create_ method sends a single batch of INSERT statements through
 * AccessSP.Manual_Query. All of these batches are fixed text except the logbook statement, which
 * is bound to a location through parameters. Options_LogBook_Statements is the only table counted
 * per location; every other table is counted across the whole database.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;


namespace LanraRel.Config
{
	/// <summary>
	/// Every seeding method is static, so callers use the class name and never need an instance.
	/// </summary>
	public class Defaults
	{
		public Defaults()
		{
		}


		//***** CreateDefaultsIfNeeded ***********************************
		//INPUT:  ConnectionString, LocationID
		//OUTPUT: none
		//Create defaults in the Option files
		public static void CreateDefaultsIfNeeded(string ConnectionString, string LocationID)
		{
			// count takes the integer results of the Manual_Query_Int checks, while d takes the
			// one-row table from each Manual_Query_DataSet check.
			int count=0;
			DataTable d;
			// This command carries only the @loc_id parameter for the logbook check; the
			// table-wide checks pass null in its place.
			SqlCommand cmd=new SqlCommand();



			//get the options
			Options_All all=new Options_All(ConnectionString);
			all.LoadInfo();

			
			//**************** WO_Status Level 2 *********************************
			d=AccessSP.Manual_Query_DataSet(ConnectionString
				, "SELECT isnull(count(id),0) FROM WO_Status", null).Tables[0];
			// isnull(count(id),0) comes back as one row with one column, so Rows[0][0] is the
			// count; zero means WO_Status is empty and all seven work order statuses are inserted.
			if(Convert.ToInt32(d.Rows[0][0])==0)	Create_WOStatus(ConnectionString);
			
			
			//***** WO_Item_Status Level 2 *********************************
			d=AccessSP.Manual_Query_DataSet(ConnectionString
				, "SELECT isnull(count(id),0) FROM WO_Item_Status", null).Tables[0];
			// An empty WO_Item_Status is filled by Create_Categories, whose name differs from the
			// table it writes to.
			if(Convert.ToInt32(d.Rows[0][0])==0)	Create_Categories(ConnectionString);


			//***** SIGN-OFFS *********************************
			d=AccessSP.Manual_Query_DataSet(ConnectionString
				, "SELECT isnull(count(id),0) FROM Options_Signoffs", null).Tables[0];
			// Sign-offs are seeded once for the whole database, not per location.
			if(Convert.ToInt32(d.Rows[0][0])==0)	Create_Signoffs(ConnectionString);


			
			//***** DepartWORO  *********************************
			d=AccessSP.Manual_Query_DataSet(ConnectionString
				, "SELECT isnull(count(id),0) FROM Options_Departs_WORO", null).Tables[0];
			// WORO departments start with a single row, so any later department added by hand
			// stops this from running again.
			if(Convert.ToInt32(d.Rows[0][0])==0)	Create_WORO_Departments(ConnectionString);


			//***** LogBook Terms and Statements  *********************************
			cmd.Parameters.Clear();
			// The count is per location, so a new LocationID gets its own statement even when
			// other locations already have one.
			cmd.Parameters.Add("@loc_id", LocationID);
			d=AccessSP.Manual_Query_DataSet(ConnectionString
				, "SELECT isnull(count(id),0) FROM Options_LogBook_Statements WHERE loc_id = @loc_id"
				, cmd).Tables[0];
			// The same LocationID is passed on, so the inserted statement lands under the location
			// that was just counted.
			if(Convert.ToInt32(d.Rows[0][0])==0)	Create_LogBookStatement(ConnectionString, LocationID);

			

			//***** Terms  *********************************
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_Terms", null);
			// From here on the checks use Manual_Query_Int, which hands back the count directly;
			// count() over an empty table yields 0, so no isnull is used.
			if(count==0)	Create_Terms(ConnectionString);




			//***** Shipping  *********************************
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_Shipping", null);
			if(count==0)	Create_ShippingMethods(ConnectionString);



			//***** Credit Cards  *********************************
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_CCards", null);
			if(count==0)	Create_CreditCards(ConnectionString);


			//***** VENDOR SUPPLIER Class *********************************
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_VendorClass", null);
			if(count==0)	Create_VendorClass(ConnectionString);


			//********************************************************
			//**** CURRENCY ****
			//********************************************************
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_Currency", null);
			// The currency list and the default currency are checked separately, so a database
			// holding one but not the other gets only the missing table filled.
			if(count==0)	
				Create_CurrencyInfo(ConnectionString);

			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_Currency_Default", null);
			if(count==0)	
				Create_DefaultCurrency(ConnectionString);

		

			//*********************
			//******* PARTS *******
			//*********************
			//Condition
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_PartConditions", null);
			// Each parts lookup table is checked on its own, so a partly seeded database is
			// completed table by table.
			if(count==0) Create_DefaultConditions(ConnectionString);

			//Part Type
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_PartTypes", null);
			if(count==0) Create_DefaultPartType(ConnectionString);

			//Supplier
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_PartSuppliers", null);
			if(count==0) Create_DefaultSupplier(ConnectionString);

			//Unit of Measurement
			count=AccessSP.Manual_Query_Int(ConnectionString
				, "SELECT count(id) FROM Options_UnitOfMeasure", null);
			if(count==0) Create_DefaultUnitOfMeasurement(ConnectionString);
		}//end, CreateDefaults


		public static void Create_WOStatus(string ConnectionString)
		{
			// status_type groups the statuses: five rows of type Open ordered 1 to 5, then
			// Completed and Void, which both carry status_order 6.
			string sql="INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Open','Open',1);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Pending','Open',2);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Review','Open',3);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Billing','Open',4);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Tracking','Open',5);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Completed','Completed',6);"
				+" INSERT INTO WO_Status (status, status_type, status_order) VALUES ('Void','Void',6)";
			// No parameters are needed because every value is literal text in the batch.
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_WOStatus

		public static void Create_Categories(string ConnectionString)
		{
			// Thirteen category names are inserted in alphabetical order as one batch.
			string sql="INSERT INTO WO_Item_Status (status) VALUES ('Airframe Recommended');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Airworthy Airframe');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Airworthy Appliance');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Airworthy Engine');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Airworthy Prop');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Avionics Estimate');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Avionics Recommended');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Customer Rejected');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Customer Recommended');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Engine Recommended');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Hidden Damage Inspection');"
				+" INSERT INTO WO_Item_Status (status) VALUES ('Outside Labor');"
				+"INSERT INTO WO_Item_Status (status) VALUES ('Pitot Static')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_Categories

		public static void Create_DefaultConditions(string ConnectionString)
		{
			// Four part conditions go into Options_PartConditions in a single call.
			string sql="INSERT INTO Options_PartConditions (condition) VALUES ('As Removed');"			
				+" INSERT INTO Options_PartConditions (condition) VALUES ('New');"
				+" INSERT INTO Options_PartConditions (condition) VALUES ('Overhauled')"
				+" INSERT INTO Options_PartConditions (condition) VALUES ('Yellow Tagged')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_DefaultConditions

		public static void Create_DefaultUnitOfMeasurement(string ConnectionString)
		{
			// 'EA' is the only unit seeded, and that one row is enough to keep the count check
			// from seeding again.
			string sql="INSERT INTO Options_UnitOfMeasure (unit_measure) VALUES ('EA')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_DefaultUOM

		public static void Create_DefaultPartType(string ConnectionString)
		{
			// Two part types; the same two words also appear elsewhere, as a vendor class and as a
			// WORO department.
			string sql="INSERT INTO Options_PartTypes (part_type) VALUES ('Avionics');"			
				+" INSERT INTO Options_PartTypes (part_type) VALUES ('Maintenance')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_DefaultPartType

		public static void Create_DefaultSupplier(string ConnectionString)
		{
			// Four supplier names are seeded, and users can extend the list afterward.
			string sql="INSERT INTO Options_PartSuppliers (supplier) VALUES ('Cessna');"			
				+" INSERT INTO Options_PartSuppliers (supplier) VALUES ('Piper');"
				+" INSERT INTO Options_PartSuppliers (supplier) VALUES ('Mooney');"
				+" INSERT INTO Options_PartSuppliers (supplier) VALUES ('Cirrus')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_DefaultSupplier

		public static void Create_Signoffs(string ConnectionString)
		{
			// print_on_invoice is 0 for the first three sign-offs and 1 for the last three.
			string sql="INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('Hidden Damage', 0);"			
				+" INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('Prelim Inspection', 0);"
				+" INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('In Process', 0);"
				+" INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('Inspector Code', 1);"
				+" INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('Function Check', 1);"
				+" INSERT INTO Options_Signoffs (name, print_on_invoice) VALUES ('Final Inspection', 1)";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_Signoffs
		


		public static void Create_Terms(string ConnectionString)
		{
			// Terms are stored as plain text codes, with one row each for COD and the three NET
			// periods.
			string sql="INSERT INTO Options_Terms (term) VALUES ('COD');"			
				+" INSERT INTO Options_Terms (term) VALUES ('NET30');"
				+" INSERT INTO Options_Terms (term) VALUES ('NET45');"
				+" INSERT INTO Options_Terms (term) VALUES ('NET60')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_Terms


		public static void Create_CurrencyInfo(string ConnectionString)
		{
			// Seeds one currency row with the name Dollars, int_id 1033, rate 1 and exchange_id
			// USD.
			string sql="INSERT INTO Options_Currency (currency_name, int_id, rate, exchange_id) VALUES ('Dollars', 1033, 1, 'USD')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_Currency

		public static void Create_DefaultCurrency(string ConnectionString)
		{
			// Repeats the name and int_id from Create_CurrencyInfo, so the two currency tables
			// agree on the seeded currency.
			string sql="INSERT INTO Options_Currency_Default (currency_name, int_id) VALUES ('Dollars', 1033)";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}//end, Create_DefaultCurrency



		public static void Create_CreditCards(string ConnectionString)
		{
			// Four card names are inserted in one batch.
			string sql="INSERT INTO Options_CCards (cc_name) VALUES ('Visa');"
				+" INSERT INTO Options_CCards (cc_name) VALUES ('MasterCard');"
				+" INSERT INTO Options_CCards (cc_name) VALUES ('Discover');"
				+" INSERT INTO Options_CCards (cc_name) VALUES ('American Express')";
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}

		public static void Create_VendorClass(string ConnectionString)
		{
			// Three vendor classes are inserted in one batch.
			string sql="INSERT INTO Options_VendorClass (class_item) VALUES ('Avionics');"
				+" INSERT INTO Options_VendorClass (class_item) VALUES ('Parts');"
				+" INSERT INTO Options_VendorClass (class_item) VALUES ('OSR')" ;
			AccessSP.Manual_Query(ConnectionString, sql, null);
		}
		
		public static void Create_ShippingMethods(string ConnectionString)
		{
			// Six shipping methods are seeded: four UPS variants and two FedEx services.
			string sql="INSERT INTO Options_Shipping (ship) VALUES ('UPS');"
				+" INSERT INTO Options_Shipping (ship) VALUES ('UPS Blue');"
				+" INSERT INTO Options_Shipping (ship) VALUES ('UPS Red');"
				+" INSERT INTO Options_Shipping (ship) VALUES ('UPS Saver');"
				+" INSERT INTO Options_Shipping (ship) VALUES ('FedEx Overnight');"
				+" INSERT INTO Options_Shipping (ship) VALUES ('FedEx 2-Day')"
				;
			AccessSP.Manual_Query(ConnectionString, sql, null);		
		}

		
		//***** WORO_DEPARTMENTS ***********************
		public static void Create_WORO_Departments(string ConnectionString)
		{
			// Seeds the single department row that the count check in CreateDefaultsIfNeeded looks
			// for.
			string sql="INSERT INTO Options_Departs_WORO (depart) VALUES ('Maintenance')";
			AccessSP.Manual_Query(ConnectionString, sql, null);

		}//end, WORO_DEPARTMENTS



		//***** LOGBOOK TERMS AND STATEMENTS ***********************
		public static void Create_LogBookStatement(string ConnectionString, string LocationID)
		{
			//Maintenace Release
			string sql="INSERT INTO Options_LogBook_Statements (loc_id, name, statement) VALUES (@loc_id, @name, @statement)";
			// The values go in as parameters rather than inside the SQL text, so the long
			// statement with its apostrophes and line breaks needs no escaping.
			SqlCommand cmd=new SqlCommand();
			cmd.Parameters.Add("@loc_id", LocationID);
			cmd.Parameters.Add("@name", "Statement #1");
			// The text opens with a title line followed by a blank line (\r\n\r\n), and its
			// bracketed markers such as [*Reg Num*] and [*Work Order*] are stored exactly as
			// written.
			cmd.Parameters.Add("@statement", "Maintenance Release\r\n\r\nThe aircraft and/or component(s) on [*Reg Num*] was "
				+"repaired and inspected in accordance with current FARs rules of the Federal Aviation Regulations and was found "
				+"Airworthy for return to service.  Pertinent details of the repair are on file at this repair station under "
				+"[*Work Order Words*] No. [*Work Order*], Dated [*Date*].");
			AccessSP.Manual_Query(ConnectionString, sql, cmd);

		}//end, logbook statement
	
	
	}//end, class
}
