using System;
using System.Runtime.Serialization;

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// Represents an error that occurred while exporting.
	/// </summary>
	[Serializable]
	public class PdfExportException : System.ApplicationException
	{
		/// <summary>
		/// Initializes a new instance of the PdfExportException class with its message string 
		/// set to the empty string (""), its HRESULT set to COR_E_APPLICATION, and its inner exception as a null reference (Nothing in Visual Basic).
		/// </summary>
		public PdfExportException()
			: base()
		{
		}
		/// <summary>
		/// Initializes a new instance of the PdfExportException class with a specified error message.
		/// </summary>
		/// <param name="message">The message that describes the error. </param>
		public PdfExportException(string message)
			: base(message)
		{
		}
		/// <summary>
		/// Initializes a new instance of the PdfExportException class with a specified error message and a reference to the inner exception that is the cause of this exception.
		/// </summary>
		/// <param name="message">The message that describes the error. </param>
		/// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference (Nothing in Visual Basic), the current exception is raised in a catch block that handles the inner exception.</param>
		public PdfExportException(string message, Exception innerException)
			: base(message, innerException)
		{
		}
		/// <summary>
		/// Initializes a new instance of the PdfExportException class with serialized data.
		/// </summary>
		/// <param name="info">The SerializationInfo that holds the serialized object data about the exception being thrown. </param>
		/// <param name="context">The StreamingContext that contains contextual information about the source or destination.</param>
		protected PdfExportException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
		}
	}
}
