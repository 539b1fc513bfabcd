/*
 * Picks the view for a parallel coordinate-system definition by its type string. One value gives
 * VerticalParallelAxisView and another gives HorizontalParallelAxisView. Any other type, or a
 * definition that is not an IParallelAxisOptionSource, gives null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class ParallelXyViewBuilder: ICoordinateSystemViewBuilder
	{
		public ICoordinateSystemView _buildCoordinateSystemView(IPlotView plotView, ICoordinateSystemDefinition definition)
		{
			if (definition is IParallelAxisOptionSource)
			{
				IParallelAxisOptionSource parallelDefinition = definition as IParallelAxisOptionSource;
				if (parallelDefinition._getType() == TextResources.DecodeText("", 59024))
				{
					return new VerticalParallelAxisView(plotView, parallelDefinition);
				}
				if (parallelDefinition._getType() == TextResources.DecodeText("", 60558))
				{
					return new HorizontalParallelAxisView(plotView, parallelDefinition);
				}
				return null;
			}
			return null;
		}

		/// <summary>
		/// One shared builder instance, which holds no state.
		/// </summary>
		public static readonly ParallelXyViewBuilder _viewBuilder = new ParallelXyViewBuilder();
	}
}
