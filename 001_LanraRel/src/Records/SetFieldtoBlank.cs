using System;
using System.Data;

namespace LanraRel.Records
{
	/// <summary>
	/// Gives a column of a new row its blank value by the column's type: "" for strings, 0 for
	/// numbers, null for dates and false (or true) for booleans; other types are left as they are.
	/// </summary>
	public class SetFieldtoBlank
	{
		public void SetField(DataSet ds, DataRow newrow, int i)
		{
			SetField(ds, newrow, i, false);
		}

		public void SetField(DataSet ds, DataRow newrow, int i, bool MakeBooleansTrue)
		{
			newrow[i] = BlankValue(newrow.Table.Columns[i], MakeBooleansTrue, newrow[i]);
		}

		public void SetField(DataRow newrow, int i, bool MakeBooleansTrue)
		{
			newrow[i] = BlankValue(newrow.Table.Columns[i], MakeBooleansTrue, newrow[i]);
		}

		/// <summary>
		/// Blanks the named column of the given row of the data set's first table.
		/// </summary>
		public static void SetField_JustDS(DataSet ds, string ColumnName, int RowIndex)
		{
			DataRow r = ds.Tables[0].Rows[RowIndex];
			r[ColumnName] = BlankValue(ds.Tables[0].Columns[ColumnName], false, r[ColumnName]);
		}

		private static object BlankValue(DataColumn col, bool MakeBooleansTrue, object current)
		{
			switch (col.DataType.ToString())
			{
				case "System.String":
					return "";
				case "System.Double":
				case "System.Single":
				case "System.Decimal":
				case "System.Byte":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
					return 0;
				case "System.DateTime":
					return DBNull.Value;
				case "System.Boolean":
					return MakeBooleansTrue;
			}
			return current;
		}
	}
}
