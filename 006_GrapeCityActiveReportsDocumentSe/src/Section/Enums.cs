namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// Orientation of a page.
	/// </summary>
	public enum PageOrientation
	{
		Default,
		Portrait,
		Landscape
	}

	/// <summary>
	/// Kind of a section of a section report.
	/// </summary>
	public enum SectionType
	{
		ReportHeader,
		ReportFooter,
		PageHeader,
		PageFooter,
		GroupHeader,
		GroupFooter,
		Detail
	}

	/// <summary>
	/// Kind of report control that an area of a page was drawn for.
	/// </summary>
	public enum ControlType
	{
		Invalid,
		TextBox,
		Line,
		Rectangle,
		Image,
		RichTextBox,
		Barcode,
		InputText,
		InputCheckbox
	}

	/// <summary>
	/// Style of the pen that lines and borders are drawn with.
	/// </summary>
	public enum PenStyles : byte
	{
		Transparent,
		Solid,
		Dash,
		Dot,
		DashDot,
		DashDotDot,
		None
	}

	/// <summary>
	/// How text wraps in its bounds.
	/// </summary>
	public enum WrapMode
	{
		WordWrap,
		NoWrap
	}

	/// <summary>
	/// Vertical alignment of text in its bounds.
	/// </summary>
	public enum VerticalTextAlignment
	{
		Top,
		Middle,
		Bottom
	}

	/// <summary>
	/// Quality hint for drawing text.
	/// </summary>
	public enum TextRenderHint
	{
		SystemDefault
	}

	/// <summary>
	/// Units of the coordinates given to a canvas.
	/// </summary>
	public enum Units
	{
		Inches
	}

	/// <summary>
	/// Border style of a fillable form field.
	/// </summary>
	public enum InputBorderStyle
	{
		Default,
		Solid,
		Dashed,
		Inset
	}

	/// <summary>
	/// Alignment of the text in a fillable text field.
	/// </summary>
	public enum InputTextAlign
	{
		Left,
		Center,
		Right
	}
}

namespace GrapeCity.ActiveReports.Document.Section
{
	/// <summary>
	/// Mark shown in a checked fillable check box.
	/// </summary>
	public enum InputCheckStyle
	{
		Check
	}
}
