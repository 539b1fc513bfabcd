/*
 * Places a sunburst at the middle of the bounds with a radius taken from the smaller side, divided
 * by a loaded value and scaled by a factor the plugin reads from its arguments. Unlike a search
 * for the best fit, this does one covert pass. The builder also acts as a plugin with a fixed
 * name, type and priority, and a shared default instance.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
  internal class PolarRadialPlotLayout : ISunburstPlotLayout {
    private readonly double radiusFactor;

    public PolarRadialPlotLayout(double radiusFactor) {
      this.radiusFactor = radiusFactor;
    }

    public void _layout(IRenderSurface surface, IRectangle bounds, IRenderState state, IHierarchyPointView root, double startAngle, double sweep, double innerRadiusRatio, double? optionalValue) {
      IPoint center = new Point2D(bounds.Left + bounds.width / ChartDataLoader.GetDoubleValue(16), bounds.Top + bounds.height / ChartDataLoader.GetDoubleValue(16));
      // radiusFactor scales the smaller of width and height, each divided by the same loaded
      // value, so the circle's size follows the tighter dimension.
      double radius = MathHelper.smaller(bounds.width / ChartDataLoader.GetDoubleValue(16), bounds.height / ChartDataLoader.GetDoubleValue(16)) * radiusFactor;
      SunburstLayout layout = new SunburstLayout();
      layout.covert(root, center.X, center.Y, startAngle, sweep, innerRadiusRatio * radius, radius, optionalValue, surface);
    }
  }

  internal class PolarRadialPlotLayoutBuilder : ISunburstPlotLayoutBuilder, IInterfaceQuery, IPlugin {
    private string _name;
    private string _type;
    private double _priority;

    public PolarRadialPlotLayoutBuilder() {
      Name = TextResources.DecodeText("", 58676);
      Type = TextResources.DecodeText("", 58676);
      priority = ChartDataLoader.GetDoubleValue(36);
    }

    public ISunburstPlotLayout _buildPlotViewLayout(ISunburstPlotView plotView, IPluginConfig config) {
      if (plotView != null) {
        IChartOption arguments = config != null ? config.arguments : null;
        bool? strictMode;
        // Strict mode is only known when the arguments implement IStrictModeOption; otherwise it
        // stays null and is passed on as null.
        if (arguments is IStrictModeOption) {
          strictMode = ((IStrictModeOption)arguments)._strictMode;
        } else {
          strictMode = null;
        }
        IRadiusOption radiusOption;
        if (arguments is IRadiusOption) {
          radiusOption = (IRadiusOption)arguments;
        } else {
          // Arguments that are not already an IRadiusOption are read from their JSON option
          // through ArgumentsData. A null config or null arguments reaches this point with a null
          // option.
          JsonElement? option = arguments != null ? arguments.option() : null;
          radiusOption = new ArgumentsData(option, strictMode);
        }
        return new PolarRadialPlotLayout(radiusOption.radius);
      }
      return null;
    }

    public string Name {
      get {
        return _name;
      }
      private set {
        _name = value;
      }
    }

    public string Type {
      get {
        return _type;
      }
      private set {
        _type = value;
      }
    }

    public double priority {
      get {
        return _priority;
      }
      private set {
        _priority = value;
      }
    }

    public IInterfaceQuery queryInterface(string name) {
      // The same instance answers for two names and returns null for any other.
      if (name == TextResources.DecodeText("", 62974) || name == TextResources.DecodeText("", 59574)) {
        return this;
      }
      return null;
    }

    /// <summary>
    /// A single shared builder, created once with the default name, type and priority.
    /// </summary>
    public static readonly PolarRadialPlotLayoutBuilder _defaultPlugin = new PolarRadialPlotLayoutBuilder();
  }
}
