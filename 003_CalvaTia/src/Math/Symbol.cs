using System;

namespace CalvaTia.Math
{
	#region SYMBOL class
	/// <summary>
	/// Symbol is a single symbol, which consists of a name, a value, and a type.
	/// </summary>
	public struct Symbol
	{ 
		public string m_name;
		public double m_value;
		public System.Type m_type;

		//-------------------------------------------------------------
		//
		// ToString
		//
		//-------------------------------------------------------------
		public override string ToString()
		{
			return m_name;
		}
	}
	#endregion
}
