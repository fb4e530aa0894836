/*
 * Sends a purchase order for a list of parts and reads the confirmation back. OrderParts loads
 * account settings and a ship-to address, from the location record when LocationID is given and
 * otherwise from the company record. It checks them, builds the order XML from a header template
 * plus one line element per part, posts it to the orderclient endpoint or reads a saved reply
 * file, and hands the reply to ProcessResults. ProcessResults turns the reply into an Overview
 * table of invoices and a LineItems table of ordered parts. Static helpers look up shipping
 * methods and their codes through stored procedures.
 */
using System;
using System.Data;
using System.Xml;
using System.Globalization;
using System.IO;
using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Formatting;
using Formatting = CalvaTia.Formatting.Formatting;
using LanraRel.Config;

namespace LanraRel.Records.MasterParts.Obbero
{
    /// <summary>
    /// Class response for processing the revamped Obbero Orders.  Read EDIFACT manual for current changes
    /// were Order only now goes to 'orderclient'.
    /// </summary>
    public class Order
    {
        #region Public Variables
        /// <summary>
        /// When true, the outgoing order and the reply are written under c:\temp, with a timestamp
        /// in the file names.
        /// </summary>
        public bool WriteRawXMLLogs = false;
        /// <summary>
        /// A non-empty path replaces the live post: the file's text is parsed as the reply.
        /// </summary>
        public string OverrideFile_Result = "";
        #endregion

        /// <summary>
        /// Initializes the class.
        /// </summary>
        public Order()
        {
        }

        /// <summary>
        /// Sends an order to Obbero (requires that you have a ConfigObbero setting with account info)
        /// </summary>
        /// <param name="ConnectionString">Path to the tracker.sys that contains the Obbero web service info.</param>
        /// <param name="o">An Obbero_Order object that contains all of the order information.</param>
        /// <returns></returns>
        public DataSet OrderParts(string ConnectionString, Obbero_Order o)
        {
            // Passes the order's fields and the parallel arrays of its PartInfo to the full
            // overload.
            return OrderParts(ConnectionString, o.LocationID, o.PO_Number, o.Notes,
                o.FreightID, o.PartInfo.PartNumbers, o.PartInfo.Descriptions, o.PartInfo.Qtys,
                o.PartInfo.PartNotes);
        }

