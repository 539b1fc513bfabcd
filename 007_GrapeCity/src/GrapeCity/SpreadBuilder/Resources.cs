/*
 * Supplies exception and validation messages as fixed English strings. Each property returns its
 * literal on every get, with no lookup by culture. The messages that hold {0} and {1} are
 * composite format strings, and their placeholders, such as a format name and its limit, must be
 * filled before the text is shown.
 */
namespace GrapeCity.SpreadBuilder
{
	/// <summary>
	/// Messages of the workbook builder's exceptions.
	/// </summary>
	internal static class Resources
	{
		internal static string BadArgument => "The argument is not valid.";
		internal static string ColumnCountOutOfRange => "The {0} format allows at most {1} columns.";
		internal static string RowCountOutOfRange => "The {0} format allows at most {1} rows.";
		/// <summary>
		/// These two messages take the format name as {0} and the maximum number of password
		/// characters as {1}.
		/// </summary>
		internal static string InvalidDocPasswordLength => "The {0} format allows passwords of at most {1} characters.";
		internal static string InvalidProtectWorkbookPasswordLength => "The {0} format allows workbook protection passwords of at most {1} characters.";
		internal static string MakingColorTranslationTable => "The color palette of the workbook could not be built.";
		internal static string NotWriteableStream => "The stream can not be written to.";
		internal static string ProcessingXFRecords => "The cell formats of the workbook could not be processed.";
		internal static string ShapesWidth => "The right column of a shape must not be left of its left column.";
		internal static string ShapesHeight => "The bottom row of a shape must not be above its top row.";
		internal static string StartColumnMustBeLessOrEqualEndColumn => "The start column must be less than or equal to the end column.";
		internal static string StartRowMustBeLessOrEqualEndRow => "The start row must be less than or equal to the end row.";
		internal static string TooManyPageBreaks => "The {0} format allows at most {1} page breaks in one direction.";
		internal static string bbo => "The diagonal border style must be between 0 and 3.";
		internal static string bbr => "The column index must not be negative.";
		/// <summary>
		/// bdc takes the name of the value as {0} and the upper end of its inclusive range as {1}.
		/// </summary>
		internal static string bdc => "{0} must be between 0 and {1}.";
		internal static string bdn => "The right column of a picture must not be left of its left column.";
		internal static string bdo => "The bottom row of a picture must not be above its top row.";
		internal static string bdz => "A sheet needs the sheet collection it belongs to.";
		internal static string beb => "User";
		internal static string beh => "The number format must not be null.";
		internal static string bei => "The number format must not be longer than 255 characters.";
		internal static string bes => "Only EMF and PNG pictures can be placed on a sheet.";
		/// <summary>
		/// OpenXmlEncryptor encrypts only xlsx packages, and this message points the caller to that
		/// format.
		/// </summary>
		internal static string XlsPasswordNotSupported => "The xls format is written without encryption: save with a password in the xlsx format.";
		internal static string NoSheets => "A workbook needs at least one sheet to be saved.";
		/// <summary>
		/// DDSheets.UpdateKey checks the uniqueness rule stated here and compares names without
		/// regard to case.
		/// </summary>
		internal static string InvalidSheetName => "A sheet name must be 1 to 31 characters long, must not contain : \\ / ? * [ ] and must be unique in its workbook.";
	}
}
