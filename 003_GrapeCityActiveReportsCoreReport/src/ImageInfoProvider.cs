/*
 * Returns image information for a source string by handing it to an image info builder, along with
 * an optional waitable.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ImageInfoProvider : IImageProvider
	{
		#region Fields (2) 

		private readonly IImageInfoBuilder imageInfoBuilder;

		private readonly IWaitable waitable;

		#endregion Fields 

		#region Constructors (1) 

		public ImageInfoProvider(IImageInfoBuilder imageInfoBuilder = null, IWaitable waitable = null)
		{
			// When no builder is passed, the shared ImageInfoBuilder._imageInfoBuilder instance is
			// used instead; a null waitable is kept and forwarded as it is.
			if (imageInfoBuilder == null)
				imageInfoBuilder = ImageInfoBuilder._imageInfoBuilder;
			this.imageInfoBuilder = imageInfoBuilder;
			this.waitable = waitable;
		}

		#endregion Constructors 

		#region Methods (1) 

		public IImageInfo getImageInfo(string src)
		{
			return imageInfoBuilder.buildImageInfo(src, waitable);
		}

		#endregion Methods 
	}
}
