using System;
using GrapeCity.ActiveReports.Export.Pdf;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Settings
{
	/// <summary>
	/// A file that the page report PDF export embeds in the document.
	/// </summary>
	public sealed class AttachmentInfo
	{
		public string Name { get; set; }
		public string MIMEType { get; set; }
		public DateTime? CreationDate { get; set; }
		public DateTime? ModificationDate { get; set; }
		public Relationship Relationship { get; set; }
		public byte[] Content { get; set; }
		public string Description { get; set; }
	}
}
