/*
 * Sends a parts purchase order to the Obbero service and turns the reply into a DataSet.
 * OrderParts loads the account settings and the ship-to address. It fills text XML templates
 * through Order_Create_MainXML and one Order_Create_PartItemXML call per line, posts the result
 * through Send_Order, and parses the reply with ProcessResults into Overview and LineItems tables.
 * OrderParts stores the connection string, location ID and SAP flag in fields that the builders
 * and Send_Order read, so those private methods rely on OrderParts having set them on the same
 * instance first. Setting OverrideFile_Result skips building and sending and parses a saved reply
 * instead, and static helpers look up shipping methods through stored procedures.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Runtime.CompilerServices;
using System.Xml;
using System.Globalization;
using System.Xml.Schema;
using System.IO;

using CalvaTia.Data;
using CalvaTia.Text;
using CalvaTia.Records;

namespace LanraRel.Records.MasterParts.Obbero.v2 {
	/// <summary>
	/// Keeps per-call state in instance fields; its two events tell callers when the test server is
	/// in use and when the post reports a SOAP error.
	/// </summary>
	public class Order {
		/// <summary>
		/// Decimal places passed to Math.Round for each line's price_ea in ProcessResults; with 2,
		/// a reply price of 3.14159 is stored as 3.14.
		/// </summary>
		public int RoundDigits = 2;
		/// <summary>
		/// Path of a saved reply. When it is non-empty, OrderParts skips the address and account
		/// checks, builds and sends nothing, and parses this file's text as if the server had
		/// returned it.
		/// </summary>
		public string OverrideFile_Result = "";

		/// <summary>
		/// Invoked from Send_Order when the PostData object reports that it targets the test
		/// server.
		/// </summary>
		private GeneralDelegate IsTestServer_Event;
		/// <summary>
		/// Invoked from Send_Order with PostData's SOAP_Error text whenever that text is non-empty.
		/// </summary>
		private GeneralDelegate_String ErrorMessage_Event;
		/// <summary>
		/// Copied in by OrderParts; the builders read them for the order-type override and for the
		/// per-line ship code lookup instead of taking them as parameters.
		/// </summary>
		private string dbString;
		private string strLocID;
		/// <summary>
		/// Reset and then set by Send_Order; when true, ProcessResults returns null instead of
		/// parsing the reply.
		/// </summary>
		private bool wasSoapError;
		/// <summary>
		/// Chosen on each OrderParts call by Options_All.Obbero_IsSAP. It selects the SAP or
		/// non-SAP templates and the unit code mapping, and it is passed to PostData.
		/// </summary>
		private bool USE_SAP_XML;

		#region Request Timing
		/// <summary>
		/// Wall-clock times taken just before and after the post call; they are written with the
		/// logged response.
		/// </summary>
		private DateTime dtStart;
		private DateTime dtEnd;
		#endregion

		#region Events
		/// <summary>
		/// The Synchronized attribute makes add and remove lock on this instance, so handlers
		/// attached from several threads are not lost.
		/// </summary>
		public event GeneralDelegate IsTestServer {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				IsTestServer_Event += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				IsTestServer_Event -= value;
			}
		}

		public event GeneralDelegate_String ErrorMessage {
			[MethodImpl(MethodImplOptions.Synchronized)]
			add {
				ErrorMessage_Event += value;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove {
				ErrorMessage_Event -= value;
			}
		}
		#endregion

		public Order() { }

		/// <summary>
		/// Unpacks an Obbero_Order into the parallel-array overload; each array in PartInfo is read
		/// at the same line position as PartNumbers.
		/// </summary>
		public DataSet OrderParts(string ConnectionString, Obbero_Order o) {
			return OrderParts(ConnectionString, o.LocationID, o.PO_Number, o.Notes, o.FreightID, o.PartInfo.PartNumbers, o.PartInfo.Descriptions,
				o.PartInfo.Qtys, o.PartInfo.PartNotes, o.PartInfo.UnitOfMeasure,
				o.PartInfo.LocationCodes, o.PartInfo.LineCodes, o.PartInfo.PO_Part_IDs);
		}

		/// <summary>
		/// When no override file is set, every part array is read at each index below
		/// PartNumbers.Length, so an array shorter than PartNumbers throws IndexOutOfRangeException
		/// while the XML is built. The method throws ApplicationException on a validation failure
		/// or on an &lt;ERROR&gt; reply, and returns null after a SOAP error.
		/// </summary>
		public DataSet OrderParts(string ConnectionString, string LocationID, string PO_Number, string Notes, string FreightID, string[] PartNumbers, 
			string[] Descriptions, double[] Qtys, string[] PartNotes, string[] UnitOfMeasure, string[] LocationCodes, string[] LineCodes, long[] PO_Part_IDs) {
			// These three fields must be set before any builder runs, because the builders read
			// them rather than their own parameters.
			this.dbString = ConnectionString;
			this.strLocID = LocationID;
			USE_SAP_XML = LanraRel.Config.Options_All.Obbero_IsSAP(ConnectionString);
            
			#region Get ShipTo Info
			string _strCompanyName = "";
			string _strAddress = "";
			string _strCity = "";
			string _strState = "";
			string _strZip = "";
			string _strEmail = "";
			string _strCountry = "";
			string strErr = "";

			DataSet dsRes=null;

			// Account, party and connection settings are loaded for the given location even when
			// LocationID is empty.
			LanraRel.Config.Obbero objObbero = new LanraRel.Config.Obbero(ConnectionString); 
			objObbero.Load(LocationID);

			// An empty LocationID falls back to the company-wide address; any other value loads
			// that location's own address.
			if (LocationID != "") {
				LanraRel.Config.Company_MLocations objLoc = new LanraRel.Config.Company_MLocations(ConnectionString);
				objLoc.Load(LocationID);
				_strCompanyName = objLoc.Name;
				_strAddress = objLoc.Address;
				_strCity = objLoc.City;
				_strState = objLoc.State;
				_strZip = objLoc.Zip;
				_strEmail = objLoc.Email;
				_strCountry = objLoc.Country;
				objLoc.DisposeEverything();
				objLoc = null;
			}
			else {
				LanraRel.Config.CompanyInfo objLoc = new LanraRel.Config.CompanyInfo(ConnectionString);
				objLoc.Load();
				_strCompanyName = objLoc.CompanyName;
				_strAddress = objLoc.Address;
				_strCity = objLoc.City;
				_strState = objLoc.State;
				_strZip = objLoc.Zip;
				_strEmail = objLoc.Email;
				_strCountry = objLoc.Country;
				objLoc.DisposeEverything();
				objLoc = null;
			}

			// Any country name containing netherlands, in any letter case, becomes NL, so The
			// Netherlands is sent as NL. Other names pass through here and are checked again in
			// Order_Create_MainXML.
			if (_strCountry.ToLower().IndexOf("netherlands") != -1) {
				_strCountry = "NL";
			}
			#endregion

			if (this.OverrideFile_Result == "") {
				// State and email may be blank, but a blank company name, street, city or zip
				// stops the order.
				if (_strCompanyName == "" || _strAddress == "" || _strCity == "" || _strZip == "") {
					strErr = "Invalid address information so this order cannot be sent.";
				}
			}

			// Validation failures are not thrown until after objObbero has been disposed.
			if (strErr == "" && this.OverrideFile_Result == "" && objObbero.AccountID == "") {
				strErr = "Please enter valid account information and try again.";
			}

			if (strErr == "") {
				string strMainPO = "";
				if (this.OverrideFile_Result == "") {
					#region Main Order Info
					// The header is built with a total of 0 and a blank contact name and
					// telephone; the count of part numbers becomes the line item count.
					strMainPO = Order_Create_MainXML(
						objObbero.AccountID,
						objObbero.PartyID,
						PO_Number,
						PartNumbers.Length,
						0,
						Notes,
						FreightID,
						_strCompanyName,
						_strAddress,
						_strCity,
						_strState,
						_strZip,
						_strCountry,
						"",
						"",
						_strEmail
						);
					string strParts = "";
					int numLineItem;
					for (numLineItem=0;numLineItem<PartNumbers.Length;numLineItem++) {
						strParts += Order_Create_PartItemXML(
							PartNumbers[numLineItem],
							Descriptions[numLineItem],
							0,
							Qtys[numLineItem],
							PartNotes[numLineItem],
							numLineItem+1,
							"",
							LocationCodes[numLineItem],
							UnitOfMeasure[numLineItem],
							LineCodes[numLineItem],
							PO_Part_IDs[numLineItem]
							);
					} // End For //

					strParts = strParts.Replace("INS_PARTYID",objObbero.PartyID);
					// Only the SAP line template contains this token, inside its DestinationParty.
					// Each line gets the raw FreightID whatever its length, unlike the header,
					// which places short and long IDs in different slots.
					strParts = strParts.Replace("INS_FREIGHT_PARTY_ID",FreightID);

					// The lines are inserted only after the header's own placeholders were filled,
					// so none of the header Replace calls reach the line XML.
					strMainPO = strMainPO.Replace("[INSERT_HERE]",strParts);
					#endregion
				}

				string strPostRes = "";
				if (this.OverrideFile_Result == "") {
					// The raw response comes back even when a SOAP error occurred; ProcessResults
					// checks wasSoapError afterwards.
					strPostRes = Send_Order(ConnectionString,
						strMainPO,
						objObbero.ConnectionInfo_FromID,
						objObbero.ConnectionInfo_CPAID,
						objObbero.ConnectionInfo_Username,
						objObbero.ConnectionInfo_Password, 
						objObbero.Use_Test_Server
						);
				} else {
					// The saved reply goes through the same parsing as a live response.
					strPostRes = CalvaTia.FileIO.ReadTextFile.ReadFile(this.OverrideFile_Result);
				}
				#region Process Order Info
				// Null when Send_Order flagged a SOAP error; throws if the reply holds an <ERROR>
				// element.
				dsRes = ProcessResults(strPostRes);
				#endregion

				#region INTEGRATION
				// Any failure while logging is swallowed, including WriteXml on a null dsRes after
				// a SOAP error, so the result of the order does not depend on logging.
				try {
					System.IO.StringWriter sr = new System.IO.StringWriter();
					dsRes.WriteXml(sr);
					Common.LogIntegration(ConnectionString, 0, 1,11, sr.ToString(),0,0,"","", true);
				}
				catch {
				}
				#endregion
			}

			objObbero.DisposeEverything();
			objObbero = null;

			if (strErr != "") {
				throw new ApplicationException(strErr);
			}
			return dsRes;

		} // End Function //

		/// <summary>
		/// Clears the SOAP error flag, posts the XML as an Order request, logs the request and the
		/// response, and raises the events before returning the response text.
		/// </summary>
		private string Send_Order(string ConnectionString, string XML_Info, string Header_FromID, string Header_CPAID, string Connection_Username, string Connection_Password, bool TestServer) {
			wasSoapError = false;

			PostData Post = new PostData(ConnectionString, Header_FromID, Header_CPAID, Connection_Username, Connection_Password, TestServer, USE_SAP_XML);

			if (Post.IsTestServer) {
				if (IsTestServer_Event != null) IsTestServer_Event();
			}
			// The start and end times bracket only the post call itself, not the logging.
			this.dtStart = System.DateTime.Now;
			string strRes = Post.PostDataAndReceiveResults("Order",XML_Info);

			this.dtEnd = System.DateTime.Now;

			// The request is logged first and the response second; the response entry also carries
			// both times in the full date-time pattern F.
			Common.LogIntegration(ConnectionString, 0, 1,1, XML_Info,0,0,"","", false);
			Common.LogIntegration(ConnectionString, 0, 1,1, strRes,0,0,dtStart.ToString("F"),dtEnd.ToString("F"), true);

			if (Post.SOAP_Error != "") {
				if (ErrorMessage_Event != null) {
					ErrorMessage_Event(Post.SOAP_Error);
				}
			}

			// The flag is set after the ErrorMessage handlers have run.
			if (Post.SOAP_Error != "") {
				wasSoapError = true;
			}

			return strRes;
		} // End Function //

		/// <summary>
		/// Builds the order header XML with an [INSERT_HERE] marker for the lines; every INS_ token
		/// is filled by the Replace calls that follow the template branch.
		/// </summary>
		private string Order_Create_MainXML(string AccountID, string PartyID, string PurchaseOrder, int NumItems, double TotalAmount,
			string Notes, string FreightID,
			string ShipTo_CompanyName, string ShipTo_Street, string ShipTo_City, string ShipTo_State, string ShipTo_Zip, string ShipTo_Country,
			string ContactName, string Telephone, string Email) {
			// Each field goes through TextFuncs.Left before Common.FixXML, with its own length: 19
			// for the PO, 30 for company and street, 18 for city, 2 for state, 10 for zip, 50 for
			// country, 20 for contact, 15 for phone and 55 for email.
			PurchaseOrder = Common.FixXML(TextFuncs.Left(PurchaseOrder, 19));
			// Notes is cleared, so INS_NOTE and INS_ACTION_CODE are both filled with empty text.
			Notes = "";
			// FreightID gets no length limit; its length after FixXML decides which freight slot
			// it fills.
			FreightID = Common.FixXML(FreightID);
			ShipTo_CompanyName = Common.FixXML(TextFuncs.Left(ShipTo_CompanyName, 30));
			ShipTo_Street = Common.FixXML(TextFuncs.Left(ShipTo_Street, 30));
			ShipTo_City = Common.FixXML(TextFuncs.Left(ShipTo_City, 18));
			ShipTo_State = Common.FixXML(TextFuncs.Left(ShipTo_State,2));
			ShipTo_Zip = Common.FixXML(TextFuncs.Left(ShipTo_Zip, 10));
			ShipTo_Country = Common.FixXML(TextFuncs.Left(ShipTo_Country, 50));
			ContactName = Common.FixXML(TextFuncs.Left(ContactName, 20));
			Telephone = Common.FixXML(TextFuncs.Left(Telephone, 15));
			Email = Common.FixXML(TextFuncs.Left(Email, 55));

			string strRes = "";
			// The two templates differ only in the freight forwarder IDs. The non-SAP one carries
			// the INS_FREIGHT_PARTY_ID and INS_FREIGHT2_PARTY_ID tokens, while the SAP one leaves
			// both IDs empty.
			if (!USE_SAP_XML) {
				strRes += "<Order xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Order-1.0\" xsi:schemaLocation=\"urn:oasis:names:specification:ubl:schema:xsd:Order-1.0 ../xsd/maindoc/UBL-Order-1.0.xsd\">";
				strRes += "<BuyersID>INS_BUYERSPOID</BuyersID>";
				strRes += "<GUID>INS_NEWGUID</GUID>";
				strRes += "<cbc:IssueDate>INS_ISSUE_DATE</cbc:IssueDate>";
				strRes += "<cbc:Note>INS_NOTE</cbc:Note>";
				strRes += "<TransactionCurrencyCode>USD</TransactionCurrencyCode>";
				strRes += "<PricingCurrencyCode>USD</PricingCurrencyCode>";
				strRes += "<EarliestDate>INS_EARLIESTDATE</EarliestDate>";
				strRes += "<cbc:ExpiryDate>INS_EXPIREDATE</cbc:ExpiryDate>";
				strRes += "<LineItemCountNumeric>INS_NUM_PARTS</LineItemCountNumeric>";
				strRes += "<cac:BuyerParty>";
				strRes += "<cac:BuyerAssignedAccountID></cac:BuyerAssignedAccountID>";
				strRes += "<cac:SellerAssignedAccountID>INS_ACCOUNTID</cac:SellerAssignedAccountID>";
				strRes += "<cac:AdditionalAccountID>1</cac:AdditionalAccountID>";
				strRes += "<cac:Party>";
				strRes += "<cac:PartyIdentification>";
				// INS_PARTYID is used as both the party ID and the party name, so both receive the
				// loaded PartyID.
				strRes += "<cac:ID>INS_PARTYID</cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "<cac:PartyName>";
				strRes += "<cbc:Name>INS_PARTYID</cbc:Name>";
				strRes += "</cac:PartyName>";
				strRes += "<cac:Address>";
				strRes += "<cbc:Postbox></cbc:Postbox>";
				strRes += "<cbc:BuildingName></cbc:BuildingName>";
				strRes += "<cbc:CityName>INS_CITY</cbc:CityName>";
				strRes += "<cbc:PostalZone>INS_ZIP</cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode>INS_STATE</cac:CountrySubentityCode>";
				strRes += "<cbc:District></cbc:District>";
				strRes += "<cac:AddressLine>";
				strRes += "<cbc:Line>INS_ADDRESS</cbc:Line>";
				strRes += "</cac:AddressLine>";
				strRes += "<cac:Country><cbc:Name>INS_COUNTRY</cbc:Name></cac:Country>";
				strRes += "</cac:Address>";
				strRes += "<cac:Contact>";
				strRes += "<cbc:Name>INS_CONTACT</cbc:Name>";
				strRes += "<cbc:Telephone>INS_TELEPHONE</cbc:Telephone>";
				strRes += "<cbc:ElectronicMail>INS_EMAIL</cbc:ElectronicMail>";
				strRes += "</cac:Contact>";
				strRes += "</cac:Party>";
				strRes += "</cac:BuyerParty>";
				strRes += "<cac:SellerParty>";
				strRes += "<cac:Party>";
				strRes += "<cac:PartyName>";
				strRes += "<cbc:Name>Obbero</cbc:Name>";
				strRes += "</cac:PartyName>";
				strRes += "<cac:Address>";
				strRes += "<cbc:StreetName></cbc:StreetName>";
				strRes += "<cbc:CityName></cbc:CityName>";
				strRes += "<cbc:PostalZone></cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode></cac:CountrySubentityCode>";
				strRes += "</cac:Address>";
				strRes += "</cac:Party>";
				strRes += "</cac:SellerParty>";
				strRes += "<FreightForwarderParty>";
				strRes += "<cbc:MarkCareIndicator>true</cbc:MarkCareIndicator>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID>INS_FREIGHT_PARTY_ID</cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID>INS_FREIGHT2_PARTY_ID</cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "</FreightForwarderParty>";
				strRes += "<cac:Delivery>";
				strRes += "<cac:ID>INS_COMPANY_NAME</cac:ID>"; // Ship To Location Code //
				strRes += "<cac:DeliveryAddress>";
				strRes += "<cbc:StreetName>INS_ADDRESS</cbc:StreetName>";
				strRes += "<cbc:BuildingName></cbc:BuildingName>";
				strRes += "<cbc:CityName>INS_CITY</cbc:CityName>";
				strRes += "<cbc:PostalZone>INS_ZIP</cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode>INS_STATE</cac:CountrySubentityCode>";
				strRes += "<cbc:District></cbc:District>";
				strRes += "<cac:AddressLine>";
				strRes += "<cbc:Line>INS_ADDRESS</cbc:Line>";
				strRes += "</cac:AddressLine>";
				strRes += "<cac:Country><cbc:Name>INS_COUNTRY</cbc:Name></cac:Country>";
				strRes += "</cac:DeliveryAddress>";
				strRes += "</cac:Delivery>";
				strRes += "<cac:DeliveryTerms>";
				strRes += "<cac:ID>N</cac:ID>";
				// RG is sent unless Options_All.Obbero_OverrideOrderType returns non-empty text
				// for this connection.
				string strOrderType = "RG";
				string strTmpOType = LanraRel.Config.Options_All.Obbero_OverrideOrderType(dbString);
				if (strTmpOType != "") {
					strOrderType = strTmpOType;
				}
				strRes += "<cbc:SpecialTerms>" + strOrderType + "</cbc:SpecialTerms>";
				strRes += "</cac:DeliveryTerms>";
				strRes += "<cac:AllowanceCharge>";
				strRes += "<cac:ID>true</cac:ID>";
				strRes += "<cbc:ChargeIndicator>true</cbc:ChargeIndicator>";
				strRes += "</cac:AllowanceCharge>";
				strRes += "<cac:SalesConditions>";
				strRes += "<cac:ActionCode>INS_ACTION_CODE</cac:ActionCode>";
				strRes += "<cbc:Description></cbc:Description>";
				strRes += "</cac:SalesConditions>";
				// Left as it is here; OrderParts replaces it with the joined OrderLine elements.
				strRes += "[INSERT_HERE]";
				strRes += "</Order>";
			}
			else {
				strRes += "<Order xmlns:res=\"urn:oasis:names:specification:ubl:schema:xsd:AcknowledgementResponseCode-1.0\" xmlns:cbc=\"urn:oasis:names:specification:ubl:schema:xsd:CommonBasicComponents-1.0\" xmlns:cac=\"urn:oasis:names:specification:ubl:schema:xsd:CommonAggregateComponents-1.0\" xmlns:cur=\"urn:oasis:names:specification:ubl:schema:xsd:CurrencyCode-1.0\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"urn:oasis:names:specification:ubl:schema:xsd:Order-1.0\" xsi:schemaLocation=\"urn:oasis:names:specification:ubl:schema:xsd:Order-1.0 ../xsd/maindoc/UBL-Order-1.0.xsd\">";
				strRes += "<BuyersID>INS_BUYERSPOID</BuyersID>";
				strRes += "<GUID>INS_NEWGUID</GUID>";
				strRes += "<cbc:IssueDate>INS_ISSUE_DATE</cbc:IssueDate>";
				strRes += "<cbc:Note>INS_NOTE</cbc:Note>";
				strRes += "<TransactionCurrencyCode>USD</TransactionCurrencyCode>";
				strRes += "<PricingCurrencyCode>USD</PricingCurrencyCode>";
				strRes += "<EarliestDate>INS_EARLIESTDATE</EarliestDate>";
				strRes += "<cbc:ExpiryDate>INS_EXPIREDATE</cbc:ExpiryDate>";
				strRes += "<LineItemCountNumeric>INS_NUM_PARTS</LineItemCountNumeric>";
				strRes += "<cac:BuyerParty>";
				strRes += "<cac:BuyerAssignedAccountID></cac:BuyerAssignedAccountID>";
				strRes += "<cac:SellerAssignedAccountID>INS_ACCOUNTID</cac:SellerAssignedAccountID>";
				strRes += "<cac:AdditionalAccountID>1</cac:AdditionalAccountID>";
				strRes += "<cac:Party>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID>INS_PARTYID</cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "<cac:PartyName>";
				strRes += "<cbc:Name>INS_PARTYID</cbc:Name>";
				strRes += "</cac:PartyName>";
				strRes += "<cac:Address>";
				strRes += "<cbc:Postbox></cbc:Postbox>";
				strRes += "<cbc:BuildingName></cbc:BuildingName>";
				strRes += "<cbc:CityName>INS_CITY</cbc:CityName>";
				strRes += "<cbc:PostalZone>INS_ZIP</cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode>INS_STATE</cac:CountrySubentityCode>";
				strRes += "<cbc:District></cbc:District>";
				strRes += "<cac:AddressLine>";
				strRes += "<cbc:Line>INS_ADDRESS</cbc:Line>";
				strRes += "</cac:AddressLine>";
				strRes += "<cac:Country><cbc:Name>INS_COUNTRY</cbc:Name></cac:Country>";
				strRes += "</cac:Address>";
				strRes += "<cac:Contact>";
				strRes += "<cbc:Name>INS_CONTACT</cbc:Name>";
				strRes += "<cbc:Telephone>INS_TELEPHONE</cbc:Telephone>";
				strRes += "<cbc:ElectronicMail>INS_EMAIL</cbc:ElectronicMail>";
				strRes += "</cac:Contact>";
				strRes += "</cac:Party>";
				strRes += "</cac:BuyerParty>";
				strRes += "<cac:SellerParty>";
				strRes += "<cac:Party>";
				strRes += "<cac:PartyName>";
				strRes += "<cbc:Name>Obbero</cbc:Name>";
				strRes += "</cac:PartyName>";
				strRes += "<cac:Address>";
				strRes += "<cbc:StreetName></cbc:StreetName>";
				strRes += "<cbc:CityName></cbc:CityName>";
				strRes += "<cbc:PostalZone></cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode></cac:CountrySubentityCode>";
				strRes += "</cac:Address>";
				strRes += "</cac:Party>";
				strRes += "</cac:SellerParty>";
				strRes += "<FreightForwarderParty>";
				strRes += "<cbc:MarkCareIndicator>true</cbc:MarkCareIndicator>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID></cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID></cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "</FreightForwarderParty>";
				strRes += "<cac:Delivery>";
				strRes += "<cac:ID>INS_COMPANY_NAME</cac:ID>"; // Ship To Location Code //
				strRes += "<cac:DeliveryAddress>";
				strRes += "<cbc:StreetName>INS_ADDRESS</cbc:StreetName>";
				strRes += "<cbc:BuildingName></cbc:BuildingName>";
				strRes += "<cbc:CityName>INS_CITY</cbc:CityName>";
				strRes += "<cbc:PostalZone>INS_ZIP</cbc:PostalZone>";
				strRes += "<cac:CountrySubentityCode>INS_STATE</cac:CountrySubentityCode>";
				strRes += "<cbc:District></cbc:District>";
				strRes += "<cac:AddressLine>";
				strRes += "<cbc:Line>INS_ADDRESS</cbc:Line>";
				strRes += "</cac:AddressLine>";
				strRes += "<cac:Country><cbc:Name>INS_COUNTRY</cbc:Name></cac:Country>";
				strRes += "</cac:DeliveryAddress>";
				strRes += "</cac:Delivery>";
				strRes += "<cac:DeliveryTerms>";
				strRes += "<cac:ID>N</cac:ID>";
				string strOrderType2 = "RG";
				string strTmpOType2 = LanraRel.Config.Options_All.Obbero_OverrideOrderType(dbString);
				if (strTmpOType2 != "") {
					strOrderType2 = strTmpOType2;
				}
				strRes += "<cbc:SpecialTerms>" + strOrderType2 + "</cbc:SpecialTerms>";
				strRes += "</cac:DeliveryTerms>";
				strRes += "<cac:AllowanceCharge>";
				strRes += "<cac:ID>true</cac:ID>";
				strRes += "<cbc:ChargeIndicator>true</cbc:ChargeIndicator>";
				strRes += "</cac:AllowanceCharge>";
				strRes += "<cac:SalesConditions>";
				strRes += "<cac:ActionCode>INS_ACTION_CODE</cac:ActionCode>";
				strRes += "<cbc:Description></cbc:Description>";
				strRes += "</cac:SalesConditions>";
				strRes += "[INSERT_HERE]";
				strRes += "</Order>";
			}
			strRes = strRes.Replace("INS_BUYERSPOID", PurchaseOrder);
			// Gives 32 hex digits with the dashes removed, and is new on every call.
			strRes = strRes.Replace("INS_NEWGUID", System.Guid.NewGuid().ToString().Replace("-",""));
			// SortableDateTimePattern gives yyyy-MM-ddTHH:mm:ss in local time. The issue and
			// earliest dates are both now, and the expiry date is 60 days later.
			strRes = strRes.Replace("INS_ISSUE_DATE", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
			strRes = strRes.Replace("INS_NOTE",Notes);
			strRes = strRes.Replace("INS_EARLIESTDATE", System.DateTime.Now.ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
			strRes = strRes.Replace("INS_EXPIREDATE", System.DateTime.Now.AddDays(60).ToString(System.Globalization.DateTimeFormatInfo.CurrentInfo.SortableDateTimePattern));
			strRes = strRes.Replace("INS_EXPIRE_DURATION","60");
			strRes = strRes.Replace("INS_TAX_AMOUNT","0");
			strRes = strRes.Replace("INS_TOTAL_PO", TotalAmount.ToString());
			strRes = strRes.Replace("INS_NUM_PARTS", NumItems.ToString());
			strRes = strRes.Replace("INS_ACCOUNTID", AccountID);
			strRes = strRes.Replace("INS_PARTYID", PartyID);
			// An ID longer than two characters fills the second freight ID and blanks the first,
			// so UPS goes to the second slot and 01 to the first. The SAP template has neither
			// token, so nothing changes there.
			if (FreightID.Length > 2) {
				strRes = strRes.Replace("INS_FREIGHT2_PARTY_ID",FreightID);
				strRes = strRes.Replace("INS_FREIGHT_PARTY_ID","");
			}
			else {
				strRes = strRes.Replace("INS_FREIGHT_PARTY_ID",FreightID);
				strRes = strRes.Replace("INS_FREIGHT2_PARTY_ID","");
			}

			// Blank, US, USA and United States are matched exactly and with case, and all become
			// US, so united states stays as written. Any other value is sent as given, such as NL.
			if (ShipTo_Country == "" || ShipTo_Country == "US" || ShipTo_Country == "USA" || ShipTo_Country == "United States"){
				strRes = strRes.Replace("INS_COUNTRY","US");
			}
			else {
				strRes = strRes.Replace("INS_COUNTRY",ShipTo_Country);
			}
			strRes = strRes.Replace("INS_COMPANY_NAME",ShipTo_CompanyName);
			strRes = strRes.Replace("INS_ADDRESS",ShipTo_Street);
			strRes = strRes.Replace("INS_CITY",ShipTo_City);
			strRes = strRes.Replace("INS_STATE",ShipTo_State);
			strRes = strRes.Replace("INS_ZIP",ShipTo_Zip);
			strRes = strRes.Replace("INS_CONTACT",ContactName);
			strRes = strRes.Replace("INS_TELEPHONE",Telephone);
			strRes = strRes.Replace("INS_EMAIL",Email);
			#region ActionCode Part
			strRes = strRes.Replace("INS_ACTION_CODE",Notes);
			#endregion
			return strRes;
		} // End Function //

		/// <summary>
		/// Builds one OrderLine element from a template. It also writes the line number to the PO
		/// part record as a side effect.
		/// </summary>
		private string Order_Create_PartItemXML(string PartNumber, string Description, double CostEach, double Qty,
			string Notes, int linenumber, string DateDue, string LocationCode, string Unit, string LineCode, long PO_Part_ID) {

			// Here FixXML runs before the 29-character cut, the reverse of the order used for the
			// header fields. The line code is appended afterwards, so the value sent can be longer
			// than 29.
			PartNumber = CalvaTia.Text.TextFuncs.Left(Common.FixXML(PartNumber), 29);
			// Description and Notes are cleared, so INS_DESCRIPTION is filled with empty text.
			Description = "";
			Notes = "";
			DateDue = Common.FixXML(DateDue);
			LocationCode = Common.FixXML(LocationCode);

			// SAP receivers get three-letter unit codes after upper-casing: PK, PR, HU, RL, BX and
			// GL become PAK, PAA, HUN, ROL, BOX and GLL, so pk becomes PAK. Other codes pass
			// through unchanged.
			if (USE_SAP_XML) {
				#region SAP Unit Codes
				Unit = Unit.ToUpper();
				if (Unit == "PK") {
					Unit = "PAK";
				}
				else if (Unit == "PR") { 
					Unit = "PAA";
				}
				else if (Unit == "HU") {
					Unit = "HUN";
				}
				else if (Unit == "RL") {
					Unit = "ROL";
				}
				else if (Unit == "BX") {
					Unit = "BOX";
				}
				else if (Unit == "GL") {
					Unit = "GLL";
				}
				#endregion
			}

			Unit = Common.FixXML(Unit);
			LineCode = Common.FixXML(LineCode);

			string strRes = "";
			// Both templates share the quantity, delivery and item blocks. Only the SAP one adds a
			// DestinationParty holding INS_FREIGHT_PARTY_ID, which OrderParts fills after every
			// line is built.
			if (!USE_SAP_XML) {
				strRes += "<cac:OrderLine>";
				strRes += "<cac:SubstitutionStatusCode>Original</cac:SubstitutionStatusCode>";
				strRes += "<cac:LineItem>";
				strRes += "<cac:BuyersID>INS_LINE_NUMBER</cac:BuyersID>";
				strRes += "<cbc:Quantity quantityUnitCode=\"INS_UNIT\">INS_QTY</cbc:Quantity>";
				strRes += "<cbc:MinimumBackorderQuantity quantityUnitCode=\"EA\">1</cbc:MinimumBackorderQuantity>";
				strRes += "<cac:Delivery>";
				// Looked up for the stored location on every line. The DeliveryAddress element is
				// written only when a code comes back, and the code is inserted without FixXML.
				string ShipCode = LanraRel.Config.Options.Obbero__ShipCode(dbString, strLocID);
				if (ShipCode != "") {
					strRes += "<cac:DeliveryAddress>";
					strRes += "<cac:ID>" + ShipCode + "</cac:ID>";
					strRes += "</cac:DeliveryAddress>";
				}
				strRes += "<cac:DespatchAddress>";
				strRes += "<cac:LocationCoordinate>";
				strRes += "<cac:CoordinateSystemCode>INS_LOCATION_CODE</cac:CoordinateSystemCode>";
				strRes += "</cac:LocationCoordinate>";
				strRes += "</cac:DespatchAddress>";
				strRes += "</cac:Delivery>";
				strRes += "<cac:Item>";
				strRes += "<cbc:Description>INS_DESCRIPTION</cbc:Description>";
				strRes += "<cac:BuyersItemIdentification><cac:ID></cac:ID><cac:PhysicalAttribute><cac:AttributeID></cac:AttributeID><cbc:Description></cbc:Description></cac:PhysicalAttribute></cac:BuyersItemIdentification>";
				strRes += "<cac:SellersItemIdentification>";
				strRes += "<cac:ID>INS_PART_NUMBER</cac:ID>";
				strRes += "<cac:PhysicalAttribute><cac:AttributeID></cac:AttributeID><cbc:Description></cbc:Description></cac:PhysicalAttribute>";
				strRes += "</cac:SellersItemIdentification>";
				strRes += "<cac:BasePrice>";
				strRes += "<cbc:PriceAmount amountCurrencyID=\"USD\">0.00</cbc:PriceAmount>";
				strRes += "</cac:BasePrice>";
				strRes += "<cac:BasePrice>";
				strRes += "<cbc:PriceAmount amountCurrencyID=\"USD\">0.00</cbc:PriceAmount>";  // This field must be 0.00 //
				strRes += "</cac:BasePrice>";
				strRes += "</cac:Item>";
				strRes += "</cac:LineItem>";
				strRes += "</cac:OrderLine>";
			}
			else {
				strRes += "<cac:OrderLine>";
				strRes += "<cac:SubstitutionStatusCode>Original</cac:SubstitutionStatusCode>";
				strRes += "<cac:LineItem>";
				strRes += "<cac:BuyersID>INS_LINE_NUMBER</cac:BuyersID>";
				strRes += "<cbc:Quantity quantityUnitCode=\"INS_UNIT\">INS_QTY</cbc:Quantity>";
				strRes += "<cbc:MinimumBackorderQuantity quantityUnitCode=\"EA\">1</cbc:MinimumBackorderQuantity>";
				strRes += "<cac:Delivery>";
				string ShipCode = LanraRel.Config.Options.Obbero__ShipCode(dbString, strLocID);
				if (ShipCode != "") {
					strRes += "<cac:DeliveryAddress>";
					strRes += "<cac:ID>" + ShipCode + "</cac:ID>";
					strRes += "</cac:DeliveryAddress>";
				}
				strRes += "<cac:DespatchAddress>";
				strRes += "<cac:LocationCoordinate>";
				strRes += "<cac:CoordinateSystemCode>INS_LOCATION_CODE</cac:CoordinateSystemCode>";
				strRes += "</cac:LocationCoordinate>";
				strRes += "</cac:DespatchAddress>";
				strRes += "</cac:Delivery>";
				strRes += "<cac:DestinationParty>";
				strRes += "<cac:PartyIdentification>";
				strRes += "<cac:ID>INS_FREIGHT_PARTY_ID</cac:ID>";
				strRes += "</cac:PartyIdentification>";
				strRes += "<cac:PartyName>";
				strRes += "<cbc:Name></cbc:Name>";
				strRes += "</cac:PartyName>";
				strRes += "</cac:DestinationParty>";
				strRes += "<cac:Item>";
				strRes += "<cbc:Description>INS_DESCRIPTION</cbc:Description>";
				strRes += "<cac:BuyersItemIdentification><cac:ID></cac:ID><cac:PhysicalAttribute><cac:AttributeID></cac:AttributeID><cbc:Description></cbc:Description></cac:PhysicalAttribute></cac:BuyersItemIdentification>";
				strRes += "<cac:SellersItemIdentification>";
				strRes += "<cac:ID>INS_PART_NUMBER</cac:ID>";
				strRes += "<cac:PhysicalAttribute><cac:AttributeID></cac:AttributeID><cbc:Description></cbc:Description></cac:PhysicalAttribute>";
				strRes += "</cac:SellersItemIdentification>";
				strRes += "<cac:BasePrice>";
				strRes += "<cbc:PriceAmount amountCurrencyID=\"USD\">0.00</cbc:PriceAmount>";
				strRes += "</cac:BasePrice>";
				strRes += "<cac:BasePrice>";
				strRes += "<cbc:PriceAmount amountCurrencyID=\"USD\">0.00</cbc:PriceAmount>";  // This field must be 0.00 //
				strRes += "</cac:BasePrice>";
				strRes += "</cac:Item>";
				strRes += "</cac:LineItem>";
				strRes += "</cac:OrderLine>";
			}

			strRes = strRes.Replace("INS_NOTES", Notes);
			strRes = strRes.Replace("INS_LINE_NUMBER", linenumber.ToString());
			// Qty.ToString() formats with the current culture, while ProcessResults parses
			// quantities in the reply with the invariant culture.
			strRes = strRes.Replace("INS_QTY", Qty.ToString());
			strRes = strRes.Replace("INS_DATE_DUE", DateDue);
			strRes = strRes.Replace("INS_LOCATION_CODE", LocationCode);
			strRes = strRes.Replace("INS_SHIPMENT_ID", "0");
			strRes = strRes.Replace("INS_DESCRIPTION", Description);
			strRes = strRes.Replace("INS_COST", CostEach.ToString());
			// An empty unit after FixXML is sent as EA; any other unit is upper-cased, so bx
			// becomes BX.
			if (Common.FixXML(Unit) == "") {
				strRes = strRes.Replace("INS_UNIT", "EA");
			}
			else {
				strRes = strRes.Replace("INS_UNIT", Common.FixXML(Unit).ToUpper());
			}

			// Appends the line code as part=code, so AB12 with line code XY gives AB12=XY. This is
			// skipped when the part number already contains an equals sign, and ProcessResults
			// strips the suffix from the seller ID in the reply.
			if (LineCode != "" && PartNumber.IndexOf("=")==-1) {
				PartNumber = PartNumber + "=" + LineCode;
			}

			strRes = strRes.Replace("INS_PART_NUMBER", PartNumber);

			#region S01074 Update // Don't Remove This Code // 			
			// The write happens while the XML is built, before anything is sent; an ID of zero
			// skips it.
			if (PO_Part_ID!=0) {
				LanraRel.Records.PO.Parts.Parts.UpdateBuyerID(dbString, PO_Part_ID, linenumber);
			}
			#endregion
			return strRes;
		} // End Function //

		/// <summary>
		/// Resets a LineItems row. In ProcessResults, qty -1 marks a quantity not yet read and
		/// price_ea 0 marks a price not yet read, so only the first value of each is kept.
		/// line_code is left as DBNull until a seller ID is seen.
		/// </summary>
		private void SetToBlankIndivRow(DataRow dr) {
			#region Set To Blank
			dr["buyers_id_num"]="";
			dr["part_number_buyer"]="";
			dr["part_number_seller"]="";
			dr["description"]="";
			dr["qty"]=-1;
			dr["qty_max_backorder"]=0;
			dr["notes"]="";
			dr["price_ea"]=0;
			dr["location_code"]="";
			#endregion
		} // End Function //

		/// <summary>
		/// Returns null after a SOAP error and throws on an &lt;ERROR&gt; reply. Otherwise it reads
		/// the OrderResponse element node by node and returns a Results DataSet holding an Overview
		/// table and a LineItems table.
		/// </summary>
		private DataSet ProcessResults(string XML_Results) {
			if (wasSoapError) {
				return null;
			}

			// The text between the first <ERROR> and </ERROR> is reported, and 7 is the length of
			// <ERROR>. Without a closing tag, IndexOf returns -1 and Substring throws
			// ArgumentOutOfRangeException.
			if (XML_Results.IndexOf("<ERROR>")!=-1) {
				string strButt="";

				int intSt=XML_Results.IndexOf("<ERROR>")+7;
				int intEnd=XML_Results.IndexOf("</ERROR>");
				strButt=XML_Results.Substring(intSt, intEnd-intSt);
				throw new ApplicationException("The Obbero server returned the following error when processing this order:\r\n\r\n" + strButt);
			}
			// The column order matters because the reader fills this table by index: 0 is
			// invoice_number from SellersID, 1 is notes and 2 is guid.
			System.Data.DataTable RES_Overview = new DataTable("Overview");
			RES_Overview.Columns.Add("invoice_number", System.Type.GetType("System.String"));
			RES_Overview.Columns.Add("notes", System.Type.GetType("System.String"));
			RES_Overview.Columns.Add("guid", System.Type.GetType("System.String"));
			System.Data.DataTable RES_LineItems = new DataTable("LineItems");
			RES_LineItems.Columns.Add("buyers_id_num", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("part_number_buyer", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("part_number_seller", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("line_code", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("description", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("qty", System.Type.GetType("System.Double"));
			RES_LineItems.Columns.Add("qty_max_backorder", System.Type.GetType("System.Double"));
			RES_LineItems.Columns.Add("notes", System.Type.GetType("System.String"));
			RES_LineItems.Columns.Add("price_ea", System.Type.GetType("System.Double"));
			RES_LineItems.Columns.Add("location_code", System.Type.GetType("System.String"));

			// Removing the ns: prefix from these names lets the exact name checks below match
			// plain names such as OrderResponse, RespondedOrderLine, SellersID and GUID.
			XML_Results = XML_Results.Replace("ns:OrderResponse", "OrderResponse");
			XML_Results = XML_Results.Replace("SOAP-ENV:Body", "soapenv:Body");
			XML_Results = XML_Results.Replace("SOAP-ENV:Envelope", "soapenv:Envelope");
			XML_Results = XML_Results.Replace("ns:RespondedOrderLine", "RespondedOrderLine");
			
			XML_Results = XML_Results.Replace("ns:SellersID", "SellersID");
			XML_Results = XML_Results.Replace("ns:GUID", "GUID");

			// Only the OrderResponse element is kept, so it sits at depth 0 and its children at
			// depth 1. A reply without <OrderResponse gives -1 here, and Substring throws.
			int intStart=XML_Results.IndexOf("<OrderResponse");
			XML_Results = XML_Results.Substring(intStart);
			intStart=XML_Results.IndexOf("</OrderResponse>")+"</OrderResponse>".Length;
			XML_Results = XML_Results.Substring(0, intStart);
			XML_Results = XML_Results.Replace("</soapenv:Body></soapenv:Envelope>","");

			// strCurr and numDepth hold the last start element seen, and text nodes are matched
			// against them. strRelateToLocation records whether the ID elements at depth 5 belong
			// to the buyer or the seller identification block.
			string strCurr="";
			int numDepth=0;
			string strRelateToLocation="";

			System.IO.StringReader sr=new System.IO.StringReader(XML_Results);
			XmlTextReader xmlReader=new XmlTextReader(sr);
			// With no resolver set, the reader fetches no external resources while parsing.
			xmlReader.XmlResolver = null;
			System.Data.DataRow dr = null;
			System.Data.DataRow drLineItems = null;

			while (xmlReader.Read()) {
				XmlNodeType nType=xmlReader.NodeType;
				if (nType == XmlNodeType.Element) {
					strCurr=xmlReader.Name;
					numDepth=xmlReader.Depth;
					if (strCurr.IndexOf("BuyersItemIdentification")!=-1 && numDepth==4) {
						strRelateToLocation="Buyer";
					}
					else if (strCurr.IndexOf("SellersItemIdentification")!=-1 && numDepth==4) {
						strRelateToLocation="Seller";
					}
					else if (strCurr=="RespondedOrderLine" && numDepth==1) {
						if (dr!=null) {
							RES_Overview.Rows.Add(dr);
							dr=null;
						}
						if (drLineItems != null && drLineItems["part_number_seller"].ToString()!="") {
							RES_LineItems.Rows.Add(drLineItems);
							strRelateToLocation="";
							drLineItems=null;
						}
						drLineItems=RES_LineItems.NewRow();
						strRelateToLocation="";
						SetToBlankIndivRow(drLineItems);
					}
				}
				if (nType == XmlNodeType.Text) {
					// A SellersID starts a new overview row and replaces any row not yet added;
					// GUID and Note create a row only when none exists.
					if (strCurr=="SellersID" && numDepth==1) {
						dr=RES_Overview.NewRow();
						dr[0] = xmlReader.Value;
					}
					else if (strCurr=="GUID" && numDepth==1) {
						if (dr==null) dr=RES_Overview.NewRow();
						dr[2] = xmlReader.Value;
					}
					else if (strCurr=="ns2:Note" || strCurr.IndexOf("Note")!=-1) {
						if (numDepth==1) {
							if (dr==null) dr=RES_Overview.NewRow();
							dr[1] = xmlReader.Value;
						}
					}
					// BuyersID at depth 3 carries the line number that was sent as
					// INS_LINE_NUMBER; a row is created if none is pending.
					if (strCurr.IndexOf("BuyersID")!=-1 && numDepth==3) {
						if (drLineItems==null) {
							drLineItems = RES_LineItems.NewRow();
							SetToBlankIndivRow(drLineItems);
						}
						drLineItems["buyers_id_num"] = xmlReader.Value;
					}
					else if (strCurr.IndexOf("ID")!=-1 && numDepth==5 && strRelateToLocation=="Seller") { 
						if (drLineItems["part_number_seller"].ToString()=="") {
							string sLC = PostData.Get_LineCode(xmlReader.Value);
							drLineItems["part_number_seller"] = xmlReader.Value.Trim().Replace("=" + sLC,"");
							drLineItems["line_code"] = sLC;
						}
					}
					else if (strCurr.IndexOf("Quantity")!=-1 && numDepth==3 && Convert.ToDouble(drLineItems["qty"])==-1) {
						drLineItems["qty"] = Convert.ToDouble(xmlReader.Value, CultureInfo.InvariantCulture);
					}
					else if (strCurr.IndexOf("MaximumBackorderQuantity")!=-1 && numDepth==3) {
						drLineItems["qty_max_backorder"] = Convert.ToDouble(xmlReader.Value, CultureInfo.InvariantCulture);
					}
					else if (strCurr.IndexOf("Note")!=-1 && numDepth==2) {
						drLineItems["notes"] = xmlReader.Value;
					}
					else if (strCurr.IndexOf("CoordinateSystemCode")!=-1 && numDepth==6) {
						drLineItems["location_code"] = xmlReader.Value;
					}
					else if (strCurr.IndexOf("PriceAmount")!=-1 && numDepth==5 && drLineItems!=null && Convert.ToDouble(drLineItems["price_ea"])==0) {
						drLineItems["price_ea"] = System.Math.Round(Convert.ToDouble(xmlReader.Value, CultureInfo.InvariantCulture), RoundDigits);
						if (drLineItems != null && drLineItems["part_number_seller"].ToString()!="") {
							RES_LineItems.Rows.Add(drLineItems);
							strRelateToLocation="";
							drLineItems=null;
						}						
					}
				}				
			}
			// The last line is added after the loop if it has a seller part number and was not
			// already closed by a price.
			if (drLineItems != null && drLineItems["part_number_seller"].ToString()!="") {
				RES_LineItems.Rows.Add(drLineItems);
				strRelateToLocation="";
			}
			System.Data.DataSet dsRes = new DataSet("Results");
			dsRes.Tables.Add(RES_Overview);
			dsRes.Tables.Add(RES_LineItems);

			return dsRes;
		} // End Function //

		/// <summary>
		/// This returns the rows from the Obbero_Shipping_List procedure unchanged.
		/// </summary>
		public static System.Data.DataTable List_ShippingMethods(string ConnectionString) {
			SqlCommand cmd = new SqlCommand();
			return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Obbero_Shipping_List", cmd);
		} // End Function //

		/// <summary>
		/// Returns the code for a shipping method name through Obbero_Shipping_GetID. The parameter
		/// is VarChar 30, so SqlClient sends at most 30 characters of the name.
		/// </summary>
		public static string GetCode_ForShippingMethod(string ConnectionString, string ShipName) {
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@name", System.Data.SqlDbType.VarChar, 30);
			cmd.Parameters["@name"].Value = ShipName;
			string str = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetID", cmd);
			cmd.Dispose();
			cmd = null;
			return str;
		} // End Function //

		/// <summary>
		/// Reverse lookup through Obbero_Shipping_GetCode; the code parameter is VarChar 5, so at
		/// most 5 characters are sent.
		/// </summary>
		public static string GetShippingMethod_FromCode(string ConnectionString, string Code) {
			SqlCommand cmd = new SqlCommand();
			cmd.Parameters.Add("@code", System.Data.SqlDbType.VarChar, 5);
			cmd.Parameters["@code"].Value = Code;
			string str = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetCode", cmd);
			cmd.Dispose();
			cmd = null;
			return str;
		} // End Function //
	} // End Class //
} // End Namespace //
