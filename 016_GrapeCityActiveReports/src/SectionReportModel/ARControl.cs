using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using GrapeCity.ActiveReports.Core.Document;
using GrapeCity.ActiveReports.Core.Document.Drawing;
using GrapeCity.ActiveReports.Document.Section;
using Page = GrapeCity.ActiveReports.Document.Section.Page;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.SectionReportModel
{
    /// <summary>
    /// The base of the controls that the sections of a section report hold: name, bounds (inches, relative to
    /// the section), data binding, style and border, and the engine side (<see cref="WatermarkImage"/>) that
    /// sizes, saves, restores and draws the control while its section is laid out.
    /// </summary>
    public abstract class ARControl : IComponent, IDisposable, WatermarkImage
    {
        protected internal PointF m_location;
        protected internal SizeF m_size;
        internal object m_theReport;
        internal bool m_bBelowSectionHeight;
        private ISite _site;
        private string _name;
        private bool _visible = true;
        private string _dataField;
        private Border _border = new Border();

        /// <summary>Raised when the control is disposed.</summary>
        public event EventHandler Disposed;

        [Browsable(false)]
        public ISite Site
        {
            get { return _site; }
            set { _site = value; }
        }

        /// <summary>The name of the control, by which scripts and the report find it.</summary>
        public string Name
        {
            get { return _site != null ? _site.Name : _name; }
            set
            {
                _name = value;
                if (_site != null)
                    _site.Name = value;
            }
        }

        /// <summary>The section that holds the control.</summary>
        [Browsable(false)]
        public Section Parent { get; internal set; }

        /// <summary>The top left corner of the control in its section, in inches.</summary>
        public PointF Location
        {
            get { return m_location; }
            set { m_location = value; }
        }

        /// <summary>The size of the control, in inches.</summary>
        public SizeF Size
        {
            get { return m_size; }
            set
            {
                m_size = value;
                InternalSizeChanged();
            }
        }

        public float Left
        {
            get { return m_location.X; }
            set { m_location.X = value; }
        }

        public float Top
        {
            get { return m_location.Y; }
            set { m_location.Y = value; }
        }

        public float Width
        {
            get { return m_size.Width; }
            set { Size = new SizeF(value, m_size.Height); }
        }

        public float Height
        {
            get { return m_size.Height; }
            set { Size = new SizeF(m_size.Width, value); }
        }

        /// <summary>Whether the control is drawn.</summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>The field (or "=expression") whose value the control shows.</summary>
        public string DataField
        {
            get { return _dataField; }
            set { _dataField = value; }
        }

        /// <summary>Data kept with the control for the user's code.</summary>
        public object Tag { get; set; }

        /// <summary>The border drawn around the control.</summary>
        public Border Border
        {
            get { return _border; }
            set { _border = value ?? new Border(); }
        }

        private CssStyleRule _style;

        /// <summary>The style rule of the control: its CSS text over the class it names in the report's style sheet.</summary>
        internal CssStyleRule StyleRule
        {
            get
            {
                if (_style == null)
                {
                    _style = new CssStyleRule();
                    var sheet = ((Internal.IStyleSheetProvider)Report)?.StyleSheet;
                    if (sheet != null)
                        _style.SetStyleSheet(sheet);
                }
                return _style;
            }
        }

        /// <summary>The CSS text of the control's own style ("font-size: 12pt; color: Red").</summary>
        public string Style
        {
            get { return StyleRule.CSSText; }
            set { StyleRule.CSSText = value; }
        }

        /// <summary>The class of the report's style sheet that the control's style inherits from.</summary>
        public string ClassName
        {
            get { return StyleRule.ClassName; }
            set { StyleRule.ClassName = value; }
        }

        /// <summary>Puts the style of the control under the style sheet given.</summary>
        internal void SetStyleSheet(DDCssLib.StyleSheet styleSheet)
        {
            StyleRule.SetStyleSheet(styleSheet);
        }

        /// <summary>
        /// Draws text in the bounds (inches) with the control's style: font, color, alignment and background;
        /// the text is broken into lines for the width by the page's text layout.
        /// </summary>
        protected void RenderText(DrawCanvas page, string text, RectangleF bounds, bool wrap)
        {
            var style = StyleRule;
            if (style.BackColor != Color.Empty && style.BackColor.A != 0)
            {
                page.BackColor = style.BackColor;
                page.FillRect(bounds);
            }
            if (string.IsNullOrEmpty(text))
                return;
            page.Font = style.Font;
            page.ForeColor = style.ForeColor;
            page.TextAlignment = ToTextAlignment(style.TextAlign);
            page.VerticalTextAlignment = style.VerticalAlign == DDCssLib.ddVerticalAlignTypes.Middle ? VerticalTextAlignment.Middle
                : style.VerticalAlign == DDCssLib.ddVerticalAlignTypes.Bottom ? VerticalTextAlignment.Bottom : VerticalTextAlignment.Top;
            page.WrapMode = wrap ? WrapMode.WordWrap : WrapMode.NoWrap;
            page.DrawText(LayoutLines(page.TextLayout, text, bounds.Width, wrap), bounds.X, bounds.Y, bounds.Width, bounds.Height);
        }

        /// <summary>Draws the text in the control's bounds, clipped to the part between startPos and endPos, and the border.</summary>
        protected void RenderTextControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos, string text, bool wrap)
        {
            var bounds = new RectangleF(pageOffset.X + m_location.X, pageOffset.Y + m_location.Y, m_size.Width, m_size.Height);
            page.SaveClip();
            page.IntersectClip(bounds.X, bounds.Y + startPos, bounds.Width, endPos - startPos);
            RenderText(page, text, bounds, wrap);
            page.RestoreClip();
            RenderBorder(page, bounds);
        }

        /// <summary>The lines of the text in the width (inches) with the control's font.</summary>
        internal string[] LayoutLines(ITextLayoutService textLayout, string text, float width, bool wrap)
        {
            if (textLayout == null)
                return text.Replace("\r\n", "\n").Split('\n');
            var result = textLayout.Layout(text, StyleRule.Font, width, new TextLayoutParams { WrapMode = wrap ? WrapMode.WordWrap : WrapMode.NoWrap, MultiLine = true });
            return result.Strings;
        }

        /// <summary>The height (inches) the text takes in the width with the control's font.</summary>
        internal float MeasureTextHeight(string text, float width)
        {
            var textLayout = Report?.TextLayout;
            if (textLayout == null || string.IsNullOrEmpty(text))
                return 0;
            return textLayout.Layout(text, StyleRule.Font, width, new TextLayoutParams { WrapMode = WrapMode.WordWrap, MultiLine = true }).Size.Height;
        }

        private static TextAlignment ToTextAlignment(DDCssLib.ddTextAlignTypes align)
        {
            switch (align)
            {
                case DDCssLib.ddTextAlignTypes.Right: return TextAlignment.Right;
                case DDCssLib.ddTextAlignTypes.Center: return TextAlignment.Center;
                case DDCssLib.ddTextAlignTypes.Justify: return TextAlignment.Justify;
                default: return TextAlignment.Left;
            }
        }

        /// <summary>The part of the section the control takes, with its border; set while the section is split.</summary>
        internal RectangleF SpanRect;

        /// <summary>The bounds of the control in its section, in inches.</summary>
        internal RectangleF GetBounds()
        {
            return new RectangleF(m_location, m_size);
        }

        internal void SetBounds(float left, float top, float width, float height)
        {
            m_location = new PointF(left, top);
            Size = new SizeF(width, height);
        }

        internal void SetBounds(RectangleF bounds) => SetBounds(bounds.X, bounds.Y, bounds.Width, bounds.Height);

        /// <summary>Whether the name can name a control: a letter or underscore, then letters, digits and underscores.</summary>
        public static bool IsNameValid(string name)
            => !string.IsNullOrEmpty(name) && (char.IsLetter(name[0]) || name[0] == '_') && name.All(c => char.IsLetterOrDigit(c) || c == '_');

        /// <summary>The name with each character a name cannot hold turned into an underscore, and an underscore put before a leading digit.</summary>
        public static string ParseAndCorrectName(string name)
        {
            if (string.IsNullOrEmpty(name))
                return "_";
            var corrected = new string(name.Select(c => char.IsLetterOrDigit(c) || c == '_' ? c : '_').ToArray());
            return char.IsLetter(corrected[0]) || corrected[0] == '_' ? corrected : "_" + corrected;
        }

        /// <summary>The name followed by the first number (1, 2, ...) that makes it none of the names taken (kept in lower case).</summary>
        public static string IncrementallyNameItem(string name, System.Collections.IList names)
        {
            for (int i = 1; ; i++)
            {
                var candidate = name + i.ToString(CultureInfo.InvariantCulture);
                if (!names.Contains(candidate.ToLower()))
                    return candidate;
            }
        }

        /// <summary>The space kept free inside the bounds of content drawn in a box, in inches (one point).</summary>
        protected const float PADDING = 1f / 72f;

        /// <summary>The scale of horizontal measures of the content to those of the page.</summary>
        protected float xMultiplier => 1f;

        /// <summary>The scale of vertical measures of the content to those of the page.</summary>
        protected float yMultiplier => 1f;

        /// <summary>How the report draws: with GDI or the same on every platform.</summary>
        protected internal GrapeCity.ActiveReports.Document.CompatibilityModes CompatibilityMode => Report?.CompatibilityMode ?? GrapeCity.ActiveReports.Document.CompatibilityModes.GDI;

        /// <summary>The resolution and scale of the device the report lays out for.</summary>
        protected internal DeviceInfo DeviceInfo => Report?.DeviceInfo ?? DeviceInfo.Default;

        /// <summary>Finds the resources (images, files) the control names, relative to the report.</summary>
        protected internal ResourceLocator ResourceLocator => Report?.ResourceLocator;

        /// <summary>The report the control's section belongs to.</summary>
        internal SectionReport Report => m_theReport as SectionReport ?? Parent?._report;

        /// <summary>The kind of control the page records for the area it draws.</summary>
        protected virtual ControlType ControlType => ControlType.Invalid;

        /// <summary>The area of the page that the part of the control between startPos and endPos takes.</summary>
        protected virtual RectangleF GetControlBounds(PointF pageOffset, float startPos, float endPos)
        {
            return new RectangleF(m_location.X + pageOffset.X, m_location.Y + pageOffset.Y + startPos, m_size.Width, endPos - startPos);
        }

        /// <summary>Called after the size changed.</summary>
        internal virtual void InternalSizeChanged()
        {
        }

        /// <summary>
        /// Draws the part of the control between startPos and endPos (inches from its top) on the page, with
        /// the section's top left corner at pageOffset.
        /// </summary>
        internal void Render(Page page, PointF pageOffset, float startPos, float endPos, DeviceInfo deviceInfo, ITextLayoutService textLayout, IImageConverterService imageConverter)
        {
            if (!Visible)
                return;
            var canvas = new DrawCanvas(deviceInfo, textLayout, imageConverter, page);
            RenderOnPage(page, canvas, pageOffset, startPos, endPos);
            if (ControlType != ControlType.Invalid)
                page.AddControlInfo(ControlType, GetControlBounds(pageOffset, startPos, endPos));
        }

        /// <summary>Draws the control on the page through its canvas.</summary>
        internal virtual void RenderOnPage(Page page, DrawCanvas canvas, PointF pageOffset, float startPos, float endPos)
        {
            ((WatermarkImage)this).Render(canvas, pageOffset, startPos, endPos);
        }

        /// <summary>Draws the control itself; the base draws nothing.</summary>
        protected virtual void RenderControl(DrawCanvas page, PointF pageOffset, float startPos, float endPos)
        {
        }

        /// <summary>Draws the border lines of the control's bounds on the page.</summary>
        protected void RenderBorder(DrawCanvas page, RectangleF bounds)
        {
            page.DrawBorder(Border, bounds.Left, bounds.Top, bounds.Width, bounds.Height);
        }

        /// <summary>The size the control needs for its content; the base keeps its size.</summary>
        protected virtual bool FlexSizeCore(ref SizeF size)
        {
            return false;
        }

        /// <summary>Sets the value the control shows from its data field.</summary>
        protected virtual void SetDefaultBoundValue(object value)
        {
        }

        /// <summary>Sets the second value some controls bind (a barcode's supplement, a distinct field).</summary>
        protected virtual void SetSecondaryBoundValue(object value)
        {
        }

        /// <summary>Writes the state that changes from record to record, for the layout to put back before drawing.</summary>
        protected virtual void QuickSave(BinaryWriter binWriter)
        {
            binWriter.Write(m_location.X);
            binWriter.Write(m_location.Y);
            binWriter.Write(m_size.Width);
            binWriter.Write(m_size.Height);
            binWriter.Write(_visible);
        }

        /// <summary>Reads back what <see cref="QuickSave"/> wrote.</summary>
        protected virtual void QuickLoad(BinaryReader binReader)
        {
            m_location = new PointF(binReader.ReadSingle(), binReader.ReadSingle());
            m_size = new SizeF(binReader.ReadSingle(), binReader.ReadSingle());
            _visible = binReader.ReadBoolean();
        }

        /// <summary>
        /// Writes the control as an element of a layout: name, bounds in twips (1440 to the inch), data
        /// field, visibility and border.
        /// </summary>
        protected virtual bool WriteXml(XmlElement controlNode)
        {
            PlatformHelper.WriteStringAttr(controlNode, "Name", Name ?? string.Empty);
            PlatformHelper.WriteSingleAttr(controlNode, "Left", m_location.X * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "Top", m_location.Y * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "Width", m_size.Width * 1440f);
            PlatformHelper.WriteSingleAttr(controlNode, "Height", m_size.Height * 1440f);
            if (!string.IsNullOrEmpty(_dataField))
                PlatformHelper.WriteStringAttr(controlNode, "DataField", _dataField);
            if (!_visible)
                PlatformHelper.WriteBoolAttr(controlNode, "Visible", _visible);
            if (!string.IsNullOrEmpty(ClassName) && ClassName != "Normal")
                PlatformHelper.WriteStringAttr(controlNode, "ClassName", ClassName);
            if (!string.IsNullOrEmpty(StyleRule.CSSText))
                PlatformHelper.WriteStringAttr(controlNode, "Style", StyleRule.CSSText);
            Border.WriteXml(controlNode);
            return true;
        }

        /// <summary>Reads what <see cref="WriteXml"/> writes.</summary>
        protected virtual bool ReadXml(XmlNode controlNode)
        {
            string name = null;
            if (ReportAttributes.ReadString(controlNode, "Name", ref name))
                Name = name;
            float left = 0, top = 0, width = 0, height = 0;
            ReportAttributes.ReadSingle(controlNode, "Left", ref left);
            ReportAttributes.ReadSingle(controlNode, "Top", ref top);
            ReportAttributes.ReadSingle(controlNode, "Width", ref width);
            ReportAttributes.ReadSingle(controlNode, "Height", ref height);
            m_location = new PointF(left / 1440f, top / 1440f);
            Size = new SizeF(width / 1440f, height / 1440f);
            string dataField = null;
            if (ReportAttributes.ReadString(controlNode, "DataField", ref dataField))
                _dataField = dataField;
            _visible = true;
            ReportAttributes.ReadBool(controlNode, "Visible", ref _visible);
            string className = null;
            if (ReportAttributes.ReadString(controlNode, "ClassName", ref className))
                ClassName = className;
            string style = null;
            if (ReportAttributes.ReadString(controlNode, "Style", ref style))
                Style = style;
            Border.ReadXml(controlNode);
            return true;
        }

        internal bool WriteControlXml(XmlElement controlNode) => WriteXml(controlNode);

        internal bool ReadControlXml(XmlNode controlNode) => ReadXml(controlNode);

        /// <summary>Raised when a property changed, for a designer to see.</summary>
        internal void RaiseOnComponentChanged()
        {
        }

        /// <summary>Called when the control gets a new identity for the next record; the base keeps nothing per identity.</summary>
        protected virtual void NewIdentity(int cookie)
        {
        }

        void WatermarkImage.NewIdentity(int cookie) => NewIdentity(cookie);

        void WatermarkImage.Render(DrawCanvas page, PointF pageOffset, float startPos, float endPos) => RenderControl(page, pageOffset, startPos, endPos);

        bool WatermarkImage.SupportsFlexSize() => SupportsFlexSizeCore();

        /// <summary>Whether the control can grow or shrink with its content.</summary>
        protected virtual bool SupportsFlexSizeCore() => false;

        bool WatermarkImage.FlexSize(ref SizeF size) => FlexSizeCore(ref size);

        bool WatermarkImage.CalcCut(ref float pos) => CalcCutCore(ref pos);

        /// <summary>
        /// Moves pos (inches from the control's top) up to where the control can be cut between two pages;
        /// false when it cannot be cut there.
        /// </summary>
        protected virtual bool CalcCutCore(ref float pos) => CanCutCore(pos);

        bool WatermarkImage.CanCut(float pos) => CanCutCore(pos);

        // The engine asks through the interface, so that a control that implements it again (a rich text box) answers itself.
        internal bool SupportsFlexSize() => ((WatermarkImage)this).SupportsFlexSize();

        internal bool FlexSize(ref SizeF size) => ((WatermarkImage)this).FlexSize(ref size);

        internal bool CalcCut(ref float pos) => ((WatermarkImage)this).CalcCut(ref pos);

        internal bool CanCut(float pos) => ((WatermarkImage)this).CanCut(pos);


        /// <summary>Whether the control can be cut between pages at pos; a whole control can, above or below it.</summary>
        protected virtual bool CanCutCore(float pos) => pos <= 0 || pos >= m_size.Height;

        void WatermarkImage.SetDefaultBoundValue(object val) => SetDefaultBoundValue(val);

        void WatermarkImage.SetSecondaryBoundValue(object val) => SetSecondaryBoundValue(val);

        void WatermarkImage.QuickSave(BinaryWriter binWriter) => QuickSave(binWriter);

        void WatermarkImage.QuickLoad(BinaryReader binReader) => QuickLoad(binReader);

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
                Disposed?.Invoke(this, EventArgs.Empty);
        }

        public override string ToString() => Name ?? GetType().Name;
    }
}
