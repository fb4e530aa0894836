/*
 * Turns an ArrayList into a one-column DataTable named col1, with one row per element holding its
 * ToString() text, in list order.
 */
using System;

namespace CalvaTia.Data
{
	public class MakeTableFromArrayList
	{
		public MakeTableFromArrayList()
		{
		}

		public static System.Data.DataTable MakeTable(System.Collections.ArrayList list)
		{
			System.Data.DataTable dt=new System.Data.DataTable();
			dt.Columns.Add("col1",System.Type.GetType("System.String"));

			for(int i=0;i<list.Count;i++)
			{
				System.Data.DataRow dr=dt.NewRow();
				dr[0]=list[i].ToString();
				dt.Rows.Add(dr);
			}
			return dt;
		}
	}
}
