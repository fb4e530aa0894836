using System;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Records;

namespace LanraRel.Records.Fuel
{
	/// <summary>
	/// Base Class Library for all classes relating to non-header items.
	/// An item is anything that isn't a deleted item... so:
	/// a product
	/// a mpart
	/// a fee
	/// service
	/// credit
	/// labor
	/// truck
	/// </summary>
	/// <remarks>
	/// This class library was created in order to provide generic item handling functions in one place so that
	/// the table structure could be changed easier and not break any of the bank record modules.
	/// </remarks>
	public class Items: CalvaTia.Records.BaseRecord
	{
		private long user_id;
		string temp_forNew_1 = "";

		string strLocID = "";



		public event GeneralDelegate After_Save_OBJ;
		public event GeneralDelegate Updated_Record_OBJ;
		public event GeneralDelegate After_AnyTypeOfUpdate_OBJ;
		public event GeneralDelegate After_AnyTypeOfUpdate_ImportantField_OBJ;
		public event GeneralDelegate After_Delete_OBJ;
		public event GeneralDelegate_Int Deleted_Record_OBJ;
		public event GeneralDelegate_Int MarkedItemInactive;

		bool bSec_View;
		bool bSec_Move;
		bool bSec_BatchUpdate;
		bool bSec_DirectUpdateQtys;
		bool bSec_EditCosts;

		public Items(string ConnectionString, string UserName, string LocationID)
		{
			//Pass the connectionstring from the superior procedure to the base record...
			//This does all of the handling since that part doesn't cahnge much at all.
			Set_ConnectionString(ConnectionString);
			strLocID = LocationID;

			//Pass the username from the tabpage to BaseRecord
			Set_UserName(UserName);

			//Set up our userID
			user_id = LanraRel.Config.Users.GetID(ConnectionString, UserName);

			//returns an array:
			/*
			 * return:
			 * 1. Security SuperUser
			 * 2. Security Admin
			 * 3. Show Security (only avail if 1|2 above)
			 * 4. Can CRUD ViewPart
			 * 5. Can CRUD Move
			 * 6. Can CRUD BatchUpt
			 * 7. Can DirectQtyUpd
			 * 8. Can EntCost
			*/
			bool[] tempsecArray; //Put it into the array so we have one reference point...
			tempsecArray = Security_Get_Info(ConnectionString, "Users", "username", UserName,"fuel_setup_create","fuel_setup_edit",
                "fuel_setup_delete","fuel_setup_view","fuel_move", "fuel_batchretailupdate", "fuel_directupdateqtys", "fuel_entercosts");
			// The first three flags go to the base record as its general security settings.
			// Positions 3 to 7 are field-level rights kept by this class, so the argument order
			// above must match these indexes.
			Security_Set_Vars(tempsecArray[0],tempsecArray[1],tempsecArray[2]);
			//field level
			bSec_View = tempsecArray[3];
			bSec_Move = tempsecArray[4];
			bSec_BatchUpdate = tempsecArray[5];
			bSec_DirectUpdateQtys = tempsecArray[6];
			bSec_EditCosts = tempsecArray[7];

			// Navigation runs over Fuel_Items ordered by the name column. Event_Loaded_Record
			// keeps nav_CurrentFieldValue1 in step with the loaded record's name.
			Set_ForNavigation("Fuel_Items","name",NavigationFieldType.String);
			Navigate_ToRecord += new GeneralDelegate_Int(Event_Navigate_ToRecord);


			//Set up the AddColumnName_Important funciton... Add the important fields...
			AddColumnName_Important("id");
			AddColumnName_Important("name");
			AddColumnName_Important("descrip");
			// Update and delete are routed to this class's own Save and Delete. The Override flags
			// stop the base record from running its own versions.
			Do_External_Update += new GeneralDelegate(Save);
			Override_Update = true;
			Do_External_Delete += new GeneralDelegate(Delete);
			Override_Delete = true;

			Loaded_Record += new GeneralDelegate(Event_Loaded_Record);
			Reload_Record += new GeneralDelegate(Reload);
			Before_Save += new GeneralDelegate(Event_Before_Save);
			After_AnyTypeOfUpdate_ImportantField += new GeneralDelegate(Event_After_AnyTypeOfUpdate_ImportantField);
			After_AnyTypeOfUpdate += new GeneralDelegate(Event_After_AnyTypeOfUpdate);
			// The truck and tank links are excluded from automatic setting because Save handles
			// them itself. There, a 0 value has to become NULL.
			AddColumnName_NoAutoSet("fid_truck");
			AddColumnName_NoAutoSet("fid_tank");
		}



