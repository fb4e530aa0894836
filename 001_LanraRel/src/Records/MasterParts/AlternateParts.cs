/*
 * Collects every part reachable from a starting part through stored alternate-part pairs and can
 * add current stock figures for each one. It also adds, removes and renames alternate links
 * through stored procedures. GetAlternateList resets the static counter and starts
 * ActualProcessInfo. That method asks GetList_Alternates for the pairs of one part and recurses
 * into each part it has not yet seen, appending it to the shared result table.
 * GetAlternateList_WithStock copies that table and fills two quantity columns for each row.
 */
using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts
{
	public class AlternateParts
	{
		/// <summary>
		/// Counts ActualProcessInfo calls since the last GetAlternateList reset, which bounds the
		/// walk at 1000 calls.
		/// </summary>
		private static int count;

		public AlternateParts()
		{ }

		/// <summary>
		/// Column 0 of each row is the part number produced by GetAlternateList. The quantities
		/// come from StockInfo.GetStockInfo for the given location and are stored as text.
		/// </summary>
		public static DataTable GetAlternateList_WithStock(string ConnectionString, string PartNumber, string LocationID, bool IsIndivInspection)
		{
			string alt_part = ""; 
			StockQuantity cstk = new StockQuantity();
			
			DataTable dtMain = new DataTable(); 
			dtMain = GetAlternateList(ConnectionString, PartNumber).Copy();

			dtMain.Columns.Add("Stock Qty", System.Type.GetType("System.String"));
			dtMain.Columns.Add("Other Qty", System.Type.GetType("System.String"));

			for (int uu = 0; uu < dtMain.Rows.Count; uu++)
			{
				alt_part = dtMain.Rows[uu][0].ToString(); 
				cstk = StockInfo.GetStockInfo(ConnectionString, alt_part, LocationID, IsIndivInspection); 
				dtMain.Rows[uu]["Stock Qty"] = cstk.Qty_Stock.ToString(); 
				dtMain.Rows[uu]["Other Qty"] = cstk.Qty_Owners.ToString(); 
			}
			// Marks the added quantity values as unchanged, so the returned table carries no
			// pending edits.
			dtMain.AcceptChanges(); 

			return dtMain;
		}

		public static DataTable GetAlternateList(string ConnectionString, string PartNumber)
		{
			count = 0;
			DataTable dt = new DataTable();
			dt.Columns.Add("part_number", System.Type.GetType("System.String"));
			
			string ListOfPartsDone = ""; 
			ActualProcessInfo(ConnectionString, PartNumber, ref ListOfPartsDone, ref dt);
			return dt;
		}

		/// <summary>
		/// Each row of dt2 is a pair. Column 1 is tried first, then column 0. Every newly seen part
		/// is added to dt and walked in turn. For example, starting at A with the pair (A,B): B is
		/// added and walked; B's pair (A,B) then finds both parts already done, so the result is
		/// just B. The starting part is never added, because it is marked done first.
		/// </summary>
		private static void ActualProcessInfo(string ConnectionString, string PartNumber, ref string ListOfPartsDone, ref DataTable dt)
		{
			count++;
			// Past the limit, the remaining branches are skipped silently, so the list can come
			// back incomplete.
			if (count > 1000)
				return;

			string next_part = ""; 
			DataTable dt2 = GetList_Alternates(ConnectionString, PartNumber); 
			// The part is recorded as done before its pairs are examined, so a pair that points
			// back to it stops the walk instead of looping.
			ListOfPartsDone = ListOfPartsDone + ",[" + PartNumber + "],"; 

			for (int k=0;k<dt2.Rows.Count;k++)
			{
				next_part = dt2.Rows[k][1].ToString();

				if (ListOfPartsDone.IndexOf(",[" + next_part + "],") == -1)
				{
					DataRow dr = dt.NewRow();
					dr["part_number"] = next_part;
					dt.Rows.Add(dr);

					ActualProcessInfo(ConnectionString, next_part, ref ListOfPartsDone, ref dt);
				}

				next_part = dt2.Rows[k][0].ToString();

				if (ListOfPartsDone.IndexOf("[" + next_part + "]") == -1)
				{
					DataRow dr = dt.NewRow();
					dr["part_number"] = next_part;
					dt.Rows.Add(dr);

					ActualProcessInfo(ConnectionString, next_part, ref ListOfPartsDone, ref dt);
				}
			}

			dt2.Dispose(); 
			dt2 = null; 
		}

		private static DataTable GetList_Alternates(string ConnectionString, string PartNumber)
		{
			SqlCommand sq = new SqlCommand();
			sq.Parameters.Add("@part_number", PartNumber);
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "MParts_Alternate_List", sq);

			sq.Dispose(); 
			sq = null;
			return dt;
		}

		/// <summary>
		/// Throws ApplicationException "db503" before any write if General.DoesPartNumberExist
		/// rejects the alternate part number.
		/// </summary>
		public static void AddPart(string ConnectionString, string PartNumber, string AlternatePartNumber)
		{
			if (! General.DoesPartNumberExist(ConnectionString, AlternatePartNumber))
			{
				throw new ApplicationException("db503");
			}
			
			try
			{
				SqlCommand sq = new SqlCommand();
				sq.Parameters.Add("@part_number", PartNumber);
				sq.Parameters.Add("@alt_part", AlternatePartNumber);
				CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Alternate_Add", sq);

				sq.Dispose(); 
				sq = null;
			}
			catch (System.Exception) { throw; }
		}

		/// <summary>
		/// The delete is keyed only by the alternate part number; PartNumber is not passed.
		/// </summary>
		public static void RemovePart(string ConnectionString, string AlternatePartNumber)
		{
			try
			{
				SqlCommand sq = new SqlCommand();
				sq.Parameters.Add("@alt_part", AlternatePartNumber);
				CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Alternate_Delete", sq);

				sq.Dispose(); 
				sq = null;
			}
			catch (System.Exception) { throw; }
		}


		public static void RenameAlternatePartNumber(string ConnectionString, string OldAltPart, string NewAltPartNumber)
		{
			try
			{
				SqlCommand sq = new SqlCommand();
				sq.Parameters.Add("@new_alt_part", NewAltPartNumber);
				sq.Parameters.Add("@old_alt_part", OldAltPart);
				CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "MParts_Alternate_Update", sq);

				sq.Dispose(); 
				sq = null;
			}
			catch (System.Exception) { throw; }
		}

	}
}
