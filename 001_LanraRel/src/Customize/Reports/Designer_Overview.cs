/*
 * Loads, creates, edits, saves and deletes one report-overview row, and builds the SQL SELECT
 * statement that the report runs from that row's settings. LoadInfo must be called first, because
 * every property and generator reads ds.Tables[0].Rows[0]. When a report has no row yet,
 * LoadDataSet inserts one and recovers its identity value through the static OnRowUpdated handler,
 * using a static connection and a static key field. SaveInfo rebuilds the sqlSelect column through
 * GenerateSQLStatement before it writes pending changes. GenerateSQLStatement nests the base
 * select, the per-section joins, the calculated columns, the user calculations, the where
 * conditions and the sort inside each other as derived tables.
 */
using System;
using System.Data;
using System.Data.SqlClient;

using CalvaTia;
using CalvaTia.Data;

namespace LanraRel.Customize.Reports
{
	/// <summary>
	/// Holds a single overview row in ds and sends its changes back through da. Because of that,
	/// every member below works on Rows[0] and expects the table to hold at least one row.
	/// </summary>
	public class Designer_Overview
	{	
		/* ------  Check to see if the report exists, if not create
		 * ------  Load only the fields necessary
		 * ------  Load using stored procedures
		 * */
		private string dbString;
		/// <summary>
		/// Set by LoadInfo. GenerateSQLStatement_SelectFrom, MakeEBisCalc_Vendors and
		/// GenerateSQLStatement_OrderBy use it to look up the report type, the filter rows and the
		/// real field names.
		/// </summary>
		private string strReportName;
		
		/// <summary>
		/// Decides whether LoadInfo must first save and clear the report loaded before.
		/// </summary>
		private bool IsLoaded = false;
		/// <summary>
		/// Set to true by the setters and Delete, and reset to false after each load.
		/// </summary>
		private bool IsDirty  = false;
		/// <summary>
		/// True only while Delete runs. SaveInfo then skips writing sqlSelect, because assigning to
		/// a deleted DataRow throws DeletedRowInaccessibleException.
		/// </summary>
		private bool WillDelete = false;

		//local acquisition of the primary key for new rows
		private static long NewPKeyVal = 0;
		
		//this is kind of weird, from the data updated, we need to get the PK for later...
		private static SqlConnection cn;
		
		//this is to save the type for the corresponding report being designed
		private LanraRel.Records.EBis_Sections enumType;
		
		//for dealing with data
		private DataSet ds;
		private SqlDataAdapter da;

		/// <summary>
		/// Stores only the connection string. No data is loaded until LoadInfo runs, so properties
		/// called earlier fail on a null ds.
		/// </summary>
		public Designer_Overview(string ConnectionString)
		{
			dbString = ConnectionString;
		}
		
		/// <summary>
		/// To load the report's overview and check for its existence. 
		/// Do not use unless you know what you are doing, for dealing with the db
		/// </summary>
		/// <param name="ReportName"></param>
		public void LoadInfo(string ReportName)
		{
			//to load... used when we know what we want to use but don't have it
			LoadInfo(ReportName, LanraRel.Records.EBis_Sections.None);
		}
		
		/// <summary>
		/// To load the report's overview and check for its existence. 
		/// Create new if it doesn't exist. If it is passed an EBis_Section value, then use it.
		/// </summary>
		/// <param name="ReportName"></param>
		public void LoadInfo(string ReportName, LanraRel.Records.EBis_Sections myType)
		{
			// Writes the previous report's pending edits, and regenerates its sqlSelect, before
			// emptying the dataset. Switching reports therefore persists the old one.
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
				IsDirty = false;
				IsLoaded = false;
			}
			strReportName = ReportName;
			// None means the type is unknown. It is then read from the database, and a missing row
			// throws. A concrete type is used directly, and a missing row is created for it.
			if (myType == LanraRel.Records.EBis_Sections.None)
			{
				//to load, create if not there, used when we don't know what we want or have
				enumType = GeneralInfo.GetReportType(dbString, ReportName);
				LoadDataSet(ReportName, false); //false for not create if ! there
			} 
			else
			{
				enumType = myType;
				LoadDataSet(ReportName, true); //true for create if ! there
			}
		}
		
