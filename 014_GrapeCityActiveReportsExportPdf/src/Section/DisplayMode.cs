using System;

namespace GrapeCity.ActiveReports.Export.Pdf.Section
{
	/// <summary>
	/// The panels a PDF viewer shows when it opens the document.
	/// </summary>
	[Flags]
	public enum DisplayMode
	{
		None = 0,
		Outlines = 1
	}
}
