using System;
using System.IO;
using GrapeCity.ActiveReports.Core.Document.Drawing.Gc;
using GrapeCity.ActiveReports.Document;

namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// Base of the paginated documents: a name, the pages it creates, and saving to the document format.
	/// </summary>
	public abstract class DocumentBase<TPage> : IDisposable where TPage : Page
	{
		/// <summary>
		/// Serializes the work on metafiles, which GDI+ does not allow from several threads at once.
		/// </summary>
		public static readonly object MetafileLockObject = new object();

		/// <summary>
		/// Gets or sets the document name.
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets whether the document is still being generated.
		/// </summary>
		public bool InProgress { get; set; }

		/// <summary>
		/// Gets or sets the printer settings kept with the document (opaque bytes).
		/// </summary>
		public byte[] PrinterSettings { get; set; }

		/// <summary>
		/// Gets the line breaking rules that text of the document is laid out with.
		/// </summary>
		public LineBreakingAlgorithm LineBreaking { get; private set; }

		/// <summary>
		/// Sets the line breaking rules that text of the document is laid out with.
		/// </summary>
		public void SetLineBreaking(LineBreakingAlgorithm lineBreaking) => LineBreaking = lineBreaking;

		/// <summary>
		/// Creates a new page for the document; the caller adds it to the pages when it is done.
		/// </summary>
		public abstract TPage CreatePage();

		/// <summary>
		/// Writes the document to the stream in the given format.
		/// </summary>
		public abstract void Save(Stream stream, RdfFormat format, SaveOptions options);

		/// <inheritdoc/>
		public virtual void Dispose()
		{
		}
	}
}
