/*
 * Sends a part's current stock quantity to a manufacturer's web service on a background thread.
 * The static UpdatePartQuantity creates a fresh instance per call, and Update stores the part
 * number and starts ActualUpdate. ActualUpdate reads the stock quantity, packs credentials, part
 * number and quantity into one row of XML, encrypts it and posts it. Every failure is caught and
 * dropped, so callers get no result or error back.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading;
using System.IO;

using LanraRel.Security;
 
namespace LanraRel.Records.MasterParts.PartStore{
	         
	internal class Manufacturer_Updates
	{			  
	

		/// <summary>
		/// Set by ActualUpdate from the stock lookup just before it is sent.
		/// </summary>
		private double qty = 0;
		string dbstring = "";
		string manuf = "";
		string manuf_username= "";
		string manuf_password= "";
		/// <summary>
		/// Set by Update and read by ActualUpdate on the worker thread; the finally block resets it
		/// to empty.
		/// </summary>
		string part_number= "";
		
		public Manufacturer_Updates(string ConnectionString, string Manuf_Username, string Manuf_Password, string Manufacturer)
		{
			this.dbstring = ConnectionString;
			this.manuf = Manufacturer;
			this.manuf_username = Manuf_Username;
			this.manuf_password = Manuf_Password;
		}
		
		
		/// <summary>
		/// Returns as soon as the thread starts, so the quantity is sent after the caller has moved
		/// on.
		/// </summary>
		private void Update(string PartNumber)
		{
			this.part_number = PartNumber;
			
			Thread _thread = new Thread(new ThreadStart(this.ActualUpdate));
			_thread.Name = "UpdatingPart";
			_thread.Start();
		}
		
		
		
		/// <summary>
		/// The stock lookup runs even when the manufacturer has no URL, in which case nothing is
		/// sent.
		/// </summary>
		private void ActualUpdate()
		{
			try
			{
				//need it for GetStockInfo
				bool bInspect_Items = false;
				bInspect_Items = LanraRel.Config.Options.IsIndividualInspection(dbstring, "");
				
				//Get Qty
				qty = LanraRel.Records.MasterParts.StockInfo.GetStockInfo(
							dbstring,
							part_number,
							"",
							bInspect_Items
						).Qty_Stock;
				
				
				//Define the Service
				LanraRel.Parts_Generic.Parts objService = new LanraRel.Parts_Generic.Parts();
				
				try
				{
					//Get Location
					Manufacturer_Locations manufac = new Manufacturer_Locations();
					
					//Gete URL
					string manufacturer_url = "";
					// Only one manufacturer name maps to a URL; any other name leaves it empty.
					if(manuf == "Mooney")
					{
						manufacturer_url = manufac.MOONEY_LOCATION;
					}
					
					
					if (manufacturer_url != "")
					{
						//Set URL
						objService.Url = manufacturer_url;
						
						//Set a fake DataSet
						DataTable dt1 = new DataTable("Table1");
						// Column order matters because the row below fills its values by position
						// 0 to 3.
						dt1.Columns.Add("username", System.Type.GetType("System.String"));
						dt1.Columns.Add("password", System.Type.GetType("System.String"));
						dt1.Columns.Add("part_number", System.Type.GetType("System.String"));
						dt1.Columns.Add("qty", System.Type.GetType("System.Double"));
					
						DataRow dr1 = dt1.NewRow();
						dr1[0] = manuf_username;
						dr1[1] = manuf_password;
						dr1[2] = part_number;
						dr1[3] = qty;
					
						dt1.Rows.Add(dr1);
					
						DataSet ds1 = new DataSet("DataSet1");
						ds1.Tables.Add(dt1.Copy());
					

						StringWriter strWriter = new StringWriter();
						// The XML uses the DataSet and table names, DataSet1 and Table1, as its
						// element names.
						ds1.WriteXml(strWriter);	
						
						ds1.Dispose();
						ds1 = null;
					
						//Get String
						string pXml = strWriter.ToString();
						
						//Encrypt the String
						pXml = EBisEncryption.DoActualWork(true, pXml, "ENCRYPTION_KEY_PLACEHOLDER");
					
						//Close
						strWriter.Close();
						strWriter= null;
						
						dt1.Dispose();
						dt1 = null;
					
						//Update
						objService.UpdatePartQty(pXml);
					}
				}
				catch(Exception){}
				finally
				{
					// Runs whether or not the send succeeded, and also after the empty-URL case.
					part_number = "";
					
					objService.Dispose();
					objService = null;
				}
			}
			catch(Exception){}
		}
			
		/// <summary>
		/// A new instance per call keeps each part number in its own object, so concurrent calls do
		/// not overwrite each other's field.
		/// </summary>
		public static void UpdatePartQuantity(string ConnectionString, string Manuf_Username, string Manuf_Password, string Manufacturer, string PartNumber)
		{
			Manufacturer_Updates up = new Manufacturer_Updates(ConnectionString, Manuf_Username, Manuf_Password, Manufacturer);
			up.Update(PartNumber);
		}
	}
}
