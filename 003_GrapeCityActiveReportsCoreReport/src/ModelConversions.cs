/*
 * Narrows an element view to a Cartesian series or point model. Each method returns null unless
 * queryInterface reports the matching interface ID, and then casts with as.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class ModelConversions
    {
        public static IAxesSeries _toCartesianSeriesModel(IElementView value)
        {
            if (value.queryInterface(IID.ICartesianSeriesModel) == null)
            {
                return null;
            }

            // Even when the ID check passes, the as cast yields null if the object does not
            // implement IAxesSeries.
            return value as IAxesSeries;
        }

        public static IDataPointValue _toCartesianPointModel(IElementView value)
        {
            if (value.queryInterface(IID.ICartesianPointModel) == null)
            {
                return null;
            }

            return value as IDataPointValue;
        }
    }
}