		/// <summary>
		/// Fills ds from the CustomReports_OV_Select procedure. If no row comes back, it either
		/// inserts a default row or throws. When reached through LoadInfo, IsLoaded has already
		/// been reset, so the block below is skipped.
		/// </summary>
		private void LoadDataSet(string ReportName, bool CreateIfNotExist)
		{
			if (IsLoaded)
			{
				SaveInfo();
				ds.Clear();
				IsDirty = false;
			}
			
			//create a new representative set	
			ds = new DataSet();
			// The adapter builds its own connection from dbString. Fill opens and closes that
			// connection itself.
			da = new SqlDataAdapter("", dbString);
			//A.1 select
			da.SelectCommand.CommandText = "CustomReports_OV_Select";
			da.SelectCommand.CommandType = CommandType.StoredProcedure;
			// Size 25 matches the 25-character truncation in the Name and Report_Name setters. A
			// SqlParameter sends a longer string cut to Size.
			da.SelectCommand.Parameters.Add("@report_name", SqlDbType.NVarChar, 25, "report_name");
			da.SelectCommand.Parameters["@report_name"].Value = ReportName;
			
			// The procedure's first result becomes Tables[0]. Only its first row is ever used.
			da.Fill(ds);

			IsLoaded = true;
			// An empty result means the report does not exist yet.
			if (ds.Tables[0].Rows.Count == 0)
			{
				if (CreateIfNotExist)
				{
					//create a new row in the dataset
					DataRow x = ds.Tables[0].NewRow();
					// Default values for a new report: the section's name, page_header 0 (which
					// Get_PageHeader reads as NoLogo), empty SQL and sort fields, and three
					// ascending sorts that are switched off.
					x["name"] = LanraRel.Customize.Fields.CustomFields_GetForWhat.GetForWhat(enumType);
					x["report_name"] = ReportName;
					x["page_header"] = 0;
					x["sqlSelect"] = "";
					x["sort1_field"] = "";
					x["sort2_field"] = "";
					x["sort3_field"] = "";
					x["sort1_asc"] = true;
					x["sort2_asc"] = true;
					x["sort3_asc"] = true;
					x["sort1_use"] = false;
					x["sort2_use"] = false;
					x["sort3_use"] = false;
					ds.Tables[0].Rows.Add(x);
					
					//save the changes
					DataSet adTemp = ds.GetChanges();
					// The builder registers with da and derives the INSERT from the select
					// command's result schema.
					SqlCommandBuilder cb = new SqlCommandBuilder(da);
					// Hooked before Update so the handler fires once for the inserted row.
					da.RowUpdated += new SqlRowUpdatedEventHandler(OnRowUpdated);
					// The builder's commands share the select command's connection. Capturing it
					// here gives the static handler the insert's session.
					cn = cb.GetUpdateCommand().Connection;
					da.Update(adTemp);

					//set the proper id value now
					ds.Tables[0].Rows[0]["id"] = NewPKeyVal;
					ds.AcceptChanges();
					
					//Unhook the event handler.
					da.RowUpdated -= new SqlRowUpdatedEventHandler(OnRowUpdated);
					cn.Close();
		        	
					IsDirty = false;
				} 
				else
				{
					// not going to take the trouble here to create one of our custom exceptions -- 
					//   throw an ApplicationException
					throw new ApplicationException("could not find....");
				}
			}
			IsDirty = false;			
		}
		
		private static void OnRowUpdated(object sender, SqlRowUpdatedEventArgs e) 
		{
			SqlCommand scmd;
			scmd = new SqlCommand();
			scmd.CommandText = "SELECT @@IDENTITY FROM Custom_Reports_Overview";
			scmd.CommandType = CommandType.Text;
			scmd.Connection = cn;
			
			try 
			{
				// If the result is DBNull, Convert.ToInt64 throws InvalidCastException. The catch
				// below then leaves NewPKeyVal holding its earlier value.
				NewPKeyVal = Convert.ToInt64(scmd.ExecuteScalar());
			}
			catch (InvalidCastException)
			{
				//don't do anything because we are out of sync
			}

			scmd.Dispose();
		}

		/// <summary>
		/// Regenerates sqlSelect, which runs several database queries, and then sends any changed
		/// rows. When GetChanges returns null, nothing is sent.
		/// </summary>
		public void SaveInfo()
		{
			if (!WillDelete)
			{
				//generate the new SQL statement to save it
				ds.Tables[0].Rows[0]["sqlSelect"] = GenerateSQLStatement();
			}
			//B) update
			SqlCommandBuilder cb = new SqlCommandBuilder(da);
			DataSet dsTemp;

			dsTemp = ds.GetChanges(); //this saves it
			if (dsTemp != null) 
			{
				try 
				{
					// Update works on the copy, so AcceptChanges on ds is what stops the same
					// changes from being sent again. If DBConcurrencyException is swallowed, ds
					// keeps its pending changes.
					da.Update(dsTemp);
					ds.AcceptChanges();
				}
				catch (DBConcurrencyException) 
				{
				}
			}
		}
		
		/// <summary>
		/// Deletes a report in the overview db
		/// </summary>
		public void Delete()
		{
			// The flag keeps SaveInfo from touching the deleted row. After a successful save,
			// AcceptChanges removes the row, and later calls to Rows[0] throw
			// IndexOutOfRangeException.
			WillDelete = true;
			ds.Tables[0].Rows[0].Delete();
			IsDirty = true;
			SaveInfo();
			WillDelete = false;
		}
		
		/// <summary>
		/// The setter keeps the first 25 characters: a 30-character name loses its last 5. A null
		/// value throws on value.Length.
		/// </summary>
		public string Name
		{
			get {return ds.Tables[0].Rows[0]["name"].ToString();}
			set 
			{
				if (value.Length > 25){value = value.Substring(0, 25);};
				ds.Tables[0].Rows[0]["name"] = value;
				IsDirty = true;
			}
		}
		
		public string Report_Name
		{
			get {return ds.Tables[0].Rows[0]["report_name"].ToString();}
			set 
			{
				if (value.Length > 25){value = value.Substring(0, 25);};
				ds.Tables[0].Rows[0]["report_name"] = value;
				IsDirty = true;
			}
		}
		
		/// <summary>
		/// Values above 3 become 1, so 7 is stored as 1. Zero and negative values are stored
		/// unchanged, and Get_PageHeader reads them as NoLogo.
		/// </summary>
		public int Page_Header
		{
			get {return Convert.ToInt32(ds.Tables[0].Rows[0]["page_header"]);}
			set 
			{
				if (value > 3) {value = 1;}
				ds.Tables[0].Rows[0]["page_header"] = value;
				IsDirty = true;
			}
		}
		
