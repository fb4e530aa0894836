/*
 * Builds per-department and per-grouping subtotals for the estimate/invoice data held in dsFinal,
 * and reorders item lines so items of one grouping sit together. Process_DepartmentTotals sums the
 * Horiz_ItemSubtotals rows of each department into a Horiz_DepartmentSubtotals row with revenue,
 * cost, profit and ratios, and can write a text breakdown into Vert_Totals. Force_ItemSort sorts
 * items and subtotals by item number, moves later items of a grouping up behind that grouping's
 * first item, and rebuilds the dataset's tables before GetGroupingSubtotals stamps each grouping's
 * totals on its last item. AddToDepartSum fills the shared dtDepartSum table that
 * GetBottomDepartmentBreakdown later formats, and two static helpers query tax stored procedures.
 */
using System;
using CalvaTia.Date;
using LanraRel.Config;
using CalvaTia.Data;
using System.Data;
using System.Data.SqlClient;

using CalvaTia.Formatting;

namespace LanraRel.Records.WO.Reports
{
	/// <summary>
	///  pulls the data that will be displayed in the estimate/invoice.
	///  </summary>
	///

	//all processing should be done in the class...displaying data and interacting with the user should happen outside of this class
	public partial class EstimateInvoice
	{
		/// <summary>
		/// Needs Horiz_ItemSubtotals already filled and at least one row in Vert_Totals, since row
		/// 0 is read. Each department returned by DepartmentsForWO adds one row, even when no item
		/// matches it, in which case every sum stays 0. CustomerName and WarrantyName reach only
		/// the labor cost and hours lookups; the row filter uses BreakDown_CustomerName instead.
		/// </summary>
		private void Process_DepartmentTotals(string CustomerName, string WarrantyName)
		{
			string Dep = "";
			double Lab_Tot = 0;
			double Lab_ShopTot = 0;
			double Lab_OSRTot=0;
			double Lab_OSRCostTot = 0;
			double Lab_ShopCostTot=0;
			double Part_Tot = 0;
			double Shop_Tot = 0;
			double Part_ShopCost = 0;
			double OSR_Tot = 0;
			double OSR_Part_Cost = 0;
			double Tot = 0;
			double Ship_InTot = 0;
			double Ship_OutTot = 0;
			double Ship_MiscTot = 0;
			string bdAdd = "";
			// The department named here is the only one that receives the work order's
			// miscellaneous charges further down.
			string Misc_Dep = Overview.Get_MiscChargesDepartment(dbString,myOv.PrimaryKey);
			DataTable dt = Estimate.DepartmentsForWO(dbString,myOv.PrimaryKey);
			DataView dv = new DataView(dsFinal.Tables["Horiz_ItemSubtotals"]);
			// For a breakdown on one specific invoice, the filter is narrowed to one warranty or
			// one customer. Single quotes are doubled so that a name such as O'Neil stays a valid
			// RowFilter literal.
			if (BreakDownByDepartment_OnlyForSpecInvoice)
			{
				if (BreakDown_IsWarranty)
					bdAdd = " AND warranty_name = '" + BreakDown_CustomerName.Replace("'","''") + "'";
				else
					bdAdd = " AND customer_name = '" + BreakDown_CustomerName.Replace("'","''") + "'";
			}
			for (int i = 0; i < dt.Rows.Count;i++) 
			{
				Dep = dt.Rows[i][0].ToString();
				dv.RowFilter = "department = '" + Dep.Replace("'","''") + "'" + bdAdd;
				// Accumulators are reset for each department; the shared tax field is also set
				// back to 0 here.
				Lab_Tot = 0; Lab_ShopTot = 0; Lab_OSRTot= 0; Lab_ShopCostTot = 0; Lab_OSRCostTot = 0; Part_Tot = 0; Shop_Tot = 0; OSR_Tot = 0; Tot = 0; Part_ShopCost = 0; OSR_Part_Cost = 0;
				Ship_InTot = 0; Ship_OutTot = 0; tax = 0;
				double GenTot=0;
				double PilTot=0;
				double TireTot=0;
				double EPATot=0;
				double OilTot=0;
				double SuppTot=0;
				double FuelTot=0;
				double MiscTot=0;
				for  (int j=0; j<dv.Count;j++) 
				{
					Lab_Tot += Convert.ToDouble(dv[j]["labor"]);					
					Lab_ShopTot += Convert.ToDouble(dv[j]["labor_justshop"]);
					Lab_OSRTot += Convert.ToDouble(dv[j]["labor_justosr"]);
					Lab_OSRCostTot += Convert.ToDouble(dv[j]["labor_justosr_cost"]);
					Part_Tot += Convert.ToDouble(dv[j]["parts"]);
					Shop_Tot += Convert.ToDouble(dv[j]["parts_justshop"]);
					Part_ShopCost += Convert.ToDouble(dv[j]["parts_justshop_cost"]);
					OSR_Tot += Convert.ToDouble(dv[j]["parts_justosr"]);
					OSR_Part_Cost += Convert.ToDouble(dv[j]["parts_justosr_cost"]);
					Ship_InTot += Convert.ToDouble(dv[j]["shipping_in"]);
					Ship_OutTot += Convert.ToDouble(dv[j]["shipping_out"]);
					Tot += Convert.ToDouble(dv[j]["item_subtotal"]);
					// Labor cost is not read from the row but fetched per item, so this loop makes
					// one Get_TotalLaborCost_ItemOnly call for each matching item.
					Lab_ShopCostTot += Get_TotalLaborCost_ItemOnly(dbString,myOv.PrimaryKey,Convert.ToInt64(dv[j]["wo_estimate_id"]),CustomerName,WarrantyName);
				}
				Ship_MiscTot = Ship_InTot + Ship_OutTot;
				// Pilot, tire, EPA, oil analysis, supplies, fuel and misc amounts come from the
				// first Vert_Totals row and go only to the misc department; every other department
				// keeps them at 0.
				if (Dep == Misc_Dep) 
				{
					//add misc charges for this department
					DataRow trw = dsFinal.Tables["Vert_Totals"].Rows[0];
					PilTot = Convert.ToDouble(trw["pilot"]);
					TireTot = Convert.ToDouble(trw["tire"]);
					EPATot = Convert.ToDouble(trw["epa"]);
					OilTot = Convert.ToDouble(trw["oil_analysis"]);
					SuppTot = Convert.ToDouble(trw["supplies"]);
					FuelTot = Convert.ToDouble(trw["fuel"]);
					MiscTot = Convert.ToDouble(trw["misc"]);

					Tot += PilTot + TireTot + EPATot + OilTot + SuppTot + FuelTot + MiscTot;
					// A flat labor discount is subtracted from labor, shop labor and total only
					// when Labor_Discount_Use is false and the flat amount is positive. Example:
					// flat 50 and labor 400 gives labor 350, and the total drops by 50 as well.
					if (!myOv.Labor_Discount_Use)
					{
						if (myOv.Labor_Discount_Flat > 0)
						{
							Lab_Tot -= myOv.Labor_Discount_Flat;
							Lab_ShopTot -= myOv.Labor_Discount_Flat;
							Tot -= myOv.Labor_Discount_Flat;
						}
					}
				}
				// Revenue adds the miscellaneous charges but profit takes them out again, so they
				// never count as profit. Example: labor 300, parts 200, shipping 20, fuel 30 gives
				// revenue 550; with costs of 250, profit is 550 - 250 - 30 = 270.
				GenTot = Lab_Tot + Part_Tot + Ship_InTot + Ship_OutTot + PilTot + TireTot + EPATot + OilTot + SuppTot + FuelTot + MiscTot;
				double Cost_Tot = Lab_ShopCostTot + Lab_OSRCostTot + Part_ShopCost + OSR_Part_Cost;
				double Profit_Tot = GenTot-Cost_Tot-PilTot-TireTot-EPATot-OilTot-SuppTot-FuelTot-MiscTot;
				DataRow dr = dsFinal.Tables["Horiz_DepartmentSubtotals"].NewRow();
				dr["department"] = Dep;
				// Money columns are rounded to two decimals; the misc charge columns, revenue,
				// cost and profit below are stored unrounded.
				dr["labor"] = Math.Round(Lab_Tot,2);
				dr["labor_justshop"] = Math.Round(Lab_ShopTot,2);
				dr["labor_justosr"] = Math.Round(Lab_OSRTot,2);
				dr["labor_justosr_cost"] = Math.Round(Lab_OSRCostTot,2);
				dr["labor_justshop_cost"] = Math.Round(Lab_ShopCostTot,2);
				dr["parts"] = Math.Round(Part_Tot,2);
				dr["parts_justshop"] = Math.Round(Shop_Tot,2);
				dr["parts_justshop_cost"] = Math.Round(Part_ShopCost,2);
				dr["parts_justosr"] = Math.Round(OSR_Tot,2);
				dr["parts_justosr_cost"] = Math.Round(OSR_Part_Cost,2);
				dr["shipping_in"] = Math.Round(Ship_InTot,2);
				dr["shipping_out"] = Math.Round(Ship_OutTot,2);
				dr["shipping_total"] = Math.Round(Ship_MiscTot,2);
				dr["total"] = Math.Round(Tot,2);
				// Work order header fields are copied from Vert_Totals row 0 onto every department
				// row.
				dr["wo_overview_id"] = dsFinal.Tables["Vert_Totals"].Rows[0]["wo_overview_id"];
				dr["work_order"] = dsFinal.Tables["Vert_Totals"].Rows[0]["number_warranty"];
				dr["is_ro"] = dsFinal.Tables["Vert_Totals"].Rows[0]["is_ro"];
				dr["primary_customer_name"] = dsFinal.Tables["Vert_Totals"].Rows[0]["customer_name"];
				dr["reg_number"] = dsFinal.Tables["Vert_Totals"].Rows[0]["reg_number"];
				dr["number_items"] = dv.Count;
				// If Date_Created cannot be parsed, the exception is swallowed and both date
				// columns keep their default values.
				try
				{
					dr["wo_date_created"] = DateTime.Parse(myOv.Date_Created).ToShortDateString();
					dr["wo_aging"] = Convert.ToInt32(DateDifference.DateDiff("d",DateTime.Now,DateTime.Parse(myOv.Date_Created)));
				}
				catch (Exception)
				{}
				dr["aircraft_make"] = ac_make;
				dr["aircraft_model"] = ac_model;
				dr["aircraft_year"] = ac_year;
				dr["pilot"] = PilTot;
				dr["tire"] = TireTot;
				dr["epa"] = EPATot;
				dr["oil"] = OilTot;
				dr["shop"] = SuppTot;
				dr["fuel"] = FuelTot;
				dr["misc"] = MiscTot;
				dr["total_revenue"] = GenTot;
				dr["total_cost"] = Cost_Tot;
				dr["total_profit"] = Profit_Tot;
				// hrs[0] is stored as the actual hours, and hrs[1] is used below as the numerator
				// of labor_lostperc.
				double[] hrs = Get_HoursWorkedForDepartment(dbString,Convert.ToInt64(dr["wo_overview_id"]),Dep,CustomerName,WarrantyName);
				dr["total_hrs_actual"] = hrs[0];
				double hrs_billed=0;
				// Billed hours are summed over every item row of the department in the full table,
				// without the customer or warranty filter that dv applies.
				for (int rwc = 0; rwc < dsFinal.Tables["Horiz_ItemSubtotals"].Rows.Count;rwc++)
				{
					DataRow r = dsFinal.Tables["Horiz_ItemSubtotals"].Rows[rwc];
					if (r["department"].ToString() == Dep)
						hrs_billed += Convert.ToDouble(r["hours_billed"]);
				}
				dr["total_hrs_billed"] = hrs_billed;
				// Each ratio is rounded to four decimals and is 0 when its divisor is 0. Example
				// for labor_profitperc: shop labor 150 against shop labor cost 100 gives (150 -
				// 100) / 100 = 0.5.
				if (hrs[1] == 0 || hrs[0] == 0)
					dr["labor_lostperc"] = 0;
				else
					dr["labor_lostperc"] = Math.Round((hrs[1]/hrs[0]),4);

				if (Lab_ShopCostTot == 0)
					dr["labor_profitperc"] = 0;
				else
					dr["labor_profitperc"] = Math.Round(((Lab_ShopTot-Lab_ShopCostTot)/Lab_ShopCostTot),4);

				if (Lab_OSRCostTot == 0)
					dr["osr_profitperc"] = 0;
				else
					dr["osr_profitperc"] = Math.Round(((Lab_OSRTot-Lab_OSRCostTot)/Lab_OSRCostTot),4);

				if (Part_ShopCost == 0)
					dr["parts_profitperc"] = 0;
				else
					dr["parts_profitperc"] = Math.Round(((Shop_Tot-Part_ShopCost)/Part_ShopCost),4);

				if (OSR_Part_Cost == 0)
					dr["osrparts_profitperc"] = 0;
				else
					dr["osrparts_profitperc"] = Math.Round(((OSR_Tot-OSR_Part_Cost)/OSR_Part_Cost),4);

				if (OSR_Part_Cost == 0)
					dr["osrparts_profitperc"] = 0;
				else
					dr["osrparts_profitperc"] = Math.Round(((OSR_Tot-OSR_Part_Cost)/OSR_Part_Cost),4);

				if (Cost_Tot == 0)
					dr["total_profit_perc"] = 0;
				else
					dr["total_profit_perc"] = Math.Round(((Profit_Tot)/Cost_Tot),4);

				dsFinal.Tables["Horiz_DepartmentSubtotals"].Rows.Add(dr);
			}
			// The text breakdown is built only when department subtotals are shown and money is
			// not hidden. A department is listed when its labor, parts or shipping total is
			// positive, and only its positive parts are named.
			if ((bShowDepartmentSubtotals)&&(!bDoNotShowMoney))
			{
				string val = "";
				string val2 = "";
				for (int i=0;i < dsFinal.Tables["Horiz_DepartmentSubtotals"].Rows.Count;i++)
				{
					DataRow dt2 = dsFinal.Tables["Horiz_DepartmentSubtotals"].Rows[i];
					if ((Convert.ToDouble(dt2["labor"]) > 0)||(Convert.ToDouble(dt2["parts"]) > 0)||(Convert.ToDouble(dt2["shipping_total"]) > 0))
					{
						val2 = "";
						if (Convert.ToDouble(dt2["labor_justshop"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Labor: " + Convert.ToDouble(dt2["labor_justshop"]).ToString("n2"),", ");
						if (Convert.ToDouble(dt2["labor_justosr"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Labor (OSR): " + Convert.ToDouble(dt2["labor_justosr"]).ToString("n2"),", ");
						if (Convert.ToDouble(dt2["parts_justshop"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Parts: " + Convert.ToDouble(dt2["parts_justshop"]).ToString("n2"),", ");
						if (Convert.ToDouble(dt2["parts_justosr"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Parts (OSR): " + Convert.ToDouble(dt2["parts_justosr"]).ToString("n2"),", ");
						if (Convert.ToDouble(dt2["shipping_in"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Shipping (In): " + Convert.ToDouble(dt2["shipping_in"]).ToString("n2"),", ");
						if (Convert.ToDouble(dt2["shipping_out"]) > 0) 
							val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Shipping (Out): " + Convert.ToDouble(dt2["shipping_out"]).ToString("n2"),", ");
						if (val2 != "")
						{
							// Each line starts with a bullet and the department, for example
							// "·Paint: Labor: 1,200.00, Parts: 350.00"; the n2 format follows the
							// current culture's separators.
							val2 = "·" + dt2["department"].ToString() + ": " + val2;
							val = CalvaTia.Formatting.Formatting.AddLineToString(val,val2);
						}
					}
				}
				dsFinal.Tables["Vert_Totals"].Rows[0]["department_breakdown"] = val;
			}
		}

		/// <summary>
		/// An empty name turns the company override off, and any other string turns it on. A null
		/// argument is not equal to "", so it turns the override on with a null name.
		/// </summary>
		public void ForceCompanyOverride(string CompanyName)
		{
			if (CompanyName == "")
			{
				bForceCompanyName = false;
				sForceCompanyName = "";
			}
			else 
			{
				bForceCompanyName = true;
				sForceCompanyName = CompanyName;
			}
		}
		/// <summary>
		/// Expects ds to hold Horiz_IndivItems, Horiz_ItemSubtotals, tables at positions 2 to 4 and
		/// an OSR table. GetGroupingSubtotals runs after the rebuild and reads GroupingTotals, so
		/// with grouping subtotals on that table must be among positions 2 to 4. Status messages
		/// bracket the work.
		/// </summary>
		private void Force_ItemSort(DataSet ds) 
		{
			bool use = true;
			FireUpdate_PrintingStatus("Resorting Items Due To Labor Kits");

			DataView dv;
			int i,j;
			// With grouping subtotals on, each item's subtotal is copied onto all of its
			// individual lines so they can later be sorted by subtotal. The grouping of the item's
			// first line is copied back onto its subtotal row. Rows are read from dsFinal but
			// written in ds.
			if ((use)&&(myOptions.WO_Invoice_GroupingSubtotals))
			{
				dv = new DataView(ds.Tables["Horiz_IndivItems"]);
				for (i=0;i < dsFinal.Tables["Horiz_ItemSubtotals"].Rows.Count;i++)
				{
					dv.RowFilter = "wo_estimate_id = " + Convert.ToInt64(dsFinal.Tables["Horiz_ItemSubtotals"].Rows[i]["wo_estimate_id"]);
					for (j=0;j < dv.Count;j++) 
					{
						dv[j]["item_subtotal"] = Convert.ToDouble(dsFinal.Tables["Horiz_ItemSubtotals"].Rows[i]["item_subtotal"]);
						if (j == 0)
							dsFinal.Tables["Horiz_ItemSubtotals"].Rows[i]["grouping"] = dv[j]["grouping"].ToString();
					}
				}
				// Commits the copied values before the tables are rebuilt from views.
				ds.AcceptChanges();
				dv.Dispose();
				dv = null;
			}
			dv = new DataView(ds.Tables["Horiz_IndivItems"]);
			// Lines are ordered by item number and then auto_number, and MakeTable turns that view
			// order into a real table. The moves below work on physical row positions, so they
			// need this order.
			dv.Sort = "item_num ASC, auto_number ASC";
			DataTable dt = CalvaTia.Data.MakeTableFromDataView.MakeTable(dv);
			dt.TableName = "Horiz_IndivItems";

			DataView dv2 = new DataView(ds.Tables["Horiz_ItemSubtotals"]);
			dv2.Sort = "item_num ASC";
			DataTable dt2 = CalvaTia.Data.MakeTableFromDataView.MakeTable(dv2);
			dt2.TableName = "Horiz_ItemSubtotals";

			// dv3 lists grouped lines that are not in a labor kit, ordered by grouping and then by
			// subtotal (descending) or item number. The first item of each grouping fixes the
			// insertion points, and every later item of the same grouping has its lines and
			// subtotal moved to those points. Example: items 1 and 3 in grouping A and item 2
			// ungrouped give rows [1,2,3]; item 1 sets group_cur to 1, and item 3 is removed and
			// inserted at 1, giving [1,3,2].
			if (use)
			{
				DataView dv3 = new DataView(dt);
				dv3.RowFilter = "grouping <> '' AND labor_kit = ''";
				dv3.Sort = myOptions.WO_Invoice_GroupingSubtotals ? "grouping ASC, item_subtotal DESC, item_num ASC" : "grouping ASC, item_num ASC";
				string group_t = "";
				int group_cur = -1;
				int group_cur_sub = -1;
				int item_num = 0;
				for (i=0;i<dv3.Count;i++)
				{
					item_num = Convert.ToInt32(dv3[i]["item_num"]);
					// A new grouping resets both insertion points: group_cur goes just after the
					// first item's row in dt, and group_cur_sub just after its row in dt2.
					if (group_t != dv3[i]["grouping"].ToString()) 
					{
						group_t = dv3[i]["grouping"].ToString();
						group_cur = -1;
						for (j=0;(j<dt.Rows.Count)&&(group_cur==-1);j++) 
						{
							if (Convert.ToInt32(dt.Rows[j]["item_num"]) == item_num)
							{
								group_cur = j+1;
								DataView dv4 = new DataView(dt);
								// The count of the item's other lines that carry a part number
								// pushes group_cur past them, so moved items land after those
								// lines.
								dv4.RowFilter = "item_num = " + dv3[i]["item_num"].ToString() + " AND part_number <> '' AND auto_number <> " + dv3[i]["auto_number"].ToString();
								group_cur += dv4.Count;
								dv4.Dispose();
								dv4 = null;
							}
						}
						group_cur_sub = -1;
						for (j=0;(j<dt2.Rows.Count)&&(group_cur_sub==-1);j++) 
						{	
							if (Convert.ToInt32(dt2.Rows[j]["item_num"]) == item_num) 
							{
								group_cur_sub = j+1;
							}
						}
					}
					else //this row is in the same grouping: move it up!
					{
						//move the item up!
						int cur_item = Convert.ToInt32(dv3[i]["item_num"]);
						// All lines of the item are moved in auto_number order, and group_cur
						// advances after each one so they keep that order at the new place.
						DataView dv4 = new DataView(dt);
						dv4.RowFilter = "item_num = " + cur_item;
						dv4.Sort = "auto_number ASC";
						for (j=0;j<dv4.Count;j++) 
						{
							int cur_num_item = Convert.ToInt32(dv4[j]["auto_number"]);
							int cur_index = -1;
							for (int k=0;(k < dt.Rows.Count)&&(cur_index==-1);k++)
							{
								if (Convert.ToInt32(dt.Rows[k]["auto_number"]) == cur_num_item)
									cur_index = k;
							}
							if ((cur_index != -1)&&(group_cur!=-1))
							{
								// The values are taken from a copy of the table before RemoveAt,
								// so they survive the removal. CopyData then fills a fresh row
								// that InsertAt places at the insertion point.
								DataRow row = dt.Copy().Rows[cur_index];
								dt.Rows.RemoveAt(cur_index);
								DataRow row2 = dt.NewRow();
								CalvaTia.Data.CopyDataTable_Row.CopyData(row,row2,"","","");
								dt.Rows.InsertAt(row2,group_cur);
								group_cur++;
							}
						}
						dv4.Dispose();
						dv4 = null;

						//move the subtotal to the end, too

						int this_ind = -1;
						for (int k=0;(k < dt2.Rows.Count)&&(this_ind==-1);k++)
						{
							if (Convert.ToInt32(dt2.Rows[k]["item_num"]) == cur_item)
								this_ind = k;
						}
						if ((this_ind != -1)&&(group_cur_sub!=-1))
						{
							// The subtotal row is moved the same way, so dt2 keeps the same item
							// order as dt.
							DataRow row = dt2.Copy().Rows[this_ind];
							dt2.Rows.RemoveAt(this_ind);
							DataRow row2 = dt2.NewRow();
							CalvaTia.Data.CopyDataTable_Row.CopyData(row,row2,"","","");
							dt2.Rows.InsertAt(row2,group_cur_sub);
							group_cur_sub++;
						}
					}
				}
			}
			// The tables at positions 2 to 4 and OSR are copied before Clear. The rebuilt set
			// holds the sorted items, the sorted subtotals, those three tables, and then OSR,
			// which is added only after the grouping subtotals are computed.
			DataTable t1 = ds.Tables[2].Copy();
			DataTable t2 = ds.Tables[3].Copy();
			DataTable t3 = ds.Tables[4].Copy();
			DataTable t4 = ds.Tables["OSR"].Copy();

			ds.Tables.Clear();
			
			ds.Tables.Add(dt);
			ds.Tables.Add(dt2);
			ds.Tables.Add(t1);
			ds.Tables.Add(t2);
			ds.Tables.Add(t3);
			
			dv.Dispose();
			dv = null;
			ds.AcceptChanges();

			GetGroupingSubtotals(ds);

			ds.Tables.Add(t4);
			ds.AcceptChanges();

			FireUpdate_PrintingStatus("");
		}
		/// <summary>
		/// Walks the subtotals ordered by grouping and item number as a control break. When the
		/// grouping changes, the previous group's sums are appended to GroupingTotals as ten values
		/// in a fixed column order. Each group's totals are then written onto its last item's
		/// subtotal row. Example: group A with items 2 (labor 100) and 5 (labor 50) gives labor
		/// 150, num_items 2 and last item 5, and item 5's row gets grouping_showtotals true.
		/// </summary>
		private void GetGroupingSubtotals(DataSet ds) 
		{
			string group_t = "";
			string group_cur = "";
			double labor=0;
			double parts=0;
			double shipping=0;
			double total=0;
			double labor_shop=0;
			double parts_shop=0;
			double osr_laborparts=0;
			int num_items=0;
			int i;
			int last_item=0;

			if (myOptions.WO_Invoice_GroupingSubtotals)
			{
				DataView dv = new DataView(ds.Tables["Horiz_ItemSubtotals"]);
				dv.RowFilter = "grouping <> ''";
				dv.Sort = "grouping ASC, item_num ASC";
				DataTable dt = CalvaTia.Data.MakeTableFromDataView.MakeTable(dv);
				i=0;
				while(i < dt.Rows.Count)
				{
					group_t = dt.Rows[i]["grouping"].ToString();
					if (group_t != group_cur) 
					{
						// group_cur is empty only before the first group, so no row is written on
						// that first change.
						if (group_cur != "")
							ds.Tables["GroupingTotals"].Rows.Add(new object[10] {group_cur,labor,parts,shipping,total,num_items,last_item,labor_shop,osr_laborparts,parts_shop});

						labor=0;
						parts=0;
						shipping=0;
						total=0;
						num_items=0;
						labor_shop=0;
						osr_laborparts=0;
						parts_shop=0;
						group_cur = group_t;
						if (group_t == "") 
						{
							break;
						}
						else 
						{
							// The first row of a new group starts the new sums; last_item tracks
							// the highest item number seen, because rows are ordered by item_num
							// within a group.
							num_items++;
							labor += Convert.ToDouble(dt.Rows[i]["labor"]);
							parts += Convert.ToDouble(dt.Rows[i]["parts"]);
							shipping += Convert.ToDouble(dt.Rows[i]["shipping_in"]) + Convert.ToDouble(dt.Rows[i]["shipping_out"]);
							total +=  Convert.ToDouble(dt.Rows[i]["item_subtotal"]);
							labor_shop +=  Convert.ToDouble(dt.Rows[i]["labor_justshop"]);
							osr_laborparts += Convert.ToDouble(dt.Rows[i]["labor_justosr"]) + Convert.ToDouble(dt.Rows[i]["parts_justosr"]);
							parts_shop += Convert.ToDouble(dt.Rows[i]["parts_justshop"]);
							last_item = Convert.ToInt32(dt.Rows[i]["item_num"]);
						}
					}
					else 
					{
						num_items++;
						labor += Convert.ToDouble(dt.Rows[i]["labor"]);
						parts += Convert.ToDouble(dt.Rows[i]["parts"]);
						shipping += Convert.ToDouble(dt.Rows[i]["shipping_in"]) + Convert.ToDouble(dt.Rows[i]["shipping_out"]);
						total += Convert.ToDouble(dt.Rows[i]["item_subtotal"]);
						labor_shop +=  Convert.ToDouble(dt.Rows[i]["labor_justshop"]);
						osr_laborparts += Convert.ToDouble(dt.Rows[i]["labor_justosr"]) + Convert.ToDouble(dt.Rows[i]["parts_justosr"]);
						parts_shop += Convert.ToDouble(dt.Rows[i]["parts_justshop"]);
						last_item = Convert.ToInt32(dt.Rows[i]["item_num"]);
					}
					i++;
				}
				// The last group is flushed here, since no later change of grouping triggers it
				// inside the loop.
				if (group_cur != "")
					ds.Tables["GroupingTotals"].Rows.Add(new object[10] {group_cur,labor,parts,shipping,total,num_items,last_item,labor_shop,osr_laborparts,parts_shop});
				DataView dv2 = new DataView(ds.Tables["Horiz_ItemSubtotals"]);
				for (i=0;i < ds.Tables["GroupingTotals"].Rows.Count;i++) 
				{
					// Only the first subtotal row with the group's last item number receives the
					// totals. A group with a single item gets grouping_showtotals false.
					dv2.RowFilter = "item_num = " + Convert.ToInt32(ds.Tables["GroupingTotals"].Rows[i]["last_item_num"]);
					if (dv2.Count > 0) 
					{
						dv2[0]["grouping_showtotals"] = Convert.ToInt32(ds.Tables["GroupingTotals"].Rows[i]["num_items"]) > 1;
						dv2[0]["grouping_labor"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["labor"]);
						dv2[0]["grouping_parts"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["parts"]);
						dv2[0]["grouping_shipping"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["shipping"]);
						dv2[0]["grouping_total"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["total"]);
						dv2[0]["grouping_num_items"] = Convert.ToInt32(ds.Tables["GroupingTotals"].Rows[i]["num_items"]);
						dv2[0]["grouping_labor_shop"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["labor_shop"]);
						dv2[0]["grouping_osr_laborparts"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["osr_laborparts"]);
						dv2[0]["grouping_parts_shop"] = Convert.ToDouble(ds.Tables["GroupingTotals"].Rows[i]["parts_shop"]);
					}
				}
				ds.AcceptChanges();
				dv2.Dispose();
				dv2 = null;
			}
		}
		/// <summary>
		/// Passes the work order, customer and warranty flag to WO_Overview_Tax_GetTax and returns
		/// the double that AccessSP.Double_SP reads from it. The method is static, so it works
		/// without an invoice instance.
		/// </summary>
		public static double Get_GreatPlains_Tax(string ConnectionString,long WO_Overview_ID,long Customer_ID,bool IsWarranty)
		{
			///WO_Overview_Tax_GetTax
			///	@f_WOID	bigint
			///	@f_CustomerID	bigint
			///	@is_warranty	bit
			SqlCommand cm = new SqlCommand();
			cm.Parameters.Add("@f_WOID",System.Data.SqlDbType.BigInt,8);
			cm.Parameters.Add("@f_CustomerID",System.Data.SqlDbType.BigInt,8);
			cm.Parameters.Add("@is_warranty",System.Data.SqlDbType.Bit,1);
			cm.Parameters["@f_WOID"].Value = WO_Overview_ID;
			cm.Parameters["@f_CustomerID"].Value = Customer_ID;
			cm.Parameters["@is_warranty"].Value = IsWarranty;
			double tax = CalvaTia.Data.AccessSP.Double_SP(ConnectionString,"WO_Overview_Tax_GetTax",cm);
			cm.Dispose();
			cm=null;
			return tax;
		}
		/// <summary>
		/// Returns true only when WO_Overview_Tax_IsTax yields a positive integer; zero or a
		/// negative value gives false.
		/// </summary>
		public static bool Get_GreatPlains_Tax_IsRecord(string ConnectionString,long WO_Overview_ID,long Customer_ID,bool IsWarranty)
		{
			///WO_Overview_Tax_IsTax
			///	@f_WOID	bigint	8	0	NULL
			///	@f_CustomerID	bigint	8	0	NULL
			///	@is_warranty	bit	1	0	NULL
			SqlCommand cm = new SqlCommand();
			cm.Parameters.Add("@f_WOID",System.Data.SqlDbType.BigInt,8);
			cm.Parameters.Add("@f_CustomerID",System.Data.SqlDbType.BigInt,8);
			cm.Parameters.Add("@is_warranty",System.Data.SqlDbType.Bit,1);
			cm.Parameters["@f_WOID"].Value = WO_Overview_ID;
			cm.Parameters["@f_CustomerID"].Value = Customer_ID;
			cm.Parameters["@is_warranty"].Value = IsWarranty;
			int hmm = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"WO_Overview_Tax_IsTax",cm);
			cm.Dispose();
			cm=null;
			if (hmm>0)
				return true;
			else
				return false;
		}
		/// <summary>
		/// Creates dtDepartSum with seven columns on the first call. It finds the department by
		/// exact, case-sensitive match, adds a zero row if none is found, and then adds the
		/// amounts. Example: two calls for "Paint" with shop labor 100 and 40 leave one row holding
		/// 140.
		/// </summary>
		private void AddToDepartSum(string Department,double ShopLabor,double OSRLabor,double ShopParts,double OSRParts,double ShipIn,double ShipOut)
		{
			if (dtDepartSum == null)
			{
				dtDepartSum = new DataTable();
				dtDepartSum.Columns.Add("department",Type.GetType("System.String"));
				dtDepartSum.Columns.Add("labor_justshop",Type.GetType("System.Double"));
				dtDepartSum.Columns.Add("labor_justosr",Type.GetType("System.Double"));
				dtDepartSum.Columns.Add("parts_justshop",Type.GetType("System.Double"));
				dtDepartSum.Columns.Add("parts_justosr",Type.GetType("System.Double"));
				dtDepartSum.Columns.Add("shipping_in",Type.GetType("System.Double"));
				dtDepartSum.Columns.Add("shipping_out",Type.GetType("System.Double"));
			}
			int indOf = -1;
			for (int i=0;i < dtDepartSum.Rows.Count && indOf==-1;i++)
			{
				if (dtDepartSum.Rows[i]["department"].ToString() == Department)
					indOf = i;
			}
			DataRow dr;
			if (indOf == -1)
			{
				dr = dtDepartSum.NewRow();
				dr["department"] = Department;
				dr["labor_justshop"] = 0;
				dr["labor_justosr"] = 0;
				dr["parts_justshop"] = 0;
				dr["parts_justosr"] = 0;
				dr["shipping_in"] = 0;
				dr["shipping_out"] = 0;
				dtDepartSum.Rows.Add(dr);
			}
			else 
			{
				dr = dtDepartSum.Rows[indOf];
			}
			dr["labor_justshop"] = Convert.ToDouble(dr["labor_justshop"]) + ShopLabor;
			dr["labor_justosr"] = Convert.ToDouble(dr["labor_justosr"]) + OSRLabor;
			dr["parts_justshop"] = Convert.ToDouble(dr["parts_justshop"]) + ShopParts;
			dr["parts_justosr"] = Convert.ToDouble(dr["parts_justosr"]) + OSRParts;
			dr["shipping_in"] = Convert.ToDouble(dr["shipping_in"]) + ShipIn;
			dr["shipping_out"] = Convert.ToDouble(dr["shipping_out"]) + ShipOut;
			// Commits the updated sums so the table holds no pending edits.
			dtDepartSum.AcceptChanges();
		}
		/// <summary>
		/// Returns an empty string when nothing was accumulated. Departments are listed by name, in
		/// the same format as department_breakdown. Any department with a positive amount appears,
		/// because no overall labor, parts or shipping check comes first.
		/// </summary>
		private string GetBottomDepartmentBreakdown()
		{
			string val = "";
			string val2 = "";
			if (dtDepartSum != null)
			{
				DataView dv = new DataView(dtDepartSum);
				dv.Sort = "department ASC";
				for (int i=0;i < dv.Count;i++)
				{
					DataRowView dr = dv[i];
					val2 = "";
					if (Convert.ToDouble(dr["labor_justshop"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Labor: " + Convert.ToDouble(dr["labor_justshop"]).ToString("n2"),", ");
					if (Convert.ToDouble(dr["labor_justosr"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Labor (OSR): " + Convert.ToDouble(dr["labor_justosr"]).ToString("n2"),", ");
					if (Convert.ToDouble(dr["parts_justshop"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Parts: " + Convert.ToDouble(dr["parts_justshop"]).ToString("n2"),", ");
					if (Convert.ToDouble(dr["parts_justosr"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Parts (OSR): " + Convert.ToDouble(dr["parts_justosr"]).ToString("n2"),", ");
					if (Convert.ToDouble(dr["shipping_in"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Shipping (In): " + Convert.ToDouble(dr["shipping_in"]).ToString("n2"),", ");
					if (Convert.ToDouble(dr["shipping_out"]) > 0) 
						val2 = CalvaTia.Formatting.Formatting.AddToLine(val2,"Shipping (Out): " + Convert.ToDouble(dr["shipping_out"]).ToString("n2"),", ");
					if (val2 != "")
					{
						val2 = "·" + dr["department"].ToString() + ": " + val2;
						val = CalvaTia.Formatting.Formatting.AddLineToString(val,val2);
					}
				}
			}
			return val;
		}
	}
}
