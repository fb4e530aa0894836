/*
 * Holds a meter check result for two meters, M1 and M2, each with an error flag, message,
 * beginning reading and error kind.
 */
namespace LanraRel.Records.Fuel
{
    public enum ValidateMeter_ErrorType {UseLastMeterQuestion,Cancel,NotSet }

    public struct strctValidateMeter
    {
        public bool M1_IsError;
        public string M1_Error_Message;
        public double M1_Begin;

        public ValidateMeter_ErrorType M1_ErrorType;

        public bool M2_IsError;
        public string M2_Error_Message;
        public double M2_Begin;
        public ValidateMeter_ErrorType M2_ErrorType;

    }
}