		/// <summary>
		/// Matching is exact and case-sensitive, so any other text, including "long logo", selects
		/// NoLogo. The strings mirror Get_PageHeader_String, so they round-trip.
		/// </summary>
		public void Set_PageHeader(string choice)
		{
			PageHeaderChoice PH;
			switch (choice)
			{
				case "Long Logo" : 
					PH = PageHeaderChoice.LongLogo; break;
				case "Square Logo" :
					PH = PageHeaderChoice.SquareLogo; break;
				default : 
					PH = PageHeaderChoice.NoLogo; break;
			}
			Set_PageHeader(PH);
		}
		
		public void Set_PageHeader(PageHeaderChoice choice) 
		{ 
			// Stores the enum's underlying integer. Get_PageHeader reads 2 as SquareLogo and 3 as
			// LongLogo, so those members' values must match for a round trip.
			ds.Tables[0].Rows[0]["page_header"] = Convert.ToInt32(choice);
			IsDirty = true;
		}
		
		public PageHeaderChoice Get_PageHeader()
		{
			switch (Convert.ToInt32(ds.Tables[0].Rows[0]["page_header"]))
			{
				case 2 : return PageHeaderChoice.SquareLogo; 
				case 3 : return PageHeaderChoice.LongLogo;
				default : return PageHeaderChoice.NoLogo;
			}
		}
		
		public string Get_PageHeader_String()
		{
			switch(this.Get_PageHeader())
			{
				case PageHeaderChoice.LongLogo : return "Long Logo";
				case PageHeaderChoice.SquareLogo : return "Square Logo";
				default : return "No Logo";
			}
		}
		
		public string SqlSelect
		{
			get {return ds.Tables[0].Rows[0]["sqlSelect"].ToString();}
			set 
			{
				ds.Tables[0].Rows[0]["sqlSelect"] = value;
				IsDirty = true;
			}
		}		
		
		/// <summary>
		/// Returns 0 when the row is deleted, or when id is DBNull, because Convert.ToInt64 on
		/// DBNull throws InvalidCastException. The where and calculation queries then look for fid
		/// = 0.
		/// </summary>
		public long PrimaryKey
		{
			get 
			{
				try 
				{
					return Convert.ToInt64(ds.Tables[0].Rows[0]["id"]);
				} 
				catch (DeletedRowInaccessibleException)
				{
					return 0;
				} 
				catch (InvalidCastException)
				{
					return 0;
				}
			}
		}
		
		/// <summary>
		/// A sortnum of 2 or 3 selects the second or third sort. Any other number, including 0 or
		/// 4, falls to sort 1. The other sort accessors below follow the same rule.
		/// </summary>
		public string Get_SortFieldName(int sortnum)
		{
			switch (sortnum)
			{
				case 2 : return ds.Tables[0].Rows[0]["sort2_field"].ToString();
				case 3 : return ds.Tables[0].Rows[0]["sort3_field"].ToString();
				default : return ds.Tables[0].Rows[0]["sort1_field"].ToString();
			}
		}
		
		public void Set_SortFieldName(int sortnum, string val)
		{
			switch (sortnum)
			{
				case 2 : ds.Tables[0].Rows[0]["sort2_field"] = val; break;
				case 3 : ds.Tables[0].Rows[0]["sort3_field"] = val; break;
				default : ds.Tables[0].Rows[0]["sort1_field"] = val; break; 
			}
		}
		
		public bool Get_SortType_IsAsc(int sortnum)
		{
			switch (sortnum)
			{
				case 2 : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort2_asc"]);
				case 3 : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort3_asc"]);
				default : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort1_asc"]);
			}
		}
		
		public void Set_SortType_IsAsc(int sortnum, bool isAsc)
		{
			switch (sortnum)
			{
				case 2 : ds.Tables[0].Rows[0]["sort2_asc"] = isAsc; break;
				case 3 : ds.Tables[0].Rows[0]["sort3_asc"] = isAsc; break;
				default : ds.Tables[0].Rows[0]["sort1_asc"] = isAsc; break;
			}
		}
		
		public bool Get_Sort_Use(int sortnum)
		{
			switch (sortnum)
			{
				case 2 : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort2_use"]);
				case 3 : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort3_use"]);
				default : return Convert.ToBoolean(ds.Tables[0].Rows[0]["sort1_use"]);
			}
		}

		public void Set_Sort_Use(int sortnum, bool use)
		{
			switch (sortnum)
			{
				case 2 : ds.Tables[0].Rows[0]["sort2_use"] = use; break;
				case 3 : ds.Tables[0].Rows[0]["sort3_use"] = use; break;
				default : ds.Tables[0].Rows[0]["sort1_use"] = use; break;
			}
		}
		
