/*
 * Builds a pricing-and-availability request for a list of part numbers and quantities, posts it to
 * the item inquiry endpoint or reads a saved reply file, and parses the reply into a DataSet. The
 * DataSet has a Main table of stock and prices per part and an Individual table of quantities per
 * location. When LimitToQuery caps the parts per request, Get_StockInformation calls itself on the
 * remaining parts and joins each reply into one XML string kept in instance fields between passes.
 * Only the pass holding the last chunk parses that combined text with ProcessResults, and its
 * DataSet is what the top-level call returns. Because this state lives in fields, one instance
 * handles one inquiry at a time.
 */
using System;
using System.Data;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

using CalvaTia.Data;
using CalvaTia.FileIO;
using CalvaTia.Formatting;
using Formatting = CalvaTia.Formatting.Formatting;
using LanraRel.Config;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Obbero
{
    /// <summary>
    /// This class provides access to the Obbero Web Service "Item Inquiry".  This service is used
    /// to get part pricing and stock information.
    /// </summary>
    public class ItemInquiry
    {
        #region Delegate Stuff
        /// <summary>
        /// Backing field for Processing_Results. The add and remove accessors change it under a
        /// lock on this instance, and Get_StockInformation raises it just before the combined reply
        /// is parsed.
        /// </summary>
        private GeneralDelegate Processing_Results_Event;
        public event GeneralDelegate Processing_Results
        {
            add
            {
                lock(this)
                {
                    Processing_Results_Event += value;
                }
            }
            remove
            {
                lock(this)
                {
                    Processing_Results_Event -= value;
                }
            }
        }
        #endregion

        #region Public Vars
        /// <summary>
        /// Maximum number of parts sent in one request; 0 sends every part in a single request.
        /// With a limit of 10 and 25 parts, three requests go out: parts 0–9, 10–19 and 20–24.
        /// </summary>
        public int LimitToQuery = 0;
        /// <summary>
        /// When true, the request, each raw reply and the combined reply text are written under
        /// c:\temp with a timestamp in the file name.
        /// </summary>
        public bool WriteRawXMLLogs = false;
        /// <summary>
        /// When not empty, the reply is read from this file path instead of being posted. In a
        /// split inquiry, every pass reads the same file.
        /// </summary>
        public string OverrideFile_Result = "";
        #endregion

        #region Private Vars
        /// <summary>
        /// Part numbers of the top-level call. ProcessResults walks this list in order to tag
        /// detail rows, so its positions must match the order of part IDs in the combined reply.
        /// </summary>
        private string[] OriginalListOfParts;
        /// <summary>
        /// True while a recursive call handles the parts after the first LimitToQuery. It changes
        /// how the reply is joined, and it skips the reset of temp_str, dsTmp and
        /// OriginalListOfParts at the start of the call.
        /// </summary>
        private bool InNonPrimaryPass = false;
        /// <summary>
        /// Reply text gathered across passes. It is emptied after it is parsed, or when a nested
        /// pass throws.
        /// </summary>
        private string temp_str = "";
        /// <summary>
        /// DataSet parsed from the combined reply. It outlives the return through the enclosing
        /// calls, which is why the top-level call can return it.
        /// </summary>
        private DataSet dsTmp = null;
        #endregion

        /// <summary>
        /// Initializes the class.
        /// </summary>
        public ItemInquiry()
        {
        }

        /// <summary>
        /// Gets the part pricing and stock information.
        /// </summary>
        /// <param name="ConnectionString">The path to the tracker.sys that houses this service.</param>
        /// <param name="LocationID">The location ID that is sending this "inquiry".</param>
        /// <param name="PO_Number">The buyers P.O. number.</param>
        /// <param name="p">A prebuilt Obbero_PartInfo object.</param>
        /// <returns></returns>
        public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number, Obbero_PartInfo p)
        {
            // Forwards the parallel PartNumbers and Qtys arrays of p to the array overload.
            return Get_StockInformation(ConnectionString, LocationID, PO_Number, p.PartNumbers, p.Qtys);
        }

        /// <summary>
        /// Gets the part pricing and stock information.
        /// </summary>
        /// <param name="ConnectionString">The path to the tracker.sys that houses this service.</param>
        /// <param name="LocationID">The location ID that is sending this "inquiry".</param>
        /// <param name="PO_Number">The buyers P.O. number.</param>
        /// <param name="PartNumbers">The list of part numbers to "inquiry" on.</param>
        /// <param name="Qtys">The list of qtys to "inquiry" on.</param>
        /// <returns></returns>
        public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number, string[] PartNumbers, double[] Qtys)
        {
            #region Vars
            // The error is collected here rather than thrown at once, so the configuration object
            // is disposed before the exception leaves the method.
            string ErrorStuff = "";

            DataSet ds = null;
            #endregion
            
            #region Reset Memory
            // Only the top-level call clears the shared state. Nested passes must keep the text
            // gathered by the calls above them.
            if (InNonPrimaryPass == false)
            {
                temp_str = "";
                dsTmp = null;
            }

            if (OriginalListOfParts != null && InNonPrimaryPass == false)
            {
                OriginalListOfParts = null;
            }

            // Set only by the top-level call, so after the recursion it still holds the whole
            // original list.
            if (InNonPrimaryPass == false)
            {
                OriginalListOfParts = PartNumbers;
            }
            #endregion

            #region Get Account Info
            // Account settings for LocationID are loaded again on every pass, nested ones
            // included.
            LanraRel.Config.Obbero info = new LanraRel.Config.Obbero(ConnectionString);
            info.Load(LocationID);

            // If any of the three account values is empty, no request is sent. The error is thrown
            // after info is disposed.
            if(info.AccountID == "" || info.PartyID == "" || info.CompanyName == "")
            {
                ErrorStuff = "Please enter valid account information and try again.";
            }
            else
            {
                #region Create Main XML
                // The main template carries an [INSERT_HERE] marker where the request lines are
                // spliced in.
                string s = ItemQuery_Create_MainXML(PO_Number, info.AccountID, info.PartyID, info.CompanyName);
                #endregion
                
                #region Create Parts XML
                string parts = "";
                int mypads;

                // Stops at the end of the array or after LimitToQuery parts, whichever comes
                // first; a limit of 0 means no cap. Qtys must have at least as many entries as the
                // parts sent.
                for (mypads=0; mypads<PartNumbers.Length&&(LimitToQuery==0||mypads<LimitToQuery); mypads++)
                {
                    parts += ItemQuery_Create_PartsRequestXML(PartNumbers[mypads], Qtys[mypads]);
                }
                #endregion

                #region Insert Parts XML in Main XML
                s = s.Replace("[INSERT_HERE]", parts);
                #endregion

                #region Write XML To File
                // Uses the sortable pattern with the colons removed, because a colon can't appear
                // in a Windows file name. The same stamp names every log file of this pass.
                string mydate = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern);
                mydate = mydate.Replace(":", "");


                if(WriteRawXMLLogs)
                {
                    WriteCSV.WriteStringToFile("c:\\temp\\" + mydate + "_ItemInquiry.xml", s);
                }
                #endregion
                
                #region Send XML
                string Result = "";

                // An empty OverrideFile_Result means a live post; otherwise the file's text is
                // used as the reply.
                if(OverrideFile_Result == "")
                {
                    Result = Send_ItemQuery(ConnectionString, s);
                    
                    if(WriteRawXMLLogs)
                    {
                        WriteCSV.WriteStringToFile("c:\\temp\\" + mydate + "_ItemInquiry_Result.xml", Result);
                    }
                }
                else
                {
                    Result = ReadTextFile.ReadFile(OverrideFile_Result);
                }
                #endregion

                #region Crappy Work Around Because It's Sending Back Multiple Results
                // [REDO 06-01-09] Had to redo because now it's coming back with a response so i need to strip that out as well for
                // the extra passes that go out
                
                // Starting text is:
                
                // <PricingAndAvailabilityResponse xmlns:cac="urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0" xmlns:cbc="urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0" xmlns:ccts="urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0" xmlns:cur="urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0" xmlns:res="urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0">
                
                // closing text is:
                
                // </PricingAndAvailabilityResponse>
                
                if(InNonPrimaryPass)
                {
                    // A nested pass removes its own opening and closing response tags. Its lines
                    // then join the first pass's document under a single root, with element depths
                    // the same as in a one-request reply.
                    Result = Result.Replace("<PricingAndAvailabilityResponse xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\">", "");
                    Result = Result.Replace("</PricingAndAvailabilityResponse>", "");
                    
                    // 06-01-2009: Had to kill it once more for there are the extra blank lines
                    
                    if(Result.Substring(0, 2) == "\r\n")
                    {
                        // Cuts off a leading CR LF left after removing the opening tag.
                        // Substring(0, 2) needs the reply to be at least two characters long.
                        Result = Result.Substring(2);
                    }
                    
                    // End
                    
                    temp_str += Result;
                }
                else if(PartNumbers.Length > LimitToQuery)
                {
                    // The first pass of a split inquiry keeps its opening tag but drops the
                    // closing one, which is added back after the last chunk is appended. With
                    // LimitToQuery at 0, any non-empty list also takes this branch, and the
                    // closing tag is restored the same way.
                    temp_str = Result.Replace("</PricingAndAvailabilityResponse>", "");
                }
                else
                {
                    // Taken when the list fits within the limit, or is empty with no limit: the
                    // reply is kept whole.
                    temp_str = Result;
                }
                #endregion

                #region Do Additional Pass if Neccessary
                // A limit of 0 never splits the list.
                if(LimitToQuery != 0)
                {
                    if(PartNumbers.Length > LimitToQuery)
                    {
                        // Set before the recursive call, so that call appends to temp_str instead
                        // of resetting it.
                        InNonPrimaryPass = true;

                        // Example: 25 parts with a limit of 10 leave a remainder of 15. The copy
                        // takes indexes 10 to 24, and that call in turn splits off its last 5.
                        int remainder = PartNumbers.Length-LimitToQuery;
                        string[] numNew = new string[remainder];
                        double[] qtyNew = new double[remainder];

                        for(int mypad=0; mypad<PartNumbers.Length-LimitToQuery; mypad++)
                        {
                            numNew[mypad] = PartNumbers[LimitToQuery+mypad];
                            qtyNew[mypad] = Qtys[LimitToQuery+mypad];
                        }

                        // If a deeper pass fails, the gathered state is cleared so the instance
                        // starts fresh next time, and the exception is rethrown unchanged.
                        try
                        {
                            Get_StockInformation(ConnectionString, LocationID, PO_Number, numNew, qtyNew);
                        }
                        catch
                        {
                            InNonPrimaryPass = false;
                            temp_str = "";
                            throw;
                        }
                    }
                }
                #endregion
            
                #region Process XML
                // True for the top-level call of an unsplit inquiry and for the deepest pass of a
                // split one, which holds the final chunk. After the deepest pass resets
                // InNonPrimaryPass, each enclosing call also enters here and raises the event
                // again. It finds temp_str empty and leaves dsTmp as it is.
                if(InNonPrimaryPass == false || (InNonPrimaryPass == true && PartNumbers.Length <=LimitToQuery))
                {
                    if(Processing_Results_Event != null)
                    {
                        Processing_Results_Event();
                    }

                    // Restores the closing root tag removed in the first pass, so the combined
                    // text parses as one document.
                    if(temp_str != "" && temp_str.IndexOf("</PricingAndAvailabilityResponse>") == -1)
                    {
                          temp_str += "</PricingAndAvailabilityResponse>";
                    }

                    if(WriteRawXMLLogs)
                    {
                        WriteCSV.WriteStringToFile("c:\\temp\\" + mydate + "_Temp_Str.txt", temp_str);
                    }

                    // Empty text, as on an enclosing call after the deepest pass has finished,
                    // leaves dsTmp untouched.
                    if(temp_str != "")
                    {
                        dsTmp = ProcessResults(temp_str);
                    }
                    
                    // temp_str is the concatenated string, so kill it
                    // then we reset that InNonPrimaryPass to false with a default
                    // result of false

                    InNonPrimaryPass = false;
                    temp_str = "";
                    #endregion
                }
            }

            // Runs on both the success path and the account-error path, before any exception is
            // thrown below.
            info.DisposeEverything();
            info = null;
            #endregion

            #region Throw Exception (if neccessary)
            if(ErrorStuff != "")
            {
                throw new ApplicationException(ErrorStuff);
            }
            #endregion

            #region Return Results
            // Returns the DataSet built by whichever pass parsed the combined text, or null when
            // nothing was parsed.
            if(ds == null && dsTmp != null)
            {
                return dsTmp;
            }
            else
            {
                return ds;
            }
            #endregion
        }

        /// <summary>
        /// Actually posts the XML data to the remote server.
        /// </summary>
        /// <param name="ConnectionString">The path to the tracker.sys that houses the remote server configuration.</param>
        /// <param name="XML_Info">The XML data that is being sent.</param>
        /// <returns></returns>
        private string Send_ItemQuery(string ConnectionString, string XML_Info)
        {
            // Posts to the endpoint named iteminquiryclient, using the service settings found
            // through ConnectionString, and returns the reply as a string.
            PostData pd = new PostData(ConnectionString);
            return pd.PostDataAndReceiveResults("iteminquiryclient", XML_Info);
        }

        /// <summary>
        /// Creates the main part of the XML info.
        /// </summary>
        /// <param name="PurchaseOrder">The P.O. number.</param>
        /// <param name="AccountID">Your Obbero account ID.</param>
        /// <param name="CompanyCode">Your company code.</param>
        /// <param name="CompanyName">Your company name.</param>
        /// <returns></returns>
        private string ItemQuery_Create_MainXML(string PurchaseOrder, string AccountID, string CompanyCode, string CompanyName)
        {
            // Builds the request root from a fixed template with word placeholders, then fills
            // them by string replacement. The request lines go where [INSERT_HERE] stands.
            string s = "";

            s = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
            s += "<PricingAndAvailability xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\">";
            s += "<BuyersID>PURCHASEORDER</BuyersID>";
            // Left empty here, then filled with the current time in sortable format by a replace
            // on its opening tag.
            s += "<cbc:IssueDate></cbc:IssueDate>";
            s += "<cac:BuyerParty>";
            s += "<cac:SellerAssignedAccountID>ACCOUNTID</cac:SellerAssignedAccountID>";
            s += "<cac:Party>";
            s += "<cac:PartyIdentification>";
            s += "<cac:ID>COMPANYCODE</cac:ID>";
            s += "</cac:PartyIdentification>";
            s += "<cac:PartyName>";
            s += "<cbc:Name>COMPANYNAME</cbc:Name>";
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
            s += "[INSERT_HERE]";
            s += "</PricingAndAvailability>";

            // P.O. info
            s = s.Replace("PURCHASEORDER", PurchaseOrder);

            // Issue date
            s = s.Replace("<cbc:IssueDate>", "<cbc:IssueDate>" + System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));

            // Account info
            s = s.Replace("ACCOUNTID", AccountID);
            // The company code and name go through Formatting.FixXMLDocument before insertion; the
            // P.O. number and account ID are inserted as given.
            s = s.Replace("COMPANYCODE", Formatting.FixXMLDocument(CompanyCode));
            s = s.Replace("COMPANYNAME", Formatting.FixXMLDocument(CompanyName));

            return s;
        }

        /// <summary>
        /// Creates the individual parts XML info.
        /// </summary>
        /// <param name="PartNumber">The part number.</param>
        /// <param name="Qty">The quantity.</param>
        /// <returns></returns>
        private string ItemQuery_Create_PartsRequestXML(string PartNumber, double Qty)
        {
            string s = "";

            // One request line per part. The ID and Quantity elements are empty in the template
            // and are filled by replacing their opening tags; the part number first goes through
            // Formatting.FixXMLDocument.
            s = "<AvailabilityRequestLine>";
            s += "<RequestedItem>";
            s += "<cac:BuyersItemIdentification>";
            s += "<cac:ID></cac:ID>";
            s += "</cac:BuyersItemIdentification>";
            s += "</RequestedItem>";
            s += "<cbc:Quantity></cbc:Quantity>";
            s += "</AvailabilityRequestLine>";

            // Part Number
            s = s.Replace("<cac:ID>", "<cac:ID>" + Formatting.FixXMLDocument(PartNumber));

            // Quantity
            s = s.Replace("<cbc:Quantity>", "<cbc:Quantity>" + Qty.ToString());

            return s;
        }

        /// <summary>
        /// Processes the results received back from the Obbero web service call.
        /// </summary>
        /// <param name="XML_Results">The results from the Obbero web service.</param>
        /// <returns></returns>
        private DataSet ProcessResults(string XML_Results)
        {
            #region Vars
            // Index into OriginalListOfParts. It moves forward each time a new part ID starts a
            // row.
            int ctr = 0;

            // Overview Stuff
            string temp;
            int temp_start, temp_length;

            // Ds Variables
            DataTable tblMain = new DataTable("Main");
            // Main holds one row per part ID in the reply: quantity available, net price and list
            // price.
            tblMain.Columns.Add("part_number", Type.GetType("System.String"));
            tblMain.Columns.Add("qty", Type.GetType("System.Double"));
            tblMain.Columns.Add("price_net", Type.GetType("System.Double"));
            tblMain.Columns.Add("price_list", Type.GetType("System.Double"));

            // Details
            DataTable tblDetails = new DataTable("Individual");
            // Individual holds one row per quantity/location pair, tagged with a part number taken
            // from OriginalListOfParts.
            tblDetails.Columns.Add("part_number", Type.GetType("System.String"));
            tblDetails.Columns.Add("qty", Type.GetType("System.Double"));
            tblDetails.Columns.Add("location", Type.GetType("System.String"));

            // XML Parsing Stuff
            string lastName = "";
            // Name and depth of the most recent start element. A Text node carries no name of its
            // own, so it is routed by these.
            int lastLevel = 0;
            // Part number written into each detail row. It is set from OriginalListOfParts when a
            // new part-ID row starts.
            string lastStringPart = "";

            // Runtime Variables
            StringReader stream = new StringReader(XML_Results);
            XmlTextReader reader = new XmlTextReader(stream);
            // With no resolver, the reader fetches no external resources that the document refers
            // to.
            reader.XmlResolver = null;

            DataRow r = null;
            DataRow rr = null;
            #endregion

            #region See if There Is An Error In The Data(First!!)
            // The error check runs before any parsing. For a reply of <ERROR>Bad</ERROR>, the
            // start is 0 + 7 (the length of <ERROR>) = 7, the closing tag is at 10, and
            // Substring(7, 3) yields Bad.
            if (XML_Results.IndexOf("ERROR") != -1)
            {
                temp = "";
                temp_start = XML_Results.IndexOf("<ERROR>") + 7;
                temp_length = XML_Results.IndexOf("</ERROR>");
                temp = XML_Results.Substring(temp_start, temp_length-temp_start);

                throw new ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + temp);
            }
            #endregion

            // Parse Response
            while (reader.Read())
			{
                #region Move to Next Pad List
                if(reader.NodeType == XmlNodeType.Element)
				{
					lastName = reader.Name;
					lastLevel = reader.Depth;

                    // Strange, but whatever... problem with the list sometimes not moving to the
                    // next entry in the list, this will handle it.

                    if(r != null)
                    {
                        // An Availability element at depth 2 closes the pending part row. This
                        // stores the row even when no following part ID arrives to flush it.
                        if(reader.Name == "Availability" && reader.Depth == 2)
                        {
                            lastStringPart = r[0].ToString();

                            tblMain.Rows.Add(r);
                            r = null;
                        }
                    }
				}
                #endregion

                #region Main Stuff
                if(reader.NodeType == XmlNodeType.Text)
				{
					switch(lastName)
					{
						case "cac:ID":
							switch(lastLevel)
							{
								// A part ID at depth 4 starts a new row, first storing any row
								// still pending. The n-th ID in the reply is paired with the n-th
								// original part number, so the reply must list one ID per
								// requested part, in request order.
								case 4:
                                    if(r != null)
                                    {
                                        tblMain.Rows.Add(r);

                                        r = null;
                                    }

                                    r = tblMain.NewRow();
									r[0] = reader.Value;
                                    // The detail rows that follow are tagged with the original
                                    // part number at this position. ctr moves forward only on
                                    // this path, once for each new row.
                                    lastStringPart = OriginalListOfParts[ctr];
                                    ctr++;
								break;
							}

						break;
						case "ListPrice":
							switch(lastLevel)
							{
								case 3:
                                    try
                                    {
                                        // Prices arrive as whole numbers scaled by 10000, so a
                                        // ListPrice of 125000 becomes 12.5. Text that doesn't
                                        // parse stores 0.
                                        r[3] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture)/10000;
                                    }
                                    catch(Exception)
                                    {
                                        r[3] = 0;
                                    }
								break;
							}
							break;
						case "NetPrice":
							switch(lastLevel)
							{
								case 3:
                                    try
                                    {
                                        // NetPrice uses the same scale: 89900 / 10000 = 8.99.
                                        r[2] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture)/10000;
                                    }
                                    catch(Exception)
                                    {
                                        r[2] = 0;
                                    }
								break;
							}
						break;
						case "QuantityAvailable":
							switch(lastLevel)
							{
								case 3:
                                    try
                                    {
                                        // Quantity available is stored unscaled; text that doesn't
                                        // parse stores 0.
                                        r[1] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                                    }
                                    catch(Exception)
                                    {
                                        r[1] = 0;
                                    }
								break;
							}
						break;
					}

                    // A Quantity at depth 3 opens a detail row, and the Location that follows at
                    // depth 3 completes and stores it. Each quantity must therefore come before
                    // its location.
                    if(lastName == "cbc:Quantity" && lastLevel == 3)
                    {
                        rr = tblDetails.NewRow();
                        rr[0] = lastStringPart;
                        
                        try
                        {
                            rr[1] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
                        }
                        catch(Exception)
                        {
                            rr[1] = 0;
                        }
                    }

                    if(lastName == "cbc:Location" && lastLevel == 3)
                    {
                        // Stores the row opened by the preceding Quantity, then clears rr so the
                        // next pair starts fresh.
                        rr[2] = reader.Value;
                        tblDetails.Rows.Add(rr);
                        rr = null;
                    }
				}
                #endregion
			}

            // The last part row has no following ID or Availability element to flush it, so it is
            // stored here.
            if(r != null)
            {
                lastStringPart = r[0].ToString();

                tblMain.Rows.Add(r);
                r = null;
            }

            // Main is table 0 and Individual is table 1 of the returned Results DataSet.
            DataSet ds = new DataSet("Results");
            ds.Tables.Add(tblMain);
            ds.Tables.Add(tblDetails);
            
            return ds;
        }
    }
}
