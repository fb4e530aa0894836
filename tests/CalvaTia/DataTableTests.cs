/*
 * Checks static DataTable helpers: copying a DataView's filtered and sorted rows into a new table,
 * reading a field by view position, building a one-column table from an ArrayList, copying a row
 * while skipping named columns, blanking fields by column type, and the list record dropping blank
 * rows on save. Parts builds the same three-row table for each test.
 */
using System;
using System.Collections;
using System.Data;
using CalvaTia.Data;
using CalvaTia.Records;
using Xunit;

namespace Tests.CalvaTia
{
	public class DataTableTests
	{
		private static DataTable Parts()
		{
			DataTable dt = new DataTable();
			dt.Columns.Add("id", typeof(int));
			dt.Columns.Add("name", typeof(string));
			dt.Columns.Add("qty", typeof(double));
			dt.Columns.Add("due", typeof(DateTime));
			dt.Columns.Add("active", typeof(bool));
			dt.Rows.Add(1, "bolt", 4.0, DateTime.Today, true);
			dt.Rows.Add(2, "nut", 0.0, DateTime.Today, true);
			dt.Rows.Add(3, "washer", 9.0, DBNull.Value, false);
			return dt;
		}

		[Fact]
		public void MakeTableFromDataView_KeepsOnlyTheViewsRowsInItsOrder()
		{
			// The filter qty > 0 drops nut, and sorting by qty DESC puts washer (9) before bolt
			// (4).
			DataView dv = new DataView(Parts(), "qty > 0", "qty DESC", DataViewRowState.CurrentRows);
			DataTable copy = MakeTableFromDataView.MakeTable(dv);
			Assert.Equal(2, copy.Rows.Count);
			Assert.Equal("washer", copy.Rows[0]["name"]);
			Assert.Equal(typeof(double), copy.Columns["qty"].DataType);
			// Position 1 in the view is bolt, so the lookup follows view order, not table order.
			Assert.Equal("bolt", GetInfoFromDataView.GetFieldValue(dv, 1, "name"));
			Assert.Equal("b", MakeTableFromArrayList.MakeTable(new ArrayList { "a", "b" }).Rows[1][0]);
		}

		[Fact]
		public void CopyDataAndBlanking_SkipTheExceptionColumns()
		{
			DataTable dt = Parts();
			DataRow target = dt.NewRow();
			target["id"] = 99;
			// id is named as the column to skip, so target keeps 99 while name is copied.
			CopyDataTable_Row.CopyData(dt.Rows[0], target, "id", "", "");
			Assert.Equal(99, target["id"]);
			Assert.Equal("bolt", target["name"]);

			// The exception is given as "ID" and id still survives, so the match ignores case.
			// Each type gets its own blank value: "" for strings, 0 for numbers, false for
			// booleans and DBNull for dates.
			SetFields.SetFieldsBlank(dt.Rows[0], new string[] { "ID" });
			Assert.Equal(1, dt.Rows[0]["id"]);
			Assert.Equal("", dt.Rows[0]["name"]);
			Assert.Equal(0.0, dt.Rows[0]["qty"]);
			Assert.Equal(DBNull.Value, dt.Rows[0]["due"]);
			Assert.Equal(false, dt.Rows[0]["active"]);

			CopyDataTable_Row.MakeAllColumnsBlank(dt.Rows[1], "id");
			Assert.Equal(2, dt.Rows[1]["id"]);
			Assert.Equal("", dt.Rows[1]["name"]);
			SetFields.SetAllBooleans(dt.Rows[2], true);
			Assert.Equal(true, dt.Rows[2]["active"]);
		}

		[Fact]
		public void BaseRecordList_Save_DropsEveryBlankRowEvenWhenTheSaveFails()
		{
			BaseRecord_List list = new BaseRecord_List("");
			list.dtList.Columns.Add("name");
			list.dtList.Columns.Add("note");
			// A row counts as blank when every column is "" or DBNull; the first row has one
			// filled column and so stays.
			list.dtList.Rows.Add("kept", "");
			list.dtList.Rows.Add("", DBNull.Value);
			list.dtList.Rows.Add(DBNull.Value, "");

			// No query is set, so the save itself fails; the blank rows are filtered before that.
			Assert.Throws<ApplicationException>(() => list.Save());
			// The count is checked after the throw, so the two blank rows are gone even though
			// Save failed.
			Assert.Equal(1, list.dtList.Rows.Count);
			Assert.Equal("kept", list.dtList.Rows[0]["name"]);
		}
	}
}
