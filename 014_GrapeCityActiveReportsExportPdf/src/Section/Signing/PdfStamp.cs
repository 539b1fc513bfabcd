using System.ComponentModel;
using GrapeCity.ActiveReports.Document.Drawing;
using DrawingColor = System.Drawing.Color;

namespace GrapeCity.ActiveReports.Export.Pdf.Section.Signing
{
	/// <summary>
	/// Represents a stamp of the <see cref="PdfSignature"/>.
	/// </summary>
	public sealed class PdfStamp
	{
		/// <summary>
		/// Bounds start empty, and the stamp is placed on the first page, as PageIndex starts at 1.
		/// </summary>
		internal PdfStamp()
		{
			Bounds = System.Drawing.RectangleF.Empty;
			PageIndex = 1;
			CustomText = string.Empty;
			// The default font is 11-point regular Times New Roman; text and image are both
			// aligned right.
			Font = new Font("Times New Roman", 11, FontStyle.Regular);
			TextAlignment = Alignment.Right;
			TextColor = DrawingColor.Black;
			Image = null;
			ImageAlignment = Alignment.Right;
			// Image and text rectangles start empty and are separate from Bounds.
			ImageRectangle = System.Drawing.RectangleF.Empty;
			TextRectangle = System.Drawing.RectangleF.Empty;
		}

		/// <summary>
		/// Gets or sets the bounds of the stamp.
		/// </summary>
		[Browsable(false)]
		public System.Drawing.RectangleF Bounds { get; set; }

		/// <summary>
		/// Gets or sets the page on which the stamp will be displayed.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(1)]
		public int PageIndex { get; set; }

		/// <summary>
		/// Gets or sets the custom text of the stamp. 
		/// </summary>
		[DefaultValue(null)]
		[Browsable(false)]
		public string CustomText { get; set; }

		/// <summary>
		/// Gets or sets the font used to display text of the stamp.
		/// </summary>
		[Browsable(false)]
		public Font Font { get; set; }

		/// <summary>
		/// Gets or sets the alignment of the text in the bounds of stamp.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(Alignment.Right)]
		public Alignment TextAlignment { get; set; }

		/// <summary>
		/// Gets or sets the color of the text. 
		/// </summary>
		[Browsable(false)]
		[DefaultValue(typeof(DrawingColor), nameof(DrawingColor.Black))]
		public DrawingColor TextColor { get; set; }

		/// <summary>
		/// Gets or sets the alignment of the image in the bounds of stamp.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(Alignment.Right)]
		public Alignment ImageAlignment { get; set; }

		/// <summary>
		/// Gets or sets the image of the stamp.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public GrapeCity.ActiveReports.Document.Drawing.Image Image { get; set; }

		/// <summary>
		/// Gets or sets a current rectangle of the image. 
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public System.Drawing.RectangleF ImageRectangle { get; set; }
		
		/// <summary>
		/// Gets or sets a current rectangle of the text.
		/// </summary>
		[Browsable(false)]
		[DefaultValue(null)]
		public System.Drawing.RectangleF TextRectangle { get; set; }

		/// <summary>
		/// Size of the page that holds the stamp; internal, and not set by the constructor.
		/// </summary>
		internal System.Drawing.SizeF ParentPageSize { get; set; }
	}
}
