using System;
using System.Globalization;

namespace CalvaTia.ValidValues
{
	/// <summary>
	/// True where Convert.ToDouble would take the value, so a caller can convert it after the check.
	/// </summary>
	public class IsValueNumeric
	{
		public static bool IsValNumeric(object value)
		{
			if(value == null || value == DBNull.Value)
				return false;
			double d;
			return double.TryParse(Convert.ToString(value), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out d);
		}
	}

	/// <summary>
	/// True where Convert.ToDateTime would take the value.
	/// </summary>
	public class IsValueDate
	{
		public static bool IsValDate(object value)
		{
			if(value == null || value == DBNull.Value)
				return false;
			DateTime d;
			return DateTime.TryParse(Convert.ToString(value), CultureInfo.CurrentCulture, DateTimeStyles.None, out d);
		}
	}
}
