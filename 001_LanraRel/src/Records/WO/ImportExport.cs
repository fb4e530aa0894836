/*
 * Copies one work order between databases as XML. Export runs a stored procedure, names its
 * thirteen result tables, and sets the DataSet name to WorkOrderExport, so GetXml produces text
 * rooted at that element. Import takes such text, trims it to that element, reads it into a
 * DataSet, and rebuilds the records through the record classes in a fixed order: overview, then
 * each estimate with its parts, services, outside repairs, tools and sign-offs, then extra tax,
 * repair-order info, warranty, log book, customers, aircraft and owner links. Each new key becomes
 * the parent key of the next level's rows, and progress is reported through Import_StatusChanged.
 */
using System;
using System.Web;
using System.Collections;
using System.Web.Services;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using CalvaTia.Data;

using LanraRel.Records.Customers;

namespace LanraRel.Records.WO {
	public class ImportExport {

		/// <summary>
		/// Raised with a short progress text during Import, and with an empty string when it ends.
		/// </summary>
		public event UpdatedImportStatus Import_StatusChanged;

		/// <summary>
		/// Shared helper used by SetFieldsToBlank to reset each column of a freshly created row
		/// before the imported values are copied over it.
		/// </summary>
		private SetFieldtoBlank myBlank;
		
		public ImportExport() {
			myBlank = new SetFieldtoBlank();
		}
		
		/// <summary>
		/// The table names are assigned by position, so they depend on the order in which
		/// WO_Overview_ExportInvoice returns its result sets. It needs at least thirteen of them,
		/// or the indexer throws. Import later finds every table by these names.
		/// </summary>
		public DataSet Export(string ConnectionString, long WO_Overview_ID) {
			DataSet ds;
			
			SqlCommand SQL = new SqlCommand();
			SQL.Parameters.Add("@wo_overview_id", WO_Overview_ID);

			ds = CalvaTia.Data.AccessSP.DataSet_SP(ConnectionString, "WO_Overview_ExportInvoice", SQL);

			ds.Tables[0].TableName = "WO_Overview";
			ds.Tables[1].TableName = "WO_Estimate";
			ds.Tables[2].TableName = "WO_ExtraTax";
			ds.Tables[3].TableName = "WO_OutsideRepair";
			ds.Tables[4].TableName = "WO_Parts";
			ds.Tables[5].TableName = "WO_RO_Info";
			ds.Tables[6].TableName = "WO_Service";
			ds.Tables[7].TableName = "WO_Signoffs_ForWO";
			ds.Tables[8].TableName = "WO_Tools";
			ds.Tables[9].TableName = "WO_Warranty_ForWO";
			ds.Tables[10].TableName = "Aircraft_Maint";
			ds.Tables[11].TableName = "Customers";
			ds.Tables[12].TableName = "Aircraft";

			// GetXml uses this name as the root element, and Import looks for exactly that tag in
			// the text it receives.
			ds.DataSetName = "WorkOrderExport";
			
			SQL.Dispose();
			SQL = null;

			return ds;
		}

		public string Export_GetXML(string ConnectionString, long WO_Overview_ID) {
			// The XML carries no schema, so on import every column is inferred as text.
			return Export(ConnectionString, WO_Overview_ID).GetXml();
		}

		/// <summary>
		/// If no handler is attached, the null invocation throws. That exception, and any thrown by
		/// a handler, is caught and ignored, so status reporting never stops an import.
		/// </summary>
		private void FireImport_StatusChanged(string StatusInfo) {
			try {
				Import_StatusChanged(StatusInfo);
			}
			catch(Exception) { }
		}

		#region Import
		/// <summary>
		/// Starts at column 1, so column 0 keeps whatever NewRow gave it. Every other column is
		/// passed to the blanking helper.
		/// </summary>
		private void SetFieldsToBlank(DataRow dr) {
			for (int i=1; i < dr.Table.Columns.Count; i++) {
				myBlank.SetField(dr, i, false);
			}
		}


