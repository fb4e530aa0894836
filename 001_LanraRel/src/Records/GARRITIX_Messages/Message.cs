/*
 * Holds one message: a numeric ID and its text.
 */
namespace LanraRel.Records.GARRITIX_Messages
{
    public struct Message
    {
        public int MessageID;
        public string Text;
        
    }
}
