/*
 * Reads stock data for parts from SQL Server stored procedures and returns quantities, prices and
 * serial number lists, mostly through the CalvaTia.Data.AccessSP helpers. GetFullStockInfo reads
 * one multi-table result for a part at a location and fills a FullStockInfo. It then calls
 * GetStockInfo and GetStockInfoForCustomer for quantities and applies auto pricing and a dealer
 * price. The ShowSerialsForCondition overloads filter a serial table already in memory by setting
 * a DataView RowFilter, with MakeWhereStatementForCustomerInfo adding the customer's registration
 * numbers. The remaining methods each wrap one stored procedure, and GetStockInfo_AllLocations and
 * TransferStockInfo reuse GetStockInfo; every member is static, so no state is shared between
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Windows;
using LanraRel.Config;

namespace LanraRel.Records.MasterParts
{
	/// <summary>
	/// Summary description for StockInfo.
	/// </summary>
	public class StockInfo
	{

		/// <summary>
		/// There is no instance state, because every member is static and is called without an
		/// instance.
		/// </summary>
		public StockInfo()
		{
		}

		//these are helper methods for the lists of serial numbers that
		//get loaded into the list of items to bill when in the customer document editors
		//static
		#region "Show Lists Of Serial Numbers For Conditions"

		//Builds the where statement for all registration numbers of the customer (or the single registration number),
		//plus the customer itself when a CustomerName is given
		public static string MakeWhereStatementForCustomerInfo(string ConnectionString, string SQLWhere_FieldName, string CustomerName, string RegNumber)
		{
			// The expression is built in results; returning an empty string means no owner filter
			// could be made.
			string results = "";
			string where_item = "";

			// The customer branch wins. When CustomerName is not empty, RegNumber is ignored and
			// every registration number listed for the customer becomes an OR term. Both names are
			// expected as empty strings, because a null passes these != "" checks and reaches
			// Replace.
			if (CustomerName != "")
			{
				System.Data.DataTable dt = LanraRel.Records.Customers.Aircraft.ListRegNumbersForCustomer(ConnectionString, CustomerName);
				for (int i = 0; i < dt.Rows.Count; i++)
				{
					// Single quotes are doubled so the value stays inside its quoted literal in
					// the filter expression, e.g. O'Neil becomes 'O''Neil'.
					where_item = SQLWhere_FieldName + " = '" + dt.Rows[i][0].ToString().Replace("'", "''") + "'";
					// Only the first term goes without a leading OR. For example, rows N1 and N2
					// with the field cust_id give "cust_id = 'N1' OR cust_id = 'N2'".
					if (i == 0)
					{
						results = where_item;
					}
					else
					{
						results += " OR " + where_item;
					}
				}
			}
			else if (RegNumber != "")
			{
				// A single registration number is used only when no customer name was given.
				results = SQLWhere_FieldName + " = '" + RegNumber.Replace("'", "''") + "'";
			}

			where_item = null;

			// The customer name is also matched against the same field, so items stored under the
			// name itself pass too. For example, ACME with one registration row N1 gives
			// "((cust_id = 'N1') OR (cust_id = 'ACME'))". The outer parentheses keep the group
			// whole when a caller appends it after another OR.
			if (CustomerName != "")
			{
				// This covers a customer with no registration rows, which gives just the name
				// test.
				if (results == "")
				{
					results = "(" + SQLWhere_FieldName + " = '" + CustomerName.Replace("'", "''") + "')";
				}
				else
				{
					results = "((" + results + ") OR (" + SQLWhere_FieldName + " = '" + CustomerName.Replace("'", "''") + "'))";
				}
			}

			// The result is empty only when both CustomerName and RegNumber are empty, and callers
			// check for that before appending it.
			return results;
		}

		//Because there is no ConnectionString, it uses only those serials that came back from the stored procedure
		//This will not list from the cust_id or nnumbers of the current customer / registration number since we don't know that from the stored proc.
		public static System.Data.DataView ShowSerialsForCondition(System.Data.DataTable dt, string Condition, string PreExistingWhereStatement)
		{
			// Empty customer, registration and connection values are passed, so the filter uses
			// only Condition, STOCK and the given statement. If PreExistingWhereStatement is also
			// empty, the customer helper gets empty names and returns an empty string without
			// querying the database.
			return ShowSerialsForCondition(dt, Condition, "", "", PreExistingWhereStatement, "");
		}

		//This makes the where statements up to look for all serial numbers that:
		//      have the proper condition (Condition)
		//      are owned by STOCK
		//      are owned by this customer / registration number
		//NOTE: ConnectionString = mandatory
		//NOTE: CustomerName and RegNumber = optional (but use of "" is recommended rather than null)
		public static System.Data.DataView ShowSerialsForCondition(System.Data.DataTable dt, string Condition, string CustomerName, string RegNumber, string ConnectionString)
		{
			// An empty pre-existing statement is passed, so the customer lookup always runs, and
			// it queries the database whenever CustomerName is not empty.
			return ShowSerialsForCondition(dt, Condition, CustomerName, RegNumber, "", ConnectionString);
		}

		//This makes the where statements up to look for all serial numbers that:
		//      have the proper condition (Condition)
		//      are owned by STOCK
		//      are owned by this customer / registration number
		//		or match the PreExistingWhereStatement when one is given
		//NOTE: ConnectionString = mandatory when no PreExistingWhereStatement is given
		//NOTE: CustomerName and RegNumber = optional (but use of "" is recommended rather than null)
		public static System.Data.DataView ShowSerialsForCondition(System.Data.DataTable dt, string Condition, string CustomerName, string RegNumber, string PreExistingWhereStatement, string ConnectionString)
		{
			// The view wraps dt itself. An empty table is returned unfiltered, which shows its
			// zero rows.
			System.Data.DataView dv = new System.Data.DataView(dt);

			// Skipping the filter on an empty table also skips the registration number query.
			if (dt.Rows.Count > 0)
			{
				// The parenthesis opened here is closed only after all owner alternatives are
				// added, so Condition applies to each of them. Example: Condition NEW with owner
				// term X gives "Condition = 'NEW' AND (cust_id = 'STOCK' OR X)". dt must have
				// Condition and cust_id columns.
				string mywhere = "Condition = '" + Condition.Replace("'", "''") + "' AND (cust_id = 'STOCK'";
				string where_customer = "";

                // A given statement replaces the customer lookup rather than being combined with
                // it. It is inserted verbatim, so it must be a valid RowFilter expression over
                // dt's columns.
                if (PreExistingWhereStatement != "")
                {
                    mywhere += " OR " + PreExistingWhereStatement;
                }
                else
                {
                    where_customer = MakeWhereStatementForCustomerInfo(ConnectionString, "cust_id", CustomerName, RegNumber);
                    if (where_customer != "")
                    {
                        mywhere += " OR " + where_customer;
                    }
                }


				//End the main WHERE search string				
				mywhere += ")";

				// DataView parses the expression on assignment, so a malformed expression or an
				// unknown column throws here.
				dv.RowFilter = mywhere;

				mywhere = null;
				where_customer = null;
			}
					
			return dv;
		}

		#endregion

		/// <summary>
		/// Builds a FullStockInfo for one part at one location from the five result sets of
		/// MParts_GetInfoForAddScreen, read by position. Table 0 holds part details, 1 location and
		/// order levels, 2 the OTC quote quantity, 3 serial numbers and 4 a discount markup. Most
		/// unreadable numbers fall back to 0. PartExists is set true only when table 0 has a row.
		/// </summary>
		public static FullStockInfo GetFullStockInfo(string ConnectionString, string LocationID, bool DealerIsOverCost, bool DoNotUseMarkup, string PartNumber, bool IsIndivInspection, bool AlsoGetForCustomer, string CustomerName, string RegNumber)
		{
            // markup comes from column 7 and feeds only the dealer price calculation; it is not
            // stored in x.
            double markup = 0;
            FullStockInfo x = new FullStockInfo();
            x.AllSerialNumbers = new System.Data.DataTable();
            StockQuantity stock = new StockQuantity();
            // Fields that are not filled below, for instance when the part has no row, keep
            // whatever Clear leaves in them.
            ClearFullStockInfo.Clear(ref x);

            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = PartNumber;
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@loc_id"].Value = LocationID;

            // Tables 0 to 4 are indexed without a count check, so the procedure must return at
            // least five result sets or the indexer throws.
            System.Data.DataSet DS = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "MParts_GetInfoForAddScreen", cmd);
            if (DS.Tables[0].Rows.Count > 0)
            {
                // Columns are read by ordinal, so their order must match the procedure's select
                // list.
                System.Data.DataRow DR = DS.Tables[0].Rows[0];

                x.PartExists = true;
                x.PartNumber = DR[0].ToString();
                x.Description = DR[1].ToString();

                // This is an exact, case-sensitive match; any other text, including empty, counts
                // as not serialized.
                if (DR[2].ToString() == "Serialized") x.IsSerializedPart = true;
                else x.IsSerializedPart = false;

                x.Superseded = DR[3].ToString();

                try
                {
                    x.Cost = Convert.ToDouble(DR[4].ToString());
                }
                catch (Exception)
                {
                    x.Cost = 0;
                }
                try
                {
                    x.Retail = Convert.ToDouble(DR[5].ToString());
                }
                catch (Exception)
                {
                    x.Retail = 0;
                }
                try
                {
                    x.ListPrice = Convert.ToDouble(DR[6].ToString());
                }
                catch (Exception)
                {
                    x.ListPrice = 0;
                }
                try
                {
                    markup = Convert.ToDouble(DR[7].ToString());
                }
                catch (Exception)
                {
                    markup = 0;
                }
                x.Supplier = DR[8].ToString();
                x.DiscountCode = DR[9].ToString();

                // This flag conversion is outside any try, so a null or non-boolean column 10
                // throws out of the method. The core charge amount is read only when the flag is
                // true.
                if (Convert.ToBoolean(DR[10].ToString())) // charges core
                {
                    try
                    {
                        x.CoreCharge = Convert.ToDouble(DR[11].ToString());
                    }
                    catch (Exception)
                    {
                        x.CoreCharge = 0;
                    }

                }
                else
                {
                    x.CoreCharge = 0;
                }

                // One try covers both the flag and the amount, so a bad value in either gives a
                // fee of 0.
                try
                {
                    if (Convert.ToBoolean(DR[12].ToString())) // charge hazrd fee
                    {
                        x.HazardousFee = Convert.ToDouble(DR[13].ToString());
                    }
                    else
                    {
                        x.HazardousFee = 0;
                    }
                }
                catch (Exception)
                {
                    x.HazardousFee = 0;
                }

                x.HazardousNotes = DR[14].ToString();
                x.UnitofMeasure = DR[15].ToString();
                x.Notes = DR[16].ToString();
                x.FamilyCode = DR[17].ToString();
                try
                {
                    x.AlwaysUseRetail = Convert.ToBoolean(DR[20]);
                }
                catch (Exception)
                {
                    x.AlwaysUseRetail = false;
                }
                // These lookups go by column name. A column absent from the result throws, and the
                // exception is caught, leaving the field as Clear left it or, for Notes_Alert and
                // HasShelfLife, set to a default.
                try
                {
                    x.PartType = DR["part_type"].ToString();
                }
                catch (Exception)
                {
                }
                try
                {
                    x.Weight = Convert.ToDouble(DR["weight"]);
                }
                catch (Exception)
                {
                }
                try
                {
                    x.Weight_Unit = DR["weight_unit"].ToString();
                }
                catch (Exception)
                {
                }
                try
                {
                    x.Notes_Alert = DR["notes_alert"].ToString();
                }
                catch (Exception)
                {
                    x.Notes_Alert = "";
                }
                try
                {
                    x.QtyPerLabel = Convert.ToDouble(DR["qty_per_label"]);
                }
                catch (Exception)
                {
                }
                try
                {
                    x.HasShelfLife = Convert.ToBoolean(DR["has_shelf_life"]);
                }
                catch (Exception)
                {
                    x.HasShelfLife = false;
                }
            }

            // Only GeneralLocation is reset when a conversion fails. If column 2 is null,
            // Qty_MaxLevel is already set, while Qty_MinOrder and Qty_MaxOrder keep their cleared
            // values.
            if (DS.Tables[1].Rows.Count > 0)
            {
                try
                {
                    x.GeneralLocation = DS.Tables[1].Rows[0][0].ToString();
                    x.Qty_MaxLevel = Convert.ToDouble(DS.Tables[1].Rows[0][1]);
                    x.Qty_MinOrder = Convert.ToDouble(DS.Tables[1].Rows[0][2]);
                    x.Qty_MaxOrder = Convert.ToDouble(DS.Tables[1].Rows[0][3]);
                }
                catch (Exception)
                {
                    x.GeneralLocation = "";
                }
            }

            // Only the first row of table 2 is read, and a null or non-numeric value gives 0.
            if (DS.Tables[2].Rows.Count > 0)
            {
                try
                {
                    x.Qty_OnOTCQuotes = Convert.ToDouble(DS.Tables[2].Rows[0][0].ToString());
                }
                catch (Exception)
                {
                    x.Qty_OnOTCQuotes = 0;
                }
            }
            // Copy detaches the serial table from DS, so it survives the Clear and Dispose of DS
            // at the end.
            x.AllSerialNumbers = DS.Tables[3].Copy();
            // Stock quantity comes from a second round trip to MParts_GetStock rather than from
            // DS. The Qty_Owners it returns is not used here.
            stock = GetStockInfo(ConnectionString, PartNumber, LocationID, IsIndivInspection);
            x.Qty_Stock = stock.Qty_Stock;
            // Qty_Others holds the OTC quote quantity alone.
            x.Qty_Others = x.Qty_OnOTCQuotes;

            // The customer quantity is fetched only when requested and when at least one
            // identifier is not empty. It is passed the serialized flag read from table 0.
            if (AlsoGetForCustomer && (CustomerName != "" || RegNumber != ""))
            {
                x.Qty_ForCustomer = GetStockInfoForCustomer(ConnectionString, PartNumber, x.IsSerializedPart, LocationID, CustomerName, RegNumber);
            }
            else
            {
                x.Qty_ForCustomer = 0;
            }

            // Auto pricing may replace Retail using Cost and the current Retail, unless the part
            // always uses its stored retail. This must run before the dealer price, which reads
            // x.Retail.
            if (!x.AlwaysUseRetail && LanraRel.Config.Options.AutoPriceParts(ConnectionString, LocationID))
            {
                x.Retail = LanraRel.Config.AutoPartPricing.GetAutoRetail(ConnectionString, LocationID, x.Cost, x.Retail);
            }

            // The discount markup overrides the part's markup only when the part has a discount
            // code and table 4 gives a non-zero value, and then DealerIsOverCost is forced false.
            // Example: a code is set and table 4 gives 0, so the part markup and DealerIsOverCost
            // are used. A null in table 4 makes Convert throw.
            if (DS.Tables[4].Rows.Count > 0 && x.DiscountCode != "")
            {
                double discount_markup = Convert.ToDouble(DS.Tables[4].Rows[0][0]);
                if (discount_markup != 0)
                {
                    x.DealerPrice = CalvaTia.Math.PricingCalcs.GetDealerPrice(DoNotUseMarkup, false, x.Cost, x.Retail, discount_markup);
                }
                else
                {
                    x.DealerPrice = CalvaTia.Math.PricingCalcs.GetDealerPrice(DoNotUseMarkup, DealerIsOverCost, x.Cost, x.Retail, markup);
                }
            }
            else
            {
                x.DealerPrice = CalvaTia.Math.PricingCalcs.GetDealerPrice(DoNotUseMarkup, DealerIsOverCost, x.Cost, x.Retail, markup);
            }

            // The data set is emptied and disposed; the serial numbers were copied out earlier and
            // are unaffected.
            DS.Clear();
            DS.AcceptChanges();
            DS.Dispose();
            DS = null;
            cmd.Dispose();
            cmd = null;

            return x;
        }

		//LAST EDITED:  09/26/2007
		//USE:			Takes the pn, loc_id, and new pn, then moves all of the stock info to the new part number, leaving the current
		//				pn with qty of 0, 0, and nothing for alt locations (if it has an alt addess)
		public static bool TransferStockInfo(string ConnectionString, string UserName, string LocationID, string CurrentPartNumber, string NewPartNumber, bool IsIndivInspection)
		{
			StockQuantity myqty = new StockQuantity();
			// Quantities are read before the move, so both history entries record the amounts held
			// prior to the transfer.
			myqty = StockInfo.GetStockInfo(ConnectionString, CurrentPartNumber, LocationID, IsIndivInspection);

			// Example: stock 5 and owners 2 give "(Stock = 5, Owners = 2)" and a before-transfer
			// quantity of 7.
			string History_StockInfo = "(Stock = " + myqty.Qty_Stock.ToString() + ", Owners = " + myqty.Qty_Owners.ToString() + ")";
			double Qty_BeforeTransfer = myqty.Qty_Owners + myqty.Qty_Stock;

			bool results = false;

            // The using block closes the connection even if ExecuteNonQuery throws; such an
            // exception propagates to the caller with no history written.
            using (SqlConnection cn = new SqlConnection(ConnectionString))
			{
				cn.Open();

				SqlCommand cmd = new SqlCommand();
				cmd.Connection = cn;
				cmd.CommandText = "MParts_Stock_ChangePN";
				cmd.CommandType = System.Data.CommandType.StoredProcedure;

				cmd.Parameters.Add("@current_part_number", System.Data.SqlDbType.VarChar, 50);
				cmd.Parameters["@current_part_number"].Value = CurrentPartNumber;

				cmd.Parameters.Add("@new_part_number", System.Data.SqlDbType.VarChar, 50);
				cmd.Parameters["@new_part_number"].Value = NewPartNumber;

				cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
				cmd.Parameters["@loc_id"].Value = LocationID;

				// The affected-row count decides the outcome. History is written and true returned
				// only when it is above 0; otherwise the method returns false.
				int I = cmd.ExecuteNonQuery();

				cn.Close();

				if (I > 0)
				{
					// Each part number gets its own entry with the same before-transfer quantity
					// and stock summary, and quotes in the part numbers are doubled in the text.
					History.AddHistory_Stock_General(ConnectionString, LocationID, UserName, CurrentPartNumber, "Moved all stock information to: " + NewPartNumber.Replace("'", "''") + " " + History_StockInfo, Qty_BeforeTransfer);
					History.AddHistory_Stock_General(ConnectionString, LocationID, UserName, NewPartNumber, "Moved all stock information from: " + CurrentPartNumber.Replace("'", "''") + " " + History_StockInfo, Qty_BeforeTransfer);
					results = true;
				}
				cmd.Dispose();
				cmd = null;
			}

			return results;
		}

		//LAST EDITED: 11/09/2006
		//USE:			For stock screen and calls the function below by passing only the needed primary keys
		//				and determining the appropriate IsSerialized value before sending the final function
		//
		//Edited 11/27/2006 - This keeps the same calling procedure as it always has, but the below function is being changed
		//					  to allow us to pass the nn numbers. (T)his function needs to know of other nn numbers if the
		//					  customer's ownership is required in getting the proper qty.
		public static double GetStockInfoForCustomer(string ConnectionString, string PartNumber, string LocationID, string CustomerName, string RegNumber)
		{
			// An extra database call finds whether the part is serialized before delegating to the
			// full overload.
			return StockInfo.GetStockInfoForCustomer(ConnectionString, PartNumber, General.IsPartSerialized(ConnectionString, PartNumber), LocationID, CustomerName, RegNumber);
		}

		public static System.Data.DataTable GetCostAndQty_ByDepartment(string ConnectionString, string PartNumber, string LocationID)
		{
			// The part and location go to MParts_CostInfo_ByDepartment, and its table is returned
			// as produced.
			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = (object)PartNumber;
			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = (object)LocationID;

			System.Data.DataTable results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_CostInfo_ByDepartment", cmd);
			cmd.Dispose();
			cmd = null;
			return results;
		}

        public static double GetStockInfoForCustomer(string ConnectionString, string PartNumber, bool IsSerialized, string LocationID, string CustomerName, string RegNumber)
        {
            // Part, location, registration number and customer name go to
            // MParts_GetStockInfo_Customer, and the single double that AccessSP.Double_SP yields
            // is returned.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);
                cmd.Parameters["@part_number"].Value = (object)PartNumber;
                cmd.Parameters["@loc_id"].Value = (object)LocationID;
                cmd.Parameters["@nnumber"].Value = (object)RegNumber;
                cmd.Parameters["@customer_name"].Value = (object)CustomerName;

            double results = CalvaTia.Data.AccessSP.Double_SP(ConnectionString, "MParts_GetStockInfo_Customer", cmd);
            cmd.Dispose();
            return results;
        }
        
        //LAST EDITED:  11/09/2006
		//USE:			For the stock screen to queary what kind of numbers we might get back
		//				from the Stock Screen and List Inventory Pages
        public static StockQuantity GetStockInfo(string ConnectionString, string PartNumber, string LocationID, bool IsIndivInspection)
        {
            StockQuantity myqty = new StockQuantity();
            System.Data.DataSet dts = new System.Data.DataSet();
			// The adapter is created with empty command text that is replaced before Fill. The
			// first result set's qty becomes Qty_Stock and the second's becomes Qty_Owners.
			System.Data.SqlClient.SqlDataAdapter da = new System.Data.SqlClient.SqlDataAdapter("", ConnectionString);
			da.SelectCommand.CommandType = System.Data.CommandType.StoredProcedure;
			da.SelectCommand.CommandText = "MParts_GetStock";
			da.SelectCommand.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			da.SelectCommand.Parameters["@part_number"].Value = PartNumber;
			da.SelectCommand.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            da.SelectCommand.Parameters["@loc_id"].Value = LocationID;
            da.SelectCommand.Parameters.Add("@IsIndivInspect", System.Data.SqlDbType.Bit, 1);
            da.SelectCommand.Parameters["@IsIndivInspect"].Value = IsIndivInspection;
			da.Fill(dts);
			da.Dispose();

            // A missing table, an empty table or a null qty each gives 0, and only the first row
            // is read. Example: one table with qty 4 gives Stock 4 and Owners 0.
            if (dts.Tables.Count >= 1)
            {
                if (dts.Tables[0].Rows.Count == 0)
                {
                    myqty.Qty_Stock = 0;
                }
                else if (dts.Tables[0].Rows[0]["qty"] == System.DBNull.Value)
                {
                    myqty.Qty_Stock = 0;
                }
                else
                {
                    myqty.Qty_Stock = Convert.ToDouble(dts.Tables[0].Rows[0]["qty"]);
                }
            }
            else
            {
                myqty.Qty_Stock = 0;
            }


            if (dts.Tables.Count >= 2)
            {
                if (dts.Tables[1].Rows.Count == 0)
                {
                    myqty.Qty_Owners = 0;
                }
                else if (dts.Tables[1].Rows[0]["qty"] == System.DBNull.Value)
                {
                    myqty.Qty_Owners = 0;
                }
                else
                {
                    myqty.Qty_Owners = Convert.ToDouble(dts.Tables[1].Rows[0]["qty"]);
                }
            }
            else
            {
                myqty.Qty_Owners = 0;
            }

            dts.Dispose();
            dts = null;
            da = null;

            return myqty;
        }

		//LAST EDITED 11/10/2007
		//USE:			Gets the money value of a part number for easier view in the main stock screen.
        public static double[] TotalValueOfPart(string ConnectionString, string PartNumber, string LocationID, bool IsIndivInspection)
		{
			// The two values stay 0 unless the procedure returns exactly two result sets.
			double[] Results = new double[2];
			Results[0] = 0;
			Results[1] = 0;

			System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
			cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@part_number"].Value = PartNumber;

			cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			cmd.Parameters["@loc_id"].Value = LocationID;

            cmd.Parameters.Add("@IsIndivInspect", System.Data.SqlDbType.Bit, 1);
            cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspection;
            string sql = "MParts_GetStockValue";
			System.Data.DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, sql, cmd);
			// The first row of each set is read without a row check, so an empty set or a null
			// value throws rather than leaving 0. Element 0 comes from the first set and element 1
			// from the second.
			if (ds.Tables.Count == 2)
			{
				Results[0] = Convert.ToDouble(ds.Tables[0].Rows[0][0]);
				Results[1] = Convert.ToDouble(ds.Tables[1].Rows[0][0]);
			}

			cmd.Dispose();
			cmd = null;
			ds.Dispose();
			ds = null;

			return Results;
		}

		//LAST EDITED:	11/10/2007
		//USE:			When using alternates, this method will allow us
		//				to ask the server to give us an answer.
        //
        //NEW NOTES:    12/3/2007: Changed so that this sends the part_number and loc_id to 
        //                        the SPROC rather than sending the complete stock info object

        public static System.Data.DataTable GetStockAdjustList_ForAlternates(string ConnectionString, string PartNumber, string LocationID)
		{
            // The part and location go to MParts_ListStockInfo_Alternates, and its table is
            // returned as produced.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = (object)PartNumber;
            cmd.Parameters["@loc_id"].Value = (object)LocationID;
			System.Data.DataTable results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_ListStockInfo_Alternates", cmd);
            cmd.Dispose();
            cmd = null;
            return results;
		}

		//LAST EDITED:	01/16/2007
		//USE:			Used by stock screen to gather all stock info on a part for all locations
		
		public static System.Data.DataTable GetStockInfo_AllLocations(string ConnectionString, string PartNumber, bool IsIndivInspection)
		{
            // A fresh StockQuantity receives the totals, so this overload discards them and
            // returns only the per-location table.
            return GetStockInfo_AllLocations(ConnectionString, PartNumber, IsIndivInspection, new StockQuantity());
		}

        public static System.Data.DataTable GetStockInfo_AllLocations(string ConnectionString, string PartNumber, bool IsIndivInspection, StockQuantity returnAllInfo)
        {
			// Column 0 of each company row is used as the location ID. Each location costs one
			// GetStockInfo round trip.
			System.Data.DataTable dt_comp = LanraRel.Config.Company_MLocations.ListAllCompanies(ConnectionString);

			System.Data.DataTable dt_stocks = new System.Data.DataTable("StockInfo");
			dt_stocks.Columns.Add("Location", System.Type.GetType("System.String"));
			dt_stocks.Columns.Add("Qty Stock", System.Type.GetType("System.Double"));
			dt_stocks.Columns.Add("Qty Other", System.Type.GetType("System.Double"));
			StockQuantity mystocks;
            System.Data.DataRow dr;

            // The totals are reset before summing, so any values already in returnAllInfo are not
            // added in.
            returnAllInfo.Qty_Stock = 0;
            returnAllInfo.Qty_Owners = 0;

			for (int i = 0; i < dt_comp.Rows.Count; i++)
			{
				dr = dt_stocks.NewRow();
				dr["Location"] = dt_comp.Rows[i][0].ToString();

                mystocks = LanraRel.Records.MasterParts.StockInfo.GetStockInfo(ConnectionString, PartNumber, dt_comp.Rows[i][0].ToString(), IsIndivInspection);
				dr["Qty Stock"] = mystocks.Qty_Stock;
				dr["Qty Other"] = mystocks.Qty_Owners;

				dt_stocks.Rows.Add(dr);

                // Example: locations A with (3, 1) and B with (2, 0) give two rows and totals of
                // Stock 5 and Owners 1.
                returnAllInfo.Qty_Stock = returnAllInfo.Qty_Stock + mystocks.Qty_Stock;
                returnAllInfo.Qty_Owners = returnAllInfo.Qty_Owners + mystocks.Qty_Owners;
			}
			dt_comp.Dispose();
			dt_comp = null;

			return dt_stocks;
		}

        public static System.Data.DataTable GetConditionsAndQty(string ConnectionString, string LocationID, string PartNumber, string CustomerName, string RegNumber)
        {
            // Part, location, customer name and registration number go to
            // MParts_ListConditions_ForPart, and its table is returned.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@part_number", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@customer_name", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters["@part_number"].Value = (object)PartNumber;
            cmd.Parameters["@loc_id"].Value = (object)LocationID;
            cmd.Parameters["@customer_name"].Value = CustomerName;
            cmd.Parameters["@nnumber"].Value = RegNumber;
            
            System.Data.DataTable results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_ListConditions_ForPart", cmd);
            cmd.Dispose();
            cmd = null;
            return results;
        }

        public static bool QtyOK_MarkPartQtyOK(string ConnectionString, string LocationID, string PartNumber, long UserID, bool IsIndivInspect)
        {
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@pn", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@user_id", System.Data.SqlDbType.Int);
			cmd.Parameters.Add("@indiv_inspect", System.Data.SqlDbType.Bit);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@pn"].Value = PartNumber;
            // Convert.ToInt32 throws OverflowException for a UserID outside the Int32 range.
            cmd.Parameters["@user_id"].Value = System.Convert.ToInt32(UserID);
			cmd.Parameters["@indiv_inspect"].Value = IsIndivInspect;

            // The method returns true as soon as this call returns, whatever the procedure did.
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_PhysInvent_MarkPartOK", cmd);

            cmd.Dispose();
            cmd = null;

            return true;          
        }

        public static System.Data.DataTable QtyOK_ListPartsNotOKRecently(string ConnectionString, string LocationID, int Days)
        {
            // The location and day count go to MParts_PhysInvent_PartsNotOKRecently, and its table
            // is returned as produced.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();
            cmd.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@days", System.Data.SqlDbType.Int);

            cmd.Parameters["@loc_id"].Value = LocationID;
            cmd.Parameters["@days"].Value = Days;

            System.Data.DataTable results = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_PhysInvent_PartsNotOKRecently", cmd);
            cmd.Dispose();
            cmd = null;
            return results;
        }

	}
}
