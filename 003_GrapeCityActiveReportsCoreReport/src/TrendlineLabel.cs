/*
 * Configures the text shown with a trendline: whether to show the equation and the R-squared
 * value, plus its position, placement and text style. LinePlacement is a local alias for
 * AnnotationPlacement. The constructor turns both flags off, sets position to Center and placement
 * to End, and creates a fresh TextStyleOptions. It then applies JSON through
 * OptionHelper.LoadOptions only when an instance is given. Trendline creates one of these as the
 * default for its text property.
 */
using LinePlacement = GrapeCity.DataVisualization.Options.AnnotationPlacement;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class TrendlineLabel : OptionBase, IPositioned, IChartOption
    {
        private bool showRSquaredValue;

        private bool showEquation;

        /// <summary>
        /// Starts at Center, the same default named in the position converter attribute.
        /// </summary>
        private AnnotationPosition positionValue;

        private TextStyle textStyleValue;

        /// <summary>
        /// Starts at End, the same default named in the placement converter attribute.
        /// </summary>
        private LinePlacement placementValue;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[]{true, typeof(LinePlacement), LinePlacement.End})]
        public LinePlacement placement {
            get {
                return this.placementValue;
            }
            set {
                int num;
                // Enum values compare by value, so setting the current placement again stores
                // nothing.
                if (this.placementValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.placementValue = value;
                }
            }
        }

        [ValueConverter(typeof(ObjectConverter), new object[]{false, "_TextStyleOption"})]
        public TextStyle textStyle {
            get {
                return this.textStyleValue;
            }
            set {
                int num;
                // A null that differs from the current style becomes a new TextStyleOptions, so
                // textStyle stays non-null after construction.
                if (this.textStyleValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    if (value == null) {
                        value = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
                    }
                    this.textStyleValue = value;
                }
            }
        }

        [ValueConverter(typeof(NullableIntJsonConverter), new object[]{true, typeof(AnnotationPosition), AnnotationPosition.Center})]
        public AnnotationPosition position {
            get {
                return this.positionValue;
            }
            set {
                int num;
                // Stores only when the position actually changes.
                if (this.positionValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.positionValue = value;
                }
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[]{true, false})]
        public bool equation {
            get {
                return this.showEquation;
            }
            set {
                int num;
                // Only a change of the flag is written. The field starts false, matching the
                // converter attribute's false.
                if (this.showEquation != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.showEquation = value;
                }
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[]{true, false})]
        public bool rSquaredValue {
            get {
                return this.showRSquaredValue;
            }
            set {
                int num;
                // Same change-only write as equation. The R-squared flag also starts false.
                if (this.showRSquaredValue != value) {
                    num = 0;
                }
                else {
                    num = 1;
                }
                if (num == 0) {
                    this.showRSquaredValue = value;
                }
            }
        }

        /// <summary>
        /// The base gets no JSON, so LoadOptions sees these defaults and replaces only what the
        /// instance provides.
        /// </summary>
        public TrendlineLabel(System.Nullable<System.Text.Json.JsonElement> instance = default, System.Nullable<bool> runtime = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), runtime) {
            this.showEquation = false;
            this.showRSquaredValue = false;
            this.positionValue = AnnotationPosition.Center;
            this.textStyleValue = new TextStyleOptions(default(System.Nullable<System.Text.Json.JsonElement>), default(System.Nullable<bool>));
            this.placementValue = LinePlacement.End;
            int num;
            if (instance.HasValue) {
                num = 0;
            }
            else {
                num = 1;
            }
            if (num == 0) {
                OptionHelper.LoadOptions<TrendlineLabel>(this, instance, runtime);
            }
        }
    }
}
