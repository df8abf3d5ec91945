/*
 * Base exception for the library, built so that wrapping another exception keeps that exception's
 * stack trace as text and so that stack trace and message survive serialization. The wrapping
 * constructor captures the inner trace into innerStackTrace, StackTrace appends it below this
 * exception's own trace, and GetObjectData stores the combined trace and message under
 * type-specific keys that the deserialization constructor reads back. The params overload formats
 * its message with string.Format.
 */
using System;
using System.Text;

using System.Runtime.Serialization;

namespace Furious
{
    [Serializable]
    public class FuriousException : Exception, ISerializable
    {
        /// <summary>
        /// Set only by the wrapping constructor; StackTrace appends it beneath a line of 100 '='
        /// characters.
        /// </summary>
        private readonly string innerStackTrace;

        /// <summary>
        /// The wrapped exception becomes text, not InnerException, because this chains to the
        /// message-only constructor. Its message is taken from one level deeper when possible:
        /// wrapping A whose InnerException B has message "x" gives "x", while a null B or an empty
        /// message gives A.Message. A null argument throws NullReferenceException.
        /// </summary>
        public FuriousException(Exception innerException)
            : this(innerException.InnerException == null || 
                    string.IsNullOrEmpty(innerException.InnerException.Message) ? 
                    innerException.Message : innerException.InnerException.Message)
        {
            // With a nested inner exception, both the wrapped exception's and its inner
            // exception's type and trace are captured, separated by an '=' line; otherwise only
            // the wrapped exception's.
            this.innerStackTrace = (innerException.InnerException != null) ?
                                    string.Format("{0}:\r\n{1}\r\n{2}\r\n{3}:\r\n{4}",
                                                    innerException.GetType(), innerException.StackTrace,
                                                    string.Empty.PadLeft(100, '='),
                                                    innerException.InnerException.GetType(), innerException.InnerException.StackTrace)
                                    :
                                        string.Format("{0}:\r\n{1}", innerException.GetType(), innerException.StackTrace);
        }
        
        public FuriousException()
        {
        }

        public FuriousException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// This field and the next are filled only by the deserialization constructor and stay
        /// empty otherwise, so Message and StackTrace fall back to base values.
        /// </summary>
        private readonly string message = string.Empty;
        private readonly string stackTrace = string.Empty;

        public override string StackTrace
        {
            get
            {
                // A deserialized trace is returned as stored, because GetObjectData already wrote
                // the combined form.
                if (!string.IsNullOrEmpty(this.stackTrace))
                    return this.stackTrace;

                if (string.IsNullOrEmpty(this.innerStackTrace))
                    return base.StackTrace;

                return string.Format("{0}\r\n{1}\r\n{2}",
                                     base.StackTrace,
                                     string.Empty.PadLeft(100, '='),
                                     this.innerStackTrace);
            }
        }

        public override string Message
        {
            get
            {
                if (!string.IsNullOrEmpty(this.message))
                    return this.message;
                return base.Message;
            }
        }

        public FuriousException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public FuriousException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            // The key is the runtime type's full name plus a suffix, for example
            // Furious.Authorize.InvalidLicenseExceptionStackTrace, matching what GetObjectData
            // wrote for the same type; a stream without these entries makes GetString throw.
            this.stackTrace = info.GetString(this.GetType() + "StackTrace");
            this.message = info.GetString(this.GetType() + "Message");
        }


        /// <summary>
        /// A message with no placeholders passes through string.Format unchanged, but a stray brace
        /// throws FormatException.
        /// </summary>
        public FuriousException(string message, params object[] paramList)
            : this(string.Format(message, paramList))
        {
        }


        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);

            // Stores the overridden StackTrace, that is the combined own-plus-inner text, so the
            // inner trace is preserved across the round trip.
            info.AddValue(this.GetType() + "StackTrace", string.IsNullOrEmpty(this.StackTrace) ? string.Empty : this.StackTrace);
            info.AddValue(this.GetType() + "Message", string.IsNullOrEmpty(this.Message) ? string.Empty : this.Message);
        }

    }
}
