/*
 * Turns the error bar option of one owner into the calculator that matches its error type. The
 * option is read again on every build call, so the result follows the owner's current option. Each
 * error type maps to its own small factory method, and any unlisted type yields null.
 */
using GrapeCity.ActiveReports;
using GrapeCity.Enterprise.Data.Common;
using GrapeCity.DataVisualization;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Option;
using GrapeCity.DataVisualization.Physical;
using GrapeCity.DataVisualization.Drawing.Canvas;
using GrapeCity.DataVisualization.Chart.CommonModel;
using MESR = GrapeCity.DataVisualization.Chart.CommonModel.SerDeRules;
using System.Text.Json;
using FLSR = GrapeCity.DataVisualization.Chart.FxRule.SerDeRules;
using FE = GrapeCity.DataVisualization.Chart.FxRule.Expression;
using FT = GrapeCity.DataVisualization.Chart.FxRule.Transform;
using CSR = GrapeCity.DataVisualization.Chart.Canvas.SerDeRules;
using DP2 = GrapeCity.DataVisualization.Option.Drunk2;
using static GrapeCity.DataVisualization.Chart.CanvasTable;
using static GrapeCity.DataVisualization.Chart.Canvas.VisualClips;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends;
using CO = GrapeCity.DataVisualization.Chart.CommonOption;
using PO = GrapeCity.DataVisualization.Physical.PhysicalOption;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    class ErrorBarModelBuilder
    {
        /// <summary>
        /// This owner supplies the error bar option. It is fixed at construction and exposed to
        /// subclasses through GetSource.
        /// </summary>
        private readonly IErrorBarOverlayOwner source;
        protected IErrorBarOverlayOwner GetSource()
        {
            return source;
        }

        public ErrorBarModelBuilder(IErrorBarOverlayOwner source)
        {
            this.source = source;
        }

        /// <summary>
        /// StandardDeviation, StandardError, Percentage, Fixed and Custom each get a new
        /// calculator. Any other errorType falls out of the switch and returns null, so callers
        /// must handle a null calculator.
        /// </summary>
        public IErrorBarCalculator build()
        {
            IErrorBarConfig option = source._getErrorBarOption();
            switch (option.errorType)
            {
                case GrapeCity.DataVisualization.Options.ErrorBarErrorType.StandardDeviation:
                    return CreateScaledDeviationCalculator(option);
                case GrapeCity.DataVisualization.Options.ErrorBarErrorType.StandardError:
                    return CreateStandardErrorCalculator(option);
                case GrapeCity.DataVisualization.Options.ErrorBarErrorType.Percentage:
                    return CreatePercentCalculator(option);
                case GrapeCity.DataVisualization.Options.ErrorBarErrorType.Fixed:
                    return CreateOffsetCalculator(option);
                case GrapeCity.DataVisualization.Options.ErrorBarErrorType.Custom:
                    return CreateCustomCalculator(option);
            }

            return null;
        }

        /// <summary>
        /// The option is ignored here, because this calculator is built with no settings.
        /// </summary>
        private StandardErrorCalculator CreateStandardErrorCalculator(IErrorBarConfig option)
        {
            return new StandardErrorCalculator();
        }

        /// <summary>
        /// The single option.value is reused under a different meaning per type: a deviation scale
        /// here, a percent or an offset below.
        /// </summary>
        private ScaledDeviationCalculator CreateScaledDeviationCalculator(IErrorBarConfig option)
        {
            return new ScaledDeviationCalculator() { scale = option.value };
        }

        private PercentCalculator CreatePercentCalculator(IErrorBarConfig option)
        {
            return new PercentCalculator() { percent = option.value };
        }

        private ErrorOffsetCalculator CreateOffsetCalculator(IErrorBarConfig option)
        {
            return new ErrorOffsetCalculator() { offset = option.value };
        }

        /// <summary>
        /// Custom error bars get the whole option rather than one number.
        /// </summary>
        private ErrorValueCalculator CreateCustomCalculator(IErrorBarConfig option)
        {
            return new ErrorValueCalculator(option);
        }
    }
}