        /// <summary>
        /// Sends an order to Obbero (requires that you have a ConfigObbero setting with account info)
        /// </summary>
        /// <param name="ConnectionString">Path to the tracker.sys that contains the Obbero web service info.</param>
        /// <param name="LocationID">Destination ID that you want ordered parts sent to.</param>
        /// <param name="PO_Number">P.O. number.</param>
        /// <param name="PartNumbers">List of part numbers to order.</param>
        /// <param name="Qtys">List of qtys that corresponds to each part number.</param>
        /// <returns></returns>
        public DataSet OrderParts(string ConnectionString, string LocationID, string PO_Number, string Notes,
            string FreightID, string[] PartNumbers, string[] Descriptions, double[] Qtys, string[] PartNotes)
        {
            #region Vars
            // Errors are collected here and thrown only after the account settings have been
            // disposed.
            string errorStuff = "";

            string myName = "";
            string myCompanyName = "";
            string myAddress = "";
            string myCity = "";
            string myState = "";
            string myZip = "";
            #endregion

            #region Return Vars
            DataSet ds = null;
            #endregion
            
            #region Get Account/Ship-To Info
            // Account settings are keyed by LocationID; an empty ID is passed to Load as it is.
            LanraRel.Config.Obbero info = new LanraRel.Config.Obbero(ConnectionString);
            info.Load(LocationID);

            // Load Ship To Address
            if(LocationID != "")
            {
                // A given LocationID ships to that location's address; an empty one falls back to
                // the company's own address.
                LanraRel.Config.Company_MLocations loc = new Company_MLocations(ConnectionString);
                loc.Load(LocationID);

                myName = loc.Name;
                myAddress = loc.Address;
                myCity = loc.City;
                myState = loc.State;
                myZip = loc.Zip;

                // Each record object is disposed as soon as its address fields have been copied.
                loc.DisposeEverything();
                loc = null;
            }
            else // aka load the local info
            {
                LanraRel.Config.CompanyInfo loc = new CompanyInfo(ConnectionString);
                loc.Load();

                myName = loc.CompanyName;
                myAddress = loc.Address;
                myCity = loc.City;
                myState = loc.State;
                myZip = loc.Zip;

                loc.DisposeEverything();
                loc = null;
            }

            // Checks run in this order, so only the first failure is reported: a missing address
            // part, then a missing account value, then a state that isn't exactly two characters.
            // For example, Ohio fails and OH passes.
            if(myName == "" || myAddress == "" || myCity == "" || myState == "" || myZip == "")
            {
                errorStuff = "Invalid address information so this order cannot be sent.";
            }
            else if(info.AccountID == "" || info.PartyID == "" || info.CompanyName == "")
            {
                errorStuff = "Please enter valid account information and try again.";
            }
            else if(myState.Length != 2)
            {
                errorStuff = "The state in your company setup (" + myState + ") is not 2 characters.\r\n\r\n" +
                    "Please change it to the proper two character abbreviation and try again.";
            }
            else
            {
                #region Create Main XML
                // info.PartyID fills the CompanyCode parameter, which becomes the buyer's party ID
                // element.
                string s = Order_Create_MainXML(info.AccountID, info.CompanyName, info.PartyID, PO_Number, Notes,
                    FreightID, myName, myAddress, myCity, myState, myZip);
                #endregion

                #region Create Parts XML
                string parts = "";
                // Line numbers start at 1. Descriptions, Qtys and PartNotes are read at the same
                // index, so each must have at least PartNumbers.Length entries. Every part goes in
                // one request; there is no per-request limit here.
                for (int mypads=0; mypads<PartNumbers.Length; mypads++)
                {
                    parts += Order_Create_PartItemXML(PartNumbers[mypads], Descriptions[mypads],
                        Qtys[mypads], PartNotes[mypads], mypads+1);
                }
                #endregion

                #region Insert Parts XML in Main XML
                s = s.Replace("[INSERT_HERE]", parts);
                #endregion

                #region Sending XML
                string result = "";

                // Colons are removed from the sortable timestamp so it can be part of a file name.
                string mydate = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern);
                mydate = mydate.Replace(":", "");

                if(WriteRawXMLLogs)
                {
                    WriteCSV.WriteStringToFile("c:\\temp\\" + mydate + "_Order_Send.xml", s);
                }

                if(OverrideFile_Result == "")
                {
                    result = Send_Order(ConnectionString, s);
                }
                else
                {
                    result = ReadTextFile.ReadFile(OverrideFile_Result);
                }

                if(WriteRawXMLLogs)
                {
                    WriteCSV.WriteStringToFile("c:\\temp\\" + mydate + "_order_results.xml", result);
                }

                // The reply is parsed the same way whether it was posted or read from the override
                // file. A reply reporting an error throws from ProcessResults.
                ds = ProcessResults(result);
                #endregion
            }

            // Also reached on the validation-error path, ahead of the throw below.
            info.DisposeEverything();
            info = null;
            #endregion

            #region Throw Exception (if neccessary)
            if(errorStuff != "")
            {
                throw new ApplicationException(errorStuff);
            }
            #endregion

            return ds;
        }

        /// <summary>
        /// Actually posts the XML data to the remote server.
        /// </summary>
        /// <param name="ConnectionString">The path to the tracker.sys that houses the remote server configuration.</param>
        /// <param name="XML_Info">The XML data that is being sent.</param>
        /// <returns></returns>
        private string Send_Order(string ConnectionString, string XML_Info)
        {
            // Posts to the orderclient endpoint, using the service settings found through
            // ConnectionString, and returns the reply as a string.
            PostData pd = new PostData(ConnectionString);
            return pd.PostDataAndReceiveResults("orderclient", XML_Info);
        }

