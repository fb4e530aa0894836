/*
 * Queries a parts supplier's pricing-and-availability service for a list of part numbers and turns
 * the XML reply into a DataSet named "Results". The DataSet holds a "Main" table with one row per
 * returned item and an "Individual" table with one row per stocking location. Get_StockInformation
 * loads the account settings, builds a request from a header template plus one line per distinct
 * part, and sends it through Send_ItemQuery or reads the reply from OverrideFile_Result. When
 * LimitToQuery caps the batch size, the method calls itself on the remaining parts and gathers the
 * replies in shared fields until the last pass parses them. ProcessResults, or ProcessResults_SAP
 * when isSAP is set, walks the reply with an XmlTextReader and uses the name and depth of the last
 * opened element to decide which column each text value fills.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;


using LanraRel.Config;
using CalvaTia.Text;
using CalvaTia.FileIO;
using CalvaTia.Records;


namespace LanraRel.Records.MasterParts.Obbero.v2
{
	/// <summary>
    /// Handles logic that queries the obbero database.
	/// </summary>
    public class ItemInquiry
    {
        /// <summary>
        /// Raised just before the gathered reply is parsed. With chunked queries it can be raised
        /// once per pass as the recursion unwinds, because outer passes enter the same block after
        /// the innermost one resets the state.
        /// </summary>
        public event GeneralDelegate Processing_Results;
        /// <summary>
        /// Raised from Send_ItemQuery when the PostData object reports that it is using the test
        /// server.
        /// </summary>
        public event GeneralDelegate IsTestServer;
        /// <summary>
        /// Receives the SOAP error text reported by PostData. It is raised only when that text is
        /// non-empty and a handler is attached.
        /// </summary>
        public event GeneralDelegate_String ErrorMessage;
        /// <summary>
        /// Availability locations for the current LocationID, reloaded on every call.
        /// Get_PriorityNumber reads location_code and priority_num from it while a reply is parsed.
        /// </summary>
        private DataTable dtLocations = null;
        /// <summary>
        /// Decimal places used when rounding net prices in both parsers. List and core prices are
        /// stored without rounding.
        /// </summary>
        public int RoundDigits = 2;
        /// <summary>
        /// Reply text gathered across chunked passes. The first pass stores its reply without the
        /// closing response tag, and later passes append only their inner content, so the text
        /// forms one response document once the tag is added back.
        /// </summary>
        private string temp_str = "";
        /// <summary>
        /// True while a recursive pass for the parts beyond LimitToQuery is running. It stops
        /// temp_str and dsTmp from being reset and changes how each reply is merged. The innermost
        /// pass, or a failure in a later pass, sets it back to false.
        /// </summary>
        private bool InNonPrimaryPass = false;
        /// <summary>
        /// Parsed result of the last completed query. It survives the unwinding recursion so every
        /// pass returns the same DataSet, and it is cleared only at the start of a new primary
        /// call.
        /// </summary>
        private DataSet dsTmp = null;
        /// <summary>
        /// Wall-clock times taken just before and after the post. They are written into the
        /// integration log entry for the reply.
        /// </summary>
        private DateTime dtStart;
        private DateTime dtEnd;
        /// <summary>
        /// Set by Send_ItemQuery when the post reported a SOAP error, after which both parsers
        /// return null instead of reading the reply. It is reset on every send, so it reflects only
        /// the most recent pass.
        /// </summary>
        private bool wasSoapError = false;
        /// <summary>
        /// Selects ProcessResults_SAP instead of the standard parser. It is read from the
        /// connection's configuration at the start of each call.
        /// </summary>
        private bool isSAP = false;
        /// <summary>
        /// Path of a file whose text is used as the reply instead of posting a request. An empty
        /// value means a live request is sent.
        /// </summary>
        public string OverrideFile_Result = "";
        /// <summary>
        /// Maximum number of parts sent in one request, where 0 sends the whole list at once. For
        /// example, 25 parts with a limit of 10 are sent in passes of 10, 10 and 5.
        /// </summary>
        public int LimitToQuery = 0;
        /// <summary>
        /// Location code of the closest branch, taken from the loaded settings. A location row with
        /// this code also fills qty_closest on its part row.
        /// </summary>
        private string loc_closest = "";

        /// <summary>
        /// Part array of the most recent pass. Each recursive pass replaces it with its own
        /// remaining slice.
        /// </summary>
        private string[] OriginalListOfParts;

        #region query functions used to find stock at obbero
		/// <summary>
		/// Calls the overloaded Get_StockInformation DataSet function by converting the part info
		/// </summary>
        /// <param name="ConnectionString">SQL connection string.</param>
        /// <param name="LocationID">Location ID number.</param>
        /// <param name="p">Obbero_PartInfo class.</param>
        /// <param name="PO_Number">Purchase order number.</param>
        /// <returns>DataSet</returns>
        public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number, Obbero_PartInfo p)
        {
            // Forwards the parallel arrays held by the part info object. They must be at least as
            // long as PartNumbers, because the other overload indexes all three with the same
            // counter.
            return this.Get_StockInformation(ConnectionString, LocationID, PO_Number, p.PartNumbers, p.Descriptions, p.Qtys);
        }


		/// <summary>
		/// Gets stock information from obbero.
		/// </summary>
        /// <param name="ConnectionString">SQL connection string.</param>
        /// <param name="LocationID">Location ID number.</param>
        /// <param name="PO_Number">Purchase order number.</param>
        /// <param name="PartNumbers">String[] of partnumbers to query.</param>
        /// <param name="Descriptions">String[] of descriptions.</param>
        /// <param name="Qtys">Quantities.</param>
        /// <returns>DataSet</returns>
        public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number, 
            string[] PartNumbers, string[] Descriptions, double[] Qtys)
        {
            // Holds the account validation message. The exception is thrown only after the
            // settings object has been disposed further down.
            string error_check = "";
            DataSet ds = null;

            // A primary call starts with an empty buffer and no previous result. Recursive passes
            // skip this step so that they add to what the first pass gathered.
            if (!InNonPrimaryPass)
            {
                temp_str = "";
                dsTmp = null;
            }

            // Decided per connection string. It selects the parser that runs once every pass has
            // replied.
            isSAP = Config.Options_All.Obbero_IsSAP(ConnectionString);
            string guid = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");

            int i, j;

            if (OriginalListOfParts != null)
            {
                OriginalListOfParts = null;
            }
            // Recorded before the account check, so it is set even when the call ends with a
            // validation error.
            OriginalListOfParts = PartNumbers;

            // Loads the supplier settings for this location: account and party IDs, connection
            // credentials, closest location code, location cap and alternates flag.
            LanraRel.Config.Obbero ob = new Config.Obbero(ConnectionString);
            ob.Load(LocationID);

            // An empty account ID skips the request entirely. The message is thrown after cleanup
            // at the end of the method, not here.
            if (ob.AccountID == "")
            {
                error_check = "Please enter valid account information and try again.";
            }
            else
            {
                // Kept in a field because the parser compares each location code against it to
                // fill qty_closest.
                loc_closest = ob.LocationCode_Closest;

                // The header template ends with an [INSERT_HERE] marker that receives the part
                // lines built below.
                string strXML = ItemQuery_Create_MainXML(PO_Number, ob.AccountID, ob.PartyID);

                // alr_queried records each requested part number wrapped as "[*PN*!]", and an
                // exact repeat within the same pass is skipped. The wrappers keep "12" from
                // matching inside "[*123*!]". Duplicates that fall into different chunks are each
                // sent, because the record is local to one pass.
                string alr_queried = "";
                string partlines = "";
                // The loop stops at LimitToQuery when it is set. Each line keeps its array index
                // i, so skipped duplicates leave gaps in the numbering: parts A, A, B produce
                // lines numbered 1 and 3.
                for (i = 0; i < PartNumbers.Length && (this.LimitToQuery == 0 || i < this.LimitToQuery); i++)
                {
                    if (alr_queried.IndexOf("[*" + PartNumbers[i] + "*!]") == -1)
                    {
                        // Lines are built from the raw part number and then upper-cased, so "abc"
                        // and "ABC" are not seen as duplicates here, even though both are sent as
                        // "ABC".
                        partlines += ItemQuery_Create_PartsRequestXML(PartNumbers[i], Descriptions[i], Qtys[i], i);
                        alr_queried = alr_queried + "[*" + PartNumbers[i] + "*!]";
                    }
                }

                // All part lines are inserted together. The placeholders they carry for the
                // location cap and the alternates flag are then filled for every line at once.
                strXML = strXML.Replace("[INSERT_HERE]", partlines);

                strXML = strXML.Replace("INS_MAXNUMLOCS", ob.MaxNum_Locations.ToString());
                // The alternates setting becomes the literal "true" or "false" that the
                // AllowAlternateItems element carries.
                if (ob.Suggest_Alternates)
                {
                    strXML = strXML.Replace("INS_SUGGALTS", "true");
                }
                else
                {
                    strXML = strXML.Replace("INS_SUGGALTS", "false");
                }

                // strAvail stays empty, so the availability marker inside each part line is
                // replaced with nothing and no location list is sent.
                string strAvail = "";

                if (dtLocations != null)
                {
                    dtLocations = null;
                }

                // Loaded before the request so that location priority numbers are available while
                // the reply is parsed.
                dtLocations = LanraRel.Config.Obbero.GetAvailabilityLocations(ConnectionString, LocationID);

                strXML = strXML.Replace("[*INSERT_AVAILABILITY_HERE*]", strAvail);

                string result = "";

                // With an override file the service is not contacted, so wasSoapError keeps the
                // value from the previous send.
                if (this.OverrideFile_Result == "")
                {
                    result = Send_ItemQuery(ConnectionString, strXML, ob.ConnectionInfo_FromID, ob.ConnectionInfo_CPAID,
                        ob.ConnectionInfo_Username, ob.ConnectionInfo_Password, ob.Use_Test_Server);
                }
                else
                {
                    // The file's text is taken as the complete reply and goes through the same
                    // merging and parsing as a live response.
                    result = CalvaTia.FileIO.ReadTextFile.ReadFile(this.OverrideFile_Result);
                }

                // For a follow-up pass, the opening response tag with exactly this namespace list
                // and the closing tag are removed, so only the inner content is appended to
                // temp_str. An opening tag that differs in any character stays in the text.
                if (InNonPrimaryPass)
                {
                    result = result.Replace("<PricingAndAvailabilityResponse xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\">", "");

                    result = result.Replace("</PricingAndAvailabilityResponse>", "");

                    // Drops a leading CRLF left behind after the opening tag was removed.
                    if (result.Substring(0, 2) == "\r\n")
                    {
                        result = result.Substring(2);
                    }

                    temp_str += result;
                }
                else
                {
                    // On the primary pass the closing tag is removed whenever the list is longer
                    // than LimitToQuery. With a limit of 0 that means any non-empty list, and the
                    // tag is added back before parsing.
                    if (PartNumbers.Length > LimitToQuery)
                    {
                        temp_str = result.Replace("</PricingAndAvailabilityResponse>", "");
                    }
                    else
                    {
                        temp_str = result;
                    }
                }

                // The remaining parts are copied into new arrays starting at index LimitToQuery
                // and handled by a recursive call. With 25 parts and a limit of 10, this pass
                // sends parts 0 to 9 and the call receives 15 parts, which sends 10 of them and
                // then recurses on the last 5.
                if (LimitToQuery != 0 && PartNumbers.Length > LimitToQuery)
                {
                    InNonPrimaryPass = true;
                    // process next set from limited query amount
                    int intCountNew = PartNumbers.Length - this.LimitToQuery;
                    string[] PartNumbers2 = new string[intCountNew];
                    string[] Descriptions2 = new string[intCountNew];
                    double[] Qtys2 = new double[intCountNew];

                    for (j = 0; j < (PartNumbers.Length - this.LimitToQuery); j++)
                    {
                        PartNumbers2[j] = PartNumbers[this.LimitToQuery + j];
                        Descriptions2[j] = Descriptions[this.LimitToQuery + j];
                        Qtys2[j] = Qtys[this.LimitToQuery + j];
                    }

                    // A failure in a later pass clears the shared chunking state before
                    // rethrowing, so the next call starts as a primary pass.
                    try
                    {
                        Get_StockInformation(ConnectionString, LocationID, PO_Number, PartNumbers2, Descriptions2, Qtys2);
                    }
                    catch (Exception)
                    {
                        InNonPrimaryPass = false;
                        temp_str = "";
                        throw;
                    }
                }

                // True in a single-pass call and in the last chunked pass, which has no parts
                // beyond the limit. That pass parses the joined reply and resets the state. Outer
                // passes then see InNonPrimaryPass false and enter too, but temp_str is empty by
                // then, so they only raise the event.
                if (!InNonPrimaryPass || (InNonPrimaryPass && PartNumbers.Length <= LimitToQuery))
                {
                    if (this.Processing_Results != null)
                    {
                        this.Processing_Results();
                    }

                    // Restores the closing tag removed from the first reply so the joined text is
                    // one response element.
                    if (temp_str != "" && temp_str.IndexOf("</PricingAndAvailabilityResponse>") == -1)
                    {
                        temp_str += "</PricingAndAvailabilityResponse>";
                    }

                    // An empty reply skips parsing, which leaves dsTmp null as it was set at the
                    // start of the primary call.
                    if (temp_str != "")
                    {
                        // Returns null after a SOAP error. Error elements in the reply make the
                        // parser throw ApplicationException, which propagates to the caller.
                        dsTmp = ProcessResults(temp_str);
                    }

                    InNonPrimaryPass = false;
                    temp_str = "";

                }
            }

            // The settings object is released before any validation exception is thrown.
            ob.DisposeEverything();
            ob = null;

            if (error_check != "")
            {
                throw new ApplicationException(error_check);
            }

            // return the main result once it's done
            if (ds == null && dsTmp != null)
            {
                // The parsed DataSet is serialized and written to the integration log. Any failure
                // while logging is ignored so that it cannot keep the result from being returned.
                try
                {
                    StringWriter writer = new System.IO.StringWriter();
                    dsTmp.WriteXml(writer);
                    Common.LogIntegration(ConnectionString, 0, 1, 10, writer.ToString(), 0, 0, "", "", true);
                }
                catch (Exception)
                { }

                return dsTmp;
            }
            else
            {
                // Taken when no DataSet was parsed, for example after a SOAP error, an empty reply
                // or a failed account check. The method then returns null.
                try
                {
                    StringWriter writer = new System.IO.StringWriter();
                    ds.WriteXml(writer);
                    Common.LogIntegration(ConnectionString, 0, 1, 10, writer.ToString(), 0, 0, "", "", true);
                }
                catch (Exception)
                { }

                return ds;
            }
            
        }


		/// <summary>
		/// Send an item query and get a result.
		/// </summary>
        /// <param name="XML_Info">XML to send.</param>
        /// <param name="Header_FromID">FromID.</param>
        /// <param name="Header_CPAID">CPA number.</param>
        /// <param name="Connection_Username">Connection username.</param>
        /// <param name="Connection_Password">Connection password.</param>
        /// <param name="TestServer">Is this the test server?</param>
        /// <returns>XML result of query.</returns>
        private string Send_ItemQuery(string ConnectionString, string XML_Info, string Header_FromID, string Header_CPAID,
            string Connection_Username, string Connection_Password, bool TestServer)
        {
            // Cleared before each post so that an error from an earlier pass does not stop a later
            // reply from being parsed.
            wasSoapError = false;

            // PostData carries the connection headers and credentials for the post, together with
            // the SAP flag.
            PostData pd = new PostData(ConnectionString, Header_FromID, Header_CPAID,
                Connection_Username, Connection_Password, TestServer, isSAP);

            // The test-server notice is raised before the post, so listeners learn about it even
            // if the post fails.
            if (pd.IsTestServer && this.IsTestServer != null)
            {
                this.IsTestServer();
            }

            // The timestamps bracket only the post itself. They are logged with the reply in the
            // "F" full date and time pattern.
            dtStart = System.DateTime.Now;
            string result = pd.PostDataAndReceiveResults("PricingAndAvailability", XML_Info);
            dtEnd = System.DateTime.Now;

            // Request and reply are logged as separate entries, and only the reply entry carries
            // the start and end times.
            Common.LogIntegration(ConnectionString, 0, 1, 0, XML_Info, 0, 0, "", "", false);
            Common.LogIntegration(ConnectionString, 0, 1, 0, result, 0, 0, dtStart.ToString("F"), dtEnd.ToString("F"), true);



            // A non-empty SOAP error notifies listeners, if any, and marks the pass so that the
            // parsers return null. The reply text is still returned and merged into the buffer.
            if (pd.SOAP_Error != "" && this.ErrorMessage != null)
            {
                this.ErrorMessage(pd.SOAP_Error);
            }

            if (pd.SOAP_Error != "")
            {
                wasSoapError = true;
            }

            return result;
        }


		#endregion

		#region creation of xml items to request stock

		/// <summary>
        /// Create main header XML included in every request.
		/// </summary>
        /// <param name="PurchaseOrder">Purchase order number.</param>
        /// <param name="AccountID">Obbero Account ID</param>
        /// <param name="PartyID">PartyID</param>
		/// <returns>XML</returns>
        private string ItemQuery_Create_MainXML(string PurchaseOrder, string AccountID, string PartyID)
		{
            // Both values pass through Common.FixXML. The template has no purchase order
            // placeholder, so only the account ID reaches the request.
            PurchaseOrder = Common.FixXML(PurchaseOrder);
            AccountID = Common.FixXML(AccountID);

            string strOutput = "";

            // The root element declares the UBL component namespaces. The default namespace is the
            // supplier's PricingAndAvailability schema, so unprefixed child elements belong to it.
            strOutput = "<PricingAndAvailability xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\" xmlns:sst=\"urn:oasis:names:specification:ubl:schema:xsd:SubstitutionStatusCode-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"urn:obbero:names:specification:ubl:schema:xsd:PricingAndAvailability-1.0\" xsi:schemaLocation=\"urn:obbero:names:specification:ubl:schema:xsd:PricingAndAvailability-1.0 ../xsd/maindoc/PricingAndAvailability-1.0.xsd\">";
            // INS_ tokens are placeholders replaced at the end of this method. The [INSERT_HERE]
            // marker is left for Get_StockInformation to fill.
            strOutput = strOutput + "<cbc:IssueDate>INS_ISSUEDATE</cbc:IssueDate>";
            strOutput = strOutput + "<GUID>INS_GUID</GUID>";
            strOutput = strOutput + "<TransactionCurrencyCode>USD</TransactionCurrencyCode>";
            strOutput = strOutput + "<ProcurementGroup><GroupID></GroupID><AdditionalDocumentReference><cac:ID></cac:ID></AdditionalDocumentReference></ProcurementGroup>";

            strOutput = strOutput + "<cac:BuyerParty>";

            strOutput = strOutput + "<cac:BuyerAssignedAccountID>INS_BUYERACCOUNTID</cac:BuyerAssignedAccountID>";
            strOutput = strOutput + "<cac:SellerAssignedAccountID>INS_SELLERACCOUNTID</cac:SellerAssignedAccountID>";
            strOutput = strOutput + "<cac:AdditionalAccountID>1</cac:AdditionalAccountID>";

            strOutput = strOutput + "<cac:Party>";
            strOutput = strOutput + "<cac:PartyIdentification><cac:ID>INS_PARTYIDENT</cac:ID></cac:PartyIdentification>";

            strOutput = strOutput + "<cac:Contact>";
            strOutput = strOutput + "<cbc:Name>INS_CONTACT</cbc:Name>";
            strOutput = strOutput + "<cbc:Telephone>INS_PHONE</cbc:Telephone>";
            strOutput = strOutput + "<cbc:ElectronicMail>INS_EMAIL</cbc:ElectronicMail>";
            strOutput = strOutput + "</cac:Contact>";

            strOutput = strOutput + "</cac:Party>";

            strOutput = strOutput + "</cac:BuyerParty>";

            // The caller replaces this marker with one PriceAndAvailabilityLine per distinct part.
            strOutput = strOutput + "[INSERT_HERE]";

            strOutput = strOutput + "</PricingAndAvailability>";

            // Each request gets a new GUID. The issue date uses the sortable pattern
            // yyyy-MM-ddTHH:mm:ss in local time.
            strOutput = strOutput.Replace("INS_GUID", Guid.NewGuid().ToString());
            strOutput = strOutput.Replace("INS_ISSUEDATE", DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
            // Buyer account and contact fields are sent empty. The seller-assigned account ID
            // carries the configured account ID, and the party identification carries PartyID.
            strOutput = strOutput.Replace("INS_BUYERACCOUNTID", "");
            strOutput = strOutput.Replace("INS_SELLERACCOUNTID", AccountID);
            strOutput = strOutput.Replace("INS_PARTYIDENT", PartyID);
            strOutput = strOutput.Replace("INS_CONTACT", "");
            strOutput = strOutput.Replace("INS_PHONE", "");
            strOutput = strOutput.Replace("INS_EMAIL", "");
            strOutput = strOutput.Replace("INS_STATE", "");
            strOutput = strOutput.Replace("INS_ADDLINE1", "");
            strOutput = strOutput.Replace("INS_ADDLINE2", "");

			return strOutput;
		}

		
		/// <summary>
        /// Create part request XML.
		/// </summary>
        /// <param name="PartNumber">PartNumber</param>
        /// <param name="Description">Description</param>
        /// <param name="Qty">Quantity</param>
        /// <param name="on_part_number"></param>
		/// <returns>XML</returns>
        private string ItemQuery_Create_PartsRequestXML(string PartNumber, string Description, double Qty, int on_part_number)
		{
            // The part number is passed through TextFuncs.Left with 25, escaped with Common.FixXML
            // and upper-cased before it is inserted.
            PartNumber = Common.FixXML(TextFuncs.Left(PartNumber, 25)).ToUpper();
            // Description is blanked, so the Description element is always sent empty whatever the
            // caller passed.
            Description = "";
            string strOutput = "";

            strOutput = strOutput + "<PriceAndAvailabilityLine>";

            // INS_MAXNUMLOCS and INS_SUGGALTS are not filled here. Get_StockInformation replaces
            // them after all the lines have been joined.
            strOutput = strOutput + "<cbc:Note></cbc:Note><MaxNumLocations>INS_MAXNUMLOCS</MaxNumLocations><AllowReplacedItem>true</AllowReplacedItem><AllowAlternateItems>INS_SUGGALTS</AllowAlternateItems>";
            strOutput = strOutput + "<LineItem>";
            // BuyersID is the one-based position in the caller's array, so index 0 gives "1".
            strOutput = strOutput + "<BuyersID>INS_ONPARTNUM</BuyersID>";
            strOutput = strOutput + "<cbc:Quantity quantityUnitCode=\"EA\">INS_QTY</cbc:Quantity>";
            strOutput = strOutput + "<cac:Item>";
            strOutput = strOutput + "<cbc:Description>INS_DESCRIPTION</cbc:Description>";
            strOutput = strOutput + "<cac:BuyersItemIdentification><cac:ID></cac:ID></cac:BuyersItemIdentification>";
            strOutput = strOutput + "<cac:SellersItemIdentification><cac:ID>INS_PARTNUMBER</cac:ID></cac:SellersItemIdentification>";
            strOutput = strOutput + "<cac:ManufacturersItemIdentification><cac:ID/></cac:ManufacturersItemIdentification>";
            strOutput = strOutput + "<cac:StandardItemIdentification><cac:ID/></cac:StandardItemIdentification>";
            strOutput = strOutput + "<cac:AdditionalItemIdentification><cac:ID/></cac:AdditionalItemIdentification>";
            strOutput = strOutput + "<cac:AdditionalItemIdentification><cac:ID/></cac:AdditionalItemIdentification>";
            strOutput = strOutput + "</cac:Item>";

            // Get_StockInformation replaces this marker with strAvail after the lines are
            // inserted.
            strOutput = strOutput + "[*INSERT_AVAILABILITY_HERE*]";

            strOutput = strOutput + "</LineItem>";
            strOutput = strOutput + "</PriceAndAvailabilityLine>";

            strOutput = strOutput.Replace("INS_ONPARTNUM", (on_part_number + 1).ToString());
            strOutput = strOutput.Replace("INS_DESCRIPTION", Description);
            strOutput = strOutput.Replace("INS_PARTNUMBER", PartNumber);
            // Qty.ToString uses the current culture, so under a culture with a comma decimal
            // separator 2.5 is written as "2,5".
            strOutput = strOutput.Replace("INS_QTY", Qty.ToString());

			return strOutput;
		}


		/// <summary>
		/// Create location availability based on a table of locations
		/// </summary>
        /// <param name="dt">DataTable</param>
		/// <returns>XML</returns>
        private string ItemQuery_Create_LocationAvailability(DataTable dt)
		{
            // Returns an empty string for a table with no rows. Otherwise it returns an
            // Availability element with one Location per row, built from location_code,
            // location_city, location_state and location_airport.
            string strOutput = "";

            if (dt.Rows.Count > 0)
            {
                strOutput = "<Availability>";

                for (int i = 0; i < (dt.Rows.Count); i++)
                {
                    strOutput = strOutput + "<Location><LocationCode>" + dt.Rows[i]["location_code"].ToString() + "</LocationCode>" +
                        "<City>" + dt.Rows[i]["location_city"].ToString() + "</City>" + 
                        "<State>" + dt.Rows[i]["location_state"].ToString() + "</State>" +
                        "<AirPortCode>" + dt.Rows[i]["location_airport"].ToString() +
                        "</AirPortCode></Location>";
                }

                strOutput = strOutput + "</Availability>";
            }

			return strOutput;
		}

		#endregion
		
		#region process xml results from obbero

        /// <summary>
        /// Sets blanks.
        /// </summary>
        /// <param name="drI">DataRow</param>
        private void SetBlanks_IndivDT(DataRow drI)
        {
            // Defaults for a new location row. A qty of -1 marks that no QtyOnHand has been read
            // yet, so both parsers accept only the first quantity and turn the marker into 0 when
            // the row is stored at the start of the next item or at the end.
            drI["location_code"] = "";
            drI["location_city"] = "";
            drI["location_state"] = "";
            drI["location_airport"] = "";
            drI["qty"] = -1;
            drI["qty_min"] = 0;
            drI["price_net"] = 0;
            drI["price_list"] = 0;
        }


        private int Get_PriorityNumber(string LocationCode)
        {
            // Returns 100 when dtLocations is null or no row matches. The loop stops at the first
            // matching location code, except that a match whose own priority is 100 lets the scan
            // continue.
            int i = 100;

            if (dtLocations != null)
            {
                for (int j = 0; j < dtLocations.Rows.Count && i == 100; j++)
                {
                    if (dtLocations.Rows[j]["location_code"].ToString() == LocationCode)
                    {
                        i = Convert.ToInt32(dtLocations.Rows[j]["priority_num"]);
                    }
                }
            }

            return i;
        }

		/// <summary>
		/// Takes xml results from obbero and puts them into an orginized dataset of results.
		/// </summary>
        /// <param name="XML_Results">XML Obbero Results</param>
		/// <returns>DataSet</returns>
        private DataSet ProcessResults(string XML_Results)
        {
            // SAP connections use their own parser, which returns tables of the same shape.
            if (isSAP)
            {
                return ProcessResults_SAP(XML_Results);
            }
            else
            {
                // After a SOAP error in the last send, null is returned without looking at the
                // reply.
                if (wasSoapError)
                {
                    return null;
                }

                int i = 0;
                int j = 0;

                string error_msg = "";

                // The message is the text between <ns:Error> and </ns:Error> with the ID and
                // Description tags, line feeds and "||" removed.
                if (XML_Results.IndexOf("<ns:Error>") != -1)
                {
                    i = XML_Results.IndexOf("<ns:Error>") + "<ns:Error>".Length;
                    j = XML_Results.IndexOf("</ns:Error>");

                    if (i != -1 && j != -1)
                    {
                        error_msg = XML_Results.Substring(i, j - i);

                        // "</ns:Description" is removed without its ">", so
                        // "<ns:ID>E1</ns:ID><ns:Description>Bad</ns:Description>" becomes
                        // "E1Bad>". An error block with an empty ID and description reduces to ">"
                        // alone.
                        error_msg = error_msg.Replace("<ns:ID>", "").Replace("</ns:ID>", "").Replace("\n", "").Replace("||", "").Replace("<ns:Description>", "").Replace("</ns:Description", "").Trim();

                        // A bare ">" means the error block was empty, so parsing continues. Any
                        // other text is thrown as the message.
                        if (error_msg != ">")
                        {
                            throw new System.ApplicationException(error_msg);
                        }
                    }
                }

                // An uppercase ERROR element aborts parsing and puts its content in the exception
                // message.
                if (XML_Results.IndexOf("<ERROR>") != -1)
                {
                    error_msg = "";

                    i = XML_Results.IndexOf("<ERROR>") + ("<ERROR>").Length;
                    j = XML_Results.IndexOf("</ERROR>");

                    // Without a closing </ERROR> tag, the generic message asking to check the logs
                    // is used instead.
                    if (i != -1 && j != -1)
                    {
                        error_msg = XML_Results.Substring(i, j - i);
                        throw new System.ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + error_msg);
                    }
                    else
                    {
                        throw new System.ApplicationException("The Obbero server returned a generic error when processing this order.  Please check the logs.");
                    }
                }


                // Main holds one row per returned item, covering requested parts, proposed
                // alternates and the originals named by substitutions, with their quantities,
                // prices and alternate links.
                DataTable dtMain = new DataTable("Main");

                dtMain.Columns.Add("part_number", Type.GetType("System.String"));
                dtMain.Columns.Add("line_code", Type.GetType("System.String"));
                dtMain.Columns.Add("description", Type.GetType("System.String"));
                dtMain.Columns.Add("qty_closest", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_central", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_total", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_total_with_alts", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_min", Type.GetType("System.Double"));
                dtMain.Columns.Add("price_net", Type.GetType("System.Double"));
                dtMain.Columns.Add("price_list", Type.GetType("System.Double"));
                dtMain.Columns.Add("core_price", Type.GetType("System.Double"));
                dtMain.Columns.Add("alternate_is", Type.GetType("System.Boolean"));
                dtMain.Columns.Add("alternate_main_pn", Type.GetType("System.String"));
                dtMain.Columns.Add("unit_measure", Type.GetType("System.String"));
                dtMain.Columns.Add("part_number_original", Type.GetType("System.String"));
                dtMain.Columns.Add("manufacturer", Type.GetType("System.String"));

                // Individual holds one row per location listed for an item. It ties back to the
                // item through part_number and to the requested part through alternate_main_pn.
                DataTable dtIndiv = new DataTable("Individual");

                dtIndiv.Columns.Add("part_number", Type.GetType("System.String"));
                dtIndiv.Columns.Add("line_code", Type.GetType("System.String"));
                dtIndiv.Columns.Add("manufacturer", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_code", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_city", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_state", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_airport", Type.GetType("System.String"));
                dtIndiv.Columns.Add("qty", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("qty_min", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("price_net", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("price_list", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("alternate_main_pn", Type.GetType("System.String"));
                dtIndiv.Columns.Add("priority_num", Type.GetType("System.Int32"));

                // Parse state: path and depth of the last opened element, the current item's part
                // number, line code and manufacturer, the requested part that alternates attach to
                // (part_number_new), its package quantity, and the kind of line item being read.
                string path = "";
                int intPathDepth = 0;
                string prev_part_number = "";
                string prev_line_code = "";
                string manuf = "";
                string obbero_num = "";
                string part_number_new = "";
                double prev_min_qty = 0;
                string type_is = "";

                // modifications
                XML_Results = XML_Results.Replace("ns:PricingAndAvailabilityResponse", "PricingAndAvailabilityResponse");
                // Prefixed names are rewritten to the unprefixed names the parser compares
                // against. Replacing "ns:QtyOnHand" also strips the prefix from QtyOnHandAtCentral
                // and QtyOnHandAtAllLocations, which are matched with IndexOf.
                XML_Results = XML_Results.Replace("SOAP-ENV:Body", "soapenv:Body");
                XML_Results = XML_Results.Replace("SOAP-ENV:Envelope", "soapenv:Envelope");

                XML_Results = XML_Results.Replace("ns:LineItem", "LineItem");
                XML_Results = XML_Results.Replace("ns:SellerProposedLineItem", "SellerProposedLineItem");
                XML_Results = XML_Results.Replace("ns:SellerSubstitutedLineItem", "SellerSubstitutedLineItem");
                XML_Results = XML_Results.Replace("ns:LocationCode", "LocationCode");
                XML_Results = XML_Results.Replace("ns:City", "City");
                XML_Results = XML_Results.Replace("ns:State", "State");
                XML_Results = XML_Results.Replace("ns:AirPortCode", "AirPortCode");
                XML_Results = XML_Results.Replace("ns:NetPriceInUSD", "NetPriceInUSD");
                XML_Results = XML_Results.Replace("ns:ListPriceInUSD", "ListPriceInUSD");
                XML_Results = XML_Results.Replace("ns:CorePriceInUSD", "CorePriceInUSD");
                XML_Results = XML_Results.Replace("ns:QtyOnHand", "QtyOnHand");

                // Text before the response start tag and after its closing tag, such as a SOAP
                // envelope, is cut away. The reply must contain both tags, or Substring throws.
                XML_Results = XML_Results.Substring(XML_Results.IndexOf("<PricingAndAvailabilityResponse"));
                XML_Results = XML_Results.Substring(0, XML_Results.IndexOf("</PricingAndAvailabilityResponse>") + ("</PricingAndAvailabilityResponse>").Length);

                XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>", "");

                string guid = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");

                // Setting XmlResolver to null stops the reader from fetching external resources
                // referenced by the reply.
                StringReader srdr = new StringReader(XML_Results);
                XmlTextReader xmlr = new XmlTextReader(srdr);
                xmlr.XmlResolver = null;
                DataRow drParts = null;
                DataRow drIndiv = null;

                // Element nodes update path and depth, and each text node is then assigned
                // according to that last element. With the response root at depth 0, the parser
                // expects line item elements at depth 2, quantity and description fields at depth
                // 4, item IDs and location fields at depth 5, and prices and QtyOnHand at depth 6.
                while (xmlr.Read())
                {
                    switch (xmlr.NodeType)
                    {
                        case XmlNodeType.Text:
                            break;
                        case XmlNodeType.Element:
                            path = xmlr.Name;
                            intPathDepth = xmlr.Depth;

                            // type_is changes only at a depth-2 element, so everything beneath a
                            // line item is read in that item's mode until the next one starts.
                            if (xmlr.Name == "LineItem" && intPathDepth == 2)
                            {
                                type_is = "LineItem";
                            }
                            else if (xmlr.Name == "SellerProposedLineItem" && intPathDepth == 2)
                            {
                                type_is = "SellerProposedLineItem";
                            }
                            else if (xmlr.Name == "SellerSubstitutedLineItem" && intPathDepth == 2)
                            {
                                type_is = "SellerSubstitutedLineItem";
                            }
                            break;
                    }

                    if (xmlr.NodeType == XmlNodeType.Text)
                    {
                        if (type_is == "LineItem")
                        {
                            // QtyOnHandAtCentral begins each requested item. The previous part row
                            // and its pending location row are stored, and the per-item state is
                            // cleared.
                            if (path.IndexOf("QtyOnHandAtCentral") != -1 && intPathDepth == 4)
                            {
                                #region if we are starting a new part run, take the old one and add it in - also start storing original values
                                if (drParts != null)
                                {
                                    dtMain.Rows.Add(drParts);
                                    drParts = null;

                                    // A location that never received a QtyOnHand is stored with 0
                                    // instead of the -1 marker.
                                    if (drIndiv != null)
                                    {
                                        if (Convert.ToDouble(drIndiv["qty"]) == -1)
                                        {
                                            drIndiv["qty"] = 0;
                                        }

                                        dtIndiv.Rows.Add(drIndiv);
                                        drIndiv = null;
                                    }
                                }
                                prev_part_number = "";
                                prev_line_code = "";
                                part_number_new = "";
                                manuf = "";
                                prev_min_qty = 0;
                                #endregion

                                // qty_total_with_alts starts at 0 and is recalculated from the
                                // location rows after parsing.
                                drParts = dtMain.NewRow();
                                drParts["qty_central"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);

                                drParts["qty_total_with_alts"] = 0;
                                drParts["qty_closest"] = 0;
                                drParts["qty_min"] = 0;
                                drParts["line_code"] = "";
                            }
                            else if (path.IndexOf("QtyOnHandAtAllLocations") != -1 && intPathDepth == 4)
                            {
                                // Total on hand across all locations, as reported by the service.
                                drParts["qty_total"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("StandardPackageQuantity") != -1 && intPathDepth == 4)
                            {
                                // The package quantity is also kept in prev_min_qty so that each
                                // location row of this item copies it.
                                drParts["qty_min"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                prev_min_qty = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("ID") != -1 && intPathDepth == 5 && drParts["part_number"].ToString() == "")
                            {
                                // The first depth-5 text whose element name contains "ID" becomes
                                // the part number. Later IDs in the same item are ignored because
                                // the column is no longer empty; NewRow leaves it DBNull, whose
                                // ToString is empty.
                                drParts["part_number"] = xmlr.Value.Trim();
                                drParts["part_number_original"] = "";
                                drParts["alternate_is"] = false;
                                drParts["alternate_main_pn"] = "";

                                // The line code is derived once per item through
                                // PostData.Get_LineCode.
                                if (prev_line_code == "")
                                {
                                    prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                    drParts["line_code"] = prev_line_code;
                                }


                                // part_number_new remembers the requested part, so the proposed
                                // alternates that follow and all location rows point back to it.
                                prev_part_number = xmlr.Value.Trim();
                                part_number_new = xmlr.Value.Trim();

                            }
                            else if (path.IndexOf("Description") != -1 && intPathDepth == 4 && drParts["description"].ToString() == "")
                            {
                                // Only the first description text for the item is kept.
                                drParts["description"] = xmlr.Value.Trim();
                            }
                                
                            else if (path.IndexOf("ManufactureName") != -1 && intPathDepth == 4)
                            {
                                // The manufacturer passes through TextFuncs.Left with 12. It is
                                // also kept in manuf for location rows and substitution rows.
                                drParts["manufacturer"] = TextFuncs.Left(xmlr.Value.Trim(), 12);
                                manuf = TextFuncs.Left(xmlr.Value.Trim(), 12);
                            }

                            // This check sits outside the else-if chain. It retries the line code
                            // on a later ID containing "=" when the first ID yielded an empty one.
                            if (path.IndexOf("ID") != -1 && intPathDepth == 5 && xmlr.Value.IndexOf("=") != -1 && prev_part_number != "" && prev_line_code == "")
                            {
                                prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                drParts["line_code"] = prev_line_code;
                            }
                        }
                        else if (type_is == "SellerProposedLineItem")
                        {
                            // A proposed alternate starts its own Main row, like a requested item,
                            // when its QtyOnHandAtCentral arrives.
                            if (path.IndexOf("QtyOnHandAtCentral") != -1 && intPathDepth == 4)
                            {
                                #region if we are starting a new part run, take the old one and add it in - also start storing original values
                                if (drParts != null)
                                {
                                    dtMain.Rows.Add(drParts);
                                    drParts = null;

                                    if (drIndiv != null)
                                    {
                                        if (Convert.ToDouble(drIndiv["qty"]) == -1)
                                        {
                                            drIndiv["qty"] = 0;
                                        }

                                        dtIndiv.Rows.Add(drIndiv);
                                        drIndiv = null;
                                    }
                                }
                                // Unlike a requested item, prev_line_code, manuf and
                                // part_number_new are kept, so the alternate inherits them from
                                // the requested item it follows.
                                prev_part_number = "";
                                prev_min_qty = 0;
                                #endregion

                                // qty_min and qty_total_with_alts are not preset here; qty_min is
                                // filled from StandardPackageQuantity and the total after parsing.
                                drParts = dtMain.NewRow();
                                drParts["qty_central"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                drParts["qty_closest"] = 0;
                                drParts["line_code"] = "";
                            }
                            else if (path.IndexOf("QtyOnHandAtAllLocations") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_total"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("StandardPackageQuantity") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_min"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                prev_min_qty = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }

                            else if (path.IndexOf("ID") != -1 && intPathDepth == 5 && drParts["part_number"].ToString() == "")
                            {
                                // The line code is taken from the alternate's ID only if the
                                // requested item did not already supply one.
                                if (prev_line_code == "")
                                {
                                    prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                    drParts["line_code"] = prev_line_code;
                                }
                                // The "=" plus line code suffix is removed. If the line code is
                                // "XY", the ID "P100=XY" is stored as "P100" and flagged as an
                                // alternate of part_number_new.
                                drParts["part_number"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");
                                drParts["alternate_is"] = true;
                                drParts["alternate_main_pn"] = part_number_new;
                                prev_part_number = drParts["part_number"].ToString();
                            }
                            else if (path.IndexOf("Description") != -1 && intPathDepth == 4 && drParts["description"].ToString() == "")
                            {
                                drParts["description"] = xmlr.Value.Trim();
                            }

                            else if (path.IndexOf("ManufactureName") != -1 && intPathDepth == 4)
                            {
                                drParts["manufacturer"] = TextFuncs.Left(xmlr.Value.Trim(), 12);
                                manuf = TextFuncs.Left(xmlr.Value.Trim(), 12);
                            }
                        }
                        else if (type_is == "SellerSubstitutedLineItem")
                        {
                            // In a substitution, each depth-5 ID names the original part that the
                            // current row replaces. The current row is marked as an alternate and
                            // records that number in alternate_main_pn and part_number_original.
                            if (path.IndexOf("ID") != -1 && intPathDepth == 5)
                            {
                                prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                drParts["line_code"] = prev_line_code;
                                drParts["alternate_main_pn"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");
                                
                                drParts["alternate_is"] = true;
                                drParts["part_number_original"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");

                                // A new Main row with zero quantities and prices is added for the
                                // original number, carrying the current manufacturer.
                                DataRow drAlts = dtMain.NewRow();
                                drAlts["part_number"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");
                                drAlts["manufacturer"] = manuf;
                                drAlts["description"] = "";
                                drAlts["qty_closest"] = 0;
                                drAlts["qty_central"] = 0;
                                drAlts["qty_total"] = 0;
                                // Copies the replacing item's totals, although the loop after
                                // parsing recalculates qty_total_with_alts for every Main row.
                                drAlts["qty_total_with_alts"] = drParts["qty_total"];
                                drAlts["qty_min"] = drParts["qty_min"];
                                drAlts["price_net"] = 0;
                                drAlts["price_list"] = 0;
                                drAlts["core_price"] = 0;
                                drAlts["alternate_is"] = false;
                                drAlts["alternate_main_pn"] = "";
                                drAlts["unit_measure"] = "";
                                drAlts["part_number_original"] = "";

                                dtMain.Rows.Add(drAlts);
                            }
                        }

                        // Location handling runs in all three modes, after the mode-specific
                        // checks.
                        if (path == "LocationCode" && intPathDepth == 5)
                        {
                            #region if we are starting a new individual row, take the old one and add it in - also start storing original values
                            if (drIndiv != null)
                            {
                                dtIndiv.Rows.Add(drIndiv);
                                drIndiv = null;
                            }
                            #endregion

                            // Each LocationCode starts a new Individual row and first stores the
                            // pending one. The new row takes the current item's part number, line
                            // code, manufacturer and package quantity, and links to the requested
                            // part through alternate_main_pn.
                            drIndiv = dtIndiv.NewRow();
                            SetBlanks_IndivDT(drIndiv);
                            // set blank values for new individual row

                            drIndiv["part_number"] = prev_part_number;
                            drIndiv["alternate_main_pn"] = part_number_new;
                            drIndiv["line_code"] = prev_line_code;
                            drIndiv["manufacturer"] = manuf;
                            drIndiv["location_code"] = xmlr.Value.Trim();

                            // Priority comes from the configured locations, or is 100 when the
                            // code is not listed.
                            drIndiv["priority_num"] = Get_PriorityNumber(xmlr.Value.Trim());

                            drIndiv["qty_min"] = prev_min_qty;
                        }
                        else if (path == "City" && intPathDepth == 5 && drIndiv["location_city"].ToString() == "")
                        {
                            // City, state and airport each keep the first value read for the
                            // location.
                            drIndiv["location_city"] = xmlr.Value.Trim();
                        }
                        else if (path == "State" && intPathDepth == 5 && drIndiv["location_state"].ToString() == "")
                        {
                            drIndiv["location_state"] = xmlr.Value.Trim();
                        }
                        else if (path == "AirPortCode" && intPathDepth == 5 && drIndiv["location_airport"].ToString() == "")
                        {
                            drIndiv["location_airport"] = xmlr.Value.Trim();
                        }
                        else if (path == "NetPriceInUSD" && intPathDepth == 6)
                        {                         
                            // The net price is rounded to RoundDigits, so 12.3456 with 2 digits
                            // becomes 12.35. It is written to both the location and the item, so
                            // the item ends up with the net price of the last location that
                            // reported one.
                            drParts["price_net"] = Math.Round(PostData.Convert_ToDouble(xmlr.Value), RoundDigits);
                            drIndiv["price_net"] = Math.Round(PostData.Convert_ToDouble(xmlr.Value), RoundDigits);
                        }
                        else if (path == "ListPriceInUSD" && intPathDepth == 6)
                        {
                            // The list price is copied to the item and the location in the same
                            // way, without rounding.
                            drParts["price_list"] = PostData.Convert_ToDouble(xmlr.Value);
                            drIndiv["price_list"] = PostData.Convert_ToDouble(xmlr.Value);
                        }
                        else if (path == "CorePriceInUSD" && intPathDepth == 6 && drParts["core_price"].ToString() == "")
                        {
                            // Only the first core price per item is kept; once the column is
                            // filled it no longer converts to an empty string.
                            drParts["core_price"] = PostData.Convert_ToDouble(xmlr.Value);
                        }
                        else if (path == "QtyOnHand" && intPathDepth == 6 && drIndiv["qty"].ToString() == "-1")
                        {
                            // Only the first QtyOnHand per location is taken, while qty still
                            // holds -1. When the location is the closest one from settings, the
                            // item's qty_closest gets the same value.
                            drIndiv["qty"] = PostData.Convert_ToDouble(xmlr.Value);

                            if (drIndiv["location_code"].ToString() == loc_closest)
                            {
                                drParts["qty_closest"] = PostData.Convert_ToDouble(xmlr.Value);
                            }
                        }
                    }
                }

                #region store the last added lines of data before the stream ends
                // Stores the item still pending when the reader reaches the end of the reply.
                if (drParts != null)
                {
                    dtMain.Rows.Add(drParts);
                    drParts = null;
                }

                // The last location row gets the same -1 to 0 conversion as rows stored at the
                // start of an item.
                if (drIndiv != null)
                {
                    if (Convert.ToDouble(drIndiv["qty"]) == -1)
                    {
                        drIndiv["qty"] = 0;
                    }

                    dtIndiv.Rows.Add(drIndiv);
                    drIndiv = null;
                }

                #endregion

                // For each Main row, qty_total_with_alts sums qty over the location rows whose
                // alternate_main_pn equals that row's part number. Location rows carry the
                // requested part's number there, so the requested part's total includes its
                // proposed alternates: part A with locations of 3 and 2 and alternate B with 4
                // gives A a total of 9 and B a total of 0.
                DataView dvSub = new DataView(dtIndiv);
                double tot_with_alts = 0;

                for (int z = 0; z < dtMain.Rows.Count; z++)
                {
                    tot_with_alts = 0;
                    obbero_num = dtMain.Rows[z]["part_number"].ToString();

                    // Single quotes are doubled for the RowFilter expression, so part 12'A is
                    // filtered as '12''A'.
                    dvSub.RowFilter = "alternate_main_pn = '" + obbero_num.Replace("'", "''") + "'";

                    tot_with_alts = 0;
                    for (i = 0; i < dvSub.Count; i++)
                    {
                        tot_with_alts += Convert.ToDouble(dvSub[i]["qty"]);
                    }

                    dtMain.Rows[z]["qty_total_with_alts"] = tot_with_alts;
                }

                dvSub.Dispose();
                dvSub = null;

                // Both tables are returned in a DataSet named "Results", and callers read them as
                // Main and Individual.
                DataSet ds = new DataSet("Results");
                ds.Tables.Add(dtMain);
                ds.Tables.Add(dtIndiv);

                return ds;
            }
        }




        /// <summary>
        /// Parses a reply from an SAP-backed connection into the same Main and Individual tables as
        /// ProcessResults. Error detection looks for "ERROR" anywhere in the text and has no
        /// &lt;ns:Error&gt; check. An item ID that arrives before any QtyOnHandAtCentral gets a
        /// part row created on demand. A QtyOnHand read while no location row is open is ignored.
        /// </summary>
        private DataSet ProcessResults_SAP(string XML_Results)
        {
            // After a SOAP error in the last send, null is returned without looking at the reply.
            if (wasSoapError)
            {
                return null;
            }

            // Any occurrence of "ERROR" in the reply counts as an error. The exception message is
            // the text between the <ERROR> tags.
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                string error_msg = "";

                int i = XML_Results.IndexOf("<ERROR>") + ("<ERROR>").Length;
                int j = XML_Results.IndexOf("</ERROR>");

                error_msg = XML_Results.Substring(i, j - i);
                throw new System.ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + error_msg);
            }
            else
            {
                // The columns match ProcessResults so that callers can read either result the same
                // way.
                DataTable dtMain = new DataTable("Main");

                dtMain.Columns.Add("part_number", Type.GetType("System.String"));
                dtMain.Columns.Add("line_code", Type.GetType("System.String"));
                dtMain.Columns.Add("description", Type.GetType("System.String"));
                dtMain.Columns.Add("qty_closest", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_central", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_total", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_total_with_alts", Type.GetType("System.Double"));
                dtMain.Columns.Add("qty_min", Type.GetType("System.Double"));
                dtMain.Columns.Add("price_net", Type.GetType("System.Double"));
                dtMain.Columns.Add("price_list", Type.GetType("System.Double"));
                dtMain.Columns.Add("core_price", Type.GetType("System.Double"));
                dtMain.Columns.Add("alternate_is", Type.GetType("System.Boolean"));
                dtMain.Columns.Add("alternate_main_pn", Type.GetType("System.String"));
                dtMain.Columns.Add("unit_measure", Type.GetType("System.String"));
                dtMain.Columns.Add("part_number_original", Type.GetType("System.String"));
                dtMain.Columns.Add("manufacturer", Type.GetType("System.String"));

                // Individual uses the same columns as in ProcessResults, with one row per location
                // listed for an item.
                DataTable dtIndiv = new DataTable("Individual");

                dtIndiv.Columns.Add("part_number", Type.GetType("System.String"));
                dtIndiv.Columns.Add("line_code", Type.GetType("System.String"));
                dtIndiv.Columns.Add("manufacturer", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_code", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_city", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_state", Type.GetType("System.String"));
                dtIndiv.Columns.Add("location_airport", Type.GetType("System.String"));
                dtIndiv.Columns.Add("qty", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("qty_min", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("price_net", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("price_list", Type.GetType("System.Double"));
                dtIndiv.Columns.Add("alternate_main_pn", Type.GetType("System.String"));
                dtIndiv.Columns.Add("priority_num", Type.GetType("System.Int32"));

                string path = "";
                int intPathDepth = 0;
                string prev_part_number = "";
                string prev_line_code = "";
                string manuf = "";
                string obbero_num = "";
                string part_number_new = "";
                double prev_min_qty = 0;
                string type_is = "";

                // modifications
                XML_Results = XML_Results.Replace("ns:PricingAndAvailabilityResponse", "PricingAndAvailabilityResponse");
                // Prefixes are stripped as in ProcessResults, so the comparisons below can use
                // unprefixed names.
                XML_Results = XML_Results.Replace("SOAP-ENV:Body", "soapenv:Body");
                XML_Results = XML_Results.Replace("SOAP-ENV:Envelope", "soapenv:Envelope");

                XML_Results = XML_Results.Replace("ns:LineItem", "LineItem");
                // The name is split into two literals that join to "SellerProposedLineItem", the
                // same value the standard parser uses.
                XML_Results = XML_Results.Replace("ns:SellerProposedLi" + "neItem", "SellerProposedLi" + "neItem");
                XML_Results = XML_Results.Replace("ns:SellerSubstitutedLi" + "neItem", "SellerSubstitutedLi" + "neItem");
                XML_Results = XML_Results.Replace("ns:LocationCode", "LocationCode");
                XML_Results = XML_Results.Replace("ns:City", "City");
                XML_Results = XML_Results.Replace("ns:State", "State");
                XML_Results = XML_Results.Replace("ns:AirPortCode", "AirPortCode");
                XML_Results = XML_Results.Replace("ns:NetPriceInUSD", "NetPriceInUSD");
                XML_Results = XML_Results.Replace("ns:ListPriceInUSD", "ListPriceInUSD");
                XML_Results = XML_Results.Replace("ns:CorePriceInUSD", "CorePriceInUSD");
                XML_Results = XML_Results.Replace("ns:QtyOnHand", "QtyOnHand");

                // The text is cut to the response element. The reply must contain both its opening
                // and closing tags, or Substring throws.
                XML_Results = XML_Results.Substring(XML_Results.IndexOf("<PricingAndAvailabilityResponse"));
                XML_Results = XML_Results.Substring(0, XML_Results.IndexOf("</PricingAndAvailabilityResponse>") + ("</PricingAndAvailabilityResponse>").Length);

                XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>", "");

                // end modifications

                string guid = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");

                // The reader walks the trimmed text with external resolution disabled, as in
                // ProcessResults.
                StringReader srdr = new StringReader(XML_Results);
                XmlTextReader xmlr = new XmlTextReader(srdr);
                xmlr.XmlResolver = null;
                DataRow drParts = null;
                DataRow drIndiv = null;

                // The same name-and-depth scheme as ProcessResults decides which column each text
                // value fills.
                while (xmlr.Read())
                {
                    switch (xmlr.NodeType)
                    {
                        case XmlNodeType.Text:
                            break;
                        case XmlNodeType.Element:
                            path = xmlr.Name;
                            intPathDepth = xmlr.Depth;

                            // The mode switches only at depth-2 line item elements and holds for
                            // everything beneath them.
                            if (xmlr.Name == "LineItem" && intPathDepth == 2)
                            {
                                type_is = "LineItem";
                            }
                            else if (xmlr.Name == "SellerProposedLi" + "neItem" && intPathDepth == 2)
                            {
                                type_is = "SellerProposedLi" + "neItem";
                            }
                            else if (xmlr.Name == "SellerSubstitutedLi" + "neItem" && intPathDepth == 2)
                            {
                                type_is = "SellerSubstitutedLi" + "neItem";
                            }
                            break;
                    }

                    if (xmlr.NodeType == XmlNodeType.Text)
                    {
                        if (type_is == "LineItem")
                        {
                            // QtyOnHandAtCentral begins a requested item. The previous part row
                            // and its pending location row are stored, with a missing location
                            // quantity stored as 0.
                            if (path.IndexOf("QtyOnHandAtCentral") != -1 && intPathDepth == 4)
                            {
                                #region if we are starting a new part run, take the old one and add it in - also start storing original values
                                if (drParts != null)
                                {
                                    dtMain.Rows.Add(drParts);
                                    drParts = null;

                                    if (drIndiv != null)
                                    {
                                        if (Convert.ToDouble(drIndiv["qty"]) == -1)
                                        {
                                            drIndiv["qty"] = 0;
                                        }

                                        dtIndiv.Rows.Add(drIndiv);
                                        drIndiv = null;
                                    }
                                }
                                prev_part_number = "";
                                prev_line_code = "";
                                part_number_new = "";
                                manuf = "";
                                prev_min_qty = 0;
                                #endregion

                                // The new row starts with zero quantities and an empty line code,
                                // and its total with alternates is recalculated later.
                                drParts = dtMain.NewRow();
                                drParts["qty_central"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);

                                drParts["qty_total_with_alts"] = 0;
                                drParts["qty_closest"] = 0;
                                drParts["qty_min"] = 0;
                                drParts["line_code"] = "";
                                // part_number starts empty rather than DBNull, which matches the
                                // ID check below.
                                drParts["part_number"] = "";
                            }
                            else if (path.IndexOf("QtyOnHandAtAllLocations") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_total"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("StandardPackageQuantity") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_min"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                prev_min_qty = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("ID") != -1 && intPathDepth == 5 && (drParts == null || drParts["part_number"] == DBNull.Value || drParts["part_number"].ToString() == ""))
                            {
                                // When an ID arrives before any QtyOnHandAtCentral, a part row
                                // with zero quantities is created here so that the ID still has a
                                // row to fill.
                                if (drParts == null)
                                {
                                    drParts = dtMain.NewRow();
                                    drParts["qty_central"] = 0;

                                    drParts["qty_total_with_alts"] = 0;
                                    drParts["qty_closest"] = 0;
                                    drParts["qty_min"] = 0;
                                    drParts["line_code"] = "";
                                    drParts["part_number"] = "";
                                }

                                drParts["part_number"] = xmlr.Value.Trim();
                                drParts["part_number_original"] = "";
                                drParts["alternate_is"] = false;
                                drParts["alternate_main_pn"] = "";

                                // The line code is derived once per item through
                                // PostData.Get_LineCode; later IDs only retry it through the check
                                // below.
                                if (prev_line_code == "")
                                {
                                    prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                    drParts["line_code"] = prev_line_code;
                                }


                                prev_part_number = xmlr.Value.Trim();
                                part_number_new = xmlr.Value.Trim();

                            }
                            else if (path.IndexOf("Description") != -1 && intPathDepth == 4 && drParts["description"].ToString() == "")
                            {
                                drParts["description"] = xmlr.Value.Trim();
                            }

                            else if (path.IndexOf("ManufactureName") != -1 && intPathDepth == 4)
                            {
                                drParts["manufacturer"] = TextFuncs.Left(xmlr.Value.Trim(), 12);
                                manuf = TextFuncs.Left(xmlr.Value.Trim(), 12);
                            }

                            // Outside the else-if chain, a later ID containing "=" retries the
                            // line code when the first ID yielded an empty one.
                            if (path.IndexOf("ID") != -1 && intPathDepth == 5 && xmlr.Value.IndexOf("=") != -1 && prev_part_number != "" && prev_line_code == "")
                            {
                                prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                drParts["line_code"] = prev_line_code;
                            }
                        }
                        else if (type_is == "SellerProposedLi" + "neItem")
                        {
                            // A proposed alternate gets its own Main row. The line code,
                            // manufacturer and requested part number carry over from the item it
                            // follows.
                            if (path.IndexOf("QtyOnHandAtCentral") != -1 && intPathDepth == 4)
                            {
                                #region if we are starting a new part run, take the old one and add it in - also start storing original values
                                if (drParts != null)
                                {
                                    dtMain.Rows.Add(drParts);
                                    drParts = null;

                                    if (drIndiv != null)
                                    {
                                        if (Convert.ToDouble(drIndiv["qty"]) == -1)
                                        {
                                            drIndiv["qty"] = 0;
                                        }

                                        dtIndiv.Rows.Add(drIndiv);
                                        drIndiv = null;
                                    }
                                }
                                // Only the part number and package quantity are reset, so the
                                // alternate inherits prev_line_code, manuf and part_number_new.
                                prev_part_number = "";
                                prev_min_qty = 0;
                                #endregion

                                drParts = dtMain.NewRow();
                                drParts["qty_central"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                drParts["qty_closest"] = 0;
                                drParts["line_code"] = "";
                            }
                            else if (path.IndexOf("QtyOnHandAtAllLocations") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_total"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }
                            else if (path.IndexOf("StandardPackageQuantity") != -1 && intPathDepth == 4)
                            {
                                drParts["qty_min"] = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                                prev_min_qty = Convert.ToDouble(xmlr.Value, CultureInfo.InvariantCulture);
                            }

                            else if (path.IndexOf("ID") != -1 && intPathDepth == 5 && drParts["part_number"].ToString() == "")
                            {
                                // The "=" plus line code suffix is stripped from the alternate's
                                // ID, and the row is linked to part_number_new as an alternate.
                                if (prev_line_code == "")
                                {
                                    prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                    drParts["line_code"] = prev_line_code;
                                }
                                drParts["part_number"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");
                                drParts["alternate_is"] = true;
                                drParts["alternate_main_pn"] = part_number_new;
                                prev_part_number = drParts["part_number"].ToString();
                            }
                            else if (path.IndexOf("Description") != -1 && intPathDepth == 4 && drParts["description"].ToString() == "")
                            {
                                drParts["description"] = xmlr.Value.Trim();
                            }

                            else if (path.IndexOf("ManufactureName") != -1 && intPathDepth == 4)
                            {
                                drParts["manufacturer"] = TextFuncs.Left(xmlr.Value.Trim(), 12);
                                manuf = TextFuncs.Left(xmlr.Value.Trim(), 12);
                            }
                        }
                        else if (type_is == "SellerSubstitutedLi" + "neItem")
                        {
                            // Each depth-5 ID in a substitution marks the current row as replacing
                            // that original part. A zero-quantity Main row is added for the
                            // original number.
                            if (path.IndexOf("ID") != -1 && intPathDepth == 5)
                            {
                                prev_line_code = PostData.Get_LineCode(xmlr.Value.Trim());
                                drParts["line_code"] = prev_line_code;
                                drParts["alternate_main_pn"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");

                                drParts["alternate_is"] = true;
                                drParts["part_number_original"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");

                                // The added row copies the current manufacturer, and its total
                                // with alternates is overwritten by the recalculation after
                                // parsing.
                                DataRow drAlts = dtMain.NewRow();
                                drAlts["part_number"] = xmlr.Value.Trim().Replace("=" + prev_line_code, "");
                                drAlts["manufacturer"] = manuf;
                                drAlts["description"] = "";
                                drAlts["qty_closest"] = 0;
                                drAlts["qty_central"] = 0;
                                drAlts["qty_total"] = 0;
                                drAlts["qty_total_with_alts"] = drParts["qty_total"];
                                drAlts["qty_min"] = drParts["qty_min"];
                                drAlts["price_net"] = 0;
                                drAlts["price_list"] = 0;
                                drAlts["core_price"] = 0;
                                drAlts["alternate_is"] = false;
                                drAlts["alternate_main_pn"] = "";
                                drAlts["unit_measure"] = "";
                                drAlts["part_number_original"] = "";

                                dtMain.Rows.Add(drAlts);
                            }
                        }

                        // Each LocationCode stores the pending location row and starts a new one,
                        // linked to the current item and to the requested part.
                        if (path == "LocationCode" && intPathDepth == 5)
                        {
                            #region if we are starting a new individual row, take the old one and add it in - also start storing original values
                            if (drIndiv != null)
                            {
                                dtIndiv.Rows.Add(drIndiv);
                                drIndiv = null;
                            }
                            #endregion

                            // Defaults include the -1 quantity marker, so only the first QtyOnHand
                            // for this location is accepted.
                            drIndiv = dtIndiv.NewRow();
                            SetBlanks_IndivDT(drIndiv);
                            // set blank values for new individual row

                            drIndiv["part_number"] = prev_part_number;
                            drIndiv["alternate_main_pn"] = part_number_new;
                            drIndiv["line_code"] = prev_line_code;
                            drIndiv["manufacturer"] = manuf;
                            drIndiv["location_code"] = xmlr.Value.Trim();

                            drIndiv["priority_num"] = Get_PriorityNumber(xmlr.Value.Trim());

                            drIndiv["qty_min"] = prev_min_qty;
                        }
                        else if (path == "City" && intPathDepth == 5 && drIndiv["location_city"].ToString() == "")
                        {
                            drIndiv["location_city"] = xmlr.Value.Trim();
                        }
                        else if (path == "State" && intPathDepth == 5 && drIndiv["location_state"].ToString() == "")
                        {
                            drIndiv["location_state"] = xmlr.Value.Trim();
                        }
                        else if (path == "AirPortCode" && intPathDepth == 5 && drIndiv["location_airport"].ToString() == "")
                        {
                            drIndiv["location_airport"] = xmlr.Value.Trim();
                        }
                        else if (path == "NetPriceInUSD" && intPathDepth == 6)
                        {
                            // The net price is rounded to RoundDigits and written to both the item
                            // and the location, so the item keeps the last reported value.
                            drParts["price_net"] = Math.Round(PostData.Convert_ToDouble(xmlr.Value), RoundDigits);
                            drIndiv["price_net"] = Math.Round(PostData.Convert_ToDouble(xmlr.Value), RoundDigits);
                        }
                        else if (path == "ListPriceInUSD" && intPathDepth == 6)
                        {
                            drParts["price_list"] = PostData.Convert_ToDouble(xmlr.Value);
                            drIndiv["price_list"] = PostData.Convert_ToDouble(xmlr.Value);
                        }
                        else if (path == "CorePriceInUSD" && intPathDepth == 6 && drParts["core_price"].ToString() == "")
                        {
                            // Only the first core price per item is kept.
                            drParts["core_price"] = PostData.Convert_ToDouble(xmlr.Value);
                        }
                        else if (path == "QtyOnHand" && intPathDepth == 6 && drIndiv != null && drIndiv["qty"].ToString() == "-1")
                        {
                            // The drIndiv null check in the condition skips a QtyOnHand that
                            // appears outside any location. A match with loc_closest also fills
                            // the item's qty_closest.
                            drIndiv["qty"] = PostData.Convert_ToDouble(xmlr.Value);

                            if (drIndiv["location_code"].ToString() == loc_closest)
                            {
                                drParts["qty_closest"] = PostData.Convert_ToDouble(xmlr.Value);
                            }
                        }
                    }
                }

                #region store the last added lines of data before the stream ends
                // Stores the item and location rows still pending at the end of the reply, with a
                // missing location quantity stored as 0.
                if (drParts != null)
                {
                    dtMain.Rows.Add(drParts);
                    drParts = null;
                }

                if (drIndiv != null)
                {
                    if (Convert.ToDouble(drIndiv["qty"]) == -1)
                    {
                        drIndiv["qty"] = 0;
                    }

                    dtIndiv.Rows.Add(drIndiv);
                    drIndiv = null;
                }

                #endregion

                // For each Main row, the quantities of all location rows whose alternate_main_pn
                // equals its part number are summed, so a requested part's total includes the
                // stock of its proposed alternates.
                DataView dvSub = new DataView(dtIndiv);
                double tot_with_alts = 0;
                int i;

                for (int z = 0; z < dtMain.Rows.Count; z++)
                {
                    tot_with_alts = 0;
                    obbero_num = dtMain.Rows[z]["part_number"].ToString();

                    // Single quotes in the part number are doubled so the RowFilter expression
                    // stays valid.
                    dvSub.RowFilter = "alternate_main_pn = '" + obbero_num.Replace("'", "''") + "'";

                    tot_with_alts = 0;
                    for (i = 0; i < dvSub.Count; i++)
                    {
                        tot_with_alts += Convert.ToDouble(dvSub[i]["qty"]);
                    }

                    dtMain.Rows[z]["qty_total_with_alts"] = tot_with_alts;
                }

                dvSub.Dispose();
                dvSub = null;

                // The result has the same "Results" name and table names as the standard parser.
                DataSet ds = new DataSet("Results");
                ds.Tables.Add(dtMain);
                ds.Tables.Add(dtIndiv);

                return ds;
            }
        }


		#endregion
	}
}
