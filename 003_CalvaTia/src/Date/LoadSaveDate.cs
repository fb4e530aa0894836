using System;
using CalvaTia.Text;

namespace CalvaTia.Date
{
	public class LoadSaveDate
	{
		public LoadSaveDate()
		{
		}

		///Same as ShortDate function...+doesn't fail+
		public static void SetDate(System.Data.DataRow dr, string colname, string datevalue)
		{
			if(TextFuncs.IsDate(datevalue))
			{
				if(datevalue.IndexOf("/0001")==-1)
				{
					dr[colname]=datevalue;
				}
				else
				{
					dr[colname]=System.DBNull.Value;
				}
			}
			else
			{
				dr[colname]=System.DBNull.Value;
			}
		}

		/// Gets the information as a shortdate. Acts strange if text is entered
		/// and for some reason puts a 12:00:00 at the end , so we'll do that first
		///+doesn't fail+
		public static string GetDate(System.Data.DataRow dr, string colname)
		{
			try
			{
				string m=dr[colname].ToString();
				string format=System.Globalization.DateTimeFormatInfo.CurrentInfo.ShortDatePattern.ToString();
				if(m=="1/1/1900 12:00:00 AM")
					return "";
				else
					return System.DateTime.Parse(m).ToString(format);
			}
			catch(System.FormatException)
			{
				return "";
			}
			catch(Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Format system date to a short date for outputting to a datagrid and stuff
		/// </summary>
		public static string Format_ShortDate(string val)
		{
			try
			{
				System.DateTime Dt=System.DateTime.Parse(val.ToString());
				return Dt.ToShortDateString();
			}
			catch(Exception)
			{
				return "";
			}
		}

	}
}
