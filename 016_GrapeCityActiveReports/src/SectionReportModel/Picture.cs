/*
 * Draws an image inside a control's bounds and saves it to and loads it from streams and layout
 * XML. RenderControl clips to the control's width and to the slice of the section on the page.
 * ImageBounds then decides where the image lands from SizeMode and PictureAlignment, and the
 * border is drawn afterwards whether or not there is an image. A bound value replaces Image
 * through SetDefaultBoundValue.
 */
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;
using Image = GrapeCity.ActiveReports.Document.Drawing.Image;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// An image, bound or fixed, sized into the control by its size mode and placed by its alignment; the
    /// report's watermark is one too.
    /// </summary>
    public class Picture : ARControl
    {
        public Image Image { get; set; }

        public SizeModes SizeMode { get; set; } = SizeModes.Clip;

        public PictureAlignment PictureAlignment { get; set; } = PictureAlignment.Center;

        public string HyperLink { get; set; }

        protected override ControlType ControlType => ControlType.Image;

        /// <summary>Writes the image's bytes, as its file has them (the format known by its leading bytes).</summary>
        internal void SaveWithMagic(Stream stream)
        {
            // Nothing is written when there is no image, so the stream stays empty.
            if (Image != null)
                stream.Write(Image.Data, 0, Image.Data.Length);
        }

        /// <summary>Reads an image written by <see cref="SaveWithMagic"/>.</summary>
        internal void LoadWithMagic(Stream stream)
        {
            // Copies from the stream's current position to its end into memory, then rewinds the
            // copy so Image.FromStream reads it from the start.
            var copy = new MemoryStream();
            stream.CopyTo(copy);
            copy.Position = 0;
            Image = Image.FromStream(copy);
        }

        /// <summary>
        /// An image is used as it is and a byte array is read as image data. Any other value, null
        /// included, clears the image.
        /// </summary>
        protected override void SetDefaultBoundValue(object value)
        {
            if (value is Image image)
                Image = image;
            else if (value is byte[] bytes)
                Image = Image.FromStream(new MemoryStream(bytes));
            else
                Image = null;
        }

        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
        {
            var bounds = new RectangleF(pageOffset.X + m_location.X, pageOffset.Y + m_location.Y, m_size.Width, m_size.Height);
            if (Image != null && bounds.Width > 0 && bounds.Height > 0)
            {
                page.SaveClip();
                // The vertical clip runs from startPos to endPos, the part of the section on this
                // page, so an image that is split across pages shows only its slice here.
                page.IntersectClip(bounds.X, bounds.Y + startPos, bounds.Width, endPos - startPos);
                page.DrawImage(Image, ImageBounds(bounds), HyperLink, string.Empty, string.Empty);
                page.RestoreClip();
            }
            // Drawn outside the image branch, so an empty or zero-sized control still gets its
            // border.
            RenderBorder(page, bounds);
        }

        /// <summary>
        /// Where the image goes in the bounds: stretched over them, zoomed to fit keeping its proportions, or
        /// at its own size (inches, at its resolution); the last two are placed by the alignment.
        /// </summary>
        private RectangleF ImageBounds(RectangleF bounds)
        {
            // Stretch ignores the image's size and proportions.
            if (SizeMode == SizeModes.Stretch)
                return bounds;
            // Pixels over dots per inch give inches; a resolution of zero or less is treated as
            // 96.
            float width = Image.Width / (Image.HorizontalResolution > 0 ? Image.HorizontalResolution : 96f);
            float height = Image.Height / (Image.VerticalResolution > 0 ? Image.VerticalResolution : 96f);
            if (SizeMode == SizeModes.Zoom && width > 0 && height > 0)
            {
                // The smaller ratio keeps the whole image inside. For example, a 192×96 pixel
                // image at 96 dpi is 2×1 inches; in 3×3 bounds the scale is min(1.5, 3) = 1.5,
                // which gives 3×1.5.
                float scale = System.Math.Min(bounds.Width / width, bounds.Height / height);
                width *= scale;
                height *= scale;
            }
            float x = bounds.X, y = bounds.Y;
            // TopLeft has no case and keeps the bounds' corner. In Clip mode a larger image gets a
            // negative offset, and the clip in RenderControl cuts it. Centering the zoom example
            // gives y + (3 − 1.5) / 2 = y + 0.75.
            switch (PictureAlignment)
            {
                case PictureAlignment.Center:
                    x += (bounds.Width - width) / 2;
                    y += (bounds.Height - height) / 2;
                    break;
                case PictureAlignment.TopRight:
                    x += bounds.Width - width;
                    break;
                case PictureAlignment.BottomLeft:
                    y += bounds.Height - height;
                    break;
                case PictureAlignment.BottomRight:
                    x += bounds.Width - width;
                    y += bounds.Height - height;
                    break;
            }
            return new RectangleF(x, y, width, height);
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            // The Type attribute is written before the base attributes.
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Image");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "SizeMode", SizeMode.ToString());
            PlatformHelper.WriteStringAttr(controlNode, "PictureAlignment", PictureAlignment.ToString());
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            // An attribute that is absent keeps the current value; present names are parsed
            // ignoring case, and unknown ones throw.
            base.ReadXml(controlNode);
            string value = null;
            if (ReportAttributes.ReadString(controlNode, "SizeMode", ref value))
                SizeMode = (SizeModes)System.Enum.Parse(typeof(SizeModes), value, true);
            value = null;
            if (ReportAttributes.ReadString(controlNode, "PictureAlignment", ref value))
                PictureAlignment = (PictureAlignment)System.Enum.Parse(typeof(PictureAlignment), value, true);
            return true;
        }
    }
}
