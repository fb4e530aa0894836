using System;
using System.Data;
using System.Data.SqlClient;
using System.Net;
using System.Text;
using System.IO;
using System.Globalization;
using System.Web;
using CalvaTia.Data;

namespace LanraRel.Integrations.Avalara {
    /// <summary>
    /// Builds an AvaTax JSON body from string pieces: header, then lines, then GetPostString. Reuse
    /// of the object needs Initialize between documents.
    /// </summary>
    public class Common {
        private int onLine = 0;
        private string dbString = "";

        //endpoint
        private string url = "https://development.avalara.net/1.0/tax/get";

        //authentication
        private string username = "";
        private string password = "";

        //header information
        private string bodyHeader = "";
        private string bodyLines = "";

        /// <summary>
        /// Use the Avalara Common functions. Allow all variables to be submitted, then tell object to either transmit or test transmission 
        /// </summary>
        public Common(string ConnectionString) {
            dbString = ConnectionString;
            String Key_Url = ""; 
            username = "<AVALARA_ACCOUNT>";
            password = "<AVALARA_PASSWORD>";
            // Key_Url is always "" here, so url keeps its field default.
            if (Key_Url!="") {
                url = Key_Url;
            }

        }

        /// <summary>
        /// Builds the header of the string message
        /// </summary>
        public void BuildHeader(String date, String customerCode, string invoiceNumber, String docType, String addressLine1, String addressLine2, String addressCity, String addressState, String addressZip) {
            string line_string = "";
            // Each field ends in a comma. The last field of each object is therefore closed by
            // hand with "\r\n}" instead.
            string CRLF = ",\r\n";
            line_string = "{" + CRLF;
            line_string += "\"DocDate\": \"" + HttpUtility.JavaScriptStringEncode(date) + "\"" + CRLF;
            line_string += "\"CustomerCode\": \"" + HttpUtility.JavaScriptStringEncode(customerCode) + "\"" + CRLF;
            line_string += "\"DocCode\": \"" + HttpUtility.JavaScriptStringEncode(invoiceNumber) + "\"" + CRLF;
            line_string += "\"DocType\": \"" + HttpUtility.JavaScriptStringEncode(docType) + "\"" + CRLF;
            // Only one address, with code "1", is written. Every line refers to it as both origin
            // and destination.
            line_string += "\"Addresses\":[{\r\n";

            line_string += "\"AddressCode\": \"1\"" + CRLF;
            line_string += "\"Line1\": \"" + HttpUtility.JavaScriptStringEncode(addressLine1) + "\"" + CRLF;

            // Line2 is left out entirely when it is empty. A null addressLine2 is not equal to ""
            // and is still encoded.
            if (addressLine2 != "") {
                line_string += "\"Line2\": \"" + HttpUtility.JavaScriptStringEncode(addressLine2) + "\"" + CRLF;
            }

            line_string += "\"City\": \"" + HttpUtility.JavaScriptStringEncode(addressCity) + "\"" + CRLF;
            line_string += "\"Region\": \"" + HttpUtility.JavaScriptStringEncode(addressState) + "\"" + CRLF;
            line_string += "\"PostalCode\": \"" + HttpUtility.JavaScriptStringEncode(addressZip) + "\"\r\n}]";

            bodyHeader = line_string;
        }

        /// <summary>
        /// Initializes all controls and errors for the object to prepare for another transmission to the Avalara system
        /// </summary>
        public void Initialize() {
            bodyHeader = "";
            bodyLines = "";
            // Resetting onLine makes LineNo start again at 1 for the next document.
            onLine = 0;
        }

