using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Builds the adorner handle locations of a rectangular view.
    internal interface AdornerLocator : IAdornerBuilder<IRectangleView>
    {
    }
}
