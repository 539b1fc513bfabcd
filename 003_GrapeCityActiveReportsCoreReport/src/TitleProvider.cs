/*
 * Gives out an axis title view as a hoverable title for code that reads ITitleProvider, and
 * answers no interface queries.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using GrapeCity.DataVisualization.Chart;

    internal class TitleProvider : ITitleProvider, IInterfaceQuery
    {
        private readonly IAxisTitleView titleView;

        public TitleProvider(IAxisTitleView titleView)
        {
            this.titleView = titleView;
        }

        public IHoverable2 title()
        {
            var hoverable = titleView.queryInterface("73349732-2318-4fa2-9cc0-174f94d2e420");

            if (hoverable != null)
            {
                return hoverable as IHoverable2;
            }

            // A title view that does not answer the query makes this throw instead of returning
            // null.
            throw new ChartTypeException(ErrorCode.ArgumentInvalid);
        }

        public IInterfaceQuery queryInterface(string interfaceId)
        {
            return null;
        }
    }
}
