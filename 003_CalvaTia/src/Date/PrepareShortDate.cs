/*
 * Reformats a date string that parses into a zero-padded string joined with slashes. The field
 * order follows the first letter of the current culture's short date pattern: month first, day
 * first, or otherwise year first. Input that does not parse is returned unchanged.
 */
using System;
using System.Globalization;
using CalvaTia.Text;

namespace CalvaTia.Date
{
	public class PrepareShortDate
	{
		public PrepareShortDate()
		{
		}

		///+doesn't fail+
		public static string Prep(string Date1)
		{
			string Return="";
			try
			{
				int m=0;
				int d=0;
				int y=0;

				DateTime dt=DateTime.Parse(Date1);
				m=dt.Month;
				d=dt.Day;
				y=dt.Year;

				// Only the first letter of the lowercased pattern sets the order. Input 2024-03-05
				// becomes 03/05/2024 under M/d/yyyy and 05/03/2024 under dd.MM.yyyy, and the
				// separator is always a slash whatever the culture uses.
				string PatternToUse=CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern.ToLower();
				if(TextFuncs.Left(PatternToUse,1)=="m")
				{
					if(m<10)
					{
						Return="0"+m.ToString();
					}
					else
					{
						Return=m.ToString();
					}
					if(d<10)
					{
						Return=Return+"/0"+d.ToString();
					}
					else
					{
						Return=Return+"/"+d.ToString();
					}
					if(y<100)
					{
						Return=Return+"/20"+y.ToString();
					}
					else
					{
						Return=Return+"/"+y.ToString();
					}

				}
				else if(TextFuncs.Left(PatternToUse,1)=="d")
				{
					if(d<10)
					{
						Return="0"+d.ToString();
					}
					else
					{
						Return=d.ToString();
					}
					if(m<10)
					{
						Return=Return+"/0"+m.ToString();
					}
					else
					{
						Return=Return+"/"+m.ToString();
					}
					if(y<100)
					{
						Return=Return+"/20"+y.ToString();
					}
					else
					{
						Return=Return+"/"+y.ToString();
					}

				}
				else //y
				{
					if(y<100)
					{
						Return="20"+y.ToString();
					}
					else
					{
						Return=y.ToString();
					}
					if(m<10)
					{
						Return=Return+"/0"+m.ToString();
					}
					else
					{
						Return=Return+"/"+m.ToString();
					}
					if(d<10)
					{
						Return=Return+"/0"+d.ToString();
					}
					else
					{
						Return=Return+"/"+d.ToString();
					}
				}
				return Return;
			}
			catch(Exception)
			{
				// Any parse failure returns the caller's own string, so a caller cannot tell from
				// the result whether it was reformatted.
				return Date1;
			}
		}
	}
}
