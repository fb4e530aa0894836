/*
 * Downloads new shipping notices from a remote parts service, stores them against matching local
 * purchase orders and confirms the stored ones back to the service. GetNewNotifications reads the
 * location's credentials and sends them as encrypted XML through one of two service proxies chosen
 * by the manufacturer. It decrypts the reply into a DataSet whose first table holds notice headers
 * and whose second holds part lines linked to them by fid. Each header whose customer PO is found
 * is inserted with its parts, and its id is added to a confirmation table that is encrypted and
 * sent back at the end.
 */
using System;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using CalvaTia.Data;
using CalvaTia.Text;
using LanraRel.Config;
using LanraRel.Security;
using LanraRel.PartStore;
using LanraRel.Parts_Generic;
using LanraRel.Records.MasterParts.PartStore;

namespace LanraRel.Records.PO 
{
    /// <summary>
    /// Summary description for DownloadShipNotice.
    /// </summary>
    public class DownloadShipNotice
    {
        /// <summary>
        /// The connection string, location and company feed the credential lookup, the PO lookup
        /// and every insert.
        /// </summary>
        private string dbString;
        private string strLocID;
        private string strCompName;
        /// <summary>
        /// An empty manufacturer selects the PartStore service for fetching. Any other value
        /// selects the generic service, and "Mooney" also selects the Mooney credentials and the
        /// generic confirmation call.
        /// </summary>
        private string strManufacturer;

        public DownloadShipNotice(string ConnectionString, string LocationID, string CompanyName, string Manufacturer)
        {
            dbString = ConnectionString;
            strLocID = LocationID;
            strCompName = CompanyName;
            strManufacturer = Manufacturer;       
		}

