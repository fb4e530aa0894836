using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;
using System.IO;
using LanraRel.Records.MasterParts.Obbero;
using CalvaTia.Formatting;
using Formatting = CalvaTia.Formatting.Formatting;
using CalvaTia.Data;
using CalvaTia.FileIO;

namespace LanraRel.Records.MasterParts.Obbero
{
	/// <summary>
	/// Class to handle ASN process from Obbero.
	/// </summary>
	public class ShippingNotice
	{
		public bool WriteRawXMLLogs = false;				// Determines if raw XML will be logged.

		/// <summary>
		/// Allows a developer to override the server response by passing in a response file.
		/// </summary>
		public string OverrideFile_Result = "";				// Read the response XML from the passed-in file...


		/// <summary>
		/// The main constructor...
		/// </summary>
		public ShippingNotice()
		{
		}

		#region ShippingInfo
		/// <summary>
		/// The main caller for a information request...
		/// </summary>
		/// <param name="ConnectionString">The connection string.</param>
		/// <param name="LocationID">The location of the customer INFO we are getting.</param>
		/// <param name="Obbero_OrderNumber">The Obbero order number...</param>		
		/// <param name="PONumber">The customer's order number.</param>
		/// <param name="Order_GUID">The order GUID.</param>
		/// <param name="StartDate">The ship notice start date.</param>
		/// <param name="EndDate">The ship notice end date.</param>
		/// <returns>A dataset for the ship notice. This will be nothing if we have had errors.</returns>
		public DataSet ShippingInfo(string ConnectionString, string LocationID, string Obbero_OrderNumber, string PONumber,
									string Order_GUID, string StartDate, string EndDate)
		{
			// Colons are removed because they are not allowed in Windows file names. The value
			// stamps every log file written in this call.
			string myDate = DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");
			string Errors = "";

			// The main return value here. We parse and return this after we process the XML we sent.
			DataSet returnvalue = null;

			// Get the account info for sending...
			Config.Obbero sh = new Config.Obbero(ConnectionString);
			// The account fields checked below come from this load. If any is empty, no request is
			// sent and only the message below is thrown.
			sh.Load(LocationID);

			// If we are missing any of the non-optional fields..
			if(sh.AccountID == "" || sh.PartyID == "" || sh.CompanyName == "")
			{
				Errors = "Please enter valid account information and try again.";
			}
			else
			{
				// Create the XML string to post here...
				string XML_ToSend = Create_MainXML(sh.AccountID, sh.CompanyName, sh.PartyID,
					Obbero_OrderNumber, PONumber, Order_GUID,  StartDate, EndDate);

				if(WriteRawXMLLogs)
					CalvaTia.FileIO.WriteCSV.WriteStringToFile(@"c:\temp\" + myDate + "_asn_send.xml", XML_ToSend);

				// Send the XML and return the results...
				string XML_Result = "";
				if(OverrideFile_Result == "")
					XML_Result = Send_Info(ConnectionString, XML_ToSend);
				else
					XML_Result = CalvaTia.FileIO.ReadTextFile.ReadFile(OverrideFile_Result);

				if(WriteRawXMLLogs)
					CalvaTia.FileIO.WriteCSV.WriteStringToFile(@"c:\temp\" + myDate + "_asn_raw_results.txt", XML_Result);

				// Test the result and either return a dataset or throw an exception.
				try
				{
					// The reply is split on "\n" and only lines containing the order number are
					// kept, so each kept segment must be a whole XML document on one line. A
					// multi-line reply loses everything but the matching lines.
					returnvalue = Return_JustInvoiceWanted(XML_Result, Obbero_OrderNumber);
				}
				catch(Exception ex)
				{
					// The error is kept rather than rethrown so that the config connections below
					// are released before the exception leaves this method.
					Errors = ex.Message;
				}
				
				// The DataSet is written only when parsing succeeded, because returnvalue stays
				// null whenever an exception was caught.
				if(returnvalue != null && WriteRawXMLLogs)
					returnvalue.WriteXml(@"c:\temp\" + myDate + "_asn_resultafterebis.xml");
			}

			// This runs on every path, including failure, because errors are deferred to the throw
			// below.
			sh.DisposeEverything();			// Kill connections...
			sh = null;

			// Check for errors here before we leave...
			if(Errors != "")
				throw(new ApplicationException(Errors));

			// Return result...
			return returnvalue;
		}

		/// <summary>
		/// Filters the results to include only the order we want information for.
		/// </summary>
		/// <param name="XMLResult">The result we get from the Obbero server.</param>
		/// <returns>A dataset.</returns>
		private DataSet Return_JustInvoiceWanted(string XMLResult, string Obbero_OrderNumber)
		{
			// New array list..
			ArrayList XMLString_Segments = new ArrayList();

			string XMLWorkerString = XMLResult;
			int Header_Pos = 0;
			int i = 0;
			string myDate = DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern).Replace(":", "");

			// Loop through to get it all...
			while(XMLWorkerString != "")
			{
				i++;

				Header_Pos = XMLWorkerString.IndexOf("\n");

				if(Header_Pos == -1)
				{
					// This is the last piece, with no trailing newline. It is kept only if it
					// holds the order number, and clearing the worker string then ends the loop.
					if(XMLWorkerString.IndexOf(Obbero_OrderNumber) != -1)
					{
						if(WriteRawXMLLogs)
							CalvaTia.FileIO.WriteCSV.WriteStringToFile(@"c:\temp\" + myDate + "_asn_" + i.ToString() + ".xml", XMLWorkerString);
						XMLString_Segments.Add(XMLWorkerString);
					}
					XMLWorkerString = "";
				}
				else
				{
					// Only the text before the newline is tested, so a match is a plain substring
					// hit. An order number that appears inside a longer number also matches.
					if(XMLWorkerString.Substring(0, Header_Pos).IndexOf(Obbero_OrderNumber) != -1)
					{
						if(WriteRawXMLLogs)
							CalvaTia.FileIO.WriteCSV.WriteStringToFile(@"c:\temp\" + myDate + "_asn_" + i.ToString() + ".xml", XMLWorkerString.Substring(0, Header_Pos));
						XMLString_Segments.Add(XMLWorkerString.Substring(0, Header_Pos));
					}
					// Skipping past the newline itself keeps the next piece from starting with
					// "\n", which would otherwise be found again at position 0.
					XMLWorkerString = XMLWorkerString.Substring(Header_Pos + 1);
				}
			}

			// Make sure we have any results...
			if(XMLString_Segments.Count == 0)
				throw(new ApplicationException("There was no information on the Obbero server for this P/O."));
			else
				// Continue to process results...
				return ProcessResults(XMLString_Segments);
		}

		/// <summary>
		/// Sends the XML to the server.
		/// </summary>
		/// <param name="ConnectionString">The connection string.</param>
		/// <param name="XML_Info">The XML building when calling this method.</param>
		/// <returns>A string value for the response from the server.</returns>
		private string Send_Info(string ConnectionString, string XML_Info)
		{
			// Create the Logic for posting the XML...
			PostData sendData = new PostData(ConnectionString);

			// Send it...
			return sendData.PostDataAndReceiveResults("asn", XML_Info);
		}

		/// <summary>
		/// Create the xml to send.
		/// </summary>
		/// <param name="AccountID">The Obbero ID number.</param>
		/// <param name="CompanyName">The name of the client we are getting information about.</param>
		/// <param name="CompanyCode">The code of the client we are getting information about.</param>
		/// <param name="Obbero_OrderNumber">The Obbero order number.</param>
		/// <param name="PONumber">The customer's order number.</param>
		/// <param name="Order_GUID">The order GUID.</param>
		/// <param name="StartDate">The ship notice start date.</param>
		/// <param name="EndDate">The ship notice end date.</param>
		/// <returns>The request XML.</returns>
		private string Create_MainXML(string AccountID, string CompanyName, string CompanyCode,
			string Obbero_OrderNumber, string PONumber, string Order_GUID, string StartDate, string EndDate)
		{
			// Our segment for this date...
			string MainValue = "";

			// Get the contents for everything else...
			MainValue += "<?xml version=\"1.0\" encoding=\"UTF-8\"?>";
			MainValue += "<DespatchAdviceRequest xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:DespatchAdviceRequest-1.0\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:stat=\"urn:oasis:names:specification:ubl:schema:xsd:DocumentStatusCode-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\">";
			MainValue += "<BuyersID>CUSTOMER_PO</BuyersID>";
			MainValue += "<SellersID>OBBERO_ORDERNUMBER</SellersID>";
			MainValue += "<GUID>NEWGUID</GUID>";
			MainValue += "<cbc:IssueDate>ISSUE_DATE</cbc:IssueDate>";
			MainValue += "<StartDateTime>START_DATETIME</StartDateTime>";
			MainValue += "<EndDateTime>END_DATETIME</EndDateTime>";
			MainValue += "<cac:BuyerParty>";
			MainValue += "<cac:SellerAssignedAccountID>ACCTID</cac:SellerAssignedAccountID>";
			MainValue += "<cac:Party>";
			MainValue += "<cac:PartyIdentification>";
			MainValue += "<cac:ID>PARTIDENT</cac:ID>";
			MainValue += "</cac:PartyIdentification>";
			MainValue += "<cac:PartyName>";
			MainValue += "<cbc:Name>PARTNAME</cbc:Name>";
			MainValue += "</cac:PartyName>";
			MainValue += "</cac:Party>";
			MainValue += "</cac:BuyerParty>";
			MainValue += "<cac:SellerParty>";
			MainValue += "<cac:SellerAssignedAccountID>1</cac:SellerAssignedAccountID>";
			MainValue += "<cac:Party>";
			MainValue += "<cac:PartyName>";
			MainValue += "<cbc:Name>Obbero Services Inc.</cbc:Name>";
			MainValue += "</cac:PartyName>";
			MainValue += "</cac:Party>";
			MainValue += "</cac:SellerParty>";
			MainValue += "</DespatchAdviceRequest>";

			// Replace things as appropriate...
			MainValue = MainValue.Replace("CUSTOMER_PO", PONumber);
			// The replacements run in a fixed order. A value inserted earlier that contains a
			// later token, such as "ACCTID", would itself be replaced.
			MainValue = MainValue.Replace("OBBERO_ORDERNUMBER", Obbero_OrderNumber);
			if(Order_GUID != "")
				MainValue = MainValue.Replace("NEWGUID", Order_GUID);
			else
				MainValue = MainValue.Replace("NEWGUID", Guid.NewGuid().ToString().Replace("-", ""));

			// Fix up date goodness. That means us reformatting the date correctly...
			string myDate = DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern);
			// The issue date is the local date only, cut at the "T" of the sortable pattern.
			myDate = myDate.Substring(0, myDate.IndexOf("T"));
			MainValue = MainValue.Replace("ISSUE_DATE", myDate);

			// Fix up date goodness. That means us reformatting the date correctly...
			myDate = DateTime.Parse(StartDate).ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern);
			// Only the date part of the sortable pattern is kept, and noon is appended. For
			// example, "2024-03-05T08:30:00" becomes "2024-03-05T12:00:00". DateTime.Parse uses
			// the current culture, so StartDate and EndDate must be in a format it accepts.
			myDate = myDate.Substring(0, myDate.IndexOf("T")) + "T12:00:00";
			MainValue = MainValue.Replace("START_DATETIME", myDate);

			// Fix up date goodness. That means us reformatting the date correctly...
			myDate = DateTime.Parse(EndDate).ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern);
			myDate = myDate.Substring(0, myDate.IndexOf("T")) + "T12:00:00";
			MainValue = MainValue.Replace("END_DATETIME", myDate);

			MainValue = MainValue.Replace("ACCTID", AccountID);
			// Only the company code and name pass through FixXMLDocument. The PO number, order
			// number and account ID are inserted as they are, so they must not contain XML special
			// characters.
			MainValue = MainValue.Replace("PARTIDENT", Formatting.FixXMLDocument(CompanyCode));
			MainValue = MainValue.Replace("PARTNAME", Formatting.FixXMLDocument(CompanyName));

			// Return the result...
			return MainValue;
		}

		/// <summary>
		/// Process the resulting XML from Obbero - make a dataset
		/// </summary>
		/// <param name="r">The XML result segments.</param>
		/// <returns>A dataset information dataset.</returns>
		public DataSet ProcessResults(ArrayList r)
		{
			// First overview table...
			DataTable OverviewTable = new DataTable("Overview");
			OverviewTable.Columns.Add("po_number", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("obbero_order_num", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("issue_date", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("guid", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("freight_party", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("delivery_date", System.Type.GetType("System.DateTime"));
			OverviewTable.Columns.Add("to_address", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("to_city", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("to_state", System.Type.GetType("System.String"));
			OverviewTable.Columns.Add("to_zip", System.Type.GetType("System.String"));

			// Second line items table...
			DataTable PartsTable = new DataTable("LineItems");
			PartsTable.Columns.Add("item", System.Type.GetType("System.Int32"));
			PartsTable.Columns.Add("part_number_buyer", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("part_number_seller", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("description", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("qty", System.Type.GetType("System.Double"));
			PartsTable.Columns.Add("qty_backorder", System.Type.GetType("System.Double"));
			PartsTable.Columns.Add("backorder_reason", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("price_ea", System.Type.GetType("System.Double"));
			PartsTable.Columns.Add("lot", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("transport_id", System.Type.GetType("System.String"));
			PartsTable.Columns.Add("multiple_lots", System.Type.GetType("System.Boolean"));

			// Third regarding other methods with this shipment table...
			DataTable ShipmentsTable = new DataTable("Shipments");
			ShipmentsTable.Columns.Add("item", System.Type.GetType("System.Int32"));
			ShipmentsTable.Columns.Add("track_num", System.Type.GetType("System.String"));
			ShipmentsTable.Columns.Add("ship_id", System.Type.GetType("System.String"));

			bool HasBeenSHipped = false;
			bool hasbeenhandling = false;
			int ItemNumber = 0;

			string result;

			for(int i=0; i<r.Count; i++)
			{
				result = r[i].ToString();
				HasBeenSHipped = false;
				hasbeenhandling = false;
				ItemNumber = 0;

				// Check for errors here...
				if(result.IndexOf("ERROR") != -1)
				{
					string ErrorMessage = "";
					// 7 is the length of "<ERROR>", so StPos points just past the opening tag. The
					// test above matches "ERROR" anywhere, so a segment with that text but no
					// <ERROR> element fails in Substring instead.
					int StPos = result.IndexOf("<ERROR>") + 7;
					int EndPos = result.IndexOf("</ERROR>");

					ErrorMessage = result.Substring(StPos, EndPos - StPos);
					throw(new ApplicationException("The Obbero server returned the following error when processing this order inquiry:\r\n\r\n" + ErrorMessage));
				}

				// Check for errors here
				if(result.IndexOf("Invalid request") != -1)
				{
					throw(new ApplicationException("There was no information for the range specified."));
				}

				string currenttag = "";
				int currentdepth = 0;
				string currentprefix = "";
				bool multiplelots = false;

				XmlTextReader tr = new XmlTextReader(new System.IO.StringReader(result));
				tr.XmlResolver = null;
				DataRow overviewrow = null;
				DataRow partsrow = null;

				while(tr.Read())
				{
					if(tr.NodeType == XmlNodeType.Element)
					{
						currenttag = tr.Name;
						currentdepth = tr.Depth;

						// Element names and depths track the reply's layout. Each prefix marks
						// which context the next "cac:ID" text belongs to, and it is cleared once
						// that ID is used.
						if(currenttag == "cac:BuyersItemIdentification" && currentdepth == 3)
						{
							currentprefix = "Buyer";
						}
						else if(currenttag == "cac:SellersItemIdentification" && currentdepth == 3)
						{
							currentprefix = "Seller";
						}
						else if(currenttag == "FreightForwarderParty" && currentdepth == 1)
						{
							currentprefix = "Freight";
						}
						else if(currenttag == "cac:ActualPackage" && currentdepth == 3)
						{
							currentprefix = "Handling";
						}
					}

					if(tr.NodeType == XmlNodeType.Text)
					{
						if(currenttag == "ID" && currentdepth == 1)
						{
							ItemNumber = System.Convert.ToInt32(tr.Value);
						}
						else if(currenttag == "cac:BuyersID" && currentdepth == 2)
						{
							// A buyers ID at depth 2 starts a new overview row. The later overview
							// fields assume this row exists, and the row is added only when the
							// state code arrives, so that element must come last.
							currentprefix = "";
							overviewrow = OverviewTable.NewRow();
							overviewrow["po_number"] = tr.Value;
						}
						else if(currenttag == "cac:SellersID" && currentdepth == 2)
						{
							overviewrow["obbero_order_num"] = tr.Value;
						}
						else if(currenttag == "cbc:IssueDate" && currentdepth == 2)
						{
							overviewrow["issue_date"] = tr.Value;
						}
						else if(currenttag == "cac:GUID" && currentdepth == 2)
						{
							overviewrow["guid"] = tr.Value;
						}
						else if(currenttag == "cac:ID" && currentprefix == "Freight" && currentdepth == 3)
						{
							overviewrow["freight_party"] = tr.Value;
							currentprefix = "";
						}
						else if(currenttag == "cbc:ActualDeliveryDateTime" && currentdepth == 2)
						{
							overviewrow["delivery_date"] = System.Convert.ToDateTime(tr.Value, CultureInfo.InvariantCulture);
						}
						else if(currenttag == "cbc:StreetName" && currentdepth == 3)
						{
							overviewrow["to_address"] = tr.Value;
						}
						else if(currenttag == "cbc:CityName" && currentdepth == 3)
						{
							overviewrow["to_city"] = tr.Value;
						}
						else if(currenttag == "cbc:PostalZone" && currentdepth == 3)
						{
							overviewrow["to_zip"] = tr.Value;
						}				
						else if(currenttag == "cac:CountrySubentityCode" && currentdepth == 3)
						{
							overviewrow["to_state"] = tr.Value;
							OverviewTable.Rows.Add(overviewrow);
							overviewrow = null;
						}

						if(currenttag == "cbc:DeliveredQuantity" && currentdepth == 2)
						{
							multiplelots = false;
							partsrow = PartsTable.NewRow();
							// The item is the index of the segment, not a line number from the
							// reply, so all line items from one segment share it.
							partsrow["item"] = i.ToString();
							partsrow["qty"] = System.Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							// A second delivered quantity after a handling ID has been recorded
							// sets HasBeenSHipped, which stops more package IDs from being added
							// for this segment.
							if(hasbeenhandling && !HasBeenSHipped)
								HasBeenSHipped = true;
						}
						else if(currenttag == "cbc:BackorderQuantity" && currentdepth == 2)
						{
							partsrow["qty_backorder"] = System.Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
						}
						else if(currenttag == "cbc:BackorderReason" && currentdepth == 2)
						{
							partsrow["backorder_reason"] = tr.Value;
						}
						else if(currenttag == "cbc:Description" && currentdepth == 3)
						{
							partsrow["description"] = tr.Value;
						}
						else if(currenttag == "cac:LotNumberID" && currentdepth == 4)
						{
							// The first lot number is stored. Any further lot on the same line
							// only sets multiple_lots, so the row holds one lot and a flag.
							if(!multiplelots)
							{
								partsrow["lot"] = tr.Value;
								multiplelots = true;
							}
							else
							{
								partsrow["multiple_lots"] = true;
							}
						}
						else if(currenttag == "cbc:PriceAmount" && currentdepth == 4)
						{
							// The price is the last field of a line item, so the row is added
							// here. A line without a price is never added.
							currentprefix = "";
							partsrow["price_ea"] = System.Convert.ToDouble(tr.Value, CultureInfo.InvariantCulture);
							PartsTable.Rows.Add(partsrow);
							partsrow = null;
						}
						else if(currenttag == "cac:ID" && currentdepth == 4)
						{
							if(currentprefix == "Handling" && !HasBeenSHipped)
							{
								// The values fill item, track_num and ship_id in that order.
								// ship_id gets the number from the depth-1 "ID" element, not from
								// the package.
								ShipmentsTable.Rows.Add(new object[] {i.ToString(), tr.Value, ItemNumber.ToString()});
								hasbeenhandling = true;
								currentprefix = "";
							}
							else if(currentprefix == "Seller")
							{
								partsrow["part_number_seller"] = tr.Value;
								currentprefix = "";
							}
							else if(currentprefix == "Buyer")
							{
								partsrow["part_number_buyer"] = tr.Value;
								currentprefix = "";
							}
						}
					}
				}
			}

			DataSet returnvalue = new DataSet("Results");
			returnvalue.Tables.Add(OverviewTable);
			returnvalue.Tables.Add(PartsTable);
			returnvalue.Tables.Add(ShipmentsTable);

			return returnvalue;
		}
		#endregion

		#region List_ASNInfo
		/// <summary>
		/// List information regarding the ASN - past information that is - for a specific order.
		/// </summary>
		/// <param name="ConnectionString">The connection string.</param>
		/// <param name="PO_ID">The fid for a PO.</param>
		public static DataSet List_ASNInfo(string ConnectionString, long PO_ID)
		{
			SqlCommand DBCommand = new SqlCommand();
			// The parameter is typed BigInt to match the long PO id passed to the stored
			// procedure.
			DBCommand.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
			DBCommand.Parameters["@po_id"].Value = PO_ID;

			DataSet ReturnValue = AccessSP.DataSet_SP(ConnectionString, "PO_Parts_ListASNInfo", DBCommand);
			DBCommand.Dispose();
			DBCommand = null;
			return ReturnValue;
		}
		#endregion
	}
}