        /// <summary>
        /// Creates the main part of the XML info.
        /// </summary>
        /// <param name="PurchaseOrder">The P.O. number.</param>
        /// <param name="AccountID">Your Obbero account ID.</param>
        /// <param name="CompanyCode">Your company code.</param>
        /// <param name="CompanyName">Your company name.</param>
        /// <param name="Notes"></param>
        /// <param name="FreightID"></param>
        /// <param name="ShipTo_CompanyName"></param>
        /// <param name="ShipTo_Street"></param>
        /// <param name="ShipTo_City"></param>
        /// <param name="ShipTo_State"></param>
        /// <param name="ShipTo_Zip"></param>
        /// <returns></returns>
        private string Order_Create_MainXML(string AccountID, string CompanyName,
            string CompanyCode, string PurchaseOrder, string Notes, string FreightID, string ShipTo_CompanyName,
            string ShipTo_Street, string ShipTo_City, string ShipTo_State, string ShipTo_Zip)
        {
            // Fills a fixed header template by replacing word placeholders one after another.
            // [INSERT_HERE] is left in place for the order lines.
            string s = "";

            s = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            s += "<Order xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\">";
            s += "<BuyersID>BUYERSPOID</BuyersID>";
            // Becomes a new Guid with its dashes removed: 32 hex digits, new for every order
            // built.
            s += "<GUID>NEWGUID</GUID>";
            // The issue date and the requested delivery date are both set to the current time in
            // the sortable pattern, of the form yyyy-MM-ddTHH:mm:ss.
            s += "<cbc:IssueDate>ISSUE_DATE</cbc:IssueDate>";
            // Notes go through Common.FixXML, and the names and address go through
            // Formatting.FixXMLDocument. The P.O. number, account ID and freight ID are inserted
            // as given.
            s += "<cbc:Note>[NOTE]</cbc:Note>";
            s += "<cac:BuyerParty>";
            s += "<cac:SellerAssignedAccountID>ACCTID</cac:SellerAssignedAccountID>";
            s += "<cac:Party>";
            s += "<cac:PartyIdentification>";
            s += "<cac:ID>PARTIDENT</cac:ID>";
            s += "</cac:PartyIdentification>";
            s += "<cac:PartyName>";
            s += "<cbc:Name>PARTNAME</cbc:Name>";
            s += "</cac:PartyName>";
            s += "</cac:Party>";
            s += "</cac:BuyerParty>";
            s += "<cac:SellerParty>";
            s += "<cac:SellerAssignedAccountID>1</cac:SellerAssignedAccountID>";
            s += "<cac:Party>";
            s += "<cac:PartyName>";
            s += "<cbc:Name>Obbero Services Inc.</cbc:Name>";
            s += "</cac:PartyName>";
            s += "</cac:Party>";
            s += "</cac:SellerParty>";
            s += "<FreightForwarderParty>";
            s += "<cac:PartyIdentification>";
            s += "<cac:ID>FREIGHT_PARTY_ID</cac:ID>";
            s += "</cac:PartyIdentification>";
            s += "</FreightForwarderParty>";
            s += "<cac:Delivery>";
            s += "<cbc:RequestedDeliveryDateTime>REQUEST_DELIVERY_DATETIME</cbc:RequestedDeliveryDateTime>";
            s += "<cbc:DeliveryName>DELIVERY_NAME</cbc:DeliveryName>";
            s += "<cac:DeliveryAddress>";
            s += "<cbc:StreetName>STREET_NAME</cbc:StreetName>";
            s += "<cbc:CityName>CITY_NAME</cbc:CityName>";
            s += "<cbc:PostalZone>ZIP_CODE</cbc:PostalZone>";
            // Each placeholder is replaced in every place it appears, so its name must be one
            // that no value inserted earlier holds (a plain STATE would change "1 STATE ST").
            s += "<cac:CountrySubentityCode>STATE_CODE</cac:CountrySubentityCode>";
            s += "</cac:DeliveryAddress>";
            s += "</cac:Delivery>";
            s += "[INSERT_HERE]";
            s += "</Order>";

            // Guid info
            s = s.Replace("NEWGUID", Guid.NewGuid().ToString().Replace("-", ""));

            // P.O. info
            s = s.Replace("BUYERSPOID", PurchaseOrder);

            // Issue date
            s = s.Replace("ISSUE_DATE", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));

            // Accont info
            s = s.Replace("[NOTE]", Common.FixXML(Notes));
            s = s.Replace("ACCTID", AccountID);
            s = s.Replace("PARTIDENT", Formatting.FixXMLDocument(CompanyCode));
            s = s.Replace("PARTNAME", Formatting.FixXMLDocument(CompanyName));

