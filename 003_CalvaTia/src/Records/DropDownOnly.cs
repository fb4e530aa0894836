/*
 * Loads dropdown data from a stored procedure, with an optional parameter command, as soon as it
 * is constructed. It passes each dropdown selection from the base class on to subscribers of
 * DropDown_LoadRecord.
 */
namespace CalvaTia.Records
{
	public class DropDownOnly :  CalvaTia.Records.BaseRecord
	{
		private GeneralDelegate_String			dropDownLoadRecord	= null;

		/// <summary>
		/// The event's add and remove go to a private delegate, so DropDownOnly_Goto_FromDropDown
		/// can invoke it directly.
		/// </summary>
		public event GeneralDelegate_String	DropDown_LoadRecord
		{
			add		{	this.dropDownLoadRecord += value;	}
			remove	{	this.dropDownLoadRecord -= value;	}
		}

		System.Data.SqlClient.SqlCommand cmdT					= null;

		private string							sp				= "";
		


		public DropDownOnly(string ConnectionString, string DropDown_StoredProcedure, string FieldName)
		{
			this.Set_ConnectionString(ConnectionString);
			this.Goto_FromDropDown			+= new GeneralDelegate_String(DropDownOnly_Goto_FromDropDown);

			this.sp							= DropDown_StoredProcedure;
			this.DropDown_FieldName			= FieldName;

			this.LoadInfo();
		}

		public DropDownOnly(string ConnectionString, string DropDown_StoredProcedure, System.Data.SqlClient.SqlCommand c, string FieldName)
		{
			this.Set_ConnectionString(ConnectionString);
			this.Goto_FromDropDown			+= new GeneralDelegate_String(DropDownOnly_Goto_FromDropDown);

			this.sp							= DropDown_StoredProcedure;
			this.DropDown_FieldName			= FieldName;
			// cmdT must be set before LoadInfo, because LoadInfo passes it to LoadDropDownInfo;
			// the first constructor leaves it null.
			this.cmdT						= c;

			this.LoadInfo();
		}

		private void LoadInfo()
		{
			this.LoadDropDownInfo(this.sp, this.cmdT);
		}

		private void DropDownOnly_Goto_FromDropDown(string val)
		{
			// A selection with no subscriber is ignored.
			if(this.dropDownLoadRecord != null)
				this.dropDownLoadRecord(val);
		}
	}
}
