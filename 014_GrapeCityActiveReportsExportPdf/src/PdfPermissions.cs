using System;

namespace GrapeCity.ActiveReports.Export.Pdf
{
	/// <summary>
	/// What the reader of an encrypted PDF document may do with it.
	/// </summary>
	[Flags]
	public enum PdfPermissions
	{
		None = 0,
		AllowPrint = 1,
		AllowModifyContents = 2,
		AllowCopy = 4,
		AllowModifyAnnotations = 8,
		AllowFillIn = 16,
		AllowAccessibleReaders = 32,
		AllowAssembly = 64,
		Default = AllowPrint | AllowModifyContents | AllowCopy | AllowModifyAnnotations | AllowFillIn | AllowAccessibleReaders | AllowAssembly
	}
}
