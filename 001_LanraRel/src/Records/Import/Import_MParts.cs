/*
 * Imports parts-master rows from a delimited file into the database, one line at a time. A caller
 * passes the column values of one line to SetField in column order, starting with column 1, which
 * clears the previous line's values, and then calls AddRecord. AddRecord sends the line to the
 * Tools table when any tool column is filled. Otherwise it takes the part path: the MParts main
 * record, the MParts_PerLoc row for the constructor's location, a stock row in MParts_Stock or
 * MParts_Serial, and the alternate-part links. Failures inside these insert steps are caught and
 * appended to an error log, which keeps growing across records until ClearErrorLog is called.
 */
using System;
using System.Data;

namespace LanraRel.Records.Import
{
	public class Import_MParts
	{
		/// <summary>
		/// Reads the default currency name, its LCID and the individual-inspection option once, so
		/// every record imported through this instance uses the same values for the given location.
		/// </summary>
		public Import_MParts(string ConnectionString, string LocationID)
		{
			dbString = ConnectionString;
			strLocID = LocationID;

			def_CurrencyName = LanraRel.Config.Currency_Default.GetDefault(ConnectionString);
			def_CurrencyLCID = LanraRel.Config.Currency_Default.GetDefault_LCID(ConnectionString);
			bIsIndiv = LanraRel.Config.Options.IsIndividualInspection(ConnectionString, LocationID);		
		}


		/// <summary>
		/// Accepts a file whose column count is 59 or more, and 64 is the full layout. With 59 to
		/// 63 columns the trailing fields (discount code, unit measure, tClass and the two online
		/// prices) stay empty after ClearFields. For example, 60 columns passes and 58 fails.
		/// </summary>
		public static bool FileLooksValid(string FullPath)
		{
			int NumColumns = CalvaTia.FileIO.ReadLine.NumberOfColumns(FullPath);

			if (NumColumns == NumberOfColumns || NumColumns >= 59)
				return true;
			else
				return false;
		}

		private static int NumberOfColumns {get {return 64;}}

	
		#region Private Variables

		private string PartNum;
		private string PartDesc;
		private string Class;
		private string Taxable;
		private bool taxable_bool;
		private string Cost;
		private string man_retail;
		private string price_over;
		private string online_retail;
		private string online_discount;
		private int price_over_e;
		private string calc_price;
		private string dealer_per;
		private string stock;
		private string Location;
		private string min_level;
		private string shelf_life;
		private string lot;
		private string super;
		private string parttype;
		private string pusage;
		private string inspect_date;
		private string inspect_invoice;
		private string inspect_approved;
		private string inspect_vendor;
		private string inspect_initials;
		private string Cond;
		private string qty_req;
		private string d_ord;
		private string d_need;
		private string d_prom;
		private string ord_from;
		private string ship_meth;
		private string po_num;
		private string qty_ord;
		private string core;
		private string pnotes;
		private string partHist;
		/// <summary>
		/// Holds SetField columns 43 to 50 in order: description, model, serial, location, cal
		/// date, due date, label date and certification, which AddTools maps to the Tools table.
		/// </summary>
		private string[] Tools = new string[8];

		private string vend1_name;
		private string vend2_name;
		private string vend3_name;
		private string vend1_price;
		private string vend2_price;
		private string vend3_price;
		private string vend1_stock;
		private string vend2_stock;
		private string vend3_stock;
		private string Serial;
		private string Vendor;
		private string last_price;
		private string in_stk;
		private string Supplier;
		private string alt_part1;
		private string alt_part2;
		private string discount_code;
		private string unit_measure;
		private string maxnum;
		private string lostsales;
		private string tClass;
		private string dbString;
		private string def_CurrencyName;
		/// <summary>
		/// Stored with each new main record as list_currency_code, next to the default currency
		/// name.
		/// </summary>
		private int def_CurrencyLCID;
		/// <summary>
		/// When true, AddStockInfo_Standard inserts a new stock row for every imported line, even
		/// if the part already has stock at this location.
		/// </summary>
		private bool bIsIndiv;
		private string strLocID;

