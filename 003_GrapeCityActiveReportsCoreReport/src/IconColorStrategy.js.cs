/*
 * Declares the rendering layer: named render APIs, text measuring and wrapping, and the render
 * surface that charts draw on. Each IRenderApi carries an Api name, and a builder host creates one
 * from a name and a plugin config. The specialised APIs take an IRenderer2 as their first
 * argument, while IRenderSurface offers matching draw and measure methods without it and exposes
 * its own renderEngine of that type. A surface is reached through
 * IGraphicsRenderer2.defaultSurfaceRender and then IRenderSurfaceProvider._render, and begin/end,
 * begin/restore and start/end pairs frame rendering, transforms and reference groups.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IDonutRenderApi : IRenderApi
	{
		/// <summary>
		/// Takes a center, an outer radius, an innerRadius, a startAngle and a sweepAngle; the
		/// surface's drawDonut takes the same values without the renderer.
		/// </summary>
		void drawDonut(IRenderer2 renderer, double centerX, double centerY, double radius, double innerRadius, double startAngle, double sweepAngle, IRegion region = null, IMatrix transform = null);
	}

	internal interface IMultiLineStringRenderApi : IRenderApi
	{
		/// <summary>
		/// Takes the wrap policy explicitly, plus the same optional list of lines that
		/// measureMultiLineString and buildWrappedStrings accept.
		/// </summary>
		void drawMultiLineString(IRenderer2 renderer, ITextWrapPolicy wrapPolicy, string text, IRectangle rectangle, GrapeCity.DataVisualization.Options.TextOverflow overflow, GrapeCity.DataVisualization.Options.HAlign hAlign, IRegion region = null, IMatrix transform = null, System.Collections.Generic.List<string> lines = null);
	}

	internal interface IMultiLinesRenderApi : IRenderApi
	{
		/// <summary>
		/// Draws ITextMetricsLine entries, the same line type that
		/// ITextMetricsResult.lineMetricsResults holds after measuring.
		/// </summary>
		void drawMultiLines(IRenderer2 renderer, System.Collections.Generic.List<ITextMetricsLine> lines, IRectangle rectangle, GrapeCity.DataVisualization.Options.HAlign hAlign, IRegion region = null, IMatrix transform = null);
	}

	internal interface ISingleLineStringRenderApi : IRenderApi
	{
		void drawSingleLineString(IRenderer2 renderer, string text, double x, double y, IRegion region = null, IMatrix transform = null);
	}

	internal interface IRenderApi
	{
		string Api { get; }
	}
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

	internal interface IRenderApiBuilderHost : IInterfaceQuery
	{
		IRenderApi buildRenderApi(string api, IPluginConfig config);
	}

	internal interface IMeasureRenderApi : IRenderApi
	{
		ITextWrapPolicy wordWrapPolicy { get; }

		/// <summary>
		/// This API exposes its own wordWrapPolicy, the same member ITextWrapHost declares,
		/// alongside the measuring call that takes a maximum width and overflow mode.
		/// </summary>
		ITextMetricsResult measureMultiLineString(IRenderer2 renderer, string text, double maxWidth, GrapeCity.DataVisualization.Options.TextOverflow overflow, System.Collections.Generic.List<string> lines);
	}
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface IMeasureSingleLineRenderApi : IRenderApi
	{
		ISize measureSingleLineString(IRenderer2 renderer, string text);
	}
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{

	internal interface ITextWrapHost : IInterfaceQuery
	{
		ITextWrapPolicy wordWrapPolicy { get; }
	}

	internal interface ITextWrapPolicy : IInterfaceQuery
	{
		/// <summary>
		/// Returns the wrapped lines together with a canWrap flag, given the renderer, the text and
		/// a maximum width.
		/// </summary>
		IWrappedStrings buildWrappedStrings(IRenderer2 renderer, string text, double maxWidth, System.Collections.Generic.List<string> lines);
	}

	internal interface ITextWrapPolicyBuilderHost : IInterfaceQuery
	{
		ITextWrapPolicy buildStringWrapPolicy();
	}

	internal interface IWrappedStrings
	{
		System.Collections.Generic.List<string> lines { get; }

		bool canWrap { get; }
	}
}

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal interface IRenderSurface : IInterfaceQuery, IStyle2
    {
        IRenderer2 renderEngine { get; }

        IColor fill { get; set; }

        void beginRender();

        void endRender();

        void setViewportSize(double width, double height);

        void beginTransform();

        void restoreTransform();

        ISize measureSingleLineString(string text);

        ITextMetricsResult measureMultiLineString(string text, double maxWidth, GrapeCity.DataVisualization.Options.TextOverflow overflow, System.Collections.Generic.List<string> lines = null);

        /// <summary>
        /// Groups drawing under an optional class name, region and transform; the optional
        /// RenderCallback receives the surface to draw the group's content on.
        /// </summary>
        void drawGroup(string className = null, IRegion region = null, IMatrix transform = null, RenderCallback render = null);

        void drawPath(IPath path, GrapeCity.DataVisualization.Options.PathFillType fillType, GrapeCity.DataVisualization.Options.LineCap lineCap, GrapeCity.DataVisualization.Options.LineJoin lineJoin, IRegion region = null, IMatrix transform = null);

        void drawRect(double x, double y, double width, double height, IRegion region = null, IMatrix transform = null);

        void drawLine(double x1, double y1, double x2, double y2, IRegion region = null, IMatrix transform = null);

        void drawLines(System.Collections.Generic.List<double> xs, System.Collections.Generic.List<double> ys, IRegion region = null, IMatrix transform = null);

        void drawPolygon(System.Collections.Generic.List<double> xs, System.Collections.Generic.List<double> ys, IRegion region = null, IMatrix transform = null);

        void drawEllipse(double x, double y, double width, double height, IRegion region = null, IMatrix transform = null);

        void drawImage(IImageInfo image, double x, double y, double width, double height, IRegion region = null, IMatrix transform = null);

        void drawSingleLineString(string text, double x, double y, IRegion region = null, IMatrix transform = null);

        void drawMultiLineString(string text, IRectangle rectangle, GrapeCity.DataVisualization.Options.TextOverflow overflow, GrapeCity.DataVisualization.Options.HAlign hAlign, IRegion region = null, IMatrix transform = null,
            System.Collections.Generic.List<string> lines = null);

        void drawMultiLines(System.Collections.Generic.List<ITextMetricsLine> lines, IRectangle rectangle, GrapeCity.DataVisualization.Options.HAlign hAlign, IRegion region = null, IMatrix transform = null);

        void drawDonut(double centerX, double centerY, double radius, double innerRadius, double startAngle, double sweepAngle, IRegion region = null, IMatrix transform = null);

        /// <summary>
        /// Unlike drawGroup, createGroup returns an IRenderLayer and takes a rectangle plus
        /// explicit x, y, width and height; an IRenderLayer is what startReferenceGroup accepts.
        /// </summary>
        IRenderLayer createGroup(string className, IRegion region, IMatrix transform, IRectangle rectangle, double x, double y, double width, double height, RenderCallback render = null);

        void startReferenceGroup(IRenderLayer layer);

        void endReferenceGroup();
    }

    /// <summary>
    /// Receives the surface to draw on, so group content goes through the same IRenderSurface
    /// calls.
    /// </summary>
    internal delegate void RenderCallback(IRenderSurface render);

    internal interface ITextMetricsResult
    {
        ISize Size { get; }

        /// <summary>
        /// Holds per-line metrics alongside the overall Size of the measured text.
        /// </summary>
        System.Collections.Generic.List<ITextMetricsLine> lineMetricsResults { get; }
    }

    internal interface ITextMetricsLine : ICloneable<ITextMetricsLine>
    {
        string Text { get; }

        ISize Size { get; }
    }

    internal interface IGraphicsRenderer2 : IDisposableView
    {
        IRenderSurfaceProvider defaultSurfaceRender();
    }

    internal interface IRenderSurfaceProvider : IDisposableView
    {
        IRenderSurface _render();
    }
}
