/*
 * An abstract chart renderer that records drawing calls as a tree of elements and draws that tree
 * onto a target produced by the derived type. beginRender creates the root container and makes it
 * the current group. startGroup and endGroup move down and up that tree, and each draw call
 * appends one element to the current group's children, handing this renderer in as the element's
 * style source. endRender then draws the root onto the target from CreateRenderSource. The style
 * properties keep the current fill, stroke and text settings, and each setter calls an overridable
 * hook.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Derived types supply the render target and text measurement. Every method that touches the
    /// tree throws ChartFormatException until beginRender has run, because currentGroup and root
    /// are null before that.
    /// </summary>
    internal abstract class ChartRendererBase : IRenderer2, IStyle2
    {
        private readonly string defaultFontFamily;
        private double? fillOpacityValue;
        private IColor fillValue;
        private double? strokeOpacityValue;
        private IColor strokeValue;
        private double? strokeWidthValue;
        private bool? scalingStrokeValue;
        private string strokeDasharrayValue;
        private string fontSizeValue;
        private string fontFamilyValue;
        private string fontWeightValue;
        private FontStyle? fontStyleValue;
        private double? textOpacityValue;
        private string textFillValue;
        private bool? textOverlineValue;
        private bool? textLineThroughValue;
        private bool? textUnderlineValue;
        private TextWritingMode? textWritingModeValue;
        /// <summary>
        /// Top of the element tree, created by beginRender. It is never cleared here, so a second
        /// endRender draws the same tree again.
        /// </summary>
        private ISizedContainer root;
        /// <summary>
        /// Threshold used by AllValuesEqual; two values count as equal when they differ by no more
        /// than this.
        /// </summary>
        protected readonly double tolerance;
        protected readonly double halfStep;
        protected readonly double unitLength;
        /// <summary>
        /// Container that receives new elements. startGroup moves it to a new child group and
        /// endGroup moves it to the parent, so calls must pair to keep later elements in the
        /// intended group.
        /// </summary>
        protected IContainerElement currentGroup;

        /// <summary>
        /// Called only from endRender, once per call, and only when a root exists.
        /// </summary>
        protected abstract IRenderTarget CreateRenderSource();

        /// <summary>
        /// Derived types measure text with their own font handling; nothing in this class calls it.
        /// </summary>
        public abstract ISize measureString(string text);

        /// <summary>
        /// Stroke width starts at 1 and the font family starts at the default family. Every other
        /// style value starts unset. GetDefaultFontFamily is virtual and runs here twice, before
        /// any derived constructor body, so an override cannot rely on fields that a derived
        /// constructor sets.
        /// </summary>
        public ChartRendererBase()
        {
            tolerance = ChartDataLoader.GetDoubleValue(70);
            halfStep = ChartDataLoader.GetDoubleValue(1);
            textFillValue = null;
            textUnderlineValue = default(bool?);
            scalingStrokeValue = default(bool?);
            textWritingModeValue = default(TextWritingMode?);
            fillValue = null;
            fontStyleValue = default(FontStyle?);
            defaultFontFamily = GetDefaultFontFamily();
            fontFamilyValue = GetDefaultFontFamily();
            root = null;
            textLineThroughValue = default(bool?);
            textOpacityValue = default(double?);
            strokeWidthValue = 1.0d;
            strokeOpacityValue = default(double?);
            strokeDasharrayValue = null;
            strokeValue = null;
            currentGroup = null;
            fontWeightValue = null;
            unitLength = ChartDataLoader.GetDoubleValue(1);
            textOverlineValue = default(bool?);
            fillOpacityValue = default(double?);
            fontSizeValue = null;
        }

        /// <summary>
        /// Calling this again replaces the root and discards any elements recorded since the last
        /// call.
        /// </summary>
        public virtual void beginRender()
        {
            root = CreateRenderRoot();
            currentGroup = root;
        }

        /// <summary>
        /// Does nothing if beginRender was never called.
        /// </summary>
        public virtual void endRender()
        {
            if (root != null)
            {
                root.draw(CreateRenderSource());
            }
        }

        /// <summary>
        /// Sizes the root container, replacing the size CreateRenderRoot gave it. Must follow
        /// beginRender.
        /// </summary>
        public virtual void setViewportSize(double width, double height)
        {
            if (root == null)
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
            else
            {
                root.width = width;
                root.height = height;
            }
        }

        /// <summary>
        /// The new group is attached to the current group's children before it becomes current, so
        /// its own children nest inside it in call order.
        /// </summary>
        public virtual void startGroup(string className = null, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                GroupItem group = new GroupItem(currentGroup, className, region, matrix);
                ArrayExtensions.Push<IElement>(currentGroup.children, group);
                currentGroup = group;
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Closes the group opened by the latest unmatched startGroup. After the last open group is
        /// closed, currentGroup points at the root again.
        /// </summary>
        public virtual void endGroup()
        {
            if (currentGroup != null)
            {
                currentGroup = currentGroup.parent;
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Like every draw method below, this only records an element under the current group;
        /// nothing is painted until endRender. Passing this lets the element take its style from
        /// the renderer.
        /// </summary>
        public virtual void drawString(string text, double x, double y, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                TextLabel item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new TextLabel(currentGroup, text, x, y, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// The path, fill rule, caps and joins go unchanged to the recorded element.
        /// </summary>
        public virtual void drawPath(IPath path, PathFillType fillType, LineCap lineCap, LineJoin lineJoin, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                PathShape item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new PathShape(currentGroup, path, fillType, lineCap, lineJoin, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        public virtual void drawRect(double x, double y, double width, double height, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                RectShape item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new RectShape(currentGroup, x, y, width, height, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Records a single segment from (x1, y1) to (x2, y2).
        /// </summary>
        public virtual void drawLine(double x1, double y1, double x2, double y2, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                LineItem item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new LineItem(currentGroup, x1, y1, x2, y2, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// The coordinate lists go to the element as given; their lengths are not checked here.
        /// </summary>
        public virtual void drawLines(List<double> xs, List<double> ys, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                PolylineItem item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new PolylineItem(currentGroup, xs, ys, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Same as drawLines, but the recorded element is a polygon.
        /// </summary>
        public virtual void drawPolygon(List<double> xs, List<double> ys, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                PolygonElement item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new PolygonElement(currentGroup, xs, ys, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        public virtual void drawEllipse(double x, double y, double width, double height, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                EllipseItem item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new EllipseItem(currentGroup, x, y, width, height, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// The image and its destination box go to the recorded element.
        /// </summary>
        public virtual void drawImage(IImageInfo image, double x, double y, double width, double height, IRegion region = null, IMatrix matrix = null)
        {
            if (currentGroup != null)
            {
                ImageItem item;
                ArrayExtensions.Push<IElement>(currentGroup.children, item = new ImageItem(currentGroup, image, x, y, width, height, this, region, matrix));
            }
            else
            {
                throw new ChartFormatException((ErrorCode)ChartDataLoader.GetIntValue(6), Array.Empty<object>());
            }
        }

        /// <summary>
        /// Gives the root a starting size from ChartDataLoader. setViewportSize sets the real size
        /// later. Override this to use another root container.
        /// </summary>
        protected virtual ISizedContainer CreateRenderRoot()
        {
            return new ShapeGroup(ChartDataLoader.GetDoubleValue(0), ChartDataLoader.GetDoubleValue(0));
        }

        /// <summary>
        /// The result becomes both the fallback family and the starting font family, and the
        /// fontFamily setter appends it to requested families.
        /// </summary>
        protected virtual string GetDefaultFontFamily()
        {
            return FontDefaults.DefaultFontFamily();
        }

        /// <summary>
        /// Compares each value, including the first, against the first value only, not against each
        /// other. With first = 0 and tolerance t, the list [0, -t, t] returns true even though the
        /// last two values differ by 2t.
        /// </summary>
        protected bool AllValuesEqual(List<double> values)
        {
            var first = ArrayExtensions.Get<double>(values, 0);
            using (List<double>.Enumerator enumerator = values.GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    if (MathHelper.abs(enumerator.Current - first) > tolerance)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Like the other plain style setters below, this stores the value and calls its hook every
        /// time, even when the value is unchanged; fontFamily is the exception.
        /// </summary>
        public double? fillOpacity
        {
            get
            {
                return fillOpacityValue;
            }

            set
            {
                fillOpacityValue = value;
                OnFillOpacityChanged();
            }
        }

        /// <summary>
        /// Empty here, as is every change hook in this class; a derived type can override them to
        /// react to style changes.
        /// </summary>
        protected virtual void OnFillOpacityChanged()
        {
        }

        public IColor Fill
        {
            get
            {
                return fillValue;
            }

            set
            {
                fillValue = value;
                OnFillChanged();
            }
        }

        protected virtual void OnFillChanged()
        {
        }

        public double? strokeOpacity
        {
            get
            {
                return strokeOpacityValue;
            }

            set
            {
                strokeOpacityValue = value;
                OnStrokeOpacityChanged();
            }
        }

        protected virtual void OnStrokeOpacityChanged()
        {
        }

        public IColor stroke
        {
            get
            {
                return strokeValue;
            }

            set
            {
                strokeValue = value;
                OnStrokeChanged();
            }
        }

        protected virtual void OnStrokeChanged()
        {
        }

        /// <summary>
        /// Starts at 1 from the constructor, while the other numeric style values start unset.
        /// </summary>
        public double? strokeWidth
        {
            get
            {
                return strokeWidthValue;
            }

            set
            {
                strokeWidthValue = value;
                OnStrokeWidthChanged();
            }
        }

        protected virtual void OnStrokeWidthChanged()
        {
        }

        public string strokeDasharray
        {
            get
            {
                return strokeDasharrayValue;
            }

            set
            {
                strokeDasharrayValue = value;
                OnStrokeDasharrayChanged();
            }
        }

        protected virtual void OnStrokeDasharrayChanged()
        {
        }

        public bool? scalingStroke
        {
            get
            {
                return scalingStrokeValue;
            }

            set
            {
                scalingStrokeValue = value;
                OnScalingStrokeChanged();
            }
        }

        protected virtual void OnScalingStrokeChanged()
        {
        }

        /// <summary>
        /// Stores the requested family list with the default family appended as a fallback, unless
        /// the request already mentions the default.
        /// </summary>
        public string fontFamily
        {
            get
            {
                return fontFamilyValue;
            }

            set
            {
                // Compares against the stored value, which may already include the appended
                // default. Setting "Georgia" a second time after it became "Georgia,Sans" is not
                // equal, so the value is rebuilt and the hook fires again.
                if (value != fontFamilyValue)
                {
                    // A substring test, so any value that contains the default family's text
                    // anywhere, even inside a longer name, is stored as given.
                    if (value != null && StringExtensions.indexOf(value, defaultFontFamily) >= 0)
                    {
                        fontFamilyValue = value;
                    }
                    else
                    {
                        // A value that this helper treats as null or empty falls through to the
                        // default family alone.
                        if (!EnumHelpers._isNullOrEmptyString(value))
                        {
                            // Splits the request on commas, appends the default family's parts and
                            // rejoins them. With a default of "Sans", "Georgia,Serif" becomes
                            // "Georgia,Serif,Sans".
                            var families = StringExtensions.split(value, ",");
                            families = ArrayExtensions.concat<string>(families, StringExtensions.split(defaultFontFamily, ","));
                            fontFamilyValue = ArrayExtensions.Join<string>(families, ",");
                        }
                        else
                        {
                            fontFamilyValue = defaultFontFamily;
                        }
                    }

                    // Fires only when the incoming value differs from the stored one.
                    OnFontFamilyChanged();
                }
            }
        }

        protected virtual void OnFontFamilyChanged()
        {
        }

        public string fontSize
        {
            get
            {
                return fontSizeValue;
            }

            set
            {
                fontSizeValue = value;
                OnFontSizeChanged();
            }
        }

        protected virtual void OnFontSizeChanged()
        {
        }

        public string fontWeight
        {
            get
            {
                return fontWeightValue;
            }

            set
            {
                fontWeightValue = value;
                OnFontWeightChanged();
            }
        }

        protected virtual void OnFontWeightChanged()
        {
        }

        public FontStyle? fontStyle
        {
            get
            {
                return fontStyleValue;
            }

            set
            {
                fontStyleValue = value;
                OnFontStyleChanged();
            }
        }

        protected virtual void OnFontStyleChanged()
        {
        }

        public double? textOpacity
        {
            get
            {
                return textOpacityValue;
            }

            set
            {
                textOpacityValue = value;
                OnTextOpacityChanged();
            }
        }

        protected virtual void OnTextOpacityChanged()
        {
        }

        public string textFill
        {
            get
            {
                return textFillValue;
            }

            set
            {
                textFillValue = value;
                OnTextFillChanged();
            }
        }

        protected virtual void OnTextFillChanged()
        {
        }

        public bool? textOverline
        {
            get
            {
                return textOverlineValue;
            }

            set
            {
                textOverlineValue = value;
                OnTextOverlineChanged();
            }
        }

        protected virtual void OnTextOverlineChanged()
        {
        }

        public bool? textLineThrough
        {
            get
            {
                return textLineThroughValue;
            }

            set
            {
                textLineThroughValue = value;
                OnTextLineThroughChanged();
            }
        }

        public bool? textUnderline
        {
            get
            {
                return textUnderlineValue;
            }

            set
            {
                textUnderlineValue = value;
                OnTextUnderlineChanged();
            }
        }

        /// <summary>
        /// Hooks for textLineThrough and textUnderline, called from their setters above.
        /// </summary>
        protected virtual void OnTextLineThroughChanged()
        {
        }

        protected virtual void OnTextUnderlineChanged()
        {
        }

        /// <summary>
        /// Unset by default like the other text settings; the hook below runs on every assignment.
        /// </summary>
        public TextWritingMode? textWritingMode
        {
            get
            {
                return textWritingModeValue;
            }

            set
            {
                textWritingModeValue = value;
                OnTextWritingModeChanged();
            }
        }

        protected virtual void OnTextWritingModeChanged()
        {
        }
    }
}
