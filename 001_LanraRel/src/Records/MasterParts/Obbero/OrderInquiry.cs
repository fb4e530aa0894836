using System;
using System.Data;
using System.Xml;
using System.Globalization;
using LanraRel.Config;
using CalvaTia.FileIO;
using CalvaTia.Formatting;
using Formatting = CalvaTia.Formatting.Formatting;

namespace LanraRel.Records.MasterParts.Obbero
{
	/// <summary>
	/// Summary description for OrderInquiry.
	/// </summary>
	public class OrderInquiry
	{
		public bool	WriteRawXMLLogs	= false;
		public string	OverrideFile_Result = "";

		public OrderInquiry()
		{
		}

		#region Order Status

		/// <summary>
		/// Find out the status of an order. You will also be able to find out what the quantity backordered is
		/// for each line item, and the estimated backorder date.
		/// </summary>
		/// <param name="ConnectionString"></param>
		/// <param name="LocationID"></param>
		/// <param name="Obbero_OrderNumber"></param>
		/// <param name="Order_Guid">this is not the purchase order guid. it will show all other lines of the
		/// purchase order. if left blank, all orders ever created will be returned.</param>
		/// <returns></returns>
		public DataSet OrderStatus(string ConnectionString, string LocationID, string Obbero_OrderNumber, string Order_Guid)
		{
			string error = "";
			DataSet ds = null;

			// Get account information
			LanraRel.Config.Obbero w = new LanraRel.Config.Obbero(ConnectionString);
			w.Load(LocationID);

			// Check for errors
			if((w.AccountID == "")||(w.PartyID == "")||(w.CompanyName == ""))
			{
				error = "Please enter valid account information and try again.";
			}
			else
			{
				// Create our XML
				string xml = OrderInquiry_Create_MainXML(w.AccountID, w.CompanyName, w.PartyID, Obbero_OrderNumber, Order_Guid);

				// Send
				string results = "";
				// Sortable "s" format with the colons removed, since Windows file names cannot
				// contain ':'. For example, 13:45:07 becomes 134507. The send and result logs
				// share this stamp so they pair up.
				string datetime = System.DateTime.Now.ToString("s").Replace(":", "");

				if(this.WriteRawXMLLogs)	WriteCSV.WriteStringToFile(@"c:\temp\" + datetime + "_orderinquiry_send.xml" , xml);

				// Send the request, or read results from a file
				if(this.OverrideFile_Result == "")
				{
					// An empty OverrideFile_Result means a live request. Any other value replays a
					// saved response from that file instead.
					results = Send_OrderInquiry(ConnectionString, xml);
				}
				else
				{
					results = ReadTextFile.ReadFile(this.OverrideFile_Result);
				}

				if(this.WriteRawXMLLogs)	WriteCSV.WriteStringToFile(@"c:\temp\" + datetime + "_orderinquiry_result.xml" , results);

				// Process the results
				ds = ProcessResults(results);
			}

			// Clean up our copy
			w.DisposeEverything();
			w = null;

			// Throw any errors we have
			if(error != "")
			{
				// Thrown only after DisposeEverything, so the account configuration is released on
				// both paths.
				throw(new ApplicationException(error));
			}

			return ds;
		}

		private string Send_OrderInquiry(string ConnectionString, string XML_Info)
		{
			PostData w = new PostData(ConnectionString);
			return w.PostDataAndReceiveResults("orderinquiry", XML_Info);
		}

		private string OrderInquiry_Create_MainXML(string AccountID, string CompanyName, string CompanyCode, string Obbero_OrderNumber, string Order_Guid)
		{
			string x = "";
			x = "<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + 
				"<OrderInquiry xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:ccts=\"urn:oasis:names:specification:ubl:schema:xsd:CoreComponentParameters-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:sdt=\"urn:oasis:names:specification:ubl:schema:xsd:SpecializedDatatypes-1.0\" xmlns:udt=\"urn:oasis:names:specification:ubl:schema:xsd:UnspecializedDatatypes-1.0\">" + 
				"<SellersID>OBBERO_ORDERNUMBER</SellersID>" + 
				"<GUID>NEWGUID</GUID>" + 
				"<cbc:IssueDate>ISSUE_DATE</cbc:IssueDate>" + 
				"<cac:BuyerParty>" + 
				"<cac:SellerAssignedAccountID>ACCTID</cac:SellerAssignedAccountID>" + 
				"<cac:Party>" + 
				"<cac:PartyIdentification><cac:ID>PARTIDENT</cac:ID></cac:PartyIdentification>" + 
				"<cac:PartyName><cbc:Name>PARTNAME</cbc:Name></cac:PartyName>" + 
				"</cac:Party>" + 
				"</cac:BuyerParty>" + 
				"<cac:SellerParty>" + 
				"<cac:SellerAssignedAccountID>1</cac:SellerAssignedAccountID>" +
				"<cac:Party>" + 
				"<cac:PartyName><cbc:Name>Obbero Services Inc.</cbc:Name></cac:PartyName>" + 
				"</cac:Party>" + 
				"</cac:SellerParty>" +
				"</OrderInquiry>";
			x = x.Replace("OBBERO_ORDERNUMBER", Obbero_OrderNumber);

			// Make up a GUID
			if(Order_Guid != "")
			{
				x = x.Replace("NEWGUID", Order_Guid);
			}
			else
			{
				// With no Order_Guid, a fresh GUID is sent with its hyphens stripped (32 hex
				// characters).
				x = x.Replace("NEWGUID", System.Guid.NewGuid().ToString().Replace("-", ""));
			}

			x = x.Replace("ISSUE_DATE", System.DateTime.Now.ToString("s"));
			x = x.Replace("ACCTID", AccountID);
			// Only the company values are passed through FixXMLDocument. The account ID and order
			// number are inserted as given.
			x = x.Replace("PARTIDENT", Formatting.FixXMLDocument(CompanyCode));
			x = x.Replace("PARTNAME", Formatting.FixXMLDocument(CompanyName));

			return x;
		}

		/// <summary>
		/// This just takes the results given and returns a nice dataset.
		/// </summary>
		/// <returns></returns>
		public DataSet ProcessResults(string XML_Results)
		{
			// Check and see if an error was returned
			if(XML_Results.IndexOf("ERROR") != -1)
			{
				string error = "";
				// The +7 skips past the "<ERROR>" tag itself, so the substring holds only the
				// message text.
				int e1 = XML_Results.IndexOf("<ERROR>") + 7;
				int e2 = XML_Results.IndexOf("</ERROR>");
				error = XML_Results.Substring(e1, e2 - e1);
				
				throw (new ApplicationException("The Obbero server returned the following error when processing this order inquiry:\r\n\r\n" + error));
			}

			// Build our order level DataTable
			DataTable o = new DataTable("Overview");
			o.Columns.Add("po_number",			System.Type.GetType("System.String"));
			o.Columns.Add("obbero_order_num",	System.Type.GetType("System.String"));
			o.Columns.Add("issue_date",			System.Type.GetType("System.String"));
			o.Columns.Add("order_status",		System.Type.GetType("System.String"));
			o.Columns.Add("guid",				System.Type.GetType("System.String"));

			// Build our item level DataTable
			DataTable i	= new DataTable("LineItems");
			i.Columns.Add("part_number_buyer",	System.Type.GetType("System.String"));
			i.Columns.Add("part_number_seller",	System.Type.GetType("System.String"));
			i.Columns.Add("description",		System.Type.GetType("System.String"));
			i.Columns.Add("qty",				System.Type.GetType("System.Double"));
			i.Columns.Add("qty_max_backorder",	System.Type.GetType("System.Double"));
			i.Columns.Add("promised_date",		System.Type.GetType("System.DateTime"));
			i.Columns.Add("price_ea",			System.Type.GetType("System.Double"));
			i.Columns.Add("notes",	System.Type.GetType("System.String"));

			// Parse out the data we got back
			// Variables for parsing the document
			string xmlelement = "";
			// Matching relies on reader depth. Depth 1 is a direct child of the root, so the same
			// element name at another depth is ignored.
			int xdepth		= 0;
			string part_type = "";

			// Use a string reader and xml reader object to access the xml nodes
			System.IO.StringReader xmlSR = new System.IO.StringReader(XML_Results);
			System.Xml.XmlTextReader reader = new System.Xml.XmlTextReader(xmlSR);

			DataRow or = null, lir = null;

			// read until end of file
			while (reader.Read())  
			{
				switch (reader.NodeType)
				{
					case System.Xml.XmlNodeType.Element:
						xmlelement = reader.Name;
						xdepth = reader.Depth;

						// part_type remembers which identification block is open, so the cac:ID
						// text at depth 5 can go to the buyer or the seller column.
						if((xmlelement == "cac:BuyersItemIdentification")&&(xdepth == 4))
						{
							part_type = "Buyer";
						}
						else if((xmlelement == "cac:SellersItemIdentification")&&(xdepth == 4))
						{
							part_type = "Seller";
						}

						break;

					// Text nodes are matched against the most recent element name and depth, not
					// against their own node.
					case System.Xml.XmlNodeType.Text:
						
						// Here we are reading the order overview data
						if((xmlelement == "BuyersID")&&(xdepth == 1))
						{
							// BuyersID starts a new overview row. The row is only added at
							// DocumentStatusCode, so every overview field must arrive between
							// those two elements.
							part_type = "";
							or = o.NewRow();
							or["po_number"] = reader.Value;
						}
						else if((xmlelement == "SellersID")&&(xdepth == 1))
						{
							or["obbero_order_num"] = reader.Value;
						}
						else if((xmlelement == "cbc:IssueDate")&&(xdepth == 1))
						{
							or["issue_date"] = reader.Value;
						}
						else if((xmlelement == "GUID")&&(xdepth == 1))
						{
							or["guid"] = reader.Value;
						}
						else if((xmlelement == "DocumentStatusCode")&&(xdepth == 1))
						{
							or["order_status"] = reader.Value;

							// Add to table
							o.Rows.Add(or);

							// Set to null since we are done adding data
							or = null;
						}

						// Here we are reading the order items overview data
						if((xmlelement == "cbc:Quantity")&&(xdepth == 3))
						{
							// cbc:Quantity starts a new line row. The row is only added when the
							// seller cac:ID is read, so the seller identification has to close
							// each line item.
							lir = i.NewRow();
							// Numbers and dates are read in the invariant culture the reply is written in.
							lir["qty"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
						}
						else if((xmlelement == "cbc:MaximumBackorderQuantity")&&(xdepth == 3))
						{
							lir["qty_max_backorder"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
						}
						else if((xmlelement == "cbc:Note")&&(xdepth == 3))
						{
							lir["notes"] = reader.Value;
						}
						else if((xmlelement == "cbc:PromisedDateTime")&&(xdepth == 4))
						{
							lir["promised_date"] = Convert.ToDateTime(reader.Value, CultureInfo.InvariantCulture);
						}
						else if((xmlelement == "cbc:PriceAmount")&&(xdepth == 4))
						{
							lir["price_ea"] = Convert.ToDouble(reader.Value, CultureInfo.InvariantCulture);
						}
						else if((xmlelement == "cbc:Description")&&(xdepth == 4))
						{
							lir["description"] = reader.Value;
						}
						else if((xmlelement == "cac:ID")&&(xdepth == 5))
						{
							if(part_type == "Seller")
							{
								part_type = "";
								lir["part_number_seller"] = reader.Value;
								
								// Add to table
								i.Rows.Add(lir);

								// Set to null since we are done adding data
								lir = null;
							}
							else if(part_type == "Buyer")
							{
								part_type = "";
								lir["part_number_buyer"] = reader.Value;
							}
						}

						break;

					default:
						// do nothing
						break;
				}
			}

			// Compile data into a single dataset
			DataSet ds = new DataSet("Results");
			
			// Add our tables
			ds.Tables.Add(o);
			ds.Tables.Add(i);
			
			// Return
			return ds;
		}

		#endregion
	}
}
