using System;
using System.Runtime.Serialization;


namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
    /// <summary>
    /// Represents the exception that is thrown when error occurs while digitally signs the object
    /// </summary>
	[Serializable]
	public class PdfSigningException : ApplicationException
	{
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSigningException"/> class.
        /// </summary>
		public PdfSigningException()
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSigningException"/> class
        /// with a specified error message
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
		public PdfSigningException( string message ) : base( message )
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSigningException"/> class
        /// with a specified error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        /// <param name="innerException">The exception that is the cause of the current exception.</param>
        public PdfSigningException( string message, Exception innerException ) : base( message, innerException )
		{
		}

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfSigningException"/> class
        /// with serialized data.
        /// <exception cref="System.ArgumentNullException">
        /// The <paramref name="info"/> parameter is null.
        /// </exception>
		/// <exception cref="System.Runtime.Serialization.SerializationException">
		/// The class name is null or <see cref="P:System.Exception.HResult"/> is zero (0).
		/// </exception>
        /// </summary> 
        /// <param name="context">The source and destination of the exception.</param>
        /// <param name="info">The object that holds the serialized object data.</param>
		protected PdfSigningException( SerializationInfo info, StreamingContext context ) : base( info, context )
		{
		}
	}
}
