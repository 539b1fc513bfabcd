namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// The kind of output device a page view draws for.
	/// </summary>
	public enum DeviceKind
	{
		Screen,
		Printer
	}
}
