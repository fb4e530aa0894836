/*
 * Answers whether a record already exists for one of several EBis_Sections values. A constructor
 * stores the connection string, the section and the lookup values, trimming any text values.
 * DoesRecordExist then picks a stored procedure and parameter names for the section. For most
 * sections it calls DoesRecExist, which opens its own connection, binds the values by name and
 * type, reads a count from the first column, and returns true when that count is positive. The
 * Aircraft section instead calls Customers.Aircraft.DoesCustomerHaveAircraft.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using LanraRel.Customize.Fields;

namespace LanraRel.Records
{
/// <summary>
/// Pass in key fields to see if item exists.
/// </summary>
	public class DoesItemExist
	{
		private string dbString;
		private string strFieldValue;
		private string strFieldValue2;
		private long lngID;
		/// <summary>
		/// Selects which stored procedure and parameter layout DoesRecordExist uses.
		/// </summary>
		private EBis_Sections myEnum;
		private EBis_Sections myEnumInWhat;
		protected string glbLocNow = "";
		public DoesItemExist(string ConnectionString, EBis_Sections ForWhat, long CurrentID)
		{
			this.dbString = ConnectionString;

			this.myEnum = ForWhat;
			this.strFieldValue = "";
			this.strFieldValue2 = "";

			this.lngID = CurrentID;
		}
		public DoesItemExist(string ConnectionString, EBis_Sections ForWhat, string FieldValue, string FieldValue2)
		{
			this.dbString = ConnectionString;

			this.myEnum = ForWhat;
			// Trim means a null FieldValue or FieldValue2 throws a NullReferenceException here.
			// The trimmed text is what gets sent to the procedure.
			this.strFieldValue = FieldValue.Trim();
			this.strFieldValue2 = FieldValue2.Trim();
			this.lngID = 0;
		}
		public DoesItemExist(string ConnectionString, EBis_Sections ForWhat, string FieldValue, EBis_Sections InWhat)
		{
			this.dbString = ConnectionString;

			this.myEnum = ForWhat;
			this.myEnumInWhat = InWhat;
			this.strFieldValue = FieldValue.Trim();
			// The second value is whatever GetForWhat returns for InWhat. For the CustomFields
			// section it is sent as @name alongside @field_name.
			this.strFieldValue2 = CustomFields_GetForWhat.GetForWhat(InWhat);
			this.lngID = 0;
		}
		public DoesItemExist(string ConnectionString, EBis_Sections ForWhat, string FieldValue)
		{
			this.dbString = ConnectionString;

			this.myEnum = ForWhat;
			this.strFieldValue = FieldValue.Trim();
			this.strFieldValue2 = "";
			this.lngID = 0;
		}
		/// <summary>
		/// Returns T or F of Record IF EXISTS (meaning T means that this record exists, F means that it does not exist)
		/// </summary>
		public bool DoesRecordExist()
		{
			bool ret_val = false;
			// Each section maps to one stored procedure with at most two parameters. The first
			// parameter carries the first value and the second carries the second value. Sections
			// that are not listed, and the grouped ones at the end, leave the result false.
			switch (this.myEnum)
			{
				case (EBis_Sections.Company_MultipleCompany):
					ret_val = DoesRecExist("Company_MComp_IfExist", "newname", "string", 100, "main_comp", "string", 100);
					break;
				case (EBis_Sections.Company_MultipleLocation):
					ret_val = DoesRecExist("Company_Mloc_IfExist", "loc_name", "string", 50, "", "", 0);
					break;
				case (EBis_Sections.Customers):
					ret_val = DoesRecExist("Customers_IfExist", "name", "string", 50, "", "", 0);
					break;
				case (EBis_Sections.Customers_OTC):
					// cust_id is bound as a 50-character string, not as a bigint.
					ret_val = DoesRecExist("Customers_OTC_IsDistinct", "cust_id", "string", 50, "", "", 0);
					break;
				case (EBis_Sections.Customers_ExtraAddress):
					ret_val = DoesRecExist("Customers_AddShip_IfExist", "descrip", "string", 50, "fid", "bigint", 8);
					break;
                case (EBis_Sections.CustomFields):
					ret_val = DoesRecExist("CustomFields_DoesExist", "field_name", "string", 25, "name", "string", 25);
					break;
				case (EBis_Sections.CustomReports):
					ret_val = DoesRecExist("CustomReports_DoesExist", "report_name", "string", 25, "", "", 0);
					break;
				case(EBis_Sections.MasterParts):
					ret_val = DoesRecExist("MParts_IfExist", "part_number", "string", 50, "", "", 0);
					break;
				case(EBis_Sections.MasterVendors):
					ret_val = DoesRecExist("Vendors_IfExist", "vendor", "string", 100, "", "", 0);
					break;
				case(EBis_Sections.Options_County):
					// An empty second value selects the single-location procedure with only
					// @county. Otherwise, the second value is also sent as @loc_id.
					if(this.strFieldValue2 == "")
						ret_val = DoesRecExist("Options_County_DoesExist", "county", "string", 50, "", "", 0);
					else
						ret_val = DoesRecExist("Options_County_DoesExist_MLoc", "county", "string", 50, "loc_id", "string", 50);
					break;
				case(EBis_Sections.Users):
					ret_val = DoesRecExist("Users_IfExist", "username", "string", 50, "", "", 0);
					break;
				case(EBis_Sections.Aircraft):
					// Bypasses DoesRecExist. The second value must be numeric text, such as "15",
					// which becomes 15; otherwise Convert.ToInt64 throws, with no catch here.
					ret_val = Customers.Aircraft.DoesCustomerHaveAircraft(this.dbString, this.strFieldValue, Convert.ToInt64(this.strFieldValue2));
					break;

				case(EBis_Sections.Config_Currencies):
					ret_val = DoesRecExist("Options_Currency_IfExist", "currency_name", "string", 50, "", "", 0);
					break;
				case(EBis_Sections.WarrantyDB):
					ret_val = DoesRecExist("WO_Warranty_DoesExist", "name", "string", 50, "", "", 0);
					break;

				case(EBis_Sections.Rotables):
				case(EBis_Sections.CustomReports_MasterParts_General):
				case(EBis_Sections.CustomReports_MasterParts_Stock):
				case(EBis_Sections.CustomReports_MasterParts_History):
				case(EBis_Sections.Aircraft_Maintenance):
				case(EBis_Sections.CustomReports_Customers_General):
				case(EBis_Sections.CustomReports_Customers_Aircraft):
				case(EBis_Sections.CustomReports_Customers_OTC):
				case(EBis_Sections.CustomReports_Customers_Maintenance):
				case(EBis_Sections.CustomReports_OTC_Totals):
				case(EBis_Sections.CustomReports_PO_Totals):

					break;

	
			}
			return ret_val;
		}

		/// <summary>
		/// The empty type passed for an absent second field falls through to NVarChar. That result
		/// goes unused, because a second parameter is added only when its name is non-empty.
		/// </summary>
		private SqlDbType GetFieldType(string FieldType)
		{
			switch(FieldType)
			{
				case("string"):
					return SqlDbType.NVarChar;
				case("bigint"):
					return SqlDbType.BigInt;
				default:
					return SqlDbType.NVarChar;
			}
		}
		private bool DoesRecExist(string strSP, string fieldname, string fieldtype, int MaxLength, string fieldname2, string fieldtype2, int MaxLength2)
		{
			int i = 0;
			SqlDbType FldType = GetFieldType(fieldtype);
			SqlDbType FldType2 = GetFieldType(fieldtype2);

			SqlConnection myConnection = new SqlConnection(this.dbString);
			SqlCommand myCommand = new SqlCommand();

			try
			{
				myConnection.Open();
				myCommand.CommandType = CommandType.StoredProcedure;
				myCommand.CommandText = strSP;
				myCommand.Connection = myConnection;
				// For bigint the size is fixed at 8 and MaxLength is ignored, and the first value
				// goes through Convert.ToInt64, so non-numeric text fails here. The fourth
				// argument to Add sets the parameter's source column to the field name.
				if(FldType == SqlDbType.BigInt)
				{
					myCommand.Parameters.Add("@" + fieldname.ToString(), FldType, 8, fieldname);
					myCommand.Parameters["@" + fieldname].Value = Convert.ToInt64(this.strFieldValue);
				}
				else
				{
					myCommand.Parameters.Add("@" + fieldname.ToString(), FldType, MaxLength, fieldname);
					myCommand.Parameters["@" + fieldname].Value = this.strFieldValue.ToString();
				}
				// An empty second field name means the procedure takes only one parameter.
				if(fieldname2.Length > 0)
				{
					if(FldType2 == SqlDbType.BigInt)
					{
						myCommand.Parameters.Add("@" + fieldname2.ToString(), FldType2, 8, fieldname2);
						myCommand.Parameters["@" + fieldname2].Value = Convert.ToInt64(this.strFieldValue2);
					}
					else
					{
						myCommand.Parameters.Add("@" + fieldname2.ToString(), FldType2, MaxLength2, fieldname2);
						myCommand.Parameters["@" + fieldname2].Value = this.strFieldValue2.ToString();
					}
				}
			}

			catch 
			{
				// Any failure while opening the connection or building the parameters, including a
				// failed number conversion, is replaced by an ApplicationException with the
				// message "db666". The original exception is lost.
				throw new ApplicationException("db666");

			}


			// ExecuteReader runs outside both try blocks, so its errors reach the caller
			// unchanged.
			SqlDataReader dr = myCommand.ExecuteReader();

			try 
			{
				// The first column of the first row is read as the count. No row, a null, or a
				// value that is not an Int32 leaves i at 0, which counts as not existing.
				dr.Read();
				i = dr.GetInt32(0);
			} 
				
			catch {}
			bool ret_val = false;
			try 
			{
				dr.Close();
				myConnection.Close();
				myConnection.Dispose();
				// Any positive count means the record exists: a returned 2 gives true, while 0 or
				// a negative value gives false.
				if(i > 0) 
					ret_val = true;
				else
					ret_val = false;
			}
			catch {}
			return ret_val;
		}
	}
}