		/// <summary>
		/// Collects one line per problem across all records; only ClearErrorLog empties it.
		/// </summary>
		private string ErrorLog ="";

		#endregion


		public void ClearErrorLog()
		{
			ErrorLog = "";
		}

		public string Get_ErrorLog {get {return ErrorLog;}}


		/// <summary>
		/// Works on the values last set through SetField. Any filled tool column makes the line a
		/// tool, so AddTools runs even when PartNum is blank. On the part path a blank PartNum
		/// skips the line without logging anything.
		/// </summary>
		public void AddRecord()
		{

			if (CouldBeTool() == false)
			{
				if (PartNum != "")
				{
					AddMainRecord();
		
					// Checked again after AddMainRecord because that method logs its own insert
					// errors instead of throwing them. If the main row is still missing, no
					// dependent rows are written.
					bool PartNum_Exists = LanraRel.Records.MasterParts.General.DoesPartNumberExist(dbString, PartNum);

					if (PartNum_Exists == false)
					{
						ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: Could not add information because the main part record does not exist.");
						return;
					}

					// This also runs when the main record already existed, so a part imported
					// again can still gain per-location and stock rows at this location.
					AddPerLocationInfo();
					
					// Class is set only by AddMainRecord. It becomes Serialized whenever Serial is
					// non-empty, whether the part was new or already existed. Otherwise it is
					// Standard or stays blank, and both of those lead to the standard stock path.
					if (Class == "Serialized")
					{
						AddStockInfo_Serialized();
					}
					else
					{
						AddStockInfo_Standard();
					}

					ProcessAlternateParts();
				}
			}
			else
				AddTools();
		}

		#region Support Function

		/// <summary>
		/// Inserts one MParts row built from the current fields. If the part number already exists,
		/// it logs that and only derives Class from Serial. Each numeric column is parsed in its
		/// own try block, so one bad value (such as a blank or text cost) leaves only that column
		/// as MakeAllColumnsBlank set it, and the rest of the row is still saved.
		/// </summary>
		private void AddMainRecord()
		{
			bool PartNum_Exists = LanraRel.Records.MasterParts.General.DoesPartNumberExist(dbString, PartNum);

			if (PartNum_Exists == true)
			{
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: The main part record already exists and cannot be added again.");

				if (Serial != "")
					Class = "Serialized";

				return;
			}

			try
			{	
				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
				// This query supplies the table's columns. The new row is added to the filled
				// table, and the SqlCommandBuilder creates the INSERT from this SELECT.
				adapter.SelectCommand.CommandText = "SELECT * FROM MParts WHERE id = 0";	
		
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				DataRow DataRow = ds.Tables[0].NewRow();			

				// Runs before the assignments below, so each explicit value overrides whatever it
				// sets.
				CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

				DataRow["part_number"] = CalvaTia.Text.TextFuncs.Left(PartNum, 49);
				DataRow["descrip"] = CalvaTia.Text.TextFuncs.Left(PartDesc, 999);

				// Serial decides the class: for example, Serial "A123" gives Serialized and a
				// blank Serial gives Standard.
				if (Serial != "")
					Class = "Serialized";
				else
					Class = "Standard";

				if (Class.ToLower() == "serialized" || Class.ToLower() == "sn" || Class.ToLower() == "serial")
					Class = "Serialized";


				DataRow["class"] = Class;
				DataRow["super"] = CalvaTia.Text.TextFuncs.Left(super, 49);
				DataRow["supplier"] = CalvaTia.Text.TextFuncs.Left(Supplier, 49);
				DataRow["type"] = CalvaTia.Text.TextFuncs.Left(parttype, 49);
				DataRow["family"] = "";
				DataRow["discount_code"] = CalvaTia.Text.TextFuncs.Left(discount_code, 49);
				
				try
				{
					// A numeric core value both turns on core use and becomes the core charge. A
					// blank or non-numeric core leaves both columns unset.
					if (CalvaTia.Text.TextFuncs.IsNumeric(core))
					{
						DataRow["core_use"] = true;
						DataRow["core_charge"] = System.Convert.ToDouble(core);
					}
				}
				catch (System.Exception){}

				DataRow["notes"] = pnotes;
				DataRow["unit_measure"] = CalvaTia.Text.TextFuncs.Left(unit_measure, 49);
				DataRow["list_currency"] = CalvaTia.Text.TextFuncs.Left(def_CurrencyName, 49);
				DataRow["list_currency_code"] = def_CurrencyLCID;
				
				try
				{
					DataRow["general_cost"] = System.Convert.ToDouble(Cost.Replace("$", ""));
				}
				catch (System.Exception){}

				try
				{
					// The manufacturer retail value feeds both general_retail and list_price.
					DataRow["general_retail"] = System.Convert.ToDouble(man_retail.Replace("$", ""));
				}
				catch (System.Exception){}

				try
				{
					DataRow["list_price"] = System.Convert.ToDouble(man_retail.Replace("$", ""));
				}
				catch (System.Exception){}

				try
				{
					// dealer_per is parsed without stripping any symbol, so "$5" fails here and
					// the column is skipped.
					DataRow["dealer_percent"] = System.Convert.ToDouble(dealer_per);
				}
				catch (System.Exception){}


				try
				{
					DataRow["online_price_retail"] = System.Convert.ToDouble(online_retail.Replace("$", ""));
				}
				catch(Exception){}

				try
				{
					DataRow["online_price"] = System.Convert.ToDouble(online_discount.Replace("$", ""));
				}
				catch(Exception){}
				
				ds.Tables[0].Rows.Add(DataRow);

				// The builder must exist before Update so the adapter has an INSERT command for
				// the added row. GetChanges limits the update to that one added row.
				System.Data.SqlClient.SqlCommandBuilder builder = new System.Data.SqlClient.SqlCommandBuilder(adapter);

				DataSet changes = ds.GetChanges();
				if(changes != null)
				{
					adapter.Update(changes);
				}

			}
			catch (System.Exception e)
			{
				// Any failure, including the database insert, is logged with the part number.
				// AddRecord's follow-up existence check then stops the dependent steps.
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: " + e.Message, false);
			}

		}

