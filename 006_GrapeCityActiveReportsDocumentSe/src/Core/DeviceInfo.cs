namespace GrapeCity.ActiveReports.Core.Document
{
	/// <summary>
	/// Resolution and scale of the device that a document is measured for.
	/// </summary>
	public struct DeviceInfo
	{
		public DeviceInfo(float dpiX, float dpiY, float pageScale)
		{
			DpiX = dpiX;
			DpiY = dpiY;
			PageScale = pageScale;
		}

		/// <summary>
		/// A screen of 96 dots per inch, unscaled.
		/// </summary>
		public static readonly DeviceInfo Default = new DeviceInfo(96, 96, 1);

		public float DpiX { get; }
		public float DpiY { get; }
		public float PageScale { get; }
	}
}
