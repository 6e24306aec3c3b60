/*
 * Serializable implementation of IValidationResult whose constructors chain to set the type, text
 * and subject and create the two lists. The parameterless constructor gives an Error with empty
 * text. InvalidProperties and ID grow as a pair: the five-argument constructor seeds each with one
 * entry, and AddPropertyAndId appends to both, so index i of one matches index i of the other.
 */
using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    [Serializable]
    public class ValidationResult : IValidationResult
    {
        public ValidationResult() : this(ValidationResultType.Error, string.Empty) { }

        /// <summary>
        /// The subject is left null.
        /// </summary>
        public ValidationResult(ValidationResultType messageType, string text) : this(messageType, text, null) { }

        public ValidationResult(ValidationResultType messageType, string text, Object subject)
        {
            MessageType = messageType;
            Text = text;
            Subject = subject;
            InvalidProperties = new List<string>();
            ID = new List<string>();
        }

        /// <summary>
        /// Note the argument order: id comes before subject here, and the property is passed as an
        /// empty string, so InvalidProperties starts with one "" entry.
        /// </summary>
        public ValidationResult(ValidationResultType messageType, string text, string id, Object subject) : this(messageType, text, subject, "", id) { }

        public ValidationResult(ValidationResultType messageType, string text, Object subject, string property, string id)
        {
            MessageType = messageType;
            Text = text;
            Subject = subject;
            // Each list starts with exactly one entry, even when property or id is null.
            InvalidProperties = new List<string> { property };
            ID = new List<string> { id };
        }

        public List<string> ID { get; private set; }

        public List<string> InvalidProperties { get; private set; }

        public ValidationResultType MessageType { get; set; }

        [Translation("Message")]
        public string Text { get; set; }

        public Object Subject { get; set; }

        public void AddPropertyAndId(string property, string aId)
        {
            InvalidProperties.Add(property);
            ID.Add(aId);
        }

        /// <summary>
        /// MessageType and Text are kept; only the subject and the two lists are reset, and the
        /// same list objects are reused.
        /// </summary>
        public void ClearValidationResult()
        {
            Subject = null;
            if (InvalidProperties != null)
                InvalidProperties.Clear();
            if (ID != null)
                ID.Clear();
        }
    }
}