		/// <summary>
		/// Creates the MParts_PerLoc row that links the part to this import's location, querying by
		/// part number and location with parameters. If a row for that pair already exists, it is
		/// logged and left untouched, so importing again does not change min/max levels already
		/// stored.
		/// </summary>
		private void AddPerLocationInfo()
		{
			try
			{
				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
				adapter.SelectCommand.CommandText = "SELECT * FROM MParts_PerLoc WHERE part_number = @part_number AND loc_id = @loc_id";
				adapter.SelectCommand.Parameters.Add("@part_number", PartNum);
				adapter.SelectCommand.Parameters.Add("@loc_id", strLocID);
				
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				if (ds.Tables[0].Rows.Count != 0)
				{
					ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: The Per-Location record already exists.", false);
				}
				else
				{

					DataRow DataRow = ds.Tables[0].NewRow();	
				
					CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

					DataRow["part_number"] = PartNum;
					DataRow["loc_id"] = strLocID;
				
					try
					{
						DataRow["min_level"] = System.Convert.ToDouble(min_level);
					}
					catch (System.Exception){}

					try
					{
						// max_level comes from column 52 (maxnum); a blank or non-numeric value
						// leaves it unset.
						DataRow["max_level"] = System.Convert.ToDouble(maxnum);
					}
					catch (System.Exception){}

					DataRow["general_location"] = Location;

					// The first vendor becomes the reorder vendor only when its name has
					// non-whitespace characters. Otherwise the column keeps the value
					// MakeAllColumnsBlank gave it.
					if (vend1_name.Trim().Length > 0)
					{
						DataRow["reorder_vendor"] = vend1_name;
					}

					ds.Tables[0].Rows.Add(DataRow);

					System.Data.SqlClient.SqlCommandBuilder builder = new System.Data.SqlClient.SqlCommandBuilder(adapter);

					DataSet changes = ds.GetChanges();
					if(changes != null)
					{
						adapter.Update(changes);
					}
				}
			}
			catch (System.Exception e)
			{
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: (Per-Location Info) " + e.Message, false);
			}
		}
		