		/// <summary>
		/// Each optional part wraps the previous statement as a derived table, so later layers can
		/// use columns made by earlier ones. Example with a user calc "a+b as c", one condition "c
		/// &gt; 1" and one sort: SELECT asort.* FROM (SELECT awhere.* FROM (SELECT acalc.*, a+b as
		/// c FROM (base) as acalc) as awhere WHERE c &gt; 1) as asort ORDER BY asort.y ASC.
		/// </summary>
		public string GenerateSQLStatement()
		{
			string SelectFrom = GenerateSQLStatement_SelectFrom();
			string ExtraLeftJoin = GenerateSQLStatement_ExtraSelectLeftJoin(SelectFrom);
			// The EBisCalc step must receive the version that already has the extra joins.
			SelectFrom = ExtraLeftJoin;
			string EBisCalc = GenerateSQLStatement_EBisCalc(SelectFrom);
			string UserCalcs = GenerateSQLStatement_UserCalcs();
			string Where = GenerateSQLStatement_Where();
			string Order = GenerateSQLStatement_OrderBy();
			
			//to have things... be as small / fast as possible...
			string FinalSQLStatement = "";
			// The EBisCalc result already contains SelectFrom inside it, so it replaces SelectFrom
			// rather than wrapping it.
			if (EBisCalc != "") 
			{
				FinalSQLStatement = EBisCalc;
			}
			else
			{
				FinalSQLStatement = SelectFrom;
			}
			
			if (UserCalcs != "") 
			{
				FinalSQLStatement = "SELECT acalc.*, " + UserCalcs + " FROM (" + FinalSQLStatement + ") as acalc";
			}
			if (Where != "") 
			{
				FinalSQLStatement = "SELECT awhere.* FROM (" + FinalSQLStatement + ") as awhere WHERE " + Where;
			}
			if (Order != "")
			{
				FinalSQLStatement = "SELECT asort.* FROM (" + FinalSQLStatement + ") as asort " + Order;
			}
			return FinalSQLStatement;
		}
		
