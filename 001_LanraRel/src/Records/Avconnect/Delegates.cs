/*
 * Callback shape that passes one status text string to a listener.
 */
namespace LanraRel.Records.Avconnect
{
    public delegate void dlgUpdateStatus(string info);
    
}