		/// <summary>
		/// Adds a quantity-based MParts_Stock row owned by cust_id STOCK for the part at this
		/// location. Without individual inspection, a part may have only one such row per location,
		/// so an existing row is logged and nothing is written. With individual inspection, every
		/// call adds another row carrying this line's inspection, lot and cost details.
		/// </summary>
		private void AddStockInfo_Standard()
		{
			try
			{
				//Create a new Stock Record in the MParts_Stock Table

				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
				adapter.SelectCommand.CommandText = "SELECT * FROM MParts_Stock WHERE part_number = @part_number AND loc_id = @loc_id";
				adapter.SelectCommand.Parameters.Add("@part_number", PartNum);
				adapter.SelectCommand.Parameters.Add("@loc_id", strLocID);

				DataSet ds = new DataSet();
				adapter.Fill(ds);

				DataRow DataRow;

				// With individual inspection the fetched rows are ignored and a new row is added
				// regardless. Fetched rows stay unchanged, so GetChanges returns only the new row.
				if (bIsIndiv == true)
				{
					DataRow = ds.Tables[0].NewRow();
				}
				else
				{
					if (ds.Tables[0].Rows.Count != 0)
					{					
						ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: Could not add standard stock information - The stock record already exists");
						return;
					}
					
					DataRow = ds.Tables[0].NewRow();
				}

		
				CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

				DataRow["part_number"] = PartNum;
				DataRow["loc_id"] = strLocID;

				try
				{
					// A blank or non-numeric stock value leaves qty unset rather than failing the
					// row.
					DataRow["qty"] = System.Convert.ToDouble(stock);
				}
				catch (System.Exception){}

				DataRow["cust_id"] = "STOCK";
				DataRow["location"] = CalvaTia.Text.TextFuncs.Left(Location, 49);

				try
				{
					// A date is set only when IsDate accepts the text. The parse also sits in a
					// try block, so text that IsDate accepts but DateTime.Parse rejects is skipped
					// as well.
					if (CalvaTia.Text.TextFuncs.IsDate(inspect_date))
						DataRow["inspect_date"] = System.DateTime.Parse(inspect_date);
				}
				catch (System.Exception){}

				DataRow["inspect_invoice"] = CalvaTia.Text.TextFuncs.Left(inspect_invoice, 49);
				DataRow["inspect_approved"] = CalvaTia.Text.TextFuncs.Left(inspect_approved, 49);
				DataRow["inspect_vendor"] = CalvaTia.Text.TextFuncs.Left(inspect_vendor, 49);
				DataRow["inspect_initials"] = CalvaTia.Text.TextFuncs.Left(inspect_initials, 49);
				DataRow["inspect_po"] = CalvaTia.Text.TextFuncs.Left(po_num, 49);

				try
				{
					if (CalvaTia.Text.TextFuncs.IsDate(shelf_life))
						DataRow["shelf_life"] = System.DateTime.Parse(shelf_life);
				}
				catch (System.Exception){}

				DataRow["lot"] = CalvaTia.Text.TextFuncs.Left(lot, 49);
				DataRow["condition"] = CalvaTia.Text.TextFuncs.Left(Cond, 49);

				//Set the Cost from the wizard or generic import details
			
				try
				{
					DataRow["cost"] = System.Convert.ToDouble(Cost.Replace("$", ""));
				}
				catch (System.Exception){}

				//Set the Retail from the wizard or generic import details

				try
				{
					DataRow["retail"] = System.Convert.ToDouble(man_retail.Replace("$", ""));
				}
				catch (System.Exception){}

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
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: (Standard Stock Info) " + e.Message, false);
			}


		}
		
