/*
 * Lays out and draws a text annotation box. When attached, the box sizes its render node from the
 * measured text. Before rendering, if the node is not interpolated, it measures again with the
 * annotation style applied and keeps the connection point. In the overlay it draws the text
 * vertically centred inside the stroke, clipping only when the measured text exceeds the space.
 * LayoutContext carries values computed in OnRenderOverlay into the nested drawGroup callbacks.
 */
using System;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TextBoxLayout : Annotation
  {
    /// <summary>
    /// Default limit for the box width when no fixed width is set; the maxWidth setter replaces it
    /// only with positive values.
    /// </summary>
    private double maxWidthValue = ChartDataLoader.GetDoubleValue(39);
    public TextBoxLayout(TextOverflow? a,HAlign? b)
    {
      this.textOverflow = a;
      this.horizontalAlign = b;
    }

    private readonly TextOverflow? textOverflow;
    public double? fixedWidth
    {
      get
      {
        return this.fixedWidthValue;
      }
      set
      {
        // Zero, negative or null all clear the fixed width, so UpdateSize falls back to sizing
        // from the text up to maxWidth.
        if (value.HasValue && value.Value > 0.0)
        {
          this.fixedWidthValue = value;
          return;
        }
        this.fixedWidthValue = null;
      }
    }

    private readonly HAlign? horizontalAlign;
    private string textValue;
    private double? fixedWidthValue;
    public double maxWidth
    {
      get
      {
        return this.maxWidthValue;
      }
      set
      {
        if (value > 0.0)
          this.maxWidthValue = value;
      }
    }

    public string text
    {
      get
      {
        return this.textValue;
      }
      set
      {
        // Null is ignored and keeps the previous text; an empty string is stored but skips layout
        // in OnLayoutAttached.
        if (value == null)
          return;
        this.textValue = value;
      }
    }

    protected TextOverflow ResolveOverflow()
    {
      return EnumHelpers._toNonNullEnum<TextOverflow>(this.textOverflow, TextOverflow.Clip);
    }

    protected HAlign ResolveAlignment()
    {
      // With no explicit alignment, clipped text is centred and any other overflow mode is left
      // aligned.
      if (this.ResolveOverflow() == TextOverflow.Clip)
        return EnumHelpers._toNonNullEnum<HAlign>(this.horizontalAlign, HAlign.Center);
      return EnumHelpers._toNonNullEnum<HAlign>(this.horizontalAlign, HAlign.Left);
    }

    protected override IRotatable CreateMatrixTransformInfo()
    {
      return new RenderNode();
    }

    protected override void OnLayoutAttached(IRenderSurface a, IAttachmentAgent b, IRenderState c)
    {
      // Empty or missing text leaves the node unsized and skips the base attachment.
      if (this.textValue != null && this.textValue != "")
      {
        ITextLerp info = this._getMatrixTransformInfo() as ITextLerp;
        info._setText(this.textValue);
        this.UpdateSize(a, info);
        base.OnLayoutAttached(a, b, c);
      }
    }

    protected override void OnPreRender(IRenderSurface a, IRenderState b)
    {
      ITextLerp matrixTransformInfo = this._getMatrixTransformInfo() as ITextLerp;
      // Runs only when the lerped flag is explicitly false; a null flag counts as lerped and skips
      // the relayout.
      if (this.IsNotLerped(matrixTransformInfo._getLerped()))
      {
        a.beginTransform();
        // Styles are applied inside a saved transform so that measuring uses the annotation font,
        // then restored so they do not leak to other items.
        StyleBuilder._applyAllStyle(a, this._annotationStyle());
        this.ApplyClip(a);
        this.RelayoutKeepingConnectionPoint(a, this._attachmentAgent(), b);
        a.restoreTransform();
      }
      base.OnPreRender(a, b);
    }

    private bool IsNotLerped(bool? a)
    {
      if (a.HasValue)
        return !a.Value;
      return false;
    }

    private void RelayoutKeepingConnectionPoint(IRenderSurface a, IAttachmentAgent b, IRenderState c)
    {
      ITextLerp _matrixTransformInfo = this._getMatrixTransformInfo() as ITextLerp;
      // The point is cloned before the base layout may move it, then written back so the box grows
      // or shrinks around the same anchor.
      IPoint connectionPoint = _matrixTransformInfo._getConnectionPoint().clone();
      this.UpdateSize(a, _matrixTransformInfo);
      base.OnLayoutAttached(a, b, c);
      _matrixTransformInfo._setConnectionPoint(connectionPoint.X, connectionPoint.Y);
    }

    protected override void OnRenderOverlay(IRenderSurface a, IRenderState b)
    {
      TextBoxLayout.LayoutContext context = new TextBoxLayout.LayoutContext();
      context.owner = this;
      context.info = this._getMatrixTransformInfo() as ITextLerp;
      if (context.info._getText() == null || context.info._getConnectionPoint() == null)
        return;
      // The frame is drawn only when there is a visible fill or a positive stroke width; the text
      // is drawn either way.
      if (!ColorUtilities._isTransparent(a.Fill) || (a.strokeWidth.HasValue && a.strokeWidth.Value > 0.0))
        base.OnRenderOverlay(a, b);
      context.strokeWidth = this.GetStrokeWidth();
      context.overflow = this.ResolveOverflow();
      // Inner space is the node size minus the stroke on both sides, plus a value read from
      // ChartDataLoader.
      context.availableHeight = context.info._getHeight() - context.strokeWidth * 2.0 + ChartDataLoader.GetDoubleValue(70);
      context.availableWidth = context.info._getWidth() - context.strokeWidth * 2.0 + ChartDataLoader.GetDoubleValue(70);
      context.metrics = a.measureMultiLineString(context.info._getText(), context.availableWidth, this.ResolveOverflow(), null);
      // Example: height 24, stroke 2, text height 20 gives (24-4-20)/2=0, so text starts at top+2;
      // taller text is clamped to 0 rather than rising above the stroke.
      context.top = context.info._getTop() + context.strokeWidth + Math.Max((context.info._getHeight() - context.strokeWidth * 2.0 - context.metrics.Size.height) / 2.0, 0.0);
      if (context.availableWidth <= 0.0)
        return;
      if (context.availableHeight <= 0.0)
        return;
      // The drawing is deferred through the context so the callbacks see the values computed
      // above.
      a.drawGroup((string) null, (IRegion) null, this.MatrixSource, new RenderCallback(context.DrawClipped));
    }

    private void UpdateSize(IRenderSurface a, IInterpolable b)
    {
      ITextLerp info = b as ITextLerp;
      TextOverflow txtOverflow = this.ResolveOverflow();
      string text = info._getText();
      double num = (double) this.GetStrokeWidth();
      double maxWidth = this.maxWidth;
      if (!this.fixedWidth.HasValue)
      {
        ITextMetricsResult casInfo = a.measureMultiLineString(text, maxWidth - num, txtOverflow, null);
        // Example: stroke 2, maxWidth 100, measured at width 98 giving 90x20; width is
        // min(92,100)+2=94 and height 20+4=24.
        info._setWidth(Math.Min(casInfo.Size.width + num, maxWidth) + num);
        info._setHeight(casInfo.Size.height + num * 2.0);
      }
      else
      {
        ITextMetricsResult casInfo = a.measureMultiLineString(text, this.fixedWidth.Value - num, txtOverflow, null);
        // A fixed width ignores maxWidth; only the height follows the text wrapped to the inner
        // width.
        info._setWidth(this.fixedWidth.Value + num);
        info._setHeight(casInfo.Size.height + num * 2.0);
      }
    }

    private sealed class LayoutContext
    {
      public RenderCallback drawTextCallback;

      public ITextLerp info;
      public TextBoxLayout owner;
      public ITextMetricsResult metrics;
      public double availableWidth;
      public double availableHeight;
      public double strokeWidth;
      public double top;
      public TextOverflow overflow;
      internal void DrawClipped(IRenderSurface j)
      {
        IRegion region = (IRegion) null;
        // A clip region is built only when the text overflows the inner area; otherwise the group
        // draws unclipped.
        if (this.metrics.Size.width > this.availableWidth || this.metrics.Size.height > this.availableHeight)
          region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(new double?(this.info._getLeft() + this.strokeWidth), new double?(this.top), new double?(this.availableWidth), new double?(this.availableHeight));
        // The text callback is created once and cached on the context for later calls.
        j.drawGroup((string) null, region, null, this.drawTextCallback ?? (this.drawTextCallback = new RenderCallback(this.DrawText)));
      }

      internal void DrawText(IRenderSurface j)
      {
        // The rectangle uses the measured text height rather than the available height, so the
        // vertical centring computed in top is kept.
        IRectangle rect = new Rectangle(this.info._getLeft() + this.strokeWidth, this.top, this.availableWidth, this.metrics.Size.height);
        j.drawMultiLineString(this.info._getText(), rect, this.overflow, this.owner.ResolveAlignment(), null, null, null);
      }
    }
  }
}
