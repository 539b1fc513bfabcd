using System;
using System.Collections.Generic;
using System.Drawing;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using DrawingFont = GrapeCity.ActiveReports.Document.Drawing.Font;
using DrawingImage = GrapeCity.ActiveReports.Document.Drawing.Image;

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// Margins of a page, in inches.
	/// </summary>
	public sealed class Margins
	{
		private float _left, _top, _right, _bottom;

		public Margins()
		{
		}

		public Margins(float left, float top, float right, float bottom)
		{
			_left = left;
			_top = top;
			_right = right;
			_bottom = bottom;
		}

		/// <summary>
		/// Occurs when a margin changes.
		/// </summary>
		public event EventHandler Changed;

		public float Left { get => _left; set => Set(ref _left, value); }
		public float Top { get => _top; set => Set(ref _top, value); }
		public float Right { get => _right; set => Set(ref _right, value); }
		public float Bottom { get => _bottom; set => Set(ref _bottom, value); }

		private void Set(ref float margin, float value)
		{
			if (margin == value)
				return;
			margin = value;
			Changed?.Invoke(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// A bookmark of a page: its label (a backslash path for nested bookmarks) and its vertical position in inches.
	/// </summary>
	public sealed class PageBookmark
	{
		internal PageBookmark(string label, float top)
		{
			Label = label;
			Top = top;
		}

		public string Label { get; }
		public float Top { get; }
	}

	/// <summary>
	/// A page of a section document. Its size, orientation and margins are in inches; what is drawn on it is
	/// kept as drawing items in order, each setting of the canvas (colours, font, pen, text settings) as an item
	/// before the drawing that uses it.
	/// </summary>
	public class Page : Core.Document.Page
	{
		private Color _backColor = Color.Transparent;
		private Color _foreColor = Color.Black;
		private DrawingFont _font;
		private PenStyles _penStyle = PenStyles.Solid;
		private short _penWidth = 1;
		private TextAlignment _textAlignment;
		private VerticalTextAlignment _verticalTextAlignment;
		private WrapMode _wrapMode;
		private int _textAngle;
		private float _characterSpacing;
		private float _lineSpacing;
		private bool _rightToLeft;
		private bool _verticalText;
		private TextRenderHint _textRenderHint;
		private readonly Stack<int> _clips = new Stack<int>();
		private int _clipDepth;

		/// <summary>
		/// Gets or sets the width in inches.
		/// </summary>
		public float Width { get; set; }

		/// <summary>
		/// Gets or sets the height in inches.
		/// </summary>
		public float Height { get; set; }

		/// <summary>
		/// Gets the size in inches.
		/// </summary>
		public SizeF Size => new SizeF(Width, Height);

		/// <summary>
		/// Gets or sets the orientation that the page is printed with.
		/// </summary>
		public PageOrientation Orientation { get; set; }

		/// <summary>
		/// Gets the margins.
		/// </summary>
		public Margins Margins { get; } = new Margins();

		/// <summary>
		/// Gets the bookmarks of the page.
		/// </summary>
		public IList<PageBookmark> Bookmarks { get; } = new List<PageBookmark>();

		/// <summary>
		/// Gets or sets the service that lays text out for this page.
		/// </summary>
		public ITextLayoutService TextLayoutService { get; set; }

		/// <summary>
		/// Gets or sets the units of the coordinates given to the drawing calls.
		/// </summary>
		public Units Units { get; set; }

		/// <summary>
		/// Marks where the drawing of a section of the report (its kind and name) begins on the page.
		/// </summary>
		public void SectionInfoBegin(SectionType type, string name) => Add(new SectionInfo(type, name));

		/// <summary>
		/// Marks where the drawing of the section begun last ends.
		/// </summary>
		public void SectionInfoEnd() => Add(new CanvasItem(CanvasType.SectionInfoEnd));

		/// <summary>
		/// Adds a bookmark at a vertical position (inches) of the page.
		/// </summary>
		public void AddBookmark(string label, float top) => Bookmarks.Add(new PageBookmark(label, top));

		/// <summary>
		/// Puts the evaluation mark on the page: a line of red text at its top left.
		/// </summary>
		/// <param name="professionalEditionRequired">Whether the mark says that the professional edition is required
		/// (a feature of it was used) rather than that this is an evaluation.</param>
		public void PutCopyright(bool professionalEditionRequired)
		{
			Font = new DrawingFont("Arial", 10, Drawing.FontStyle.Bold);
			ForeColor = Color.Red;
			BackColor = Color.Transparent;
			TextAngle = 0;
			TextAlignment = TextAlignment.Left;
			DrawText(new[] { professionalEditionRequired ? EvaluationMark.ProfessionalEditionRequired : EvaluationMark.Evaluation },
				0.1f, 0.05f, System.Math.Max(Width - 0.2f, 1f), 0.3f);
		}

		public Color BackColor { get => _backColor; set { _backColor = value; Add(new BackColor(value)); } }
		public Color ForeColor { get => _foreColor; set { _foreColor = value; Add(new ForeColor(value)); } }
		public PenStyles PenStyle { get => _penStyle; set { _penStyle = value; Add(new SettingItem(CanvasType.PenStyle, (float)value)); } }
		public short PenWidth { get => _penWidth; set { _penWidth = value; Add(new PenWidth(value)); } }
		public int TextAngle { get => _textAngle; set { _textAngle = value; Add(new TextAngle(value)); } }
		public VerticalTextAlignment VerticalTextAlignment { get => _verticalTextAlignment; set { _verticalTextAlignment = value; Add(new SettingItem(CanvasType.VerticalTextAlignment, (float)value)); } }
		public WrapMode WrapMode { get => _wrapMode; set { _wrapMode = value; Add(new SettingItem(CanvasType.WrapMode, (float)value)); } }
		public float CharacterSpacing { get => _characterSpacing; set { _characterSpacing = value; Add(new SettingItem(CanvasType.CharacterSpacing, value)); } }
		public float LineSpacing { get => _lineSpacing; set { _lineSpacing = value; Add(new SettingItem(CanvasType.LineSpacing, value)); } }
		public bool RightToLeft { get => _rightToLeft; set { _rightToLeft = value; Add(new SettingItem(CanvasType.RightToLeft, value ? 1 : 0)); } }
		public bool VerticalText { get => _verticalText; set { _verticalText = value; Add(new SettingItem(CanvasType.VerticalText, value ? 1 : 0)); } }
		public TextRenderHint TextRenderHint { get => _textRenderHint; set { _textRenderHint = value; Add(new SettingItem(CanvasType.TextRenderHint, (float)value)); } }

		/// <summary>
		/// Gets or sets the horizontal alignment of text.
		/// </summary>
		public TextAlignment TextAlignment
		{
			get => _textAlignment;
			set
			{
				_textAlignment = value;
				Add(new CanvasItem(value == TextAlignment.Center ? CanvasType.TextCenter
					: value == TextAlignment.Right ? CanvasType.TextRight
					: value == TextAlignment.Justify ? CanvasType.TextJustify
					: value == TextAlignment.Distributed ? CanvasType.TextDistributed : CanvasType.TextLeft));
			}
		}

		/// <summary>
		/// Gets or sets the font that text is drawn with; the page keeps each font once in its fonts.
		/// </summary>
		public DrawingFont Font
		{
			get => _font;
			set
			{
				_font = value;
				var index = Fonts.IndexOf(value);
				if (index < 0)
				{
					index = Fonts.Count;
					Fonts.Add(value);
				}
				Add(new SelectFont(index));
			}
		}

		public void DrawText(string[] lines, float x, float y, float width, float height) => Add(new DrawText2(lines, new RectangleF(x, y, width, height)));
		public void DrawLine(float x1, float y1, float x2, float y2) => Add(new ShapeItem(CanvasType.DrawLine, new RectangleF(x1, y1, x2 - x1, y2 - y1)));
		public void DrawDoubleLine(float x1, float y1, float x2, float y2) => Add(new ShapeItem(CanvasType.DrawDoubleLine, new RectangleF(x1, y1, x2 - x1, y2 - y1)));
		public void DrawRect(RectangleF bounds) => Add(new ShapeItem(CanvasType.DrawRect, bounds));
		public void FillRect(RectangleF bounds) => Add(new ShapeItem(CanvasType.FillRect, bounds));
		public void FillRect(float x, float y, float width, float height) => FillRect(new RectangleF(x, y, width, height));
		public void DrawEllipse(float x, float y, float width, float height) => Add(new ShapeItem(CanvasType.DrawEllipse, new RectangleF(x, y, width, height)));
		public void DrawEllipseDoubleLine(float x, float y, float width, float height) => Add(new ShapeItem(CanvasType.DrawEllipseDoubleLine, new RectangleF(x, y, width, height)));

		/// <summary>
		/// Draws a rectangle with rounded corners; the last argument is the smallest radius that is drawn round.
		/// </summary>
		public void DrawRoundRect(float x, float y, float width, float height, float topLeft, float topRight, float bottomLeft, float bottomRight, float minRadius)
			=> Add(new ShapeItem(CanvasType.DrawRoundRect, new RectangleF(x, y, width, height), Round(topLeft, minRadius), Round(topRight, minRadius), Round(bottomLeft, minRadius), Round(bottomRight, minRadius)));

		public void DrawRoundRectDoubleLine(float x, float y, float width, float height, float topLeft, float topRight, float bottomLeft, float bottomRight, float minRadius)
			=> Add(new ShapeItem(CanvasType.DrawRoundRectDoubleLine, new RectangleF(x, y, width, height), Round(topLeft, minRadius), Round(topRight, minRadius), Round(bottomLeft, minRadius), Round(bottomRight, minRadius)));

		private static float Round(float radius, float minRadius) => radius < minRadius ? 0 : radius;

		public void DrawImage(DrawingImage image, float x, float y, float width, float height) => DrawImage(image, x, y, width, height, null);
		public void DrawImage(DrawingImage image, float x, float y, float width, float height, string hyperlink) => Add(new ResourcedCanvasItem(image, new RectangleF(x, y, width, height), hyperlink));
		public void DrawImage(DrawingImage image, float x, float y, float width, float height, string hyperlink, string toolTip, string alternateText) => DrawImage(image, x, y, width, height, hyperlink);
		public void DrawImage(DrawingImage image, RectangleF bounds, string hyperlink, string toolTip, string alternateText) => DrawImage(image, bounds.X, bounds.Y, bounds.Width, bounds.Height, hyperlink);
		public void DrawSvg(float x, float y, float width, float height, string svg) => Add(new SVG(new RectangleF(x, y, width, height), svg));

		public void DrawTextInputField(RectangleF bounds, string fieldName, bool readOnly, bool required, InputBorderStyle borderStyle, float borderWidth, Color borderColor,
			int maxLength, bool multiline, bool password, bool spellCheck, InputTextAlign textAlign, string[] lines)
			=> Add(new InputFieldItem(CanvasType.InputText) { Bounds = bounds, FieldName = fieldName, ReadOnly = readOnly, Required = required, BorderStyle = borderStyle, BorderWidth = borderWidth, BorderColor = borderColor, Lines = lines ?? new string[0] });

		public void DrawCheckBoxInputField(RectangleF bounds, string fieldName, bool readOnly, bool required, InputBorderStyle borderStyle, float borderWidth, Color borderColor,
			bool isChecked, float fontSize, InputCheckStyle checkStyle)
			=> Add(new InputFieldItem(CanvasType.InputCheckBox) { Bounds = bounds, FieldName = fieldName, ReadOnly = readOnly, Required = required, BorderStyle = borderStyle, BorderWidth = borderWidth, BorderColor = borderColor, Checked = isChecked });

		/// <summary>
		/// Marks the area that a report control of the kind is drawn in.
		/// </summary>
		public void AddControlInfo(ControlType controlType, RectangleF bounds) => Add(new ControlInfo(controlType, bounds));

		/// <summary>
		/// Saves the clip, so that <see cref="RestoreClip"/> undoes the intersections made after it.
		/// </summary>
		public void SaveClip()
		{
			_clips.Push(_clipDepth);
			_clipDepth = 0;
		}

		/// <summary>
		/// Restores the clip saved last.
		/// </summary>
		public void RestoreClip()
		{
			for (; _clipDepth > 0; _clipDepth--)
				Add(new CanvasItem(CanvasType.PopClip));
			_clipDepth = _clips.Count > 0 ? _clips.Pop() : 0;
		}

		public void IntersectClip(float x, float y, float width, float height) => IntersectClip(new RectangleF(x, y, width, height));

		public void IntersectClip(RectangleF rectangle)
		{
			_clipDepth++;
			Add(new IntersectClip(rectangle));
		}

		private void Add(CanvasItem item) => CanvasItems.Add(item);
	}
}