		/// <summary>
		/// Checks the user's right to import before touching the text, and throws "sec107" if it is
		/// refused. Returns the primary key of the newly created overview. The customers table is
		/// the only optional table whose errors propagate here. Failures in the aircraft-owner,
		/// extra-tax, repair-order, warranty, log-book and sign-off sections are caught and
		/// ignored.
		/// </summary>
		public long Import(string ConnectionString, string UserName, string LocationID, string CompanyName, string FullXMLText) {
			
			// Verify that this user can do this.
			if (Config.Users.HasProperVariousAccessToImportWORO(ConnectionString, UserName) == false) {
				throw new ApplicationException("sec107");
			}

			int i=0;
			int j=0;
			int k=0;
			long NEW_WO_ID = 0;
			long OLD_WO_ID = 0;
			long iESTid = 0;
			long iOSLkitid = 0;
			long iOSLpartid = 0;
			
			DataSet ds = null;
			
			DataTable dtSource = null;
			DataTable dtDest = null;
			
			DataView dv = null;
			DataView dv2 = null;

			DataRow dr;
			
			StringReader StringR = null;

			string CompanyFrom = "";

			// Create objects needed.
			Overview o = null;
			Estimate es = null;
			Parts wop = null;
			Service srv = null;
			OSR osr = null;
			Tools too = null;
			ExtraTax etax = null;
			RO_Info roinfo = null;
			Warranty_ForWO waf = null;
			Aircraft_Maintenance main = null;
			Customer cust = null;			
			Aircraft ac = null;

			#region Error Checking
			
			// Perform Checking.
			int iStart = 0;
			int iEnd = 0;

			// Surrounding text, such as a pasted selection, is allowed. Only the first opening tag
			// and the first closing tag are used.
			iStart = FullXMLText.IndexOf("<WorkOrderExport>");
			iEnd = FullXMLText.IndexOf("</WorkOrderExport>");

			if (iStart == -1 || iEnd == -1) {
				throw new ApplicationException("The information selected is not a valid XML document.  Please retry after reselecting the data.");
			}

			// The length includes the 18 characters of the closing tag. For example, with iStart =
			// 3 and iEnd = 50, the substring is 50 - 3 + 18 = 65 characters long, running from the
			// opening tag to the end of the closing tag.
			FullXMLText = FullXMLText.Substring(iStart, ((iEnd)-iStart + "</WorkOrderExport>".Length));
			
			#endregion


			#region Loads Datasets
			// Load into a DataSet.
			ds = new DataSet();
			
			StringR = new StringReader(FullXMLText);
			ds.ReadXml(StringR);
			StringR.Close();
			StringR = null;
			#endregion

			FireImport_StatusChanged("Creating Main Record");

			#region WO_Overview
			// Create a Work Order Overview Record
			o = new Overview(ConnectionString, UserName);
			o.TurnOffIntegrationLogging = true;

			// Every record below uses the same sequence: Load(0), take the backing table, create a
			// blank row, mark it for insert, copy the source row, override the key columns, add
			// the row, set IsDirty and call SaveInfo. PrimaryKey then holds the new key.
			o.Load(0);
			dtSource = ds.Tables["WO_Overview"];
			dtDest = o.GetActualDataTable();

			dr = dtDest.NewRow();
			
			SetFieldsToBlank(dr);

			o.Set_WillInsert(true);

			// Only the first exported overview row is used. loc_id and company_name are reassigned
			// just below, from the caller's location and company.
			CopyDataTable_Row.CopyData(dtSource.Rows[0], dr, "id", "loc_id", "company_name");
			
			// 1. Add IMPORT_ to beginning of Work Order.
			dr["work_order"] = dr["work_order"].ToString().Replace("IMPORT_", "");
			dr["work_order"] = "IMPORT_" + dr["work_order"].ToString();

			// The source company is kept so it can be recorded in the notes of the first estimate
			// and of each newly created customer.
			CompanyFrom = dtSource.Rows[0]["company_name"].ToString();

			dr["loc_id"] = LocationID;
			dr["status"] = Status.GetTopStatus(ConnectionString);
			dr["company_name"] = CompanyName;

			dtDest.Rows.Add(dr);

			o.IsDirty = true;
			o.SaveInfo();

			// This key becomes the fid of the estimates, extra tax, repair-order info and warranty
			// rows, and the wo_id of the log-book rows.
			NEW_WO_ID = o.PrimaryKey;
			#endregion

			#region Rest of the Imports

			#region WO_Estimate
			// Create a Work Order Estimate Record
			dtSource = ds.Tables["WO_Estimate"];
			// These record objects are created once and reused for every row, with Load(0) called
			// again before each insert.
			es = new Estimate(ConnectionString, UserName);

			// Create a Work Order Parts Record
			wop = new Parts(ConnectionString, UserName, LocationID, true, false);

			// Create a Service Order Record
			srv = new Service(ConnectionString, UserName, LocationID);

			// Create an OSR Record
			osr = new OSR(ConnectionString, UserName, false);

			// Create a Tool Record
			too = new Tools(ConnectionString, UserName);
			too.SetSecurityObject(o.Is_RepairOrder);

			es.TurnOffIntegrationLogging = true;
			wop.TurnOffIntegrationLogging = true;
			srv.TurnOffIntegrationLogging = true;
			osr.TurnOffIntegrationLogging = true;
			too.TurnOffIntegrationLogging = true;

			for (i = 0; i <= dtSource.Rows.Count - 1; i++ ) {
				// The estimate's exported id is what its parts, services, outside repairs, tools
				// and sign-offs hold in fid. It is used only to find those rows, which are then
				// reattached to the new estimate key.
				OLD_WO_ID = Convert.ToInt64(dtSource.Rows[i]["id"]);

				FireImport_StatusChanged("Importing Item #" + dtSource.Rows[i]["item_num"].ToString());

				es.Load(0);
				dtDest = es.GetActualDataTable();

				dr = dtDest.NewRow();
			
				SetFieldsToBlank(dr);

				es.Set_WillInsert(true);
				
				CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "fid", "");

				dr["fid"] = NEW_WO_ID;

				dtDest.Rows.Add(dr);

				// First Record, add note about where it is coming from.
				if (i == 0) {
					if (es.Notes != "") {
						es.Notes = "(Imported from Company: " + CompanyFrom + ")\r\n" + es.Notes;
					}
					else {
						es.Notes = "(Imported from Company: " + CompanyFrom + ")";
					}
				}

				es.IsDirty = true;
				es.SaveInfo();

				iESTid = es.PrimaryKey;

				// Go through the Parts Records for this item.
				try {
					dv = new DataView(ds.Tables["WO_Parts"]);
					// The first pass takes plain parts only. Kit headers and kit members are left
					// for the passes below. Without a schema the flags are text, so they are
					// compared with the strings 'true' and 'false'.
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString() + " AND kit_ov_is = 'false' AND kit_part_is = 'false'";

					for (j=0; j <= dv.Count - 1; j++) {
						wop.Load(0);
						dtDest = wop.GetActualDataTable();

						dr = dtDest.NewRow();
				
						SetFieldsToBlank(dr);

						wop.Set_WillInsert(true);
				
						CopyDataTable_Row.CopyData(dv[j].Row, dr, "id", "fid", "");

						dr["fid"] = iESTid;

						dtDest.Rows.Add(dr);
						
						wop.IsDirty = true;
						wop.SaveInfo();
					}

					// Get the KITS
					dv = new DataView(ds.Tables["WO_Parts"]);
					// Kit headers are taken here and each is saved before its members, because the
					// members need the header's new key.
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString() + " AND kit_ov_is = 'true'";

					for (j=0; j <= dv.Count - 1; j++) {
						wop.Load(0);
						dtDest = wop.GetActualDataTable();

						dr = dtDest.NewRow();
				
						SetFieldsToBlank(dr);

						wop.Set_WillInsert(true);
				
						CopyDataTable_Row.CopyData(dv[j].Row, dr, "id", "fid", "");

						dr["fid"] = iESTid;

						// The exported kit id is read here to match the members that point at it.
						// After the save, iOSLpartid holds the kit's new key.
						iOSLkitid = Convert.ToInt64(dv[j]["id"]);

						dtDest.Rows.Add(dr);
						
						wop.IsDirty = true;
						wop.SaveInfo();

						iOSLpartid = wop.PrimaryKey;

						// Get the Parts inside the Kit
						dv2 = new DataView(ds.Tables["WO_Parts"]);
						// For example, if kit 40 is saved as 900, the members with kit_part_ov_id
						// = 40 are inserted with kit_part_ov_id = 900 and fid set to the new
						// estimate.
						dv2.RowFilter = "fid = " + OLD_WO_ID.ToString() + " AND kit_ov_is = 'false' AND kit_part_is = 'true' AND kit_part_ov_id = " + iOSLkitid;
						
						for (k=0; k <= dv2.Count - 1; k++) {
							wop.Load(0);
							dtDest = wop.GetActualDataTable();

							dr = dtDest.NewRow();
				
							SetFieldsToBlank(dr);

							wop.Set_WillInsert(true);
				
							CopyDataTable_Row.CopyData(dv2[k].Row, dr, "id", "fid", "kit_part_ov_id");

							dr["fid"] = iESTid;
							dr["kit_part_ov_id"] = iOSLpartid;

							dtDest.Rows.Add(dr);
						
							wop.IsDirty = true;
							wop.SaveInfo();
						}
					}
				}
				catch(Exception) { if (ds.Tables["WO_Parts"] != null) throw; }

				// Go through the Service Order Records for this item.
				try {
					dv = new DataView(ds.Tables["WO_Service"]);
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString();

					for (j=0; j <= dv.Count - 1; j++) {
						srv.Load(0);
						dtDest = srv.GetActualDataTable();

						dr = dtDest.NewRow();
				
						SetFieldsToBlank(dr);

						srv.Set_WillInsert(true);
				
						CopyDataTable_Row.CopyData(dv[j].Row, dr, "id", "fid", "");

						dr["fid"] = iESTid;

						dtDest.Rows.Add(dr);
						
						srv.IsDirty = true;
						srv.SaveInfo();
					}
				}
				catch(Exception) { if (ds.Tables["WO_Service"] != null) throw; }


				// Go through the OSR Records for this item.
				try {
					dv = new DataView(ds.Tables["WO_OutsideRepair"]);
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString();

					for (j=0; j <= dv.Count - 1; j++) {
						osr.Load(0);
						dtDest = osr.GetActualDataTable();

						dr = dtDest.NewRow();
				
						SetFieldsToBlank(dr);

						osr.Set_WillInsert(true);
				
						CopyDataTable_Row.CopyData(dv[j].Row, dr, "id", "fid", "");

						dr["fid"] = iESTid;

						dtDest.Rows.Add(dr);
						
						osr.IsDirty = true;
						osr.SaveInfo();
					}
				}
				catch(Exception) { if (ds.Tables["WO_OutsideRepair"] != null) throw; }


				// Go through the Tool Records for this item.
				try {
					dv = new DataView(ds.Tables["WO_Tools"]);
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString();

					for (j=0; j <= dv.Count - 1; j++) {
						too.Load(0);
						dtDest = too.GetActualDataTable();

						dr = dtDest.NewRow();
				
						SetFieldsToBlank(dr);

						too.Set_WillInsert(true);
				
						CopyDataTable_Row.CopyData(dv[j].Row, dr, "id", "fid", "");

						dr["fid"] = iESTid;

						dtDest.Rows.Add(dr);
						
						too.IsDirty = true;
						too.SaveInfo();
					}
				}
				catch(Exception) { if (ds.Tables["WO_Tools"] != null) throw; }


				// Get the SignOffs for this Record.
				try {
					dv = new DataView(ds.Tables["WO_Signoffs_ForWO"]);
					dv.RowFilter = "fid = " + OLD_WO_ID.ToString();
					
					for (j = 0; j <= dv.Count - 1; j++) {
						string soName = dv[j]["name"].ToString();
						string soBy = "";
						string soDate = "";

						// The inspection columns may be missing from the XML. Reading a missing
						// column throws, so an empty value is used instead.
						try { soBy = dv[j]["inspect_by"].ToString(); }
						catch(Exception) { soBy = ""; }
						
						try { soDate = dv[j]["inspect_date"].ToString(); }
						catch(Exception) { soDate = ""; }
						
						// Sign-offs are inserted straight against the new estimate key. Any
						// failure in this block is ignored.
						Signoffs_ForItem.InsertRecord(ConnectionString, iESTid, soName, soBy, soDate);
					}
				}
				catch(Exception) { }
			}
			#endregion

