/*
 * Lays out and draws one chart onto a canvas and returns a ChartModel describing where its parts
 * ended up. It builds an option object from the chart definition, registers the layout plugins and
 * runs layout then render. On canvases that support it, it also emits interactive areas. The
 * smoothing mode is switched to anti-aliasing for the call and restored in the finally block, even
 * when layout or rendering throws.
 */
using System;
using System.Drawing;
using System.Linq;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Drawing;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.GraphicalRenderers;
using GrapeCity.ActiveReports.Rendering.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering
{
	using dvRendering = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;

	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class ChartRenderer
	{
		/// <summary>
		/// Optional hook; when it is set and a layout area is given, Render passes it the option
		/// serialized to JSON and the chart's name before drawing.
		/// </summary>
		public static Action<string, string> DebugDvChart;

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
		public static ChartModel Render(IChart chart, ITextMetricsProvider metricsProvider,
			IDrawingCanvas canvas, ILayoutArea area, RectangleF bounds, ITextLayoutService textLayoutService)
		{
			if (textLayoutService == null)
			{
				throw new ArgumentNullException(nameof(textLayoutService), "Unable to get ITextLayoutService");
			}
			var option = dvRendering.DvOptionBuilder.CreateDvOption(chart);

			if (area != null && DebugDvChart != null)
			{
				DebugDvChart(dvRendering.SerializationExtensions.ToJson(option), chart.Name);
			}

			var smoothingMode = canvas.SmoothingMode;
			try
			{
				canvas.SmoothingMode = SmoothingModeEx.AntiAlias;
				var factory = new dvRendering.TitleElement();

                var regexpMapper = new dvRendering.DataPointsPolicyPlugin();
                var textLayoutAdapter = new dvRendering.TextMeasureElement(textLayoutService);
				var componentTypes = new dvRendering.SeriesElement();
				var plugins = new dvRendering.PluginCollection();
				var axesLabelBBoxModifier = new dvRendering.LabelElement();

				// The label bounding-box plugin is registered only when some axis has more than
				// one label row.
				plugins.register(regexpMapper);
                plugins.register(textLayoutAdapter);
                plugins.register(factory);
                plugins.register(componentTypes);

				if (chart.PlotArea.Axes.Any(a => a.LabelRowCount > 1))
				{
					plugins.register(axesLabelBBoxModifier);
				}

                // Region size is a fifteenth of the bounds on each side, e.g. 300 x 150 bounds
                // give 20 x 10.
                var chartLayout = new dvRendering.ChartLayoutEngine(option,
                    new dvRendering.RegionSize(bounds.Width / 15, bounds.Height / 15),
                    new dvRendering.ChartRenderContext(canvas, metricsProvider, bounds), plugins);
                // replace "StubLegendValueHidden" legends with hidden version
                chartLayout.Model.plotAreas[0].legends.ForEach(a => (a as dvRendering.ItemizedLegendView)?.items.ForEach(b =>
                    {
                        // Only the first plot area's legends are checked, and this runs before
                        // Layout and Render so both see those items already hidden.
                        if (b.title == "StubLegendValueHidden")
                            b.visible = false;
                    }));

                chartLayout.Layout();
				chartLayout.Render();

				if (chart != null)
				{
					if (canvas is IInteractiveAreaRenderer interactiveCanvas)
					{
						foreach (var area1 in dvRendering.InteractiveAreaBuilder.Fill(chart, chartLayout.Model, bounds, true))
						{
							// Each interactive area carries the layout area's page number, or 0
							// when there is no area or page.
							area1.PageNumber = area?.Page?.PageNumber ?? 0;
							interactiveCanvas.RenderInteractiveArea(area1);
						}
					}
				}

				return new ChartModel(chartLayout.Model, chart.Actions);
			}
			finally
			{
				canvas.SmoothingMode = smoothingMode;
			}
		}
	}
}