		/// <summary>
		/// Looks up the section label from the database and builds an inner query for that section.
		/// It reads the query's column names through FillSchema, then lists them as t1 columns,
		/// followed by the section's custom fields from Custom_Schema as t2 columns aliased
		/// [Section__field].
		/// </summary>
		public string GenerateSQLStatement_SelectFrom()
		{
			
			string StdForWhat = LanraRel.Customize.Fields.CustomFields_GetForWhat.GetForWhat(GeneralInfo.GetReportType(dbString, strReportName));
			//generate the ifirst part of the select statement
			string selFirst = "";
			string selSecondOne = "";
			string selSecondTwo = "";
			
			DataSet dsTempSchema = new DataSet();
			SqlDataAdapter daTempSchema = new SqlDataAdapter("", dbString);
			daTempSchema.SelectCommand.CommandType = CommandType.Text;
			
			//gener the first half
			string selFirstTemp = "";
			// The first five cases build a nested subquery in parentheses. The default case uses
			// bare table names.
			switch (StdForWhat)
			{	//only two of them so sperate the special groupings...
				case "Customers (Aircraft)" :
					string AcT = CalvaTia.Data.GetAllFields.GetFields(dbString,"Aircraft","a2","id","","","","");
					selFirstTemp = "SELECT a1.*, " + AcT + " FROM (SELECT customers.*, ac_owner.nnumber as regnum FROM Customers LEFT JOIN AC_Owner on customers.id = ac_owner.fid) as a1 LEFT JOIN Aircraft as a2 ON a1.regnum = a2.nnumber";
					selFirst = "(" + selFirstTemp + ")";
					selSecondOne = "Custom_Customers";
					selSecondTwo = "Customers";					
					break;
				case "Customers (OTC)" :
					string CustOTC = CalvaTia.Data.GetAllFields.GetFields(dbString,"Customers_OTCInfo","a2","id","fid","","","");
					selFirstTemp = "SELECT a1.*, " + CustOTC + " FROM Customers as a1 LEFT JOIN Customers_OTCInfo as a2 ON a1.id = a2.fid";
					selFirst = "(" + selFirstTemp + ")";
					selSecondOne = "Custom_Customers";
					selSecondTwo = "Customers";					
					break;
				// Three layers are stacked here: owner and aircraft (a), maintenance records (b),
				// then custom maintenance fields (c), which join on the MaintID exposed by layer
				// b.
				case "Customers (Maintenance)" :
					//do the first part, with aircraft, as above
					string AcMaint = CalvaTia.Data.GetAllFields.GetFields(dbString, "Aircraft", "a2", "id", "", "", "", "");
					selFirstTemp = "SELECT a1.*, " + AcMaint + " FROM (SELECT customers.*, ac_owner.nnumber as regnum FROM Customers LEFT JOIN AC_Owner on customers.id = ac_owner.fid) as a1 LEFT JOIN Aircraft as a2 ON a1.regnum = a2.nnumber";
					//now do the second one, with the main maint stuff...
					string AcMaintTwo;
					AcMaintTwo = "b2.id as MaintID, " + CalvaTia.Data.GetAllFields.GetFields(dbString, "Aircraft_Maint", "b2", "id", "nnumber", "", "", "");
					selFirstTemp = "SELECT b1.*, " + AcMaintTwo + " FROM (" + selFirstTemp + ") as b1 LEFT JOIN Aircraft_Maint as b2 on b1.nnumber = b2.nnumber";
					//now the custom stuff
					DataSet dsFields = new DataSet("CustomFields");
					SqlDataAdapter daFields = new SqlDataAdapter("", dbString);
					daFields.SelectCommand.CommandType = CommandType.Text;
					daFields.SelectCommand.CommandText = "SELECT * FROM Custom_Schema WHERE name = 'Maintenance' ORDER BY id ASC";
					daFields.Fill(dsFields);
					string AcMaintCust = "";
					string AcMaintCustTemp = "";
					for (int a = 0; a < dsFields.Tables[0].Rows.Count; a++)
					{
						AcMaintCustTemp = "c2." + dsFields.Tables[0].Rows[a]["field_def"].ToString() + " as Maintenance__" + dsFields.Tables[0].Rows[a]["field_def"].ToString();
						// Only the last field goes without a trailing comma. With 3 fields,
						// indexes 0 and 1 get ", " and index 2 gets none.
						if ((dsFields.Tables[0].Rows.Count - a) == 1) 
						{ 
							AcMaintCust += AcMaintCustTemp;
						}
						else
						{
							AcMaintCust += AcMaintCustTemp + ", ";
						}
					}
					// When no custom maintenance fields exist, only c1.* is selected, so no comma
					// is left dangling.
					selFirstTemp = "SELECT c1.*" + (AcMaintCust != "" ? ", " + AcMaintCust : "") + " FROM (" + selFirstTemp + ") as c1 LEFT JOIN Custom_Maintenance as c2 ON c1.MaintID = c2.fid";
					selFirst = "(" + selFirstTemp + ")";
					selSecondOne = "Custom_Customers";
					selSecondTwo = "Customers";
					break;
				case "P/O Totals" : 
					//for P/O Totals, we want to get the overview vals...
					string PONonCust = CalvaTia.Data.GetAllFields.GetFields(dbString, "PO_Overview", "a2", "id", "fid", "", "", "");
					selFirstTemp = "SELECT a1.fid, a1.parts, a1.shipping, (a1.parts + a1.shipping) as total, " + PONonCust + " FROM PO_Totals as a1 LEFT JOIN PO_Overview as a2 ON a1.fid = a2.id";
					selFirst = "(" + selFirstTemp + ")";
					// Totals sections have no custom table. Their Custom_Schema lookup searches
					// for an empty name, and the second half below adds no t2 join.
					selSecondOne = "";
					selSecondTwo = "";
					break;
				case "OTC Totals" :
					//for OTC Totals, we want to get the overview vals and the id...
					string OTCNonCust = CalvaTia.Data.GetAllFields.GetFields(dbString, "Customers_Totals_OTC", "a2", "id", "fid", "", "", "");
					selFirstTemp = "SELECT a1.id, a1.currency, a1.currency_conv_rate, " + OTCNonCust + " FROM Customers_Totals_OTC as a2 LEFT JOIN OTC_Overview as a1 ON a1.id = a2.otc_id";
					selFirst = "(" + selFirstTemp + ")";
					selSecondOne = "";
					selSecondTwo = "";
					break;
				default :
					selFirstTemp = "SELECT * FROM " + LanraRel.Customize.Fields.CustomFields_GetMainTable.GetMainTable(enumType);
					selFirst = LanraRel.Customize.Fields.CustomFields_GetMainTable.GetMainTable(StdForWhat);
					selSecondOne = LanraRel.Customize.Fields.CustomFields_GetCustomTable.GetCustomTable(StdForWhat);
					selSecondTwo = LanraRel.Customize.Fields.CustomFields_GetForWhat.GetCustomFieldsSection(selSecondOne); //with spaces and parenthesis
					break;
			}
			daTempSchema.SelectCommand.CommandText = selFirstTemp;
			// SchemaType.Source returns column metadata only, so column names come back in query
			// order without any rows being fetched.
			daTempSchema.FillSchema(dsTempSchema, SchemaType.Source);
			
			//now do the second part...
			DataSet dsTempCustomFields = new DataSet("CustomFields");
			SqlDataAdapter daTempCustomFields = new SqlDataAdapter("", dbString);
			daTempCustomFields.SelectCommand.CommandType = CommandType.Text;
			// Doubles single quotes because the section name is inserted into a literal.
			string SecondTemp = "SELECT * FROM Custom_Schema WHERE name = '" + selSecondTwo.Replace("'","''") + "' ORDER BY id ASC";
			daTempCustomFields.SelectCommand.CommandText = SecondTemp;
			daTempCustomFields.Fill(dsTempCustomFields);
			
			string selFieldList = "";
			string IndivTemp = "";
			for (int a = 0; a < dsTempSchema.Tables[0].Columns.Count; a++)
			{
				IndivTemp = "t1." + dsTempSchema.Tables[0].Columns[a].ColumnName;
				// The last schema column is left without a comma only when no custom fields
				// follow. Two columns with no custom fields give "t1.a, t1.b". With one custom
				// field they give "t1.a, t1.b, t2.f as [X__f]".
				if (((dsTempSchema.Tables[0].Columns.Count) - a == 1) && (dsTempCustomFields.Tables[0].Rows.Count == 0))
				{
					selFieldList += IndivTemp;
				}
				else
				{
					selFieldList += IndivTemp + ", ";
				}
			}
			// Strips spaces and parentheses for the alias prefix: "A (B)" becomes "AB".
			selSecondTwo = selSecondTwo.Replace(" ","").Replace("(","").Replace(")","");
			for (int a = 0; a < dsTempCustomFields.Tables[0].Rows.Count; a++)
			{
				IndivTemp = "t2." + dsTempCustomFields.Tables[0].Rows[a]["field_def"].ToString() + " as [" + selSecondTwo.Replace("'","''") + "__" + dsTempCustomFields.Tables[0].Rows[a]["field_def"].ToString() + "]";
				if ((dsTempCustomFields.Tables[0].Rows.Count) - a == 1)
				{
					selFieldList += IndivTemp;
				}
				else
				{
					selFieldList += IndivTemp + ", ";
				}
			}
			
			//now do the second half
			string selSecondHalfTemp = "";
			// Master Parts sections join on part_number to fstr, and General also filters on
			// Standard. MakeEBisCalc_MParts_General rewrites that exact WHERE text, so it must
			// stay identical. History and totals get no custom join. All other sections join id to
			// fid.
			if (StdForWhat == "Master Parts (General)")
			{
				selSecondHalfTemp = "FROM " + selFirst + " as t1 LEFT JOIN " + selSecondOne + " as t2 ON t1.part_number = t2.fstr WHERE t1.class = 'Standard'";
			}
			else if (StdForWhat == "Master Parts (Stock)")
			{
				selSecondHalfTemp = "FROM " + selFirst + " as t1 LEFT JOIN " + selSecondOne + " as t2 ON t1.part_number = t2.fstr";
			}
			else if (StdForWhat == "Master Parts (History)" || StdForWhat == "OTC Totals" || StdForWhat == "P/O Totals")
			{
				selSecondHalfTemp = "FROM " + selFirst + " as t1";
			}
			else
			{
				selSecondHalfTemp = "FROM " + selFirst + " as t1 LEFT JOIN " + selSecondOne + " as t2 ON t1.id = t2.fid";
			}
			
			//clean up
			daTempSchema.Dispose();
			daTempCustomFields.Dispose();
			
			dsTempSchema.Clear();
			dsTempSchema.Dispose();
			dsTempCustomFields.Clear();
			dsTempCustomFields.Dispose();
			
			return "SELECT " + selFieldList + " " + selSecondHalfTemp;
		}
		
