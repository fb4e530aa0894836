/*
 * Holds one imported customer as plain fields: names, billing and shipping addresses, phones,
 * status flags, currency, aircraft details, OTC terms, payment card data and insert-only switches;
 * a default value has null strings, zero numbers and false flags.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct Customer
    {
        public string CustomerName;
        public string CustomerName2;
        public string Title;
        public bool Show_Name2;
        public string Address;
        public string Address2;
        public string City;
        public string State;
        public string Zip;
        public string Country;
        public bool Use_Country;

        public string Ship_Address;
        public string Ship_Address2;
        public string Ship_City;
        public string Ship_State;
        public string Ship_Zip;
        public string Ship_Country;
        public bool Ship_Use_Country;

        public string Phone_Home;
        public string Phone_Work;
        public string Phone_Cell;
        public string Phone_Fax;
        public string Phone_Pager;
        public string Email;
        public bool Use_Dealer;
        public bool Inactive;
        public bool Taxable;
        public string Currency;
        public bool Currency_Use;
        /// <summary>
        /// Customer_Since is kept as text, not a DateTime.
        /// </summary>
        public string Customer_Since;

        public string County;
        public string Terms;
        public string Notes;
        public string Tax_ID;
        public string Sales_Person;
        public string Currency_Override;

        /// <summary>
        /// Aircraft details sit in the same value, so one customer value carries at most one
        /// aircraft; YearAC is text.
        /// </summary>
        public string NNumber;
        public string Make;
        public string Model;
        public string YearAC;
        public string Serial;
        public string Engine_Type;
        public string Location;
        public string Cust_ID;

        public string OTC_Terms;
        public string Resale;
        /// <summary>
        /// Parts_Percent is paired with the Parts_Discount_OverCost flag, which is false by
        /// default.
        /// </summary>
        public double Parts_Percent;
        public bool Parts_Discount_OverCost;
        public string Account;

        public string CreditCard_Name;
        public string CreditCard_Number;
        public string CreditCard_Expire;
        public string CreditCard_Type;
        public string Default_Payment;


        /// <summary>
        /// Three insert-only switches, for the customer, its aircraft and its OTC data.
        /// </summary>
        public bool Only_Insert;
        public bool Only_Insert_Aircraft;
        public bool Only_Insert_OTC;

    }
}