		/// <summary>
		/// Adds one MParts_Serial row for the single serial number on the import line, owned by
		/// cust_id STOCK at this location. Unlike the standard path, it has no existing-row check
		/// and no quantity: each call inserts exactly one row.
		/// </summary>
		private void AddStockInfo_Serialized()
		{
			try
			{
				//Create a new Stock Record in the MParts_Serial Table
				
				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
				// Used only for the column layout, as with the MParts template query.
				adapter.SelectCommand.CommandText = "SELECT * FROM MParts_Serial WHERE id = 0";	
		
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				DataRow DataRow = ds.Tables[0].NewRow();			
		
				CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

				DataRow["part_number"] = PartNum;
				DataRow["loc_id"] = strLocID;
				DataRow["cust_id"] = "STOCK";
				DataRow["serial"] = CalvaTia.Text.TextFuncs.Left(Serial, 49);
				DataRow["condition"] = CalvaTia.Text.TextFuncs.Left(Cond, 49);
				DataRow["location"] = CalvaTia.Text.TextFuncs.Left(Location, 49);

				try
				{
					if (CalvaTia.Text.TextFuncs.IsDate(inspect_date))
						DataRow["inspect_date"] = System.DateTime.Parse(inspect_date);
				}
				catch (System.Exception){}

				DataRow["inspect_invoice"] = CalvaTia.Text.TextFuncs.Left(inspect_invoice, 49);
				DataRow["inspect_approved"] = CalvaTia.Text.TextFuncs.Left(inspect_approved, 49);
				DataRow["inspect_vendor"] = CalvaTia.Text.TextFuncs.Left(inspect_vendor, 49);
				DataRow["inspect_initials"] = CalvaTia.Text.TextFuncs.Left(inspect_initials, 49);
				DataRow["inspect_po"] = CalvaTia.Text.TextFuncs.Left(po_num, 49);

				try
				{
					if (CalvaTia.Text.TextFuncs.IsDate(shelf_life))
						DataRow["shelf_life"] = System.DateTime.Parse(shelf_life);
				}
				catch (System.Exception){}

				DataRow["lot"] = CalvaTia.Text.TextFuncs.Left(lot, 49);

				//Set the Cost from the wizard or generic import details
			
				try
				{
					DataRow["cost"] = System.Convert.ToDouble(Cost.Replace("$", ""));
				}
				catch (System.Exception){}

				//Set the Retail from the wizard or generic import details

				try
				{
					DataRow["retail"] = System.Convert.ToDouble(man_retail.Replace("$", ""));
				}
				catch (System.Exception){}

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
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Part Number: " + PartNum + ":: (Serialized Stock Info) " + e.Message, false);
			}


		}
		

		/// <summary>
		/// Links up to two alternate part numbers to the imported part, skipping blanks and
		/// self-references; for example, PartNum "P1" with alt_part1 "P1" adds nothing for that
		/// slot. Both calls share one try block, so a failure on the first skips the second, and
		/// neither failure is logged.
		/// </summary>
		private void ProcessAlternateParts()
		{
			try
			{
				if(alt_part1 != "" && alt_part1 != PartNum)
				{
					LanraRel.Records.MasterParts.AlternateParts.AddPart(dbString, PartNum, alt_part1);
				}

				if(alt_part2 != "" && alt_part2 != PartNum)
				{
					LanraRel.Records.MasterParts.AlternateParts.AddPart(dbString, PartNum, alt_part2);
				}
			}
			catch (System.Exception){}
		}

		
		/// <summary>
		/// Returns true as soon as any of the tool columns 43 to 50 holds text, and false when they
		/// are all empty. This test alone decides whether AddRecord treats the line as a tool.
		/// </summary>
		private bool CouldBeTool()
		{
			//Check to see if it could be a tool

			//A tool can be either serialized or standard..  Determine that there is sufficient tool information first
			bool CouldBe = false;
			
			try
			{
			
				for (int i = 0; i < 9; i++)
				{
					if (Tools[i] != "")
					{
						CouldBe = true;
						break;
					}
				}
			}
			catch (System.Exception){}
		return CouldBe;
		}
		
