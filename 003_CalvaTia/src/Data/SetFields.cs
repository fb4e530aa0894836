/*
 * Sets DataRow columns to type-based defaults. SetAllBooleans sets every Boolean column to one
 * chosen value. SetFieldsBlank gives strings "", the listed numeric types 0, DateTime DBNull and
 * Boolean false, and can skip columns named in an exception list. Columns of any other type keep
 * their values.
 */
using System;
using CalvaTia.Date;
using CalvaTia.Text;

namespace CalvaTia.Data
{
	public class SetFields
	{
		public SetFields()
		{
		}

		///Makes all boolean fields in a DataRow true or false
		public static void SetAllBooleans(System.Data.DataRow r, bool MakeBooleansTrue)
		{
			for(int i=0;i<=r.Table.Columns.Count-1;i++)
			{
				if(r.Table.Columns[i].DataType.ToString()=="System.Boolean")
				{
					if(!MakeBooleansTrue)
						r[i]=false;
					else
						r[i]=true;
				}
			}
		}

		///<summary>helper function</summary>
		private static bool IsInList(string ColumnName, string[] ExceptionList)
		{
			bool Return=false;
			for(int i=0;i<ExceptionList.Length && !Return;i++)
			{
				// Matching ignores case and stops at the first hit, and an empty list excludes no
				// column.
				if(ColumnName.ToLower()==ExceptionList[i].ToLower()) Return=true;
			}
			return Return;
		}

		///Sets to blank all rows in DataRow, except ones in Exception List
		///+doesn't fail+
		public static void SetFieldsBlank(System.Data.DataRow r, string[] ExceptionList)
		{				
			for(int i=0;i<r.Table.Columns.Count;i++)
			{
				if(!IsInList(r.Table.Columns[i].ColumnName,ExceptionList))
				{
					// Uses the same type mapping as CopyDataTable_Row.MakeActualColumnBlank with
					// booleans set to false, so types not listed, such as Decimal, are left as
					// they are.
					switch(r.Table.Columns[i].DataType.ToString())
					{
						case"System.String":r[i]="";break;
						case "System.Double":
						case "System.Float":
						case "System.Single":
						case "System.Int16":
						case "System.Int32":
						case "System.Int64":
							r[i]=0;break;
						case "System.DateTime":
							r[i]=System.DBNull.Value;break;
						case "System.Boolean":
							r[i]=false;break;
					}
				}
			}
		}

		///Sets to blank all rows in this DataRow
		public static void SetFieldsBlank(System.Data.DataRow r)
		{
			for(int i=0;i<r.Table.Columns.Count;i++)
			{
				switch(r.Table.Columns[i].DataType.ToString())
				{
					case"System.String":r[i]="";break;
					case "System.Double":
					case "System.Float":
					case "System.Single":
					case "System.Int16":
					case "System.Int32":
					case "System.Int64":
						r[i]=0;break;
					case "System.DateTime":
						r[i]=System.DBNull.Value;break;
					case "System.Boolean":
						r[i]=false;break;
				}
			}
		}
	}
}
