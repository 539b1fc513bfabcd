/*
 * Resolves the parallel axis option once, in the constructor, from the plot area option, and
 * exposes it through _getParallelAxisOption. A typed ParallelPlotOption is read directly.
 * Otherwise any raw option is wrapped in ParallelConfigOptions, which gets a strict-mode flag only
 * when the option implements IStrictModeOption.
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart;
using GrapeCity.ActiveReports.Core;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class ParallelAxisHost : CoordinateSystemDefinitionBase, IParallelAxisOptionSource, ICoordinateSystemDefinition, IAxisProvider, IPlotProvider
    {
        private ParallelAxisOption parallelAxisOption = null;
        public ParallelAxisHost(IPlotAreaDefinition plotArea, string coordinateSystemType, HAlign? horizontalAlignment, VAlign? verticalAlignment, ICoordinateSystemViewBuilder viewBuilder) :
            base(plotArea, coordinateSystemType, horizontalAlignment, verticalAlignment, viewBuilder)
        {
            parallelAxisOption = ResolveParallelAxisOption(_getPlotAreaOption());
        }
        private ParallelAxisOption ResolveParallelAxisOption(PlotAreaOption plotAreaOption)
        {
            if ((plotAreaOption is ParallelPlotOption))
            {
                ParallelOption parallel = ((ParallelPlotOption)plotAreaOption).parallel;
                // A missing parallel section gives a null axis, which is returned without changes.
                ParallelAxisOption axis = (((parallel != null) ? 1 : 0) != 0) ? parallel.axis : null;
                if ((((axis != null) ? 1 : 0) != 0))
                {
                    // The resolved axis option is changed in place: its plots list is set to
                    // length 0 and its type is forced to Y, and the raw-option path below does the
                    // same.
                    ArrayExtensions.setLength(axis.plots, 0.0);
                    axis.type = AxisType.Y;
                }
                return axis;
            }
            // Reached only when the plot area option is not a ParallelPlotOption; if there is no
            // raw option either, no axis option exists and null is returned.
            if ((((plotAreaOption.option() != null) ? 1 : 0) != 0))
            {
                bool? _strictMode;
                if ((!(plotAreaOption is IStrictModeOption)))
                {
                    _strictMode = null;
                }
                else
                {
                    _strictMode = ((IStrictModeOption)plotAreaOption)._strictMode;
                }
                ParallelConfigOptions configOptions = new ParallelConfigOptions(plotAreaOption.option(), _strictMode);
                ParallelOption parallel2 = configOptions.parallel;
                ParallelAxisOption axis2 = (((parallel2 != null) ? 1 : 0) != 0) ? parallel2.axis : null;
                if ((((axis2 != null) ? 1 : 0) != 0))
                {
                    ArrayExtensions.setLength(axis2.plots, 0.0);
                    axis2.type = AxisType.Y;
                }
                return axis2;
            }
            return null;
        }
        public ParallelAxisOption _getParallelAxisOption()
        {
            return parallelAxisOption;
        }
    }
}
