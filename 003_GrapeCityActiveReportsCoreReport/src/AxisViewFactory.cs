/*
 * Builds the axis view for an axis definition, but only inside an axis container. One orientation
 * value gives a CategoryAxisView and orientation 0 gives a ParallelAxisView; any other orientation
 * or container yields null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class AxisViewFactory : IAxisViewBuilder, IInterfaceQuery
	{
		public IAxisView buildAxisView(ICoordinateSystemView coordinateSystem, IAxisDefinition definition)
		{
			if (coordinateSystem is IAxisContainerView)
			{
				IAxisContainerView container = coordinateSystem as IAxisContainerView;
				if ((int)definition._orientation == ChartDataLoader.GetIntValue(1))
				{
					return new CategoryAxisView(container, definition);
				}
				if ((int)definition._orientation == 0)
				{
					return new ParallelAxisView(container, definition);
				}
				return null;
			}
			return null;
		}
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// Answers to a single interface name by returning itself; any other name gets null.
			if (interfaceName == TextResources.DecodeText("膬轰苿莽苿茸軵菾茲逃苿苑", 59050))
			{
				return this;
			}
			return null;
		}
		public AxisViewFactory()
		{
		}
	}
}
