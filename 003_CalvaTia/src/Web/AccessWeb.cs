using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Xml;

namespace CalvaTia.Web
{
	/// <summary>
	/// Handles Functions to access XML data from a web site and return it in various types (eg: DataSet, string, etc.).
	/// </summary>
	public class AccessWeb
	{
		/// <summary>Constructor</summary>
		public AccessWeb()
		{}

		/// <summary>Attains a dataset from a web page path.</summary>
		public static DataSet ReturnDataSet_FromWeb(string url)
		{
			try
			{
				string input = ReturnString_FromWeb(url);
				DataSet ds = new DataSet();
				XmlReaderSettings settings = new XmlReaderSettings();
				// DTDs are refused and no external resolver is used, so the XML cannot pull in
				// outside entities.
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				ds.ReadXml(XmlReader.Create(new StringReader(input), settings));

				return ds;
			}
			catch (Exception ex)
			{
				// The original exception type and stack are dropped; only the message is passed
				// on.
				throw new ApplicationException(ex.Message);
			}
		}

		/// <summary>Attains a string from a web page path.</summary>
		public static string ReturnString_FromWeb(string url)
		{
			try
			{
				// Go Get XML data from the web site
				WebRequest httpWReq = WebRequest.Create(url);
				// GetDefaultProxy is marked obsolete in the framework but still returns the
				// machine proxy settings.
				httpWReq.Proxy = WebProxy.GetDefaultProxy();

				// Open the connection and get the results
				Stream webStream = httpWReq.GetResponse().GetResponseStream();
				StreamReader SR  = new StreamReader(webStream);
				string returnData = SR.ReadToEnd();
				SR.Close();
				webStream.Close();

				return returnData;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message,ex.InnerException);
			}
		}

		/// <summary>Attains a string from a web page path that also takes query string variable pairs.</summary>
		public static string ReturnString_FromWeb(string url, ArrayList aNames, ArrayList aValues)
		{
			try
			{
				WebClient client = new WebClient();

				System.Collections.Specialized.NameValueCollection nv =
					new System.Collections.Specialized.NameValueCollection();

				int i;
				for (i = 0; i < aNames.Count; i++)
				{
					// aValues must hold at least as many items as aNames, paired by index.
					nv.Add(aNames[i].ToString(),aValues[i].ToString());
				}

				byte[] returnByteArray = client.UploadValues(url,"POST",nv);

				string returnData = "";
				// The response is read as UTF-8.
				returnData = System.Text.Encoding.UTF8.GetString(returnByteArray);

				return returnData;
			}
			catch (Exception ex)
			{
				throw new ApplicationException(ex.Message,ex.InnerException);
			}
		}
	}
}
