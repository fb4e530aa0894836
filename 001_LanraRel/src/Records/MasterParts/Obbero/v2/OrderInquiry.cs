/*
 * Queries the status of one order from the remote order service and turns the reply into a
 * DataSet. OrderStatus loads the account settings for a location, builds the inquiry XML, then
 * either posts it through Send_OrderInquiry or reads a saved reply from the file named in
 * OverrideFile_Result. ProcessResults parses the reply into an Overview table and a LineItems
 * table. Send_OrderInquiry sets wasSoapError and ProcessResults reads it, so the two share that
 * flag and must run in that order on the same instance. IsTestServer is raised before a post goes
 * to the test server, and ErrorMessage carries any SOAP error text.
 */
using System;
using System.IO;
using System.Data;
using System.Xml;
using System.Globalization;

using CalvaTia.FileIO;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Obbero.v2
{
    /// <summary>
    /// Summary description for OrderInquiry.
    /// </summary>
    public class OrderInquiry
    {
        public OrderInquiry()
        {
        }

        //	Create events
        GeneralDelegate IsTestServer_Event;
        /// <summary>
        /// Custom accessors keep the handlers in IsTestServer_Event, which Send_OrderInquiry
        /// invokes only when the post targets the test server.
        /// </summary>
        public event GeneralDelegate IsTestServer
        {
            add { IsTestServer_Event += value; }
            remove { IsTestServer_Event -= value; }
        }

        /// <summary>
        /// Backing delegate for ErrorMessage; it is invoked with the SOAP error text after a post
        /// that reported one.
        /// </summary>
        GeneralDelegate_String ErrorMessage_Event;
        public event GeneralDelegate_String ErrorMessage
        {
            add { ErrorMessage_Event += value; }
            remove { ErrorMessage_Event -= value; }
        }

        /// <summary>
        /// Set by Send_OrderInquiry and read by ProcessResults; when true, parsing is skipped and
        /// null is returned. Only a post resets it, so when a reply is read from
        /// OverrideFile_Result the flag keeps its value from the last post on this instance.
        /// </summary>
        bool wasSoapError = false;

        /// <summary>
        /// When not empty, it is taken as a file path and that file's text is parsed in place of a
        /// live reply. In that case no post is made, no event is raised and no request or timing is
        /// logged.
        /// </summary>
        public string OverrideFile_Result = "";
        /// <summary>
        /// Set around the post in Send_OrderInquiry and written into the response log entry as full
        /// date and time text.
        /// </summary>
        private DateTime dtStart, dtEnd;

        // PUBLIC
        public DataSet OrderStatus(string ConnectionString,
            string LocationID, string Obbero_OrderNumber)
        {
            //  Returns the status of an order by the Obbero order number.

            string returnStr = "";

            DataSet ret = null;

            // Get connection information
            LanraRel.Config.Obbero config = new LanraRel.Config.Obbero(ConnectionString);
            config.Load(LocationID);
            // With an empty account ID, nothing is sent; the message is held until config has been
            // disposed and is then thrown as an ApplicationException.
            if (config.AccountID == "")
            {
                returnStr = "Please enter valid account information and try again.";
            }
            else
            {
                string xmlInfo = OrderInquiry_Create_MainXML(config.AccountID, Obbero_OrderNumber);
                string results = "";
                // This setting is passed through to PostData and decides how the request is sent.
                bool isSoap = LanraRel.Config.Options_All.Obbero_IsSAP(ConnectionString);

                if (OverrideFile_Result == "")
                {
                    results = Send_OrderInquiry(ConnectionString, xmlInfo,
                        config.ConnectionInfo_FromID, config.ConnectionInfo_CPAID,
                        config.ConnectionInfo_Username, config.ConnectionInfo_Password,
                        config.Use_Test_Server, isSoap);
                }
                else
                {
                    results = ReadTextFile.ReadFile(OverrideFile_Result);
                }

                // ProcessResults returns null after a SOAP error, and OrderStatus passes that null
                // on to the caller; an error element in the reply surfaces as an
                // ApplicationException instead.
                ret = ProcessResults(results);

                //	Log the response as XML
                try
                {
                    // The parsed DataSet is serialized to XML and logged as the inbound
                    // OrderStatus entry; any exception here, including a null result, is swallowed
                    // so logging never stops the result from being returned.
                    StringWriter writer = new StringWriter();
                    ret.WriteXml(writer);
                    Common.LogIntegration(ConnectionString, 0, Common.Direction.InBound,
                        Common.TransactionType.OrderStatus, writer.ToString(), 0, 0,
                        "", "", true);
                }
                catch { }

            }

            // Config is disposed on both paths before any validation error is thrown.
            config.DisposeEverything();
            config = null;

            if (returnStr != "")
            {
                throw new ApplicationException(returnStr);
            }

            return ret;
        }
        // PRIVATE
        private string Send_OrderInquiry(string ConnectionString,
            string XML_Info, string Header_FromID, string Header_CPAID,
            string Connection_Username, string Connection_Password,
            bool TestServer, bool IsSAP)
        {
            // Cleared at the start of every post so a SOAP error from an earlier call does not
            // carry over to this one.
            wasSoapError = false;

            PostData post = new PostData(ConnectionString,
                Header_FromID, Header_CPAID, Connection_Username,
                Connection_Password, TestServer, IsSAP);

            // The test server event fires before the post is made, so handlers run before any
            // network wait.
            if (post.IsTestServer)
            {
                if (this.IsTestServer_Event != null)
                    this.IsTestServer_Event();
            }

            // The two timestamps bracket only the post call itself, so the logged interval is the
            // service's response time.
            dtStart = DateTime.Now;

            // Do post
            string returnStr = post.PostDataAndReceiveResults("OrderInquiry", XML_Info);

            dtEnd = DateTime.Now;

            //	Log - We're inserting the timing information here due 
            //	to the variance in response times due to the Obbero response "Pending"
            Common.LogIntegration(ConnectionString, 0, Common.Direction.InBound,
                Common.TransactionType.OrderResponse, XML_Info, 0, 0,
                "", "", false);
            Common.LogIntegration(ConnectionString, 0, Common.Direction.InBound,
                Common.TransactionType.OrderResponse, returnStr, 0, 0,
                dtStart.ToString("F"), dtEnd.ToString("F"), true);

            // The SOAP error text is raised to subscribers and recorded in wasSoapError; the raw
            // reply is still returned and logged either way.
            if (post.SOAP_Error != "")
            {
                if (this.ErrorMessage_Event != null)
                    this.ErrorMessage_Event(post.SOAP_Error);
            }

            if (post.SOAP_Error != "")
                wasSoapError = true;

            return returnStr;
        }


        /// <summary>
        /// Builds the request body from a fixed template with two placeholders.
        /// </summary>
        private string OrderInquiry_Create_MainXML(string AccountID, string Obbero_OrderNumber)
        {
            //	This returns the information required for processing
            //	the order inquiry.

            Obbero_OrderNumber = Common.FixXML(Obbero_OrderNumber);

            string str = "";

            // The inquiry always asks for detail by order number and always names company 1; only
            // the account number and order number change between calls.
            str = "<oi:OrderInquiry xmlns:oi=\"urn:obbero:omservice:OrderInquiry\" xmlns:p=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\" xmlns:p0=\"urn:oasis:names:specification:ubl:schema:xsd:DocumentStatusCode-1.0\" xmlns:p1=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xsi:schemaLocation=\"urn:obbero:omservice:OrderInquiry ../../xsd/obbero/OrderInquiry-1.0.xsd urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0 ../common/UBL-UnspecializedDatatypes-1.0.xsd urn:oasis:names:specification:ubl:schema:xsd:DocumentStatusCode-1.0 ../codelist/UBL-CodeList-DocumentStatusCode-1.0.xsd urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0 ../common/UBL-CommonAggregateComponents-1.0.xsd \">";
            str += "<oi:CustomerAccountNumber identificationSchemeAgencyID=\"\" identificationSchemeAgencyName=\"\" identificationSchemeDataURI=\"http://tempuri.org\" identificationSchemeID=\"\" identificationSchemeName=\"\" identificationSchemeURI=\"http://tempuri.org\" identificationSchemeVersionID=\"\">INSERT_ACCTID</oi:CustomerAccountNumber>";
            str += "<oi:OrderInquiryCode>DETAIL_BY_ORDERNUMBER</oi:OrderInquiryCode>";
            str += "<oi:OrderNumber identificationSchemeAgencyID=\"\" identificationSchemeAgencyName=\"\" identificationSchemeDataURI=\"http://tempuri.org\" identificationSchemeID=\"\" identificationSchemeName=\"\" identificationSchemeURI=\"http://tempuri.org\" identificationSchemeVersionID=\"\">INSERT_OBBERO_ORDERNUMBER</oi:OrderNumber>";
            str += "<oi:Company>1</oi:Company>";
            str += "</oi:OrderInquiry>";

            // Only the order number passes through Common.FixXML; the account ID is inserted as
            // stored in config.
            str = str.Replace("INSERT_OBBERO_ORDERNUMBER", Obbero_OrderNumber);
            str = str.Replace("INSERT_ACCTID", AccountID);

            return str;
        }

        /// <summary>
        /// Resets a new line row to sentinel values that the parser tests later. A qty of -1 means
        /// no quantity has been read yet, and a price_ea of 0 means no price has been read yet.
        /// line_code and promised_date are not set here and stay DBNull until a value arrives.
        /// </summary>
        private void SetToBlankIndivRow(DataRow dr)
        {
            dr["buyers_id_num"] = "";
            dr["part_number_buyer"] = "";
            dr["part_number_seller"] = "";
            dr["description"] = "";
            dr["qty"] = -1;
            dr["qty_max_backorder"] = 0;
            dr["notes"] = "";
            dr["price_ea"] = 0;
            dr["location_code"] = "";
        }

        /// <summary>
        /// Turns the reply text into a DataSet named Results, with one Overview row per order
        /// header and one LineItems row per line that has a seller part number.
        /// </summary>
        private DataSet ProcessResults(string XML_Results)
        {
            // A SOAP error already reported through ErrorMessage yields null rather than an empty
            // DataSet.
            if (wasSoapError)
                return null;

            //	Check for an error
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                string xmlError = "";
                // The offset 7 is the length of the opening tag, so the substring is the text
                // between the tags; for "<x><ERROR>Bad</ERROR>", start is 3 + 7 = 10, last is 13
                // and the message is "Bad".
                int start = XML_Results.IndexOf("<ERROR>") + 7;
                int last = XML_Results.IndexOf("</ERROR>");
                xmlError = XML_Results.Substring(start, last - start);

                throw new ApplicationException(
                    "The Obbero server returned the following error when processing this order inquiry:\r\n\r\n" + xmlError);
            }

            //	Now start processing
            DataTable overview = new DataTable("Overview");
            overview.Columns.Add("po_number", Type.GetType("System.String"));
            overview.Columns.Add("obbero_order_num", Type.GetType("System.String"));
            overview.Columns.Add("issue_date", Type.GetType("System.String"));
            overview.Columns.Add("order_status", Type.GetType("System.String"));
            overview.Columns.Add("guid", Type.GetType("System.String"));

            DataTable lineItems = new DataTable("LineItems");
            lineItems.Columns.Add("buyers_id_num", Type.GetType("System.String"));
            lineItems.Columns.Add("part_number_buyer", Type.GetType("System.String"));
            lineItems.Columns.Add("part_number_seller", Type.GetType("System.String"));
            lineItems.Columns.Add("line_code", Type.GetType("System.String"));
            lineItems.Columns.Add("description", Type.GetType("System.String"));
            lineItems.Columns.Add("qty", Type.GetType("System.Double"));
            lineItems.Columns.Add("qty_max_backorder", Type.GetType("System.Double"));
            lineItems.Columns.Add("promised_date", Type.GetType("System.DateTime"));
            lineItems.Columns.Add("price_ea", Type.GetType("System.Double"));
            lineItems.Columns.Add("notes", Type.GetType("System.String"));
            lineItems.Columns.Add("location_code", Type.GetType("System.String"));

            // Clean
            XML_Results = XML_Results.Replace("ns:OrderResponse", "OrderResponse");
            XML_Results = XML_Results.Replace("SOAP-ENV:Body", "soapenv:Body");
            XML_Results = XML_Results.Replace("SOAP-ENV:Envelope", "soapenv:Envelope");
            XML_Results = XML_Results.Replace("ns:RespondedOrderLine", "RespondedOrderLine");
            XML_Results = XML_Results.Replace("ns:BuyersID", "BuyersID");
            XML_Results = XML_Results.Replace("ns:SellersID", "SellersID");
            XML_Results = XML_Results.Replace("ns:GUID", "GUID");
            XML_Results = XML_Results.Substring(XML_Results.IndexOf("<OrderResponse"));
            XML_Results = XML_Results.Substring(0, XML_Results.IndexOf("</OrderResponse>") + "</OrderResponse>".Length);
            XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>", "");

            // Parse
            string nodeName = "";
            // nodeName and depth are captured only when an element starts. Text nodes are
            // therefore matched against the name and depth of the element that encloses them, not
            // against the text node's own depth.
            int depth = 0;
            // Records whether the most recent item identification at depth 4 was the buyer's or
            // the seller's. Only "Seller" is acted on: it routes the following ID text at depth 5
            // into part_number_seller and line_code.
            string whichCodeQty = "";

            StringReader sr = new StringReader(XML_Results);
            XmlTextReader reader = new XmlTextReader(sr);
            // With no resolver, external DTDs and entities referenced by the reply are not
            // fetched.
            reader.XmlResolver = null;

            // dr1 is the pending Overview row and dr is the pending LineItems row; rows are built
            // first and added to their tables only when complete.
            DataRow dr1 = null;
            DataRow dr = null;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    nodeName = reader.Name;
                    depth = reader.Depth;

                    if (nodeName.IndexOf("BuyersItemIdentification") != -1 && depth == 4)
                    {
                        whichCodeQty = "Buyer";
                    }
                    else if (nodeName.IndexOf("SellersItemIdentification") != -1 && depth == 4)
                    {
                        whichCodeQty = "Seller";
                    }
                    else if (nodeName == "RespondedOrderLine" && depth == 1)
                    {
                        // The start of a line flushes the pending order header, so an Overview row
                        // is added only once its first RespondedOrderLine begins; a reply with no
                        // lines leaves Overview empty.
                        if (dr1 != null)
                        {
                            overview.Rows.Add(dr1);
                            dr1 = null;
                        }

                        // A pending line with no seller part number is dropped rather than added
                        // when the next line starts.
                        if (dr != null && dr["part_number_seller"].ToString() != "")
                        {
                            lineItems.Rows.Add(dr);
                            whichCodeQty = "";
                            dr = null;
                        }

                        dr = lineItems.NewRow();
                        this.SetToBlankIndivRow(dr);
                    }
                }
                if (reader.NodeType == XmlNodeType.Text)
                {
                    // BuyersID text at depth 1 opens a new Overview row. SellersID, IssueDate,
                    // GUID and DocumentStatusCode then fill that same row, so these must follow
                    // BuyersID in the reply.
                    if (nodeName == "BuyersID" && depth == 1)
                    {
                        whichCodeQty = "";
                        dr1 = overview.NewRow();
                        dr1["po_number"] = reader.Value;
                    }
                    else if (nodeName == "SellersID" && depth == 1)
                    {
                        dr1["obbero_order_num"] = reader.Value;
                    }

                    else if (nodeName.IndexOf("IssueDate") != -1 && depth == 1)
                    {
                        dr1["issue_date"] = reader.Value;
                    }
                    else if (nodeName == "GUID" && depth == 1)
                    {
                        dr1["guid"] = reader.Value;
                    }
                    else if (nodeName == "DocumentStatusCode" && depth == 2)
                    {
                        dr1["order_status"] = reader.Value;
                    }
                    else if (nodeName == "RespondedOrderLine" && depth == 1)
                    {
                        if (dr1 != null)
                        {
                            overview.Rows.Add(dr1);
                            dr1 = null;
                        }

                        if (dr != null && dr["part_number_seller"].ToString() != "")
                        {
                            lineItems.Rows.Add(dr);
                            whichCodeQty = "";
                            dr = null;
                        }

                        dr = lineItems.NewRow();
                        this.SetToBlankIndivRow(dr);
                    }

                    // This second chain fills the current line row and runs independently of the
                    // header chain above for the same text node.
                    if (nodeName.IndexOf("BuyersID") != -1 && depth == 3)
                    {
                        dr["buyers_id_num"] = reader.Value;
                    }
                    else if (nodeName.IndexOf("ID") != -1 && depth == 5 && whichCodeQty == "Seller")
                    {
                        // The seller part number is trimmed, stored, and also mapped to a line
                        // code through PostData.Get_LineCode.
                        dr["line_code"] = PostData.Get_LineCode(reader.Value.Trim());
                        dr["part_number_seller"] = reader.Value.Trim();
                    }
                    else if (nodeName.IndexOf("Quantity") != -1 && depth == 3 && Convert.ToDouble(dr["qty"]) == -1)
                    {
                        dr["qty"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                    }
                    else if (nodeName.IndexOf("MaximumBackorderQuantity") != -1 && depth == 3)
                    {
                        dr["qty_max_backorder"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                    }
                    else if (nodeName.IndexOf("Note") != -1 && depth == 3)
                    {
                        dr["notes"] = reader.Value;
                    }
                    else if (nodeName.IndexOf("PromisedDateTime") != -1 && depth == 4)
                    {
                        // The value is parsed in the invariant culture. The column stays DBNull
                        // when no promised date is given.
                        dr["promised_date"] = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
                    }
                    else if (nodeName.IndexOf("CoordinateSystemCode") != -1 && depth == 6)
                    {
                        dr["location_code"] = reader.Value;
                    }
                    else if (nodeName.IndexOf("PriceAmount") != -1 && depth == 5 && dr != null && Convert.ToDouble(dr["price_ea"]) == 0)
                    {
                        dr["price_ea"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                        if (dr["part_number_seller"].ToString() != "")
                        {
                            lineItems.Rows.Add(dr);
                            whichCodeQty = "";
                            dr = null;
                        }
                    }

                }
            }
            // After the last element, a pending line is added only if it has a seller part number;
            // a pending Overview row is not flushed here.
            if (dr != null)
            {
                if (dr["part_number_seller"].ToString() != "")
                    lineItems.Rows.Add(dr);
            }

            // Return
            DataSet ret = new DataSet("Results");
            ret.Tables.Add(overview);
            ret.Tables.Add(lineItems);

            return ret;
        }

    }
}
