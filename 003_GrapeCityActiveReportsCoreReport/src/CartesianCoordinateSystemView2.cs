/*
 * Cartesian coordinate system view that lays itself out with ScaleRangeLayoutPolicy when no other
 * layout policy is supplied, and builds its axis views through AxisViewPlugin.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _baseClass = ForwardDirectionViewC;
    internal class CartesianCoordinateSystemView2 : _baseClass
    {
        public CartesianCoordinateSystemView2(IPlotView viewModel, ICoordinateSystemDefinition definition) : base(viewModel, definition)
        {

        }

        protected override ICoordinateSystemLayoutPolicy CreateFallbackLayoutBuilder()
        {
            // Null option and strict mode give the same padding holder that SwingXyPlugin builds
            // when it has no config.
            return new ScaleRangeLayoutPolicy(new PaddingOption2(null, null));
        }

        protected override IAxisView BuildAxisView(ICoordinateSystemView coordinateView, IAxisDefinition axisInfo)
        {
            return new AxisViewPlugin().buildAxisView(coordinateView, axisInfo);
        }

        public override string _getLayoutType()
        {
            // Layout policy builders can compare this string against their own layout type.
            return "MirrorRotateXyAxisLayoutPolicy";
        }
    }
}
