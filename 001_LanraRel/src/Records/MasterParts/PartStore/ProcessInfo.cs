/*
 * Shapes in-memory parts data into DataTables for display and ordering, without touching the
 * database. AutoOrder_MakeDestinationTable returns an empty five-column schema for callers to
 * fill. CreateOverview and CreateInstances each read the first table of the given DataSet through
 * DataViews and copy selected, rounded values into a new table. The methods are static and share
 * no state.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;

namespace LanraRel.Records.MasterParts.PartStore
{
	public class ProcessInfo
	{
		//
		// Functions
		//

		public ProcessInfo()
		{
		}

		//
		// Automatic Ordering
		//

		public static DataTable AutoOrder_MakeDestinationTable()
		{
			DataTable t ;

			// Returned with no rows; only the column schema is defined here.
			t = new DataTable("AutoOrder_Dest");
			t.Columns.Add("part_number", System.Type.GetType("System.String"));
			t.Columns.Add("qty", System.Type.GetType("System.Double"));
			t.Columns.Add("dest", System.Type.GetType("System.String"));
			t.Columns.Add("dest_num", System.Type.GetType("System.String"));
			t.Columns.Add("dest_item", System.Type.GetType("System.Int32"));

			return t;
		}

		//
		// Individual Records
		//

		public static DataTable CreateOverview(DataSet ds)
		{
			DataTable ot;
			DataView dv;
			DataView dv1;
			DataRow r;
			string tmpPartNumber = "";

			//
			// Create "ot" a table that holds the total count of records for each part_number, and the cheapest retail price
			//

			ot = new DataTable("Overview");

			ot.Columns.Add("Part Number", System.Type.GetType("System.String"));
			ot.Columns.Add("Instances", System.Type.GetType("System.Int32"));
			ot.Columns.Add("Cheapest", System.Type.GetType("System.Double"));

			//
			// Find Data
			//

			dv = new DataView(ds.Tables[0]);
			// Sorting by part number puts equal part numbers next to each other, so the
			// tmpPartNumber comparison emits one overview row per distinct part: rows A, B, A sort
			// to A, A, B and give two rows.
			dv.Sort = "part_number ASC";

			dv1 = new DataView(ds.Tables[0]);

			for (int i = 0; i < dv.Count; i++)
			{
				//
				// Module
				//

				if (tmpPartNumber != dv[i]["part_number"].ToString())
				{
					// Find Associated Records
					dv1.RowFilter = "part_number = '" + dv[i]["part_number"].ToString().Replace("'", "''") + "' AND from_company <> ''";
					// The filter just above doubles single quotes so a part number containing an
					// apostrophe stays a valid literal, and it drops rows with an empty
					// from_company; sorting by retail puts the cheapest match at index 0.
					dv1.Sort = "retail ASC";

					r = ot.NewRow();
					r[0] = dv[i]["part_number"].ToString();
					r[1] = dv1.Count;

					if (dv1.Count > 0)
					{
						if (dv1.Count == 1 && dv1[0]["from_company"].ToString() == "")
						{
							r[1] = 0;
							r[2] = 0;
						}
						else
						{
							// Cheapest is the lowest retail rounded to two places, e.g. 4.567
							// becomes 4.57.
							r[2] = Math.Round(Convert.ToDouble(dv1[0]["retail"]), 2);
						}
					}
					else
					{
						// A part whose rows all lack from_company gets zero instances and a
						// cheapest of 0.
						r[2] = 0;
					}

					ot.Rows.Add(r);

					// Remembered so the remaining rows of the same part are skipped.
					tmpPartNumber = dv[i]["part_number"].ToString();
				}
			}

			//
			// Clean Up
			//

			dv.Dispose();
			dv = null;

			dv1.Dispose();
			dv1 = null;

			//
			// Return Results
			//

			return ot;
		}

		public static DataTable CreateInstances(DataSet ds, string PartNumber)
		{
			DataTable it;
			DataView dv;
			DataRow r;

			//
			// Create "it" a table that holds the all the records through out the system
			//

			it = new DataTable("Individual");

			it.Columns.Add("Qty", System.Type.GetType("System.Double"));
			it.Columns.Add("Part Number", System.Type.GetType("System.String"));
			it.Columns.Add("Description", System.Type.GetType("System.String"));
			it.Columns.Add("Retail", System.Type.GetType("System.Double"));
			it.Columns.Add("Company_ID", System.Type.GetType("System.Int64"));
			it.Columns.Add("Company", System.Type.GetType("System.String"));
			it.Columns.Add("Company Phone", System.Type.GetType("System.String"));
			it.Columns.Add("Distance", System.Type.GetType("System.Double"));

			//
			// Find Data
			//

			dv = new DataView(ds.Tables[0]);
			dv.RowFilter = "part_number = '" + PartNumber.Replace("'", "''") + "'";
			dv.Sort = "distance ASC";

			for (int i = 0; i < dv.Count; i++)
			{
				// Source columns are read by position (2 description, 3 qty, 4 retail, 5 distance,
				// 6 company id, 7 company, 8 phone), so the source table must keep that order;
				// rows with an empty company are left out.
				if (dv[i][7].ToString() != "")
				{
					r = it.NewRow();

					r[0] = Convert.ToDouble(dv[i][3]);
					r[1] = PartNumber;
					r[2] = dv[i][2].ToString();
					r[3] = Math.Round(Convert.ToDouble(dv[i][4]), 2);
					r[4] = Convert.ToInt64(dv[i][6]);
					r[5] = dv[i][7].ToString();
					r[6] = dv[i][8].ToString();

					try
					{
						// A distance that cannot be converted, such as DBNull, becomes 0 instead
						// of aborting the list.
						r[7] = Math.Round(Convert.ToDouble(dv[i][5]), 2);
					}
					catch (Exception)
					{
						r[7] = 0;
					}

					it.Rows.Add(r);
				}
			}

			//
			// Clean Up
			//

			dv.Dispose();
			dv = null;

			//
			// Return Results
			//

			return it;

		}
	}
}
