/*
 * Turns a user-written label formula, such as "[Qty] [Price] * 2", into a SQL expression by
 * walking it one character at a time. Operators, digits, spaces and points are copied through,
 * with the culture's decimal separator turned into "."; each bracketed label is swapped for a real
 * column name. CreateCalulation resolves labels through the section's special filter, falls back
 * to a per-section table, and prefixes "acalc."; CreateCalulation_Summary resolves them from a
 * summary's dataset and keeps them bracketed. Both return a fixed placeholder string when a label
 * cannot be cut out of the formula.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;

namespace LanraRel.Customize.Reports
{
	/// <summary>
	/// Convert Label Calulation to SQL Statement
	/// </summary>
	public class Designer_ConvertLabelCalc
	{
		public Designer_ConvertLabelCalc()
		{
		}
		/// <summary>
		/// Example: "[Qty][Price]" becomes "[Qty]*[Price]", then "acalc.&lt;Qty
		/// column&gt;*acalc.&lt;Price column&gt;", returned as "ISNULL(...,0) as [Name]".
		/// </summary>
		public static string CreateCalulation(Records.EBis_Sections section, string ConnectionString, string FullLabelCalculation, string CalculationName)
		{
			DataTable dt = new DataTable();
			// Any other section leaves dt empty, so only the special filter can resolve labels.
			switch (section)
			{
				case Records.EBis_Sections.MasterVendors:
					dt = Lists.PreDefined.Vendors(ConnectionString);
					break;
				case Records.EBis_Sections.CustomReports_MasterParts_General:
					dt = Lists.PreDefined.MParts_General(ConnectionString);
					break;
				case Records.EBis_Sections.CustomReports_MasterParts_Stock:
					dt = Lists.PreDefined.MParts_Stock(ConnectionString);
					break;
			}

			string DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();
			string GroupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator.ToString();
			string Separators = "()+-/*0123456789 ." + DecimalSeparator;
			// Group separators are stripped so "1,000" reads as 1000; when the group separator is
			// "." it is kept, because "." is also copied through as a decimal point.
			string mycalculation = GroupSeparator == "." ? FullLabelCalculation : FullLabelCalculation.Replace(GroupSeparator, "");
			mycalculation = mycalculation.Replace("  ", " ");
			// Adjacent labels, with or without one space between them, are joined by
			// multiplication.
			mycalculation = mycalculation.Replace("][", "]*[");
			mycalculation = mycalculation.Replace("] [", "]*[");
			string myresult = "";
			string tmpField = "";
			string tmpRealField = "";

			int i = 0;
			try
			{
				// Each pass consumes one character or one label; after 200 passes the loop stops
				// and any remaining text is dropped.
				while (mycalculation != "" && i < 200)
				{
					if (Separators.IndexOf(mycalculation.Substring(0,1)) >= 0)
					{
						myresult = myresult + (mycalculation.Substring(0,1) == DecimalSeparator ? "." : mycalculation.Substring(0,1));
						mycalculation = mycalculation.Substring(1);
					}
					else
					{
						// Takes the first bracketed label; a missing "]" gives a negative length,
						// so Substring throws and the catch below returns the placeholder.
						int SubStrBegin = mycalculation.IndexOf("[");
						int SubStrEnd = mycalculation.IndexOf("]");
						tmpField = mycalculation.Substring(SubStrBegin + 1, SubStrEnd - SubStrBegin - 1);
						mycalculation = mycalculation.Substring(SubStrEnd + 1);
						tmpRealField = GeneralInfo.GetRealField_SpecialFilter(section, tmpField);
						// An empty result from the special filter falls back to the section table.
						if(tmpRealField == "")
						{
							tmpRealField = GetRealField(dt, tmpField);
						}
						myresult = myresult + "acalc." + tmpRealField;
					}
					i++;
				};
			}
			catch(ArgumentOutOfRangeException)
			{
				return "insertsomethingsoitfails";
			}
			myresult = myresult.Trim();
			// Closing brackets in the name are doubled to keep the SQL alias quoted; a null name
			// gives "[]".
			myresult = "ISNULL(" + myresult + ",0) as [" + (CalculationName ?? "").Replace("]", "]]") + "]";
			return myresult;
		}
		/// <summary>
		/// Case-insensitive match on the "alias" column; returns "" when no row matches.
		/// </summary>
		private static string GetRealField(DataTable dt, string FieldName)
		{
			FieldName = FieldName.ToLower();
			for (int i = 0; i < dt.Rows.Count; i++)
			{
				if (dt.Rows[i]["alias"].ToString().ToLower() == FieldName)
				{
					return dt.Rows[i]["fieldname"].ToString();
				}
			}
			return "";
		}
		/// <summary>
		/// Same parsing as CreateCalulation, but labels are mapped through the summary and left in
		/// brackets, with no ISNULL wrapper or alias.
		/// </summary>
		public static string CreateCalulation_Summary(SummaryInfo summary, string FullLabelCalculation)
		{
			string DecimalSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToString();
			string GroupSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberGroupSeparator.ToString();
			string Separators = "()+-/*0123456789 ." + DecimalSeparator;
			string mycalculation = GroupSeparator == "." ? FullLabelCalculation : FullLabelCalculation.Replace(GroupSeparator, "");
			mycalculation = mycalculation.Replace("  ", " ");
			mycalculation = mycalculation.Replace("][", "]*[");
			mycalculation = mycalculation.Replace("] [", "]*[");
			string myresult = "";
			string tmpField = "";
			string tmpRealField = "";

			int i = 0;
			try
			{
				while (mycalculation != "" && i < 200)
				{
					if (Separators.IndexOf(mycalculation.Substring(0,1)) >= 0)
					{
						myresult = myresult + (mycalculation.Substring(0,1) == DecimalSeparator ? "." : mycalculation.Substring(0,1));
						mycalculation = mycalculation.Substring(1);
					}
					else
					{
						int SubStrBegin = mycalculation.IndexOf("[");
						int SubStrEnd = mycalculation.IndexOf("]");
						tmpField = mycalculation.Substring(SubStrBegin + 1, SubStrEnd - SubStrBegin - 1);
						mycalculation = mycalculation.Substring(SubStrEnd + 1);
						tmpRealField = GetRealField_Summary(summary, tmpField);
						myresult = myresult + "[" + tmpRealField + "]";
					}
					i++;
				};
			}
			catch(ArgumentOutOfRangeException)
			{
				return "insertsomethingsoitfails";
			}
			myresult = myresult.Trim();
			return myresult;
		}
		private static string GetRealField_Summary(SummaryInfo summary, string FieldName)
		{
			// The dataset is fetched again for every label looked up.
			DataSet ds = summary.ReturnDataSet();
			FieldName = FieldName.ToLower();
			for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
			{
				if (ds.Tables[0].Rows[i]["fieldlabel"].ToString().ToLower() == FieldName)
				{
					return ds.Tables[0].Rows[i]["realfield"].ToString();
				}
			}
			return "";
		}
	}
}
