/*
 * Holds one internal message with sender, recipient, subject, body and send time, plus a nested
 * record of four numeric extra fields. Both are structs, so assigning a Message also copies its
 * ExtraInfo.
 */
using System;

namespace LanraRel.Records.Messages
{
    public struct Message_ExtraInfo
    {
        public int type;
        public long id;
        public long id2;
        public long what_event;
    }

    public struct Message
    {
        public long ID;
        public string To;
        public string From;
        public string Subject;
        public string Body;
        public DateTime SentOn;
        public bool WasReceived;
        public string WorkOrder_RepairOrder;
        public int Msg_Type;
        public Message_ExtraInfo Msg_ExtraInfo;
    }
}