		/// <summary>
		/// Returns the number of records loaded
		/// Override for Items since Fuel_Items001 and Fuel_Items004
		/// return TOP 1 values, thus this would otherwise return "1"
		/// </summary>
		/// <returns>int number of loaded records</returns>
		public int Navigation_GetNumberOfLoadedRecords()
		{
			string sqlnow = this.Get_ForNavigation_FinalSQLStatement(1);
			string sqltxt = sqlnow;
			// When the navigation SQL starts with "TOP 1 id", it is rewritten into a count. For
			// example, "SELECT TOP 1 id FROM Fuel_Items WHERE ... ORDER BY id ASC" becomes "SELECT
			// count(id) FROM Fuel_Items WHERE ...". Without this, the query returns at most one
			// row.
			if (sqlnow.IndexOf("TOP 1 id") !=-1)
			{
				// The +1 also skips the single character that follows "TOP 1 id", which is
				// normally the separating space. The text after that is kept unchanged.
				sqltxt = sqlnow.Substring(0,sqlnow.IndexOf("TOP 1 id")) + "count(id) " + 
					sqlnow.Substring(sqlnow.IndexOf("TOP 1 id")+"TOP 1 id".Length+1);
				// A bare aggregate has to lose its ORDER BY clause. This only matches the exact
				// text " ORDER BY id ASC", so any other ordering is left in place.
				sqltxt = sqltxt.Replace(" ORDER BY id ASC","");
				sqlnow = sqltxt;
			}
			
			return CalvaTia.Data.AccessSP.Manual_Query_Int(Get_ConnectionString,sqlnow,(SqlCommand)null);
		}




		#region Subs/Functions
		//***********Subs And Functions**************

		public long Get_UserID
		{
			get
			{
				return user_id;
			}
		}
		//Security...
		public bool Security_CanView
		{
			get
			{
				return bSec_View;
			}
		}
		public bool Security_CanMoveFuel
		{
			get
			{
				return bSec_Move;
			}
		}
		public bool Security_CanBatchUpdateRetails
		{
			get
			{
				return bSec_BatchUpdate;
			}
		}
		public bool Security_CanDirectlyUpdateQtys
		{
			get
			{
				return bSec_DirectUpdateQtys;
			}
		}
		public bool Security_CanEditCosts
		{
			get
			{
				return bSec_EditCosts;
			}
		}




		private void Event_Before_Save()
		{
			Set_LastModifiedInfo(user_id);
		}
		private void Event_After_AnyTypeOfUpdate_ImportantField()
		{
			if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
				After_AnyTypeOfUpdate_ImportantField_OBJ();
		}
		private void Event_After_AnyTypeOfUpdate()
		{
			if (After_AnyTypeOfUpdate_OBJ != null)
				After_AnyTypeOfUpdate_OBJ();
		}
		private void Event_Loaded_Record()
		{
			// The current id and name are copied into the navigation state after every load,
			// including loads done through navigation.
			Loaded_ID = this.PrimaryKey;
			nav_CurrentFieldValue1 = this.Name;
		}
		private void Event_Navigate_ToRecord(int val)
		{
			//fires when someone uses the BaseRecord's navigation function.
			Load(val);
		}


		public void AddNew(string Name)
		{
			// The rights check comes first, so no row is inserted for a user without add access.
			if (base.Security_CanAdd == false)
			{
				throw(new System.ApplicationException("garnodor:This user account does not have access to add an item."));
			}
			// The requested name is kept on the instance.
			temp_forNew_1 = Name;

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@descrip",System.Data.SqlDbType.VarChar,255);
			cmd.Parameters.Add("@type",System.Data.SqlDbType.Int,4);
			cmd.Parameters.Add("@retail",System.Data.SqlDbType.Float,8);
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);


			cmd.Parameters["@name"].Value = Name;
			cmd.Parameters["@descrip"].Value = "";
			// A new item always starts as type 12, which the comment marks as fuel. It also starts
			// with an empty description and a retail of 0, under this instance's location.
			cmd.Parameters["@type"].Value = 12; //This is 12 for fuel
			cmd.Parameters["@retail"].Value = 0;
			cmd.Parameters["@loc_id"].Value = strLocID;

