using System;
using System.Data.SqlClient;	// for SqlParameter
using System.Collections;	// arraylist
using System.Data;
using CalvaTia;
using CalvaTia.Data;
using CalvaTia.FileIO;
using LanraRel.Config;

namespace LanraRel.Records.WO
{
	/// <summary>
	/// This is the Estimate class for working with
	/// data in the database. 
	/// </summary>
	public partial class Estimate : LanraRel.Records.EBisGeneral_Record
	{
		/* ########################################################################## */
		/* ########################################################################## */
		/* ####################     Other Shared       ############################## */
		/* ########################################################################## */
		/* ########################################################################## */
		/// <summary>
		/// This is to import items from ATP's Airworthiness Directives (example_AD.csv)
		/// </summary>
		private void StartATPImport(string FullFileString)
		{
			// One options object is loaded up front and shared by every imported item.
			ADInfo li;
			li = new ADInfo();
			LanraRel.Config.Options_All oa = new Options_All(dbString);
			oa.LoadInfo();
			
			string Line = "";
			string TempLine;		
			int IncludeComponents = 0;

			// read the components title and the columns first
			DataTable dtComponentInfo = new DataTable("Info");
			dtComponentInfo.Columns.Add("component_id", System.Type.GetType("System.Int64"));
			dtComponentInfo.Columns.Add("category", System.Type.GetType("System.String"));

			// The import has three states. State 0 skips everything before the first
			// "component_id" header. State 1 reads component id and category rows. State 2 reads
			// AD rows after the second "component_id" header. Rows whose first column is "id" are
			// skipped in every state. The loop ends only once ReadFullLine has consumed the whole
			// string.
			while (FullFileString != "")
			{
				Line = ReadLine.ReadFullLine(ref FullFileString);
				TempLine = ReadLine.ReadColumnFromLine(ref Line);
				if (TempLine != "id")
				{
					if (TempLine == "component_id" && IncludeComponents == 0)
					{
						IncludeComponents = 1;
					}
					else if (TempLine == "component_id" && IncludeComponents == 1)
					{
						IncludeComponents = 2;
					}
					else if (IncludeComponents == 1)
					{
						DataRow dr = dtComponentInfo.NewRow();
						try
						{
							dr[0] = System.Convert.ToInt64(TempLine);
						}
						catch (Exception)
						{
							// A non-numeric component id is stored as 0 instead of failing the
							// import.
							dr[0] = 0;
						}
						
						dr[1] = ReadLine.ReadColumnFromLine(ref Line);
						dtComponentInfo.Rows.Add(dr);
						// Columns after the category are dropped.
						Line = "";
					}
					else if (IncludeComponents == 2)
					{
						// read the actual AD's
						Line = "\"" + TempLine + "\"," + Line;
						li = MakeADStructFromLine_ATP_Nav5(Line, dtComponentInfo);
						// add the item
						NewItem_FromADInfo(li, oa, EnumADImportFormat.ATP);
					}
				}
			}

			dtComponentInfo.Dispose();
			dtComponentInfo = null;

			oa.DisposeEverything();
			oa = null;
		}

		/// <summary>
		/// This is to import items from ATP's Airworthiness Directives (example_AD.csv)
		/// It finds the category given teh component ID number
		/// </summary>
		private string ATPImport_FindComponentName(long id, DataTable dtCompInfo)
		{
			string ReturnString = "";
			DataView dv = new DataView(dtCompInfo);
			// Component ids are numeric, so they go into the filter unquoted. With duplicate ids,
			// the first row in view order supplies the category. With no match the result is
			// empty.
			dv.RowFilter = "component_id = " + id.ToString();
			if (dv.Count > 0)
			{
				ReturnString = dv[0][1].ToString();
			}
			else
			{
				ReturnString = "";
			}

			dv.Dispose();
			dv = null;

			return ReturnString;
		}

