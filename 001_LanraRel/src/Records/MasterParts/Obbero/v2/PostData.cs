using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

using CalvaTia.Data;

namespace LanraRel.Records.MasterParts.Obbero.v2
{
	/// <summary>
	/// Posts one request of the second Obbero interface as a SOAP message and returns the raw
	/// reply. The service address is the one stored for the Obbero web service (the first column of
	/// Options_All_AVWS); the party and CPA ids go into the SOAP header, the user name and password
	/// are sent as Basic credentials. A SOAP fault in the reply is left in SOAP_Error.
	/// </summary>
	public class PostData
	{
		/// <summary>
		/// True when the connection settings ask for the test server.
		/// </summary>
		public bool IsTestServer = false;

		/// <summary>
		/// The fault text of the last reply, or "" when the reply carried no fault.
		/// </summary>
		public string SOAP_Error = "";

		private string webaddy = "";
		private string fromID = "";
		private string cpaID = "";
		private string username = "";
		private string password = "";
		private bool isSAP = false;

		public PostData(string ConnectionString, string Header_FromID, string Header_CPAID,
			string Connection_Username, string Connection_Password, bool TestServer, bool IsSAP)
		{
			SqlCommand cmd = new SqlCommand();
			DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_All_AVWS", cmd);
			cmd.Dispose();

			if(dt.Rows.Count > 0)
			{
				webaddy = dt.Rows[0][0].ToString();
			}
			dt.Dispose();

			fromID = Header_FromID;
			cpaID = Header_CPAID;
			username = Connection_Username;
			password = Connection_Password;
			IsTestServer = TestServer;
			isSAP = IsSAP;
		}

		/// <summary>
		/// Wraps XML_Info in a SOAP envelope, posts it to the service address followed by Section
		/// and returns the reply. A reply sent with an HTTP error status (a SOAP fault comes as 500)
		/// is still read and returned; SOAP_Error then holds the fault text.
		/// </summary>
		public string PostDataAndReceiveResults(string Section, string XML_Info)
		{
			SOAP_Error = "";

			string envelope = CreateEnvelope(Section, XML_Info);
			string address = webaddy + Section;

			HttpWebRequest request = (HttpWebRequest) WebRequest.Create(address);
			CredentialCache credentials = new CredentialCache();
			credentials.Add(new Uri(address), "Basic", new NetworkCredential(username, password));
			request.Credentials = credentials;
			request.Timeout = 300000;
			request.Method = "POST";
			request.ContentType = "text/xml; charset=utf-8";
			request.Headers.Add("SOAPAction", "\"" + Section + "\"");

			byte[] body = Encoding.UTF8.GetBytes(envelope);
			request.ContentLength = body.Length;
			Stream stOut = request.GetRequestStream();
			stOut.Write(body, 0, body.Length);
			stOut.Close();

			HttpWebResponse response;
			try
			{
				response = (HttpWebResponse) request.GetResponse();
			}
			catch(WebException ex)
			{
				if(ex.Response == null)
				{
					throw;
				}
				response = (HttpWebResponse) ex.Response;
			}

			StreamReader sr = new StreamReader(response.GetResponseStream());
			string result = sr.ReadToEnd();
			sr.Close();
			response.Close();

			SOAP_Error = Get_SOAPFault(result);

			return result;
		}

		/// <summary>
		/// The SOAP message for one request: the party and CPA ids and the section as the
		/// service and action of the header, the request itself as the body. The SAP server takes
		/// the body alone, without the header.
		/// </summary>
		private string CreateEnvelope(string Section, string XML_Info)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
			sb.Append("<soapenv:Envelope xmlns:soapenv=\"http://schemas.xmlsoap.org/soap/envelope/\">");
			if(!isSAP)
			{
				sb.Append("<soapenv:Header><MessageHeader>");
				sb.Append("<From><PartyId>" + Common.FixXML(fromID) + "</PartyId></From>");
				sb.Append("<CPAId>" + Common.FixXML(cpaID) + "</CPAId>");
				sb.Append("<Service>" + Common.FixXML(Section) + "</Service>");
				sb.Append("<Action>" + Common.FixXML(Section) + "</Action>");
				sb.Append("<MessageData><MessageId>" + Guid.NewGuid().ToString() + "</MessageId>");
				sb.Append("<Timestamp>" + DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ssZ") + "</Timestamp></MessageData>");
				sb.Append("</MessageHeader></soapenv:Header>");
			}
			sb.Append("<soapenv:Body>" + XML_Info + "</soapenv:Body>");
			sb.Append("</soapenv:Envelope>");
			return sb.ToString();
		}

		/// <summary>
		/// The text of the faultstring element of a reply, whatever its prefix, or "".
		/// </summary>
		private static string Get_SOAPFault(string Reply)
		{
			Match m = Regex.Match(Reply, @"<(\w+:)?faultstring[^>]*>(.*?)</(\w+:)?faultstring>", RegexOptions.Singleline);
			if(!m.Success)
			{
				return "";
			}
			return m.Groups[2].Value.Trim();
		}

		/// <summary>
		/// The line code of a seller part number: the text after the first "=", so "ABC=12" gives
		/// "12"; a number without "=" has none.
		/// </summary>
		public static string Get_LineCode(string PartNumber)
		{
			int pos = PartNumber.IndexOf("=");
			if(pos == -1)
			{
				return "";
			}
			return PartNumber.Substring(pos + 1);
		}

		/// <summary>
		/// A number from the reply; the service writes them with a point, and an empty or
		/// unreadable value counts as 0.
		/// </summary>
		public static double Convert_ToDouble(string Value)
		{
			double result;
			if(double.TryParse(Value.Trim(), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return 0;
		}
	}
}
