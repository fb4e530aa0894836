/*
 * Checks the record base class against a DataTable that each test record's constructor fills, so
 * field reads and writes, dirty tracking, lock and rights checks, navigation SQL building and the
 * before-move event run without a database. PartRecord makes protected helpers of the base into
 * public members that the tests can call. FileRecord does the same for the file-record subclass.
 * Each test builds a fresh record. Only the current directory and the thread culture reach across
 * tests: the file test restores the directory, and the date test sets the culture to en-US.
 */
using System;
using System.Data;
using System.IO;
using CalvaTia.Records;
using Xunit;

namespace Tests.CalvaTia
{
	public class BaseRecordTests
	{
		/// <summary>A record over an in-memory row, so no database is needed.</summary>
		private class PartRecord : BaseRecord
		{
			public PartRecord()
			{
				// The columns give one integer, string, double and date field, and due starts as
				// DBNull, so date reads begin blank.
				dt.Columns.Add("id", typeof(int));
				dt.Columns.Add("name", typeof(string));
				dt.Columns.Add("qty", typeof(double));
				dt.Columns.Add("due", typeof(DateTime));
				dt.Rows.Add(7, "bolt", 2.0, DBNull.Value);
				// AcceptChanges marks the row unchanged, so the dirty and has-changed checks see
				// only writes made after construction.
				dt.AcceptChanges();
			}
			/// <summary>
			/// The 5 passed to String_Write is the limit the tests rely on: " nut " is stored
			/// trimmed as "nut", while "washer", at six characters, is refused.
			/// </summary>
			public string Name { get { return String_Read("name"); } set { String_Write("name", value, 5); } }
			public bool NameChanged { get { return String_Read_HasChanged("name"); } }
			public string Due { get { return Date_Read("due"); } set { Date_Write("due", value); } }
			public void Rights(bool add, bool edit, bool delete) { Security_Set_Vars(add, edit, delete); }
			public void Nav(string value, NavigationFieldType type)
			{
				// The current value is assigned after Set_ForNavigation, and the SQL tests then
				// read it while building the statement.
				Set_ForNavigation("Parts", "name", type);
				nav_CurrentFieldValue1 = value;
			}
			public void NavThird(string value)
			{
				// For MoveFirst the expected SQL drops the name comparison and filters on loc =
				// 'A' and on bin with the first of the four symbols, so bin >= 12.
				Set_ForNavigation("Parts", "name", NavigationFieldType.Int, "loc", NavigationFieldType.String);
				nav_CurrentFieldValue1 = "5";
				nav_CurrentFieldValue2 = "A";
				Set_ForNavigation_ThirdVar("bin", NavigationFieldType.Int, ">=", "<", ">", "<=");
				nav_CurrentFieldValue3 = value;
			}
			public void NavExtra(string where) { Set_ForNavigation_ExtraWhere(where); }
			/// <summary>
			/// Exposes the protected Before_Move event so a test can subscribe; the handler
			/// receives the number passed to MoveDirection.
			/// </summary>
			public event GeneralDelegate_Int BeforeMove { add { Before_Move += value; } remove { Before_Move -= value; } }
		}

		/// <summary>A file row for related ID 5 on drive D, over an in-memory row.</summary>
		private class FileRecord : BaseRecord_Files
		{
			/// <summary>
			/// The row's fid of 5 is what the move test expects back from Related_ID.
			/// </summary>
			public FileRecord() : base("", "D:\\", "Logos", Enum_Files_Types.Files, "Files", "caption", "fid", "filename", "")
			{
				dt.Columns.Add("id", typeof(int));
				dt.Columns.Add("fid", typeof(int));
				dt.Columns.Add("filename", typeof(string));
				dt.Columns.Add("caption", typeof(string));
				dt.Rows.Add(1, 5, "a.txt", "");
				dt.AcceptChanges();
			}
		}

