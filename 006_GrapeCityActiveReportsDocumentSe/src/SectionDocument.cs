using System;
using System.IO;
using System.Runtime.Serialization;
using System.Text;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using Page = GrapeCity.ActiveReports.Document.Section.Page;

namespace GrapeCity.ActiveReports.Document
{
	/// <summary>
	/// A paginated document: its pages with what is drawn on them and their bookmarks. It is saved to and
	/// loaded from the library's own document format (RDF, see <see cref="Save(Stream)"/>).
	/// </summary>
	[Serializable]
	public class SectionDocument : DocumentBase<Page>, ISerializable
	{
		/// <summary>
		/// First bytes of a saved document, then the version of the format.
		/// </summary>
		private static readonly byte[] Signature = Encoding.ASCII.GetBytes("RDF-SECTIONDOC");
		private const int FormatVersion = 1;

		private IFontResolver _fontResolver;

		/// <summary>
		/// Creates an empty document.
		/// </summary>
		public SectionDocument()
		{
		}

		/// <summary>
		/// Creates a document from its serialized form, the saved document.
		/// </summary>
		protected SectionDocument(SerializationInfo info, StreamingContext context)
		{
			Load(new MemoryStream((byte[])info.GetValue("Document", typeof(byte[]))));
		}

		/// <inheritdoc/>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			var stream = new MemoryStream();
			Save(stream);
			info.AddValue("Document", stream.ToArray());
		}

		/// <summary>
		/// Gets the pages.
		/// </summary>
		public Pages Pages { get; } = new Pages();

		/// <summary>
		/// Gets the bookmarks of the pages as a tree.
		/// </summary>
		public BookmarksCollection Bookmarks => BookmarksCollection.FromPages(Pages);

		/// <summary>
		/// Gets or sets how the document measures and draws text.
		/// </summary>
		public CompatibilityModes CompatibilityMode { get; set; }

		/// <summary>
		/// Gets or sets the service that lays text out for the pages of the document (GDI+ unless set).
		/// </summary>
		public ITextLayoutService TextLayoutService { get; set; } = Core.Document.Drawing.Gdi.GdiTextLayoutService.Instance;

		/// <summary>
		/// Gets or sets the service that converts the images of the document (GDI+ unless set).
		/// </summary>
		public IImageConverterService ImageConverterService { get; set; } = Core.Document.Drawing.Gdi.GdiImageConverterService.Instance;

		/// <summary>
		/// Gets or sets whether changes of the printer are not passed on to the document.
		/// </summary>
		public bool NoPrinterUpdate { get; set; }

		/// <summary>The printer the document prints on (the default printer).</summary>
		public Printing.Printer Printer { get; } = new Printing.Printer(null);

		/// <summary>
		/// Occurs as the document is printed.
		/// </summary>
		public event EventHandler PrintProgress;

		/// <summary>
		/// Occurs when printing of the document is cancelled.
		/// </summary>
		public event EventHandler PrintAborted;

		/// <summary>Raises <see cref="PrintProgress"/>: a page of the document has printed.</summary>
		internal void OnPrintProgress(EventArgs e) => PrintProgress?.Invoke(this, e);

		/// <summary>Raises <see cref="PrintAborted"/>: the print job was cancelled.</summary>
		internal void OnPrintAborted(EventArgs e) => PrintAborted?.Invoke(this, e);

		/// <summary>
		/// Gets or sets the resolver of the fonts that the document uses; null for the global fonts.
		/// </summary>
		public IFontResolver FontResolver
		{
			get => _fontResolver;
			set
			{
				_fontResolver = value;
				FontResolverChanged?.Invoke();
			}
		}

		/// <summary>
		/// Occurs when <see cref="FontResolver"/> is set.
		/// </summary>
		public event Action FontResolverChanged;

		/// <inheritdoc/>
		public override Page CreatePage() => new Page { TextLayoutService = TextLayoutService };

		/// <inheritdoc/>
		public override void Save(Stream stream, RdfFormat format, SaveOptions options) => Save(stream);

		/// <summary>
		/// Writes the document to the stream. The format: the signature and version; the name and compatibility
		/// mode; then each page with its size, orientation, margins, bookmarks, fonts and drawing items.
		/// </summary>
		public void Save(Stream stream)
		{
			var writer = new BinaryWriter(stream, Encoding.UTF8, true);
			writer.Write(Signature);
			writer.Write(FormatVersion);
			CanvasItem.WriteString(writer, Name);
			writer.Write((int)CompatibilityMode);
			writer.Write(Pages.Count);
			foreach (var page in Pages)
			{
				writer.Write(page.Width);
				writer.Write(page.Height);
				writer.Write((int)page.Orientation);
				writer.Write(page.Margins.Left);
				writer.Write(page.Margins.Top);
				writer.Write(page.Margins.Right);
				writer.Write(page.Margins.Bottom);
				writer.Write(page.Bookmarks.Count);
				foreach (var bookmark in page.Bookmarks)
				{
					CanvasItem.WriteString(writer, bookmark.Label);
					writer.Write(bookmark.Top);
				}
				writer.Write(page.Fonts.Count);
				foreach (var font in page.Fonts)
				{
					CanvasItem.WriteString(writer, font.Name);
					writer.Write(font.Size);
					writer.Write((int)font.Style);
				}
				writer.Write(page.CanvasItems.Count);
				foreach (var item in page.CanvasItems)
					CanvasItem.WriteItem(writer, item);
			}
			writer.Flush();
		}

		/// <summary>
		/// Reads a document written by <see cref="Save(Stream)"/> from the stream's current position; its pages
		/// replace the pages of this document.
		/// </summary>
		/// <exception cref="InvalidDataException">The stream does not hold a document of this format.</exception>
		public void Load(Stream stream)
		{
			var reader = new BinaryReader(stream, Encoding.UTF8, true);
			var signature = reader.ReadBytes(Signature.Length);
			if (!StructuralEquals(signature, Signature) || reader.ReadInt32() != FormatVersion)
				throw new InvalidDataException("The stream does not hold a section document.");
			Name = CanvasItem.ReadString(reader);
			CompatibilityMode = (CompatibilityModes)reader.ReadInt32();
			Pages.Clear();
			for (int p = 0, pageCount = reader.ReadInt32(); p < pageCount; p++)
			{
				var page = CreatePage();
				page.Width = reader.ReadSingle();
				page.Height = reader.ReadSingle();
				page.Orientation = (PageOrientation)reader.ReadInt32();
				page.Margins.Left = reader.ReadSingle();
				page.Margins.Top = reader.ReadSingle();
				page.Margins.Right = reader.ReadSingle();
				page.Margins.Bottom = reader.ReadSingle();
				for (int i = 0, n = reader.ReadInt32(); i < n; i++)
					page.AddBookmark(CanvasItem.ReadString(reader), reader.ReadSingle());
				for (int i = 0, n = reader.ReadInt32(); i < n; i++)
					page.Fonts.Add(new Drawing.Font(CanvasItem.ReadString(reader), reader.ReadSingle(), (Drawing.FontStyle)reader.ReadInt32()));
				for (int i = 0, n = reader.ReadInt32(); i < n; i++)
					page.CanvasItems.Add(CanvasItem.ReadItem(reader));
				Pages.Add(page);
			}
		}

		private static bool StructuralEquals(byte[] a, byte[] b)
		{
			if (a.Length != b.Length) return false;
			for (var i = 0; i < a.Length; i++)
				if (a[i] != b[i]) return false;
			return true;
		}
	}
}
