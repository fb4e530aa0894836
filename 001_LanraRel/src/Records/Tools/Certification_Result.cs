/*
 * Lists three outcomes; the default, zero value is IsNotCertified.
 */
namespace LanraRel.Records.Tools
{
    public enum Certification_Result
    {
        IsNotCertified,
        IsCertified_DateOK,
        IsCertified_DateNotOK,
    }
}
