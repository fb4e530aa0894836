/*
 * Requests the shipping notices for one order from a remote service and turns the reply into a
 * DataSet with an "Overview" table, one row per despatch advice, and a "LineItems" table. Get_Info
 * loads the account settings for a location and builds the request XML with Create_MainXML. It
 * sends that XML through Send_ASNInquiry, or reads a saved reply from OverrideFile_Result, and
 * hands the reply to ProcessResults_New or ProcessResults_Current depending on its SOAP envelope
 * spelling. Send_ASNInquiry raises the IsTestServer and ErrorMessage events, logs the request and
 * the reply, and sets wasSoapError, which both parsers check before doing anything. Get_Info
 * stores the connection string in dbString before parsing because the parsers need it to map
 * freight codes to shipping methods. The parsers walk each advice with an XmlTextReader, using the
 * last element name and depth plus a small section marker to decide which column each text value
 * fills.
 */
using System;
using System.Data;  // Used for the "DataSet" object
using System.Collections; // Used to work with ArrayLists
using System.Globalization;
using System.Xml;  // Used to parse Routing Guide
using System.IO; // Used to work with StringReader
using CalvaTia.FileIO;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Obbero.v2
{
	/// <summary>
	/// Retrieves the shipping notices (ASNs) for an order.
	/// </summary>
	public class ShippingNotice
	{
        // Events raised while talking to the server
		public event GeneralDelegate IsTestServer;
		/// <summary>
		/// ErrorMessage receives the SOAP_Error text reported by PostData. Like IsTestServer, it is
		/// raised only from Send_ASNInquiry and only when a handler is attached.
		/// </summary>
		public event GeneralDelegate_String ErrorMessage;
        
        /// <summary>
        /// Set by Send_ASNInquiry when PostData reports a SOAP error, and read by both
        /// ProcessResults methods, which then return null instead of parsing. The override-file
        /// path in Get_Info never touches it, so there it keeps whatever the last real send on this
        /// instance left in it.
        /// </summary>
        private bool wasSoapError = false;

		// Used to force EBis to look at a file instead of actually doing this
		public string OverrideFile_Result = "";

		/// <summary>
		/// Taken just before and just after the post. They are used only in the reply log entry,
		/// formatted with the full "F" date/time pattern.
		/// </summary>
		private DateTime dtStart, dtEnd;
        /// <summary>
        /// Copy of the connection string from the latest Get_Info call. The parsers receive only
        /// the reply text, so they read this field when they look up shipping methods.
        /// </summary>
        private string dbString = "";

		public ShippingNotice()
		{
		}

		/// <summary>
		/// Returns a DataSet named "Results" holding the "Overview" and "LineItems" tables, or null
		/// when the send reported a SOAP error. Throws ApplicationException when the location has
		/// no account ID, or when the reply contains an error element.
		/// </summary>
		public DataSet Get_Info(string ConnectionString, string LocationID, 
            string Obbero_OrderNumber)
		{
            // Must be set before either parser runs, because their freight-party lookup reads
            // dbString.
            dbString = ConnectionString;
            string strError = "";
			DataSet dsResults = null;

			LanraRel.Config.Obbero objObbero;

			objObbero = new LanraRel.Config.Obbero(ConnectionString);
			// Load fills AccountID and the connection settings that the request below uses for
			// this location.
			objObbero.Load(LocationID);

			// An empty account ID skips the whole request. The error is held in strError and only
			// thrown after the settings object has been disposed.
			if (objObbero.AccountID == "") 
			{
				strError = "Please enter valid account information and try again.";
			}
			else 
			{
                // Create main XML string
                string theXML = Create_MainXML(objObbero.AccountID,
                    Obbero_OrderNumber);

				// Holds either the live server reply or the contents of the override file; both go
				// through the same parser choice below.
				string strResults = "";	// Results from server
				string strSaveFN = DateTime.Now.ToString(DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");	// Create a filename to save the order # and date under

				// An empty OverrideFile_Result means a real request. Any other value is read as a
				// file path and its text replaces the server reply, so no events fire, no send is
				// logged and wasSoapError is not reset.
				if (OverrideFile_Result == "") 
				{
					// Call function to actually establish a connection
                    strResults = Send_ASNInquiry(ConnectionString, theXML,
                        objObbero.ConnectionInfo_FromID,
                        objObbero.ConnectionInfo_CPAID,
                        objObbero.ConnectionInfo_Username,
                        objObbero.ConnectionInfo_Password,
                        objObbero.Use_Test_Server);
				}
				else 
				{
					// Instead of calling the server, use the passed string
					strResults = ReadTextFile.ReadFile(OverrideFile_Result);
				}

                // Replies with the uppercase "SOAP-ENV:Envelope" go to ProcessResults_New, which
                // strips namespace prefixes. All other replies go to ProcessResults_Current, which
                // expects lowercase "soapenv" closing tags and "ns1:DespatchAdvice" elements.
                if (strResults.IndexOf("SOAP-ENV:Envelope") != -1)
                {
                    dsResults = ProcessResults_New(strResults);
                }
                else
                {
                    dsResults = ProcessResults_Current(strResults);
                }
                                
				// Save the results, but don't error out if it can't save it
				try 
				{
					// The parsed tables are written back out as XML and logged with the final flag
					// set to true. Any failure here is absorbed by the empty catch, including the
					// one a null DataSet causes after a SOAP error, so the caller still receives
					// the result.
					StringWriter theWriter = new StringWriter();
					dsResults.WriteXml(theWriter);
                    Common.LogIntegration(ConnectionString, 0, 1,
                        13, 
                        theWriter.ToString(), 0, 0, "", "", true);
				}
				catch (Exception) 
				{
				}
			}

			// Runs on both the error path and the success path, so the settings object is released
			// before the account error is thrown.
			objObbero.DisposeEverything();
			objObbero = null;

			if (strError != "") 
			{
				// Thrown only for the missing account ID; server-side errors are thrown from
				// inside the parsers instead.
				throw(new ApplicationException(strError));
			}
			// Null when the parser found wasSoapError set for this reply.
			return dsResults;
		}

        // Used to send the ASN inquiry to the server
        private string Send_ASNInquiry(string ConnectionString,string XML_Info, 
            string Header_FromID, string Header_CPAID, string Connection_Username,
			string Connection_Password, bool TestServer)
		{
            // Cleared first, so that a SOAP error from an earlier call on this instance does not
            // make the parsers discard this reply.
            wasSoapError = false;

            // The settings loaded for the location supply the sender IDs, the credentials and the
            // test-server flag. Whether the test server is really used is read back from
            // PostData.IsTestServer below rather than from the argument.
            PostData objPostData = new PostData(ConnectionString, Header_FromID, 
                Header_CPAID,
                Connection_Username, Connection_Password, TestServer, false);    

			// Fire the event
			if (objPostData.IsTestServer == true) 
			{
				// The null check avoids a failure when nobody subscribed. The event fires before
				// the post, so handlers run before the request goes out.
				if (IsTestServer != null) 
				{
					IsTestServer();
				}
			}
            
			dtStart = DateTime.Now;
			// "Asn" is the request kind passed to PostData together with the request XML. The raw
			// reply string is returned to Get_Info unchanged.
			string strESPReply = objPostData.PostDataAndReceiveResults("Asn",
                XML_Info);
			dtEnd = DateTime.Now;

            // The request is logged without timestamps and with the final flag false. The reply
            // entry below carries the start and end times and true.
            Common.LogIntegration(ConnectionString, 0, 1,
                3, 
                XML_Info, 0, 0, "", "", false);
            
            Common.LogIntegration(ConnectionString, 0, 1,
                3, 
                strESPReply, 0, 0, dtStart.ToString("F"), dtEnd.ToString("F"), true);


			// If there was an error event, the fire it
			if (objPostData.SOAP_Error != "") 
			{
				// Handlers receive the error text; the null check keeps the call from failing when
				// no handler is attached.
				if (ErrorMessage != null) 
				{
					ErrorMessage(objPostData.SOAP_Error);
				}
			}

			// Flag the error
			if (objPostData.SOAP_Error != "") 
			{
				// With this flag set, both parsers return null for this reply instead of reading
				// it.
				wasSoapError = true;
			}
			// The reply is returned even after a SOAP error. Get_Info still picks a parser for it,
			// and that parser then stops on wasSoapError.
			return strESPReply;
			
		}

        // Used to update the Main portion of the XML
        private string Create_MainXML(string AccountID, string Obbero_OrderNumber)
        {
            // Only the order number is passed through Common.FixXML before it is inserted; the
            // account ID is inserted as given.
            Obbero_OrderNumber = Common.FixXML(Obbero_OrderNumber);

            #region Create XML Components

            string strMain = "";
            // The request is a DespatchAdviceRequest with placeholder text where the customer
            // number and order number go. Every other filter element is sent empty.
            strMain = 
                "<dar:DespatchAdviceRequest xmlns:dar=\"urn:obbero:omservice:despatchadvicerequest\" xmlns:p=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:obbero:omservice:despatchadvicerequest AsnRequest-1.0.xsd urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0 ../common/UBL-UnspecializedDatatypes-1.0.xsd \">";
            strMain += "<dar:Company>1</dar:Company>";
            strMain += "<dar:CustomerNumber>INSERT_ACCTID</dar:CustomerNumber>";
            strMain += "<dar:OrderNumber>INSERT_OBBERO_ORDERNUMBER</dar:OrderNumber>";
            strMain += "<dar:GUID/>";
            strMain += "<dar:CustomerPONumber/>";
            strMain += "<dar:StartDate/>";
            strMain += "<dar:EndDate/>";
            strMain += "<dar:ContractNumber/>";
            strMain += "<dar:ContractOrder/>";
            strMain += "<dar:ShipPrefix/>";
            strMain += "<dar:ShipNumber/>";
            // The request code is fixed to BY_ORDERNUMBER, which matches the fact that only the
            // order number element is filled.
            strMain += "<dar:AsnRequestCode>BY_ORDERNUMBER</dar:AsnRequestCode>";
            strMain += "</dar:DespatchAdviceRequest>";

            // Replace swaps every occurrence of each placeholder. For example, account "77" yields
            // <dar:CustomerNumber>77</dar:CustomerNumber>.
            strMain = strMain.Replace("INSERT_OBBERO_ORDERNUMBER", Obbero_OrderNumber);
            strMain = strMain.Replace("INSERT_ACCTID", AccountID);

            #endregion

            return strMain;
        }

        private void SetToBlankIndivRow(DataRow dr)
        {
            dr["buyers_id"] = 0;
            dr["part_number"] = "";
            dr["description"] = "";
            dr["qty_ship"] = 0;
            dr["price_ea"] = 0;
            dr["serials"] = "";
            dr["freight_party"] = "";
            dr["tracking_number"] = "";
            dr["delivery_date"] = "";
        }

        // Used to process the results of an ASN inquiry
        private DataSet ProcessResults_New(string XML_Results)
        {
            // Depends on Send_ASNInquiry having run for this reply. Returning null here makes
            // Get_Info return null as well.
            if (wasSoapError == true) return null;  // Don't continue if server message had error

            // The test looks for "ERROR" anywhere in the reply and then takes the text between the
            // tags; 7 is the length of "<ERROR>". For "<ERROR>Bad order</ERROR>", nStart lands on
            // "B" and nEnd on "</", which gives "Bad order".
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                string strError = "";
                int nStart = XML_Results.IndexOf("<ERROR>") + 7;
                int nEnd = XML_Results.IndexOf("</ERROR>");
                strError = XML_Results.Substring(nStart, nEnd - nStart);

                throw (new ApplicationException("The Obbero server returned the " +
                    "following error when processing this order inquiry:\r\n\r\n" + strError));
            }

            // One row per despatch advice. issue_date is the only typed column in this table, so
            // its text is converted to DateTime when it is assigned.
            DataTable dtOverview = new DataTable("Overview");
            dtOverview.Columns.Add("asn_guid", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("invoice_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("po_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("obbero_order_num", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("guid", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_address", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_city", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_state", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_zip", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("freight_party", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("tracking_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("delivery_date", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("issue_date", System.Type.GetType("System.DateTime"));

            // One row per despatch line, carrying the asn_guid of its advice so the rows can be
            // matched to the Overview table. buyers_id is Int32 and the two amounts are Double, so
            // the text assigned to them must convert.
            DataTable dtLineItems = new DataTable("LineItems");
            dtLineItems.Columns.Add("asn_guid", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("buyers_id", System.Type.GetType("System.Int32"));
            dtLineItems.Columns.Add("part_number", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("description", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("qty_ship", System.Type.GetType("System.Double"));
            dtLineItems.Columns.Add("price_ea", System.Type.GetType("System.Double"));
            dtLineItems.Columns.Add("serials", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("freight_party", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("tracking_number", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("delivery_date", System.Type.GetType("System.String"));

            // Prefixes are stripped as plain text, so the reader and the name tests below see
            // names such as "ID" and "DespatchAdvice". SOAP-ENV is renamed to soapenv so that the
            // closing-tag removals below match.
            XML_Results = XML_Results.Replace("asn:DespatchAdviceResponse", "DespatchAdviceResponse");
            XML_Results = XML_Results.Replace("ns1:DespatchAdviceResponse", "DespatchAdviceResponse");
            XML_Results = XML_Results.Replace("ns1:DespatchAdvice", "DespatchAdvice");
            XML_Results = XML_Results.Replace("SOAP-ENV:Body", "soapenv:Body");
            XML_Results = XML_Results.Replace("SOAP-ENV:Envelope", "soapenv:Envelope");
            XML_Results = XML_Results.Replace("ns:RespondedOrderLine", "RespondedOrderLine");
            XML_Results = XML_Results.Replace("ns:BuyersID", "BuyersID");
            XML_Results = XML_Results.Replace("ns:SellersID", "SellersID");
            XML_Results = XML_Results.Replace("ns:GUID", "GUID");
            XML_Results = XML_Results.Replace("ns:ID", "ID");
            XML_Results = XML_Results.Replace("ns:DespatchAdvice", "DespatchAdvice");
            XML_Results = XML_Results.Replace("ns:", "");
            XML_Results = XML_Results.Replace("cbc:", "");
            XML_Results = XML_Results.Replace("cac:", "");

            // Everything before the response element is cut off here, including the SOAP envelope
            // and body start tags.
            XML_Results = XML_Results.Substring(XML_Results.IndexOf("<DespatchAdviceResponse"));
            XML_Results = XML_Results.Replace("</soapenv:Envelope>", "");
            XML_Results = XML_Results.Replace("</soapenv:Body>", "");

            // After the cut, the text starts with this element, so temp2 is its whole opening tag
            // up to the first ">", attributes included. For example, "<DespatchAdviceResponse
            // xmlns:a=\"u\">" is removed, which leaves the advice elements side by side.
            if (XML_Results.IndexOf("<DespatchAdviceResponse") != -1)
            {
                string temp2 = XML_Results.Substring(XML_Results.IndexOf("<DespatchAdviceResponse"),
                    XML_Results.Substring(XML_Results.IndexOf("<DespatchAdviceResponse")).IndexOf(">") + 1 - XML_Results.IndexOf("<DespatchAdviceResponse"));
                XML_Results = XML_Results.Replace(temp2, "");

                XML_Results = XML_Results.Replace("</DespatchAdviceResponse>", "");
            }

            // Newlines are removed and the ends trimmed, so that nothing is left in strResults
            // once the last advice has been cut off. Carriage returns inside the text stay.
            string strResults = XML_Results.Replace("\n", "").Trim();

            // strVar and nLevel keep the name and depth of the most recent element start, so the
            // Text node that follows is judged by its element. They are not reset between advices.
            string strVar = "";
            int nLevel = 0;
            // strFreightForwarderParty is a section marker. It moves from "" to
            // "FreightForwarderParty", "Delivery" and "ActualShipment" in the header, and becomes
            // "DespatchLine" for each line. strLookFor records whether a depth-4 ID inside a line
            // is a part number or a serial.
            string strFreightForwarderParty = "", strLookFor = "";
            string strFreight_Party = "";
            // Header values are kept here so that each line item can copy the freight party,
            // tracking number, delivery date and asn_guid of its own advice.
            string strTracking_Number = "", strDelivery_Date = "";
            string asn_guid = "", singleXML = "";

            int start = 0, elements = 0;
            // Each pass cuts one despatch advice off the front of strResults and parses it on its
            // own, which is why the section state is cleared at the top of every pass.
            while (strResults != "")
            {
                strFreightForwarderParty = "";
                strLookFor = "";

                elements++;
                // singleXML is the text up to and including the first "</DespatchAdvice>", so
                // start is 0 and XML_Results becomes that same block. For
                // "<DespatchAdvice>…</DespatchAdvice><DespatchAdvice>…", the first pass parses the
                // first block and leaves the second in strResults.
                singleXML = strResults.Substring(0, strResults.IndexOf("</DespatchAdvice>") + "</DespatchAdvice>".Length);
                start = strResults.IndexOf(singleXML, 0);
                XML_Results = strResults.Substring(0, start + singleXML.Length);
                try
                {
                    // Substring at exactly the end returns an empty string, which stops the loop.
                    // The catch also ends the loop when the cut point lies past the end.
                    strResults = strResults.Substring(start + singleXML.Length);
                }
                catch (Exception)
                {
                    strResults = "";
                }

                if (XML_Results != "")
                {
                    StringReader theStringReader = new StringReader(XML_Results);
                    XmlTextReader txtReader = new XmlTextReader(theStringReader);
                    // With no resolver, the reader does not fetch external DTDs or entities named
                    // in the reply.
                    txtReader.XmlResolver = null;

                    DataRow drOverview = null;
                    DataRow drLineItem = null;
                    // Depth counts from 0 at the DespatchAdvice root, so depth 1 is a direct child
                    // of the advice. Text nodes are handled further down, using the depth saved
                    // from their element.
                    while (txtReader.Read())
                    {
                        if (txtReader.NodeType == XmlNodeType.Element)
                        {
                            strVar = txtReader.Name;  // Get the node name
                            nLevel = txtReader.Depth;  // Get the level of depth in the XML (0-based)

                            // Name tests use IndexOf, so longer names that contain the word also
                            // match. In the header this chain only moves the section marker
                            // forward; inside a line it records which identification block is
                            // open.
                            if (strVar.IndexOf("FreightForwarderParty") != -1)
                            {
                                strFreightForwarderParty = "FreightForwarderParty";
                            }
                            else if (strFreightForwarderParty == "FreightForwarderParty" && strVar.IndexOf("Delivery") != -1)
                            {
                                strFreightForwarderParty = "Delivery";
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("ActualShipment") != -1)
                            {
                                strFreightForwarderParty = "ActualShipment";
                            }
                            else if (strFreightForwarderParty == "DespatchLine" && strVar.IndexOf("AdditionalItemIdentification") != -1)
                            {
                                strLookFor = "serial";
                            }
                            else if (strFreightForwarderParty == "DespatchLine" && strVar.IndexOf("SellersItemIdentification") != -1)
                            {
                                strLookFor = "part_number";
                            }

                            // A depth-1 DespatchLine starts a new line. The pending Overview row
                            // is added at the first line, the previous line item is kept only if
                            // it got a part number, and a blank row is started. An advice with no
                            // depth-1 DespatchLine therefore never adds its Overview row.
                            if (strVar.IndexOf("DespatchLine") != -1 && nLevel == 1)
                            {
                                strFreightForwarderParty = "DespatchLine";
                                strLookFor = "";
                                if (drOverview != null)
                                {
                                    dtOverview.Rows.Add(drOverview);
                                    drOverview = null;
                                }

                                if (drLineItem != null && drLineItem["part_number"].ToString() != "")
                                {
                                    dtLineItems.Rows.Add(drLineItem);
                                    drLineItem = null;
                                }

                                drLineItem = dtLineItems.NewRow();
                                SetToBlankIndivRow(drLineItem);
                            }
                        }

                        if (txtReader.NodeType == XmlNodeType.Text)
                        {
                            // A depth-1 element whose name contains "ID" but not "GUID" starts the
                            // Overview row; the GUID check is needed because "GUID" also contains
                            // "ID". The header accumulators are cleared so a new advice does not
                            // inherit the previous advice's values.
                            if (strVar.IndexOf("ID") != -1 && nLevel == 1 && strVar.IndexOf("GUID") == -1)
                            {
                                drOverview = dtOverview.NewRow();

                                drOverview["asn_guid"] = txtReader.Value;
                                asn_guid = txtReader.Value;
                                drOverview["to_address"] = "";

                                strFreight_Party = "";
                                strTracking_Number = "";
                                strDelivery_Date = "";
                            }
                            else if (strVar.IndexOf("GUID") != -1 && nLevel == 1)
                            {
                                drOverview["guid"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("IssueDate") != -1 && nLevel == 1)
                            {
                                // The text is converted to the DateTime column type when it is
                                // assigned.
                                drOverview["issue_date"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("BuyersID") != -1 && nLevel == 2)
                            {
                                drOverview["po_number"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("SellersID") != -1 && nLevel == 2)
                            {
                                drOverview["invoice_number"] = txtReader.Value;
                            }
                            // The same SellersID is the Obbero order number, so this test starts
                            // a chain of its own.
                            if (strVar.IndexOf("SellersID") != -1 && nLevel == 2)
                            {
                                drOverview["obbero_order_num"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "FreightForwarderParty" && strVar.IndexOf("ID") != -1 && nLevel == 3)
                            {
                                // The code under FreightForwarderParty is turned into a shipping
                                // method through the lookup on dbString. The result is also kept
                                // in strFreight_Party for the line items.
                                strFreight_Party = Order.GetShippingMethod_FromCode(
                                    dbString, txtReader.Value.Trim());
                                drOverview["freight_party"] = strFreight_Party;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("ActualDeliveryDateTime") != -1 && nLevel == 2)
                            {
                                // Also stored in strDelivery_Date so that later line items can
                                // copy it.
                                strDelivery_Date = txtReader.Value;
                                drOverview["delivery_date"] = strDelivery_Date;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("CityName") != -1 && nLevel == 3)
                            {
                                drOverview["to_city"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("PostalZone") != -1 && nLevel == 3)
                            {
                                drOverview["to_zip"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("CountrySubentityCode") != -1 && nLevel == 3)
                            {
                                drOverview["to_state"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("Line") != -1 && nLevel == 4 && drOverview["to_address"].ToString() == "")
                            {
                                // Address lines sit at depth 4. Only the first one is kept,
                                // because to_address starts empty and stops being "" once it is
                                // filled.
                                drOverview["to_address"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "ActualShipment" && strVar.IndexOf("ID") != -1 && nLevel == 3)
                            {
                                // The ActualShipment ID is trimmed and kept as the tracking number
                                // for this advice and its lines.
                                strTracking_Number = txtReader.Value.Trim();
                                drOverview["tracking_number"] = strTracking_Number;
                            }

                            // Line fields are read only after a depth-1 DespatchLine has set the
                            // marker, so drLineItem exists whenever these assignments run.
                            if (strFreightForwarderParty == "DespatchLine")
                            {
                                if (strVar.IndexOf("DeliveredQuantity") != -1 && nLevel == 2)
                                {
                                    // The quantity element is where the line picks up the advice's
                                    // asn_guid and header values, so those header elements must
                                    // come earlier in the advice. InvariantCulture parses "2.5" as
                                    // 2.5 whatever the machine's locale.
                                    drLineItem["asn_guid"] = asn_guid;
                                    drLineItem["qty_ship"] = Convert.ToDouble(txtReader.Value, CultureInfo.InvariantCulture);
                                    drLineItem["freight_party"] = strFreight_Party;
                                    drLineItem["tracking_number"] = strTracking_Number;
                                    drLineItem["delivery_date"] = strDelivery_Date;
                                }
                                else if (strVar.IndexOf("BuyersLineID") != -1 && nLevel == 3)
                                {
                                    // The text is converted to the Int32 column when it is
                                    // assigned.
                                    drLineItem["buyers_id"] = txtReader.Value;
                                }
                                else if (strVar.IndexOf("Description") != -1 && nLevel == 3)
                                {
                                    drLineItem["description"] = txtReader.Value.Trim();
                                }
                                else if (strLookFor == "part_number" && strVar.IndexOf("ID") != -1
                                    && nLevel == 4 && drLineItem["part_number"].ToString() == "")
                                {
                                    // Only the first depth-4 ID inside SellersItemIdentification
                                    // becomes the part number; the empty check stops later IDs
                                    // from overwriting it.
                                    drLineItem["part_number"] = txtReader.Value.Trim();
                                }
                                else if (strVar.IndexOf("PriceAmount") != -1 && nLevel == 4
                                    && Convert.ToDouble(drLineItem["price_ea"]) == 0)
                                {
                                    // The first depth-4 PriceAmount wins. A line whose first price
                                    // is 0 can still take a later one.
                                    drLineItem["price_ea"] = Convert.ToDouble(txtReader.Value, CultureInfo.InvariantCulture);
                                }
                                else if (strLookFor == "serial" && strVar.IndexOf("ID") != -1 && nLevel == 4
                                    && drLineItem["serials"].ToString() == "")
                                {
                                    // Only the first serial ID under AdditionalItemIdentification
                                    // is kept, so a line with several serials records just one.
                                    drLineItem["serials"] = txtReader.Value.Trim();
                                }
                            }
                        }
                    }
                    // The last line of an advice has no following DespatchLine to flush it, so it
                    // is added here once the advice has been read, again only if it has a part
                    // number.
                    if (drLineItem != null && drLineItem["part_number"].ToString() != "")
                    {
                        dtLineItems.Rows.Add(drLineItem);
                        drLineItem = null;
                    }
                }
            }

            // The tables can be empty when no advice produced rows; the DataSet is returned either
            // way.
            DataSet dsResults = new DataSet("Results");
            dsResults.Tables.Add(dtOverview);
            dsResults.Tables.Add(dtLineItems);

            return dsResults;
        }

        // Used to process the results of an ASN inquiry
        private DataSet ProcessResults_Current(string XML_Results)
        {
            // Same SOAP-error stop as ProcessResults_New. The parsing rules below match that
            // method; only the trimming of the reply and the splitting into advices differ.
            if (wasSoapError == true) return null;  // Don't continue if server message had error

            // Same extraction as in ProcessResults_New: the text between "<ERROR>" and "</ERROR>"
            // is wrapped in an ApplicationException.
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                string strError = "";
                int nStart = XML_Results.IndexOf("<ERROR>") + 7;
                int nEnd = XML_Results.IndexOf("</ERROR>");
                strError = XML_Results.Substring(nStart, nEnd - nStart);

                throw (new ApplicationException("The Obbero server returned the " +
                    "following error when processing this order inquiry:\r\n\r\n" + strError));
            }

            // Same table layout as ProcessResults_New, so callers get identical columns whichever
            // reply format arrived.
            DataTable dtOverview = new DataTable("Overview");
            dtOverview.Columns.Add("asn_guid", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("invoice_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("po_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("obbero_order_num", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("guid", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_address", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_city", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_state", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("to_zip", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("freight_party", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("tracking_number", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("delivery_date", System.Type.GetType("System.String"));
            dtOverview.Columns.Add("issue_date", System.Type.GetType("System.DateTime"));

            DataTable dtLineItems = new DataTable("LineItems");
            dtLineItems.Columns.Add("asn_guid", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("buyers_id", System.Type.GetType("System.Int32"));
            dtLineItems.Columns.Add("part_number", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("description", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("qty_ship", System.Type.GetType("System.Double"));
            dtLineItems.Columns.Add("price_ea", System.Type.GetType("System.Double"));
            dtLineItems.Columns.Add("serials", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("freight_party", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("tracking_number", System.Type.GetType("System.String"));
            dtLineItems.Columns.Add("delivery_date", System.Type.GetType("System.String"));

            // No prefixes are stripped here. The text is cut to start at the response element, and
            // later at the first "<ns1:DespatchAdvice"; the body and envelope closing tags are
            // removed only when written back to back.
            XML_Results = XML_Results.Substring(XML_Results.IndexOf("<DespatchAdviceResponse"));
            XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>", "");
            XML_Results = XML_Results.Substring(XML_Results.IndexOf("<ns1:DespatchAdvice"));
            XML_Results = XML_Results.Replace("</DespatchAdviceResponse>", "");

            // Unlike ProcessResults_New, newlines are not removed and the text is not trimmed
            // here.
            string strResults = XML_Results;

            string strVar = "";
            int nLevel = 0;
            string strFreightForwarderParty = "", strLookFor = "";
            string strFreight_Party = "";
            string strTracking_Number = "", strDelivery_Date = "";
            string asn_guid = "", singleXML = "";

            int start = 0, elements = 0;
            while (strResults != "")
            {
                strFreightForwarderParty = "";
                strLookFor = "";

                elements++;
                // The closing tag is derived from the opening one. The text up to the end of the
                // first "DespatchAdvice", with "<" removed, gives "ns1:DespatchAdvice", which is
                // wrapped as "</ns1:DespatchAdvice>". start is where that tag begins, so the block
                // runs through its end.
                singleXML = strResults.Substring(0, strResults.IndexOf("DespatchAdvice") + "DespatchAdvice".Length).Replace("<", "");
                singleXML = "</" + singleXML + ">";
                start = strResults.IndexOf(singleXML, 0);
                XML_Results = strResults.Substring(0, start + singleXML.Length);
                try
                {
                    // Whatever follows the closing tag is left for the next pass; an empty
                    // remainder ends the loop, and the catch covers a cut past the end.
                    strResults = strResults.Substring(start + singleXML.Length);
                }
                catch (Exception)
                {
                    strResults = "";
                }

                if (XML_Results != "")
                {
                    StringReader theStringReader = new StringReader(XML_Results);
                    XmlTextReader txtReader = new XmlTextReader(theStringReader);
                    // As in ProcessResults_New, external DTDs and entities are not fetched.
                    txtReader.XmlResolver = null;

                    DataRow drOverview = null;
                    DataRow drLineItem = null;
                    // Element names keep their prefixes here, such as "ns1:" or "cbc:", but the
                    // IndexOf tests still match them, and depths count from the advice root as
                    // before.
                    while (txtReader.Read())
                    {
                        if (txtReader.NodeType == XmlNodeType.Element)
                        {
                            strVar = txtReader.Name;  // Get the node name
                            nLevel = txtReader.Depth;  // Get the level of depth in the XML (0-based)

                            if (strVar.IndexOf("FreightForwarderParty") != -1)
                            {
                                strFreightForwarderParty = "FreightForwarderParty";
                            }
                            else if (strFreightForwarderParty == "FreightForwarderParty" && strVar.IndexOf("Delivery") != -1)
                            {
                                strFreightForwarderParty = "Delivery";
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("ActualShipment") != -1)
                            {
                                strFreightForwarderParty = "ActualShipment";
                            }
                            else if (strFreightForwarderParty == "DespatchLine" && strVar.IndexOf("AdditionalItemIdentification") != -1)
                            {
                                strLookFor = "serial";
                            }
                            else if (strFreightForwarderParty == "DespatchLine" && strVar.IndexOf("SellersItemIdentification") != -1)
                            {
                                strLookFor = "part_number";
                            }

                            // Same flush rules: the Overview row is added at the first depth-1
                            // line, and a previous line item is kept only if it got a part number.
                            if (strVar.IndexOf("DespatchLine") != -1 && nLevel == 1)
                            {
                                strFreightForwarderParty = "DespatchLine";
                                strLookFor = "";
                                if (drOverview != null)
                                {
                                    dtOverview.Rows.Add(drOverview);
                                    drOverview = null;
                                }

                                if (drLineItem != null && drLineItem["part_number"].ToString() != "")
                                {
                                    dtLineItems.Rows.Add(drLineItem);
                                    drLineItem = null;
                                }

                                drLineItem = dtLineItems.NewRow();
                                SetToBlankIndivRow(drLineItem);
                            }
                        }

                        if (txtReader.NodeType == XmlNodeType.Text)
                        {
                            // The GUID exclusion is needed because "GUID" contains "ID". Clearing
                            // the accumulators keeps one advice's freight, tracking and delivery
                            // values out of the next.
                            if (strVar.IndexOf("ID") != -1 && nLevel == 1 && strVar.IndexOf("GUID") == -1)
                            {
                                drOverview = dtOverview.NewRow();

                                drOverview["asn_guid"] = txtReader.Value;
                                asn_guid = txtReader.Value;
                                drOverview["to_address"] = "";

                                strFreight_Party = "";
                                strTracking_Number = "";
                                strDelivery_Date = "";
                            }
                            else if (strVar.IndexOf("GUID") != -1 && nLevel == 1)
                            {
                                drOverview["guid"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("IssueDate") != -1 && nLevel == 1)
                            {
                                drOverview["issue_date"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("BuyersID") != -1 && nLevel == 2)
                            {
                                drOverview["po_number"] = txtReader.Value;
                            }
                            else if (strVar.IndexOf("SellersID") != -1 && nLevel == 2)
                            {
                                drOverview["invoice_number"] = txtReader.Value;
                            }
                            // The same SellersID is the Obbero order number, so this test starts
                            // a chain of its own.
                            if (strVar.IndexOf("SellersID") != -1 && nLevel == 2)
                            {
                                drOverview["obbero_order_num"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "FreightForwarderParty" && strVar.IndexOf("ID") != -1 && nLevel == 3)
                            {
                                // Freight codes are mapped through the lookup on dbString, which
                                // Get_Info set before calling this method.
                                strFreight_Party = Order.GetShippingMethod_FromCode(
                                    dbString, txtReader.Value.Trim());
                                drOverview["freight_party"] = strFreight_Party;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("ActualDeliveryDateTime") != -1 && nLevel == 2)
                            {
                                strDelivery_Date = txtReader.Value;
                                drOverview["delivery_date"] = strDelivery_Date;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("CityName") != -1 && nLevel == 3)
                            {
                                drOverview["to_city"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("PostalZone") != -1 && nLevel == 3)
                            {
                                drOverview["to_zip"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("CountrySubentityCode") != -1 && nLevel == 3)
                            {
                                drOverview["to_state"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "Delivery" && strVar.IndexOf("Line") != -1 && nLevel == 4 && drOverview["to_address"].ToString() == "")
                            {
                                drOverview["to_address"] = txtReader.Value;
                            }
                            else if (strFreightForwarderParty == "ActualShipment" && strVar.IndexOf("ID") != -1 && nLevel == 3)
                            {
                                strTracking_Number = txtReader.Value.Trim();
                                drOverview["tracking_number"] = strTracking_Number;
                            }

                            if (strFreightForwarderParty == "DespatchLine")
                            {
                                if (strVar.IndexOf("DeliveredQuantity") != -1 && nLevel == 2)
                                {
                                    // Copies the advice's header values into the line, so they
                                    // must appear before the line's quantity element.
                                    drLineItem["asn_guid"] = asn_guid;
                                    drLineItem["qty_ship"] = Convert.ToDouble(txtReader.Value, CultureInfo.InvariantCulture);
                                    drLineItem["freight_party"] = strFreight_Party;
                                    drLineItem["tracking_number"] = strTracking_Number;
                                    drLineItem["delivery_date"] = strDelivery_Date;
                                }
                                else if (strVar.IndexOf("BuyersLineID") != -1 && nLevel == 3)
                                {
                                    drLineItem["buyers_id"] = txtReader.Value;
                                }
                                else if (strVar.IndexOf("Description") != -1 && nLevel == 3)
                                {
                                    drLineItem["description"] = txtReader.Value.Trim();
                                }
                                else if (strLookFor == "part_number" && strVar.IndexOf("ID") != -1
                                    && nLevel == 4 && drLineItem["part_number"].ToString() == "")
                                {
                                    drLineItem["part_number"] = txtReader.Value.Trim();
                                }
                                else if (strVar.IndexOf("PriceAmount") != -1 && nLevel == 4
                                    && Convert.ToDouble(drLineItem["price_ea"]) == 0)
                                {
                                    drLineItem["price_ea"] = Convert.ToDouble(txtReader.Value, CultureInfo.InvariantCulture);
                                }
                                else if (strLookFor == "serial" && strVar.IndexOf("ID") != -1 && nLevel == 4
                                    && drLineItem["serials"].ToString() == "")
                                {
                                    drLineItem["serials"] = txtReader.Value.Trim();
                                }
                            }
                        }
                    }
                    // Flushes the final line of the advice, which has no later DespatchLine to
                    // trigger its flush.
                    if (drLineItem != null && drLineItem["part_number"].ToString() != "")
                    {
                        dtLineItems.Rows.Add(drLineItem);
                        drLineItem = null;
                    }
                }
            }

            // Tables are returned even when empty.
            DataSet dsResults = new DataSet("Results");
            dsResults.Tables.Add(dtOverview);
            dsResults.Tables.Add(dtLineItems);

            return dsResults;
        }
    }
}
