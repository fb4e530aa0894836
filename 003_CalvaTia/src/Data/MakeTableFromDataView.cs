/*
 * Copies the rows visible through a DataView, in view order and after its filter, into a new
 * DataTable with the same column names and types, then marks those rows unchanged with
 * AcceptChanges.
 */
namespace CalvaTia.Data
{
	public class MakeTableFromDataView
	{
		public MakeTableFromDataView()
		{
		}

		public static System.Data.DataTable MakeTable(System.Data.DataView dv)
		{
			int i=0;

			System.Data.DataTable dtReturn=new System.Data.DataTable();
			for(i=0;i<dv.Table.Columns.Count;i++)
			{
				dtReturn.Columns.Add(dv.Table.Columns[i].ColumnName,dv.Table.Columns[i].DataType);
			}
			for(i=0;i<dv.Count;i++)
			{
				System.Data.DataRow drNew=dtReturn.NewRow();
				for(int j=0;j<dv.Table.Columns.Count;j++)
				{
					drNew[j]=dv[i][j];
				}
				dtReturn.Rows.Add(drNew);
			}
			dtReturn.AcceptChanges();
			return dtReturn;
		}
	}
}