		/// <summary>
		/// Inserts one Tools row, named by the part number, at this location. Before mapping, it
		/// fills in two derived values in the Tools array: a "?" cal date becomes today's date, and
		/// a blank certification is derived from whether a cal date or due date is present.
		/// </summary>
		private void AddTools()
		{
			try
			{
				//make a new Tool object


				System.Data.SqlClient.SqlDataAdapter adapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
				adapter.SelectCommand.CommandText = "SELECT * FROM Tools WHERE id = 0";	
		
				DataSet ds = new DataSet();
				adapter.Fill(ds);

				DataRow DataRow = ds.Tables[0].NewRow();			
		
	
				CalvaTia.Data.CopyDataTable_Row.MakeAllColumnsBlank(DataRow, "id");

		
				// This replacement runs before the certification check, so "?" counts as a date
				// there: Tools[4] "?" with Tools[7] blank ends up as today's date and "Certified".
				if (Tools[4] == "?")
				{
					Tools[4] = System.DateTime.Now.ToShortDateString();
				}
				
				// When no certification is given, any usable cal date or due date makes the tool
				// Certified; with neither, it is Reference.
				if (Tools[7] == "")
				{
					if (CalvaTia.Text.TextFuncs.IsDate(Tools[4]) || CalvaTia.Text.TextFuncs.IsDate(Tools[5]))
						Tools[7] = "Certified";
					else
						Tools[7] = "Reference";
				}

				DataRow["tool_name"] = CalvaTia.Text.TextFuncs.Left(PartNum, 49);
				DataRow["loc_id"] = strLocID;
				DataRow["descrip"] = CalvaTia.Text.TextFuncs.Left(Tools[0], 999);
				DataRow["model"] = CalvaTia.Text.TextFuncs.Left(Tools[1], 49);
				DataRow["serial"] = CalvaTia.Text.TextFuncs.Left(Tools[2], 49);
				DataRow["location"] = CalvaTia.Text.TextFuncs.Left(Tools[3], 49);

				try
				{
					// Dates are parsed again and stored as short date strings in the current
					// culture's format.
					if (CalvaTia.Text.TextFuncs.IsDate(Tools[4]))
						DataRow["cal_date"] = System.DateTime.Parse(Tools[4]).ToShortDateString();
				}
				catch (System.Exception){}

				try
				{
					if (CalvaTia.Text.TextFuncs.IsDate(Tools[5]))
						DataRow["due_date"] = System.DateTime.Parse(Tools[5]).ToShortDateString();
				}
				catch (System.Exception){}

				try
				{
					if (CalvaTia.Text.TextFuncs.IsDate(Tools[6]))
						DataRow["label_date"] = System.DateTime.Parse(Tools[6]).ToShortDateString();
				}
				catch (System.Exception){}

				DataRow["certification"] = Tools[7];

				try
				{
					// The vendor comes from column 54, not from the vendor-name columns 34, 37 or
					// 40.
					DataRow["vendor"] = CalvaTia.Text.TextFuncs.Left(Vendor, 49);
				}
				catch (System.Exception){}			
							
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
				ErrorLog = CalvaTia.Formatting.Formatting.AddLineToString(ErrorLog, "Tool: " + PartNum + ":: " + e.Message, false);
			}

		}
		
		
		#endregion

		#region Set Field and Clear Fields