            // Freight/Forwarder info
            s = s.Replace("FREIGHT_PARTY_ID", FreightID);

            // Ship-To info
            s = s.Replace("REQUEST_DELIVERY_DATETIME", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
            s = s.Replace("DELIVERY_NAME", Formatting.FixXMLDocument(ShipTo_CompanyName));
            s = s.Replace("STREET_NAME", Formatting.FixXMLDocument(ShipTo_Street));
            s = s.Replace("CITY_NAME", Formatting.FixXMLDocument(ShipTo_City));
            // The state is upper-cased before insertion, so oh is sent as OH; OrderParts has
            // already required it to be two characters.
            s = s.Replace("STATE_CODE", Formatting.FixXMLDocument(ShipTo_State.ToUpper()));
            s = s.Replace("ZIP_CODE", Formatting.FixXMLDocument(ShipTo_Zip));

            return s;
        }

        /// <summary>
        /// Creates the individual parts XML info.
        /// </summary>
        /// <param name="PartNumber">The part number.</param>
        /// <param name="Description">The part description</param>
        /// <param name="Qty">The quantity of the item you want to order.</param>
        /// <param name="Notes"></param>
        /// <param name="linenumber">The index of the lineitem.</param>
        /// <returns></returns>
        private string Order_Create_PartItemXML(string PartNumber, string Description, double Qty, string Notes, int linenumber)
        {
            string s = "";

            // Builds one order line. linenumber fills the line's BuyersID element, so lines are
            // numbered from 1 in call order.
            s += "<cac:OrderLine>";
            s += "<cac:LineItem>";
            s += "<cac:BuyersID>LINE_ITEM_NUMBER</cac:BuyersID>";
            s += "<cbc:Quantity>UNIT_QTY</cbc:Quantity>";
            s += "<cbc:Note>NOTES_HERE</cbc:Note>";
            s += "<cac:Delivery>";
            // Each line's requested delivery time is the moment the line is built.
            s += "<cbc:RequestedDeliveryDateTime>REQUEST_DELIVERY_DATETIME</cbc:RequestedDeliveryDateTime>";
            s += "</cac:Delivery>";
            s += "<cac:BasePrice>";
            // Every line carries this fixed PriceAmount from the template; no parameter changes
            // it.
            s += "<cbc:PriceAmount>5.0</cbc:PriceAmount>";
            s += "</cac:BasePrice>";
            s += "<cac:Item>";
            s += "<cbc:Description>[DESCRIPTION]</cbc:Description>";
            s += "<cac:BuyersItemIdentification>";
            s += "<cac:ID>PART_NUMBER</cac:ID>";
            s += "</cac:BuyersItemIdentification>";
            s += "</cac:Item>";
            s += "</cac:LineItem>";
            s += "</cac:OrderLine>";

            // Line Item
            s = s.Replace("LINE_ITEM_NUMBER", linenumber.ToString());

            // Unit Qty
            s = s.Replace("UNIT_QTY", Qty.ToString());

            // Notes
            s = s.Replace("NOTES_HERE", Formatting.FixXMLDocument(Notes));

            // Item Info
            s = s.Replace("REQUEST_DELIVERY_DATETIME", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
            s = s.Replace("[DESCRIPTION]", Formatting.FixXMLDocument(Description));
            s = s.Replace("PART_NUMBER", Formatting.FixXMLDocument(PartNumber));

            return s;
        }

        /// <summary>
        /// Processes the order results and put them into a returnable dataset.
        /// </summary>
        /// <param name="XML_Results">The results from Obbero.</param>
        /// <returns></returns>
        public DataSet ProcessResults(string XML_Results)
        {
            #region Vars
            // Overview Stuff
            string temp;
            int temp_start, temp_length;

            // Ds Variables
            DataTable tblOverview = new DataTable("Overview");
            // Overview holds one row per SellersID at depth 1 (the invoice number), with the GUID
            // and note that follow it.
            tblOverview.Columns.Add("invoice_number", Type.GetType("System.String"));
            tblOverview.Columns.Add("notes", Type.GetType("System.String"));
            tblOverview.Columns.Add("guid", Type.GetType("System.String"));

            // Details
            DataTable tblDetail = new DataTable("LineItems");
            // LineItems holds one row per order line. The row is opened by its Quantity and stored
            // when its seller part ID is read.
            tblDetail.Columns.Add("part_number_buyer", Type.GetType("System.String"));
            tblDetail.Columns.Add("part_number_seller", Type.GetType("System.String"));
            tblDetail.Columns.Add("description", Type.GetType("System.String"));
            tblDetail.Columns.Add("qty", Type.GetType("System.Double"));
            tblDetail.Columns.Add("qty_max_backorder", Type.GetType("System.Double"));
            tblDetail.Columns.Add("notes", Type.GetType("System.String"));
            tblDetail.Columns.Add("price_ea", Type.GetType("System.Double"));

            // Xml Parsing Stuff
            string last_name = "";
            // Name and depth of the last start element; text nodes are routed by them.
            int last_level = 0;
            // Marks which item identification the next depth-5 cac:ID belongs to: Buyer, Seller or
            // empty.
            string last_id = "";

            // Runtime Variables
			StringReader stream = new StringReader(XML_Results);
			XmlTextReader reader = new XmlTextReader(stream);
            // With no resolver, the reader fetches no external resources.
            reader.XmlResolver = null;

            DataRow r = null;
            DataRow rr = null;
            #endregion
            
            #region See if There Is An Error In The Data (FIRST!)
            // Uses the same extraction as the inquiry parser: the text between <ERROR> and
            // </ERROR> becomes the exception message.
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                temp = "";
                temp_start = XML_Results.IndexOf("<ERROR>") + 7;
                temp_length = XML_Results.IndexOf("</ERROR>");
                temp = XML_Results.Substring(temp_start, temp_length-temp_start);

                throw new ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + temp);
            }
            #endregion
            
