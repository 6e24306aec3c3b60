using System;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Standard
{
    /// <summary>
    /// <see cref="LogMessage"/> stores both message, type and the subject related ti the message.
    /// </summary>
    public class LogMessage
    {
        /// <summary>
        /// Subject is excluded from XML serialization, so only the type and the message survive a
        /// write and read back. A restored message has a null subject.
        /// </summary>
        private object subject;
        /// <summary>
        /// These are the defaults for the parameterless constructor, which XmlSerializer needs: an
        /// empty message of type Info.
        /// </summary>
        private String message = "";
        private LogMessageType messageType = LogMessageType.Info;

        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessage"/> class.
        /// </summary>
        public LogMessage()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LogMessage"/> class.
        /// </summary>
        /// <param name="messageType">
        /// Type of the message.
        /// </param>
        /// <param name="subject">
        /// The subject of the message.
        /// </param>
        /// <param name="message">
        /// The message content.
        /// </param>
        public LogMessage(LogMessageType messageType, object subject, String message)
        {
            MessageType = messageType;
            Subject = subject;
            Message = message;
        }

        /// <summary>
        /// Gets/sets type of the message.
        /// </summary>
        /// <value>Type of the message.</value>
        [XmlAttribute]
        public LogMessageType MessageType
        {
            get
            {
                return messageType;
            }
            set
            {
                messageType = value;
            }
        }

        /// <summary>
        /// Gets/sets subject of this message.
        /// </summary>
        /// <value>The subject of the message.</value>
        [XmlIgnore]
        public object Subject
        {
            get
            {
                return subject;
            }
            set
            {
                subject = value;
            }
        }

        /// <summary>
        /// Gets/sets the message.
        /// </summary>
        /// <value>The message.</value>
        [XmlAttribute]
        public String Message
        {
            get
            {
                return message;
            }
            set
            {
                message = value;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        /// <filterpriority>2</filterpriority>
        public override string ToString()
        {
            // The message is returned as is, so after Message is set to null this returns null
            // rather than an empty string.
            return Message;
        }
    }
}
