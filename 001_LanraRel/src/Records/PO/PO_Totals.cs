/*
 * Builds the printable data sets for parts and service purchase orders and saves their totals.
 * GetPO_Parts and GetPO_Service each return a DataSet with three tables: Horiz_Info with one row
 * per line, Vert_Info with a single totals row, and Overview with one header row from
 * GetPO_OverviewInfo. Both totals rows get their tax from Calculate_Tax, which adds up the amounts
 * the location's tax settings mark taxable and multiplies the sum by the vendor's PO tax rate.
 * AddTotalsRecord either takes explicit amounts or reads them back from that Vert_Info row through
 * GetTotals, then writes them with the PO_Totals_AddUpdate stored procedure.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.PO
{
	/// <summary>
	/// Holds no instance state; every public member shown is static and takes the connection
	/// string, so calls need no object and share nothing between them.
	/// </summary>
	public class PO_Totals
	{
		

		public PO_Totals()
		{
		}

		/// <summary>
		/// Carries the two results of Calculate_Tax back to the report builders: the label printed
		/// for the tax line and the rounded tax amount.
		/// </summary>
		public struct TaxTotals{
			/// <summary>
			/// Label for the tax line, taken from the location's tax settings (Rename_PO_Tax); it
			/// is copied unchanged into the tax_rename column of Vert_Info.
			/// </summary>
			public string TaxRename;
			/// <summary>
			/// Tax already rounded to two decimals by Calculate_Tax.
			/// </summary>
			public double TaxAmount;
		}

		

		#region "Add/Delete Totals"


		/// <summary>
		/// Recomputes every amount from the current PO lines through GetTotals and saves them with
		/// the ten-argument overload, so the stored totals match what a printout would show.
		/// </summary>
		public static void AddTotalsRecord(string ConnectionString, Int64 ID_PO_Overview, string CurrencyName)
		{
			double[] result = GetTotals(ConnectionString, ID_PO_Overview);

			// The seven array slots are passed in order, so the index layout listed in GetTotals
			// must stay in step with this parameter order.
			AddTotalsRecord(ConnectionString, ID_PO_Overview, result[0], result[1], result[2], result[3], result[4], result[5], result[6], CurrencyName);
		}

		/// <summary>
		/// Same as the overload above but replaces only the shipping amount with the caller's
		/// value; the tax in result[6] still comes from GetTotals and is not recalculated from the
		/// new ShippingCost.
		/// </summary>
		public static void AddTotalsRecord(string ConnectionString, Int64 ID_PO_Overview, double ShippingCost, string CurrencyName)
		{
			double[] result = GetTotals(ConnectionString, ID_PO_Overview);

			AddTotalsRecord(ConnectionString, ID_PO_Overview, result[0], ShippingCost, result[2], result[3], result[4], result[5], result[6], CurrencyName);
		}

		/// <summary>
		/// Reads the amounts back from row 0 of the Vert_Info table built for printing, so the
		/// saved totals come from the same arithmetic as the printout; both builders always add
		/// exactly one Vert_Info row, which makes Rows[0] present.
		/// </summary>
		private static double[] GetTotals(string ConnectionString, Int64 ID_PO_Overview)
		{
			double[] t = new double[7];
			//0 = Total_Total       Parts total (service: labor + parts)
			//1 = Total_Shipping
			//2 = Service_Labor
			//3 = Service_Parts
			//4 = Shipping_Service_ShipIn
			//5 = Shipping_Service_ShipOut
			//6 = Tax Amount

			DataSet ds_totals;
			// Service and parts POs use different Vert_Info column sets, so the branch decides
			// both which builder runs and which column names are read.
			if(PO_Overview.IsPurchaseOrder_Service(ConnectionString, ID_PO_Overview))
			{
				ds_totals = GetPO_Service(ConnectionString, ID_PO_Overview);
				// Uses the vendor labor and vendor parts totals, not the customer labor and parts
				// columns; for example labor 200 plus parts 50 stores 250.
				t[0] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["vendor_labor_total"]) + System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["vendor_parts_total"]);
				// For service POs shipping_total already adds ship-in, ship-out and the general PO
				// shipping cost, so slot 1 is the sum and slots 4 and 5 repeat two of its parts.
				t[1] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["shipping_total"]);
				t[2] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["vendor_labor_total"]);
				t[3] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["vendor_parts_total"]);
				t[4] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["ship_in_total"]);
				t[5] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["ship_out_total"]);                
				t[6] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["total_tax"]);
			}
			else
			{
				// Parts POs have no service columns in Vert_Info, so only parts, shipping and tax
				// are read and the service slots are zeroed.
				ds_totals = GetPO_Parts(ConnectionString, ID_PO_Overview);
				t[0] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["parts_total"]);
				t[1] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["shipping_total"]);
				t[2] = 0;   //No Service Labor
				t[3] = 0;   //No Service Parts
				t[4] = 0;   //No Service Ship In
				t[5] = 0;   //No Service Ship Out
                t[6] = System.Convert.ToDouble(ds_totals.Tables["Vert_Info"].Rows[0]["total_tax"]);
			}
			return t;
		}

		/// <summary>
		/// Writes one totals row keyed by the PO id through the stored procedure; the caller
		/// supplies all values, and nothing here checks them against the PO lines.
		/// </summary>
		public static void AddTotalsRecord(string ConnectionString, Int64 ID_PO_Overview, double PartsCost, double ShippingCost, double Service_Labor, double Service_Parts, double Service_ShipIn, double Service_ShipOut, double TaxAmount, string CurrencyName)
		{
			//We will now always overwrite the totals record.  Before this, if totals info was already saved once, it would not overwrite it.

			SqlCommand cmd = new SqlCommand();

			// Parameter sizes are in bytes for the fixed types: 8 for BIGINT and FLOAT, 1 for BIT;
			// the currency name is limited to 50 characters.
			cmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
			cmd.Parameters.Add("@archived", SqlDbType.Bit, 1);
            cmd.Parameters.Add("@parts", SqlDbType.Float, 8);
            cmd.Parameters.Add("@shipping", SqlDbType.Float, 8);
            cmd.Parameters.Add("@conv_rate", SqlDbType.Float, 8);
			cmd.Parameters.Add("@service_labor", SqlDbType.Float, 8);
			cmd.Parameters.Add("@service_parts", SqlDbType.Float, 8);
			cmd.Parameters.Add("@service_shipin", SqlDbType.Float, 8);
			cmd.Parameters.Add("@service_shipout", SqlDbType.Float, 8);
            cmd.Parameters.Add("@currency_name", SqlDbType.VarChar, 50);
            cmd.Parameters.Add("@tax_amount", SqlDbType.Float, 8);

			cmd.Parameters["@fid"].Value = ID_PO_Overview;
			// Every save writes the record as not archived.
			cmd.Parameters["@archived"].Value = false;
			cmd.Parameters["@parts"].Value = PartsCost;
			cmd.Parameters["@shipping"].Value = ShippingCost;
            // The conversion rate is always sent as 0; no caller value reaches it.
            cmd.Parameters["@conv_rate"].Value = 0;
			cmd.Parameters["@service_labor"].Value = Service_Labor;
			cmd.Parameters["@service_parts"].Value = Service_Parts;
			cmd.Parameters["@service_shipin"].Value = Service_ShipIn;
			cmd.Parameters["@service_shipout"].Value = Service_ShipOut;
            cmd.Parameters["@tax_amount"].Value = TaxAmount;
            cmd.Parameters["@currency_name"].Value = CurrencyName;

			// The command carries only parameters; AccessSP.NonQuery receives the connection
			// string and procedure name separately, so cmd has no connection of its own here.
			AccessSP.NonQuery(ConnectionString, "PO_Totals_AddUpdate", cmd);

			// Disposed only after the call returns; an exception from NonQuery skips this.
			cmd.Dispose();
			cmd = null;
		}

		/// <summary>
		/// Removes the stored totals for one PO via the PO_Totals_Delete procedure; the parameter
		/// type is inferred from the Int64 value.
		/// </summary>
		public static void DeleteTotalsRecord(string ConnectionString, Int64 ID_PO_Overview)
		{
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@fid", ID_PO_Overview);

			AccessSP.NonQuery(ConnectionString, "PO_Totals_Delete", cmd);
		}

		#endregion

		#region "Printing Queries"

		/// <summary>
		/// Shortest overload: one row per query row, no company-name override and non-motorcycle
		/// wording.
		/// </summary>
		public static DataSet GetPO_Parts(string ConnectionString, Int64 ID_PO_Overview)
		{
			return GetPO_Parts(ConnectionString, ID_PO_Overview, false);
		}
		/// <summary>
		/// Passes an empty company name and false for IsMotorcycle, so serial and registration
		/// labels use the aircraft wording.
		/// </summary>
		public static DataSet GetPO_Parts(string ConnectionString, Int64 ID_PO_Overview, bool JustOneRecordPerPart)
		{
			return GetPO_Parts(ConnectionString, ID_PO_Overview, JustOneRecordPerPart, "", false);
		}

		/// <summary>
		/// Builds the parts printout: Horiz_Info holds one row per part destination returned by
		/// PO_Parts_HorizInfo, Vert_Info one totals row, and Overview the header.
		/// JustOneRecordPerPart drops rows whose part number equals the previous row's;
		/// CompanyName_ForReport is handed to GetPO_OverviewInfo; IsMotorcycle switches the serial
		/// and registration labels.
		/// </summary>
		public static DataSet GetPO_Parts(string ConnectionString, Int64 ID_PO_Overview, bool JustOneRecordPerPart, string CompanyName_ForReport, bool IsMotorcycle)
		{
			DataSet ds_Main = new DataSet("EBis3_PO");

			#region "Create HorizInfo"

			// Columns are declared up front with fixed types so values from the query are
			// converted on assignment; the report reads these names, so renaming one breaks the
			// printout.
			DataTable dt_HorizInfo = new DataTable("Horiz_Info");

			dt_HorizInfo.Columns.Add("po_parts_id", System.Type.GetType("System.Int64"));
			dt_HorizInfo.Columns.Add("part_number", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("part_number_key", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("descrip", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("qty", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("price_each", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("extended", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("unit_measure", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("po_parts_dest_id", System.Type.GetType("System.Int64"));
			dt_HorizInfo.Columns.Add("dest_qty", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("dest_type", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("dest_num", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("dest_item", System.Type.GetType("System.Int32"));

            dt_HorizInfo.Columns.Add("ac_serial", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("dest_fullinfo", System.Type.GetType("System.String"));
            dt_HorizInfo.Columns.Add("dest_fullinfo2", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("line_num", System.Type.GetType("System.Int32"));
            dt_HorizInfo.Columns.Add("notes", System.Type.GetType("System.String"));
            #endregion

			#region "Create Vert_Info"

			// Vert_Info gets a single row below; GetTotals reads parts_total, shipping_total and
			// total_tax by name.
			DataTable dt_VertInfo = new DataTable("Vert_Info");

			dt_VertInfo.Columns.Add("parts_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("shipping_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("total_tax", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("total", System.Type.GetType("System.Double"));

			dt_VertInfo.Columns.Add("tax_rename", System.Type.GetType("System.String"));
			#endregion

			string Fullinfo = "";

			#region "Query"

			SqlCommand cmd = new SqlCommand();

			// The parts procedure takes @id, while the service procedure below takes @fid.
			cmd.Parameters.Add("@id", ID_PO_Overview);

			DataTable dt_HorizInfo_Query = AccessSP.Table_SP(ConnectionString, "PO_Parts_HorizInfo", cmd);

			string PartNumber = "";
			string PartNumberLast = "";

            //0 = Location
            //1 = Company Name
            string[] line_and_comp = PO_Overview.GetLocationAndCompanyName(ConnectionString, ID_PO_Overview);

            // Whether manufacturer numbers are printed is a per-location option, looked up with
            // index 0 (the location) of the pair returned above.
            bool ShowManufNumber = LanraRel.Config.Options.Parts_UseManufacturerPartNum(ConnectionString, line_and_comp[0]);
		    #endregion

            // These three print options are keyed by the PO id and read once, before the loop, so
            // every row uses the same settings.
            bool pOP_Parts_ShowACSerial = LanraRel.Config.Options.PO__Parts_ShowACSerialOnPrintouts(ConnectionString, ID_PO_Overview);
            bool pOP_Parts_ShowACMakeModel = LanraRel.Config.Options.PO__Parts_ShowACMakeModelOnPrintouts(ConnectionString, ID_PO_Overview);
            bool pOP_Parts_ShowNNumber = LanraRel.Config.Options.PO__Parts_ShowACNNumberOnPrintouts(ConnectionString, ID_PO_Overview);

			// The duplicate check compares with the previous row only, so it relies on the query's
			// order; with JustOneRecordPerPart true, part numbers A, A, B, A give rows A, B, A.
			for(int i=0; i < dt_HorizInfo_Query.Rows.Count; i++)
			{
				// The comparison uses the raw part_number, before any manufacturer number is
				// appended.
				PartNumber = dt_HorizInfo_Query.Rows[i]["part_number"].ToString();

				//We only want 1 pn record per part
				if(PartNumber != PartNumberLast || JustOneRecordPerPart == false)
				{
					#region "Add to HorizInfo"
					//Add to HorizInfo Table

					DataRow NewRow_HorizInfo = dt_HorizInfo.NewRow();
					DataRow dr_query = dt_HorizInfo_Query.Rows[i];

					NewRow_HorizInfo["po_parts_id"] = dr_query["id"];
					if(ShowManufNumber)
					{
						// A DBNull value converts to an empty string, so a missing manufacturer
						// number falls through to the plain part number.
						if(dr_query["manuf_number"].ToString() != "")
						{
							// The manufacturer number goes on a second line of the same cell, for
							// example "P100" plus "M7" becomes "P100\r\n  Mf. #: M7".
							NewRow_HorizInfo["part_number"] = dr_query["part_number"].ToString() + "\r\n  Mf. #: " + dr_query["manuf_number"].ToString();
						}
						else
						{
							NewRow_HorizInfo["part_number"] = dr_query["part_number"];
						}
					}
					else
					{
						NewRow_HorizInfo["part_number"] = dr_query["part_number"];
					}
					// Adds the row id to make the key unique per row, for example part "P100" with
					// id 17 gives "P100-17"; when a manufacturer number was appended, the key
					// contains that text too.
					NewRow_HorizInfo["part_number_key"] = NewRow_HorizInfo["part_number"].ToString() + "-" + dr_query["id"].ToString();

					// Each guarded field falls back to a default when the query lacks the column
					// or the value cannot be stored in the typed column, so one bad field does not
					// stop the printout.
					try
					{
						NewRow_HorizInfo["notes"] = dr_query["notes"].ToString();
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["notes"] = "";
					}

					try
					{
						NewRow_HorizInfo["line_num"] = dr_query["line_num"];
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["line_num"] = 0;
					}
                    
					// Description and serial are trimmed; DBNull values become empty strings here.
					NewRow_HorizInfo["descrip"] = dr_query["descrip"].ToString().Trim();
                    NewRow_HorizInfo["ac_serial"] = dr_query["ac_serial"].ToString().Trim();

					try
					{
						NewRow_HorizInfo["qty"] = dr_query["qty"];
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["qty"] = 0;
					}

					try
					{
						NewRow_HorizInfo["price_each"] = dr_query["price"];
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["price_each"] = 0;
					}

					try
					{
						NewRow_HorizInfo["extended"] = dr_query["extended"];
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["extended"] = 0;
					}
                    
					// Copied without a guard, so these columns must exist in the query result.
					NewRow_HorizInfo["unit_measure"] = dr_query["unit_measure"];

					NewRow_HorizInfo["po_parts_dest_id"] = dr_query["po_parts_dest_id"];

					try
					{
						NewRow_HorizInfo["dest_qty"] = dr_query["dest_qty"];
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["dest_qty"] = 0;
					}

					NewRow_HorizInfo["dest_type"] = dr_query["dest"];
					NewRow_HorizInfo["dest_num"] = dr_query["dest_num"];

					try
					{
						// Convert.ToInt32 throws on DBNull or non-numeric text; the catch then
						// stores 0, which the next block passes on to the destination wording.
						NewRow_HorizInfo["dest_item"] = System.Convert.ToInt32(dr_query["dest_item"]);
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["dest_item"] = 0;
					}

					try
					{
						// Builds the destination text from type, number and item; if the call
						// throws, dest_fullinfo is left empty.
						Fullinfo = Parts.Parts.MakeFullDestinationWording(dr_query["dest"].ToString(), dr_query["dest_num"].ToString(), System.Convert.ToInt32(NewRow_HorizInfo["dest_item"]));
						NewRow_HorizInfo["dest_fullinfo"] = Fullinfo;
					}
					catch(Exception) 
					{
						NewRow_HorizInfo["dest_fullinfo"] = "";
					}

                    string ac_serial_wording = "";
                    string special_wording = "";
                    #region "AC Serial"
                    // The bracketed suffix is built only when at least one enabled option has a
                    // value, so rows with nothing to show get no empty "()".
                    if( (pOP_Parts_ShowACSerial && dr_query["ac_serial"].ToString() != "") || 
                        (pOP_Parts_ShowACMakeModel && (dr_query["ac_make"].ToString() != "" || dr_query["ac_model"].ToString() != "")) ||
                        (pOP_Parts_ShowNNumber && dr_query["ac_nnumber"].ToString() != "")
                    )
                    {
                        // plus starts empty and becomes ", " after the first item, so separators
                        // appear only between items: serial "1234", make "X" and registration "N1"
                        // give " (A/C Serial: 1234, Make: X, Reg. No.: N1)".
                        string plus = "";
                        special_wording = " (";
                        //AC Serial
                        if(pOP_Parts_ShowACSerial && dr_query["ac_serial"].ToString() != "")
                        {
                            ac_serial_wording = "A/C Serial: ";
                            // Motorcycle printouts swap the labels: "VIN: " for the serial and
                            // "License No.: " for the registration number.
                            if(IsMotorcycle)
                            {
                                ac_serial_wording = "VIN: ";
                            }

                            special_wording += ac_serial_wording + dr_query["ac_serial"].ToString();
                            plus = ", ";
                        }

                        //AC Make/Model
                        if(pOP_Parts_ShowACMakeModel)
                        {
                            // Repeats the make/model check from the outer condition, because the
                            // outer block may have been entered for the serial or registration
                            // alone.
                            if(dr_query["ac_make"].ToString() != "" || dr_query["ac_model"].ToString() != "")
                            {
                                //AC Make
                                if(dr_query["ac_make"].ToString() != "")
                                {
                                    special_wording += plus + "Make: " + dr_query["ac_make"].ToString();
                                    plus = ", ";
                                }

                                //AC Model
                                if(dr_query["ac_model"].ToString() != "")
                                {
                                    special_wording += plus + "Model: " + dr_query["ac_model"].ToString();
                                    plus = ", ";
                                }
                            }
                        }

                        //NNumber
                        if(pOP_Parts_ShowNNumber && dr_query["ac_nnumber"].ToString() != "")
                        {
                            ac_serial_wording = "Reg. No.: ";
                            if(IsMotorcycle)
                            {
                                ac_serial_wording = "License No.: ";
                            }
                            special_wording += plus + ac_serial_wording + dr_query["ac_nnumber"].ToString();
                        }
                        // The closing bracket is added inside the block, matching the opening " ("
                        // set above.
                        special_wording += ")";
                    }
                    #endregion

					// dest_fullinfo keeps the plain destination text while dest_fullinfo2 adds the
					// optional serial, make, model and registration suffix.
					NewRow_HorizInfo["dest_fullinfo2"] = Fullinfo + special_wording;

					// Updated only when a row is added; a skipped row already has the same part
					// number, so the value would not change.
					PartNumberLast = PartNumber;
                    
					dt_HorizInfo.Rows.Add(NewRow_HorizInfo);
					#endregion
				}
			}

			// Marks the built rows as unchanged so the returned tables carry no pending edits.
			dt_HorizInfo.AcceptChanges();

			#region "Vert_Totals"

			//Vert_Info
			double PartsTotal = Parts.Parts.GetSimplePartsSubtotal(ConnectionString, ID_PO_Overview);
			// Totals come from the stored subtotal and PO shipping cost, not from summing the rows
			// above, so dropping duplicate rows does not change them.
			double ShippingTotal = PO_Overview.GetShippingCost(ConnectionString, ID_PO_Overview);			
			// Parts POs pass zeros for the four service amounts; only the parts and shipping flags
			// of the tax settings matter in this path.
			TaxTotals x_taxtotals = Calculate_Tax(ConnectionString, ID_PO_Overview, false, PartsTotal, ShippingTotal, 0, 0, 0, 0);     //ConnectionString, POID, Service?, POP_Parts, POP_Ship, POS_Labor, POS_Parts, POS_ShipIn, POS_ShipOut

			DataRow NewRow_VertInfo = dt_VertInfo.NewRow();
			
			NewRow_VertInfo["parts_total"] = PartsTotal;
			NewRow_VertInfo["shipping_total"] = ShippingTotal;
			NewRow_VertInfo["total_tax"] = x_taxtotals.TaxAmount;
            // Example: parts 100, shipping 20, only parts taxable and a vendor rate of 0.08 give
            // tax 8.00 and total 128.00.
            NewRow_VertInfo["total"] = PartsTotal + ShippingTotal + x_taxtotals.TaxAmount;

			NewRow_VertInfo["tax_rename"] = x_taxtotals.TaxRename;

			dt_VertInfo.Rows.Add(NewRow_VertInfo);

			#endregion

			#region "Overview"

			// The header table is built with its own PO load, separate from the line query above.
			DataTable dt_Overview = GetPO_OverviewInfo(ConnectionString, ID_PO_Overview, CompanyName_ForReport);

			#endregion

			ds_Main.Tables.Add(dt_HorizInfo);
			ds_Main.Tables.Add(dt_VertInfo);
			ds_Main.Tables.Add(dt_Overview);

			ds_Main.AcceptChanges();

			return ds_Main;
		}

        /// <summary>
        /// Computes the tax for one PO: the location's tax settings decide which of the passed
        /// amounts are taxable, and the vendor's PO_TaxRate is applied to their sum. isService
        /// picks which group of amounts is used; the other group is ignored.
        /// </summary>
        private static TaxTotals Calculate_Tax(string ConnectionString, Int64 ID_PO_Overview, bool isService, double POP_Parts, double POP_Ship, double POS_Labor, double POS_Parts, double POS_ShipIn, double POS_ShipOut)
        {
			#region "Tax Calculation"

            // Both fields start empty so a result exists even when nothing is taxable.
            TaxTotals x;
            x.TaxAmount = 0;
            x.TaxRename = "";

            //Get Total Amount That Can Be Taxed
			double TaxableAmount = 0;
			//Tax Rates and Names
			double TaxUsing_TaxRate = 0;

			//Get Tax Info
            //0 = Location
            //1 = Company Name
            string[] line_and_comp = PO_Overview.GetLocationAndCompanyName(ConnectionString, ID_PO_Overview);

			// The tax settings are per location (index 0 of the pair above) and must be loaded
			// before their flags or rename text are read.
			LanraRel.Config.Tax Taxes = new LanraRel.Config.Tax(ConnectionString, line_and_comp[0]);
            Taxes.Load();

            // Service flags cover labor, parts, ship-in and ship-out; parts flags cover only parts
            // and shipping.
            if(isService)
            {
                #region "Service PO"

                if(Taxes.Tax_POS_Labor == true)
                {
                    TaxableAmount += POS_Labor;
                }
                if(Taxes.Tax_POS_Parts == true)
                {
                    TaxableAmount += POS_Parts;
                }
                if(Taxes.Tax_POS_ShippingIn == true)
                {
                    TaxableAmount += POS_ShipIn;
                }
                if(Taxes.Tax_POS_ShippingOut == true)
                {
                    TaxableAmount += POS_ShipOut;
                }
                #endregion
            }
            else
            {
                #region "POP - Parts"
                if(Taxes.Tax_POP_Parts == true)
                {
                    TaxableAmount += POP_Parts;
                }
                if(Taxes.Tax_POP_Shipping == true)
                {
                    TaxableAmount += POP_Ship;
                }
                #endregion
            }

            // Read before DisposeEverything below, since the settings object is released
            // afterwards.
            x.TaxRename = Taxes.Rename_PO_Tax;

            Taxes.DisposeEverything();
            Taxes = null;
            //end tax info

			string VID = PO_Overview.GetPOVendor_FromPOID(ConnectionString, ID_PO_Overview);

            // If no vendor record is found the rate stays 0, so the tax is 0 however much is
            // taxable.
            LanraRel.Records.Vendors.Vendor vendor_object = new LanraRel.Records.Vendors.Vendor(ConnectionString, "");
            vendor_object.Load(VID);
            if(vendor_object.DidFindRecord)
            {
                TaxUsing_TaxRate = vendor_object.PO_TaxRate;
            }
            vendor_object.DisposeEverything();
            vendor_object = null;

            // Rounded to two decimals with Math.Round's default, which rounds exact midpoints to
            // the even digit; for example rate 0.07 on 123.45 gives 8.6415, stored as 8.64.
            x.TaxAmount = Math.Round(TaxUsing_TaxRate * TaxableAmount, 2);

			#endregion

            return x;
        }

		/// <summary>
		/// Uses an empty company name and non-motorcycle wording.
		/// </summary>
		public static DataSet GetPO_Service(string ConnectionString, Int64 ID_PO_Overview)
		{
			return GetPO_Service(ConnectionString, ID_PO_Overview, "", false);
		}

		/// <summary>
		/// Builds the service printout: Horiz_Info with one row per service line from
		/// PO_Service_HorizInfo, Vert_Info with totals summed from those rows plus the PO shipping
		/// cost, and the Overview header. IsMotorcycle is accepted but not used in this method.
		/// </summary>
		public static DataSet GetPO_Service(string ConnectionString, Int64 ID_PO_Overview, string CompanyName_ForReport, bool IsMotorcycle)
		{
			DataSet ds_Main = new DataSet("EBis3_PO");

			#region "Create HorizInfo"

			DataTable dt_HorizInfo = new DataTable("Horiz_Info");

			// Column names here differ from the parts layout; GetTotals reads the Vert_Info names
			// of this layout for service POs.
			dt_HorizInfo.Columns.Add("po_service_id", System.Type.GetType("System.Int64"));

			dt_HorizInfo.Columns.Add("destination", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("work_order", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("item_num", System.Type.GetType("System.Int32"));
			dt_HorizInfo.Columns.Add("full_destination", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("part_number", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("old_sn", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("work_description", System.Type.GetType("System.String"));
			dt_HorizInfo.Columns.Add("work_description_withsn", System.Type.GetType("System.String"));

			dt_HorizInfo.Columns.Add("vendor_labor", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("vendor_parts", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("labor_customer", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("parts_customer", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("ship_in", System.Type.GetType("System.Double"));
			dt_HorizInfo.Columns.Add("ship_out", System.Type.GetType("System.Double"));

			dt_HorizInfo.Columns.Add("tax_labor", System.Type.GetType("System.Boolean"));
			dt_HorizInfo.Columns.Add("tax_parts", System.Type.GetType("System.Boolean"));

			dt_HorizInfo.Columns.Add("is_processed", System.Type.GetType("System.Boolean"));

		    dt_HorizInfo.Columns.Add("est_arrival_text", System.Type.GetType("System.String"));

			#endregion

			#region "Create Vert_Info"

			// shipping_total is the sum of ship-in, ship-out and general shipping, while
			// ship_general keeps the PO-level shipping separately.
			DataTable dt_VertInfo = new DataTable("Vert_Info");

			dt_VertInfo.Columns.Add("vendor_labor_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("vendor_parts_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("labor_customer_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("parts_customer_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("ship_general", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("ship_in_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("ship_out_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("shipping_total", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("total_tax", System.Type.GetType("System.Double"));
			dt_VertInfo.Columns.Add("total_amount", System.Type.GetType("System.Double"));

			dt_VertInfo.Columns.Add("tax_rename", System.Type.GetType("System.String"));
			#endregion

			#region "Query"

            // Running totals filled in the row loop; Vert_Info is derived from them, not from a
            // separate query.
            double Vendor_Labor_Total = 0;
            double Vendor_Parts_Total = 0;
            double Labor_Customer_Total = 0;
            double Parts_Customer_Total = 0;
            double Ship_In_Total = 0;
            double Ship_Out_Total = 0;

			string Fullinfo = "";

            //0 = Location
            //1 = Company Name
            string[] line_and_comp = PO_Overview.GetLocationAndCompanyName(ConnectionString, ID_PO_Overview);

            bool pOP_Service_ShowNNumber = LanraRel.Config.Options.PO__Service_ShowACNNumberOnPrintouts(ConnectionString, ID_PO_Overview);
    
			SqlCommand cmd = new SqlCommand();

			cmd.Parameters.Add("@fid", ID_PO_Overview);

			DataTable dt_HorizInfo_Query = AccessSP.Table_SP(ConnectionString, "PO_Service_HorizInfo", cmd);

            // The location id has single quotes doubled before it is placed in the SQL text; TOP 1
            // keeps at most one options row.
            DataTable dt_ST = AccessSP.Manual_Query_DataSet(ConnectionString, "SELECT TOP 1 pos_show_estarrivaldates, pos_estarrivalwording FROM Options WHERE loc_id = '" + line_and_comp[0].Replace("'", "''") + "'", null).Tables[0];
            bool ShowArrival = false;
            string ArrivalWording = "";

            // When no options row exists, ShowArrival stays false and the wording stays empty, so
            // no row gets arrival text.
            if(dt_ST.Rows.Count > 0)
            {
                try
                {
                    // A DBNull or unconvertible flag is caught and leaves ShowArrival false.
                    ShowArrival = System.Convert.ToBoolean(dt_ST.Rows[0][0]);
                }
                catch(Exception) 
                {
                }

                try
                {
                    ArrivalWording = dt_ST.Rows[0][1].ToString();
                }
                catch(Exception) 
                {
                }
                // An empty wording falls back to the default label, but the next check clears it
                // whenever the option is off, so an empty ArrivalWording always means arrival text
                // is hidden.
                if(ArrivalWording == "")
                {
                    ArrivalWording = "Estimated Arrival Date";
                }
                if(ShowArrival == false)
                {
                    ArrivalWording = "";
                }
            }

            #endregion

			// Service rows are never deduplicated; each query row gives one printed row and adds
			// to the totals.
			for(int i=0; i < dt_HorizInfo_Query.Rows.Count; i++)
			{
				#region "Add to HorizInfo"
				
				DataRow NewRow_HorizInfo = dt_HorizInfo.NewRow();
				DataRow dr_query = dt_HorizInfo_Query.Rows[i];

				NewRow_HorizInfo["po_service_id"] = dr_query["id"];

				NewRow_HorizInfo["destination"] = dr_query["destination"];
				NewRow_HorizInfo["work_order"] = dr_query["work_order"];

				NewRow_HorizInfo["item_num"] = dr_query["item_num"];

				NewRow_HorizInfo["part_number"] = dr_query["part_number"];
				NewRow_HorizInfo["old_sn"] = dr_query["old_sn"];
				// work_description keeps the raw notes, while work_description_withsn adds serial
				// and part description lines.
				NewRow_HorizInfo["work_description"] = dr_query["notes"];

                // Example: old_sn "S1", notes "Replace seal" and part_descrip "Pump" give "Serial:
                // S1\r\nReplace seal\r\nPart Desc: Pump"; with no serial and no notes it is just
                // "Part Desc: Pump".
                if(dr_query["old_sn"].ToString() != "")
                {
                    if(dr_query["notes"].ToString() == "")
                    {
                        NewRow_HorizInfo["work_description_withsn"] = "Serial: " + dr_query["old_sn"].ToString();
                    }
                    else
                    {
                        NewRow_HorizInfo["work_description_withsn"] = "Serial: " + dr_query["old_sn"].ToString() + "\r\n" + dr_query["notes"].ToString();
                    }
                }
                else
                {
                    NewRow_HorizInfo["work_description_withsn"] = dr_query["notes"].ToString();
                }

                if(dr_query["part_descrip"].ToString() != "")
                {
                    if(NewRow_HorizInfo["work_description_withsn"].ToString() == "")
                    {
                        NewRow_HorizInfo["work_description_withsn"] = "Part Desc: " + dr_query["part_descrip"].ToString();
                    }
                    else
                    {
                        NewRow_HorizInfo["work_description_withsn"] = NewRow_HorizInfo["work_description_withsn"].ToString() + "\r\nPart Desc: " + dr_query["part_descrip"].ToString();
                    }
                }

				NewRow_HorizInfo["vendor_labor"] = dr_query["vendor_labor"];
				NewRow_HorizInfo["vendor_parts"] = dr_query["vendor_parts"];
				NewRow_HorizInfo["labor_customer"] = dr_query["labor"];
				NewRow_HorizInfo["parts_customer"] = dr_query["parts"];
				NewRow_HorizInfo["ship_in"] = dr_query["ship_in"];
				NewRow_HorizInfo["ship_out"] = dr_query["ship_out"];


                // Arrival text is set only when the wording is active and the row has a value, for
                // example "Estimated Arrival Date: " followed by the stored value; otherwise the
                // column stays null.
                try
                {
                    if(ArrivalWording != "")
                    {
                        if(dr_query["estimate_arrival_yyyy"].ToString() != "")
                        {
                            NewRow_HorizInfo["est_arrival_text"] = ArrivalWording + ": " + dr_query["estimate_arrival_yyyy"].ToString();
                        }
                    }
                }
                catch(Exception) 
                {
                    NewRow_HorizInfo["est_arrival_text"] = "";
                }

                // These sums feed the Vert_Info totals and the tax base below.
                Vendor_Labor_Total += System.Convert.ToDouble(dr_query["vendor_labor"]);
                Vendor_Parts_Total += System.Convert.ToDouble(dr_query["vendor_parts"]);
                Labor_Customer_Total += System.Convert.ToDouble(dr_query["labor"]);
                Parts_Customer_Total += System.Convert.ToDouble(dr_query["parts"]);
                Ship_In_Total += System.Convert.ToDouble(dr_query["ship_in"]);
                Ship_Out_Total += System.Convert.ToDouble(dr_query["ship_out"]);

				NewRow_HorizInfo["tax_labor"] = dr_query["tax_labor"];
				NewRow_HorizInfo["tax_parts"] = dr_query["tax_parts"];

                NewRow_HorizInfo["is_processed"] = dr_query["is_proc"];

				// Convert.ToInt32 here is not guarded, unlike the parts builder.
				Fullinfo = Parts.Parts.MakeFullDestinationWording(dr_query["destination"].ToString(), dr_query["work_order"].ToString(), System.Convert.ToInt32(dr_query["item_num"]));

                // Only Work Order destinations get the serial and registration suffix; the lookup
                // uses the PO's location and company name with the work order number.
                if(dr_query["destination"].ToString() == "Work Order")
                {
                    string[] po_pack = PO_Overview.GetLocationAndCompanyName(ConnectionString, ID_PO_Overview);
                    Int64 wo_id = LanraRel.Records.WO.Overview.GetID_FromNumber(ConnectionString, po_pack[0], po_pack[1], dr_query["work_order"].ToString(), false);
                    // An id above 0 means the work order was found; otherwise the plain
                    // destination wording is kept.
                    if(wo_id > 0)
                    {
                        //We have a valid work order                        
                        string serial_no = LanraRel.Records.WO.Overview.GetAircraftSerial(ConnectionString, wo_id);
                        string nnumber = "";
                        // The registration number is fetched only when the print option is on, so
                        // with it off only the serial can appear.
                        if(pOP_Service_ShowNNumber)
                        {
                            nnumber = LanraRel.Records.WO.Overview.GetRegistrationNumber(ConnectionString, wo_id);
                        }

                        // Example: serial "1234" and registration "N1" give " (A/C Serial: 1234,
                        // A/C Reg. Number: N1)"; with one missing only the other is shown, and
                        // with both empty nothing is added.
                        if(serial_no != "" && nnumber != "")
                        {
                            Fullinfo = Fullinfo + " (A/C Serial: " + serial_no + ", A/C Reg. Number: " + nnumber + ")";
                        }
                        else if(serial_no != "")
                        {
                            Fullinfo = Fullinfo + " (A/C Serial: " + serial_no + ")";
                        }
                        else if(nnumber != "")
                        {
                            Fullinfo = Fullinfo + " (A/C Reg. Number: " + nnumber + ")";
                        }
                    }
                }

                NewRow_HorizInfo["full_destination"] = Fullinfo;


				dt_HorizInfo.Rows.Add(NewRow_HorizInfo);
				#endregion
			}
			dt_HorizInfo.AcceptChanges();

			#region "Vert_Totals"

            //Vert_Info
            double Ship_General = PO_Overview.GetShippingCost(ConnectionString, ID_PO_Overview);

            DataRow NewRow_VertInfo = dt_VertInfo.NewRow();

			NewRow_VertInfo["vendor_labor_total"] = Vendor_Labor_Total;
			NewRow_VertInfo["vendor_parts_total"] = Vendor_Parts_Total;
			NewRow_VertInfo["labor_customer_total"] = Labor_Customer_Total;
			NewRow_VertInfo["parts_customer_total"] = Parts_Customer_Total;
			NewRow_VertInfo["ship_general"] = Ship_General;
			NewRow_VertInfo["ship_in_total"] = Ship_In_Total;
			NewRow_VertInfo["ship_out_total"] = Ship_Out_Total;
			// Example: ship-in 10, ship-out 15 and general 5 give shipping_total 30.
			NewRow_VertInfo["shipping_total"] = Ship_In_Total + Ship_Out_Total + Ship_General;


            // The general shipping cost is added to the ship-in amount, so it is taxed only when
            // the ship-in flag is set; vendor labor and parts are the taxable base, not the
            // customer columns.
            TaxTotals x_taxtotals = Calculate_Tax(ConnectionString, ID_PO_Overview, true, 0, 0, Vendor_Labor_Total, Vendor_Parts_Total, Ship_In_Total + Ship_General, Ship_Out_Total);
			
			NewRow_VertInfo["tax_rename"] = x_taxtotals.TaxRename;
            NewRow_VertInfo["total_tax"] = x_taxtotals.TaxAmount;

            // Example: labor 200, parts 50, ship-in 10, ship-out 15, general 5, with labor and
            // ship-in taxable at 0.05: taxable 200 + 15 = 215, tax 10.75, total 290.75.
            NewRow_VertInfo["total_amount"] = Vendor_Labor_Total + Vendor_Parts_Total + Ship_In_Total + Ship_Out_Total + Ship_General + x_taxtotals.TaxAmount;
            
			dt_VertInfo.Rows.Add(NewRow_VertInfo);

			#endregion

            #region "Overview"

            DataTable dt_Overview = GetPO_OverviewInfo(ConnectionString, ID_PO_Overview, CompanyName_ForReport);

            #endregion

            ds_Main.Tables.Add(dt_HorizInfo);
			ds_Main.Tables.Add(dt_VertInfo);
            ds_Main.Tables.Add(dt_Overview);

			ds_Main.AcceptChanges();

			return ds_Main;
		}

		/// <summary>
		/// Builds the one-row Overview table shared by both printouts from a loaded PO record, the
		/// vendor lookups and the department accounting settings. Dates are written as short date
		/// strings in the current culture.
		/// </summary>
		public static DataTable GetPO_OverviewInfo(string ConnectionString, Int64 ID_PO_Overview, string CompanyName_ForReports)
		{
			DataTable dt_Overview = new DataTable("Overview");

			dt_Overview.Columns.Add("id", System.Type.GetType("System.Int64"));
            dt_Overview.Columns.Add("po_number", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("loc_id", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("company_name", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("vendor", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("ship_to_fulladdress", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("ship_method", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("vendor_info", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("terms", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("date_arrive", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("created_by", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("contact", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("vendor_email", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("currency", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("currency_lcid", System.Type.GetType("System.Int32"));
            dt_Overview.Columns.Add("notes", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("rma_number", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("status", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("vendor_invoice", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("department", System.Type.GetType("System.String"));
            dt_Overview.Columns.Add("vendor_invoice_date", System.Type.GetType("System.String"));

			dt_Overview.Columns.Add("parts", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("po_parts_shipin", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("po_service_shipin", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("po_service_shipout", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("po_service_labor", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("po_service_parts", System.Type.GetType("System.String"));

			dt_Overview.Columns.Add("acct_qb_parts_db", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("acct_qb_parts_cr", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("acct_qb_service_db", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("acct_qb_service_cr", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("acct_qb_usenum", System.Type.GetType("System.Boolean"));
			dt_Overview.Columns.Add("acct_qb_use_vend_inv", System.Type.GetType("System.Boolean"));

			dt_Overview.Columns.Add("translate_to", System.Type.GetType("System.String"));


			dt_Overview.Columns.Add("approval", System.Type.GetType("System.String"));
			dt_Overview.Columns.Add("approval_date", System.Type.GetType("System.String"));

			// The PO object is loaded once and released at the end, after all its properties have
			// been read.
			PO_Overview po = new PO_Overview(ConnectionString, "");
			po.LoadFromID(ID_PO_Overview);

			DataRow NewRow_Overview = dt_Overview.NewRow();
			NewRow_Overview["id"] = ID_PO_Overview;
			NewRow_Overview["po_number"] = po.PurchaseOrderNumber;
			NewRow_Overview["loc_id"] = po.LocationID;
			NewRow_Overview["company_name"] = po.CompanyName;
            NewRow_Overview["vendor"] = po.Vendor;
            NewRow_Overview["ship_method"] = po.Ship_Method;
            NewRow_Overview["terms"] = po.Terms;

			NewRow_Overview["approval"] = po.Approval_By;
			// A parse failure is caught and leaves approval_date null; an empty approval date
			// gives an empty string.
			try
			{
				if(po.Approval_Date != "")
				{
					DateTime adt1 = DateTime.Parse(po.Approval_Date);
					NewRow_Overview["approval_date"] = adt1.ToShortDateString();
				}
				else
				{
					NewRow_Overview["approval_date"] = "";
				}
			}
			catch(Exception) 
			{
			}

			// Unlike the approval date, this parse is not inside a try block.
			if(po.Date_ArrivalEstimate != "")
			{
				DateTime dt1 = DateTime.Parse(po.Date_ArrivalEstimate);
                NewRow_Overview["date_arrive"] = dt1.ToShortDateString();
			}
			else
			{
				NewRow_Overview["date_arrive"] = po.Date_ArrivalEstimate;
			}
            NewRow_Overview["created_by"] = po.CreatedBy;
            NewRow_Overview["contact"] = po.Contact;
            NewRow_Overview["currency"] = po.Currency;
            NewRow_Overview["currency_lcid"] = po.CurrencyLCID;
            
            // When the PO is set to hide notes, the printout gets an empty notes column.
            if(po.HideNotesOnPrintout)
            {
                NewRow_Overview["notes"] = "";
            }
            else
            {
                NewRow_Overview["notes"] = po.Notes;
            }
            
            NewRow_Overview["rma_number"] = po.RMA_Number;
            NewRow_Overview["status"] = po.Status;
            NewRow_Overview["vendor_invoice_date"] = po.Date_VendorInvoice;

            #region "Get Vendor Address and Email"

			//If Print options were set to show company name based on which location was used instead of 
			//the current default location, this would print this information incorrectly.  First, we override the
			//settings, then retrieve the records with the correct company name used on this PO when it was
			//created.

			po.Override_UseCompanyNameOnReports = CompanyName_ForReports;
			// The company-name override is set first because FullShipToAddress uses it.
			NewRow_Overview["ship_to_fulladdress"] = po.FullShipToAddress;

			bool vendor_useship = false;
			vendor_useship = po.UseVendorShippingAddress;

            // The last argument picks the vendor's shipping address instead of its main address
            // when the PO asks for it.
            string info = LanraRel.Records.Vendors.Vendor.GetVendorAddress(ConnectionString, po.Vendor, true, true, vendor_useship);
            string email = LanraRel.Records.Vendors.Vendor.GetVendorEmail(ConnectionString, po.Vendor);
            string VendorAccount = LanraRel.Records.Vendors.Vendor.GetVendorAccount(ConnectionString, po.Vendor);
            // Email and account id are appended to the address text only when non-empty; the email
            // also gets its own column.
            if(email != "")
            {
                info = CalvaTia.Formatting.Formatting.AddLineToString(info, email, false);
            }
            if(VendorAccount != "")
            {
                info = CalvaTia.Formatting.Formatting.AddLineToString(info, "Vendor Account ID: " + VendorAccount, false);
            }
            NewRow_Overview["vendor_info"] = info;
            NewRow_Overview["vendor_email"] = email;
			#endregion

			#region "Departments"
			// Department settings are loaded for the PO's department and location and supply the
			// department and account columns below.
			LanraRel.Config.Accounting.PO_Departments d = new LanraRel.Config.Accounting.PO_Departments(ConnectionString);
			d.Load(po.Department, po.LocationID);

			NewRow_Overview["parts"] = d.Parts;
			NewRow_Overview["po_parts_shipin"] = d.Parts_ShippingIn;
			NewRow_Overview["po_service_shipin"] = d.Service_ShippingIn;
			NewRow_Overview["po_service_shipout"] = d.Service_ShippingOut;
			NewRow_Overview["po_service_labor"] = d.Service_Labor;
			NewRow_Overview["po_service_parts"] = d.Service_Parts;
            // vendor_invoice is filled from the PO's Inspect_Invoice property.
            NewRow_Overview["vendor_invoice"] = po.Inspect_Invoice;
            NewRow_Overview["department"] = po.Department;
            NewRow_Overview["acct_qb_parts_db"] = d.Parts_DB;
            NewRow_Overview["acct_qb_parts_cr"] = d.Parts_CR;
            NewRow_Overview["acct_qb_service_db"] = d.Service_DB;
            NewRow_Overview["acct_qb_service_cr"] = d.Service_CR;
            NewRow_Overview["acct_qb_usenum"] = d.QB_UseEBisNumbers;
            NewRow_Overview["acct_qb_use_vend_inv"] = d.QB_UseVendorInvoiceNo;
			NewRow_Overview["translate_to"] = LanraRel.Records.Vendors.Vendor.GetTranslateTo(ConnectionString, po.Vendor);

			#endregion

			dt_Overview.Rows.Add(NewRow_Overview);

			// Marks the single row as unchanged before the PO object is released.
			dt_Overview.AcceptChanges();

			po.DisposeEverything();
			po = null;

            return dt_Overview;
        }		
		#endregion 

	}
}
