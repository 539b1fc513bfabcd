/*
 * Provides a chart plugin that builds "TextCategories" coordinate systems and is reached through a
 * shared static instance. The chart engine can look up its builder role through queryInterface,
 * which returns this same object for two interface names. It then calls
 * _buildCoordinateSystemDefinition, which creates a TextCategoryDefinition only when the requested
 * type matches.
 */
using System;
using GrapeCity.DataVisualization.Options;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartPlugin : ICoordinateSystemDefinitionBuilder, IInterfaceQuery, IPlugin
  {
    private string _name;
    private string _type;
    private double _priority;
    public ChartPlugin()
    {
      // Name and Type hold the same string that _buildCoordinateSystemDefinition compares against.
      Name = "TextCategories";
      Type = "TextCategories";
      priority = 0.0;
    }
    public ICoordinateSystemDefinition _buildCoordinateSystemDefinition(IPlotAreaDefinition plotArea, string type, HAlign? horizontalAlign, VAlign? verticalAlign)
    {
      // The string comparison is exact and case-sensitive, so any other type, including null,
      // returns null.
      if (type == "TextCategories")
      {
        return new TextCategoryDefinition(plotArea, horizontalAlign, verticalAlign);
      }
      return null;
    }
    public string Name
    {
      get
      {
        return _name;
      }
      private set
      {
        _name = value;
      }
    }
    public string Type
    {
      get
      {
        return _type;
      }
      private set
      {
        _type = value;
      }
    }
    public double priority
    {
      get
      {
        return _priority;
      }
      private set
      {
        _priority = value;
      }
    }
    public IInterfaceQuery queryInterface(string interfaceName)
    {
      // Any name other than these two gets null.
      if (interfaceName == "GrapeCity.DataVisualization.Charts.Plugins.ICoordinateSystemDefinitionBuilder" || interfaceName == "GrapeCity.DataVisualization.Charts.Plugins.ICoordinateSystemDefinitionBuilderLogProvider")
      {
        return this;
      }
      return null;
    }
    /// <summary>
    /// Created once when the type is initialized and shared by every caller.
    /// </summary>
    public static readonly ChartPlugin _defaultPlugin = new ChartPlugin();
  }
}