		/// <summary>
		/// Only the two Master Parts sections get extra per-location columns. Every other section
		/// returns the input unchanged.
		/// </summary>
		public string GenerateSQLStatement_ExtraSelectLeftJoin(string MainSelectFrom)
		{
			string MainGenStatement = "";
			string PertinantInfo = "";
			
			switch (enumType)
			{
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General :
					//modify for the mparts_perloc field sections...
					PertinantInfo = CalvaTia.Data.GetAllFields.GetFields(dbString, "MParts_PerLoc", "a2", "id", "part_number", "", "", "");
					MainGenStatement = "SELECT a1.*, " + PertinantInfo + " FROM (" + MainSelectFrom + ") as a1 LEFT JOIN MParts_PerLoc as a2 ON a1.part_number = a2.part_number WHERE a2.loc_id = 'xyzINSERTLOCATIONHERExyz'";
					return MainGenStatement;
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_Stock :
					//need to combine items based on whether they are serialized or manufacturered (OR between). foot note for serialized: exclude serial = '' since those are the qty's for manufacutured...
					PertinantInfo = CalvaTia.Data.GetAllFields.GetFields(dbString, "MParts_PerLoc", "a2", "id", "part_number", "", "", "");
					// This per-location query is the common inner source for both halves of the
					// union below.
					MainGenStatement = "SELECT a1.*, " + PertinantInfo + " FROM (" + MainSelectFrom + ") as a1 LEFT JOIN MParts_PerLoc as a2 ON a1.part_number = a2.part_number WHERE a2.loc_id = 'xyzINSERTLOCATIONHERExyz'";
					//1. manufactured...
					string MainGenStatement1;
					// The manufactured half supplies '' as serial, and the serialized half
					// supplies '0' as qty. This gives both halves the same column count and order,
					// which UNION requires. UNION also drops duplicate rows.
					MainGenStatement1 = "c2.qty, c2.cust_id, c2.location, c2.inspect_date, c2.inspect_invoice, c2.inspect_approved, c2.inspect_vendor, c2.inspect_initials, c2.inspect_po, c2.shelf_life, c2.lot, c2.condition, c2.cost, c2.retail, '' as serial";
					MainGenStatement1 = "SELECT c1.*, " + MainGenStatement1 + " FROM (" + MainGenStatement + ") as c1 LEFT JOIN MParts_Stock as c2 ON c1.part_number = c2.part_number WHERE c1.class = 'Standard' AND c2.loc_id = 'xyzINSERTLOCATIONHERExyz'";
					//2. serialized...
					string MainGenStatement2;
					MainGenStatement2 = "'0' as qty, d2.cust_id, d2.location, d2.inspect_date, d2.inspect_invoice, d2.inspect_approved, d2.inspect_vendor, d2.inspect_initials, d2.inspect_po, d2.shelf_life, d2.lot, d2.condition, d2.cost, d2.retail, d2.serial";
					MainGenStatement2 = "SELECT d1.*, " + MainGenStatement2 + " FROM (" + MainGenStatement + ") as d1 LEFT JOIN MParts_Serial as d2 ON d1.part_number = d2.part_number WHERE d1.class = 'Serialized' AND d2.loc_id = 'xyzINSERTLOCATIONHERExyz'";
					//3. do the union'ing...
					MainGenStatement = MainGenStatement1 + " UNION " + MainGenStatement2;
					return MainGenStatement;
				default : //includes the master aircraft, customer rtings, customer orders, customers, master employees, master parts (history), PO Totals, OTC Totals
					return MainSelectFrom;
			}
		}
		
