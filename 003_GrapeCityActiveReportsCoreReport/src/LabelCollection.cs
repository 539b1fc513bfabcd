/*
 * Provides an axis's label views as hoverable models for code that reads ILabelsProvider, and
 * answers no interface queries.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class LabelCollection : ILabelsProvider, IInterfaceQuery
    {
        private readonly List<IAxisLabelView> labelViews;

        public LabelCollection(List<IAxisLabelView> labelViews)
        {
            // Stores the caller's list itself, so labels() reflects later changes the caller makes
            // to it.
            this.labelViews = labelViews;
        }

        public List<IHoverableModel> labels()
        {
            return ArrayExtensions.asArray<IHoverableModel>(labelViews);
        }

        public IInterfaceQuery queryInterface(string interfaceId)
        {
            return null;
        }
    }
}
