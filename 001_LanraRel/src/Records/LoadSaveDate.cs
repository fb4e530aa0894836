using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using CalvaTia.ValidValues;

namespace LanraRel.Records
{
	/// <summary>
	/// Summary description for LoadSaveDate.
	/// </summary>
	public class LoadSaveDate
	{
		public LoadSaveDate()
		{
		}


		#region Insert or Update LoadSaveDate data in a DataSet

		// SetDate- used for inserting or updating
		public static void SetDate(DataSet ds, int row, int col, string datevalue)
		{
			// The column is looked up by position in the first table and then handled by name.
			string colname = ds.Tables[0].Columns[col].ColumnName.ToString();

			SetDate(ds, row, colname, datevalue);
		}
        // SetDate- used for inserting or updating
        public static void SetDate(DataSet ds, int row, string colname, string datevalue)
        {
            // Text that fails IsValDate is stored as null, so the column is always set on every
            // call.
            if (IsValueDate.IsValDate(datevalue))
            {
                try
                {
                    // need to check for dates before 1753 or 0001 
                    // SQL Server 2000 can only deal with dates from 1/1/1753 and later

                    if (DateTime.Parse(datevalue).Year < 1753)
                    {
                        ds.Tables[0].Rows[row][colname] = System.DBNull.Value;
                    }
                    else if (datevalue.IndexOf("/0001") == -1)	// but not 0001
                    {
                        ds.Tables[0].Rows[row][colname] = datevalue;
                    }
                    else
                    {
                        ds.Tables[0].Rows[row][colname] =
                        System.DBNull.Value;
                    }
                }
                catch (Exception)
                {
                    ds.Tables[0].Rows[row][colname] =
                        System.DBNull.Value;
                }
            }
            else
            {
                ds.Tables[0].Rows[row][colname] =
                    System.DBNull.Value;
            }


        }


		#endregion


		#region Get LoadSaveDate values from a DataRow

		public static string GetDate(DataSet ds, int row, string colname)
		{
			return GetDate(ds.Tables[0].Rows[row], colname);
		}

		public static string GetDate(DataTable dt, int row, string colname)
		{
			return GetDate(dt.Rows[row], colname);
		}

		public static string GetDate(DataRow dr, string colname)
		{
			// Any failure, including a missing column or a null or unparsable value, yields an
			// empty string instead of an exception.
			try
			{
				string val = dr[colname].ToString();
				string oldFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString();

                // A stored 1/1/1900 midnight is treated as no date and shown blank; the check
                // compares the text produced under the current culture, so it only matches where
                // ToString gives this exact form.
                if (val == "1/1/1900 12:00:00 AM")
                {
                    return "";
                }
                else
                {
                    // The stored value is reparsed and shown in the current culture's short date
                    // pattern, dropping the time part.
                    return DateTime.Parse(val).ToString(oldFormat);
                }
                
                
			}
			catch (FormatException)
			{
				return "";
			}
			catch
			{
				return "";
			}

		}

		/// <summary>
		/// Returns an empty string for unparsable input; a null val also ends up here.
		/// </summary>
		public static string Format_ShortDate(string val)
		{
			try
			{
				DateTime dt = DateTime.Parse(val.ToString());
				return dt.ToShortDateString();
			}
			catch (Exception)
			{
				return "";
			}
		}
        
        public static string GetTime(DataRow dr, string colname)
        {
            try
            {
                // https://msdn.microsoft.com/en-us/library/8kb3ddd4(v=vs.110).aspx
                // https://msdn.microsoft.com/en-us/library/dwhawy9k(v=vs.110).aspx
                // Custom date and time format strings
                // https://msdn.microsoft.com/en-us/library/8kb3ddd4(v=vs.110).aspx


                string val = dr[colname].ToString();
                // Same rules as GetDate, but shows only the time in the culture's short time
                // pattern.
                string oldFormat = System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortTimePattern.ToString();
                // https://msdn.microsoft.com/en-us/library/dx3xsxdk(v=vs.110).aspx

                if (val == "1/1/1900 12:00:00 AM")
                {
                    return "";
                }
                else
                {
                    return DateTime.Parse(val).ToString(oldFormat);
                }
            }
            catch (FormatException)
            {
                return "";
            }
            catch
            {
                return "";
            }
        }
        
		#endregion


	}//End-class

} //End-namespace