		//there is no modification if the report is not ebiscalc
		public string GenerateSQLStatement_EBisCalc(string MainSelectFrom)
		{
			// Returns "" for sections without calculated columns. GenerateSQLStatement reads "" as
			// having no such layer.
			switch (enumType)
			{
				case LanraRel.Records.EBis_Sections.MasterVendors :
					return MakeEBisCalc_Vendors(MainSelectFrom);
				case LanraRel.Records.EBis_Sections.CustomReports_MasterParts_General :
					return MakeEBisCalc_MParts_General(MainSelectFrom);
				default :
					return "";
			}
		}
		
		/// <summary>
		/// Adds amountspent, the sum of PO_Totals.amount per vendor. If a filter row targets
		/// amountspent, its condition restricts that sum. ISNULL shows 0 for vendors with no
		/// matching rows.
		/// </summary>
		private string MakeEBisCalc_Vendors(string MainSelectFrom)
		{
			string strSQLStatement = "";
			string EAmount = "";
			string Condition = "";
			string TableCondition = "";
			
			Designer_Filter des_filter = new Designer_Filter(dbString, strReportName);
			des_filter.LoadInfo();
			DataView dsTemp = des_filter.ReturnEBisCalculations();
			
			#region loop to get main things...
			EAmount = "ISNULL(ecalc2.amountspent,0) as amountspent";
			
			// Only the first filter row whose used_by_field is amountspent is applied.
			int Loc = GetRowLocation(dsTemp, "amountspent");
			if (Loc != -1)
			{
				Condition = " WHERE " + dsTemp.Table.Rows[Loc]["cond_def"].ToString();
			}
			
			TableCondition = "(SELECT vendor, sum(amount) as amountspent FROM PO_Totals" + Condition + " GROUP BY vendor) as ecalc2 ON ecalc.vendor = ecalc2.vendor";
			#endregion
			
			// An empty input yields "", so GenerateSQLStatement falls back to SelectFrom.
			if (MainSelectFrom != "")
			{
				strSQLStatement = "SELECT ecalc.*, " + EAmount + " FROM (" + MainSelectFrom + ") as ecalc LEFT JOIN " + TableCondition;
			}
			return strSQLStatement;
		}
		
		/// <summary>
		/// Builds two branches, one for Standard parts counting quantities from MParts_Stock and
		/// one for Serialized parts counting serials from MParts_Serial. Each splits stock held as
		/// STOCK or '' from stock held for other cust_id values, and the two branches are joined by
		/// UNION.
		/// </summary>
		private string MakeEBisCalc_MParts_General(string MainSelectFrom)
		{
			//this is based on from, with 2 unions...
			string strSQLStatement = "";
			string str2 = "";
			
			//1. the manufactured version
			strSQLStatement = "SELECT fcalc.*, fcalc2.stock_others FROM (SELECT ecalc.*, ecalc2.stock FROM (" + MainSelectFrom + ") as ecalc LEFT JOIN (SELECT w1.part_number, w1.class, w2.stock FROM MParts as w1 LEFT JOIN (SELECT part_number, sum(qty) as stock FROM MParts_Stock WHERE cust_id = 'STOCK' or cust_id = '' GROUP BY part_number) as w2 ON w1.part_number = w2.part_number WHERE w1.class = 'Standard') as ecalc2 ON ecalc.part_number = ecalc2.part_number) as fcalc LEFT JOIN (SELECT part_number, sum(qty) as stock_others FROM MParts_Stock WHERE cust_id <> 'STOCK' AND cust_id <> '' GROUP BY part_number) as fcalc2 ON fcalc.part_number = fcalc2.part_number";
			//2. we have to make the serialized one from the manufactured one...
			str2 = "SELECT fcalc.*, fcalc2.stock_others FROM (SELECT ecalc.*, ecalc2.stock FROM (" + MainSelectFrom.Replace("WHERE t1.class = 'Standard'","WHERE t1.class = 'Serialized'") + ") as ecalc LEFT JOIN (SELECT w1.part_number, w1.class, w2.stock FROM MParts as w1 LEFT JOIN (SELECT part_number, count(serial) as stock FROM MParts_Serial WHERE cust_id = 'STOCK' or cust_id = '' GROUP BY part_number) as w2 ON w1.part_number = w2.part_number WHERE w1.class = 'Serialized') as ecalc2 ON ecalc.part_number = ecalc2.part_number) as fcalc LEFT JOIN (SELECT part_number, count(serial) as stock_others FROM MParts_Serial WHERE cust_id <> 'STOCK' AND cust_id <> '' GROUP BY part_number) as fcalc2 ON fcalc.part_number = fcalc2.part_number";
			//3. do a union function...
			strSQLStatement = "SELECT gcalc.* FROM (" + strSQLStatement + " UNION " + str2 + ") as gcalc" ;
			
			return strSQLStatement;
		}

		#region Helper methods
		/// <summary>
		/// Scans the view's underlying table, not its filtered order, and returns the first index
		/// whose used_by_field matches, or -1. Setting a to Count ends the loop after the first
		/// match.
		/// </summary>
		private int GetRowLocation(DataView dv, string FieldName)
		{
			int result = -1;
			for (int a=0; a < dv.Table.Rows.Count; a++)
			{
				if (dv.Table.Rows[a]["used_by_field"].ToString()==FieldName)
				{
					result = a;
					a = dv.Table.Rows.Count; //to exit the loop
				}
			}
			return result;
		}
		#endregion	
		
