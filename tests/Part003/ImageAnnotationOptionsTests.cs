/*
 * Checks that an image annotation whose image has no size of its own takes the width and height
 * set on it when laid out.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using Xunit;

namespace Tests.Part003
{
	public class ImageAnnotationOptionsTests
	{
		private class Annotation : ImageAnnotationOptions
		{
			public IShapeBox Box => _getMatrixTransformInfo() as IShapeBox;

			/// <summary>
			/// Runs the layout step and then the attached-layout step, passing null for every
			/// argument, so the box is read only after both.
			/// </summary>
			public void LayOut()
			{
				OnLayout(null, null);
				OnLayoutAttached(null, null, null);
			}
		}

		[Fact]
		public void AnImageWithNoSizeOfItsOwnIsLaidOutAtTheGivenWidthAndHeight()
		{
			var annotation = new Annotation { image = ImageInfoBuilder._imageInfoBuilder.buildImageInfo("logo.png", null), imageWidth = 40, imageHeight = 20 };
			annotation.LayOut();
			Assert.Equal(40, annotation.Box._getWidth());
			Assert.Equal(20, annotation.Box._getHeight());
		}
	}
}
