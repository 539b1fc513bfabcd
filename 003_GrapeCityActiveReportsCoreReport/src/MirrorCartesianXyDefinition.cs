/*
 * Coordinate system definition of type "MirrorCartesianXy" whose view builder creates
 * CartesianCoordinateSystemView2 views.
 */
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using _baseClass = CoordinateSystemDefinitionBase;
    internal class MirrorCartesianXyDefinition : _baseClass
    {
        public const string _type = "MirrorCartesianXy";
        /// <summary>
        /// The type string passed to the base matches _type.
        /// </summary>
        public MirrorCartesianXyDefinition(IPlotAreaDefinition model, HAlign? defaultHAlign, VAlign? defaultVAlign) : base(model, "MirrorCartesianXy", defaultHAlign, defaultVAlign, new CoordinateSystemViewBuilder3())
        {
        }
    }

}
