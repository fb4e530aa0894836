/*
 * Wraps SQL Server stored procedures that manage translated report wording. They list languages
 * and items, add, update or delete an item, load one item for editing, load and save per-language
 * disclaimers, translate a text and seed a language with default texts. Every call follows one
 * pattern: build a SqlCommand holding only typed parameters, pass it with the connection string
 * and procedure name to AccessSP, then dispose the command and return what AccessSP produced.
 * Disclaimer calls first map a label to a field name through GetDisclaimerField, and SetDefaults
 * builds its XML argument through Arr and AddToDefault.
 */
namespace LanraRel.Reports
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.SqlClient;
    using System.Xml;
    using CalvaTia;
    using CalvaTia.Data;
    using LanraRel;

    public class Translate
    {
        /// <summary>
        /// Connection string and target language captured by the constructor; the static members
        /// below take their own connection string and language as arguments and do not read these
        /// fields.
        /// </summary>
        private string dbString = "";
        private string toLanguage = "";

        public Translate(string ConnectionString, string TranslateTo)
        {
            this.dbString = ConnectionString;
            this.toLanguage = TranslateTo;
        }

        #region SETTINGS SECTION

        /// <summary>
        /// Returns the DataTable that AccessSP.Table_SP builds from Translate005, which is called
        /// with an empty parameter list.
        /// </summary>
        public static DataTable Setup_ListLanguages(string ConnectionString)
        {
            SqlCommand XC = new SqlCommand();
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Translate005", XC);
            XC.Dispose();
            XC = null;

            return (dt);
        }

        public static DataTable Setup_ListItems(string ConnectionString, string Language)
        {
            SqlCommand XC = new SqlCommand();
            // Language goes as nvarchar(50), so non-Latin language names are sent unchanged, but
            // SqlClient cuts input longer than the declared size.
            XC.Parameters.Add("@language", SqlDbType.NVarChar, 50);
            XC.Parameters["@language"].Value = Language;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Translate003", XC);
            // Named items, the same name Setup_AddUpdateDelete gives the second table of a
            // two-table result.
            dt.TableName = "items";
            XC.Dispose();
            XC = null;

            return (dt);
        } 

        /// <summary>
        /// Sends one item's six fields to Translate004 and returns the whole DataSet; the method
        /// itself never branches on which operation is meant, every argument is passed as given.
        /// </summary>
        public static DataSet Setup_AddUpdateDelete(string ConnectionString, string Language, string From, string To, 
            bool InText, int Type, int ID)
        {
            SqlCommand XC = new SqlCommand();
            // The declared sizes cap what is sent: longer input strings are cut by SqlClient, so a
            // From over 300 characters or a To over 500 arrives truncated, and Type must fit a
            // smallint, -32768 to 32767, or the call fails on execution.
            XC.Parameters.Add("@language", SqlDbType.VarChar, 50);
            XC.Parameters.Add("@from", SqlDbType.VarChar, 300);
            XC.Parameters.Add("@to", SqlDbType.NVarChar, 500);
            XC.Parameters.Add("@in_text", SqlDbType.Bit, 1);
            XC.Parameters.Add("@type", SqlDbType.SmallInt, 2);
            XC.Parameters.Add("@id", SqlDbType.Int, 4);
            XC.Parameters["@language"].Value = Language;
            XC.Parameters["@from"].Value = From;
            XC.Parameters["@to"].Value = To;
            XC.Parameters["@in_text"].Value = InText;
            XC.Parameters["@type"].Value = Type;
            XC.Parameters["@id"].Value = ID;
            DataSet ds = AccessSP.DataSet_SP(ConnectionString, "Translate004", XC);
            XC.Dispose();
            XC = null;
            // Tables are named by shape: one table with a single column becomes results, and two
            // tables become results then items. Any other shape, such as one table with three
            // columns or three tables, keeps the names AccessSP gave it.
            if ((ds.Tables.Count == 1) && (ds.Tables[0].Columns.Count == 1))
            {
                ds.Tables[0].TableName = "results";
            }
            if (ds.Tables.Count == 2)
            {
                ds.Tables[0].TableName = "results";
                ds.Tables[1].TableName = "items";
            }

            return (ds);
        }

        /// <summary>
        /// Fetches the data for one item, chosen by its ID, through Translate006; the ID is sent as
        /// an int without any check here.
        /// </summary>
        public static DataTable Setup_LoadItemForEdit(string ConnectionString, int ID)
        {
            SqlCommand XC = new SqlCommand();
            XC.Parameters.Add("@id", SqlDbType.Int, 4);
            XC.Parameters["@id"].Value = ID;
            DataTable dt = AccessSP.Table_SP(ConnectionString, "Translate006", XC);
            XC.Dispose();
            XC = null;

            return (dt);
        }

        #region DISCLAIMERS

        public static string GetDisclaimerField(string s)
        {
            if (s == "Core Invoice Disclaimer")
            {
                return ("cores_invoice");
            }

            if (s == "OTC Invoice Disclaimer")
            {
                return ("otc_invoice");
            }

            if (s == "OTC Packing Slip Disclaimer")
            {
                return ("otc_pack");
            }

            if (s == "OTC Quote Disclaimer")
            {
                return ("otc_quote");
            }

            if (s == "OTC Return Disclaimer")
            {
                return ("otc_return");
            }

            if (s == "P/O Parts Disclaimer")
            {
                return ("po_parts");
            }

            if (s == "P/O Price Request")
            {
                return ("po_request");
            }

            if (s == "P/O Service Disclaimer")
            {
                return ("po_service");
            }


            if (s == "R/O Estimate & Quote Disclaimer")
            {
                return ("ro_quote");
            }

            if (s == "W/O Customer Invoice Disclaimer")
            {
                return ("wo_invoice");
            }

            if (s == "W/O Estimate Disclaimer")
            {
                return ("wo_quote");
            }

            // A separate label from "W/O Estimate Disclaimer" above: it maps to wo_quote_est, not
            // wo_quote.
            if (s == "W/O Quote - Estimate Disclaimer")
            {
                return ("wo_quote_est");
            }

            if (s == "W/O & R/O Warranty Invoice Disclaimer")
            {
                return ("wo_warranty");
            }

            // An unknown label produces an empty field name rather than an exception.
            return ("");
        }

        /// <summary>
        /// Reads the disclaimer text for one language and label: the label is mapped to a field
        /// name, sent with the language to Translate007, and the string AccessSP.String_SP yields
        /// is returned.
        /// </summary>
        public static string Setup_Disclaimer_Load(string ConnectionString, string Language, string Selection)
        {
            SqlCommand XC = new SqlCommand();
            XC.Parameters.Add("@language", SqlDbType.VarChar, 50);
            XC.Parameters.Add("@field_name", SqlDbType.VarChar, 50);
            XC.Parameters["@language"].Value = Language;
            XC.Parameters["@field_name"].Value = GetDisclaimerField(Selection);
            string s = AccessSP.String_SP(ConnectionString, "Translate007", XC);
            XC.Dispose();
            XC = null;

            return (s);
        }

        /// <summary>
        /// Stores Value as the disclaimer for Language under the field mapped from Selection,
        /// through Translate008, and returns the string the call yields.
        /// </summary>
        public static string Setup_Disclaimer_Save(string ConnectionString, string Language, string Selection, 
            string Value)
        {
            SqlCommand XC = new SqlCommand();
            XC.Parameters.Add("@language", SqlDbType.VarChar, 50);
            XC.Parameters.Add("@field_name", SqlDbType.VarChar, 50);
            // Size -1 declares nvarchar(max), so a disclaimer of any length is sent whole, unlike
            // the fixed sizes used for items.
            XC.Parameters.Add("@value", SqlDbType.NVarChar, -1);
            XC.Parameters["@language"].Value = Language;
            XC.Parameters["@field_name"].Value = GetDisclaimerField(Selection);
            XC.Parameters["@value"].Value = Value;
            string s = AccessSP.String_SP(ConnectionString, "Translate008", XC);
            XC.Dispose();
            XC = null;

            return (s);
        }

        #endregion

        #endregion
        #region CUSTOMER USE

        public static string ConvertTextToLanguage(string ConnectionString, string Language, string Text)
        {
            SqlCommand XC = new SqlCommand();
            XC.Parameters.Add("@text", SqlDbType.NVarChar, -1);
            XC.Parameters.Add("@language", SqlDbType.NVarChar, 50);
            XC.Parameters["@text"].Value = Text;
            XC.Parameters["@language"].Value = Language;
            string s = AccessSP.String_SP(ConnectionString, "Translate002", XC);
            XC.Dispose();
            XC = null;

            return (s);
        }

        #endregion
        #region SETUP TEXT PERSONALIZATION

        /// <summary>
        /// Wraps a default text and its in-text flag in an XML element
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="InText"></param>
        /// <returns>string</returns>
        private static string AddToDefault(string Text, string InText)
        {
            // A blank flag is stored as 0, so rows written with "" in SetDefaults are sent the
            // same as explicit "0" rows; "1" passes through unchanged.
            if (InText == "")
            {
                InText = "0";
            }

            // Text is inserted without XML escaping, so every default text must avoid & and < to
            // keep the fragment well formed. Example: ("Phone", "1") gives
            // <D><from_text>Phone</from_text><in_text>1</in_text></D>.
            return @"<D><from_text>" + Text + @"</from_text><in_text>" + InText.ToString() + @"</in_text></D>";
        }

        /// <summary>
        /// Seeds Language with default texts. Each row of ss holds a text in column 0 and its
        /// in-text flag ("1", "0" or "") in column 1. Arr turns the rows into consecutive D
        /// elements, and the whole string goes to TRANSLATE_DEFAULTS as one Xml parameter together
        /// with the language.
        /// </summary>
        public static void SetDefaults(string ConnectionString, string Language)
        {
            string s = "";
            SqlCommand XC;
            // The first dimension must equal the number of filled rows, because Arr walks every
            // row and calls ToString on each cell. An unfilled row would throw
            // NullReferenceException, so when adding a text, raise 135 and fill the next index.
            string[,] ss = new string[135, 2];
            ss[0, 0] = "Repair Station No.";
            ss[0, 1] = "1";
            ss[1, 0] = "Phone";
            ss[1, 1] = "1";
            ss[2, 0] = "Fax";
            ss[2, 1] = "1";
            ss[3, 0] = "Email";
            ss[3, 1] = "1";
            ss[4, 0] = "Date";
            ss[4, 1] = "1";
            ss[5, 0] = "CUSTOMER INFORMATION";
            ss[5, 1] = "";
            ss[6, 0] = "Reg. No";
            ss[6, 1] = "1";
            ss[7, 0] = "Current A/C TT";
            ss[7, 1] = "1";
            ss[8, 0] = "A/C Landings";
            ss[8, 1] = "1";
            ss[9, 0] = "A/C Serial";
            ss[9, 1] = "1";
            ss[10, 0] = "Terms";
            ss[10, 1] = "1";

            ss[11, 0] = "Customer Invoice";
            ss[11, 1] = "1";
            ss[12, 0] = "Customer Estimate";
            ss[12, 1] = "1";
            ss[13, 0] = "Progressive Invoice";
            ss[13, 1] = "1";
            ss[14, 0] = "Work Order";
            ss[14, 1] = "1";
            ss[15, 0] = "Repair Order";
            ss[15, 1] = "1";
            ss[16, 0] = "W/O";
            ss[16, 1] = "1";
            ss[17, 0] = "Discrepancy";
            ss[17, 1] = "";
            ss[18, 0] = "Corrective Action";
            ss[18, 1] = "";
            ss[19, 0] = "Outside Repair";
            ss[19, 1] = "1";
            ss[20, 0] = "Inspection Information";
            ss[20, 1] = "1";
            ss[21, 0] = "Qty";
            ss[21, 1] = "";
            ss[22, 0] = "Unit";
            ss[22, 1] = "";
            ss[23, 0] = "Item";
            ss[23, 1] = "1";
            ss[24, 0] = "Part Number";
            ss[24, 1] = "";
            ss[25, 0] = "Description";
            ss[25, 1] = "";
            ss[26, 0] = "Yes";
            ss[26, 1] = "";
            ss[27, 0] = "No";
            ss[27, 1] = "";
            ss[28, 0] = "Authorize";
            ss[28, 1] = "";
            ss[29, 0] = "Serial Number";
            ss[29, 1] = "";
            ss[30, 0] = "Unit Price";
            ss[30, 1] = "";
            ss[31, 0] = "Hours";
            ss[31, 1] = "";
            ss[32, 0] = "Subtotal";
            ss[32, 1] = "";
            ss[33, 0] = "Labor:";
            ss[33, 1] = "1";
            // "Labor:" appears twice, once flagged 1 and once 0; both rows are sent as separate
            // elements, as are the repeated "Shipping:", "Subtotal" and "Deposit:" texts.
            ss[34, 0] = "Labor:";
            ss[34, 1] = "0";
            ss[35, 0] = "Parts:";
            ss[35, 1] = "";
            ss[36, 0] = "Shipping:";
            ss[36, 1] = "1";
            ss[37, 0] = "Shipping:";
            ss[37, 1] = "0";
            ss[38, 0] = "Item Subtotal:";
            ss[38, 1] = "";
            ss[39, 0] = "of";
            ss[39, 1] = "";
            ss[40, 0] = "Printed by";
            ss[40, 1] = "";
            ss[41, 0] = "Additional Charges";
            ss[41, 1] = "1";
            ss[42, 0] = "Pilot Services";
            ss[42, 1] = "1";
            ss[43, 0] = "Tire Disposal";
            ss[43, 1] = "1";
            ss[44, 0] = "EPA Charge";
            ss[44, 1] = "1";
            ss[45, 0] = "Shop Supplies";
            ss[45, 1] = "1";
            ss[46, 0] = "Fuel";
            ss[46, 1] = "1";
            ss[47, 0] = "Misc.";
            ss[47, 1] = "1";
            ss[48, 0] = "Subtotal";
            ss[48, 1] = "";
            ss[49, 0] = "Labor Summary";
            ss[49, 1] = "";
            ss[50, 0] = "Shop Labor:";
            ss[50, 1] = "";
            ss[51, 0] = "Outside Repair:";
            ss[51, 1] = "";
            ss[52, 0] = "Taxed Items";
            ss[52, 1] = "1";
            ss[53, 0] = "Tax Breakdown";
            ss[53, 1] = "1";
            ss[54, 0] = "MISC. CHARGES NOTES";
            ss[54, 1] = "";
            ss[55, 0] = "or Authorized Representative";
            ss[55, 1] = "1";
            ss[56, 0] = "Total Labor:";
            ss[56, 1] = "";
            ss[57, 0] = "Total Parts:";
            ss[57, 1] = "";
            ss[58, 0] = "Total Shipping:";
            ss[58, 1] = "";
            ss[59, 0] = "Additional Charges:";
            ss[59, 1] = "";
            ss[60, 0] = "Tax:";
            ss[60, 1] = "";
            ss[61, 0] = "Amount Due:";
            ss[61, 1] = "";
            ss[62, 0] = "Deposit:";
            ss[62, 1] = "";
            ss[63, 0] = "Balance Due:";
            ss[63, 1] = "";
            ss[64, 0] = "Reflects";
            ss[64, 1] = "1";
            ss[65, 0] = "parts discount, saving";
            ss[65, 1] = "1";
            ss[66, 0] = "Calculated Extra Taxes";
            ss[66, 1] = "1";
            ss[67, 0] = "Before Calculated";
            ss[67, 1] = "1";
            ss[68, 0] = "Important Information";
            ss[68, 1] = "";
            ss[69, 0] = "Please see the next page for the totals for this invoice";
            ss[69, 1] = "";
            ss[70, 0] = "Please see the next page for the totals for this estimate";
            ss[70, 1] = "";
            ss[71, 0] = "CREDIT CARD INFORMATION";
            ss[71, 1] = "";
            ss[72, 0] = "AMOUNT AUTHORIZED";
            ss[72, 1] = "";
            ss[73, 0] = "CARD #";
            ss[73, 1] = "";
            ss[74, 0] = "SECURITY CODE";
            ss[74, 1] = "";
            ss[75, 0] = "EXPIRATION";
            ss[75, 1] = "";
            ss[76, 0] = "NAME ON CARD (HAND WRITTEN)";
            ss[76, 1] = "";
            ss[77, 0] = "SIGNATURE";
            ss[77, 1] = "";
            
// From here on most flags are "" or "0", both of which reach the procedure as 0.
ss[78,0]="Quote No.:";
ss[78,1]="0";
ss[79,0]="Date:";
ss[79,1]="0";
ss[80,0]="Ship Via:";
ss[80,1]="0";
ss[81,0]="P/O No.:";
ss[81,1]="";
ss[82,0]="Terms:";
ss[82,1]="";
ss[83,0]="Quote By:";
ss[83,1]="";
ss[84,0]="Contact:";
ss[84,1]="";

ss[85,0]="PRICE QUOTE";
ss[85,1]="1";
ss[86,0]="Customer Information:";
ss[86,1]="";
ss[87,0]="Notes:";
ss[87,1]="";
ss[88,0]="Retail Ea.";
ss[88,1]="";
ss[89,0]="Your Retail Ea.";
ss[89,1]="";
ss[90,0]="Stock Qty";
ss[90,1]="";
ss[91,0]="Total Retail";
ss[91,1]="";
ss[92,0]="Total Other Charges:";
ss[92,1]="";
ss[93,0]="Total Tax:";
ss[93,1]="";
ss[94,0]="Total Estimate:";
ss[94,1]="";
ss[95,0]="Customer ID:";
ss[95,1]="";
ss[96,0]="INVOICE";
ss[96,1]="1";
ss[97,0]="Bill to:";
ss[97,1]="";
ss[98,0]="Ship to:";
ss[98,1]="";
ss[99,0]="Qty Order";
ss[99,1]="";
ss[100,0]="Qty Ship";
ss[100,1]="";
ss[101,0]="Total Invoice Amount:";
ss[101,1]="";
ss[102,0]="Deposit:";
ss[102,1]="";
ss[103,0]="Total Balance Due:";
ss[103,1]="";
ss[104,0]="Sold By:";
ss[104,1]="";
ss[105,0]="Invoice No.:";
ss[105,1]="";
ss[106,0]="On Backorder";
ss[106,1]="0";
ss[107,0]="PACKING SLIP";
ss[107,1]="1";
ss[108,0]="Credit Card Type:";
ss[108,1]="1";
ss[109,0]="Name on C/C:";
ss[109,1]="1";
ss[110,0]="C/C Num:";
ss[110,1]="1";
ss[111,0]="Expiration:";
ss[111,1]="1";
ss[112,0]="Purchase Order";
ss[112,1]="1";
ss[113,0]="Ship Method:";
ss[113,1]="";
ss[114,0]="Est. Arrival:";
ss[114,1]="";
ss[115,0]="Issued By:";
ss[115,1]="";
ss[116,0]="Part Description";
ss[116,1]="";
ss[117,0]="Price Each";
ss[117,1]="";
ss[118,0]="Total Price";
ss[118,1]="";
ss[119,0]="Parts Total:";
ss[119,1]="";
ss[120,0]="Shipping Total:";
ss[120,1]="";
ss[121,0]="Total:";
ss[121,1]="";
ss[122,0]="Stock";
ss[122,1]="1";
ss[123,0]="W/O No.";
ss[123,1]="1";
ss[124,0]="Vendor:";
ss[124,1]="";
ss[125,0]="Serial:";
ss[125,1]="1";
ss[126,0]="RMA No.:";
ss[126,1]="";
ss[127,0]="Description of Work";
ss[127,1]="";
ss[128,0]="Destination";
ss[128,1]="";
ss[129,0]="Labor Charge";
ss[129,1]="";
ss[130,0]="Parts Charge";
ss[130,1]="";
ss[131,0]="Total Shipping (In, Out, General)";
ss[131,1]="";
ss[132,0]="Total Amount:";
ss[132,1]="";
ss[133,0]="Request for Pricing";
ss[133,1]="1";
// Last row: its index, 134, is one less than the array's first dimension, so no row is left
// unfilled.
ss[134,0]="Ref No.:";
ss[134,1]="";

            // The XML is built before any database work, so a row left null fails here, before the
            // procedure is called.
            s = Arr(ss);

            XC = new SqlCommand();
            // Xml parameter with size -1, holding the sequence of D elements produced by Arr, with
            // no enclosing root element.
            XC.Parameters.Add("@xml_data", SqlDbType.Xml, -1);
            XC.Parameters.Add("@language", SqlDbType.NVarChar, 50);

            XC.Parameters["@xml_data"].Value = s;
            XC.Parameters["@language"].Value = Language;
            // The result of the call is not read, and the method returns nothing to its caller.
            AccessSP.NonQuery(ConnectionString, "TRANSLATE_DEFAULTS", XC);

            XC.Dispose();
            XC = null;
        }

        /// <summary>
        /// Concatenates AddToDefault's element for each row in order. s.Length counts every cell,
        /// so dividing by 2 gives the row count only when the array has two columns: 135 rows x 2 =
        /// 270 cells, giving 135 iterations. An empty array returns an empty string.
        /// </summary>
        private static string Arr(string[,] s)
        {
            string Output = "", s1, s2;
            for (int x = 0; x < s.Length / 2; x++)
            {
                s1 = s[x, 0].ToString();
                s2 = s[x, 1].ToString();
                Output = Output + AddToDefault(s1, s2);
            }
            return (Output);
        }

        #endregion
    } 
}
