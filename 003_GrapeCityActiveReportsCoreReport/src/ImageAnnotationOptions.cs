/*
 * Sizes and draws an image annotation. During attached layout it works out the box size from the
 * image and the optional imageWidth and imageHeight, keeping the image's aspect ratio when only
 * one of them is given, then lets the base class finish layout. Rendering draws the image into
 * that box.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ImageAnnotationOptions : Annotation
    {
        private IImageInfo _image;

        public IImageInfo image
        {
            get
            {
                return _image;
            }
            // Null assignments are ignored, so once set, the image can't be cleared through this
            // property.
            set
            {
                if (value != null)
                {
                    _image = value;
                }
            }
        }

        public double? imageWidth { get; set; }

        public double? imageHeight { get; set; }

        protected override double GetStrokeWidth()
        {
            return 0;
        }

        protected override void OnLayoutAttached(IRenderSurface renderingContext, IAttachmentAgent attachmentAgent, IRenderState renderingOption)
        {
            if (image != null)
            {
                var matrixInfo = _getMatrixTransformInfo() as IShapeBox;
                double width = 0, height = 0;
                // Each size comes from the image, with the configured value, or 0, passed as the
                // fallback.
                height = EnumHelpers._toNonNullNumber(image.height, EnumHelpers._toNonNullNumber(imageHeight, 0));
                width = EnumHelpers._toNonNullNumber(image.width, EnumHelpers._toNonNullNumber(imageWidth, 0));
                // If either size is not positive, the box is left unchanged and base layout is
                // skipped.
                if (width > 0 && height > 0)
                {
                    // For example, a 200 by 100 image gives a ratio of 2, so imageWidth 50 with no
                    // imageHeight makes the box 50 by 25. When both are set, each is used as
                    // given.
                    double ratio = width / height;
                    if (imageWidth != null)
                    {
                        matrixInfo._setWidth(imageWidth.Value);
                        if (imageHeight == null)
                        {
                            matrixInfo._setHeight(imageWidth.Value / ratio);

                        }
                    }

                    if (imageHeight != null)
                    {
                        matrixInfo._setHeight(imageHeight.Value);
                        if (imageWidth == null)
                        {
                            matrixInfo._setWidth(imageHeight.Value * ratio);
                        }
                    }

                    base.OnLayoutAttached(renderingContext, attachmentAgent, renderingOption);
                }
            }
        }

        protected override void OnRenderOverlay(IRenderSurface renderingContext, IRenderState renderingOption)
        {
            if (image != null)
            {
                var matrixInfo = _getMatrixTransformInfo() as IShapeBox;
                renderingContext.drawImage(image, matrixInfo._getLeft(), matrixInfo._getTop(), matrixInfo._getWidth(), matrixInfo._getHeight(), null, MatrixSource);


                renderingContext.beginTransform();
                renderingContext.restoreTransform();
            }
        }
    }
}
