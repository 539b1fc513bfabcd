/*
 * Holds a text label inside a bordered box, measures it and draws it on a render surface. Changing
 * the text sets needsRefresh, and _renderRefresh re-measures only while that flag is set. _refresh
 * stores the measured text size, then adds the label style's stroke to each side to get the box
 * size. Draw and the hit tests read those stored sizes, so _refresh must run before them. Both
 * styles are clones of shared, lazily built defaults with this item's options applied on top.
 */
using System;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart.Options;
using GrapeCity.DataVisualization.Infrastructure;
using GrapeCity.DataVisualization.Chart.Style;
using GrapeCity.DataVisualization.Chart.CSharp;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ChartTextItem : ChartItemBase, IShapeGeometry
    {
        protected string text;
        /// <summary>
        /// Size of the measured text plus the label stroke on every side, in the item's own
        /// coordinates starting at 0,0.
        /// </summary>
        protected ISize boxSize;
        protected ISize textSize;
        /// <summary>
        /// Built once and shared by all instances. Callers work only on clones of it, so the
        /// options of one item never change another item's style.
        /// </summary>
        private static IStyle2 defaultLabelStyle;
        private static IStyle2 defaultTextStyle;
        private TextMeasureCache measureCache;
        /// <summary>
        /// Starts true, so the first _renderRefresh always measures.
        /// </summary>
        protected bool needsRefresh;
        public TextStyle textStyle { get; set; }
        public BackgroundStyle backgroundStyle { get; set; }
        public JunctionLayouter junctionLayouter { get; set; }
        public ChartTextItem(string value)
        {
            measureCache = null;
            this.text = value;
            needsRefresh = true;
        }
        
        public string _getText()
        {
            return this.text;
        }
        
        /// <summary>
        /// Marks the item dirty only when the text really changes, so assigning the same value does
        /// not force a new measurement.
        /// </summary>
        public void _setText(string value)
        {
            if ((this.text != value))
            {
                this.text = value;
                this.MarkDirty();
            }
        }
        
        protected void MarkDirty()
        {
            this.needsRefresh = true;
        }
        
        /// <summary>
        /// A synchronized static method locks on the type, so concurrent first calls build the
        /// shared default only once.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static IStyle2 GetDefaultLabelStyle()
        {
            if ((defaultLabelStyle == null))
            {
                defaultLabelStyle = StyleBuilder._buildStyle(null, "Open Sans", null, TextResources.DecodeText("", 62150), 0, null, null);
            }
            return defaultLabelStyle;
        }
        
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        private static IStyle2 GetDefaultTextStyle()
        {
            if ((defaultTextStyle == null))
            {
                double? none = null;
                defaultTextStyle = StyleBuilder._buildStyle(none, null, none, null, none, null, null);
                defaultTextStyle.textFill =  "rgb(51,51,51)";
                defaultTextStyle.fontSize = "12px";
            }
            
            return defaultTextStyle;
        }
        
        /// <summary>
        /// Clones the default first, because applying the text options straight onto the shared
        /// default would change it for every item.
        /// </summary>
        protected IStyle2 CreateTextStyle()
        {
            IStyle2 style = ShapeStyleCloner._styleCloneMaker._cloneOf(ChartTextItem.GetDefaultTextStyle());
            ChartOptionConverter._applyTextStyleOption(style, this.textStyle);
            return style;
        }
        
        protected IStyle2 CreateDataLabelStyle()
        {
            IStyle2 style = ShapeStyleCloner._styleCloneMaker._cloneOf(ChartTextItem.GetDefaultLabelStyle());
            ChartOptionConverter._applyDataLabelStyleFromStyleOption(style, this.backgroundStyle);
            return style;
        }
        
        /// <summary>
        /// Empty text gives zero sizes and returns before the flag is cleared. The text must not be
        /// null, since Length is read first. Measuring happens between beginTransform and
        /// restoreTransform, so the applied styles do not carry over to later drawing.
        /// </summary>
        public virtual void _refresh(IRenderSurface surface)
        {
            if ((this.text.Length <= 0))
            {
                this.textSize = new RegionSize(0, 0);
                this.boxSize = new RegionSize(0, 0);
                return;
            }
            
            surface.beginTransform();
            StyleBuilder._applyAllStyle(surface, this.CreateTextStyle());
            ITextMetricsResult metrics = MeasureText(surface, this.text, ChartDataLoader.GetDoubleValue(39), (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(0));
            // The data-label style must carry a stroke width, because reading Value on an empty
            // nullable throws.
            System.Nullable<double> strokeWidth = CreateDataLabelStyle().strokeWidth;
            double stroke = (double)(strokeWidth.Value);
            this.textSize = metrics.Size.clone();
            // With text measured at 40×14 and a stroke of 1, the box becomes 42×16.
            this.boxSize = metrics.Size.clone();
            this.boxSize.width += (stroke * 2);
            this.boxSize.height += (stroke * 2);
            surface.restoreTransform();
            this.needsRefresh = false;
        }
        
        /// <summary>
        /// The cache is created on first use and kept for the item's lifetime, so repeated
        /// measurements can reuse earlier results.
        /// </summary>
        protected ITextMetricsResult MeasureText(IRenderSurface surface, string value, double maxWidth, GrapeCity.DataVisualization.Options.TextOverflow overflow)
        {
            if ((this.measureCache == null))
            {
                this.measureCache = new TextMeasureCache();
            }
            
            return this.measureCache.measureMultiLineString(surface, value, maxWidth, overflow, null);
        }
        
        public void _renderRefresh(IRenderSurface surface)
        {
            if ((this.needsRefresh == true))
            {
                this._refresh(surface);
            }
            
            this.needsRefresh = false;
        }
        
        public virtual IRectangle GetBox()
        {
            return new Rectangle(0, 0, this.boxSize.width, this.boxSize.height);
        }
        
        /// <summary>
        /// Draws the border first and the text second, each between its own beginTransform and
        /// restoreTransform, so the label style's stroke does not affect the text.
        /// </summary>
        public virtual void Draw(IRenderSurface surface)
        {
            if ((this.text == ""))
            {
                return;
            }
            
            surface.beginTransform();
            StyleBuilder._applyAllStyle(surface, this.CreateDataLabelStyle());
            System.Nullable<double> strokeWidth = surface.strokeWidth;
            double stroke = (double)(strokeWidth.Value);
            // The border rectangle is inset by half the stroke because the stroke is centred on
            // the outline. For a 42×16 box with a stroke of 1, the rectangle runs from 0.5,0.5 at
            // a size of 41×15 and stays inside the box.
            IRectangle rect = new Rectangle(stroke / 2, stroke / 2, this.boxSize.width - stroke, this.boxSize.height - stroke);
            surface.drawRect(rect.Left, rect.Top, rect.width, rect.height, null, null);
            surface.restoreTransform();
            // The text starts one full stroke in from the corner, which matches the stroke that
            // _refresh added to each side.
            rect = new Rectangle(stroke, stroke, this.textSize.width, this.textSize.height);
            surface.beginTransform();
            StyleBuilder._applyAllStyle(surface, this.CreateTextStyle());
            surface.drawMultiLineString(this.text, rect, (GrapeCity.DataVisualization.Options.TextOverflow)ChartDataLoader.GetIntValue(3), (GrapeCity.DataVisualization.Options.HAlign)ChartDataLoader.GetIntValue(1), null, null, null);
            surface.restoreTransform();
        }
        
        /// <summary>
        /// Tests the half-open box from 0 up to, but not including, the width and height in local
        /// coordinates. A point exactly on the right or bottom edge is outside.
        /// </summary>
        public virtual bool _contain(IPoint point)
        {
            ISize size = this.boxSize;
            if (!(point.X >= 0))
            {
                return false;
            }
            
            if (!(point.X < size.width))
            {
                return false;
            }
            
            if (!(point.Y >= 0))
            {
                return false;
            }
            
            return (point.Y < size.height);
        }
        
        public bool _containStroke(IPoint point)
        {
            return false;
        }
        
        /// <summary>
        /// Without a junction layouter, connectors attach to the box centre mapped through the
        /// given matrix.
        /// </summary>
        public IPoint _junction(IMatrix matrix, PointAttachmentInfo info)
        {
            if ((this.junctionLayouter == null))
            {
                return PointTransforms._transformPoint(matrix, this.GetBox().center, null);
            }
            
            return this.junctionLayouter._getJunction(matrix, info);
        }
    }
}
