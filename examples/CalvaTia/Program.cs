/*
 * Builds a three-row parts table and prints pricing figures for each row. It then writes the table
 * to a CSV file in a temp folder and reads the first data row back. Finally it builds a filter
 * string, sorts a view, and prints date and text helper results.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Threading;
using CalvaTia.Data;
using CalvaTia.Date;
using CalvaTia.FileIO;
using CalvaTia.Math;
using CalvaTia.Text;

namespace CalvaTiaExample
{
	/// <summary>Calls a few CalvaTia helpers on a small parts list that it makes, and prints what they return.</summary>
	public static class Program
	{
		public static void Main()
		{
			// Fixes the culture, so the {C}, {P1} and {d} formats print in US style on any
			// machine.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");

			DataTable parts = new DataTable("parts");
			parts.Columns.Add("part_number");
			parts.Columns.Add("description");
			parts.Columns.Add("cost", typeof(double));
			parts.Columns.Add("retail", typeof(double));
			parts.Rows.Add("AN3-5A", "bolt, hex head", 0.42, 0.89);
			parts.Rows.Add("MS20995C32", "safety wire", 18.50, 27.75);
			parts.Rows.Add("CH48110-1", "oil filter", 21.10, 34.95);

			Console.WriteLine("Pricing (markup over cost / margin on retail / dealer 20% off retail / 15% discount):");
			foreach (DataRow r in parts.Rows)
			{
				// The direct casts work because both columns were created as double.
				double cost = (double)r["cost"], retail = (double)r["retail"];
				Console.WriteLine("  {0,-11} markup {1:P1}  margin {2:P1}  dealer {3:C}  discounted {4:C}",
					r["part_number"], PricingCalcs.GetMarkup(true, cost, retail), PricingCalcs.GetMarkup(false, cost, retail),
					PricingCalcs.GetDealerPrice(false, false, cost, retail, 0.2), PricingCalcs.RetailAfterDiscountOff(retail, true, 0.15));
			}
			Console.WriteLine("  2.345 rounded half up: {0}", PricingCalcs.RoundAvoidingBankersCrap(2.345));

			string folder = Path.Combine(Path.GetTempPath(), "calvatia_example");
			Directory.CreateDirectory(folder);
			string csv = Path.Combine(folder, "parts.csv");
			WriteCSV.WriteCSVFile(parts, true, csv);
			Console.WriteLine("CSV written to {0}: {1} lines, {2} columns", csv, ReadLine.NumberOfLines(csv), ReadLine.NumberOfColumns(csv));
			string all = ReadTextFile.ReadFile(csv);
			// The first read consumes the header row, which was written because the header
			// argument was true. The second read returns the first data row, and TrimEnd removes
			// any carriage return left at its end.
			ReadLine.ReadFullLine_HalfCarriage(ref all);
			string line = ReadLine.ReadFullLine_HalfCarriage(ref all).TrimEnd('\r');
			// Each ReadColumnFromLine call takes the next column from line through ref, so two
			// calls give the first two columns.
			Console.WriteLine("  first row read back: [{0}] [{1}]", ReadLine.ReadColumnFromLine(ref line), ReadLine.ReadColumnFromLine(ref line));

			string where = "";
			MakeWhere.AddToWhereStatement_AndMakeWhere(ref where, AddFilterType.TextRange, "part_number", "", "A", "CH", 0);
			MakeWhere.AddToWhereStatement_AndMakeWhere(ref where, AddFilterType.NumberGreater, "retail", "", "", "", 1);
			Console.WriteLine("Filter: {0}", where);
			// The filter drops the bolt at 0.89, leaving two rows. The descending sort puts the
			// oil filter at 34.95 ahead of the safety wire at 27.75.
			DataView dv = new DataView(parts, "retail > 1", "retail DESC", DataViewRowState.CurrentRows);
			Console.WriteLine("Parts over $1, dearest first: {0} rows, first {1}", MakeTableFromDataView.MakeTable(dv).Rows.Count, GetInfoFromDataView.GetFieldValue(dv, 0, "part_number"));

			DateTime due = new DateTime(2024, 2, 10);
			Console.WriteLine("Dates: {0} -> {1}, last day of month {2:d}, days from 1/1/2024: {3}",
				"2/10/2024", PrepareShortDate.Prep("2/10/2024"), LastDayInMonth.GetLastDay(due), DateDifference.DateDiff("d", due, new DateTime(2024, 1, 1)));
			// Replace puts the address's lines on one printed line.
			Console.WriteLine("Text: {0} | {1}", TextFuncs.CapitalizeFirstLetter_EveryWord("oil filter housing"),
				CalvaTia.Formatting.Formatting.MakeFullAddressInfo("Prop Shop", "12 Airport Rd", "Hangar 4", "", "Austin", "TX", "78719", "", false).Replace("\r\n", " / "));
		}
	}
}
