/*
 * A registry of chart data-label text style builders. It keeps one lazily created shared instance,
 * admits only plugins that implement the builder interface, and resolves a policy by asking each
 * configured builder in turn until one returns a non-null result.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class DataLabelTextStyleBuilders : PluginRegistryBase<IDataLabelStylePolicyBuilder>
  {
    /// <summary>
    /// Synchronized locks the method, so concurrent first calls still create a single shared
    /// registry; every later call returns the cached instance.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public static new DataLabelTextStyleBuilders _defaultBuilders()
    {
      if (_defaultBuilder == null)
      _defaultBuilder = new DataLabelTextStyleBuilders( new List<IDataLabelStylePolicyBuilder>(),TextResources.DecodeText("",61252));
      return _defaultBuilder;
    }
    
    public DataLabelTextStyleBuilders( List<IDataLabelStylePolicyBuilder> a,  string b) : base( a, b)
    {
      
    }
    
    /// <summary>
    /// Any plugin that does not implement IDataLabelStylePolicyBuilder maps to null.
    /// </summary>
    protected override IDataLabelStylePolicyBuilder CreateItem( IPlugin b)
    {
      if (b is IDataLabelStylePolicyBuilder)
      return b as IDataLabelStylePolicyBuilder;
      return null;
    }
    
    /// <summary>
    /// Builders are asked in the order Resolve yields them and the first non-null policy wins.
    /// Returns null when nothing resolves or every builder declines.
    /// </summary>
    public ITextStylePolicy _dataLabelTextStylePolicy( ILabelView a,  List<IPluginConfig> b,  PluginCollection c)
    {
      foreach (var f in Resolve(b,c))
      {
        ITextStylePolicy p = f.item._buildDataLabelTextStylePolicy(a);
        if (p != null)
        return p;
      }
      return null;
    }

    public const string _pluginType = "DataLabelTextStylePolicy";
    private static DataLabelTextStyleBuilders _defaultBuilder;
  }
}
