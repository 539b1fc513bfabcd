/*
 * Base class for data-label definitions, keeping the label option a subclass was built with. Chart
 * config and plot definition lookups go to the owning plot definition, and each subclass supplies
 * its own label container view.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Runtime.CompilerServices;

    using GrapeCity.DataVisualization.Options;

    using GrapeCity.DataVisualization.Chart;

    internal abstract class DataLabelViewBase<TOption> : ChartElement<IPlotDefinition2>, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost where TOption : ILabelBase
    {
        protected readonly TOption labelOption;

        public DataLabelViewBase(IPlotDefinition2 plotDefinition, TOption option) : base(plotDefinition)
        {
            labelOption = option;
        }

        /// <summary>
        /// Returns the stored option as the common label interface that TOption is constrained to.
        /// </summary>
        public ILabelBase _getDataLabelOption()
        {
            return (ILabelBase)labelOption;
        }

        public abstract IDataLabelView _buildLabelContainerView(IPlotViewBase plotView);

        /// <summary>
        /// Subclasses can override this to supply a different clone factory for their option type.
        /// </summary>
        public virtual ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
        {
            return DataLabelOptionCloneMaker._dataLabelOptionCloneMaker;
        }

        public IChartConfig _getDvConfigOption()
        {
            return owner._getDvConfigOption();
        }

        public IPlotDefinition2 _getPlotDefinition()
        {
            return owner;
        }
    }
}