		/// <summary>
		/// Generates Where Statement when from SqlSelect field
		/// </summary>
		/// <returns></returns>
		public string GenerateSQLStatement_Where()
		{
			string result = "";

			//open the SQL connection to query the Custom_Reports_Where table and build our "where"
			SqlConnection cn = new SqlConnection(dbString);
			
			// is_ebiscalc = 0 leaves out conditions that apply to calculated columns, such as the
			// amountspent filter used in MakeEBisCalc_Vendors.
			string SqlStmt = "SELECT cond_def FROM Custom_Reports_Where WHERE fid = " + PrimaryKey.ToString() + " AND is_ebiscalc = 0";
			cn.Open();
			SqlCommand cmd = new SqlCommand(SqlStmt, cn);
			SqlDataReader dr = cmd.ExecuteReader();
			
			while (dr.Read())
			{
				result = result + " AND " + dr.GetString(0);
			}
			try 
			{
				// Removes the leading " AND ", which is 5 characters. Rows "a=1" and "b=2" give "
				// AND a=1 AND b=2", then "a=1 AND b=2". With no rows, Substring(5) on "" throws
				// and the result stays "".
				result = result.Substring(5);
			}
			catch (ArgumentOutOfRangeException)
			{
				result = "";
			}
				
			dr.Close();
			cn.Close();
			
			return result;
		}
		
		/// <summary>
		/// Generates statement for user calculations..
		/// </summary>
		/// <returns></returns>
		public string GenerateSQLStatement_UserCalcs()
		{
			string result = "";
			
			SqlConnection cn = new SqlConnection(dbString);
			
			// Each calc_def is spliced verbatim into the acalc layer, so it must be a complete
			// column expression including its alias.
			string SqlStmt = "SELECT calc_def FROM Custom_Reports WHERE is_calc = 1 AND fid = " + this.PrimaryKey.ToString();
			cn.Open();
			SqlCommand cmd = new SqlCommand(SqlStmt, cn);
			SqlDataReader dr = cmd.ExecuteReader();
			
			while (dr.Read())
			{
				result = result + ", " + dr.GetString(0);			
			}
			try 
			{
				// Removes the leading ", ". Rows "x*2 as y" and "z as w" give "x*2 as y, z as w".
				// No rows leaves "".
				result = result.Substring(2);
			}
			catch (ArgumentOutOfRangeException)
			{
				result = "";
			}
				
			dr.Close();
			cn.Close();
			
			return result;
		}
		
		/// <summary>
		/// Generates the order statement for the sqlstatement
		/// </summary>	
		/// <returns></returns>
		public string GenerateSQLStatement_OrderBy()
		{//this creates the order by statement
			string result = "";
			
			string tempsn1 = "";
			string tempsn2 = "";
			string tempsn3 = "";
			
			string comp1 = "";
			string comp2 = "";
			string comp3 = "";
			
			int TotToChoose = 0;
			
			//sortby1
			if(Get_Sort_Use(1))
			{
				tempsn1 = GeneralInfo.GetRealFieldDef(dbString, strReportName, Get_SortFieldName(1));
				comp1 = tempsn1;
				if (tempsn1 != "") //has something been chosen?
				{
					tempsn1 = "asort." + tempsn1;
					if (Get_SortType_IsAsc(1))
					{
						tempsn1 += " ASC";
					}
					else
					{
						tempsn1 += " DESC";
					}
					TotToChoose++;
				}
			}
			//sortby2
			if(Get_Sort_Use(2))
			{
				tempsn2 = GeneralInfo.GetRealFieldDef(dbString, strReportName, Get_SortFieldName(2));
				comp2 = tempsn2;
				// When sort 1 is off, comp1 stays "" and any non-empty name passes this check.
				if (tempsn2 != "" && comp2 != comp1) //has something been chosen?
				{
					tempsn2 = "asort." + tempsn2;
					if (Get_SortType_IsAsc(2))
					{
						tempsn2 += " ASC";
					}
					else
					{
						tempsn2 += " DESC";
					}
					TotToChoose++;
				}
				else
				{
					tempsn2 = "";
				}
			}
			//sortby3
			if(Get_Sort_Use(3))
			{
				tempsn3 = GeneralInfo.GetRealFieldDef(dbString, strReportName, Get_SortFieldName(3));
				comp3 = tempsn3;
				if (tempsn3 != "" && comp3 != comp2 && comp3 != comp1) //has something been chosen?
				{
					tempsn3 = "asort." + tempsn3;
					if (Get_SortType_IsAsc(3))
					{
						tempsn3 += " ASC";
					}
					else
					{
						tempsn3 += " DESC";
					}
					TotToChoose++;
				}
				else
				{
					tempsn3 = "";
				}
			}
			
			// TotToChoose counts the accepted keys. At zero the method returns "", and no sort
			// layer is added.
			if(TotToChoose > 0)
			{
				// Joins only the non-empty keys, so a skipped first key leaves no leading comma.
				if (tempsn1 != "")
				{
					result = tempsn1;
				}
				if (tempsn2 != "")
				{
					if (result != "")
					{
						result = result + ", " + tempsn2;
					}
					else
					{
						result = tempsn2;
					}
				}
				if (tempsn3 != "")
				{
					if (result != "")
					{
						result = result + ", " + tempsn3;
					}
					else
					{
						result = tempsn3;
					}
				}
				result = "ORDER BY " + result;				
			}
			
			return result;
		}
	}
}