        /// <summary>
        /// Called once for each transmission line item that is to be transmitted to the Avalara system
        /// </summary>
        public void BuildLine(string section, double Qty, double Amount) {
            onLine++;
            String CRLF = ",\r\n";
            // Qty and Amount are written with the invariant culture, so the decimal separator is
            // always a period, as JSON requires.
            string line_string = "{\"LineNo\": \"" + onLine.ToString() + "\"" + CRLF + "\"DestinationCode\": \"1\"" + CRLF + "\"OriginCode\": \"1\"" + CRLF + "\"Qty\": " + Qty.ToString(CultureInfo.InvariantCulture) + CRLF + "\"Amount\": " + Amount.ToString(CultureInfo.InvariantCulture) + "\r\n}";
            if (bodyLines == "") {
                bodyLines = line_string;
            }
            else {
                // Lines are joined with ", ". For example, two calls give "{...}, {...}" with
                // LineNo values 1 and 2.
                bodyLines = bodyLines + ", " + line_string;
            }
        }

        /// <summary>
        /// Puts together the real transmission string.
        /// </summary>
        public string GetPostString() {
            string return_string = "";
            // bodyHeader ends at the closing "]" of Addresses, so a comma is added here before
            // "Lines". If BuildHeader was never called, the result begins with a comma.
            return_string = bodyHeader + ",\"Lines\":[" + bodyLines + "]\r\n}";
            return return_string;
        }
        
        /// <summary>
        /// returns the test message that Avalara provided.
        /// </summary>
        private string GetTestString() {
            return "{\"DocDate\": \"2013-01-16\",\"CustomerCode\": \"CUST1\",\"DocCode\": \"DOC0001\",\"DocType\": \"SalesInvoice\",\"Addresses\":[{\"AddressCode\": \"1\",\"Line1\": \"100 Ravine Lane NE\",\"City\": \"Bainbridge Island\",\"Region\": \"WA\",\"PostalCode\": \"98110\"}],\"Lines\":[{\"LineNo\": \"1\",\"DestinationCode\": \"1\",\"OriginCode\": \"1\",\"Qty\": 1,\"Amount\": 10}]}";
        }

        /// <summary>
        /// TestString will supercede a complete message (if you are testing) - NOHTTPS sends through an http message as opposed to SSL
        /// </summary>
        /// <returns>the service's reply, the tax result as JSON</returns>
        public string SendRequest(Boolean testString, Boolean noHttps) {
            String message = GetPostString();
            if (testString) {
                message = GetTestString();
            }
            else {
                message = GetPostString();
            }

            String reqUrl = url;
            if (noHttps) { //used for the example server vs. the real avatax server. this overrides whatever url was set in the constructor
                // Only this call's copy of the url is rewritten, so later calls on this object
                // go to the url as set.
                reqUrl = url.Replace("https://", "http://");
            }

            //build request  
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(reqUrl);
            req.KeepAlive = true;
            req.Timeout = 10000;
            req.Method = "POST";
            req.ContentType = "application/json";
            // This value is set from the character count and then replaced below by the byte
            // count.
            req.ContentLength = message.Length;

            //basic authorization header
            String s = Convert.ToBase64String(Encoding.ASCII.GetBytes(username + ":" + password));
            req.Headers[HttpRequestHeader.Authorization] = string.Format("Basic {0}", s);

            //convert string to bytes for the request body
            ASCIIEncoding encoding = new ASCIIEncoding();
            // ASCII turns every non-ASCII character into '?'. JavaScriptStringEncode leaves most
            // of these characters unescaped, so accented names are changed in transit.
            byte[] postBytes = encoding.GetBytes(message);

            //write body
            req.ContentLength = postBytes.Length;
            // The body must be written before GetResponse is called. A status other than 2xx
            // throws a WebException from GetResponse.
            Stream reqStream = req.GetRequestStream();
            reqStream.Write(postBytes, 0, postBytes.Length);
            reqStream.Close();

            //get response object
            HttpWebResponse res = (HttpWebResponse)req.GetResponse();
            reqStream = res.GetResponseStream();
            StreamReader readStream = new StreamReader(reqStream);

            //take response body as string
            String ret = readStream.ReadToEnd();
            readStream.Close();
            res.Close();
            return ret;
        }
    }
}
