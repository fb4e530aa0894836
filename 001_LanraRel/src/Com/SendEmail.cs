/*
 * Sends a generic email by passing all five arguments to a GARRITIX_Common.Common instance and
 * returning its result; any failure is rethrown as an ApplicationException built from the caught
 * exception's message and inner exception.
 */
using System;

namespace LanraRel.Com
{
    public class SendEmail
    {
        public SendEmail()
        { }

        public static bool SendMessage(string To, string FromName, string FromEmail, string Subject, string Body)
        {
            bool bRes=true;
            try
            {
                LanraRel.GARRITIX_Common.Common comm = new GARRITIX_Common.Common();
                bRes = comm.SendGeneric_Message(To, FromName, FromEmail, Subject, Body);
                comm.Dispose();
                comm = null;
            }
            catch (Exception e)
            {
                bRes = false;
                throw new ApplicationException(e.Message, e.InnerException);
            }
            return bRes;
        }

    }

}