		/// <summary>
		/// This is to import items from ATP's Airworthiness Directives (example_AD.csv)
		/// This converts the Nav5 structure to ADInfo structure.
		/// </summary>
		private ADInfo MakeADStructFromLine_ATP_Nav5(string LineString, DataTable dtCompInfo)
		{
			ADInfo li;
			li = new ADInfo();
			ClearStructs.ClearADInfo(ref li);
			
			string TempStr;
			string tempStr2 = "";
			int a = 0;

			long local_component_id = 0;
			local_component_id = 0;
			while (LineString != "")
			{
				TempStr = ReadLine.ReadColumnFromLine(ref LineString);
				switch (a)
				{
					case 0: // local_component_id 
						try
						{
							// An unreadable id leaves 0, which then looks up component 0.
							local_component_id = System.Convert.ToInt64(TempStr);
						}
						catch (Exception ex) {}
						break;
					case 1: // id
						break;

					case 2: // authority_number
						li.AD_Number = TempStr;
						break;

					case 3: // event_number
						break;

					case 4: // issue_date, this is used in the effective date
						// The midnight time suffix is dropped so only the date part remains. A
						// date written in any other form passes through unchanged.
						li.Effective_Date = TempStr.Replace(" 12:00:00 AM", "");
						break;

					case 5: // doc_number
						break;

					case 6: // subject
						li.Description = TempStr;
						break;

					case 7: // obsolete
						// Any text in obsolete marks the AD as not to add. The value is kept for
						// the supersede, revised and cancel checks that follow.
						tempStr2 = TempStr;
						if (TempStr != "")
							li.DoNotAddItem = true;
						break;
					case 8: // supersede
					case 9: // revised
					case 10: // cancel
						// Each of supersede, revised and cancel must be "TRUE", or "FALSE" with
						// obsolete empty. Any other value, including an empty cell, marks the AD
						// as not to add. The flag is only ever set in this method, never cleared,
						// so one failing column is enough.
						if (TempStr == "TRUE" || (TempStr == "FALSE" && tempStr2 == ""))
							break;
						
						li.DoNotAddItem = true;
						break;

					case 11:
						break;

					case 12: // complete_date
						break;

					case 13: // compliance_set
						li.Next_Compliance = TempStr;
						break;

					case 14: // timestamp, the rest of the line is not needed
						// Column 14 ends parsing, so anything after the timestamp is ignored. A
						// shorter row leaves the later fields as ClearADInfo set them.
						LineString = "";
						break;

					default:
						LineString = "";
						break;
				}
				a++;
			}
			li.Category = ATPImport_FindComponentName(local_component_id, dtCompInfo);
			// An AD with no matching component gets a placeholder category instead of an empty
			// one.
			if (li.Category == "")
				li.Category = "(need to set)";

			// do not check for the validity.. needed for future history change check

			return li;
		}

		/// <summary>
		/// This is to get the item numbers that are missing from the WO_Estimate table.
		/// </summary>
		private static ArrayList ListMissingItemNumbers(string ConnectionString, long WO_Overview_ID)
		{
			ArrayList list = new ArrayList();
			
			int start = 0, end = 0, firstnum = 1, fill = 0;

			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", WO_Overview_ID);
			DataSet ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "WO_Estimate_GetMissingItemNums", c);

			for(int i=0; i<ds.Tables[0].Rows.Count;i++)
			{
				// Each row of the first table is an inclusive start and end range of missing
				// numbers, so a range of 6 to 6 yields the single number 6.
				start = System.Convert.ToInt32(ds.Tables[0].Rows[i][0]);
				end = System.Convert.ToInt32(ds.Tables[0].Rows[i][1]);
				
				for(int n=start; n<=end; n++)
				{
					list.Add(n);
				}
			}

			if (ds.Tables[1].Rows.Count > 0)
				firstnum = System.Convert.ToInt32(ds.Tables[1].Rows[0][0]);

			// Item numbers below the first used one are also missing, and they go to the front in
			// ascending order. Example: a first number of 4 and a gap range of 6 to 7 give 1, 2,
			// 3, 6, 7. With no row in the second table nothing is prepended.
			fill = firstnum - 1;
			for (int n= 1; n <= fill; n++)
			{
				list.Insert(n-1, n);
			}

			ds.Dispose();
			ds = null;

			c.Dispose();
			c = null;

			return list;
		}


