/*
 * Supplies legend data points for legends that are definition hosts or overlay legends, serving as
 * its own data-points policy. The builder returns this same plugin for such legends, and
 * _getPointViews then gathers the point views the legend should list from every plot view related
 * to it. Name, Type and priority are written only by the constructor from resource text and a
 * loaded constant, so the plugin holds no per-legend state. queryInterface answers with the plugin
 * for three resource-named interface names and with null for all others.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
   internal class DataPointsPolicyPlugin : ILegendDataPointsPolicy, IInterfaceQuery, ILegendDataPointsPolicyBuilderHost, IPlugin {
      private string nameValue;
      private string typeValue;
      private double priorityValue;
      public DataPointsPolicyPlugin() {
         Name = TextResources.DecodeText("", 63560);
         Type = TextResources.DecodeText("", 58760);
         priority = ChartDataLoader.GetDoubleValue(0);
      }

      /// <summary>
      /// Any other legend kind gets null, and every accepted legend receives the same shared
      /// instance.
      /// </summary>
      public ILegendDataPointsPolicy _buildDataPointsPolicy(ILegend legend) {
         if (legend is ILegendDefinitionHost || legend is IOverlayLegend) return this;
         return null;
      }

      public System.Collections.Generic.List<IChartPointView> _getPointViews(IPlotView2 plotView, ILegend legend) {
         var points = new System.Collections.Generic.List<IChartPointView>();
         foreach (var relatedView in legend._findRelatedPlotViews(plotView)) {
            if (relatedView is IHierarchicalPlotView) {
               // A hierarchical view adds only its root's direct children, not the root itself or
               // deeper descendants, and a null root adds nothing for that view; other views add
               // all of their point views in order.
               var root = (relatedView as IHierarchicalPlotView)._getRootPointView();
               if (root != null) {
                  foreach (var child in root._children) {
                     ArrayExtensions.Push<IChartPointView>(points, new IChartPointView[] { child });
                  }
               }
            }
            else ArrayExtensions.Push<IChartPointView>(points, ArrayExtensions.toArray<IChartPointView>(relatedView._getPointViews()));
         }

         return points;
      }

      public string Name {
         get {
            return nameValue;
         }

         private set {
            nameValue = value;
         }
      }

      public string Type {
         get {
            return typeValue;
         }

         private set {
            typeValue = value;
         }
      }

      public double priority {
         get {
            return priorityValue;
         }

         private set {
            priorityValue = value;
         }
      }

      public IInterfaceQuery queryInterface(string interfaceName) {
         if (interfaceName == TextResources.DecodeText("", 61818) || interfaceName == TextResources.DecodeText("", 62271) || interfaceName == TextResources.DecodeText("", 60193)) return this;
         return null;
      }
   }
}