		[Fact]
		public void MoveFileToNewItem_WhenTheCopyIsSkipped_KeepsTheFile()
		{
			// Under Mono the file's full path, drive letter and backslashes too, is one name in the
			// working folder (a move keeps the name as given).
			string oldDir = Environment.CurrentDirectory;
			// A GUID-named folder per run keeps the test from seeing names left behind by another
			// run.
			string dir = Path.Combine(Path.GetTempPath(), "files_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Changing the working folder puts the path-named file inside the temp folder rather
			// than the test's start folder.
			Environment.CurrentDirectory = dir;
			try
			{
				FileRecord r = new FileRecord();
				File.WriteAllText("put.tmp", "a");
				// The file is written under a plain name and then moved, so it ends up under the
				// exact full-path string the record reports.
				File.Move("put.tmp", r.FileName_FullPath);
				// Called with 0, the test expects the existing file to be kept and Related_ID to
				// stay 5.
				r.MoveFileToNewItem(0);
				Assert.True(File.Exists(r.FileName_FullPath));
				Assert.Equal(5, r.Related_ID);
			}
			finally
			{
				Environment.CurrentDirectory = oldDir;
				// rm -rf removes the folder and anything left in it, and WaitForExit holds the
				// test until that finishes.
				System.Diagnostics.Process.Start("rm", "-rf " + dir).WaitForExit();
			}
		}

		[Fact]
		public void Write_MarksDirtyAndReportsTheChange()
		{
			PartRecord r = new PartRecord();
			bool? fired = null;
			// The handler stores the flag the base passes, so a null afterwards would show
			// Modified_Field never fired.
			r.Modified_Field += delegate(bool v) { fired = v; };
			r.Name = " nut ";
			Assert.Equal("nut", r.Name);
			Assert.True(r.Get_IsDirty);
			Assert.True(r.NameChanged);
			Assert.Equal(true, fired);
			// UnloadRecord is expected to clear both the dirty flag and the found state and to
			// leave every field blank.
			r.UnloadRecord();
			Assert.False(r.Get_IsDirty);
			Assert.False(r.Get_FoundRecord);
			Assert.True(r.Are_All_Fields_Blank);
		}

		[Fact]
		public void Write_RefusedWhenLockedTooLongOrWithoutRights()
		{
			PartRecord r = new PartRecord();
			// Each refusal surfaces as an ApplicationException that is told apart only by its
			// message text.
			Assert.Equal("ui101", Assert.Throws<ApplicationException>(() => r.Name = "washer").Message);
			r.Fields_Lock();
			Assert.Equal("ui100", Assert.Throws<ApplicationException>(() => r.Name = "nut").Message);
			r.Fields_Unlock();
			// Rights(add, edit, delete) with edit false makes the write fail even with the fields
			// unlocked, and the record then reports itself not editable.
			r.Rights(true, false, true);
			Assert.Equal("sec100", Assert.Throws<ApplicationException>(() => r.Name = "nut").Message);
			Assert.False(r.Get_FoundRecord_And_Editable);
		}

		[Theory]
		[InlineData("1/1/1700", "")]
		[InlineData("3/5/2024", "3/5/2024")]
		[InlineData("someday", "")]
		public void DateWrite_StoresNullForOldOrBadDates(string value, string expected)
		{
			// With en-US, "3/5/2024" parses as March 5 and reads back in the same form.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
			PartRecord r = new PartRecord();
			// Per the cases, a 1700 date and unparsable text are both stored as null and read back
			// empty, yet each write still marks the record dirty.
			r.Due = value;
			Assert.Equal(expected, r.Due);
			Assert.True(r.Get_IsDirty);
		}

		[Theory]
		[InlineData(NavigationDirection.MoveFirst, "SELECT TOP 1 id FROM Parts WHERE (active = 1) ORDER BY name ASC")]
		[InlineData(NavigationDirection.MovePrevious, "SELECT TOP 1 id FROM Parts WHERE name < 'O''Ring' AND (active = 1) ORDER BY name DESC")]
		[InlineData(NavigationDirection.MoveNext, "SELECT TOP 1 id FROM Parts WHERE name > 'O''Ring' AND (active = 1) ORDER BY name ASC")]
		[InlineData(NavigationDirection.MoveLast, "SELECT TOP 1 id FROM Parts WHERE (active = 1) ORDER BY name DESC")]
		public void NavigationSql_PerDirection(NavigationDirection n, string expected)
		{
			PartRecord r = new PartRecord();
			// The apostrophe in O'Ring shows string values are quoted with the inner quote
			// doubled.
			r.Nav("O'Ring", NavigationFieldType.String);
			// The extra clause is trimmed and wrapped in parentheses. It follows the direction's
			// comparison with AND, or stands alone after WHERE for first and last.
			r.NavExtra(" active = 1 ");
			Assert.Equal(expected, r.Get_ForNavigation_FinalSQLStatement(n));
			// The int overload must produce the same SQL as the enum one.
			Assert.Equal(expected, r.Get_ForNavigation_FinalSQLStatement((int)n));
		}

		[Theory]
		[InlineData(NavigationDirection.MoveFirst, "SELECT TOP 1 id FROM Parts WHERE loc = 'A' AND bin >= 12 ORDER BY name ASC")]
		public void NavigationSql_ThirdFieldTakesTheDirectionsSymbol(NavigationDirection n, string expected)
		{
			PartRecord r = new PartRecord();
			r.NavThird("12");
			Assert.Equal(expected, r.Get_ForNavigation_FinalSQLStatement(n));
		}

		[Fact]
		public void NavigationSql_RejectsANonNumberForAnIntField()
		{
			PartRecord r = new PartRecord();
			// For an Int field the value must be a number, so trailing text makes the build throw
			// instead of returning SQL.
			r.Nav("5; DROP TABLE Parts", NavigationFieldType.Int);
			Assert.Throws<ApplicationException>(() => r.Get_ForNavigation_FinalSQLStatement(NavigationDirection.MoveNext));
		}

		[Fact]
		public void MoveDirection_WithoutNavigateHandler_Throws_AfterBeforeMoveGetsTheNumber()
		{
			PartRecord r = new PartRecord();
			int moved = 0;
			r.BeforeMove += delegate(int v) { moved = v; };
			// MoveDirection raises BeforeMove with its argument first and only then throws because
			// no navigate handler is attached; moved being 3 proves that order.
			Assert.Throws<ApplicationException>(() => r.MoveDirection(3));
			Assert.Equal(3, moved);
		}
	}
}
