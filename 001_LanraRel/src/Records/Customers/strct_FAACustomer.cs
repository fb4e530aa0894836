/*
 * Owner name and address plus aircraft registration, serial, year, make and model, all as strings,
 * so the year stays text.
 */
namespace LanraRel.Records.Customers
{
    public struct strct_FAACustomer
    {
        public string Name;
        public string Address;
        public string Address2;
        public string City;
        public string State;
        public string Zip;
        public string Country;
        public string RegistrationNumber;
        public string Serial;
        public string AC_Year;
        public string AC_Make;
        public string AC_Model;
    }
}
