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
			Type t = ds.Tables[0].Columns[Column].DataType;

			if (t == typeof(string) || t == typeof(char))
				dr[Column] = "";
			else if (t == typeof(bool))
				dr[Column] = false;
			else if (t == typeof(int) || t == typeof(long) || t == typeof(short) || t == typeof(byte)
				|| t == typeof(decimal) || t == typeof(double) || t == typeof(float))
				dr[Column] = 0;
			else
				dr[Column] = DBNull.Value;
		}
	}
}