		/// <summary>
		/// This goes and finds the items that have to be swapped (i.e. the values have to change)
		/// </summary>
		public static void ReorganizeItemNumbers(string ConnectionString, string UserName, long WO_Overview_ID)
		{
			try
			{
				ArrayList missinglist = ListMissingItemNumbers(ConnectionString, WO_Overview_ID);
				Estimate e = new Estimate(ConnectionString, UserName);
				int high, low;
				long lowid;
				int itemswapped = 0;
				
				// Each pass takes the lowest missing number and moves the item found for it into
				// that gap. The list is then rebuilt, because every move changes which numbers are
				// missing.
				while (missinglist.Count > 0)
				{
					high = (int)missinglist[0];
					
					lowid = GetRelativeMinItemNumber_EstimateID(ConnectionString, WO_Overview_ID, high);
					// When no item is found for the gap, the renumbering ends.
					if (lowid == 0)
						return;

					e.Load(lowid);
					e.ItemNumber = high;
					e.SaveInfo();

					missinglist = ListMissingItemNumbers(ConnectionString, WO_Overview_ID);

					itemswapped++;
					// Caps the number of passes so that a gap which never closes cannot loop
					// forever.
					if (itemswapped > 10000)
						return;
				}

				e.DisposeEverything();
				e = null;
				missinglist = null;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}


		/// <summary>
		/// This changes the item number from one to another. It can be an
		/// exchange or a move, depending on if the parameter is set
		/// </summary>
		public static void SwapItems(string ConnectionString, string UserName, long WO_Overview_ID, long ItemToSwap1_ID, int NewItemNumber, bool SwapItems)
		{		
			int OldItemNumber = 0;
			long ItemToSwap2_ID = 0;
			bool exists = false;
			Estimate e = null;
		
			try
			{
				if (SwapItems)
				{
					OldItemNumber = GetItemNumber(ConnectionString, ItemToSwap1_ID);
					// This is looked up before item one is saved, because after the save the
					// lookup at NewItemNumber could return item one itself. When no item holds
					// that number, the swap is a plain move.
					ItemToSwap2_ID = GotoItem_GetEstimate_ID(ConnectionString, WO_Overview_ID, NewItemNumber);
					e = new Estimate(ConnectionString, UserName);
				
					e.Load(ItemToSwap1_ID);
					e.ItemNumber = NewItemNumber;
					e.SaveInfo();
				
					if (ItemToSwap2_ID != 0)
					{
						e.Load(ItemToSwap2_ID);
						e.ItemNumber = OldItemNumber;
						e.SaveInfo();
					}
				}
				else
				{
					OldItemNumber = GetItemNumber(ConnectionString, ItemToSwap1_ID);
					ItemToSwap2_ID = GotoItem_GetEstimate_ID(ConnectionString, WO_Overview_ID, NewItemNumber);
					e = new Estimate(ConnectionString, UserName);				
				
					e.Load(ItemToSwap1_ID);
					e.ItemNumber = NewItemNumber;
					e.SaveInfo();

					int times = 0;
					times = InstancesOfItemNumber(ConnectionString, WO_Overview_ID, NewItemNumber);
					
					// More than one item now holds NewItemNumber, so the others at that number and
					// above are pushed up. The moved item is excluded from the list so it keeps
					// its new number.
					if (times > 1)
					{				
						DataTable tbl = ListOfIdsForRenumber(ConnectionString, WO_Overview_ID, NewItemNumber, ItemToSwap1_ID);

						long id = 0;
						for (int i=0; i<tbl.Rows.Count; i++)
						{
							id = (long)tbl.Rows[i]["id"];
							if (id > 0)
							{						
								e.Load(id);
								// Checked before the bump, so the walk goes on only while the new
								// number was already taken and the collision moves up one slot at
								// a time. Example: after an item is moved onto 2, with other items
								// at 2, 3 and 5, the old 2 becomes 3 (3 was taken, go on), the old
								// 3 becomes 4 (4 was free, stop) and 5 is untouched. This holds
								// only when the rows come in ascending item order.
								exists = DoesItemNumberExist(dbString, WO_Overview_ID, e.ItemNumber+1);
								e.ItemNumber = e.ItemNumber + 1;
								e.SaveInfo();
						
								if (exists == false)
									return;
							}
						}

						tbl.Dispose();
						tbl = null;
					}
					
					e.DisposeEverything();
					e = null;
				}
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message, ex.InnerException);
			}
		}

		/// <summary>
		/// This lists all the ids of estimate items (that will have their item number raised)
		/// WO_OV_ID is the selected WO, 
		/// ItemNumber is the item number to start
		/// ExcludeID removes that id from the find.
		/// </summary>		
		private static DataTable ListOfIdsForRenumber(string ConnectionString, long WO_Overview_ID, int ItemNumber, long ExcludeID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", WO_Overview_ID);
			c.Parameters.Add("@item_num", ItemNumber);
			c.Parameters.Add("@wo_estimate_id_exclude", ExcludeID);

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListOfIDsForRenumber", c);

			c.Dispose();
			c = null;
			return tbl;
		}