			int val = CalvaTia.Data.AccessSP.NonQuery_ReturnIdentityINT(this.Get_ConnectionString,"Fuel_Items001",cmd);

			//IMPORTANT!!! --> THIS REINITS THE CMD USED...
			cmd.Dispose();
			cmd = null;

			// A zero or negative identity means no row was created. In that case nothing is loaded
			// and Loaded_ID keeps its old value.
			if (val > 0)
			{
				Loaded_ID = val;
				//Load the Item
				Load(val);
			}
		}
		public void Load(int ID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@id"].Value = ID;

			//returns data into a blank cmd so we can use it for saves
			this.Actual_LoadInfo(true,"Fuel_Items004",cmd,false);
		}
		public void Reload()
		{
			// A Loaded_ID of 0 means nothing has been loaded yet, so the reload is skipped.
			if (this.Loaded_ID != 0)
			{
				Load(this.Loaded_ID);
			}
		}
		public void Save()
		{
			try
			{
				if (this.Get_IsDirty)
				{
				
					//Check for after_modify fields...
					bool changedimportant = this.CheckImportantFields_HasAnyChanged();

					//IMPORTANT!!! --> THIS RESETS THE CMD USED...
					SqlCommand cmd = new SqlCommand();
					cmd.Parameters.Add("@id",System.Data.SqlDbType.Int,4);
					cmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar,50);
					cmd.Parameters.Add("@descrip",System.Data.SqlDbType.VarChar,255);
					cmd.Parameters.Add("@type",System.Data.SqlDbType.Int,4);
					cmd.Parameters.Add("@retail",System.Data.SqlDbType.Float,8);
					cmd.Parameters.Add("@cost",System.Data.SqlDbType.Float,8);
					cmd.Parameters.Add("@unit",System.Data.SqlDbType.VarChar,4);
					cmd.Parameters.Add("@taxable",System.Data.SqlDbType.Bit,1);
					cmd.Parameters.Add("@inactive",System.Data.SqlDbType.Bit,1);
					cmd.Parameters.Add("@is_defuel",System.Data.SqlDbType.Bit,1);
					cmd.Parameters.Add("@fid_truck",System.Data.SqlDbType.Int,4);
					cmd.Parameters.Add("@fid_tank",System.Data.SqlDbType.Int,4);
					cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
					cmd.Parameters.Add("@grouping",System.Data.SqlDbType.VarChar,20);
					cmd.Parameters.Add("@defuel_fee",System.Data.SqlDbType.Float,8);
					cmd.Parameters.Add("@qb_item",System.Data.SqlDbType.VarChar,50);
					cmd.Parameters.Add("@qb_tax",System.Data.SqlDbType.VarChar,50);


					//Set up the CMD parameters dynamically... to fit any changes to our table's columns...
					DataRow curRow = dt.Rows[0];
					string val = "";
					//update cmd with info from record...
					cmd.Parameters["@id"].Value = curRow["id"];
					cmd.Parameters["@name"].Value = curRow["name"];
					cmd.Parameters["@descrip"].Value = curRow["descrip"];
					cmd.Parameters["@type"].Value = curRow["type"];
					cmd.Parameters["@retail"].Value = curRow["retail"];
					cmd.Parameters["@cost"].Value = curRow["cost"];
					cmd.Parameters["@unit"].Value = curRow["unit"];
					cmd.Parameters["@taxable"].Value = curRow["taxable"];
					cmd.Parameters["@inactive"].Value = curRow["inactive"];
					cmd.Parameters["@is_defuel"].Value = curRow["is_defuel"];
					cmd.Parameters["@loc_id"].Value = curRow["loc_id"];
					cmd.Parameters["@defuel_fee"].Value = curRow["defuel_fee"];
					cmd.Parameters["@grouping"].Value = curRow["grouping"];
					cmd.Parameters["@qb_item"].Value = curRow["qb_item"];
					cmd.Parameters["@qb_tax"].Value = curRow["qb_tax"];

					
					//Now these next items: fid_truck, fid_tank, can be null:
					val = curRow["fid_truck"].ToString();
					// A truck id of 0 means "no truck" and is sent as SQL NULL. This matches the
					// ID_Truck setter, which stores null for 0. A value that is already DBNull
					// gives "" from ToString, so it goes through the else branch and stays DBNull.
					if (val == "0")
					{
						cmd.Parameters["@fid_truck"].Value = System.DBNull.Value;
					}
					else
					{
						cmd.Parameters["@fid_truck"].Value = curRow["fid_truck"];
					}
					val = curRow["fid_tank"].ToString();
					// The same 0-means-no-link rule applies to the tank. It matches the ID_Tank
					// setter.
					if (val == "0")
					{
						cmd.Parameters["@fid_tank"].Value = System.DBNull.Value;
					}
					else
					{
						cmd.Parameters["@fid_tank"].Value = curRow["fid_tank"];
					}
				
					//return should be 1
					int val2 = 0;

					//Do your cmd Type
					//*****************You should only have to update this cmd type....*************************
					SqlConnection settingcon = new SqlConnection(this.Get_ConnectionString);
					settingcon.Open();
				
					//Provide connection and CommandType for saving...
					cmd.Connection = settingcon;
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.CommandText = "Fuel_Items002";
				
					//do your stuff.
					//********************************************************************************************

					val2 = cmd.ExecuteNonQuery();

					settingcon.Close();
					settingcon.Dispose();
					settingcon = null;
					cmd.Dispose();
					cmd = null;


					// The events fire only when the procedure reports at least one affected row.
					// An important-field change raises its extra event only in that same case.
					if (val2 > 0)
					{
						//Raise Event
						if (After_Save_OBJ != null)
							After_Save_OBJ();
						//Raise Event
						if (Updated_Record_OBJ != null)
							Updated_Record_OBJ();
					
						//Raise Event
						this.Event_After_AnyTypeOfUpdate();

						if (changedimportant == true)
						{
							if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
								After_AnyTypeOfUpdate_ImportantField_OBJ();
						}
					}

					//Set dataset to match changes
					dt.AcceptChanges();
					//sets changedflag back to false.
					Set_IsDirty(false);
				}
			}
			catch(System.Exception cste)
			{
				//Send error back through to the caller
				throw(new System.ApplicationException(cste.Message,cste.InnerException));
			}
			
		}
		public void Delete()
		{
			if (base.Security_CanDelete == false)
			{
				throw(new System.ApplicationException("sec101"));
			}
			//Make sure we have a loaded record...
			//ArgumentNullExceptions have been integrated into the class module for you already
			int myid = PrimaryKey;
			int val = 0;
			
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@id"].Value = myid;
			
			val = CalvaTia.Data.AccessSP.Int_SP(this.Get_ConnectionString,"Fuel_Items003",cmd);
			cmd.Dispose();
			cmd = null;

			// A return of -1 means the item was marked inactive instead of removed, so the row
			// stays loaded. A return of 1 means a real delete, so the local row is dropped. Any
			// other value leaves the data untouched.
			if (val == -1)
			{
				//Mark as Inactive, raise event...
				if (MarkedItemInactive != null)
					MarkedItemInactive(myid);
			}
			else if (val == 1)
			{
				//Delete; clear the dataset...
				dt.Rows.Clear();
				dt.AcceptChanges();
			}

			//Raise Event
			if (After_Delete_OBJ != null)
				After_Delete_OBJ();

			if (Deleted_Record_OBJ != null)
					Deleted_Record_OBJ(myid);
			
			//Raise Event
			this.Event_After_AnyTypeOfUpdate();
			// A delete always counts as an important-field change, with no comparison made.
			if (After_AnyTypeOfUpdate_ImportantField_OBJ != null)
				After_AnyTypeOfUpdate_ImportantField_OBJ();
			//Set dataset to match changes
			//dataset is cleared... no need for recordset to resend data...
			//sets changedflag back to false.
			Set_IsDirty(false);
		}

		#endregion


		#region Public Properties
		public int PrimaryKey
		{
			
			//Get values of the record
			get
			{
				return (System.Convert.ToInt32(base.Int_Read("id")));			//id, primary key
			}
		}
		public string Location_ID
		{
			get
			{
				return (base.String_Read("loc_id"));							//location id
			}
		}
		public string Name
		{
			get
			{
				return (base.String_Read("name"));
			}
			set
			{
				//Set value of record
				try
				{
					// The length limit given here matches the @name VarChar(50) parameter used by
					// AddNew and Save.
					base.String_Write("name",value,50);
				}
				catch (System.Exception pe)
				{
					//Custom ErrorHanding here...
					//Or just send along to the below interface...
					throw(new System.ApplicationException(pe.Message,pe.InnerException));
				}
			}
		}
		public string Description
		{
			get
			{
				return (base.String_Read("descrip"));
			}
			set
			{
				//Set value of record
				try
				{
					// The length limit given here matches the @descrip VarChar(255) parameter used
					// by Save.
					base.String_Write("descrip",value,255);
				}
				catch (System.Exception pe)
				{
					//Custom ErrorHanding here...
					//Or just send along to the below interface...
					throw(new System.ApplicationException(pe.Message,pe.InnerException));
				}
			}
		}
		public string Grouping
		{
			get
			{
				return base.String_Read("grouping");
			}
			set
			{
				try
				{
					// The length limit given here matches the @grouping VarChar(20) parameter used
					// by Save.
					base.String_Write("grouping",value,20);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
			
		public FuelItems_Types Type
		{
			get
			{
				// The stored integer is cast straight to the enum. A value with no matching member
				// still comes back, as an unnamed enum value.
				int val = base.Int_Read("type");
				return ((FuelItems_Types)val);
			}
			set
			{
				try
				{
					int val = (int)value;
					base.Int_Write("type",val);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public double Cost
		{
			get
			{
				return base.Double_Read("cost");
			}
			set
			{
				try
				{
					base.Double_Write("cost",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public double Retail
		{
			get
			{
				return base.Double_Read("retail");
			}
			set
			{
				try
				{
					base.Double_Write("retail",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public string Unit_Measure
		{
			set
			{
				try
				{
					// The length limit given here matches the @unit VarChar(4) parameter used by
					// Save.
					base.String_Write("unit",value,4);
				}
				catch(System.Exception er)
				{
					throw(new System.ApplicationException(er.Message,er.InnerException));
				}
			}
			get
			{
				return base.String_Read("unit");
			}
		}
		public bool Taxable
		{
			get
			{
				return base.Boolean_Read("taxable");
			}
			set
			{
				try
				{
					base.Boolean_Write("taxable",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public bool Inactive
		{
			get
			{
				return base.Boolean_Read("inactive");
			}
			set
			{
				try
				{
					base.Boolean_Write("inactive",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public bool IsDefuel
		{
			get
			{
				return base.Boolean_Read("is_defuel");
			}
			set
			{
				try
				{
					base.Boolean_Write("is_defuel",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public double IsDefuel_Fee
		{
			get
			{
				return base.Double_Read("defuel_fee");
			}
			set
			{
				try
				{
					base.Double_Write("defuel_fee",value);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
			
		//******
		//Needed for batch truck...
		public int ID_Truck
		{
			get
			{
				return base.Int_Read("fid_truck");
			}
			set
			{
				try
				{
					// Writing 0 stores NULL rather than 0, so 0 can never be kept as a real truck
					// id.
					if (value == 0)
					{
						base.Int_Write_Null("fid_truck");
					}
					else
					{
						base.Int_Write("fid_truck",value);
					}
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public string Truck_Name
		{
			get
			{
				int tempid = ID_Truck;
				// An id of 0 means no truck is linked, and the name lookup is skipped.
				if (tempid == 0)
				{
					return "";
				}
				else
				{
					return Fuel.Truck.GetName_FromID(base.Get_ConnectionString,tempid);
				}
			}
			set
			{
				// The name is resolved within this instance's location. Whatever id the lookup
				// returns is passed through the ID_Truck setter, so a result of 0 clears the link.
				ID_Truck = LanraRel.Records.Fuel.Truck.GetID_ForName(base.Get_ConnectionString,strLocID,value);
			}
		}
		public int ID_Tank
		{
			get
			{
				return base.Int_Read("fid_tank");
			}
			set
			{
				try
				{
					// Writing 0 stores NULL for the tank link, the same as for the truck.
					if (value == 0)
					{
						base.Int_Write_Null("fid_tank");
					}
					else
					{
						base.Int_Write("fid_tank",value);
					}
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public string Tank_Name
		{
			get
			{
				int tempid = ID_Tank;
				// An id of 0 means no tank is linked, so an empty name is returned without a
				// lookup.
				if (tempid == 0)
				{
					return "";
				}
				else
				{
					return Farm.GetName_FromID(base.Get_ConnectionString,tempid);
				}
			}
			set
			{
				// The tank name is resolved within this instance's location. A result of 0 clears
				// the link through the ID_Tank setter.
				ID_Tank = LanraRel.Records.Fuel.Farm.GetID_ForName(base.Get_ConnectionString,strLocID,value);
			}
		}
		public string QB_Item
		{
			get
			{
				return base.String_Read("qb_item");
			}
			set
			{
				try
				{
					base.String_Write("qb_item",value,50);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		public string QB_Tax
		{
			get
			{
				return base.String_Read("qb_tax");
			}
			set
			{
				try
				{
					base.String_Write("qb_tax",value,50);
				}
				catch(System.Exception ewwe)
				{
					throw(new System.ApplicationException(ewwe.Message,ewwe.InnerException));
				}
			}
		}
		//*********
		#endregion
		


		#region Public Methods
		//***********STATIC SUBS AND FUNCTIONS FOR USE W TOTALLY AUTONOMOUS CLASS*******************
		
		//Specially designed for Addnew
		static public DataSet List_TrucksAndTanks(string ConnectionString,string LocationID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			DataSet dset = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString,"Fuel_Items017",cmd);
				
			cmd.Dispose();
			cmd = null;
			return dset;
		}
		
		//Specially designed for Adding Items
		static public DataTable List_TaxesForItem(string ConnectionString, int ItemID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@id"].Value = ItemID;
			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Items013",cmd);
				
			cmd.Dispose();
			cmd = null;
			return dt;
		}


		
		/// <summary>
		/// Lists all items that can be used in invoicing...
		/// Returned in a datatable with the following rows:
		/// Id, Name, Type, Description, Retail, Taxable, Grouping, StockQty
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="LocationID"></param>
		/// <param name="ShowFuelOnly_ForSpecificTruck"></param>
		/// <param name="On_TruckID"></param>
		/// <param name="ShowMParts"></param>
		/// <param name="ShowFuel"></param>
		/// <param name="ShowSetNonSetItems"></param>
		/// <param name="HideDefuelItems"></param>
		/// <returns>Returned in a datatable with the following rows: Id, Name, Type, Description, Retail, Taxable, Grouping, StockQty</returns>
		static public DataTable List_Items_ForInvoiceAdd(string ConnectionString, string LocationID, bool ShowFuelOnly_ForSpecificTruck, int On_TruckID, bool ShowMParts, bool ShowFuel, bool ShowSetNonSetItems, bool HideDefuelItems, string RegistrationNumber)
		{
			// This overload leaves out farms.
			return List_Items_ForInvoiceAdd(ConnectionString,LocationID,ShowFuelOnly_ForSpecificTruck,On_TruckID,ShowMParts,ShowFuel,ShowSetNonSetItems,HideDefuelItems,RegistrationNumber,false);
		}
		static public DataTable List_Items_ForInvoiceAdd(string ConnectionString, string LocationID, bool ShowFuelOnly_ForSpecificTruck, int On_TruckID, bool ShowMParts, bool ShowFuel, bool ShowSetNonSetItems, bool HideDefuelItems, string RegistrationNumber, bool ShowFarmsAlso)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@fuel_only",System.Data.SqlDbType.Bit,1);
			cmd.Parameters.Add("@on_truck",System.Data.SqlDbType.Int,4);
			cmd.Parameters.Add("@show_mp",System.Data.SqlDbType.Bit,1);
			cmd.Parameters.Add("@show_fuel",System.Data.SqlDbType.Bit,1);
			cmd.Parameters.Add("@show_setnonset",System.Data.SqlDbType.Bit,1);
			cmd.Parameters.Add("@hide_defuel",System.Data.SqlDbType.Bit,1);
			cmd.Parameters.Add("@show_farms",System.Data.SqlDbType.Bit,1);

			cmd.Parameters.Add("@nnumber",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters["@nnumber"].Value = RegistrationNumber;


			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@fuel_only"].Value = ShowFuelOnly_ForSpecificTruck;
			cmd.Parameters["@on_truck"].Value = On_TruckID;
			cmd.Parameters["@show_mp"].Value = ShowMParts;
			cmd.Parameters["@show_fuel"].Value = ShowFuel;
			cmd.Parameters["@show_setnonset"].Value = ShowSetNonSetItems;
			cmd.Parameters["@hide_defuel"].Value = HideDefuelItems;
			cmd.Parameters["@show_farms"].Value = ShowFarmsAlso;

			DataTable dt = CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Invoice011",cmd);
				
			cmd.Dispose();
			cmd = null;
			return dt;
		}
		static public bool DoesTaxExistForItem(string ConnectionString, int ItemID, string TaxName)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tax",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@item_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tax"].Value = TaxName;
			cmd.Parameters["@item_id"].Value = ItemID;
			//gives us a number back
			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items014",cmd);
				
			cmd.Dispose();
			cmd = null;

			// Any positive count counts as existing, so duplicate tax rows still return true.
			if (num > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		static public void AddTaxToItem(string ConnectionString, int ItemID, string TaxName)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tax",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@item_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tax"].Value = TaxName;
			cmd.Parameters["@item_id"].Value = ItemID;
			//adds to table_tax...
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString,"Fuel_Items015",cmd);
				
			cmd.Dispose();
			cmd = null;
		}
		static public void RemoveTaxFromItem(string ConnectionString, int IndivTaxItemID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tax_indiv_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tax_indiv_id"].Value = IndivTaxItemID;
			CalvaTia.Data.AccessSP.NonQuery(ConnectionString,"Fuel_Items016",cmd);
				
			cmd.Dispose();
			cmd = null;
		}


		//**********
		//SPECIFICALLY FOR BATCH TRUCK
		static public void MarkItemsInactive_WithTruckID(string ConnectionString, int TruckID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@truck_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@truck_id"].Value = TruckID;
			// The table returned by the procedure is discarded. Only its side effect on the items
			// linked to this truck is used.
			CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Items005",cmd);
			
			cmd.Dispose();
			cmd = null;
		}
		static public void MarkItemsActive_WithTruckID(string ConnectionString, int TruckID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@truck_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@truck_id"].Value = TruckID;
			CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Items007",cmd);
			
			cmd.Dispose();
			cmd = null;
		}
		static public int NumItems_WithTruckID(string ConnectionString, int TruckID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@truck_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@truck_id"].Value = TruckID;
			
			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items006",cmd);
			
			cmd.Dispose();
			cmd = null;

			return num;
		}
		static public int NumTimesOnInvoice(string ConnectionString, int ItemID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@id"].Value = ItemID;
			
			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items012",cmd);
			
			cmd.Dispose();
			cmd = null;

			return num;
		}



		//SPECIFICALLY FOR BATCH TANKS
		static public void MarkItemsInactive_WithTankID(string ConnectionString, int TankID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tank_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tank_id"].Value = TankID;
			// The result is discarded here too. Only the side effect on the items linked to this
			// tank is used.
			CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Items008",cmd);
			
			cmd.Dispose();
			cmd = null;
		}
		static public void MarkItemsActive_WithTankID(string ConnectionString, int TankID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tank_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tank_id"].Value = TankID;
			CalvaTia.Data.AccessSP.Table_SP(ConnectionString,"Fuel_Items010",cmd);
			
			cmd.Dispose();
			cmd = null;
		}
		static public int NumItems_WithTankID(string ConnectionString, int TankID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@tank_id",System.Data.SqlDbType.Int,4);
			cmd.Parameters["@tank_id"].Value = TankID;
			
			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items009",cmd);
			
			cmd.Dispose();
			cmd = null;

			return num;
		}



		
		static public bool DoesItemExist(string ConnectionString, string LocationID, string Name)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@name"].Value = Name;
			
			//0 = false
			//1 = true
			int num = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items011",cmd);
			
			cmd.Dispose();
			cmd = null;

			// Any positive count counts as existing, so duplicate names at a location still return
			// true.
			if (num > 0)
			{
				return true;
			}
			else
			{
				return false;
			}
		}
		static public int GetID_ForName(string ConnectionString, string LocationID, string Name)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@name"].Value = Name;
			int ID = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items018",cmd);
			
			cmd.Dispose();
			cmd = null;
			return ID;
		}
		static public string GetName_FromID(string ConnectionString, int ID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.VarChar,50);
			
			cmd.Parameters["@id"].Value = ID;
			
			string name = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Fuel_Items019",cmd);
			cmd.Dispose();
			cmd = null;
			return name;
		}
		static public string GetGrouping(string ConnectionString, int ID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.VarChar,50);
			
			cmd.Parameters["@id"].Value = ID;
			
			string str = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Fuel_Items024",cmd);
			cmd.Dispose();
			cmd = null;
			return str;
		}
		static public string GetUnitMeasure_FromID(string ConnectionString, int ID)
		{
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters["@id"].Value = ID;
			
			string unit = CalvaTia.Data.AccessSP.String_SP(ConnectionString,"Fuel_Items022",cmd);
			cmd.Dispose();
			cmd = null;
			return unit;
		}
		static public int GetIDForItem_FromTruckOrTankName(string ConnectionString, string LocationID, string Name, bool IsTank)
		{
			//bool pass:
			//0 as truck
			//1 as tank
			//IMPORTANT!!! --> THIS RESETS THE CMD USED...
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@name",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@is_tank",System.Data.SqlDbType.Bit,1);

			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@name"].Value = Name;
			cmd.Parameters["@is_tank"].Value = IsTank;

			int id = CalvaTia.Data.AccessSP.Int_SP(ConnectionString,"Fuel_Items020",cmd);
			cmd.Dispose();
			cmd = null;
			return id;
		}


		static public FuelItem_Info Get_ItemInfo(string ConnectionString, string ItemName, string LocationID, bool IsIndivInspect)
		{
			//returns a struct
			FuelItem_Info returnInfo;
			// Every field starts from its default and is then set explicitly. When no item
			// matches, the caller gets ItemID 0 and empty strings instead of nulls, which makes
			// ItemID 0 the not-found signal.
			returnInfo = default(FuelItem_Info);
			
			//Initialize to default values so we don't throw any null value errors.
			returnInfo.Description = "";
			returnInfo.Fuel_HasTwoMeters = false;
			returnInfo.LastMeter1 = 0.0;
			returnInfo.LastMeter2 = 0.0;
			returnInfo.IsDefuelItem = false;
			returnInfo.ItemID = 0;
			returnInfo.Name = "";
			returnInfo.QtyInStock = 0.0;
			returnInfo.Retail = 0.0;
			returnInfo.Tank_ID = 0;
			returnInfo.Taxable = false;
			returnInfo.Truck_ID = 0;
			returnInfo.Type = FuelItems_Types.Undefined;
			returnInfo.Unit = "";

			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@item_name",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@loc_id",System.Data.SqlDbType.VarChar,50);
			cmd.Parameters.Add("@IsIndivInspect",System.Data.SqlDbType.Bit,1);

			cmd.Parameters["@item_name"].Value = ItemName;	
			cmd.Parameters["@loc_id"].Value = LocationID;
			cmd.Parameters["@IsIndivInspect"].Value = IsIndivInspect;

			DataSet retDS = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString,"Fuel_Items021",cmd);

			cmd.Dispose();
			cmd = null;

			// Only the first row is used if the procedure returns more than one.
			if (retDS.Tables[0].Rows.Count > 0)
			{
				DataRow frow = retDS.Tables[0].Rows[0];
				returnInfo.ItemID = Convert.ToInt32(frow["id"]);
				returnInfo.Description = frow["descrip"].ToString();
				returnInfo.Fuel_HasTwoMeters = Convert.ToBoolean(frow["two_meters"]);
				returnInfo.LastMeter1 = Convert.ToDouble(frow["last_meter"]);
				returnInfo.LastMeter2 = Convert.ToDouble(frow["last_meter2"]);
				returnInfo.Name = frow["name"].ToString();
				// A stock quantity that cannot be converted, such as a NULL value, is reported as
				// 0.0. The other conversions below have no such guard and will throw on NULL.
				try
				{
					returnInfo.QtyInStock = Convert.ToDouble(frow["stk_qty"]);
				}
				catch(Exception)
				{
					returnInfo.QtyInStock = 0.0;
				}
				returnInfo.Cost = Convert.ToDouble(frow["cost"]);
				returnInfo.Retail = Convert.ToDouble(frow["retail"]);
				returnInfo.IsDefuelItem = Convert.ToBoolean(frow["is_defuel"]);
				// Convert.ToInt32 throws on DBNull, so these two lines need the procedure to
				// return a value for items with no truck or tank.
				returnInfo.Tank_ID = Convert.ToInt32(frow["fid_tank"]);
				returnInfo.Truck_ID = Convert.ToInt32(frow["fid_truck"]);
				returnInfo.Type = (FuelItems_Types)Convert.ToInt32(frow["type"]);
				returnInfo.Taxable = Convert.ToBoolean(frow["taxable"]);
				returnInfo.Unit = frow["unit"].ToString();
			}

			retDS.Dispose();
			retDS = null;
			//return the struct
			return returnInfo;
		}
		#endregion
	}
}
