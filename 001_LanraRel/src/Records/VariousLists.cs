/*
 * Reads option and lookup tables such as terms, shipping methods and currencies by running named
 * stored procedures and returning their first result set. Each named list method is a one-line
 * call into the parameterless ReturnTable. Two overloads add a location or up to two caller-named
 * parameters, and GetSupplierID returns a single id.
 */
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records
{
	/// <summary>
	/// Holds only static helpers; the public constructor does nothing.
	/// </summary>
	public class VariousLists
	{
        public VariousLists()
        {
        }

        public static DataTable Terms(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetTerms");
        }

        public static DataTable SchedulerEvents(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_Scheduler_Events_List");
        }
        public static DataTable ShippingMethods(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetShipping");
        }

        public static DataTable CustomerClass(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetCustomerClass");
        }

        public static DataTable ListSuppliers(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetSuppliers");
        }

        public static DataTable ListConditions(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetConditions");
        }

        public static DataTable ListVendorClass(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetVendorClass");
        }

        public static DataTable ListWeightUnits(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"UnitMeasure_Weight_GetList");
        }

        public static DataTable ListTypeofParts(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetPartTypes");
        }

        public static DataTable ListUnitOfMeasurements(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetUnitOfMeasures");
        }

        public static DataTable Currencies(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetAllCurrencies");
        }

        public static DataTable CreditCards(string ConnectionString)
        {
            return ReturnTable(ConnectionString,"Options_GetCreditCards");
        }

        //Return a Table
        public static DataTable ReturnTable(string ConnectionString, string SPName)
        {
            // Runs SPName with no parameters; the adapter opens and closes its own connection
            // during Fill. Tables[0] requires the procedure to return at least one result set,
            // otherwise the indexing throws.
            DataSet ds = new DataSet();
            SqlDataAdapter sqlDA = new SqlDataAdapter("", ConnectionString);
            sqlDA.SelectCommand.CommandType = CommandType.StoredProcedure;
            sqlDA.SelectCommand.CommandText = SPName;
            sqlDA.Fill(ds);
            sqlDA.Dispose();
            sqlDA=null;
            // The table is taken out before the DataSet is disposed, and it is what the caller
            // receives.
            DataTable dtTable = ds.Tables[0];
            ds.Dispose();
            ds=null;
            return dtTable;

        }

        public static long GetSupplierID(string ConnectionString,string SupplierName )
        {
            SqlCommand dbc = new SqlCommand();
            dbc.Parameters.Add("@name",SqlDbType.VarChar,50);
            dbc.Parameters["@name"].Value = SupplierName;
            // The supplier name is sent as VarChar(50), and the single id from GetSupplierID is
            // returned.
            long foundID = AccessSP.Long_SP(ConnectionString, "GetSupplierID",dbc);
            dbc.Dispose();dbc=null;
            return foundID;
        }

        //Return a Table
        public static DataTable ReturnTable(string ConnectionString, string SPName,string LocationID)
        {
            // Location variant: the same flow with @loc_id added from LocationID.
            DataSet ds = new DataSet();
            SqlDataAdapter sqlDA = new SqlDataAdapter("", ConnectionString);
            sqlDA.SelectCommand.CommandType = CommandType.StoredProcedure;
            sqlDA.SelectCommand.CommandText = SPName;
            sqlDA.SelectCommand.Parameters.Add("@loc_id",LocationID);
            sqlDA.Fill(ds);
            sqlDA.Dispose();
            sqlDA=null;
            return ds.Tables[0];

        }

        //Return a Table
        public static DataTable ReturnTable(string ConnectionString, string SPName,string var1,string sp_var1,string var2,string sp_var2)
        {
            DataSet ds = new DataSet();
            SqlDataAdapter sqlDA = new SqlDataAdapter("", ConnectionString);
            sqlDA.SelectCommand.CommandType = CommandType.StoredProcedure;
            sqlDA.SelectCommand.CommandText = SPName;
            // Arguments arrive as value first, then parameter name; the second parameter is sent
            // only when its name is not empty.
            sqlDA.SelectCommand.Parameters.Add(sp_var1,var1);
            if (sp_var2!="")
            {
                sqlDA.SelectCommand.Parameters.Add(sp_var2,var2);
            }
            sqlDA.Fill(ds);
            sqlDA.Dispose();
            sqlDA=null;
            return ds.Tables[0];

        }
	}
}
