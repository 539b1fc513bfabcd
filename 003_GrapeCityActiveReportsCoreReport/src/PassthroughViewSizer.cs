/*
 * View size policy that leaves sizes unchanged: both size methods return the size they are given
 * and ignore the view and the other dimension.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PassthroughViewSizer : IViewSizePolicy, IViewSizePolicyBuilder, IInterfaceQuery
    {
        /// <summary>
        /// Acts as its own policy only for views whose ElementType matches
        /// ChartDataLoader.GetIntValue(27); every other view gets null.
        /// </summary>
        public IViewSizePolicy build(IPlotView ctx)
        {
            if ((int)ctx.ElementType == ChartDataLoader.GetIntValue(27))
            {
                return (IViewSizePolicy)this;
            }
            return (IViewSizePolicy)null;
        }

        public IInterfaceQuery queryInterface(string queryType)
        {
            return (IInterfaceQuery)null;
        }

        public double horizontalViewSize(double rSize, IPlotView align, double? other)
        {
            return rSize;
        }

        public double verticalViewSize(double bSize, IPlotView align, double? other)
        {
            return bSize;
        }
    }
}
