using System;
using CalvaTia.Text;

namespace CalvaTia.ValidValues
{
	/// <summary>
	/// TextFuncs.IsNumeric for any value; null and DBNull are not numeric.
	/// </summary>
	public class IsValueNumeric
	{
		public static bool IsValNumeric(object value)
		{
			return value != null && value != DBNull.Value && TextFuncs.IsNumeric(Convert.ToString(value));
		}
	}

	/// <summary>
	/// TextFuncs.IsDate for any value; null and DBNull are not dates.
	/// </summary>
	public class IsValueDate
	{
		public static bool IsValDate(object value)
		{
			return value != null && value != DBNull.Value && TextFuncs.IsDate(Convert.ToString(value));
		}
	}
}
