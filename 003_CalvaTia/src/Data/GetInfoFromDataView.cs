namespace CalvaTia.Data
{
	public class GetInfoFromDataView
	{
		public GetInfoFromDataView()
		{
		}

		///Gets the value of a column in a row of the view as text
		public static string GetFieldValue(System.Data.DataView dv, int row, string columnname)
		{
			return dv[row][columnname].ToString();
		}
	}
}
