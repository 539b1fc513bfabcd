/*
 * Turns a plot definition and label options into a BelrovanDataLabel, but only for cartesian or
 * hierarchical plots whose option scope matches a decoded value and whose type is not one of three
 * excluded types. The constructor fixes the name, type and priority, and defaultPlugin exposes one
 * shared instance.
 */
using System;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    #region defaultPlugin
    /** @internal */
    internal class BelrovanDataLabelPlugin : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
    {

     private string _name;

     private string _type;

     private double _priority;
     public BelrovanDataLabelPlugin() {
       Name = TextResources.DecodeText("", 62275);
       priority = ChartDataLoader.GetDoubleValue(36);
       Type = TextResources.DecodeText("", 58576);
      }

      public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 a, DataLabelOptions2 b, IPluginConfig c) {
        if (a is ICartesianPlotDefinition || a is IHierarchicalPlotDefinition) {
         if (b.scope == TextResources.DecodeText("", 59914)) {
           if (a._getType() == TextResources.DecodeText("", 60420) || a._getType() == TextResources.DecodeText("", 59959) || a._getType() == TextResources.DecodeText("", 59369))
              return null;
           // Layout options come from the config arguments: they are used as they are if they
           // already implement IDataLabelLayout, and otherwise are wrapped in PointLabelOptions2
           // built from their JSON option and strict-mode flag. With no config, both of those are
           // null.
           var d = c == null ? null : c.arguments;
           var e = d is IStrictModeOption ? ((IStrictModeOption)d)._strictMode : (bool?) null;
           IDataLabelLayout f = d is IDataLabelLayout ? (IDataLabelLayout)d : new PointLabelOptions2(d == null ? (JsonElement?) null : d.option(), e);

           // The scope is checked again on the resolved layout, because layout options supplied by
           // the arguments carry their own scope.
           if (f.scope == TextResources.DecodeText("", 59914))
             return new BelrovanDataLabel(a, f);
          }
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

      /// <summary>
      /// Answers for either of two decoded interface names and returns null for any other.
      /// </summary>
      public IInterfaceQuery queryInterface(string a) {
        if (a == TextResources.DecodeText("", 62056) || a == TextResources.DecodeText("", 57671))
          return this;
        return null;
      }
      public static readonly BelrovanDataLabelPlugin defaultPlugin = new BelrovanDataLabelPlugin();
    }
  #endregion
}
