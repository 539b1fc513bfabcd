/*
 * Picks the renderer for a report item by testing its interfaces in a fixed order, so the first
 * match wins. Each renderer is created lazily and kept in a static field, so one instance serves
 * every item of its kind. Items not visible on the target device get a renderer that draws
 * nothing. A separate delayed-text path and a page-section renderer are also provided.
 */
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Chart;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Map;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Table;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Tablix;
using GrapeCity.ActiveReports.Layout;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Barcode;
using CoreComponents = GrapeCity.ActiveReports.Core.ReportItems;

namespace GrapeCity.ActiveReports.Export.Rdf.Internal
{
  internal static class ReportItemRenderers
  {
    private static GenericItemRenderer _containerRenderer;
    private static TextBoxRenderer _textBoxRenderer;
    private static LineRenderer _lineRenderer;
    private static ShapeRenderer _shapeRenderer;
    private static RectangleRenderer _rectangleRenderer;
    private static GridRenderer _tableRenderer;
    private static ImageRenderer _imageRenderer;
    private static SvgImageControlRenderer _chartRenderer;
    private static FormattedTextRenderer _formattedTextRenderer;
    private static CheckBoxRenderer _checkboxRenderer;
    private static CustomItemRenderer _customItemRenderer;
    /// <summary>
    /// Delayed text has its own TextBoxRenderer instance, separate from the one used for ordinary
    /// text boxes.
    /// </summary>
    private static TextBoxRenderer _delayedTextRenderer;
    private static BarcodeControlRenderer _barcodeRenderer;
    /// <summary>
    /// Map items are served by ImageRenderer2 through this field.
    /// </summary>
    private static ImageRenderer2 _genericRenderer;
    private static PageSectionRenderer _sectionRenderer;
    private static NullRenderer _nullRenderer;
    private static EmptyTextBoxRenderer _textBoxNullRenderer;
    private static InputTextRenderer _inputFieldTextRenderer;
    private static InputCheckBoxRenderer _inputFieldCheckBoxRenderer;

    /// <summary>
    /// A null item skips the visibility test and fails every type test, so it ends at
    /// GenericItemRenderer.
    /// </summary>
    internal static ISectionRenderer GetReportItemRenderer(IReportItem reportItem, TargetDeviceKind target)
    {
      //skip this item if device target of Report Item and Document don`t match.
      if (reportItem != null && !reportItem.TargetDevice.IsVisible(target)) return _nullRenderer ?? (_nullRenderer = new NullRenderer());

      if (reportItem is ITextBox) return _textBoxRenderer ?? (_textBoxRenderer = new TextBoxRenderer());
      if (reportItem is ILine) return _lineRenderer ?? (_lineRenderer = new LineRenderer());
      // IRectangle is tested before IShape, so an item implementing both is rendered as a
      // rectangle. Moving any check changes which renderer wins.
      if (reportItem is IRectangle) return _rectangleRenderer ?? (_rectangleRenderer = new RectangleRenderer());
      if (reportItem is IShape) return _shapeRenderer ?? (_shapeRenderer = new ShapeRenderer());
      // Tables, matrices and tablixes all share the single GridRenderer.
      if (reportItem is ITable || reportItem is IMatrix || reportItem is ITablix) return _tableRenderer ?? (_tableRenderer = new GridRenderer());
      if (reportItem is IImage) return _imageRenderer ?? (_imageRenderer = new ImageRenderer());
      // Both the extensibility chart interface and the core chart interface map to
      // SvgImageControlRenderer.
      if (reportItem is IChart || reportItem is CoreComponents.Chart.RenderComponent.IChart) return _chartRenderer ?? (_chartRenderer = new SvgImageControlRenderer());
      if (reportItem is ICheckBox) return _checkboxRenderer ?? (_checkboxRenderer = new CheckBoxRenderer());
      if (reportItem is IFormattedText) return _formattedTextRenderer ?? (_formattedTextRenderer = new FormattedTextRenderer());
      if (reportItem is IBarcodeReportItem) return _barcodeRenderer ?? (_barcodeRenderer = new BarcodeControlRenderer());
      if (reportItem is IMap) return _genericRenderer ?? (_genericRenderer = new ImageRenderer2());
      if (reportItem is IInputTextField) return _inputFieldTextRenderer ?? (_inputFieldTextRenderer = new InputTextRenderer());
      if (reportItem is IInputCheckBoxField) return _inputFieldCheckBoxRenderer ?? (_inputFieldCheckBoxRenderer = new InputCheckBoxRenderer());

      // Custom report items get CustomItemRenderer; anything unmatched falls back to
      // GenericItemRenderer.
      return reportItem is ICustomReportItem ? (ISectionRenderer)(_customItemRenderer ?? (_customItemRenderer = new CustomItemRenderer())) : _containerRenderer ?? (_containerRenderer = new GenericItemRenderer());
    }

    /// <summary>
    /// Hidden items get EmptyTextBoxRenderer so callers still receive a TextBoxRenderer-typed
    /// result.
    /// </summary>
    internal static TextBoxRenderer GetDelayedTextRenderer(IReportItem reportItem, TargetDeviceKind target)
    {
      //skip this item if device target of Report Item and Document don`t match.
      if (reportItem != null && !reportItem.TargetDevice.IsVisible(target)) return _textBoxNullRenderer ?? (_textBoxNullRenderer = new EmptyTextBoxRenderer());
      return _delayedTextRenderer ?? (_delayedTextRenderer = new TextBoxRenderer());
    }

    internal static ISectionRenderer GetSectionRenderer()
    {
      return _sectionRenderer ?? (_sectionRenderer = new PageSectionRenderer());
    }
  }
}
