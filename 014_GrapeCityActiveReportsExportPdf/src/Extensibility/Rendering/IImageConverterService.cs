namespace GrapeCity.ActiveReports.Extensibility.Rendering
{
	/// <summary>
	/// Gives an image in a format that a renderer can write.
	/// </summary>
	public interface IImageConverterService
	{
		ImageInfo Convert(ImageInfo imageInfo);
	}
}