		/// <summary>
		/// Throws ApplicationException when the service replies with an error or when parsing or
		/// storing fails. Returns the number of notice headers in the reply.
		/// </summary>
		public int GetNewNotifications()
		{
			string strCode = "";
			string strUsername = "";
			string[] code = new string[2];

			// Both lookups give the username at index 0 and the code at index 1; the array created
			// above is replaced.
			if (strManufacturer == "Mooney")
			{
				code = Options.Get_Mooney_UserPass(dbString, strLocID);
			}
			else
			{
				code = Options.GetOnlineCode(dbString, strLocID);
			}
			strUsername = code[0];
			strCode = code[1];
			code = null;

			// The column names become element names in the request XML, so renaming them changes
			// what the service receives.
			DataTable TempTable = new DataTable();
			TempTable.Columns.Add("username", System.Type.GetType("System.String"));			
			TempTable.Columns.Add("password", System.Type.GetType("System.String"));

			DataRow TempRow;
			TempRow = TempTable.NewRow();
			TempRow[0] = strUsername;
			TempRow[1] = strCode;

			TempTable.Rows.Add(TempRow);

			DataSet TempDataSet = new DataSet();
			TempDataSet.Tables.Add(TempTable);

			StringWriter writer = new StringWriter();
			TempDataSet.WriteXml(writer);

			string xml = writer.ToString();
			// The request goes through EBisEncryption with true and the request key name. Later
			// the reply goes through with false and the response key name, and the confirmation
			// with true and the confirm key name.
			xml = EBisEncryption.DoActualWork(true, xml,"REQUEST_ENCRYPTION_KEY");

			TempTable.Dispose();
			TempTable = null;

			TempDataSet.Dispose();
			TempDataSet = null;

			writer.Close();
			writer = null;

			// Both proxies are created on every call so the finally block can dispose them; only
			// the one picked below fetches.
			LanraRel.PartStore.Parts pr = new LanraRel.PartStore.Parts();
			LanraRel.Parts_Generic.Parts pg = new LanraRel.Parts_Generic.Parts();
			string strReturn = "";
			
			if (strManufacturer == "")
			{
				strReturn = pr.GetNewShippingInfo(xml);
			}
			else
			{
				// Any non-empty manufacturer fetches through the generic proxy pointed at
				// MOONEY_LOCATION.
				Manufacturer_Locations ML = new Manufacturer_Locations(); 
				pg.Url = ML.MOONEY_LOCATION;
				strReturn = pg.GetNewShippingInfo(xml);
			}

			int newNotifications = 0;
			// The error check runs on the raw reply before decryption. The proxies are disposed
			// here because this throw comes before the try whose finally would release them.
			if (TextFuncs.Left(strReturn,5) == "error")
			{
				pr.Dispose();
				pr = null;

				pg.Dispose();
				pg = null;

				strReturn = strReturn.Replace("error:","");
				throw new System.ApplicationException(strReturn);
			}

			strReturn = EBisEncryption.DoActualWork(false, strReturn,"RESPONSE_ENCRYPTION_KEY");

			// Confirmation rows hold the credential code, the notice id and the username, one per
			// notice whose header and parts were stored.
			DataTable dtProcessed = new DataTable();
			dtProcessed.Columns.Add("usercode", System.Type.GetType("System.String"));			
			dtProcessed.Columns.Add("id", System.Type.GetType("System.Int64"));
			dtProcessed.Columns.Add("username", System.Type.GetType("System.String"));

            // The reply is read inside the try below, so XML parse errors are wrapped the same way
            // as storage errors.
            StringReader reader = new StringReader(strReturn);

            DataSet dsReturn = new DataSet();
            // The view is bound to the parts table only when the reply has one, and it is used
            // only under the same Tables.Count > 1 test.
            DataView dv = new DataView();

            try
            {
                long id = 0;
                long fid = 0;
                long poid = 0;

                string strCustomer_PO = "";
                string strInvoice_Num = "";
                string strShip_Method = "";
                string strTrack_Number = "";
                DateTime dt_Shipped;   //the date "1/1/1900" indicates a null date value
                double dbl_Shipping = 0;

                string strPart_Number = "";
                double dbl_Qty = 0;
                double dbl_Price_Ea = 0;
                string strSerial = "";
                string strCond = "";
                string strLot = "";
                DateTime dt_Shelf;

                // ReadXml fills table 0 with notice headers and, when present, table 1 with part
                // lines.
                dsReturn.ReadXml(reader);

				if (dsReturn.Tables.Count > 1)
				{
					dv.Table = dsReturn.Tables[1];
				}

                if (dsReturn.Tables.Count > 0)
                {
                    for (int i = 0; i < dsReturn.Tables[0].Rows.Count; i++)
                    {
                        // Counted before any lookup, so notices with no matching PO or a failed
                        // insert still add to the returned total.
                        newNotifications++;

                        // Each field is read in its own try, so a missing column or bad value
                        // falls back to a default for that field instead of dropping the notice; a
                        // failed id becomes 0.
                        try
                        {
                            id = System.Convert.ToInt64(dsReturn.Tables[0].Rows[i]["id"]);
                        }
                        catch (Exception)
                        {
                            id = 0;
                        }
                        
                        try
                        {
                            strCustomer_PO = dsReturn.Tables[0].Rows[i]["customer_po"].ToString();
                        }
                        catch (Exception)
                        {
                            strCustomer_PO = "";
                        }

                        try
                        {
                            strInvoice_Num = dsReturn.Tables[0].Rows[i]["invoice_num"].ToString();
                        }
                        catch (Exception)
                        {
                            strInvoice_Num = "";
                        }

                        try
                        {
                            strShip_Method = dsReturn.Tables[0].Rows[i]["ship_method"].ToString();
                        }
                        catch (Exception)
                        {
                            strShip_Method = "";
                        }

                        try
                        {
                            strTrack_Number = dsReturn.Tables[0].Rows[i]["track_number"].ToString();
                        }
                        catch (Exception)
                        {
                            strTrack_Number = "";
                        }

                        try
                        {
                            dt_Shipped = Convert.ToDateTime(dsReturn.Tables[0].Rows[i]["date_shipped"]);
                        }
                        catch (Exception)
                        {
                            dt_Shipped = DateTime.Parse("1/1/1900");
                        }

                        try
                        {
                            dbl_Shipping = System.Convert.ToDouble(dsReturn.Tables[0].Rows[i]["total_ship"]);
                        }
                        catch (Exception)
                        {
                            dbl_Shipping = 0;
                        }

                        // A PO ID of 0 is treated as no matching order: nothing is stored and the
                        // notice is left out of the confirmation.
                        poid = PO_Overview.GetPOInfo(dbString, strCustomer_PO, strCompName, strLocID, true).ID;
                        
                        if (poid != 0)
                        {
                            SqlCommand cmd = new SqlCommand();

                            cmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
                            cmd.Parameters.Add("@invoice_num", SqlDbType.VarChar, 50);
                            cmd.Parameters.Add("@ship_method", SqlDbType.VarChar, 50);
                            cmd.Parameters.Add("@track_num", SqlDbType.VarChar, 50);
                            cmd.Parameters.Add("@ship_cost", SqlDbType.Float, 8);
                            cmd.Parameters.Add("@guid", SqlDbType.VarChar, 20);
                            cmd.Parameters.Add("@issue_date", SqlDbType.DateTime, 8);
                            cmd.Parameters.Add("@delivery_address", SqlDbType.VarChar, 255);
                            cmd.Parameters.Add("@is_obbero", SqlDbType.Bit, 1);    

                            // Only the PO ID, invoice, ship method, tracking number and shipping
                            // cost come from the reply. Guid and delivery address are sent empty,
                            // issue date as NULL and the flag as false.
                            cmd.Parameters["@fid"].Value = poid;
                            cmd.Parameters["@invoice_num"].Value = strInvoice_Num;
                            cmd.Parameters["@ship_method"].Value = strShip_Method;
                            cmd.Parameters["@track_num"].Value = strTrack_Number;
                            cmd.Parameters["@ship_cost"].Value = dbl_Shipping;
                            cmd.Parameters["@guid"].Value = "";
                            cmd.Parameters["@issue_date"].Value = System.DBNull.Value;
                            cmd.Parameters["@delivery_address"].Value = "";
                            cmd.Parameters["@is_obbero"].Value = false;

                            // Returns the new header's identity, which becomes the fid of its part
                            // lines; a result of 0 skips the parts and the confirmation.
                            fid = AccessSP.NonQuery_ReturnIdentity(dbString, "PO_ShipNotice_Overview_Insert", cmd);

                            cmd.Dispose();
                            cmd = null;

                            if ((fid != 0) && (dsReturn.Tables.Count > 1))
                            {
                                // Selects the part lines whose fid equals this header's raw id
                                // text, not the converted id. An empty id leaves the expression
                                // incomplete, and the resulting exception ends the run through the
                                // outer catch.
                                dv.RowFilter = "fid = " + dsReturn.Tables[0].Rows[i]["id"].ToString();

                                int iParts;
                                for (iParts = 0; iParts < dv.Count; iParts++)
                                {
                                    try
                                    {
                                        strPart_Number = dv[iParts]["part_number"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        strPart_Number = "";
                                    }

                                    try
                                    {
                                        dbl_Qty = System.Convert.ToDouble(dv[iParts]["qty"]);
                                    }
                                    catch (Exception)
                                    {
                                        dbl_Qty = 0;
                                    }

                                    try
                                    {
                                        dbl_Price_Ea = System.Convert.ToDouble(dv[iParts]["price_ea"]);
                                    }
                                    catch (Exception)
                                    {
                                        dbl_Price_Ea = 0;
                                    }

                                    try
                                    {
                                        strSerial = dv[iParts]["serial"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        strSerial = "";
                                    }

                                    try
                                    {
                                        strCond = dv[iParts]["condition"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        strCond = "";
                                    }

                                    try
                                    {
                                        strLot = dv[iParts]["lot"].ToString();
                                    }
                                    catch (Exception)
                                    {
                                        strLot = "";
                                    }

                                    try
                                    {
                                        // Shelf life is parsed from its text; a missing or
                                        // unparseable value falls back to the 1/1/1900 marker.
                                        dt_Shelf = DateTime.Parse(dv[iParts]["shelf_life"].ToString());
                                    }
                                    catch (Exception)
                                    {
                                        dt_Shelf = DateTime.Parse("1/1/1900");
                                    }

                                    cmd = new SqlCommand();

                                    cmd.Parameters.Add("@fid", SqlDbType.BigInt, 8);
                                    cmd.Parameters.Add("@part_number", SqlDbType.VarChar, 50);
                                    cmd.Parameters.Add("@qty", SqlDbType.Float, 8);
                                    cmd.Parameters.Add("@price_ea", SqlDbType.Float, 8);
                                    cmd.Parameters.Add("@serial", SqlDbType.VarChar, 50);
                                    cmd.Parameters.Add("@condition", SqlDbType.VarChar, 50);
                                    cmd.Parameters.Add("@lot", SqlDbType.VarChar, 50);
                                    cmd.Parameters.Add("@shelf_life", SqlDbType.DateTime, 8);
                                    cmd.Parameters.Add("@qty_processed", SqlDbType.Float, 8);
                                    cmd.Parameters.Add("@promise_date", SqlDbType.DateTime, 8);
                                    cmd.Parameters.Add("@transport_id", SqlDbType.VarChar, 50);

                                    cmd.Parameters["@fid"].Value = fid;
                                    cmd.Parameters["@part_number"].Value = strPart_Number;
                                    cmd.Parameters["@qty"].Value = dbl_Qty;
                                    cmd.Parameters["@price_ea"].Value = dbl_Price_Ea;
                                    cmd.Parameters["@serial"].Value = strSerial;
                                    cmd.Parameters["@condition"].Value = strCond;
                                    cmd.Parameters["@lot"].Value = strLot;
                                    // A year of 1900 is read as the no-date marker and sent as
                                    // NULL.
                                    if (dt_Shelf.Year == 1900)
                                    {
                                        cmd.Parameters["@shelf_life"].Value = System.DBNull.Value;
                                    }
                                    else
                                    {
                                        cmd.Parameters["@shelf_life"].Value = dt_Shelf;
                                    }
                                    // New part lines start with nothing processed, no promise date
                                    // and an empty transport id.
                                    cmd.Parameters["@qty_processed"].Value = 0;
                                    cmd.Parameters["@promise_date"].Value = System.DBNull.Value;
                                    cmd.Parameters["@transport_id"].Value = "";

                                    AccessSP.NonQuery(dbString, "PO_ShipNotice_Parts_Insert", cmd);

                                    cmd.Dispose();
                                    cmd = null;
                                }
                                
                                // Added only after the header and all its part lines were
                                // inserted, so only stored notices are confirmed.
                                DataRow ProcessedRow;
                                ProcessedRow = dtProcessed.NewRow();
        
                                ProcessedRow[0] = strCode;
                                ProcessedRow[1] = id;
                                ProcessedRow[2] = strUsername;

                                dtProcessed.Rows.Add(ProcessedRow);
                            }
                        }
                    }

                    // Runs whenever the reply had any table, so a confirmation is sent even when
                    // no notice was stored and dtProcessed is empty.
                    DataSet toDownloadSet = new DataSet();
                    toDownloadSet.Tables.Add(dtProcessed);
                    StringWriter toDownloadWriter = new StringWriter();
                    toDownloadSet.WriteXml(toDownloadWriter);
                    toDownloadSet.Dispose();
                    toDownloadSet = null;

                    string toDownloadxml = toDownloadWriter.ToString();
                    toDownloadxml = EBisEncryption.DoActualWork(true, toDownloadxml,"CONFIRM_ENCRYPTION_KEY");
                    
                    toDownloadWriter.Close();
                    toDownloadWriter = null;

                    // Confirmation goes to the generic proxy only when the manufacturer is exactly
                    // "Mooney"; every other value, including empty, confirms through the PartStore
                    // proxy.
                    if (strManufacturer == "Mooney")
                    {
                        pg.MarkShippingInfoDownloaded(toDownloadxml); 
                    }
                    else 
                    {
                        pr.MarkShippingInfoDownloaded(toDownloadxml);
                    }
                }
            }
            catch (Exception e1)
            {
                // The wrapper carries the original message and the original's InnerException, not
                // the caught exception itself, so callers see the message but not its type.
                throw new System.ApplicationException(e1.Message, e1.InnerException);
            }
            finally
            {
                // Runs after both success and the rethrow above, releasing the proxies, reader,
                // view and data objects.
                pr.Dispose();
                pr = null;

                pg.Dispose();
                pg = null;

                reader.Close();
                reader = null;

                dv.Dispose();
                dv = null;

                dsReturn.Dispose();
                dsReturn = null;

                dtProcessed.Dispose();
                dtProcessed = null;
            }
		
		    // Zero when the reply held no tables or no header rows.
		    return newNotifications;
		}


    }
}
