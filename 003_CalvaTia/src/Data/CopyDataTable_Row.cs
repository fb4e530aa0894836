/*
 * Copies column values from one DataRow into another by column name, or resets a row's columns to
 * type-based blank values. The CopyData overloads skip up to five exception names,
 * CopyData_Pattern copies names containing a substring, and CopyData_ColumnList follows an
 * explicit list. The copy loops read the source table's columns and write into the target by name,
 * so each copied name must exist in the target. MakeAllColumnsBlank filters out exception names
 * and passes each remaining column index to MakeActualColumnBlank.
 */
using System;

namespace CalvaTia.Data
{
	public class CopyDataTable_Row
	{
		public CopyDataTable_Row()
		{
		}
		public static void CopyData(System.Data.DataRow drO, System.Data.DataRow drNew, string Exception1_Name, string Exception2_Name, string Exception3_Name)
		{
			// Fills the fourth and fifth exception slots with empty strings, so only the three
			// given names are meant to be skipped.
			CopyData(drO,drNew,Exception1_Name,Exception2_Name,Exception3_Name,"","");
		}
		public static void CopyData(System.Data.DataRow drO, System.Data.DataRow drNew, string Exception1_Name, string Exception2_Name, string Exception3_Name, string Exception4_Name, string Exception5_Name)
		{
			// The loop runs over the source's columns, not the target's. A name that is in drO but
			// not in drNew throws from the indexer with no catch, and the columns already copied
			// stay copied.
			for(int i=0;i<drO.Table.Columns.Count;i++)
			{
				// String != is an ordinal, case-sensitive comparison, so an exception of "ID" does
				// not skip a column named "Id".
				if(drO.Table.Columns[i].ColumnName!=Exception1_Name 
				  && drO.Table.Columns[i].ColumnName!=Exception2_Name
				  && drO.Table.Columns[i].ColumnName!=Exception3_Name
				  && drO.Table.Columns[i].ColumnName!=Exception4_Name
				  && drO.Table.Columns[i].ColumnName!=Exception5_Name)
				{
					drNew[drO.Table.Columns[i].ColumnName]=drO[drO.Table.Columns[i]];
				}
			}
		}
		public static void CopyData_Pattern(System.Data.DataRow drO, System.Data.DataRow drNew, string MatchingPattern)
		{
			for(int i=0;i<drO.Table.Columns.Count;i++)
			{
				// Both sides are lowercased, so pattern "date" copies both "StartDate" and
				// "date_due". An empty pattern matches every column because IndexOf("") returns 0.
				if(drO.Table.Columns[i].ColumnName.ToLower().IndexOf(MatchingPattern.ToLower())!=-1)
				{
					// A failure on one column, such as a name missing in the target or a bad type,
					// is swallowed so the remaining matching columns are still copied.
					try
					{
						drNew[drO.Table.Columns[i].ColumnName]=drO[drO.Table.Columns[i]];
					}
					catch(Exception)
					{
					}
				}

			}
		}
		public static void CopyData_ColumnList(System.Data.DataRow drO, System.Data.DataRow drNew, string[] ColumnList)
		{
			// Each name is looked up in both rows, and a name missing on either side is skipped by
			// the empty catch.
			for(int i=0;i<ColumnList.Length;i++)
			{
				try
				{
					drNew[ColumnList[i]]=drO[ColumnList[i]];
				}
				catch(Exception)
				{
				}
			}
		}
		public static void CopyData_IgnoreErrors(System.Data.DataRow drO, System.Data.DataRow drNew, string Exception1_Name, string Exception2_Name, string Exception3_Name, string Exception4_Name, string Exception5_Name)
		{
			for(int i=0;i<drO.Table.Columns.Count;i++)
			{
				// The try is inside the loop, so one failed assignment does not stop the columns
				// after it, unlike CopyData.
				try
				{
					if(drO.Table.Columns[i].ColumnName!=Exception1_Name 
						&& drO.Table.Columns[i].ColumnName!=Exception2_Name
						&& drO.Table.Columns[i].ColumnName!=Exception3_Name
						&& drO.Table.Columns[i].ColumnName!=Exception4_Name
						&& drO.Table.Columns[i].ColumnName!=Exception5_Name)
					{
						drNew[drO.Table.Columns[i].ColumnName]=drO[drO.Table.Columns[i]];
					}
				}
				catch(Exception)
				{
				}
			}
		}

		public static void CopyData(System.Data.DataRowView drOld, System.Data.DataRow drNew, string Exception1_Name, string Exception2_Name, string Exception3_Name)
		{
			for(int i=0;i<drOld.Row.Table.Columns.Count;i++)
			{
				if(drOld.Row.Table.Columns[i].ColumnName!=Exception1_Name 
					&& drOld.Row.Table.Columns[i].ColumnName!=Exception2_Name
					&& drOld.Row.Table.Columns[i].ColumnName!=Exception3_Name)
				{
					// The view row is read by ordinal i, which is the same position as column i of
					// the underlying table.
					drNew[drOld.Row.Table.Columns[i].ColumnName]=drOld[i];
				}
			}
		}

		public static void MakeAllColumnsBlank(System.Data.DataRow row, string Exception1_Name)
		{
			MakeAllColumnsBlank(row,Exception1_Name,"","","","");
		}
		public static void MakeAllColumnsBlank(System.Data.DataRow row, string Exception1_Name, string Exception2_Name)
		{
			MakeAllColumnsBlank(row,Exception1_Name,Exception2_Name,"","","");
		}
		public static void MakeAllColumnsBlank(System.Data.DataRow row, string Exception1_Name, string Exception2_Name, string Exception3_Name, string Exception4_Name, string Exception5_Name)
		{
			for(int i=0;i<row.Table.Columns.Count;i++)
			{
				// make sure is not the identity
				if(row.Table.Columns[i].ColumnName!=Exception1_Name
					&& row.Table.Columns[i].ColumnName!=Exception2_Name
					&& row.Table.Columns[i].ColumnName!=Exception3_Name
					&& row.Table.Columns[i].ColumnName!=Exception4_Name
					&& row.Table.Columns[i].ColumnName!=Exception5_Name)
				{
					MakeActualColumnBlank(row,i);
				}
			}
		}

		///<summary>Make this field blank or null..(for Column that's string and DateTime)</summary>
		public static void MakeActualColumnBlank(System.Data.DataRow row, int col)
		{
			MakeActualColumnBlank(row,col,false);
		}
		///<summary>Make this field blank or null..(for Column that's string and DateTime)</summary>
		public static void MakeActualColumnBlank(System.Data.DataRow row, int col, bool MakeBooleansTrue)
		{
			// The blank value is chosen from the column's type name. For example, an Int32 column
			// gets 0, a DateTime column gets DBNull and a String column gets "". Types not listed,
			// such as Decimal, keep their current value.
			switch(row.Table.Columns[col].DataType.ToString())
			{
				case "System.String":row[col]="";break;
				case "System.Double":
				case "System.Float":
				case "System.Single":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
					row[col]=0;break;
				case "System.DateTime":
					row[col]=System.DBNull.Value;break;
				case "System.Boolean":
					if(!MakeBooleansTrue)
						row[col]=false;
					else
						row[col]=true;
					break;
			}

		}

	}
}
