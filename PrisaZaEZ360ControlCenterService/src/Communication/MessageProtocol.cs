/*
 * Defines the message envelopes passed between the DC, controllers and services. MessageProtocol
 * is a flat public form with mostly non-nullable numeric IDs. The internal MessageProtocolV2
 * groups sender and recipient into MessageProtocolUser records whose IDs are all nullable. Both
 * carry the body as a plain object, so its shape depends on the subject and message type.
 */
using System;
using PrisaZa.EZ360ControlCenterService.DataModel.Controller;

namespace PrisaZa.EZ360ControlCenterService.DataModel.Communication
{
    public enum MessageType
    {
        Regular,
        Control,
        DCNode,
        Video,
        Install
    };

    /// <summary>
    /// The enum is spelled MessageReceipient, and the properties that use it each spell the name
    /// their own way, so a rename must follow every one.
    /// </summary>
    public enum MessageReceipient
    {
        DC,
        Controller,
        Service,
        DCService,
        DCStatus,
        Video,
        DCNode,
        Status
    };

    internal class MessageProtocolUser
    {
        public Nullable<Int64> SystemID { get; set; }
        public Nullable<Int64> LocationID { get; set; }
        public Nullable<Int64> ControllerID { get; set; }
        public Nullable<Int64> ServiceVersionID { get; set; }
        public Nullable<Int64> ServiceSuffixID { get; set; }
        public Nullable<Int64> ServiceID { get; set; }
        public Nullable<Guid> ConnectionID { get; set; }
        public MessageReceipient MessageRecipient { get; set; }

    }

    internal class MessageProtocolV2
    {
        public Guid RequestGuid { get; set; }
        public MessageProtocolUser Sender { get; set; }
        public MessageProtocolUser Recipient { get; set; }
        public MessageType MessageType { get; set; }
        public string Subject { get; set; }
        public object Body { get; set; }
    }

    public class SenderInfo
    {
        public Nullable<long> SenderServiceID { get; set; }
        /// <summary>
        /// Despite the ID in its name, this holds an enum value, not a number.
        /// </summary>
        public MessageReceipient SenderRecipientID { get; set; }
    }

    public class MessageProtocol
    {

        public Int64 RequestID { get; set; }
        public Guid RequestGUID { get; set; }

        public Guid RequestConnectionID { get; set; }
        public Int64 UserID { get; set; }
        public Int64 SystemID { get; set; }
        public Int64 LocationID { get; set; }
        public Int64 ControllerID { get; set; }
        public Int64 ServiceVersionID { get; set; }
        /// <summary>
        /// Only the suffix and service IDs here may be null; the other IDs read 0 when unset.
        /// </summary>
        public Nullable<Int64> ServiceSuffixID { get; set; }
        public Nullable<Int64> ServiceID { get; set; }
        public Int64 ApplicationID { get; set; }
        public string MessageSubject { get; set; }
        public MessageReceipient MessageReciepient { get; set; }
        public MessageType MessageType { get; set; }
        public object MessageBody { get; set; }
    }
}