		/// <summary>
		/// This is to get the 6 estimated price totals for the item.
		/// </summary>
		public static double[] GetSummaryInfo(string ConnectionString, long WO_Estimate_ID)
		{
			double[] ReturnVal = new double[6];

			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_estimate_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Estimate_GetSummaryTabInfo", c);

			for (int i=0; i<6; i++)
			{
				try
				{
					// Any failure for a slot (no row, a null value, fewer than six columns) leaves
					// that slot at 0. An empty result gives six zeros.
					ReturnVal[i] = System.Convert.ToDouble(tbl.Rows[0][i]);
				}
				catch (Exception ex)
				{
					ReturnVal[i] = 0;
				}
			}

			tbl.Dispose();
			tbl = null;
			c.Dispose();
			c = null;
			return ReturnVal;
		}


		/// <summary>
		/// This is the WO fid column and the WO_SubType column
		/// </summary>
		public static DataTable Continued_ListWorkOrders(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_ListWONumbers_Continued", c);

			c.Dispose();
			c = null;

			return tbl;
		}


		/// <summary>
		/// This is the WO,LOC_ID,LOC_TYPE_ID,LOC_TYPE,WO_SUBTYPE,
		///NNUM from the Location and Work_Order tables
		/// </summary>
		public static DataTable Continued_ListWorkOrders_Detailed(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_ListWONumbers_Continued_Detailed", c);

			c.Dispose();
			c = null;

			return tbl;
		}

		/// <summary>
		/// This is the WO and fid from the Location and Work_Order tables
		/// </summary>
		public static DataTable Continued_ListWorkOrders_IndivItemInfo(string ConnectionString, string LocationID, string WorkOrder, bool IsRO)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@work_order", System.Data.SqlDbType.VarChar, 50);
			c.Parameters.Add("@loc_id", System.Data.SqlDbType.VarChar, 50);
			c.Parameters.Add("@is_ro", System.Data.SqlDbType.Bit, 1);

			c.Parameters["@work_order"].Value = WorkOrder;
			c.Parameters["@loc_id"].Value = LocationID;
			c.Parameters["@is_ro"].Value = IsRO;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_Continued_Info", c);

			c.Dispose();
			c = null;

