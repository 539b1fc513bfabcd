/*
 * Provides the text style for trendline labels, and its owner builder returns this same plugin as
 * the style policy. _getTextStyle builds an empty style and fills in a default font family, style,
 * size and fill from resource text and a loaded constant. It then replaces the fill with a colour
 * taken from the trendline's stroke, and finally applies the given TextStyle. defaultPlugin holds
 * one shared instance, whose identity is fixed at construction.
 */
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
   internal class TrendlineTextStylePlugin : ITrendlineTextStylePolicy, ITrendlineLabelPolicyOwner, IInterfaceQuery, IPlugin {
      private string nameValue;
      private string typeValue;
      private double priorityValue;
      public TrendlineTextStylePlugin() {
         Name = TextResources.DecodeText("", 57407);
         Type = TextResources.DecodeText("", 63445);
         priority = ChartDataLoader.GetDoubleValue(0);
      }

      public IStyle2 _getTextStyle(TextStyle textStyle, TrendlineOverlay2 overlay) {
         IStyle2 style;
         IColor stroke;
         // The stroke is read before the style is built, because it decides the fill colour that
         // is set below.
         stroke = overlay._getStyle().stroke;
         double? noValue = null;
         style = StyleBuilder._buildStyle(noValue, null, noValue, null, noValue, null, null);
         style.fontFamily = TextResources.DecodeText("", 57837);
         style.fontStyle = (GrapeCity.DataVisualization.Chart.FontStyle)ChartDataLoader.GetIntValue(1);
         style.fontSize = TextResources.DecodeText("", 60527);
         style.textFill = TextResources.DecodeText("", 63026);
         // A solid colour is used directly, and a gradient gives the colour of one stop only when
         // its stop count passes the guard. A gradient that fails the guard, and any other stroke
         // type, keep the default fill.
         if (stroke is ChartColor) {
            style.textFill = (stroke as ChartColor).color;
         }
         else if (stroke is LinearGradient) {
            if ((stroke as LinearGradient).colorStops.Count > ChartDataLoader.GetIntValue(0)) {
               style.textFill = ArrayExtensions.Get<IColorStop>((stroke as LinearGradient).colorStops, ChartDataLoader.GetIntValue(0)).color;
            }
         }
         else if (stroke is RadialGradient) {
            if ((stroke as RadialGradient).colorStops.Count > ChartDataLoader.GetIntValue(0)) {
               style.textFill = ArrayExtensions.Get<IColorStop>((stroke as RadialGradient).colorStops, ChartDataLoader.GetIntValue(0)).color;
            }
         }

         // Runs after the defaults and the stroke colour have been set, so it works on a style
         // that already holds them.
         ChartOptionConverter._applyTextStyleOption(style, textStyle);
         return style;
      }

      /// <summary>
      /// Every call returns this plugin, so all owners share one policy instance.
      /// </summary>
      public ITrendlineTextStylePolicy _buildTrendlineExpressionTextStylePolicy() {
         return this;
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
         if (interfaceName == TextResources.DecodeText("", 60999) || interfaceName == TextResources.DecodeText("", 60301) || interfaceName == TextResources.DecodeText("", 62203)) return this;
         return null;
      }

      public static readonly TrendlineTextStylePlugin defaultPlugin = new TrendlineTextStylePlugin();
   }
}
