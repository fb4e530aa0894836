/*
 * Asks a remote pricing service for price and stock of a list of parts and turns the XML answer
 * into a "Results" DataSet. The "Main" table has one row per part, alternate or substitute, and
 * the "Individual" table has one row per part per stocking location. Get_StockInformation loads
 * account and connection settings, fills the XML templates from ItemQuery_Create_MainXML and
 * ItemQuery_Create_PartsRequestXML by text replacement, and posts them through Send_ItemQuery.
 * When LimitToQuery splits the list, it calls itself on the remaining parts and joins the response
 * bodies in temp_str; only the last pass parses them with ProcessResults. The instance fields
 * carry this state between the passes of one query.
 */
using System;
using System.Xml;
using System.Globalization;
using System.IO;
using System.Data;
using System.Collections;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Obbero.v2
{
	/// <summary>
	/// Summary description for ItemInquiry_v3.
	/// </summary>
	public class ItemInquiry_v3
	{
		/// <summary>
		/// Raised just before the joined response is parsed; IsTestServer is raised when PostData
		/// reports the test server, and ErrorMessage receives any SOAP error text.
		/// </summary>
		public event GeneralDelegate Processing_Results;
		public event GeneralDelegate IsTestServer;
		public event GeneralDelegate_String ErrorMessage;
		/// <summary>
		/// 0 means every part goes in one request; otherwise at most this many parts go in each
		/// request and the rest go in recursive passes.
		/// </summary>
		public int LimitToQuery = 0;

		/// <summary>
		/// Availability locations loaded for the current LocationID; Get_PriorityNumber reads
		/// priority_num from it.
		/// </summary>
		private DataTable dtLocations = null;

		/// <summary>
		/// True while the recursive passes of a split query run; it stops temp_str and dsTmp from
		/// being cleared and changes how each response is trimmed.
		/// </summary>
		private bool InNonPrimaryPass = false;
		/// <summary>
		/// Parsed result of the last completed query, returned by Get_StockInformation.
		/// </summary>
		private DataSet dsTmp = null;

		/// <summary>
		/// Request start and end times, written to the integration log with the raw response.
		/// </summary>
		private DateTime dtStart;
		private DateTime dtEnd;
		/// <summary>
		/// Set by Send_ItemQuery; ProcessResults returns null while it is true.
		/// </summary>
		private bool wasSoapError;

		/// <summary>
		/// Decimal places for net prices only; list and core prices are stored unrounded.
		/// </summary>
		public int RoundDigits = 2;
		/// <summary>
		/// Response text joined across passes; it is cleared after parsing or when a recursive pass
		/// throws.
		/// </summary>
		private string temp_str = "";

		/// <summary>
		/// When not empty, the response is read from this file path and no request is posted.
		/// </summary>
		public string OverrideFile_Result = "";

		/// <summary>
		/// Location code whose QtyOnHand is copied into qty_closest of the Main row.
		/// </summary>
		private string loc_closest = "";

		public ItemInquiry_v3()
		{
		}

		/// <summary>
		/// Forwards the parallel arrays held by Obbero_PartInfo to the array overload.
		/// </summary>
		public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number, Obbero_PartInfo p)
		{
			return this.Get_StockInformation(ConnectionString, LocationID, PO_Number,
				p.PartNumbers, p.Descriptions, p.Qtys, p.LineCodes);
		}

		/// <summary>
		/// Each pass replaces these with the arrays it was given, so after a split query they hold
		/// the last slice.
		/// </summary>
		private string[] OriginalListOfParts = null;
		private string[] OriginalLineCodes = null;
		private bool isSAP = false;

		/// <summary>
		/// PartNumbers drives every loop, so Descriptions, Qtys and LineCodes must be at least as
		/// long or indexing throws. Returns the parsed DataSet, or null when nothing was parsed,
		/// and throws ApplicationException when no account is set up.
		/// </summary>
		public DataSet Get_StockInformation(string ConnectionString, string LocationID, string PO_Number,
			string[] PartNumbers, string[] Descriptions, double[] Qtys, string[] LineCodes)
		{
			string error_msg = "";
			DataSet ret = null;

			// this only gets cleared at the start
			if(!InNonPrimaryPass)
			{
				// Only the outermost call clears the accumulator; recursive passes add to it.
				temp_str = "";
				dsTmp = null;
			}

			isSAP = LanraRel.Config.Options_All.Obbero_IsSAP(ConnectionString);
			string RequestGUID = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":","");

			if(OriginalListOfParts != null)
				OriginalListOfParts = null;
			OriginalListOfParts = PartNumbers;

			if(OriginalLineCodes != null)
				OriginalLineCodes = null;
			OriginalLineCodes = LineCodes;

			// Step 1: Get Information from Config Files
			LanraRel.Config.Obbero config = new LanraRel.Config.Obbero(ConnectionString);
			config.Load(LocationID);
			// With no account ID no request is built or sent, and the error is thrown only after
			// the config is disposed.
			if(config.AccountID == "")
				error_msg = "Please enter valid account information and try again.";
			else
			{
				loc_closest = config.LocationCode_Closest;

				// Step 2: Create XML Body String
				string XML_Info = this.ItemQuery_Create_MainXML(PO_Number, config.AccountID, config.PartyID);

				// Step 3: Create XML Part Information
				string temp = "";
				string str_xml_info = "";
				// A part number repeated in the list is sent once, using the fields and index of
				// its first occurrence; the "[*PN*!]" markers in temp record numbers already
				// added. With LimitToQuery 10, only indexes 0 to 9 go into this request.
				for(int i = 0; i < PartNumbers.Length; i++)
				{
					if(LimitToQuery == 0 || i < LimitToQuery)
					{
						if(temp.IndexOf("[*"+PartNumbers[i]+"*!]") == -1)
						{
							str_xml_info += this.ItemQuery_Create_PartsRequestXML(PartNumbers[i], Descriptions[i], Qtys[i], i, LineCodes[i]);
							temp += "[*"+PartNumbers[i]+"*!]";
						}
					}
				}
				// Every line item holds the INS_MAXNUMLOCS, INS_SUGGALTS and availability markers,
				// so each Replace below changes all lines at once.
				XML_Info = XML_Info.Replace("[INSERT_HERE]", str_xml_info);

				// Step 4: Replace XML info that was derived from Config Information in Step 1
				XML_Info = XML_Info.Replace("INS_MAXNUMLOCS", config.MaxNum_Locations.ToString());

				// this one is a little different - it's just "true" or "false" instead of
				// 1 or 0
				if(config.Suggest_Alternates == true)
					XML_Info = XML_Info.Replace("INS_SUGGALTS", "true");
				else
					XML_Info = XML_Info.Replace("INS_SUGGALTS", "false");

				// Step 5: Create Availability Section
				string af = "";
				if(this.dtLocations != null)
					dtLocations = null;
				// Loaded here so that location rows parsed later can look up their priority.
				dtLocations = LanraRel.Config.Obbero.GetAvailabilityLocations(ConnectionString, LocationID);
				// af is empty, so the availability marker is removed from every line item.
				XML_Info = XML_Info.Replace("[*INSERT_AVAILABILITY_HERE*]", af);

				// Step 6: Send to Obbero
				string ReturnVal = "";
				if(this.OverrideFile_Result == "")
				{
					// Send_ItemQuery also logs the request and response and resets wasSoapError.
					ReturnVal = Send_ItemQuery(ConnectionString, XML_Info, config.ConnectionInfo_FromID,
						config.ConnectionInfo_CPAID, config.ConnectionInfo_Username,
						config.ConnectionInfo_Password, config.Use_Test_Server);
				}
				else
				{
					// On this path Send_ItemQuery is skipped, so wasSoapError keeps the value the
					// last send left.
					ReturnVal = CalvaTia.FileIO.ReadTextFile.ReadFile(this.OverrideFile_Result);
				}

				if (this.InNonPrimaryPass)
				{
					// Later passes drop their own opening response element, matched by this exact
					// namespace text, and their closing tag. Their line items then join the body
					// of the first pass's element.
					ReturnVal = ReturnVal.Replace("<PricingAndAvailabilityResponse xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\">", "");
					ReturnVal = ReturnVal.Replace("</PricingAndAvailabilityResponse>", "");
							
					// A response shorter than two characters makes Substring throw here.
					if(ReturnVal.Substring(0, 2) == "\r\n")
						ReturnVal = ReturnVal.Substring(2);
				
					temp_str += ReturnVal;
				}
				else
				{
					// When the list will be split, and also whenever LimitToQuery is 0 and any
					// parts were given, the closing tag is removed here and added back before
					// parsing.
					if (PartNumbers.Length > LimitToQuery)
					{
						temp_str = ReturnVal.Replace("</PricingAndAvailabilityResponse>", "");
					}
					else
					{
						temp_str = ReturnVal;
					}
				}
				// end do non-primary pass stuff

				// is the limit on and is the length of parts greater than the limit... so we have to do two passes
				if (LimitToQuery != 0 && PartNumbers.Length > LimitToQuery)
				{
					InNonPrimaryPass = true;
						
					// we want to make sure we don't repeat sections - because this is a recursive call, 
					// we want to make sure we are processing all of the parts anyway
						
					int numLeft = PartNumbers.Length - LimitToQuery;
					string[] OOPartNumbers = new string[numLeft];
					string[] OODescriptions = new string[numLeft];
					double[] OOQtys = new double[numLeft];
					string[] OOLineCodes = new string[numLeft];

					for(int i = 0; i < PartNumbers.Length - LimitToQuery; i++)
					{
						OOPartNumbers[i] = PartNumbers[LimitToQuery + i];
						OODescriptions[i] = Descriptions[LimitToQuery + i];
						OOQtys[i] = Qtys[LimitToQuery + i];
						OOLineCodes[i] = LineCodes[LimitToQuery + i];
					}

					try
					{
						// The recursive pass appends its response to temp_str and, if it is the
						// last pass, parses everything and resets InNonPrimaryPass.
						Get_StockInformation(ConnectionString, LocationID, PO_Number,
							OOPartNumbers, OODescriptions, OOQtys, OOLineCodes);
					}
					catch
					{
						// Clears the pass state so the next query on this instance starts fresh,
						// then rethrows the original exception.
						this.InNonPrimaryPass = false;
						temp_str = "";
						throw;
					}
				}

				// Entered by a query that was not split, or by the last pass of a split one. After
				// that pass resets InNonPrimaryPass, each outer call also enters this block on
				// return. temp_str is empty by then, so only Processing_Results is raised again
				// and the innermost dsTmp is kept.
				if (!InNonPrimaryPass || 
						(InNonPrimaryPass && PartNumbers.Length <= LimitToQuery))
				{
					// Step 7: Finish -> Send Dataset back if available
					if(Processing_Results != null)
						Processing_Results();

					// Restores the closing tag that was stripped from the first pass, so the
					// joined text is one well-formed response element.
					if(temp_str != "" && temp_str.IndexOf("</PricingAndAvailabilityResponse>") == -1)
						temp_str += "</PricingAndAvailabilityResponse>";
					if(temp_str != "")
						this.dsTmp = this.ProcessResults(temp_str);
					// Resetting here, after parsing, makes the next top-level call clear temp_str
					// and dsTmp.
					this.InNonPrimaryPass = false;
					temp_str = "";
				}

			}

			config.DisposeEverything();
			config = null;

			// ret is never assigned above, so a result can come only from dsTmp.
			if(error_msg != "")
				throw new System.ApplicationException(error_msg);
			else if(ret == null && this.dsTmp != null)
			{
				try
				{
					// The result is written to the integration log as XML; a failure while logging
					// is ignored so it cannot lose the result.
					System.IO.StringWriter sw = new StringWriter();
					dsTmp.WriteXml(sw);
					Common.LogIntegration(ConnectionString, 0, 1, 10, sw.ToString(), 0, 0, "", "", true);
				}
				catch(Exception)
				{
					;
				}
				return this.dsTmp;
			}
			else
			{
				// Reached when dsTmp is null, for example after a SOAP error. The logging call on
				// the null ret throws, the catch ignores it, and null is returned.
				try
				{
					System.IO.StringWriter sw = new StringWriter();
					ret.WriteXml(sw);
					Common.LogIntegration(ConnectionString, 0, 1, 10, sw.ToString(), 0, 0, "", "", true);
				}
				catch(Exception)
				{
					;
				}
				return ret;
			}
		}

		// A Post request contains an HTTP header and body
		private string Send_ItemQuery(string ConnectionString, string XML_Info, 
			string Header_FromID, string Header_CPAID, 
			string Connection_Username, string Connection_Password, 
			bool TestServer)
		{

			// Reset before each post so ProcessResults judges only this request.
			wasSoapError = false;
			PostData pd = new PostData(ConnectionString, 
				Header_FromID, Header_CPAID,Connection_Username, 
				Connection_Password, 
				TestServer, false);

			// The event fires only if PostData itself reports the test server, whatever TestServer
			// asked for.
			if(pd.IsTestServer && this.IsTestServer != null)
				IsTestServer();

			
			dtStart = System.DateTime.Now;
			// ID holds the text PostDataAndReceiveResults returns for the PricingAndAvailability
			// action; the caller treats it as the XML response.
			string ID = pd.PostDataAndReceiveResults("PricingAndAvailability", XML_Info);
			dtEnd = System.DateTime.Now;

			// The request is logged first, then the response with its start and end times.
			Common.LogIntegration(ConnectionString, 0, 1, 0, XML_Info, 0, 0, "", "", false);
			// always save the web response
			Common.LogIntegration(ConnectionString, 0, 1, 0, ID, 0, 0, dtStart.ToString("F"),
				dtEnd.ToString("F"), true);



			// if it failed, process error message
			if(pd.SOAP_Error != "" && ErrorMessage != null)
				ErrorMessage(pd.SOAP_Error);
			// Any SOAP error text makes ProcessResults return null for this response.
			if(pd.SOAP_Error != "")
				wasSoapError = true;

			return ID;
		}
			
		//////////////////////////////////////
		/////////////    XML      ////////////
		//////////////////////////////////////
		private string ItemQuery_Create_MainXML(string PurchaseOrder, string AccountID, string PartyID)
		{
			// PurchaseOrder and AccountID pass through Common.FixXML before insertion; PartyID is
			// inserted as given.
			PurchaseOrder = Common.FixXML(PurchaseOrder);
			AccountID = Common.FixXML(AccountID);

			string Ret = "";

			// The tags and namespace prefixes here must match the markers and tag names that
			// Get_StockInformation and ProcessResults look for.
			Ret = "<PricingAndAvailability xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\" xmlns:sst=\"urn:oasis:names:specification:ubl:schema:xsd:SubstitutionStatusCode-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"urn:obbero:names:specification:ubl:schema:xsd:PricingAndAvailability-1.0\" xsi:schemaLocation=\"urn:obbero:names:specification:ubl:schema:xsd:PricingAndAvailability-1.0 ../xsd/maindoc/PricingAndAvailability-1.0.xsd\">";
			Ret += "<cbc:IssueDate>INS_ISSUEDATE</cbc:IssueDate>";
			Ret += "<GUID>INS_GUID</GUID>";
			Ret += "<TransactionCurrencyCode>USD</TransactionCurrencyCode>";
			Ret += "<ProcurementGroup><GroupID></GroupID><AdditionalDocumentReference><cac:ID></cac:ID></AdditionalDocumentReference></ProcurementGroup>";
			Ret += "<cac:BuyerParty>";
			Ret += "<cac:BuyerAssignedAccountID>INS_BUYERACCOUNTID</cac:BuyerAssignedAccountID>";
			Ret += "<cac:SellerAssignedAccountID>INS_SELLERACCOUNTID</cac:SellerAssignedAccountID>";
			Ret += "<cac:AdditionalAccountID>1</cac:AdditionalAccountID>";
			Ret += "<cac:Party>";
			Ret += "<cac:PartyIdentification><cac:ID>INS_PARTYIDENT</cac:ID></cac:PartyIdentification>";

			Ret += "<cac:Contact>";
			Ret += "<cbc:Name>INS_CONTACT</cbc:Name>";
			Ret += "<cbc:Telephone>INS_PHONE</cbc:Telephone>";
			Ret += "<cbc:ElectronicMail>INS_EMAIL</cbc:ElectronicMail>";
			Ret += "</cac:Contact></cac:Party></cac:BuyerParty>";

			// [INSERT_HERE] = all LineItems
			Ret += "[INSERT_HERE]";
			Ret += "</PricingAndAvailability>";

			// Each request gets a new GUID, and the issue date uses the sortable pattern, for
			// example 2000-01-31T13:45:00.
			Ret = Ret.Replace("INS_GUID", System.Guid.NewGuid().ToString());
			Ret = Ret.Replace("INS_ISSUEDATE", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
			Ret = Ret.Replace("INS_BUYERACCOUNTID", "");
			Ret = Ret.Replace("INS_SELLERACCOUNTID", AccountID);
			Ret = Ret.Replace("INS_PARTYIDENT", PartyID);
			Ret = Ret.Replace("INS_CONTACT", "");
			Ret = Ret.Replace("INS_PHONE", "");
			Ret = Ret.Replace("INS_EMAIL", "");
			Ret = Ret.Replace("INS_STATE", "");
			Ret = Ret.Replace("INS_ADDLINE1", "");
			Ret = Ret.Replace("INS_ADDLINE2", "");

			return Ret;
		}

		private string ItemQuery_Create_PartsRequestXML(string PartNumber, string Description, double Qty, int on_part_number, string LineCode)
		{
			// The part number is cut to 25 characters, passed through FixXML and upper-cased
			// before a line code is appended.
			PartNumber = Common.FixXML(CalvaTia.Text.TextFuncs.Left(PartNumber, 25)).ToUpper();
			// The description is always sent empty.
			Description = "";
			// A line code is appended only if the number holds no "=" yet. Example: "abc123 " with
			// line code "xy" becomes "ABC123=XY".
			if(LineCode != "" && PartNumber.IndexOf("=") == -1)
				PartNumber = PartNumber.Trim() + "=" + LineCode.ToUpper();
			// Truncating again to 25 characters can cut off part of an appended line code; for a
			// 24-character number plus "=XY", only "=" is kept.
			PartNumber = Common.FixXML(CalvaTia.Text.TextFuncs.Left(PartNumber, 25)).ToUpper();

			string Ret = "";
			Ret = "<PriceAndAvailabilityLine>";
			Ret += "<cbc:Note></cbc:Note>";
			Ret += "<MaxNumLocations>INS_MAXNUMLOCS</MaxNumLocations>";
			Ret += "<AllowReplacedItem>true</AllowReplacedItem>";
			Ret += "<AllowAlternateItems>INS_SUGGALTS</AllowAlternateItems>";
			Ret += "<LineItem>";

			Ret += "<BuyersID>INS_ONPARTNUM</BuyersID>";
			Ret += "<cbc:Quantity quantityUnitCode=\"EA\">INS_QTY</cbc:Quantity>";

			Ret += "<cac:Item>";
			Ret += "<cbc:Description>INS_DESCRIPTION</cbc:Description>";
			Ret += "<cac:BuyersItemIdentification><cac:ID></cac:ID></cac:BuyersItemIdentification>";
			Ret += "<cac:SellersItemIdentification><cac:ID>INS_PARTNUMBER</cac:ID></cac:SellersItemIdentification>";
			Ret += "<cac:ManufacturersItemIdentification><cac:ID/></cac:ManufacturersItemIdentification>";
			Ret += "<cac:StandardItemIdentification><cac:ID/></cac:StandardItemIdentification>";
			Ret += "<cac:AdditionalItemIdentification><cac:ID/></cac:AdditionalItemIdentification>";
			Ret += "<cac:AdditionalItemIdentification><cac:ID/></cac:AdditionalItemIdentification>";
			Ret += "</cac:Item>";
			// Step 5 of Get_StockInformation replaces this with the availability text.
			Ret += "[*INSERT_AVAILABILITY_HERE*]";
			Ret += "</LineItem>";
			Ret += "</PriceAndAvailabilityLine>";

			// BuyersID is the 1-based index of the part in the caller's array, so index 0 is sent
			// as 1.
			Ret = Ret.Replace("INS_ONPARTNUM", (on_part_number+1).ToString());
			Ret = Ret.Replace("INS_DESCRIPTION", Description);
			Ret = Ret.Replace("INS_PARTNUMBER", PartNumber);
			Ret = Ret.Replace("INS_QTY", Qty.ToString());

			return Ret;
		}

		/// <summary>
		/// Builds an Availability element with one Location per table row; an empty table gives an
		/// empty string.
		/// </summary>
		private string ItemQuery_Create_LocationAvailability(DataTable dt)
		{
			string Ret = "";
			if(dt.Rows.Count > 0)
			{
				Ret = "<Availability>";
				for(int i = 0; i < dt.Rows.Count; i++)
					Ret = Ret + "<Location><LocationCode>" + 
						dt.Rows[i]["location_code"].ToString() + 
						"</LocationCode><City>" + dt.Rows[i]["location_city"].ToString() +
						"</City><State>" + dt.Rows[i]["location_state"].ToString() +
						"</State><AirPortCode>" + dt.Rows[i]["location_airport"].ToString() +
						"</AirPortCode></Location>";
				Ret = Ret + "</Availability>";
			}
			return Ret;
		}

		/// <summary>
		/// qty is set to -1 to mean no QtyOnHand read yet; ProcessResults stores only the first
		/// QtyOnHand while qty is still -1.
		/// </summary>
		private void SetBlanks_IndivDT(DataRow drI)
		{
			drI["location_code"] = "";
			drI["location_city"] = "";
			drI["location_state"] = "";
			drI["location_airport"] = "";
			drI["qty"] = -1;
			drI["qty_min"] = 0;
			drI["price_net"] = 0;
			drI["price_list"] = 0;
		}

		///////////////////////////
		//// Priority Number   ////
		///////////////////////////

		private int Get_PriorityNumber(string LocationCode)
		{
			// 100 is returned when dtLocations is null or holds no row for the code.
			int ret = 100;
			if(this.dtLocations != null)
			{
				// The loop ends at the first matching row whose priority is not 100.
				for(int i = 0; i < dtLocations.Rows.Count && ret == 100; i++)
				{
					if(dtLocations.Rows[i]["location_code"].ToString() == LocationCode)
						ret = Convert.ToInt32(dtLocations.Rows[i]["priority_num"]);
				}
			}
			return ret;
		}


		///////////////////////////
		//// Process Results   ////
		///////////////////////////

		private DataSet ProcessResults(string XML_Results)
		{
			// After a SOAP error no tables are built and the caller keeps dsTmp null.
			if(wasSoapError)
				return null;

			// Check for Error
			if(XML_Results.IndexOf("ERROR") != -1)
			{
				string err_msg = "";
				// The text between the first <ERROR> and </ERROR> tags goes into the exception
				// message.
				int error_length_pos_start = XML_Results.IndexOf("<ERROR>") + "<ERROR>".Length;
				int error_length_pos_end = XML_Results.IndexOf("</ERROR>");
				err_msg = XML_Results.Substring(error_length_pos_start, error_length_pos_end - error_length_pos_start);
				throw new System.ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + err_msg);
			}

			// The return results is going to be a dataset called Results that is 
			// computed of two tables - Main and Individual.  These two tables
			// respectively contain the partnumber and a list of the locations that
			// the parts exist in.

			// When defining tables for DataTable type, they do not perform similar
			// to SQL but they contain the same core commands.  The order in which
			// they are defined is very important.

			DataTable dtMain = new DataTable("Main");
			// Main has one row per requested part, proposed alternate or substituted original.
			dtMain.Columns.Add("part_number", System.Type.GetType("System.String"));
			dtMain.Columns.Add("line_code", System.Type.GetType("System.String"));
			dtMain.Columns.Add("description", System.Type.GetType("System.String"));
			dtMain.Columns.Add("qty_closest", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("qty_central", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("qty_total", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("qty_total_with_alts", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("qty_min", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("price_net", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("price_list", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("core_price", System.Type.GetType("System.Double"));
			dtMain.Columns.Add("alternate_is", System.Type.GetType("System.Boolean"));
			dtMain.Columns.Add("alternate_main_pn", System.Type.GetType("System.String"));
			dtMain.Columns.Add("unit_measure", System.Type.GetType("System.String"));	// ea, sh, br
			dtMain.Columns.Add("part_number_original", System.Type.GetType("System.String"));
			dtMain.Columns.Add("manufacturer", System.Type.GetType("System.String"));
				
			// Individual has one row per part and location, linked to Main by part_number and
			// alternate_main_pn.
			DataTable dtIndiv = new DataTable("Individual");
			dtIndiv.Columns.Add("part_number", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("line_code", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("manufacturer", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("location_code", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("location_city", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("location_state", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("location_airport", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("qty", System.Type.GetType("System.Double"));
			dtIndiv.Columns.Add("qty_min", System.Type.GetType("System.Double"));
			dtIndiv.Columns.Add("price_net", System.Type.GetType("System.Double"));
			dtIndiv.Columns.Add("price_list", System.Type.GetType("System.Double"));
			dtIndiv.Columns.Add("alternate_main_pn", System.Type.GetType("System.String"));
			dtIndiv.Columns.Add("priority_num", System.Type.GetType("System.Int32"));


			// Notation has been changed for part numbers that are alternate
			// parts of the main one...
			//
			// line_code values only set for main part number (i.e. beginning
			// of each n:LineItem section
			 
			
			string czTagName = "";
			// The parser keeps the name and depth of the last element opened, and each text node
			// is matched against them.
			int nTagDepth = 0;
			string szBP = "";
			string szTempES = "";
			string szTag_LCode = "";
			string szTag_PNum = "";
			string szManufacturer = "";

			// Package quantity of the current part, copied into each of its location rows.
			double nMinQty = 0;

			// Removing the "ns:" prefixes and renaming the SOAP envelope tags lets the exact name
			// checks below match either form the server sends.
			XML_Results = XML_Results.Replace("ns:PricingAndAvailabilityResponse", "PricingAndAvailabilityResponse");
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

			// Keeps only the response element; if it is missing, IndexOf returns -1 and Substring
			// throws.
			XML_Results = XML_Results.Substring(XML_Results.IndexOf("<PricingAndAvailabilityResponse"));
			XML_Results = XML_Results.Substring(0, XML_Results.IndexOf("</PricingAndAvailabilityResponse>") + ("</PricingAndAvailabilityResponse>").Length);
			
			// causes unmatching errors
			XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>", "");

			// Now parse into other form
			string RequestGUID = System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":","");

			StringReader r = new StringReader(XML_Results);
			XmlTextReader tr = new XmlTextReader(r);

			DataRow drM = null;
			DataRow drI = null;
			
			while (tr.Read())
			{
				if (tr.NodeType == XmlNodeType.Element)
				{
					czTagName = tr.Name;
					nTagDepth = tr.Depth;

					// Elements at depth 2 choose which section the following text belongs to: the
					// requested item, a proposed alternate, or a substitution.
					if(tr.Name == "LineItem" && nTagDepth == 2)
						szBP = "LineItem";
					else if(tr.Name == "SellerProposedLineItem" && nTagDepth == 2)
						szBP = "SellerProposedLineItem";
					else if(tr.Name == "SellerSubstitutedLineItem" && nTagDepth == 2)
						szBP = "SellerSubstitutedLineItem";
				}

				if (tr.NodeType == XmlNodeType.Text)
				{
					if(szBP == "LineItem")
					{
						// QtyOnHandAtCentral at depth 4 starts a new part, so it must come before
						// that item's other fields. The previous Main and location rows are added
						// first.
						if(czTagName.IndexOf("QtyOnHandAtCentral") != -1 && nTagDepth == 4)
						{
							if(drM != null)
							{
								dtMain.Rows.Add(drM);
								drM = null;

								if(drI != null)
								{
									if(Convert.ToDouble(drI["qty"]) == -1)
										drI["qty"] = 0;
									dtIndiv.Rows.Add(drI);
									drI = null;
								}
							}

							// Context from the previous part is cleared so it cannot leak into
							// this one.
							szTag_LCode = "";
							szTag_PNum = "";
							szTempES = "";
							szManufacturer = "";
							nMinQty = 0;

							drM = dtMain.NewRow();
							drM["qty_central"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							drM["qty_total_with_alts"] = 0;
							drM["qty_closest"] = 0;
							drM["qty_min"] = 0;
							drM["line_code"] = "";
						}
						else if(czTagName.IndexOf("QtyOnHandAtAllLocations") != -1 && nTagDepth == 4)
							drM["qty_total"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
						else if(czTagName.IndexOf("StandardPackageQuantity") != -1 && nTagDepth == 4)
						{
							drM["qty_min"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							nMinQty = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
						}
						else if(czTagName.IndexOf("ID") != -1 && nTagDepth == 5 && drM["part_number"].ToString() == "")
						{
							drM["part_number"] = tr.Value.Trim();
							drM["part_number_original"] = "";
							drM["alternate_is"] = false;
							drM["alternate_main_pn"] = "";

							if(szTag_LCode == "")
							{
								szTag_LCode = PostData.Get_LineCode(tr.Value.Trim());
								drM["line_code"]= szTag_LCode;
							}

							szTag_PNum = tr.Value.Trim();
							szTempES = tr.Value.Trim();
						}
						else if(czTagName.IndexOf("Description") != -1 && nTagDepth == 4 && drM["description"].ToString() == "")
							drM["description"] = tr.Value.Trim();
						else if(czTagName.IndexOf("ManufactureName") != -1 && nTagDepth == 4)
						{
							drM["manufacturer"] = CalvaTia.Text.TextFuncs.Left(tr.Value.Trim(), 12);
							szManufacturer = CalvaTia.Text.TextFuncs.Left(tr.Value.Trim(), 12);
						}

						// A later ID holding "=" supplies the line code if none was found yet.
						if(czTagName.IndexOf("ID") != -1 && nTagDepth == 5 && tr.Value.IndexOf("=") != -1 &&
							szTag_PNum != "" && szTag_LCode == "")
						{
							szTag_LCode = PostData.Get_LineCode(tr.Value.Trim());
							drM["line_code"]= szTag_LCode;
						}
					}
					else if(szBP == "SellerProposedLineItem")
					{
						if(czTagName.IndexOf("QtyOnHandAtCentral") != -1 && nTagDepth == 4)
						{
							if(drM != null)
							{
								dtMain.Rows.Add(drM);
								drM = null;

								if(drI != null)
								{
									if(Convert.ToDouble(drI["qty"]) == -1)
										drI["qty"] = 0;
									dtIndiv.Rows.Add(drI);
									drI = null;
								}
							}

							// Unlike a requested item, szTag_LCode and szTempES are kept, so an
							// alternate inherits the main part's line code and links back to it.
							szTag_PNum = "";
							nMinQty = 0;

							drM = dtMain.NewRow();
							drM["qty_central"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							drM["qty_closest"] = 0;
							drM["line_code"] = "";
						}
						else if(czTagName.IndexOf("QtyOnHandAtAllLocations") != -1 && nTagDepth == 4)
							drM["qty_total"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
						else if(czTagName.IndexOf("StandardPackageQuantity") != -1 && nTagDepth == 4)
						{
							drM["qty_min"] = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							nMinQty = Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
						}
						else if(czTagName.IndexOf("ID") != -1 && nTagDepth == 5 && drM["part_number"].ToString() == "")
						{
							if(szTag_LCode == "")
							{
								szTag_LCode = PostData.Get_LineCode(tr.Value.Trim());
								drM["line_code"]= szTag_LCode;
							}

							// Example: with line code "AB", the ID "XYZ9=AB" gives part number
							// "XYZ9".
							szTag_PNum = tr.Value.Trim().Replace("=" + szTag_LCode, "");

							drM["part_number"] = tr.Value.Trim().Replace("=" + szTag_LCode, "");
							drM["alternate_is"] = true;
							drM["alternate_main_pn"] = szTempES;
						}
						else if(czTagName.IndexOf("Description") != -1 && nTagDepth == 4 && drM["description"].ToString() == "")
							drM["description"] = tr.Value.Trim();
						else if(czTagName.IndexOf("ManufactureName") != -1 && nTagDepth == 4)
						{
							drM["manufacturer"] = CalvaTia.Text.TextFuncs.Left(tr.Value.Trim(), 12);
							szManufacturer = CalvaTia.Text.TextFuncs.Left(tr.Value.Trim(), 12);
						}
					}
					else if(szBP == "SellerSubstitutedLineItem")
					{
						// The current Main row becomes a substitute of the ID read here. A
						// placeholder Main row for that original number is added at once with zero
						// stock, and it keeps the substitute's total in qty_total_with_alts.
						if(czTagName.IndexOf("ID") != -1 && nTagDepth == 5)
						{
							szTag_LCode = PostData.Get_LineCode(tr.Value.Trim());
							drM["line_code"]= szTag_LCode;

							drM["alternate_main_pn"] = tr.Value.Trim().Replace("=" + szTag_LCode, "");
							drM["alternate_is"] = true;

							// need to put the original number here
							drM["part_number_original"] = tr.Value.Trim().Replace("=" + szTag_LCode, "");

							DataRow drMC = dtMain.NewRow();
							drMC["part_number"] = tr.Value.Trim().Replace("=" + szTag_LCode, "");
							drMC["manufacturer"] = szManufacturer;
							drMC["description"] = "";
							drMC["qty_closest"] = 0;
							drMC["qty_central"] = 0;
							drMC["qty_total"] = 0;
							drMC["qty_total_with_alts"] = drM["qty_total"];
							drMC["qty_min"] = drM["qty_min"];
							drMC["price_net"] = 0;
							drMC["price_list"] = 0;
							drMC["core_price"] = 0;
							drMC["alternate_is"] = false;
							drMC["alternate_main_pn"] = "";
							drMC["unit_measure"] = "";
							drMC["part_number_original"] = "";
							dtMain.Rows.Add(drMC);
						}
					}

					// Each LocationCode at depth 5 starts a new location row filled from the
					// current part's context; the previous location row is added first.
					if(czTagName == "LocationCode" && nTagDepth == 5)
					{
						if(drI != null)
						{
							dtIndiv.Rows.Add(drI);
							drI = null;
						}
						drI = dtIndiv.NewRow();
						SetBlanks_IndivDT(drI);
						drI["part_number"] = szTag_PNum;
						drI["alternate_main_pn"] = szTempES;
						drI["line_code"] = szTag_LCode;
						drI["manufacturer"] = szManufacturer;
						drI["location_code"] = tr.Value.Trim();
						drI["priority_num"] = Get_PriorityNumber(tr.Value.Trim());
						drI["qty_min"] = nMinQty;
					}
					else if(czTagName == "City" && nTagDepth == 5 && drI["location_city"].ToString() == "")
						drI["location_city"] = tr.Value.Trim();
					else if(czTagName == "State" && nTagDepth == 5 && drI["location_state"].ToString() == "")
						drI["location_state"] = tr.Value.Trim();
					else if(czTagName == "AirPortCode" && nTagDepth == 5 && drI["location_airport"].ToString() == "")
						drI["location_airport"] = tr.Value.Trim();
					else if(czTagName == "NetPriceInUSD" && nTagDepth == 6)
					{
						// Net and list prices go to both rows, so the Main row ends with the
						// prices of the last location read.
						drM["price_net"] = Math.Round(PostData.Convert_ToDouble(tr.Value), RoundDigits);
						drI["price_net"] = Math.Round(PostData.Convert_ToDouble(tr.Value), RoundDigits);
					}
					else if(czTagName == "ListPriceInUSD" && nTagDepth == 6)
					{
						drM["price_list"] = PostData.Convert_ToDouble(tr.Value);
						drI["price_list"] = PostData.Convert_ToDouble(tr.Value);
					}
					else if(czTagName == "CorePriceInUSD" && nTagDepth == 6 && drM["core_price"].ToString() == "")
						drM["core_price"] = PostData.Convert_ToDouble(tr.Value);
					else if(czTagName == "QtyOnHand" && nTagDepth == 6 && drI["qty"].ToString() == "-1")
					{
						drI["qty"] = PostData.Convert_ToDouble(tr.Value);

						// The Main row's qty_closest is set only when this location is the
						// configured closest one.
						if(drI["location_code"].ToString() == this.loc_closest)
							drM["qty_closest"] = PostData.Convert_ToDouble(tr.Value);
					}
				}
			}

			// Update tables to dataset
			if(drM != null)
			{
				dtMain.Rows.Add(drM);
				drM = null;
			}
			if(drI != null)
			{
				if(Convert.ToDouble(drI["qty"]) == -1)
					drI["qty"] = 0;
				dtIndiv.Rows.Add(drI);
				drI = null;
			}
			
			
			// Update QtyTotalWithAlts
			DataView dvIndiv = new DataView(dtIndiv);

			double qty_total_with_alts = 0;
			string loc_id_pn = "";
			string set_string = "";
			
			DataView dvMain = new DataView(dtMain);

			ArrayList uniqueness = new ArrayList();
			for(int i=0; i<dtMain.Rows.Count; i++)
			{
				uniqueness.Clear();
				qty_total_with_alts = 0;

				// Each non-alternate part totals stock from its own rows, from alternates that
				// point to it, and from substitutes whose part_number_original is this part. Each
				// part|location pair counts once. Example: A at L1 3, alternate B at L1 2 and L2
				// 4, and a second A|L1 row give 9.
				if(Convert.ToBoolean(dtMain.Rows[i]["alternate_is"]) == false)
				{
					szTag_PNum = dtMain.Rows[i]["part_number"].ToString();
					set_string = "";
					// Single quotes are doubled so part numbers holding a quote remain valid
					// RowFilter text.
					dvMain.RowFilter = "part_number_original = '"+szTag_PNum.Replace("'","''")+"'";
					for(int u=0; u<dvMain.Count; u++)
						set_string = (u == 0) ? "'"+dvMain[u]["part_number"].ToString().Replace("'","''")+"'" : set_string +
							",'"+dvMain[u]["part_number"].ToString().Replace("'","''")+"'";
					dvIndiv.RowFilter = "part_number = '"+szTag_PNum.Replace("'","''")+"' OR alternate_main_pn = '"+szTag_PNum.Replace("'","''")+"'" +
						((set_string == "") ? "" : " OR part_number IN ("+set_string+")");
					for(int u=0; u<dvIndiv.Count; u++)
					{
						loc_id_pn =  dvIndiv[u]["part_number"].ToString() + "|" + dvIndiv[u]["location_code"].ToString();
						if(uniqueness.IndexOf(loc_id_pn) == -1)
						{
							qty_total_with_alts += Convert.ToDouble(dvIndiv[u]["qty"]);
							uniqueness.Add(loc_id_pn);
						}
					}

					dtMain.Rows[i]["qty_total_with_alts"] = qty_total_with_alts;
				}
			}

			dvIndiv.Dispose();
			dvIndiv = null;

			// Return as dataset
			DataSet ds = new DataSet("Results");
			ds.Tables.Add(dtMain);
			ds.Tables.Add(dtIndiv);
			
			return ds;
		}
	}
}
