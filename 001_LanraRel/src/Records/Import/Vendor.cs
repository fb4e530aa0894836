/*
 * Holds one imported vendor: name and contact, billing and shipping addresses interleaved field by
 * field, phones, terms, class, account, notes, currency, website, and flags.
 */
using System.Web;

using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace LanraRel.Records.Import
{
    public struct Vendor
    {
        public string VendorName;
        public string Contact;
        public string Address;
        public string Address2;
        public string Ship_Address;
        public string Ship_Address2;
        public string City;
        public string Ship_City;
        public string State;
        public string Ship_State;
        public string Zip;
        public string Ship_Zip;
        public string Country;
        public string Ship_Country;
        public string Phone;
        public string Phone_Alt;
        public string Phone_Alt2;
        public string Fax;
        public string Email;
        public string Terms;
        public string Class;
        public string Account;
        public string Notes;
        public string Currency;
        public string Website;
        public string Website_notes;
        /// <summary>
        /// Flags for OSR, a separate address, showing the country and using the currency; all
        /// default to false.
        /// </summary>
        public bool OSR;
        public bool Has_Separate_Address;
        public bool Show_Country;
        public bool Currency_Use;

        /// <summary>
        /// Tool certification and approval flags.
        /// </summary>
        public bool Does_Tool_Certs;
        public bool Is_Approved;

        public bool Only_Insert;
    }
}
