/*
 * Holds, as compile-time constants, the fixed English error messages of the bitmap rendering code;
 * callers read them by name, and the texts never change at run time.
 */
namespace GrapeCity.Documents.Imaging.Localization
{
	/// <summary>
	/// Messages of the bitmap renderer's errors.
	/// </summary>
	internal static class Strings
	{
		internal const string GcBitmapNotInit = "The GcBitmap is not initialized.";

		internal const string CannotRenderPremultipliedAlpha = "Cannot render to a bitmap with premultiplied alpha that is not opaque.";

		internal const string EmptySourceBitmap = "The source bitmap has no image.";

		internal const string SourceBitmapHasDifferentSize = "The source bitmap differs in size from the target bitmap.";
	}
}
