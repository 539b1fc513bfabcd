/*
 * Holds the look of a shape control and saves it to and reads it from layout XML. Drawing is
 * handed whole to ShapeRenderer, which reads these properties together with the report's
 * compatibility mode and device info. The background attributes go into the layout only when
 * BackgroundStyle is not None.
 */
using System.Drawing;
using System.Xml;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Document;
using GrapeCity.ActiveReports.Document.Section;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// A rectangle, ellipse or rounded rectangle with its line and background; corner radii in inches, line
    /// weight in points.
    /// </summary>
    public class Shape : ARControl
    {
        public ShapeType Style { get; set; } = ShapeType.Rectangle;

        public Color LineColor { get; set; } = Color.Black;

        public float LineWeight { get; set; } = 1;

        public LineStyle LineStyle { get; set; } = LineStyle.Solid;

        public Color BackColor { get; set; } = Color.Transparent;

        public Color BackColor2 { get; set; } = Color.Transparent;

        public BackgroundStyle BackgroundStyle { get; set; }

        public HatchStyle BackgroundPattern { get; set; }

        public GradientStyle GradientStyle { get; set; }

        public float RectRadiusTL { get; set; }

        public float RectRadiusTR { get; set; }

        public float RectRadiusBL { get; set; }

        public float RectRadiusBR { get; set; }

        /// <summary>
        /// A shape not yet placed in a report falls back to GDI.
        /// </summary>
        internal CompatibilityModes CompatibilityMode => Report?.CompatibilityMode ?? CompatibilityModes.GDI;

        /// <summary>
        /// Without a report, the default device info is used.
        /// </summary>
        internal DeviceInfo DeviceInfo => Report?.DeviceInfo ?? DeviceInfo.Default;

        protected override ControlType ControlType => ControlType.Rectangle;

        /// <summary>
        /// Draws the shape through ShapeRenderer: with the page's own primitives, or as a picture when it has a
        /// pattern or gradient fill.
        /// </summary>
        protected override void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
        {
            ShapeRenderer.Render(this, page, pageOffset, startPos, endPos);
        }

        protected override bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Type", "AR.Shape");
            base.WriteXml(controlNode);
            PlatformHelper.WriteStringAttr(controlNode, "Shape", Style.ToString());
            PlatformHelper.WriteColorAttr(controlNode, "LineColor", LineColor);
            PlatformHelper.WriteSingleAttr(controlNode, "LineWeight", LineWeight);
            PlatformHelper.WriteStringAttr(controlNode, "LineStyle", LineStyle.ToString());
            // With no background style, the two back colors and the pattern are not saved, so
            // after reloading they keep whatever values ReadXml leaves them.
            if (BackgroundStyle != BackgroundStyle.None)
            {
                PlatformHelper.WriteStringAttr(controlNode, "BackgroundStyle", BackgroundStyle.ToString());
                PlatformHelper.WriteColorAttr(controlNode, "BackColor", BackColor);
                PlatformHelper.WriteColorAttr(controlNode, "BackColor2", BackColor2);
                PlatformHelper.WriteStringAttr(controlNode, "BackgroundPattern", BackgroundPattern.ToString());
            }
            return true;
        }

        protected override bool ReadXml(XmlNode controlNode)
        {
            base.ReadXml(controlNode);
            string value = null;
            if (ReportAttributes.ReadString(controlNode, "Shape", ref value))
                Style = (ShapeType)System.Enum.Parse(typeof(ShapeType), value, true);
            // One variable serves all three colors; each color is assigned only when its own
            // attribute is read.
            int color = 0;
            if (ReportAttributes.ReadInt32(controlNode, "LineColor", ref color))
                LineColor = PlatformHelper.RGBIntToColor(color);
            // The variable starts at 1 and LineWeight is assigned whatever ReadSingle leaves in
            // it, so a layout without LineWeight gives 1.
            float weight = 1;
            ReportAttributes.ReadSingle(controlNode, "LineWeight", ref weight);
            LineWeight = weight;
            value = null;
            if (ReportAttributes.ReadString(controlNode, "LineStyle", ref value))
                LineStyle = (LineStyle)System.Enum.Parse(typeof(LineStyle), value, true);
            value = null;
            if (ReportAttributes.ReadString(controlNode, "BackgroundStyle", ref value))
                BackgroundStyle = (BackgroundStyle)System.Enum.Parse(typeof(BackgroundStyle), value, true);
            if (ReportAttributes.ReadInt32(controlNode, "BackColor", ref color))
                BackColor = PlatformHelper.RGBIntToColor(color);
            if (ReportAttributes.ReadInt32(controlNode, "BackColor2", ref color))
                BackColor2 = PlatformHelper.RGBIntToColor(color);
            value = null;
            if (ReportAttributes.ReadString(controlNode, "BackgroundPattern", ref value))
                BackgroundPattern = (HatchStyle)System.Enum.Parse(typeof(HatchStyle), value, true);
            return true;
        }
    }
}
