/*
 * Checks that SetFieldtoBlank fills a new row's typed columns with blanks that unbox by column
 * type: an empty string, 0.0, false, and DBNull for the date.
 */
using System;
using System.Data;
using LanraRel.Records;
using Xunit;

namespace Tests.LanraRel
{
	public class WOSetFieldtoBlankTests
	{
		[Fact]
		public void BlankRow_CanBeUnboxedByColumnType()
		{
			DataSet ds = new DataSet();
			DataTable t = ds.Tables.Add();
			t.Columns.Add("id", typeof(long));
			t.Columns.Add("descrip", typeof(string));
			t.Columns.Add("pilot", typeof(double));
			t.Columns.Add("taxable", typeof(bool));
			t.Columns.Add("date_due", typeof(DateTime));
			DataRow dr = t.NewRow();
			SetFieldtoBlank sfb = new SetFieldtoBlank();
			// Starts at index 1, so the id column is never set and never checked.
			for (int i = 1; i < t.Columns.Count; i++)
				sfb.SetField(ds, dr, i);

			Assert.Equal("", (string)dr["descrip"]);
			Assert.Equal(0.0, (double)dr["pilot"]);
			Assert.False((bool)dr["taxable"]);
			Assert.Equal(DBNull.Value, dr["date_due"]);
		}
	}
}
