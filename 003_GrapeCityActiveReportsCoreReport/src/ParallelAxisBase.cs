/*
 * Provides the shared layout and rendering path for parallel-plot axes over a given scale and axis
 * option. Layout formats each tick value of the scale with a formatter built from the axis and
 * plot plugins, and collects the results as tick items through CreateTickItem, which subclasses
 * may override. Rendering applies layered style options and then calls RenderTicks, wrapped in a
 * named group when GroupName returns non-empty text. The base RenderTicks draws nothing, so ticks
 * appear only through an override.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Base class for parallel chart axes.
    internal abstract class ParallelAxisBase : ChartElement3<IPlotViewBase>
    {
        private readonly IAxis2 _axisOption;
        private IRectangle rectangle = Rectangle.ReadOnlyRect;
        /// <summary>
        /// Replaced with a fresh list on every layout, so tick items never pile up across layouts.
        /// </summary>
        private List<IAxisTickInfo> tickItems = new List<IAxisTickInfo> { };
        private readonly IAxisScale2 scale;
        public ParallelAxisBase(IPlotViewBase plotView, IAxis2 option, IAxisScale2 scale) : base(plotView)
        {
            _axisOption = option;
            this.scale = scale;
        }
        public IPlotViewBase _plotView()
        {
            return base.Owner;
        }
        public IRectangle _rectangle()
        {
            return rectangle;
        }
        protected void SetRectangle(IRectangle value)
        {
            rectangle = value;
        }
        public IAxisScale2 _scale()
        {
            return scale;
        }
        public IAxis2 _option()
        {
            return _axisOption;
        }
        public virtual string _format()
        {
            if ((((_option().format != null) ? 1 : 0) != 0))
            {
                return _option().format.value;
            }
            return null;
        }
        protected List<IAxisTickInfo> GetTickItems()
        {
            return tickItems;
        }
        protected virtual string GroupName()
        {
            return null;
        }
        protected IStyle2 AxisLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }
        protected IStyle2 GridLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }
        protected IStyle2 TickLineStyle()
        {
            return BorderStyles._defaultLineStyle();
        }
        /// <summary>
        /// Both tick sizes take the axis option's value when it is set and otherwise fall back to a
        /// ChartDataLoader default.
        /// </summary>
        protected double MajorTickSize()
        {
            IAxis2 axisOption = _option();
            if ((((axisOption.majorTickSize != null) ? 1 : 0) != 0))
            {
                return (axisOption.majorTickSize).Value;
            }
            return ChartDataLoader.GetDoubleValue(40);
        }
        protected double MinorTickSize()
        {
            IAxis2 axisOption = _option();
            if ((((axisOption.minorTickSize != null) ? 1 : 0) != 0))
            {
                return (axisOption.minorTickSize).Value;
            }
            return ChartDataLoader.GetDoubleValue(16);
        }
        /// <summary>
        /// Public entry for layout; it only forwards to LayoutContent so subclasses can replace the
        /// layout step.
        /// </summary>
        public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            LayoutContent(surface, bounds, state);
        }
        protected virtual void LayoutContent(IRenderSurface surface, IRectangle bounds, IRenderState state)
        {
            string text = null;
            IFormatter formatter = StringFormatBuilders._defaultBuildInstringFormatBuilders()._stringFormating(_option().plugins, _plotView()._getDefinition()._pluginCollection);
            text = _format();
            IAxis2 axisOption = _option();
            // beginTransform and restoreTransform are paired here, so any early return added
            // between them would leave the transform open.
            surface.beginTransform();
            StyleBuilder._applyStyle(surface, GridLineStyle());
            ChartOptionConverter._applyLineStyleFromStyleOption(surface, (axisOption.majorTickStyle));
            IAxisScale2 axisScale = _scale();
            tickItems = new List<IAxisTickInfo>();
            foreach (double num in axisScale.ticks())
            {
                string title = formatter.format(text, (AggregateValue)num, null);
                IAxisTickInfo tickItem = CreateTickItem(title, num);
                // A null from CreateTickItem skips that tick, which lets subclasses filter ticks.
                if (tickItem != null)
                {
                    ArrayExtensions.Push(GetTickItems(), tickItem);
                }
            }
            surface.restoreTransform();
        }
        protected override void RenderContent(IRenderSurface surface, IRenderState state)
        {
            string text = null;
            surface.beginTransform();
            StyleBuilder._clearStyle(surface);
            ApplyStyleOptions(surface);
            text = GroupName();
            // Only a non-null, non-empty group name wraps the ticks in a group; otherwise
            // RenderTicks draws straight onto the surface.
            if ((((text == null) ? 1 : 0) == 0) && (text.Length > 0))
            {
                surface.drawGroup(GroupName(), null, null, delegate (IRenderSurface groupSurface)
                {
                    RenderTicks(groupSurface, state);
                });
            }
            else
            {
                RenderTicks(surface, state);
            }
            surface.restoreTransform();
        }
        protected virtual void RenderTicks(IRenderSurface surface, IRenderState state)
        {
        }
        /// <summary>
        /// The default tick item is an AxisTick owned by this axis; overrides may return a
        /// different item or null.
        /// </summary>
        protected virtual IAxisTickInfo CreateTickItem(string title, double tick)
        {
            return new AxisTick(this, title, tick);
        }
        /// <summary>
        /// Styles are applied from the widest scope to the narrowest: chart config first, then plot
        /// area, then this axis, each through the same converter.
        /// </summary>
        protected void ApplyStyleOptions(IStyle2 style)
        {
            IPlotDefinition2 definition = _plotView()._getDefinition();
            ChartOptionConverter._applyStyleOption(style, definition._getDvConfigOption().style);
            ChartOptionConverter._applyStyleOption(style, definition._getPlotAreaOption().style);
            ChartOptionConverter._applyStyleOption(style, _option().style);
        }
    }
}
