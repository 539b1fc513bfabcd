using System;
using System.Drawing;
using System.IO;
using System.Linq;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// Kind of a drawing item of a page.
	/// </summary>
	public enum CanvasType : byte
	{
		StartOfPage,
		EndOfPage,
		Control,
		BackColor,
		ForeColor,
		SelectFont,
		PenWidth,
		PenStyle,
		TextLeft,
		TextCenter,
		TextRight,
		TextJustify,
		TextDistributed,
		TextAngle,
		VerticalTextAlignment,
		WrapMode,
		CharacterSpacing,
		LineSpacing,
		RightToLeft,
		VerticalText,
		TextRenderHint,
		BackStyle,
		NewBackGround,
		IntersectClip,
		PopClip,
		DrawText,
		DrawLine,
		DrawDoubleLine,
		DrawRect,
		FillRect,
		DrawRoundRect,
		DrawRoundRectDoubleLine,
		DrawEllipse,
		DrawEllipseDoubleLine,
		DrawImage,
		DrawSvg,
		InputText,
		InputCheckBox,
		SectionInfoBegin,
		SectionInfoEnd
	}

	/// <summary>
	/// An item that is drawn in a rectangle of the page.
	/// </summary>
	public interface IBordered
	{
		/// <summary>
		/// Gets the bounds in inches.
		/// </summary>
		RectangleF Bounds { get; }
	}

	/// <summary>
	/// A drawing item of a page. Items that carry no data (such as the end of the page or a pop of the clip)
	/// are of this class; the others derive from it. Each item writes and reads its data in the document format.
	/// </summary>
	public class CanvasItem
	{
		/// <summary>
		/// Creates an item of the kind.
		/// </summary>
		public CanvasItem(CanvasType type)
		{
			Type = type;
		}

		/// <summary>
		/// Gets the kind of the item.
		/// </summary>
		public CanvasType Type { get; }

		/// <summary>
		/// Writes the data of the item.
		/// </summary>
		protected internal virtual void Write(BinaryWriter writer)
		{
		}

		/// <summary>
		/// Reads the data of the item.
		/// </summary>
		protected internal virtual void Read(BinaryReader reader)
		{
		}

		/// <summary>
		/// Writes the kind and the data of the item.
		/// </summary>
		internal static void WriteItem(BinaryWriter writer, CanvasItem item)
		{
			writer.Write((byte)item.Type);
			item.Write(writer);
		}

		/// <summary>
		/// Reads an item written by <see cref="WriteItem"/>.
		/// </summary>
		internal static CanvasItem ReadItem(BinaryReader reader)
		{
			var type = (CanvasType)reader.ReadByte();
			var item = Create(type);
			item.Read(reader);
			return item;
		}

		private static CanvasItem Create(CanvasType type)
		{
			switch (type)
			{
				case CanvasType.Control: return new ControlInfo();
				case CanvasType.BackColor: return new BackColor();
				case CanvasType.ForeColor: return new ForeColor();
				case CanvasType.SelectFont: return new SelectFont();
				case CanvasType.PenWidth: return new PenWidth();
				case CanvasType.TextAngle: return new TextAngle();
				case CanvasType.PenStyle:
				case CanvasType.VerticalTextAlignment:
				case CanvasType.WrapMode:
				case CanvasType.CharacterSpacing:
				case CanvasType.LineSpacing:
				case CanvasType.RightToLeft:
				case CanvasType.VerticalText:
				case CanvasType.TextRenderHint:
					return new SettingItem(type, 0);
				case CanvasType.IntersectClip: return new IntersectClip();
				case CanvasType.DrawText: return new DrawText2();
				case CanvasType.DrawLine:
				case CanvasType.DrawDoubleLine:
				case CanvasType.DrawRect:
				case CanvasType.FillRect:
				case CanvasType.DrawEllipse:
				case CanvasType.DrawEllipseDoubleLine:
				case CanvasType.DrawRoundRect:
				case CanvasType.DrawRoundRectDoubleLine:
					return new ShapeItem(type, RectangleF.Empty);
				case CanvasType.DrawImage: return new ResourcedCanvasItem();
				case CanvasType.DrawSvg: return new SVG();
				case CanvasType.InputText:
				case CanvasType.InputCheckBox:
					return new InputFieldItem(type);
				case CanvasType.SectionInfoBegin: return new SectionInfo();
				default: return new CanvasItem(type);
			}
		}

		internal static void WriteRect(BinaryWriter w, RectangleF r)
		{
			w.Write(r.X); w.Write(r.Y); w.Write(r.Width); w.Write(r.Height);
		}

		internal static RectangleF ReadRect(BinaryReader r) => new RectangleF(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());

		internal static void WriteString(BinaryWriter w, string s)
		{
			w.Write(s != null);
			if (s != null) w.Write(s);
		}

		internal static string ReadString(BinaryReader r) => r.ReadBoolean() ? r.ReadString() : null;
	}

	/// <summary>
	/// Marks the area that a report control was drawn in.
	/// </summary>
	public sealed class ControlInfo : CanvasItem, IBordered
	{
		internal ControlInfo() : base(CanvasType.Control) { }

		internal ControlInfo(ControlType controlType, RectangleF bounds) : this()
		{
			ControlType = controlType;
			Bounds = bounds;
		}

		public ControlType ControlType { get; private set; }
		public RectangleF Bounds { get; private set; }

		protected internal override void Write(BinaryWriter writer)
		{
			writer.Write((int)ControlType);
			WriteRect(writer, Bounds);
		}

		protected internal override void Read(BinaryReader reader)
		{
			ControlType = (ControlType)reader.ReadInt32();
			Bounds = ReadRect(reader);
		}
	}

	/// <summary>
	/// Sets the colour that shapes are filled with.
	/// </summary>
	public sealed class BackColor : CanvasItem
	{
		internal BackColor() : base(CanvasType.BackColor) { }
		internal BackColor(Color color) : this() { Color = color; }

		public Color Color { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(Color.ToArgb());
		protected internal override void Read(BinaryReader reader) => Color = Color.FromArgb(reader.ReadInt32());
	}

	/// <summary>
	/// Sets the colour that text and lines are drawn with.
	/// </summary>
	public sealed class ForeColor : CanvasItem
	{
		internal ForeColor() : base(CanvasType.ForeColor) { }
		internal ForeColor(Color color) : this() { Color = color; }

		public Color Color { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(Color.ToArgb());
		protected internal override void Read(BinaryReader reader) => Color = Color.FromArgb(reader.ReadInt32());
	}

	/// <summary>
	/// Selects the font of the page's <see cref="Core.Document.Page.Fonts"/> that text is drawn with.
	/// </summary>
	public sealed class SelectFont : CanvasItem
	{
		internal SelectFont() : base(CanvasType.SelectFont) { }
		internal SelectFont(int fontIndex) : this() { FontIndex = fontIndex; }

		public int FontIndex { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(FontIndex);
		protected internal override void Read(BinaryReader reader) => FontIndex = reader.ReadInt32();
	}

	/// <summary>
	/// Sets the width of the pen, in units of 1/144 inch (half points).
	/// </summary>
	public sealed class PenWidth : CanvasItem
	{
		internal PenWidth() : base(CanvasType.PenWidth) { }
		internal PenWidth(short thickness) : this() { PenThickness = thickness; }

		public short PenThickness { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(PenThickness);
		protected internal override void Read(BinaryReader reader) => PenThickness = reader.ReadInt16();
	}

	/// <summary>
	/// Sets the angle of text, in tenths of a degree.
	/// </summary>
	public sealed class TextAngle : CanvasItem
	{
		internal TextAngle() : base(CanvasType.TextAngle) { }
		internal TextAngle(int angle) : this() { Angle = angle; }

		public int Angle { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(Angle);
		protected internal override void Read(BinaryReader reader) => Angle = reader.ReadInt32();
	}

	/// <summary>
	/// Sets one more setting of drawing (pen style, text layout settings), its value held as a number.
	/// </summary>
	public sealed class SettingItem : CanvasItem
	{
		internal SettingItem(CanvasType type, float value) : base(type) { Value = value; }

		public float Value { get; private set; }

		protected internal override void Write(BinaryWriter writer) => writer.Write(Value);
		protected internal override void Read(BinaryReader reader) => Value = reader.ReadSingle();
	}

	/// <summary>
	/// Narrows the clip to a rectangle, until the matching PopClip.
	/// </summary>
	public sealed class IntersectClip : CanvasItem
	{
		internal IntersectClip() : base(CanvasType.IntersectClip) { }
		internal IntersectClip(RectangleF rectangle) : this() { Rectangle = rectangle; }

		public RectangleF Rectangle { get; private set; }

		protected internal override void Write(BinaryWriter writer) => WriteRect(writer, Rectangle);
		protected internal override void Read(BinaryReader reader) => Rectangle = ReadRect(reader);
	}

	/// <summary>
	/// Text drawn in a rectangle, with the current font, colour and text settings.
	/// </summary>
	public sealed class DrawText2 : CanvasItem, IBordered
	{
		internal DrawText2() : base(CanvasType.DrawText) { }
		internal DrawText2(string[] lines, RectangleF bounds) : this()
		{
			Lines = lines;
			Bounds = bounds;
		}

		/// <summary>
		/// Gets the lines of the text.
		/// </summary>
		public string[] Lines { get; private set; }

		/// <summary>
		/// Gets the text, its lines joined by line feeds.
		/// </summary>
		public string Text => string.Join("\n", Lines);

		public RectangleF Bounds { get; private set; }

		protected internal override void Write(BinaryWriter writer)
		{
			WriteRect(writer, Bounds);
			writer.Write(Lines.Length);
			foreach (var line in Lines) WriteString(writer, line);
		}

		protected internal override void Read(BinaryReader reader)
		{
			Bounds = ReadRect(reader);
			Lines = new string[reader.ReadInt32()];
			for (var i = 0; i < Lines.Length; i++) Lines[i] = ReadString(reader);
		}
	}

	/// <summary>
	/// A line, rectangle, ellipse or rounded rectangle drawn with the current pen (a fill with the back colour).
	/// A line goes from the bounds' location to its location plus its size.
	/// </summary>
	public sealed class ShapeItem : CanvasItem, IBordered
	{
		internal ShapeItem(CanvasType type, RectangleF bounds, params float[] radii) : base(type)
		{
			Bounds = bounds;
			Radii = radii;
		}

		public RectangleF Bounds { get; private set; }

		/// <summary>
		/// Gets the corner radii of a rounded rectangle (top left, top right, bottom left, bottom right), else none.
		/// </summary>
		public float[] Radii { get; private set; }

		protected internal override void Write(BinaryWriter writer)
		{
			WriteRect(writer, Bounds);
			writer.Write((byte)Radii.Length);
			foreach (var r in Radii) writer.Write(r);
		}

		protected internal override void Read(BinaryReader reader)
		{
			Bounds = ReadRect(reader);
			Radii = new float[reader.ReadByte()];
			for (var i = 0; i < Radii.Length; i++) Radii[i] = reader.ReadSingle();
		}
	}

	/// <summary>
	/// An image drawn in a rectangle, with the link it leads to.
	/// </summary>
	public sealed class ResourcedCanvasItem : CanvasItem, IBordered
	{
		internal ResourcedCanvasItem() : base(CanvasType.DrawImage) { }
		internal ResourcedCanvasItem(Drawing.Image image, RectangleF bounds, string hyperlink) : this()
		{
			Image = image;
			Bounds = bounds;
			Hyperlink = hyperlink;
		}

		public Drawing.Image Image { get; private set; }
		public RectangleF Bounds { get; private set; }
		public string Hyperlink { get; private set; }

		/// <summary>
		/// Gives the image's bytes in one of the allowed formats: as they are when the image is in one of them,
		/// else re-encoded through GDI+ in the first allowed format it can write; no stream when it can do neither.
		/// </summary>
		public Core.Document.ImageData ConvertImageData(Drawing.Imaging.ImageFormat[] allowedFormats, bool fixRotation)
		{
			if (Array.IndexOf(allowedFormats, Image.RawFormat) >= 0)
				return new Core.Document.ImageData(new MemoryStream(Image.Data), Image.RawFormat);
			try
			{
				using (var gdi = System.Drawing.Image.FromStream(new MemoryStream(Image.Data)))
				{
					foreach (var format in allowedFormats)
					{
						var encoder = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders().FirstOrDefault(e => e.FormatID == format.Guid);
						if (encoder == null)
							continue;
						var converted = new MemoryStream();
						gdi.Save(converted, encoder, null);
						converted.Position = 0;
						return new Core.Document.ImageData(converted, format);
					}
				}
			}
			catch (ArgumentException)
			{
				// GDI+ does not decode the image (an SVG, say).
			}
			return new Core.Document.ImageData(null, Image.RawFormat);
		}

		protected internal override void Write(BinaryWriter writer)
		{
			WriteRect(writer, Bounds);
			WriteString(writer, Hyperlink);
			writer.Write(Image.Data.Length);
			writer.Write(Image.Data);
		}

		protected internal override void Read(BinaryReader reader)
		{
			Bounds = ReadRect(reader);
			Hyperlink = ReadString(reader);
			Image = Drawing.Image.FromStream(new MemoryStream(reader.ReadBytes(reader.ReadInt32())));
		}
	}

	/// <summary>
	/// An SVG picture drawn in a rectangle.
	/// </summary>
	public sealed class SVG : CanvasItem, IBordered
	{
		internal SVG() : base(CanvasType.DrawSvg) { }
		internal SVG(RectangleF bounds, string svgData) : this()
		{
			Bounds = bounds;
			SvgData = svgData;
		}

		public RectangleF Bounds { get; private set; }
		public string SvgData { get; private set; }

		protected internal override void Write(BinaryWriter writer)
		{
			WriteRect(writer, Bounds);
			WriteString(writer, SvgData);
		}

		protected internal override void Read(BinaryReader reader)
		{
			Bounds = ReadRect(reader);
			SvgData = ReadString(reader);
		}
	}

	/// <summary>
	/// A fillable form field: a text field (its lines) or a check box (checked or not).
	/// </summary>
	public sealed class InputFieldItem : CanvasItem, IBordered
	{
		internal InputFieldItem(CanvasType type) : base(type) { }

		public RectangleF Bounds { get; internal set; }
		public string FieldName { get; internal set; }
		public bool ReadOnly { get; internal set; }
		public bool Required { get; internal set; }
		public InputBorderStyle BorderStyle { get; internal set; }
		public float BorderWidth { get; internal set; }
		public Color BorderColor { get; internal set; }
		/// <summary>
		/// Gets the lines of a text field.
		/// </summary>
		public string[] Lines { get; internal set; } = new string[0];
		/// <summary>
		/// Gets whether a check box is checked.
		/// </summary>
		public bool Checked { get; internal set; }

		protected internal override void Write(BinaryWriter writer)
		{
			WriteRect(writer, Bounds);
			WriteString(writer, FieldName);
			writer.Write(ReadOnly); writer.Write(Required);
			writer.Write((int)BorderStyle); writer.Write(BorderWidth); writer.Write(BorderColor.ToArgb());
			writer.Write(Checked);
			writer.Write(Lines.Length);
			foreach (var line in Lines) WriteString(writer, line);
		}

		protected internal override void Read(BinaryReader reader)
		{
			Bounds = ReadRect(reader);
			FieldName = ReadString(reader);
			ReadOnly = reader.ReadBoolean(); Required = reader.ReadBoolean();
			BorderStyle = (InputBorderStyle)reader.ReadInt32(); BorderWidth = reader.ReadSingle(); BorderColor = Color.FromArgb(reader.ReadInt32());
			Checked = reader.ReadBoolean();
			Lines = new string[reader.ReadInt32()];
			for (var i = 0; i < Lines.Length; i++) Lines[i] = ReadString(reader);
		}
	}

	/// <summary>
	/// Marks where the drawing of a section of the report begins: its kind and name.
	/// </summary>
	public sealed class SectionInfo : CanvasItem
	{
		internal SectionInfo() : base(CanvasType.SectionInfoBegin) { }
		internal SectionInfo(SectionType sectionType, string name) : this()
		{
			SectionType = sectionType;
			Name = name;
		}

		public SectionType SectionType { get; private set; }
		public string Name { get; private set; }

		protected internal override void Write(BinaryWriter writer)
		{
			writer.Write((int)SectionType);
			WriteString(writer, Name);
		}

		protected internal override void Read(BinaryReader reader)
		{
			SectionType = (SectionType)reader.ReadInt32();
			Name = ReadString(reader);
		}
	}
}
