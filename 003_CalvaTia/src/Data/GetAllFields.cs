using System;

namespace CalvaTia.Data
{
	public class GetAllFields
	{
		public GetAllFields()
		{
		}

		///Exceptions are null "" by default
		public static string GetFields(string ConnectionString, string TableName, string Prefix, string Exception1, string Exception2, string Exception3, string Exception4, string Exception5)
		{
			string Return="";
			string RealPrefix="";
			if(Prefix!="")
			{
				RealPrefix=Prefix+".";
			}

			System.Data.SqlClient.SqlDataAdapter da=new System.Data.SqlClient.SqlDataAdapter("",ConnectionString);
			da.SelectCommand.CommandText="SELECT * FROM "+TableName;
			da.SelectCommand.CommandType=System.Data.CommandType.Text;
			System.Data.DataSet ds=new System.Data.DataSet();
			da.FillSchema(ds,System.Data.SchemaType.Source);

			if(ds.Tables.Count==0)
			{
				return "";
			}

			for(int i=0;i<ds.Tables[0].Columns.Count;i++)
			{
				if(ds.Tables[0].Columns[i].ColumnName.ToLower()!=Exception1.ToLower() 
					&& ds.Tables[0].Columns[i].ColumnName.ToLower()!=Exception2.ToLower()
					&& ds.Tables[0].Columns[i].ColumnName.ToLower()!=Exception3.ToLower()
					&& ds.Tables[0].Columns[i].ColumnName.ToLower()!=Exception4.ToLower()
					&& ds.Tables[0].Columns[i].ColumnName.ToLower()!=Exception5.ToLower())
				{
					if(Return=="")
					{
						Return=RealPrefix+ds.Tables[0].Columns[i].ColumnName;
					}
					else
					{
						Return=Return+", "+RealPrefix+ds.Tables[0].Columns[i].ColumnName;
					}
				}
			}
			return Return;
		}
	}
}
