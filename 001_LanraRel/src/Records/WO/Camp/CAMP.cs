/*
 * Holds the result of a request: an error message and flag, and which of the two retrieval kinds
 * ran. ListWorkOrders is the default kind.
 */
namespace LanraRel.Records.WO.Camp
{
    public enum CAMP_Enum
    {
        ListWorkOrders,
        GetWorkOrder,
    }

    public struct CAMP_Results
    {
        public string ErrorMessage;
        public bool WasError;
        public CAMP_Enum retrieveType;
        public System.Data.DataSet ds;
    }
}
