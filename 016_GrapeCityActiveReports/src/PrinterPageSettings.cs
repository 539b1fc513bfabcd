using System.ComponentModel;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// A value type: copies are independent and the properties are set only through the
	/// constructor.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct PrinterPageSettings
	{
		/// <summary>
		/// Gets a value indicating whether the paperwidth and paperheight should be landscape or not.
		/// </summary>
		public bool IsLandscape { get; private set; }

		/// <summary>
		/// Gets the paper width
		/// </summary>
		public float PaperWidth { get; private set; }

		/// <summary>
		/// Gets the paper height
		/// </summary>
		public float PaperHeight { get; private set; }

		/// <summary>
		/// Initializes a new instance of the <see cref="PrinterPageSettings"/> struct.
		/// </summary>
		/// <param name="landscape">Should paper be set to landscaped.</param>
		/// <param name="width">Paper width to set.</param>
		/// <param name="height">Paper height to set.</param>
		public PrinterPageSettings(bool landscape, float width, float height)
		{
			// Width and height are stored as given; nothing here swaps them for landscape.
			IsLandscape = landscape;
			PaperWidth = width;
			PaperHeight = height;
		}
	}
}
