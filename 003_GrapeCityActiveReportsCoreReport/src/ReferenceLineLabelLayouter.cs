/*
 * Lays out the label of a reference-circle view. The constructor takes the overlay label option
 * through the view's reference-line overlay chain and keeps the view. layout always runs the
 * standard point label layout first. For two loaded position values it then shifts the placed
 * label by a parsed offset plus a fraction of the label width. ParseOffset turns the offset text
 * into an x, y pair, or null when the text cannot be read.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
   internal class ReferenceLineLabelLayouter : ILabelLayouter {
      private readonly OverlayLabelOption label;
      private readonly IReferenceCircleView view;
      public ReferenceLineLabelLayouter(IReferenceCircleView referenceView) {
         label = referenceView._cartesianReferenceLineOverlayView()._referenceLineOverlayDefinition()._getReferenceLineOverlayOption().label;
         view = referenceView;
      }

      public void layout(IRenderSurface surface, IRenderState state) {
         IOffsetOptions offsetOptions = null;
         // An option that already exposes an offset is used as it is; otherwise the plain option
         // is wrapped together with a strict-mode flag, which stays null when the label has none.
         if (label is IOffsetOptions) {
            offsetOptions = label as IOffsetOptions;
         }
         else {
            System.Nullable<bool> strictMode = null;
            if (label is IStrictModeOption) {
               strictMode = ((IStrictModeOption)label)._strictMode;
            }
            offsetOptions = new LabelOptionWrapper(label.option(), strictMode);
         }

         GrapeCity.DataVisualization.Options.OverlayLabelPosition position = label.position;
         {
            // Runs before the shift below, which starts from the text location and rectangle this
            // layout produced.
            var pointLayout = new PointLabelLayout2(view);
            pointLayout.layout(surface, state);
         }
         if ((int)position == ChartDataLoader.GetIntValue(1) || (int)position == ChartDataLoader.GetIntValue(21)) {
            CartesianReferenceLineLabelView labelView = view._labelView();
            IRectangle rectangle = labelView._getRectangle();
            IPoint textLocation = labelView._getTextLocation();
            List<double> offset = ParseOffset(offsetOptions.offset);
            double offsetX = ChartDataLoader.GetDoubleValue(0);
            double offsetY = ChartDataLoader.GetDoubleValue(0);
            if (offset != null) {
               offsetX = ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(0));
               offsetY = ArrayExtensions.Get<double>(offset, ChartDataLoader.GetIntValue(1));
            }

            ISize size = rectangle.Size;
            // For an offset parsed as x = 5 and y = 3, dx = 5 + factor × width and dy = -3, so a
            // positive y offset lowers the Y value.
            double dx = offsetX + ChartDataLoader.GetDoubleValue(29) * size.width;
            double dy = -offsetY;
            textLocation.X = textLocation.X + dx;
            textLocation.Y = textLocation.Y + dy;
            labelView._setTextLocation(textLocation);
            // The text location and the rectangle move by the same dx and dy, so the text keeps
            // its place inside its box.
            labelView._layout(surface, new Rectangle(rectangle.Left + dx, rectangle.Top + dy, size.width, size.height), state);
         }
         return;
      }

      private System.Collections.Generic.List<double> ParseOffset(string text) {
         try {
            if (text != null) {
               var parts = StringExtensions.split(text, TextResources.DecodeText("", 63328));
               // Null text, a part count other than the loaded one, or NaN in either number all
               // return null, and the caller then keeps its loaded default offsets.
               if (parts.Count == ChartDataLoader.GetIntValue(3)) {
                  double x = DoubleHelper.parseFloat(ArrayExtensions.Get<string>(parts, ChartDataLoader.GetIntValue(0)));
                  if (!DoubleHelper.isNaN(x)) {
                     double y = DoubleHelper.parseFloat(ArrayExtensions.Get<string>(parts, ChartDataLoader.GetIntValue(1)));
                     if (!DoubleHelper.isNaN(y)) return new System.Collections.Generic.List<double> { x, y };
                  }
               }
            }
         } catch {
            // Any exception raised while splitting or parsing is replaced by a ScriptException
            // with a fixed resource message, and the original error is lost.
            throw new ScriptException(TextResources.DecodeText("", 59492));
         }

         return null;
      }
   }
}