            #region Parse Results
			while (reader.Read())
			{
                #region Fix Invoice Number With NULL Notes
                // This handles the missing notes say when there is only one part in the response.  It keeps the "count"
                // of the invoice objects in sync.
                if(last_name == "cbc:Note" && last_level == 1 && reader.NodeType != XmlNodeType.Text)
                {
                    // Reached on the node right after an empty depth-1 Note, which is its end tag
                    // or whatever follows a self-closing one. The pending invoice row is stored
                    // with empty notes. After a Note that has text, r is already null, so nothing
                    // happens.
                    if(r != null)
                    {
                        r[1] = "";

                        tblOverview.Rows.Add(r);
                        r = null;
                    }
                }
                #endregion

                #region See What The Next Element Is
                if(reader.NodeType == XmlNodeType.Element)
				{
					last_name = reader.Name;
					last_level = reader.Depth;

					switch(last_name)
					{
						case "cac:BuyersItemIdentification":

							switch(last_level)
							{
								// Identification elements at depth 4 mark whether the next depth-5
								// part ID is the buyer's or the seller's.
								case 4:
									last_id = "Buyer";
								break;
							}
							break;
						case "cac:SellersItemIdentification":
							switch(last_level)
							{
								case 4:
									last_id = "Seller";
								break;
							}
							break;
					}
				}
                #endregion

                #region Parsing Results in Relevant Containers
                if(reader.NodeType == XmlNodeType.Text)
				{
					switch(last_name)
                    {
                        #region Invoice Number Stuff
                        case "SellersID":
                            switch(last_level)
                            {
                                // A SellersID at depth 1 starts an invoice row and clears any
                                // identification mark left over from the line items.
                                case 1:
                                    last_id = "";
                                    
                                    r = tblOverview.NewRow();
                                    r[0] = reader.Value;
                                break;
                            }
                        break;
                        case "GUID":
                            switch(last_level)
                            {
                                case 1:
                                    // The GUID must come after a SellersID, since it writes into
                                    // the row that the SellersID opened.
                                    r[2] = reader.Value;
                                break;
                            }
                        break;
                        case "cbc:Note": // aka notes
                            switch(last_level)
                            {
                                case 1:
                                    // A depth-1 note with text completes and stores the invoice
                                    // row.
                                    r[1] = reader.Value;

                                    tblOverview.Rows.Add(r);
                                    r = null;
                                break;
                                case 3:
                                    // A depth-3 note belongs to the line item opened by its
                                    // Quantity.
                                    rr["notes"] = reader.Value;
                                break;
                            }
                        break;
                        #endregion

                        #region Line Item Stuff
						case "cbc:Quantity": // aka qty
							switch(last_level)
							{
								case 3:
                                    // A depth-3 Quantity opens a line item, and the cases below
                                    // fill it. Unlike the inquiry parser, these conversions are
                                    // not guarded: text that isn't a number throws a
                                    // FormatException out of the method.
                                    rr = tblDetail.NewRow();
									rr["qty"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
								break;
							}
						break;
						case "cbc:MaximumBackorderQuantity": // aka qty_max_backorder
							switch(last_level)
							{
								case 3:
                                    rr["qty_max_backorder"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
								break;
							}
						break;
						case "cbc:PriceAmount": // aka price_ea
							switch(last_level)
							{
								case 4:
                                    rr["price_ea"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
								break;
							}
						break;
						case "cbc:Description": // aka description
							switch(last_level)
							{
								case 4:
                                    rr["description"] = reader.Value;
								break;
							}
						break;
						case "cac:ID":
							switch(last_level)
							{
								case 5:
                                    // The seller ID is the field that stores the row. A line with
                                    // no seller ID is never added and is replaced by the next
                                    // Quantity.
                                    if(last_id == "Seller")
                                    {
                                        last_id = "";

                                        rr["part_number_seller"] = reader.Value;

                                        tblDetail.Rows.Add(rr);
                                        rr = null;
                                    }
                                    else if(last_id == "Buyer")
                                    {
                                        // last_id is cleared after each use, so a later depth-5
                                        // cac:ID outside an identification element is ignored.
                                        last_id = "";

                                        rr["part_number_buyer"] = reader.Value;
                                    }
								break;
							}
                        break;
                        #endregion
					}
				}
                #endregion
			}
            #endregion

            // Overview is table 0 and LineItems is table 1 of the returned Results DataSet.
            DataSet ds = new DataSet("Results");
            ds.Tables.Add(tblOverview);
            ds.Tables.Add(tblDetail);

            return ds;
        }

        /// <summary>
        /// Returns a cached datatable of the shipping methods in the database.
        /// </summary>
        /// <param name="ConnectionString">Path to the database with the shipping info in it.</param>
        public static DataTable List_ShippingMethods(string ConnectionString)
        {
            #region Get Info
            // Runs the shipping-list stored procedure with no parameters and returns its rows as a
            // table.
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Obbero_Shipping_List", cmd);
            #endregion
        }

        /// <summary>
        /// Gets the shipping code for the current shipping method.
        /// </summary>
        /// <param name="ConnectionString">Path to the database with the shipping info in it.</param>
        /// <param name="ShipName">The shipping name to locate.</param>
        public static string GetCode_ForShippingMethod(string ConnectionString, string ShipName)
        {
            #region Get Info
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

            // ShipName is passed as an NVarChar(30) parameter named @name; String_SP returns the
            // procedure's result as a string.
            cmd.Parameters.Add("@name", System.Data.SqlDbType.NVarChar, 30);
            cmd.Parameters["@name"].Value = ShipName;

            string ret = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetID", cmd);
            // The command is disposed once the value has been read.
            cmd.Dispose();
            cmd = null;

            return ret;
            #endregion
        }

        /// <summary>
        /// Gets the shipping method for the specified Code.
        /// </summary>
        /// <param name="ConnectionString">Path to the database with the shipping info in it.</param>
        /// <param name="Code">The code to locate.</param>
        public static string GetShippingMethod_FromCode(string ConnectionString, string Code)
        {
            #region Get Info
            System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand();

            // Code is passed as an NVarChar(5) parameter named @code, and the looked-up name comes
            // back through String_SP.
            cmd.Parameters.Add("@code", System.Data.SqlDbType.NVarChar, 5);
            cmd.Parameters["@code"].Value = Code;

            string ret = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetCode", cmd);
            cmd.Dispose();
            cmd = null;

            return ret;
            #endregion
        }
    }
}
