/*
 * Sizes and draws a speech-bubble label with a triangular pointer on one side, and supports hit
 * testing on the drawn outline. _refresh measures the wrapped text and derives the bubble size,
 * the padding and the pointer size from the surface font. The pointer-type setters then widen or
 * heighten the bubble to make room for the pointer. Draw traces the rounded outline and pointer
 * into _pathData, and that same path is the only hit point. A pointer setter relies on
 * pointerSize, which only _refresh sets, and a later _refresh replaces _bubbleSize and drops the
 * pointer's extra length.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal class BubblePointerShape : HitTestableShape, ChartItemBase, IShapeGeometry
{
    /// <summary>
    /// Shared base styles, created lazily once per type and cloned before each use so per-instance
    /// options never alter them.
    /// </summary>
    static IStyle2 _backgroundBaseStyle;
    static IStyle2 _textBaseStyle;

    /// <summary>
    /// Only _setText raises the refresh flag; the constructor sets it directly.
    /// </summary>
    string _text;
    /// <summary>
    /// Outer size of the whole shape, text plus stroke, padding and pointer; it stays null until
    /// the first _refresh, and Draw and _junction return early while it is null.
    /// </summary>
    ISize _bubbleSize;
    ISize _textSize;
    /// <summary>
    /// Outline built by the last Draw; hit testing uses it, so hit tests follow the most recent
    /// drawing.
    /// </summary>
    IPath _pathData;
    BubblePointerType _pointerType;
    ISize _pointerSize;
    /// <summary>
    /// Set by _refresh and used both as the corner radius in BuildBubblePath and as the horizontal
    /// indent of the text in Draw.
    /// </summary>
    double _padding;
    TextMeasureCache _textMeasurer;
    bool _needRefresh;
    TextStyle _textStyle;
    BackgroundStyle _backgroundStyle;
    JunctionLayouter _junctionLayouter;

    public ISize pointerSize
    {
        get { return _pointerSize; }
        set { _pointerSize = value; }
    }

    public TextStyle textStyle
    {
        get
        {
            return _textStyle;
        }
        set
        {
            _textStyle = value;
        }
    }

    public BackgroundStyle backgroundStyle
    {
        get
        {
            return _backgroundStyle;
        }
        set
        {
            _backgroundStyle = value;
        }
    }

    public JunctionLayouter junctionLayouter
    {
        get
        {
            return _junctionLayouter;
        }
        set
        {
            _junctionLayouter = value;
        }
    }

    public BubblePointerShape(string text)
    {
        _pointerType = BubblePointerType.Bottom;
        _needRefresh = true;
        _textMeasurer = null;
        _text = text;
    }

    /// <summary>
    /// Synchronized on a static method locks on the type, so concurrent first calls build only one
    /// base style.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    static IStyle2 GetBackgroundBaseStyle()
    {
        if (_backgroundBaseStyle == null)
        {
            _backgroundBaseStyle = StyleBuilder._buildStyle(null, TextResources.DecodeText("", 61795), null, TextResources.DecodeText("", 61051), 0, null, null);
        }
        return _backgroundBaseStyle;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    static IStyle2 GetTextBaseStyle()
    {
        if (_textBaseStyle == null)
        {
            _textBaseStyle = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
            _textBaseStyle.textFill = "#000000";
            _textBaseStyle.fontSize = "7";
        }
        return _textBaseStyle;
    }

    public string _getText()
    {
        return _text;
    }

    public void _setText(string text)
    {
        // Equal text leaves the refresh flag untouched, so re-setting the same string causes no
        // re-measure.
        if (_text != text)
        {
            _text = text;
            MarkForRefresh();
        }
    }

    protected void MarkForRefresh()
    {
        _needRefresh = true;
    }

    protected override List<IPath> GetHitPoints()
    {
        return new List<IPath>{_pathData};
    }

    IStyle2 GetTextStyle()
    {
        // The clone is taken before the instance's text options are applied, so the cached base
        // style keeps its defaults.
        IStyle2 style = ShapeStyleCloner._styleCloneMaker._cloneOf(GetTextBaseStyle());
        ChartOptionConverter._applyTextStyleOption(style, textStyle);
        return style;
    }

    IStyle2 GetBackgroundStyle()
    {
        IStyle2 style = ShapeStyleCloner._styleCloneMaker._cloneOf(GetBackgroundBaseStyle());
        ChartOptionConverter._applyDataLabelStyleFromStyleOption(style, backgroundStyle);
        return style;
    }

    /// <summary>
    /// The box starts at the origin, so callers position the shape through a transform rather than
    /// through the box.
    /// </summary>
    public override IRectangle GetBox()
    {
        return new Rectangle(0, 0, _bubbleSize.width, _bubbleSize.height);
    }

    /// <summary>
    /// Adds the pointer height to the width for Left or Right and to the height for Top or Bottom;
    /// each call adds again, so two calls grow the bubble twice. Any value other than Left, Right
    /// or Top is treated as Bottom.
    /// </summary>
    public void _setPointerType(BubblePointerType p)
    {
        double pointerHeight = pointerSize.height;
        switch (p)
        {
            case BubblePointerType.Left:
                _bubbleSize.width += pointerHeight;
                _pointerType = BubblePointerType.Left;
                break;

            case BubblePointerType.Right:
                _bubbleSize.width += pointerHeight;
                _pointerType = BubblePointerType.Right;
                break;

            case BubblePointerType.Top:
                _bubbleSize.height += pointerHeight;
                _pointerType = BubblePointerType.Top;
                break;

            default:
                _bubbleSize.height += pointerHeight;
                _pointerType = BubblePointerType.Bottom;
                break;
        }
    }

    /// <summary>
    /// Same sizing as _setPointerType, but the side comes from an integer code mapped by
    /// ConvertPointerType.
    /// </summary>
    public void _setPointerTypeWithIndex(int i)
    {
        BubblePointerType p = ConvertPointerType(i);
        double pointerHeight = pointerSize.height;
        switch (p)
        {
            case BubblePointerType.Left:
                _bubbleSize.width += pointerHeight;
                _pointerType = BubblePointerType.Left;
                break;

            case BubblePointerType.Right:
                _bubbleSize.width += pointerHeight;
                _pointerType = BubblePointerType.Right;
                break;

            case BubblePointerType.Top:
                _bubbleSize.height += pointerHeight;
                _pointerType = BubblePointerType.Top;
                break;

            default:
                _bubbleSize.height += pointerHeight;
                _pointerType = BubblePointerType.Bottom;
                break;
        }
    }

    /// <summary>
    /// Maps 1 to Top, 2 to Left and 3 to Right; every other value, including 0 and negatives, maps
    /// to Bottom.
    /// </summary>
    BubblePointerType ConvertPointerType(int i)
    {
        if (i == 1)
        {
            return BubblePointerType.Top;
        }
        else if (i == 2)
        {
            return BubblePointerType.Left;
        }
        else if (i == 3)
        {
            return BubblePointerType.Right;
        }
        else
        {
            return BubblePointerType.Bottom;
        }
    }

    public override IPoint _junction(IMatrix matrix, PointAttachmentInfo info)
    {
        // Returns null before the first refresh, because no size exists to attach to yet.
        if (_bubbleSize == null)
        {
            return null;
        }

        if (junctionLayouter == null)
        {
            // Without a layouter the pointer is forced to Bottom, which also adds the pointer
            // height, and the junction is the bottom-centre of the box mapped through the matrix.
            _setPointerType(BubblePointerType.Bottom);
            IRectangle box = GetBox();
            return PointTransforms._transformPoint(matrix, new Point2D(box.center.X, box.bottom), null);
        }
        return junctionLayouter._getJunction(matrix, info);
    }

    double GetFontSize(IRenderSurface surface)
    {
        string fontSize = surface.fontSize;
        // When the surface has no font size, a default from ChartDataLoader is used; otherwise the
        // string is parsed as an integer with a fallback value.
        if (fontSize == null)
        {
            return ChartDataLoader.GetDoubleValue(43);
        }
        return DoubleHelper.parseInt(fontSize, ChartDataLoader.GetIntValue(6));
    }

    double GetLineHeight(IRenderSurface surface)
    {
        return GetFontSize(surface) * ChartDataLoader.GetDoubleValue(29);
    }

    /// <summary>
    /// Both pointer dimensions scale with the font size; width is the base of the triangle and
    /// height is how far it sticks out.
    /// </summary>
    ISize GetPointerSize(IRenderSurface surface)
    {
        double fontSize = GetFontSize(surface);
        return new RegionSize(fontSize * ChartDataLoader.GetDoubleValue(34), fontSize * ChartDataLoader.GetDoubleValue(48));
    }

    protected ITextMetricsResult MeasureText(IRenderSurface surface, string text, double width, TextOverflow textOverflow)
    {
        // Created on first use and kept, so repeated measurements can reuse its cached results.
        if (_textMeasurer == null)
        {
            _textMeasurer = new TextMeasureCache();
        }
        return _textMeasurer.measureMultiLineString(surface, text, width, textOverflow, null);
    }

    public override void _renderRefresh(IRenderSurface surface)
    {
        if (_needRefresh)
        {
            _refresh(surface);
        }
        // The flag is cleared even when no refresh ran, and _refresh also clears it itself.
        _needRefresh = false;
    }

    public override void _refresh(IRenderSurface surface)
    {
        // Empty text gives zero sizes and returns before touching the surface, so pointerSize and
        // _padding keep their previous values.
        if (_text.Length <= 0)
        {
            _textSize = new RegionSize(0, 0);
            _bubbleSize = new RegionSize(0, 0);
            return;
        }

        // The text style is applied inside a begin/restore pair so measuring does not leave that
        // style on the surface.
        surface.beginTransform();

        StyleBuilder._applyAllStyle(surface, GetTextStyle());
        ITextMetricsResult measured = MeasureText(surface, _text, ChartDataLoader.GetDoubleValue(39), TextOverflow.Wrap);
        _bubbleSize = measured.Size.clone();
        _textSize = measured.Size.clone();

        double? strokeWidthValue = GetBackgroundStyle().strokeWidth;
        double lineWidth = strokeWidthValue.Value;
        ISize pointer = GetPointerSize(surface);
        double padding = GetLineHeight(surface);
        // Padding is capped so the corner curves and the pointer base fit the side height. For
        // example, with text 20 high, a pointer width of 6 and a line height of 12, padding is
        // min(10 − 3, 12) = 7.
        padding = MathHelper.smaller(_bubbleSize.height / 2 - pointer.width / 2, padding);
        _padding = padding;

        // Continuing that example with 80-wide text and a stroke of 1, the width becomes 80 + 2 +
        // 14 = 96 and the height 20 + 2 = 22, before any pointer is added.
        _bubbleSize.width += lineWidth * 2 + padding * 2;
        _bubbleSize.height += lineWidth * 2;
        pointerSize = pointer;

        surface.restoreTransform();
        _needRefresh = false;
        strokeWidth = lineWidth;
    }

    public override void Draw(IRenderSurface surface)
    {
        if (_bubbleSize == null)
        {
            return;
        }

        // The outline is drawn first under the background style, and then the text is drawn over
        // it under the text style, each in its own transform scope.
        surface.beginTransform();
        StyleBuilder._applyAllStyle(surface, GetBackgroundStyle());
        double? strokeWidthValue = surface.strokeWidth;
        double lineWidth = strokeWidthValue.Value;
        // Insetting by half the stroke width keeps the stroke, which is centred on the path,
        // inside the bubble size.
        IRectangle boundary = new Rectangle(lineWidth / 2, lineWidth / 2, _bubbleSize.width - lineWidth, _bubbleSize.height - lineWidth);
        boundary = BuildBubblePath(surface, boundary);
        surface.restoreTransform();

        surface.beginTransform();
        StyleBuilder._applyAllStyle(surface, GetTextStyle());
        double padding = _padding;
        // The text starts at the body's left edge plus half the stroke and the padding, so it sits
        // just inside the rounded corners.
        boundary = new Rectangle(boundary.Left + lineWidth / 2 + padding, boundary.Top + lineWidth / 2, _textSize.width, _textSize.height);
        surface.drawMultiLineString(_text, boundary, TextOverflow.Wrap, HAlign.Left, null, null, null);
        surface.restoreTransform();
    }

    /// <summary>
    /// The pointer strip is removed from the boundary to get the body box, and the pointer tip is
    /// placed at the middle of the matching outer edge. The path runs clockwise from the left edge
    /// near the top, with a quadratic corner at each box corner, and returns the body box for
    /// placing the text.
    /// </summary>
    IRectangle BuildBubblePath(IRenderSurface surface, IRectangle boundary)
    {
        IRectangle box = boundary.clone();
        ISize size = pointerSize;
        IPoint center = boundary.center;
        switch (_pointerType)
        {
            case BubblePointerType.Left:
                box.Left += size.height;
                box.width -= size.height;
                center.X = boundary.Left;
                break;

            case BubblePointerType.Right:
                box.width -= size.height;
                center.X = boundary.right;
                break;

            case BubblePointerType.Top:
                box.Top += size.height;
                box.height -= size.height;
                center.Y = boundary.Top;
                break;

            default:
                box.height -= size.height;
                center.Y = boundary.bottom;
                break;
        }

        // The corner radius equals _padding, so the curves start and end that far from each
        // corner.
        double offset = _padding;
        IPathCommandBuilder pathCommandBuilder = PathCommandBuilder._defaultPathCommandBuilder;
        List<IPathCommand> commands = new List<IPathCommand>();

        IPoint current = new Point2D(box.Left, box.Top + offset);
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildMoveToPathCommand(current.X, current.Y, false, 0, 0) });

        current.X = box.Left + offset;
        current.Y = box.Top;
        // The control point is the box corner itself, which rounds the corner with a radius of
        // offset.
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildQuadraticCurveToPathCommand(box.Left, box.Top, current.X, current.Y, false, 0, 0) });

        if (_pointerType == BubblePointerType.Top)
        {
            // The triangle base, size.width wide, is centred on the tip, and the path runs out to
            // the tip and back before continuing along the edge.
            current.X = center.X - size.width / 2;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(center.X, center.Y, false, 0, 0) });
            current.X += size.width;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
        }

        current.X = box.right - offset;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });

        current.X = box.right;
        current.Y = box.Top + offset;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildQuadraticCurveToPathCommand(box.right, box.Top, current.X, current.Y, false, 0, 0) });

        if (_pointerType == BubblePointerType.Right)
        {
            current.Y = center.Y - size.width / 2;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(center.X, center.Y, false, 0, 0) });
            current.Y += size.width;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
        }

        current.Y = box.bottom - offset;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });

        current.X = box.right - offset;
        current.Y = box.bottom;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildQuadraticCurveToPathCommand(box.right, box.bottom, current.X, current.Y, false, 0, 0) });

        if (_pointerType == BubblePointerType.Bottom)
        {
            // Along the bottom the path runs right to left, so the base starts at the tip plus
            // half the width and then steps back by the full width.
            current.X = center.X + size.width / 2;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(center.X, center.Y, false, 0, 0) });
            current.X -= size.width;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
        }

        current.X = box.Left + offset;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });

        current.X = box.Left;
        current.Y = box.bottom - offset;
        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildQuadraticCurveToPathCommand(box.Left, box.bottom, current.X, current.Y, false, 0, 0) });

        if (_pointerType == BubblePointerType.Left)
        {
            // Along the left the path runs upward, so the base starts below the tip and steps up
            // by the full width.
            current.Y = center.Y + size.width / 2;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(center.X, center.Y, false, 0, 0) });
            current.Y -= size.width;
            ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildLineToPathCommand(current.X, current.Y, false, 0, 0) });
        }

        ArrayExtensions.Push(commands, new[] { pathCommandBuilder._buildClosePathCommand() });
        _pathData = ChartPathBuilder._defaultPathBuilder._buildPath(commands);
        // The path is stored in _pathData before drawing, so hit testing afterwards uses exactly
        // this outline.
        surface.drawPath(_pathData, default(PathFillType), default(LineCap), default(LineJoin), null, null);
        return box;
    }

    public override bool _contain(IPoint point)
    {
        ISize size = _bubbleSize;
        // A cheap bounds check against the shape size comes first, and the path-based test in the
        // base class runs only for points inside the bounds.
        return point.Y < size.height
            && point.X < size.width
            && point.X >= 0
            && point.Y >= 0
            && base._contain(point);
    }
}
}