			#region WO_ExtraTax
			//WO_ExtraTax
			try {
				// The same insert sequence as above, with rows attached to the new overview. Any
				// failure, including a missing table, ends this section silently, and rows already
				// saved remain.
				FireImport_StatusChanged("Importing Extra Tax Records");

				etax = new ExtraTax(ConnectionString, UserName);
				etax.TurnOffIntegrationLogging = true;

				dtSource = ds.Tables["WO_ExtraTax"];

				for (i = 0; i <= dtSource.Rows.Count - 1; i++) {
					etax.Load(0);
					dtDest = etax.GetActualDataTable();

					dr = dtDest.NewRow();
			
					SetFieldsToBlank(dr);

					etax.Set_WillInsert(true);
					
					CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "fid", "");

					dr["fid"] = NEW_WO_ID;

					dtDest.Rows.Add(dr);

					etax.IsDirty = true;
					etax.SaveInfo();
				}
			}
			catch(Exception) { }
			#endregion

			#region WO_RO_Info
			//WO_RO_Info
			try {
				FireImport_StatusChanged("Importing Repair Order Info");

				roinfo = new RO_Info(ConnectionString, UserName);
				roinfo.TurnOffIntegrationLogging = true;

				dtSource = ds.Tables["WO_RO_Info"];

				for (i = 0; i <= dtSource.Rows.Count - 1; i++) {
					roinfo.Load(0);
					dtDest = roinfo.GetActualDataTable();

					dr = dtDest.NewRow();
			
					SetFieldsToBlank(dr);

					roinfo.Set_WillInsert(true);
					
					CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "fid", "");

					dr["fid"] = NEW_WO_ID;

					dtDest.Rows.Add(dr);

					roinfo.IsDirty = true;
					roinfo.SaveInfo();
				}
			}
			catch(Exception) { }
			#endregion

			#region WO_Warranty_ForWO
			// WO_Warranty_ForWO
			try {
				FireImport_StatusChanged("Importing Warranty Info");

				waf = new Warranty_ForWO(ConnectionString, UserName);
				waf.TurnOffIntegrationLogging = true;

				dtSource = ds.Tables["WO_Warranty_ForWO"];

				for (i = 0; i <= dtSource.Rows.Count - 1; i++) {
					waf.Load(0);
					dtDest = waf.GetActualDataTable();

					dr = dtDest.NewRow();
			
					SetFieldsToBlank(dr);

					waf.Set_WillInsert(true);
					
					CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "fid", "");

					dr["fid"] = NEW_WO_ID;

					dtDest.Rows.Add(dr);

					waf.IsDirty = true;
					waf.SaveInfo();
				}
			}
			catch(Exception) { }

			#endregion

			#region Aircraft_Maint
			// Aircraft_Maint
			try {
				FireImport_StatusChanged("Importing Log Book Values");

				main = new LanraRel.Records.Customers.Aircraft_Maintenance(ConnectionString, UserName);
				main.TurnOffIntegrationLogging = true;

				dtSource = ds.Tables["Aircraft_Maint"];

				for (i = 0; i <= dtSource.Rows.Count - 1; i++) {
					// This record's Load takes a second argument. The log-book rows link to the
					// work order through wo_id instead of fid.
					main.Load(0, "");
					dtDest = main.GetActualDataTable();

					dr = dtDest.NewRow();
			
					SetFieldsToBlank(dr);

					main.Set_WillInsert(true);
					
					CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "wo_id", "");

					dr["wo_id"] = NEW_WO_ID;

					dtDest.Rows.Add(dr);

					main.IsDirty = true;
					main.SaveInfo();
				}
			}
			catch(Exception) { }

			#endregion
			#endregion
			
			#region Import Customer List
			// 2.Add any Customers if needed.
			ArrayList OldCustIDList = new ArrayList();
			
			try {
				FireImport_StatusChanged("Verifying Customer Records");

				// Customers
				string sCustName = "";
				cust = new Customer(ConnectionString, UserName);
				cust.TurnOffIntegrationLogging = true;


				dtSource = ds.Tables["Customers"];

				for (i = 0; i <= dtSource.Rows.Count - 1; i++) {
					sCustName = dtSource.Rows[i]["name"].ToString();
					// Customers are matched by name. An existing customer is reused as it is,
					// without copying the imported values.
					cust.Load(sCustName ); // Name

					// Cust Name Does not Exist so add name info.
					if (!cust.DidFindRecord) {
						cust.AddNew(sCustName); // name

						dr = cust.GetActualDataTable().Rows[0];

						// The new record already holds the name from AddNew, so only the other
						// columns are copied. Its notes are then tagged with the source company.
						CopyDataTable_Row.CopyData(dtSource.Rows[i], dr, "id", "name", "");

						cust.IsDirty = true;

						if (cust.Notes != "") {
							cust.Notes = "(Imported from Company: " + CompanyFrom + ")\r\n" + cust.Notes;
						}
						else {
							cust.Notes = "(Imported from Company: " + CompanyFrom + ")";
						}

						cust.SaveInfo();
					}
					// The key of either the found customer or the new one is collected here, for
					// the owner links made further on.
					OldCustIDList.Add(cust.PrimaryKey);
				}

			}
			catch(Exception) { if (ds.Tables["Customers"] != null) throw; }
			#endregion

			#region Import Aircraft Record
			// 3.Add any Aircraft if needed.
			try { // if not a RO.. add AC
				// Aircraft and owner handling is skipped for repair orders. The aircraft is
				// matched by the overview's registration number.
				if (o.Is_RepairOrder == false) {
					FireImport_StatusChanged("Verifying Aircraft Record");

					ac = new LanraRel.Records.Customers.Aircraft(ConnectionString, UserName);
					ac.TurnOffIntegrationLogging = true;

					ac.Load(o.RegNumber);
					if (!ac.DidFindRecord) {

						dtSource = ds.Tables["Aircraft"];

						// Only process this if there is something there.
						if (dtSource.Rows.Count != 0) {
			
							// The new row is built in the table that this load leaves behind, in
							// the same way the other sections use Load(0).
							ac.Load("-----zzzzz--123--zzzzz-----"); // Name
							
							dtDest = ac.GetActualDataTable();
			
							dr = dtDest.NewRow();
			
							SetFieldsToBlank(dr);

							ac.Set_WillInsert(true);
					
							CopyDataTable_Row.CopyData(dtSource.Rows[0], dr, "id", "", "");
			
							dtDest.Rows.Add(dr);
			
							ac.IsDirty = true;
							ac.SaveInfo();
							
						}
					}
				}
			}
			catch(Exception) { if (ds.Tables["Aircraft"] != null) throw; }
			#endregion

			#region Assign Aircraft Owner List
			try {
				if (o.Is_RepairOrder == false) {
					FireImport_StatusChanged("Finalizing Customer Info");

					long lcustid = 0;

					for (i = 0; i < OldCustIDList.Count; i++) {
						lcustid = Convert.ToInt64(OldCustIDList[i].ToString());

						// Assign Aircraft to Customer
						if (lcustid>0) {
							// Each collected customer with a positive key is linked to the
							// registration number through the stored procedure.
							InsertToAC_Owner(ConnectionString, lcustid, o.RegNumber );
						}
					}
				}

			}
			catch(Exception) { }
			#endregion

			FireImport_StatusChanged("");

			// The record objects are released here only when the import reaches its end. An
			// exception thrown above leaves this block unrun.
			if (o!= null) { o.DisposeEverything(); o = null; }
			if (es != null) { es.DisposeEverything(); es = null; }
			if (wop != null) { wop.DisposeEverything(); wop = null; }
			if (srv != null) { srv.DisposeEverything(); srv = null; }
			if (osr != null) { osr.DisposeEverything(); osr = null; }
			if (too != null) { too.DisposeEverything(); too = null; }
			if (etax != null) { etax.DisposeEverything(); etax = null; }
			if (roinfo != null) { roinfo.DisposeEverything(); roinfo = null; }
			if (waf != null) { waf.DisposeEverything(); waf = null; }
			if (main != null) { main.DisposeEverything(); main = null; }
			if (cust != null) { cust.DisposeEverything(); cust = null; }		
			if (ac != null) { ac.DisposeEverything(); ac = null; }
			if (ds != null) { ds.Dispose(); ds = null; }
			if (dtSource != null) { dtSource.Dispose(); dtSource = null; }
			if (dtDest != null) { dtDest.Dispose(); dtDest = null; }
			if (dv != null) { dv.Dispose(); dv = null; }
			if (dv2 != null) { dv2.Dispose(); dv2 = null; }
			
			return NEW_WO_ID;
		}

		private static void InsertToAC_Owner(string ConnectionString, long fid, string nnumber) {
			SqlCommand SQL;

			SQL = new SqlCommand();
			SQL.Parameters.Add("@fid",fid);
			SQL.Parameters.Add("@nnumber",nnumber);

			AccessSP.NonQuery(ConnectionString, "AC_Owner_ManualInsertIfNotExist", SQL);

			SQL.Dispose();
			SQL = null;
		}
		#endregion Import
	}
}
