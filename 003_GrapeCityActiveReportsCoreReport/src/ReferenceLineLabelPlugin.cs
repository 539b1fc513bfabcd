/*
 * Attaches the custom label layouter to reference-circle views when a plugin config selects this
 * plugin. inject returns without change for a null or empty config list, or when MatchesConfig
 * accepts none of the configs. Otherwise it builds a ReferenceLineLabelLayouter for a
 * reference-circle view and injects it. Name and Type, set by the constructor from resource text,
 * are the keys that configs are matched against.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
   internal class ReferenceLineLabelPlugin : IInjectable, IInterfaceQuery, IPlugin {
      private string nameValue;
      private string typeValue;
      private double priorityValue;
      public ReferenceLineLabelPlugin() {
         Name = TextResources.DecodeText("", 61154);
         Type = TextResources.DecodeText("", 57388);
         priority = ChartDataLoader.GetDoubleValue(36);
      }

      public void inject(IReferenceLineView view, System.Collections.Generic.List<IPluginConfig> configs) {
         if (configs == null) return;
         if (configs.Count <= ChartDataLoader.GetIntValue(0)) return;
         // Filters the whole list, so duplicate matching configs still lead to a single injection
         // per call.
         if (ArrayExtensions.filter<IPluginConfig>(configs, new Func<IPluginConfig, bool>(MatchesConfig)).Count <= ChartDataLoader.GetIntValue(0)) return;
         // A view that is not a reference circle is left untouched even when a config matches.
         if (view is IReferenceCircleView) {
            var layouter = new ReferenceLineLabelLayouter(view as IReferenceCircleView);
            view._injectLabelLayouter(layouter);
         }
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
         if (interfaceName == TextResources.DecodeText("", 63544) || interfaceName == TextResources.DecodeText("", 62082)) return this;
         return null;
      }

      public static readonly ReferenceLineLabelPlugin defaultPlugin = new ReferenceLineLabelPlugin();
      /// <summary>
      /// When the types are equal the result depends only on the names; when the types differ it
      /// comes from comparing a loaded constant with zero.
      /// </summary>
      private bool MatchesConfig(IPluginConfig config) {
         if (config.type == Type) return config.name == Name;
         return ChartDataLoader.GetIntValue(0) != 0;
      }
   }
}
