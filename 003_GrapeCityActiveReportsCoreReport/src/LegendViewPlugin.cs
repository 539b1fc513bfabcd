/*
 * Builds the view for lightness legends. _buildLegendView creates a new LightnessLegendView only
 * when the legend is available, passes the type check against a loaded legend type, reports the
 * loaded visual type and is a LightnessLegendDataModel, and returns null otherwise. Name, Type and
 * priority are fixed by the constructor, and defaultPlugin holds one shared instance.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
   internal class LegendViewPlugin : ILegendViewBuilder, IInterfaceQuery, IPlugin {
      private string nameValue;
      private string typeValue;
      private double priorityValue;
      public LegendViewPlugin() {
         Name = TextResources.DecodeText("", 58454);
         Type = TextResources.DecodeText("", 59423);
         priority = ChartDataLoader.GetDoubleValue(1);
      }

      public ILegendView _buildLegendView(IPlotView2 plotView, ILegend legend) {
         // A LightnessLegendDataModel that fails any of these three checks still gets null,
         // because the class test runs only after they all pass.
         if (legend._getAvailable() && LegendTypeChecker._isType(legend, (GrapeCity.DataVisualization.Options.LegendType)ChartDataLoader.GetIntValue(27)) && (int)legend._visualType() == ChartDataLoader.GetIntValue(3)) {
            if (legend is LightnessLegendDataModel) return new LightnessLegendView(plotView, legend as LightnessLegendDataModel);
         }

         return null;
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
         if (interfaceName == TextResources.DecodeText("", 60099) || interfaceName == TextResources.DecodeText("", 57555)) return this;
         return null;
      }

      /// <summary>
      /// Created once during type initialisation; the private setters are written only by the
      /// constructor, so its identity never changes afterwards.
      /// </summary>
      public static readonly LegendViewPlugin defaultPlugin = new LegendViewPlugin();
   }
}
