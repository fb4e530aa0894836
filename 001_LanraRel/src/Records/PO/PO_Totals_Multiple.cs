using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;

using CalvaTia.Data;
using CalvaTia.Text;
using CalvaTia.FileIO;

namespace LanraRel.Records.PO
{
	/// <summary>
	/// Summary description for PO_Totals_Multiple.
	/// </summary>
	public class PO_Totals_Multiple
	{
		public PO_Totals_Multiple()
		{
		}

		/// <summary>
		/// We will populate this with anything else we need along the way.  We shouldn't have to keep coming back to the database all the time...
		/// </summary>
		public static DataTable GetTotals(string ConnectionString, string LocationID, string CompanyName, bool ViewAllLocations, POTotals_Parameters o)
		{
			string strSPName;

            strSPName = "PO_Totals_Get_AllLoc";



            // With neither date range chosen, a span from 1800 to 2200 stands in so the stored
            // procedure still gets valid dates; range type 0 below tells it to ignore them.
            if (!o.UseDateRange_Created && !o.UseDateRange_Processed)
            {
                o.StartDate = "1/1/1800";
                o.EndDate = "1/1/2200";
            }

			SqlCommand c = new SqlCommand();
			c.Parameters.Add("@start_date", SqlDbType.DateTime);
			c.Parameters.Add("@end_date", SqlDbType.DateTime);
			c.Parameters.Add("@range_type", SqlDbType.Int);


			// Mon Oct 15, 2007 - the issue here was not that the system was adding two months to the date like we thought..
			//						what is was doing though was actually swapping the month and day around
			//						We were just able to trace that down to this piece here and it was due to the
			//						that by default, the SQLServer treats the date format as month-day-year.  However,
			//						in France or other areas the same ODBC driver may do month-year-day.  To get rid
			//						of this, you would think as any other computer language that as long as you send
			//						the correct format that you would be ok.  In this case, the functions just internally
			//						convert the date to datetime, but doesn't explicitly record a format in it.  This
			//						leaves the ambiguity to the SQL Server to sort out, as it will interprey 1/10/2007
			//						as the month before if it is a European server rather than as 10th of January.
			//						I never noticed this as far as formatting reports or anything else because it was 
			//						just defaulting to the US mode for the format (since the server was here and thus
			//						the driver was for the US mode).
			DateTime dt_temp = DateTime.Parse(o.StartDate);
			// The parsed DateTime values go to the parameters directly, so a date such
			// as 1/10/2007 is never taken with its day and month swapped.
			o.StartDate = dt_temp.ToString("MM/dd/yyyy");

			DateTime dt_end = DateTime.Parse(o.EndDate);
			o.EndDate = dt_end.ToString("MM/dd/yyyy");

			c.Parameters["@start_date"].Value = dt_temp.Date;
			c.Parameters["@end_date"].Value = dt_end.Date;
            // Processed wins over created when both flags are set: 1 means processed, 2 created, 0
            // no date filter.
            if (o.UseDateRange_Processed)
            {
                c.Parameters["@range_type"].Value = 1;
            }
            else if (o.UseDateRange_Created)
            {
                c.Parameters["@range_type"].Value = 2;
            }
            else
            { // no dates at all..
                c.Parameters["@range_type"].Value = 0;
            }


			// Only the single-location procedure takes location and company; the all-locations one
			// gets just the three date parameters.
			if(ViewAllLocations != true)
			{
				strSPName = "PO_Totals_Get_SingleLoc";
				c.Parameters.Add("@loc_id", LocationID);
				c.Parameters.Add("@company_name", CompanyName);
			}


			DataTable dt = AccessSP.Table_SP(ConnectionString, strSPName, c);
			dt.TableName = "PO_Totals";


			// The view and copy are built only when some filter applies; otherwise the table from
			// the procedure is returned unsorted.
			if(o.DoAllDepartment != true || o.forWhat != POTotals_ForWhat.Both || o.VendorName != "")
			{
				string sqlString = "";
				DataView dv = new DataView(dt);

				// We can do the filters in the else statements because we don't want to readjust all of the variables
				// in the if because then it would impact readability.
				if(o.DoAllDepartment != true)
				{
					// Single quotes are doubled so a name such as O'Brien stays one string literal
					// in the row filter expression.
					dv.RowFilter = "department = '" +
						o.IndividualDepartmentName.Replace("'", "''") + "'";
				}


				if(o.forWhat != POTotals_ForWhat.Both)
				{
					if(o.forWhat == POTotals_ForWhat.Parts)
					{
						sqlString = "is_service = 0";
					}
					else
					{ // has to be service
						sqlString = "is_service = 1";
					}

					// Each filter joins with AND only when an earlier one is already set, so the
					// expression never starts with a bare AND.
					if(dv.RowFilter == "")
					{
						dv.RowFilter = sqlString;
					}
					else
					{
						dv.RowFilter += " AND " + sqlString;
					}
				}



                // VendorName is only used in certain functions!!
                if (o.VendorName != "")
                {
                    sqlString = "vendor = '" + o.VendorName.Replace("'", "''") + "'";

                    if (dv.RowFilter == "")
                    {
                        dv.RowFilter = sqlString;
                    }
                    else
                    {
                        dv.RowFilter += " AND " + sqlString;
                    }
                }




                // Rows are grouped by currency and then ordered by purchase order number within
                // each currency.
                dv.Sort = "currency_name ASC, po ASC";

				// We need to return the new table for as a view, it will not work
				DataTable temp = MakeTableFromDataView.MakeTable(dv);
				// The copied table gets the same name as the unfiltered one, so the XML export
				// writes the same element name either way.
				temp.TableName = "PO_Totals";
				return temp;
			}
			else
			{ // just return the table simply
				return dt;
			}
		}
	
						
					
					
		public static void Export_POTotals(string ConnectionString, string LocationID, string CompanyName, bool ShowAllLocations,
			POTotals_Parameters o, ExportFormats format, String FullFilePath)
		{
			// Quickbooks is refused before any query runs; any other format not handled below runs
			// the query and writes no file.
			if(format == ExportFormats.Quickbooks)
			{
				throw new ApplicationException("The Quickbooks file format is not supported for this export.");
			}
					
			// Do the query and get the table
			DataTable dt = PO_Totals_Multiple.GetTotals(ConnectionString, LocationID, CompanyName, ShowAllLocations, o);

			if(format == ExportFormats.XML)
			{
				// create a dataset name
				DataSet ds = new DataSet("EBis3");

				// The table is added to a dataset so the XML file carries the dataset name as its
				// root element.
				ds.Tables.Add(dt);
				ds.WriteXml(FullFilePath);
			}
			else if(format == ExportFormats.CSV)
			{
				CalvaTia.FileIO.WriteCSV.WriteCSVFile(dt, true, FullFilePath);
			}
		}

	}
}
