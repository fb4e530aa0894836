using System;
using System.Net;
using System.Text;
using System.IO;

using CalvaTia.FileIO;
using CalvaTia.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts.Obbero
{
	/// <summary>
	/// Summary description for PostData.
	/// </summary>
	public class PostData
	{
		public bool WriteRawXMLLogs = false;

		private string webaddy = "";
		private string username = "";
		private string password = "";

		public PostData(string ConnectionString)
		{
			// Execute the procedure
			SqlCommand cmd = new SqlCommand();
			// Column order of the first row is address, user name, password. With no rows, all
			// three stay empty.
			System.Data.DataTable dt = AccessSP.Table_SP(ConnectionString, "Options_All_AVWS", cmd);

			// Handle our results
			cmd.Dispose();
			cmd = null;

			// Load the data if we found any
			if(dt.Rows.Count > 0)
			{
				webaddy = dt.Rows[0][0].ToString();
				username = dt.Rows[0][1].ToString();
				password = dt.Rows[0][2].ToString();
			}

			// Clean up our table
			dt.Dispose();
			dt = null;
		}

		/// <summary>
		/// This section is used to Post data to the Obbero HomePORT website
		/// For the Obbero One Catalog
		/// </summary>
		/// <param name="Section">The section appended to the web address</param>
		/// <param name="XML_Info">The XML to post; it is sent as the "data" form field</param>
		/// <returns></returns>
		public string PostDataAndReceiveResults(string Section, string XML_Info)
		{
			// Write Logs First
			DateTime dt = DateTime.Now;
			string datetime = dt.ToString("s").Replace(":", "");
			// Section is appended with no separator, so the stored address must already end where
			// the section name begins.
			string webaddy = this.webaddy + Section;

			// To see our data
			Uri myOne = new Uri(webaddy);

			if(this.WriteRawXMLLogs)	WriteCSV.WriteStringToFile(@"c:\temp\" + datetime + "_" + Section + ".xml" , XML_Info);

			// Set up our WebRequest object
			HttpWebRequest myWebRequest = (HttpWebRequest) WebRequest.Create(webaddy);
			NetworkCredential myNetworkCredential = new NetworkCredential(username, password);
			CredentialCache myCredentialCache = new CredentialCache();
			// Basic credentials are registered only for this exact URI.
			myCredentialCache.Add(myOne, "Basic", myNetworkCredential);
			myWebRequest.Credentials = myCredentialCache;

			// The request is sent as HTTP/1.0 with keep-alive still set.
			myWebRequest.ProtocolVersion = HttpVersion.Version10;
			myWebRequest.KeepAlive = true;
			// 300000 ms is a 5-minute timeout.
			myWebRequest.Timeout = 300000;
			myWebRequest.Method = "POST";

			// Very important to include these parameters
			myWebRequest.ContentType = "application/x-www-form-urlencoded";

			// The XML goes into the "data" form field, URL encoded.
			string postData = "data=" + WebUtility.UrlEncode(XML_Info);
			ASCIIEncoding encoding = new ASCIIEncoding();
			byte[] byte1 = encoding.GetBytes(postData);

			myWebRequest.ContentLength = postData.Length;
			Stream stOut = myWebRequest.GetRequestStream();

			// Send the data.
			stOut.Write(byte1, 0, byte1.Length);
			stOut.Close();

			// Get response.
			HttpWebResponse myHttpWebResponse = (HttpWebResponse) myWebRequest.GetResponse();
			stOut = myHttpWebResponse.GetResponseStream();
			StreamReader sr = new StreamReader(stOut);
			string s = sr.ReadToEnd();

			if(this.WriteRawXMLLogs)	WriteCSV.WriteStringToFile(@"c:\temp\" + datetime + "_" + Section + "_output.xml" , s);

			// Close.
			sr.Close();
			stOut.Close();
			myHttpWebResponse.Close();

			// Return our results
			return s;
		}
	}
}
