/*
 * Reports XML provider failures as a DataException subclass carrying a machine-readable code. The
 * private constructors store the code's name in the exception's Data dictionary, and ErrorCode
 * parses it back into the enum. Extra context, such as the Uri or the offending key, also goes
 * into Data. Internal factory members build each error with a fixed message.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.Serialization;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
    [Serializable]
    public sealed class XmlDataProviderException : DataException
    {
        public enum ErrorCodes
        {
            InvalidKeyInConnectionString = 0,

            ResourceNotFound = 1,

            CommandTextIsEmpty = 2,

            DataSourceIsNotAccessible = 3,

            InvalidXmlDataInConnectionString = 4
        }

        /// <summary>
        /// Parses the stored name back, so "ResourceNotFound" becomes ErrorCodes.ResourceNotFound.
        /// </summary>
        public ErrorCodes ErrorCode => (ErrorCodes) Enum.Parse(typeof(ErrorCodes), Data["ErrorCode"].ToString());

        [EditorBrowsable(EditorBrowsableState.Never)]
        public XmlDataProviderException()
        {
        }

        private XmlDataProviderException(ErrorCodes errorCode, string message)
            : base(message)
        {
            Data["ErrorCode"] = errorCode.ToString();
        }

        private XmlDataProviderException(ErrorCodes errorCode, string message, Exception inner)
            : base(message, inner)
        {
            Data["ErrorCode"] = errorCode.ToString();
        }

        private XmlDataProviderException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }

        /// <summary>
        /// Expression-bodied, so every access builds a new exception.
        /// </summary>
        internal static Exception CommandTextEmptyException =>new XmlDataProviderException(ErrorCodes.CommandTextIsEmpty, "Command text is not specified.");

        /// <summary>
        /// This and the next member return a plain InvalidOperationException rather than this type,
        /// so they carry no ErrorCode.
        /// </summary>
        internal static Exception InvalidNavigatorStateError =>new InvalidOperationException("The desired operation is not supported."); 
        internal static Exception InvalidCommandStateError =>new InvalidOperationException("This option is not implemented."); 

        internal static Exception ResourceNotFoundError(Uri uri)
        {
            return new XmlDataProviderException(ErrorCodes.ResourceNotFound, "Resource not found: " + uri)
            {
                Data = {["Uri"] = uri}
            };
        }

        internal static Exception InvalidKeyError(string key)
        {
            return new XmlDataProviderException(ErrorCodes.InvalidKeyInConnectionString, "Invalid key found in connectionstring " + key)
            {
                Data = {["Key"] = key}
            };
        }

        /// <summary>
        /// Keeps the underlying failure as the inner exception so its details survive.
        /// </summary>
        internal static Exception DataSourceAccessError(Exception exception)
        {
            return new XmlDataProviderException(ErrorCodes.DataSourceIsNotAccessible,
                "Check connectionstring, not able to access datasource", exception);
        }

        /// <summary>
        /// The given detail is appended to a fixed prefix.
        /// </summary>
        internal static Exception InvalidXmlDataError(string message)
        {
            return new XmlDataProviderException(ErrorCodes.InvalidXmlDataInConnectionString, "Invalid xml data in connectionstring " + message);
        }
    }
}