			return tbl;
		}

		/// <summary>
		/// This lists all the individual items that belong to the layered on WO.
		/// </summary>		
		public static DataTable Continued_IndividualItemsForWO(string ConnectionString, long WO_Overview_ID, string From_WorkOrderNumber)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@to_wo_ov_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@to_wo_ov_id"].Value = WO_Overview_ID;
			c.Parameters.Add("@from_work_order", System.Data.SqlDbType.VarChar, 50);
			c.Parameters["@from_work_order"].Value = From_WorkOrderNumber;
			
			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Overview_ListContinuedItems", c);

			c.Dispose();
			c = null;

			return tbl;
		}


		/// <summary>
		/// Lists all the departments for the WO
		/// </summary>		
		public static DataTable DepartmentsForWO(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Estimate_DistinctDepartments", c);

			c.Dispose();
			c = null;

			return tbl;
		}

		/// <summary>
		/// This lists all the OSR's that belong to the item
		/// </summary>		
		private static DataTable Continued_OSRForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_estimate_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_OutsideRepair_ListIdsForItem", c);

			c.Dispose();
			c = null;

			return tbl;
		}

		/// <summary>
		/// This lists all the parts that belong to the item
		/// </summary>		
		private static DataTable Continued_PartsForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_estimate_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Parts_ListIdsForContinuedItem", c);

			c.Dispose();
			c = null;

			return tbl;
		}

		/// <summary>
		/// This lists all the tools that belong to the item
		/// </summary>		
		private static DataTable Continued_ToolsForItem(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_estimate_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_estimate_id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Tools_ListIdsForContinuedItem", c);

			c.Dispose();
			c = null;

			return tbl;
		}


		/// <summary>
		/// Are all items paid by warranty
		/// </summary>		
		public static bool AreAllItemsWarranty(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@fid", WO_Overview_ID);

			int num = CalvaTia.Data.AccessSP.Manual_Query_Int(ConnectionString, "SELECT count(id) FROM WO_Estimate WHERE fid = @fid AND warranty_use = 1", c);
			int tot = CalvaTia.Data.AccessSP.Manual_Query_Int(ConnectionString, "SELECT count(id) FROM WO_Estimate WHERE fid = @fid", c);

			c.Dispose();
			c = null;

			// A work order with no items counts as all warranty, since 0 equals 0. The same
			// command supplies @fid to both queries.
			if (num == tot)
				return true;

			return false;
		}

		/// <summary>
		/// Are there any RII items on the WO
		/// </summary>		
		public static bool AreAnyRII_Items(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "WO_HasRIIOnIt", c);

			c.Dispose();
			c = null;

			if (num > 0)
				return true;

			return false;
		}

		/// <summary>
		/// This goes and sets the estimated rate for all items on the WO to a new rate
		/// </summary>
		public static void ResetAllEstimatedRate(string ConnectionString, long WO_Overview_ID, double NewRate)
		{
		
			// This applies to every item on the work order, since fid holds the work order
			// overview id.
			string q = "UPDATE WO_Estimate SET est_rate = @rate WHERE fid = @id";
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@rate", NewRate);
			c.Parameters.Add("@id", WO_Overview_ID);

			CalvaTia.Data.AccessSP.Manual_Query(ConnectionString, q, c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// This goes and converts everything on the item from one currency to another
		/// </summary>
		public static void ForItem_ConvertCurrency(string ConnectionString, long WO_Estimate_ID, int Before_Currency_ID, int After_Currency_ID)
		{
			SqlCommand sc = new SqlCommand();
			sc.Parameters.Add("@est_id", System.Data.SqlDbType.BigInt, 8);
			sc.Parameters.Add("@from_currency_id", System.Data.SqlDbType.Int, 4);
			sc.Parameters.Add("@to_currency_id", System.Data.SqlDbType.Int, 4);
		
			sc.Parameters["@est_id"].Value = WO_Estimate_ID;
			sc.Parameters["@from_currency_id"].Value = Before_Currency_ID;
			sc.Parameters["@to_currency_id"].Value = After_Currency_ID;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_CurrencyConvertEverything", sc);

			sc.Dispose();
			sc = null;
		}


		/// <summary>
		/// This goes and marks the shop labor taxable for all items on a work order
		/// </summary>
		public static void MakeAllTaxable_ShopLabor(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_MarkAllTaxable_ShopLabor", c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// This goes and sets all items for a work order to the same department
		/// </summary>
		public static void ResetAllItems_ToDepartment(string ConnectionString, long WO_Overview_ID, string Department)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@department", System.Data.SqlDbType.VarChar, 50);
			c.Parameters["@wo_id"].Value = WO_Overview_ID;
			c.Parameters["@department"].Value = Department;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_ResetDepartment", c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// This adds a history entry for the discrepancy
		/// </summary>
		public static void AddHistory_Discrepancy(string ConnectionString, long WO_Estimate_ID, long UserID, string Discrepancy)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@user_id", System.Data.SqlDbType.Int, 4);
			// Text longer than 3999 characters is cut to that size when sent. The same limit
			// applies to the corrective action and notes history below.
			c.Parameters.Add("@field1", System.Data.SqlDbType.VarChar, 3999);

			c.Parameters["@id"].Value = WO_Estimate_ID;
			// Throws OverflowException when the user id is outside the Int32 range. The two
			// methods below convert it the same way.
			c.Parameters["@user_id"].Value = System.Convert.ToInt32(UserID);
			c.Parameters["@field1"].Value = Discrepancy;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateDiscrepHist", c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// This adds a history entry for the corrective action
		/// </summary>
		public static void AddHistory_CAction(string ConnectionString, long WO_Estimate_ID, long UserID, string CAction)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@user_id", System.Data.SqlDbType.Int, 4);
			c.Parameters.Add("@field1", System.Data.SqlDbType.VarChar, 3999);

			c.Parameters["@id"].Value = WO_Estimate_ID;
			c.Parameters["@user_id"].Value = System.Convert.ToInt32(UserID);
			c.Parameters["@field1"].Value = CAction;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateCActionHist", c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// This adds a history entry for the notes
		/// </summary>
		public static void AddHistory_Notes(string ConnectionString, long WO_Estimate_ID, long UserID, string Notes)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@user_id", System.Data.SqlDbType.Int, 4);
			c.Parameters.Add("@field1", System.Data.SqlDbType.VarChar, 3999);

			c.Parameters["@id"].Value = WO_Estimate_ID;
			c.Parameters["@user_id"].Value = System.Convert.ToInt32(UserID);

			c.Parameters["@field1"].Value = Notes;

			AccessSP.NonQuery(ConnectionString, "WO_Estimate_UpdateNotesHist", c);

			c.Dispose();
			c = null;
		}

		/// <summary>
		/// Get a list of what the history is
		/// </summary>
		public static DataTable History_Discrep_List(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_Discrep_ListForItem", c);

			c.Dispose();
			c = null;
			return tbl;
		}

		/// <summary>
		/// Get a list of what the history is
		/// </summary>
		public static DataTable History_CAction_List(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_CAction_ListForItem", c);

			c.Dispose();
			c = null;
			return tbl;
		}

		/// <summary>
		/// Get a list of what the history is
		/// </summary>
		public static DataTable History_Notes_List(string ConnectionString, long WO_Estimate_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = WO_Estimate_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_Notes_ListForItem", c);

			c.Dispose();
			c = null;
			return tbl;
		}

		/// <summary>
		/// Get a single history entry
		/// </summary>
		public static History_DiscrepAction_Item History_Discrep_Item(string ConnectionString, long ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_Discrep_Select", c);

			c.Dispose();
			c = null;

			History_DiscrepAction_Item li;
			li = new History_DiscrepAction_Item();

			// These defaults stay when no row matches, so a missing entry reads the same as a
			// blank one. The two methods below behave the same.
			li.DateLogged = "";
			li.FieldValue = "";
			li.Username = "";

			if (tbl.Rows.Count > 0)
			{
				li.DateLogged = tbl.Rows[0]["date_log"].ToString();
				li.FieldValue = tbl.Rows[0]["field1"].ToString();
				li.Username = tbl.Rows[0]["username"].ToString();
			}

			tbl.Dispose();
			tbl = null;

			return li;
		}

		/// <summary>
		/// Get a single history entry
		/// </summary>
		public static History_DiscrepAction_Item History_CAction_Item(string ConnectionString, long ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_CAction_Select", c);

			c.Dispose();
			c = null;

			History_DiscrepAction_Item li;
			li = new History_DiscrepAction_Item();

			li.DateLogged = "";
			li.FieldValue = "";
			li.Username = "";

			if (tbl.Rows.Count > 0)
			{
				li.DateLogged = tbl.Rows[0]["date_log"].ToString();
				li.FieldValue = tbl.Rows[0]["field1"].ToString();
				li.Username = tbl.Rows[0]["username"].ToString();
			}

			tbl.Dispose();
			tbl = null;

			return li;
		}

		/// <summary>
		/// Get a single history entry
		/// </summary>
		public static History_DiscrepAction_Item History_Notes_Item(string ConnectionString, long ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@id"].Value = ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Log_Notes_Select", c);

			c.Dispose();
			c = null;

			History_DiscrepAction_Item li;
			li = new History_DiscrepAction_Item();

			li.DateLogged = "";
			li.FieldValue = "";
			li.Username = "";

			if (tbl.Rows.Count > 0)
			{
				li.DateLogged = tbl.Rows[0]["date_log"].ToString();
				li.FieldValue = tbl.Rows[0]["field1"].ToString();
				li.Username = tbl.Rows[0]["username"].ToString();
			}

			tbl.Dispose();
			tbl = null;

			return li;
		}


		/// <summary>
		/// This lists all the item numbers for a WO
		/// </summary>
		public static DataTable Get_JustItemNumbers(string ConnectionString, long WO_Overview_ID)
		{
			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@wo_overview_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters["@wo_overview_id"].Value = WO_Overview_ID;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "WO_Estimate_ListJustItemNumbers", c);

			c.Dispose();
			c = null;
			return tbl;
		}

		/// <summary>
		/// This is for when the estimate is created from the AvConnect program...
		/// creates a new item for each item on the sheet...
		/// </summary>
		public long Import_AvConnectItems(DataView dv, long WO_Overview_ID)
		{
			// Both rights are needed, because the first row may overwrite the current item and the
			// remaining rows add new ones.
			if (!this.CanCreate || !this.CanEdit)
			{
				throw new System.ApplicationException("The user must have add and edit access to W/O items.");
			}
			
			long first_item = 0;
			int cur_i;

			for (int i=0; i<dv.Count; i++)
			{
				cur_i = i+1;
				if (Import_StatusChanged_Event != null)
					Import_StatusChanged_Event("Importing AvConnect Item: " + cur_i + " of " + dv.Count.ToString());

				// add the new item
				// don't add the first item to the db b/c one already exists
				if (!(i == 0 && this.Discrepancy == "" && this.CorrectiveAction == "" && this.Estimate_Hours == 0))
				{
					this.AddNewItem(WO_Overview_ID);
				}
				
				// Only the discrepancy and the squawk ID are taken from each row.
				this.Discrepancy = dv[i]["discrepancy"].ToString();
				this.AVConnect_SquawkID = dv[i]["acSquawkID"].ToString();
				this.SaveInfo();
			
				// save the first one, so that it can be reloaded
				if (i == 0)
				{
					first_item = this.PrimaryKey;
				}

			}
			if (Import_StatusChanged_Event != null)
				Import_StatusChanged_Event("");

			// Returns 0 when the view is empty. After the loop this object holds the last row's
			// item, not the first.
			return first_item;
		}

		/// <summary>
		/// This gets the estimate for this AvConnect Squawk ID in 
		/// the cases where... duplicates have been imported.
		/// </summary>
		public static long GetEstimateID_FromAVC_SquawkID(string ConnectionString, string AvConnect_SquawkID)
		{
			SqlCommand c = new SqlCommand();
			// Ids longer than 25 characters are cut before the lookup.
			c.Parameters.Add("@avcid", System.Data.SqlDbType.VarChar, 25);
			c.Parameters["@avcid"].Value = AvConnect_SquawkID;
			
			long retval = CalvaTia.Data.AccessSP.Long_SP(ConnectionString, "WO_ESTIMATE_GETITEMIDFROMAVCSQID", c);

			c.Dispose();
			c = null;

			return retval;
		}

		/// <summary>
		/// This is for the Upcoming from the WO side....
		/// sees if the WO has any of the FARs in it already...
		/// </summary>
		public static DataTable UpcomingItems_GetList(string ConnectionString, long WOID, string RegNumber)
		{
 			SqlCommand c = new SqlCommand();

			c.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);			
			c.Parameters.Add("@days_ahead", System.Data.SqlDbType.Int, 4);
			c.Parameters.Add("@next_time", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@next_cycles", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@next_landings", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@just_number", System.Data.SqlDbType.Bit, 1);
		
			c.Parameters["@nnumber"].Value = RegNumber;
			c.Parameters["@days_ahead"].Value = 0;
			c.Parameters["@next_time"].Value = 0;
			c.Parameters["@next_cycles"].Value = 0;
			c.Parameters["@next_landings"].Value = 0;
			c.Parameters["@wo_id"].Value = WOID;
			// This is the same procedure that UpcomingItems_GetNumber calls, with @just_number
			// false so that it returns rows. Keep the other parameters identical in both methods
			// so the count matches the list.
			c.Parameters["@just_number"].Value = false;

			DataTable tbl = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Upcoming_All_ForAircraftOnly", c);

			c.Dispose();
			c = null;
				
			return tbl;
		}

		/// <summary>
		/// This is for the Upcoming from the WO side....
		/// sees if the WO has any of the FARs in it already...
		/// </summary>
		public static int UpcomingItems_GetNumber(string ConnectionString, long WOID, string RegNumber)
		{
 			SqlCommand c = new SqlCommand();

			c.Parameters.Add("@nnumber", System.Data.SqlDbType.VarChar, 50);			
			c.Parameters.Add("@days_ahead", System.Data.SqlDbType.Int, 4);
			c.Parameters.Add("@next_time", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@next_cycles", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@next_landings", System.Data.SqlDbType.Float, 8);
			c.Parameters.Add("@wo_id", System.Data.SqlDbType.BigInt, 8);
			c.Parameters.Add("@just_number", System.Data.SqlDbType.Bit, 1);
		
			c.Parameters["@nnumber"].Value = RegNumber;
			c.Parameters["@days_ahead"].Value = 0;
			c.Parameters["@next_time"].Value = 0;
			c.Parameters["@next_cycles"].Value = 0;
			c.Parameters["@next_landings"].Value = 0;
			c.Parameters["@wo_id"].Value = WOID;
			// Set to true so the same procedure returns a count only.
			c.Parameters["@just_number"].Value = true;

			int retval = CalvaTia.Data.AccessSP.Int_SP(ConnectionString, "Upcoming_All_ForAircraftOnly", c);

			c.Dispose();
			c = null;
				
			return retval;
		}
	}
}