		/// <summary>
		/// Stores one column value by its 1-based position in the import line. Column 1 clears
		/// every field first, so it must be the first value set for each line: values set before it
		/// are lost, and positions outside 1 to 64 are ignored. Only the part number is cut here,
		/// with Left to 49 characters, before the existence checks use it.
		/// </summary>
		public void SetField(int Count, string val)
		{
			switch (Count)
			{
				case 1:{ClearFields(); PartNum = CalvaTia.Text.TextFuncs.Left(val, 49); break;}
				case 2:{PartDesc = val; break;}	
				case 3:{Taxable = val; break;}	
				case 4:{Cost = val; break;}	
				case 5:{man_retail = val; break;}	
				case 6:{price_over = val; break;}	
				case 7: {calc_price = val; break;}	
				case 8: {dealer_per = val; break;}	
				case 9:{stock = val; break;}	
				case 10:{Location = val; break;}	
				case 11:{min_level = val; break;}	
				case 12:{shelf_life = val; break;}	
				case 13:{lot = val; break;}	
				case 14:{super = val; break;}	
				case 15:{parttype = val; break;}	
				case 16:{pusage = val; break;}	
				case 17:{inspect_date = val; break;}
				case 18:{inspect_invoice = val; break;}	
				case 19:{inspect_approved = val; break;}	
				case 20:{inspect_vendor = val; break;}	
				case 21:{inspect_initials = val; break;}	
				case 22:{Cond = val; break;}	
				case 23:{qty_req = val; break;}	
				case 24:{d_ord = val; break;}	
				case 25:{d_need = val; break;}	
				case 26:{d_prom = val; break;}	
				case 27:{ord_from = val; break;}	
				case 28:{ship_meth = val; break;}	
				case 29:{po_num = val; break;}	
				case 30:{qty_ord = val; break;}	
				case 31:{core = val; break;}	
				case 32:{partHist = val; break;}	
				case 33:{pnotes = val; break;}	
				case 34:{vend1_name = val; break;}	
				case 35:{vend1_stock = val; break;}	
				case 36:{vend1_price = val; break;}	
				case 37:{vend2_name=val; break;}	
				case 38:{vend2_stock = val; break;}	
				case 39:{vend2_price = val; break;}	
				case 40:{vend3_name = val; break;}	
				case 41:{vend3_stock = val; break;}	
				case 42:{vend3_price = val; break;}	
				case 43:{Tools[0] = val; break;}	
				case 44:{Tools[1] = val; break;}	
				case 45:{Tools[2] = val; break;}	
				case 46:{Tools[3] = val; break;}	
				case 47:{Tools[4] = val; break;}	
				case 48:{Tools[5] = val; break;}	
				case 49:{Tools[6] = val; break;}	
				case 50:{Tools[7] = val; break;}
				case 51:{lostsales=val; break;}
				case 52:{maxnum = val; break;}
				case 53:{Serial = val; break;}
				case 54:{Vendor=val; break;}
				case 55:{last_price=val; break;}
				case 56:{in_stk=val; break;}
				case 57:{Supplier=val; break;}
				case 58:{alt_part1=val; break;}
				case 59:{alt_part2=val; break;}
				case 60:{discount_code=val; break;}
				case 61:{unit_measure=val; break;}
				case 62:{tClass=val; break;}
				case 63:{online_discount=val; break;}
				case 64:{online_retail=val; break;}
			}
		}
		
		/// <summary>
		/// Resets every field to an empty string (or false and 0 for the two non-string fields).
		/// Columns missing from a short line therefore read as blank instead of keeping the
		/// previous line's values.
		/// </summary>
		private void ClearFields()
		{
			PartNum = "";
			PartDesc = "";
			Class = "";
			Taxable = "";
			taxable_bool = false;
			Cost = "";
			man_retail = "";
			price_over = "";
			online_discount = "";
			online_retail = "";
			price_over_e = 0;
			calc_price = "";
			dealer_per = "";
			stock = "";
			Location = "";
			min_level = "";
			shelf_life = "";
			lot = "";
			super = "";
			parttype = "";
			pusage = "";
			inspect_date = "";
			inspect_invoice = "";
			inspect_approved = "";
			inspect_vendor = "";
			inspect_initials = "";
			Cond = "";
			qty_req = "";
			d_ord = "";
			d_need = "";
			d_prom = "";
			ord_from = "";
			ship_meth = "";
			po_num = "";
			qty_ord = "";
			core = "";
			pnotes = "";
			partHist = "";
			vend1_name = "";
			vend2_name = "";
			vend3_name = "";
			vend1_price = "";
			vend2_price = "";
			vend3_price = "";
			vend1_stock = "";
			vend2_stock = "";
			vend3_stock = "";

			for (int i = 0; i < 8; i++)
				Tools[i] = "";

			Serial = "";
			Vendor = "";
			last_price = "";
			in_stk = "";
			Supplier = "";
			alt_part1 = "";
			alt_part2 = "";
			discount_code = "";
			unit_measure = "";
			maxnum = "";
			lostsales = "";
			tClass = "";

		}
		

		#endregion

	}
}
