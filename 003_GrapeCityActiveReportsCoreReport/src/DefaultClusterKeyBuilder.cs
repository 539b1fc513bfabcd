/*
 * Builds a colon-separated text key for a bar series and answers interface queries for
 * "ClusterKeyBuilder". The key always starts with three parts: the plot option name, the value
 * definition's identifier, and that definition's position among the plot's value definitions.
 * Optional parts may be added after these.
 */
using GrapeCity.ActiveReports.Core.Data.DataEngine;
using GrapeCity.ActiveReports.Core.Expressions;
using GrapeCity.ActiveReports.Core.Internal;
using GrapeCity.ActiveReports.Core.Internal.Rendering.Capabilities;
using GrapeCity.ActiveReports.Core.Rdl;
using GrapeCity.ActiveReports.Core.ReportItems.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DefaultClusterKeyBuilder : IClusterKeyBuilder, IInterfaceQuery
  {
    public string _buildClusterKey(IBarSeriesView seriesView, ICartesianSeriesDataModel series, GrapeCity.DataVisualization.Options.AxisMode axisMode)
    {
      var key = "";
      var index = ArrayExtensions.indexOf<IValueEncoding>(seriesView._getCartesianPlotDefinition()._valueDefinitions(), series._valueDefinition());

      // For example, plot "bar1" with identifier "Sales" at position 0 gives "bar1:Sales:0".
      key = seriesView._getDefinition()._plotOption.name + ":"
      + series._valueDefinition()._getIdentifier() + ":" + (index);

      var group = series._group();

#pragma warning disable 252
      if (group is IMirrorGroupDataModel)
#pragma warning restore 252
      {

#pragma warning disable 252
        var mirrorGroup = (object)group as IMirrorGroupDataModel;
#pragma warning restore 252

        // The mirror dimension key is appended only when the group is a mirror group, the axis
        // mode is not Cartesian and the axes are swapped. A null key adds an empty part, as in
        // "bar1:Sales:0:".
        if (axisMode != GrapeCity.DataVisualization.Options.AxisMode.Cartesian)
        {
          if (seriesView._isSwapedAxes())
          {
            key += ":" + (mirrorGroup._mirrorDimension()._key() != null ? mirrorGroup._mirrorDimension()._key().toString() : "");
          }
        }
      }


#pragma warning disable 252, 618
      // With a pass-through detail encoding, the result of DoubleHelper.TypeOf on the detail and
      // the detail's text are appended, so series that differ only in detail get distinct keys.
      if (series._detailValue() != null && series._detailValue()._definition() is PassThroughDetailEncoding)
#pragma warning restore 252, 618
      {
        key += ":" + DoubleHelper.TypeOf(series._detail())
        + ":" + (series._detail() != null ? series._detail().toString() : "");
      }

      return key;
    }

    public IInterfaceQuery queryInterface(string name)
    {

#pragma warning disable 252
      if (name == "ClusterKeyBuilder")
#pragma warning restore 252
      {
        return this;
      }

      return null;
    }
  }
}
