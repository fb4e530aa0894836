using System;
using System.Data;
using System.Data.SqlClient;

namespace LanraRel.Records.MasterParts.Obbero
{
	public class Common
    {
        /// <summary>
        /// The value LogIntegration stores in its vendor column; every Obbero log entry passes 1.
        /// </summary>
        public class Direction
        {
            public const int InBound = 1;
        }

        /// <summary>
        /// The log type codes: a request and its reply go under the low number (0 item inquiry,
        /// 1 order, 3 ship notice), the parsed result under that number plus 10.
        /// </summary>
        public class TransactionType
        {
            public const int OrderResponse = 2;
            public const int OrderStatus = 12;
        }

        public static DataTable List_ShippingMethods(string ConnectionString)
        {
            SqlCommand sp = new SqlCommand();
            return CalvaTia.Data.AccessSP.Table_SP(ConnectionString, "Obbero_Shipping_List", sp);
        }
        public static string GetCode_ForShippingMethod(string ConnectionString, string ShipName)
        {
            SqlCommand sp = new SqlCommand();
            // Names longer than 30 characters are cut to fit the parameter size before the lookup.
            sp.Parameters.Add("@name", SqlDbType.VarChar, 30);
            sp.Parameters["@name"].Value = ShipName;

            string stuff = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetID", sp);

            sp.Dispose();
            sp = null;

            return stuff;
        }
        public static string GetShippingMethod_FromCode(string ConnectionString, string Code)
        {
            SqlCommand sp = new SqlCommand();
            // Codes longer than 5 characters are cut to fit the parameter size before the lookup.
            sp.Parameters.Add("@code", SqlDbType.VarChar, 5);
            sp.Parameters["@code"].Value = Code;

            string stuff = CalvaTia.Data.AccessSP.String_SP(ConnectionString, "Obbero_Shipping_GetCode", sp);

            sp.Dispose();
            sp = null;

            return stuff;
        }
        public static string FixXML(string val)
        {
            // Ampersand must be replaced first; doing it later would turn the "&" of each new
            // entity into "&amp;", e.g. "<" would end as "&amp;lt;".
            val = val.Replace("&", "&amp;");
            val = val.Replace("\"", "&quot;");
            val = val.Replace("<", "&lt;");
            val = val.Replace(">", "&gt;");
            val = val.Replace("'", "&apos;");

            return val;
        }
        public static string GetBasePartNumber(string PN)
        {
            // Cut off the extenstion

            if (PN.IndexOf("=") != -1)
            {
                // Keeps only the text before the first "=", so "ABC=12=X" gives "ABC"; a value
                // starting with "=" gives an empty string.
                PN = PN.Substring(0, PN.IndexOf("="));
            }

            return PN;
        }
        public static void LogIntegration(string ConnectionString, int UserID, int VendorID, int Type, string XMLInfo, long WOID, long POID, string DateTime_Sent, string DateTime_Receive, bool IsResponse)
        {
            // Sometimes we will recieve requests (Invoices for example) where we don't have a true send and receive date due to the nature of the request
            if (DateTime_Receive.IndexOf("0001") != -1) // if this is true then the receive time is not set, so set it to blank
            {
                DateTime_Receive = "";
            }
            SqlCommand sp = new SqlCommand();
            sp.Parameters.Add("@user_id", SqlDbType.Int, 4);
            // Type and VendorID are ints sent as SmallInt, so values outside -32768..32767 cannot
            // be stored.
            sp.Parameters.Add("@type", SqlDbType.SmallInt, 2);
            sp.Parameters.Add("@vendor_id", SqlDbType.SmallInt, 2);
            // Size -1 maps to varchar(max), so the whole XML message is logged without truncation.
            sp.Parameters.Add("@xml", SqlDbType.VarChar, -1);
            sp.Parameters.Add("@is_response", SqlDbType.Bit, 1);
            sp.Parameters.Add("@wo_id", SqlDbType.BigInt, 8);
            sp.Parameters.Add("@po_id", SqlDbType.BigInt, 8);
            sp.Parameters.Add("@date_sent", SqlDbType.DateTime, 8);
            sp.Parameters.Add("@date_receive", SqlDbType.DateTime, 8);
            
            sp.Parameters["@user_id"].Value = UserID;
            sp.Parameters["@type"].Value = Type;
            sp.Parameters["@vendor_id"].Value = VendorID;
            sp.Parameters["@xml"].Value = XMLInfo;
            sp.Parameters["@is_response"].Value = IsResponse;
            sp.Parameters["@wo_id"].Value = WOID;
            sp.Parameters["@po_id"].Value = POID;


            // A date that is empty or fails IsDate is stored as NULL rather than rejected, so
            // logging never stops on a bad date string.
            if (DateTime_Sent != "" && CalvaTia.Text.TextFuncs.IsDate(DateTime_Sent))
            {
                sp.Parameters["@date_sent"].Value  = DateTime_Sent;
            }
            else
            {
                sp.Parameters["@date_sent"].Value = DBNull.Value;
            }

            if (DateTime_Receive != "" && CalvaTia.Text.TextFuncs.IsDate(DateTime_Receive))
            {
                sp.Parameters["@date_receive"].Value = DateTime_Receive;
            }
            else
            {
                sp.Parameters["@date_receive"].Value = DBNull.Value;
            }

            // Send off the query
            CalvaTia.Data.AccessSP.NonQuery(ConnectionString, "PARTSINTEG_LOGGING_INSERT", sp);

            sp.Dispose();
            sp = null;
        }
    }
}
