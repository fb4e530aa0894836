using System;
using System.Data;

namespace LanraRel.Records
{
	/// <summary>
	/// Gives one column of a new row its blank value before the row is inserted: "" for text,
	/// 0 for numbers, false for flags, and DBNull for dates and anything else (the date
	/// helpers of LoadSaveDate read DBNull as no date).
	/// </summary>
	public class SetFieldtoBlank
	{
		public SetFieldtoBlank()
		{
		}

		/// <summary>
		/// Sets column Column of dr, by the type of that column in ds.Tables[0].
		/// </summary>
		public void SetField(DataSet ds, DataRow dr, int Column)
		{
			dr[Column] = BlankValue(ds.Tables[0].Columns[Column].DataType);
		}

		/// <summary>
		/// Sets column Column of dr by the type of that column in dr's table. With OnlyIfNull a
		/// column that already holds a value keeps it.
		/// </summary>
		public void SetField(DataRow dr, int Column, bool OnlyIfNull)
		{
			if (OnlyIfNull && dr[Column] != DBNull.Value)
				return;
			dr[Column] = BlankValue(dr.Table.Columns[Column].DataType);
		}

		/// <summary>
		/// Blanks the column named ColumnName of row Row of ds.Tables[0].
		/// </summary>
		public static void SetField_JustDS(DataSet ds, string ColumnName, int Row)
		{
			DataTable t = ds.Tables[0];
			t.Rows[Row][ColumnName] = BlankValue(t.Columns[ColumnName].DataType);
		}

		private static object BlankValue(Type t)
		{
			if (t == typeof(string) || t == typeof(char))
				return "";
			if (t == typeof(bool))
				return false;
			if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
				|| t == typeof(decimal) || t == typeof(double) || t == typeof(float))
				return Convert.ChangeType(0, t);
			return DBNull.Value;
		}
	}
}
