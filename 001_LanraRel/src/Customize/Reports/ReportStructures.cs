/*
 * Loads the field and summary definitions of one custom report by name and exposes them row by
 * row. Each class keeps the connection string and report name from its constructor. LoadInfo gets
 * the report's key from GeneralInfo.GetReportsPrimaryKey, passes it as @fid to a stored procedure
 * and fills a private DataSet. Every accessor reads that DataSet, so LoadInfo must run first, and
 * calling it again replaces the data. FieldInfo reads only the first result table, while
 * SummaryInfo reads fields from the first table and calculations from the second.
 */
using System;
using System.Data;

using CalvaTia.Data;
using CalvaTia.Text;


namespace LanraRel.Customize.Reports
{
	// --------------------------------------------------
	// --------------------------------------------------
	// --------------------------------------------------
	// FieldInfo Class
	// --------------------------------------------------
	// --------------------------------------------------
	// --------------------------------------------------
	/// <summary>
	/// Field definitions of a custom report.
	/// </summary>
    public class FieldInfo
    {
        private string dbString;
        private string strReportName;
        /// <summary>
        /// Null until LoadInfo runs; every accessor dereferences it, so calling one earlier throws
        /// NullReferenceException.
        /// </summary>
        private DataSet ds;

        public FieldInfo(string ConnectionString, string ReportName)
        {
            dbString = ConnectionString;
            strReportName = ReportName;
        }

        public void LoadInfo()
        {
            // The empty command text is replaced on the next lines, and Fill opens and closes the
            // adapter's own connection built from dbString.
            System.Data.SqlClient.SqlDataAdapter myAdapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
            myAdapter.SelectCommand.CommandText = "CustomReports_Report_Select";
            myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            // The key lookup is a separate call made while the command is being built, before Fill
            // runs.
            myAdapter.SelectCommand.Parameters.Add("@fid", GeneralInfo.GetReportsPrimaryKey(dbString, strReportName));



            ds = new DataSet();
            try
            {
                myAdapter.Fill(ds);
                myAdapter.Dispose();
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                // Only SqlException is translated: callers get an ApplicationException carrying
                // just the SQL message text, and any other exception passes through unchanged.
                throw new ApplicationException(err.Message.ToString());
            }
        } // end LoadInfo




        public string GetLabelName(int row)
        {
            // row is a zero-based index into the first result table, valid from 0 to Count - 1;
            // outside that range the row indexer throws.
            return ds.Tables[0].Rows[row]["fieldlabel"].ToString();
        }

        public string GetRealField(int row)
        {
            return ds.Tables[0].Rows[row]["realfield"].ToString();
        }

        public string GetFieldType(int row)
        {
            return ds.Tables[0].Rows[row]["fieldtype"].ToString();
        }

        public bool IsFieldCustom(int row)
        {
            // A DBNull in is_custom makes Convert.ToBoolean throw InvalidCastException.
            return Convert.ToBoolean(ds.Tables[0].Rows[row]["is_custom"]);
        }

        public float GetFieldWidth(int row)
        {
            // A DBNull in box_width throws, and a double column is narrowed to float.
            return Convert.ToSingle(ds.Tables[0].Rows[row]["box_width"]);
        }

        public int Count
        {
            get
            {
                return ds.Tables[0].Rows.Count;
            }
        }

    } // end FieldInfo

    


	// --------------------------------------------------
	// --------------------------------------------------
	// --------------------------------------------------
	// SummaryInfo Class
	// --------------------------------------------------
	// --------------------------------------------------
	// --------------------------------------------------
	/// <summary>
	/// Summary fields and calculations of a custom report.
	/// </summary>
    public class SummaryInfo
    {
        private string dbString;
        private string strReportName;
        private DataSet ds;

        public SummaryInfo(string ConnectionString, string ReportName)
        {
            dbString = ConnectionString;
            strReportName = ReportName;
        }

        /// <summary>
        /// Same sequence as FieldInfo.LoadInfo, but the calculation members read ds.Tables[1], so
        /// this procedure must return at least two result sets for them to work.
        /// </summary>
        public void LoadInfo()
        {

            System.Data.SqlClient.SqlDataAdapter myAdapter = new System.Data.SqlClient.SqlDataAdapter("", dbString);
            long FormID = GeneralInfo.GetReportsPrimaryKey(dbString, strReportName);


			myAdapter.SelectCommand.CommandType = CommandType.StoredProcedure;
            myAdapter.SelectCommand.CommandText = "CustomReports_Report_Summary";
            myAdapter.SelectCommand.Parameters.Add("@fid", FormID);



            ds = new DataSet();
            try
            {
                myAdapter.Fill(ds);
                myAdapter.Dispose();
            }
            catch (System.Data.SqlClient.SqlException err)
            {
                throw new ApplicationException(err.Message.ToString());
            }
        } // end LoadInfo

        public int Count
        {
            get
            {
                return ds.Tables[0].Rows.Count;
            }
        }

        public string FieldLabel(int row)
        {
            return ds.Tables[0].Rows[row]["fieldlabel"].ToString();
        }

        public string FieldDef(int row)
        {
            return ds.Tables[0].Rows[row]["realfield"].ToString();
        }

        /// <summary>
        /// Returns the live DataSet, not a copy, so any change the caller makes also shows through
        /// Count and the row accessors.
        /// </summary>
        public DataSet ReturnDataSet()
        {
            return ds;
        }


        // Grouping of STD fields
        public int Count_Calc
        {
            // Index 1 is the second result set; if the procedure returned only one, this throws
            // IndexOutOfRangeException.
            get { return ds.Tables[1].Rows.Count; }
        }

        public string CalculationName(int row)
        {
            return ds.Tables[1].Rows[row]["calc_name"].ToString();
        }

        public string CalculationDefinition(int row)
        {
            return ds.Tables[1].Rows[row]["calc_def"].ToString();
        }


    } // end SummaryInfo
}
