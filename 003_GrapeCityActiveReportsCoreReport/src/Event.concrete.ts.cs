/*
 * Defines two chart option objects, an annotation and an animation, that keep their settings in
 * private fields behind properties tagged with converter and validator attributes. Each
 * constructor first gives every field its default and only then, if JSON is supplied, hands the
 * object to OptionHelper.LoadOptions. Loaded keys therefore overwrite the defaults, and missing
 * keys keep them. The base constructor always receives no JSON, so loading happens once, after the
 * fields are set. Duration, the two delays and offset pass incoming values through a validator and
 * store what it returns; style swaps null for a fresh StyleOption; the rest store the value as
 * given.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Text.Json;
    using GrapeCity.DataVisualization.Options;

    internal class Annotation2 : ElementOptions, IAnnotation2, ConditionOption, IChartOption
    {
        private string offset_;
        private string label_;
        private BackgroundStyle style_;
        private string pointPath_;
        private GrapeCity.DataVisualization.Options.Placement placement_;
        private GrapeCity.DataVisualization.Options.AnnotationPosition position_;
        
        /// <summary>
        /// The converter's last argument, Auto, is the same value the constructor assigns; keep the
        /// two in step when changing either.
        /// </summary>
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.Placement), GrapeCity.DataVisualization.Options.Placement.Auto })]
        public GrapeCity.DataVisualization.Options.Placement placement {
            get {
                return this.placement_;
            }
            set {
                if (this.placement_ != value) {
                    this.placement_ = value;
                }
            }
        }
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.AnnotationPosition), GrapeCity.DataVisualization.Options.AnnotationPosition.Outside })]
        public GrapeCity.DataVisualization.Options.AnnotationPosition position {
            get {
                return this.position_;
            }
            set {
                if (this.position_ != value) {
                    this.position_ = value;
                }
            }
        }
        
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string pointPath {
            get {
                return this.pointPath_;
            }
            set {
                if (this.pointPath_ != value) {
                    this.pointPath_ = value;
                }
            }
        }

        /// <summary>
        /// The converter arguments name a style option kind and carry ErrorCode.StyleRequired.
        /// </summary>
        [ValueConverter(typeof(ObjectConverter), new object[] { true, "_StyleOption", false, false, GrapeCity.DataVisualization.Chart.ErrorCode.StyleRequired })]
        public BackgroundStyle style {
            get {
                return this.style_;
            }
            set {
                // Compares references, not contents, so assigning an equal but distinct style
                // object still replaces the stored one.
                if ((object)this.style_ != (object)value) {
                    // Null is never stored: it becomes a new StyleOption built without JSON, so
                    // style stays non-null after the constructor and after any assignment.
                    if (value == null) {
                        this.style_ = new StyleOption(default(System.Text.Json.JsonElement?), default(bool?));
                    }
                     else {
                        this.style_ = value;
                    }
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string label {
            get {
                return this.label_;
            }
            set {
                if (this.label_ != value) {
                    this.label_ = value;
                }
            }
        }

        [ValueConverter(typeof(StringConverter), new object[] { true })]
        [Validator(typeof(FormulaValidator), new object[] { false })]
        public string offset {
            get {
                return this.offset_;
            }
            set {
                // There is no change check here, so every assignment, including null or a repeated
                // value, goes through FormulaValidator, and the field holds whatever validate
                // returns.
                this.offset_ = new FormulaValidator(false).validate(value, TextResources.DecodeText("", 58763), this);
            }
        }

        /// <summary>
        /// Because the base gets no JSON, nothing is loaded before the defaults below are in place.
        /// </summary>
        public Annotation2(System.Text.Json.JsonElement? json = null, bool? odata = null) : base(default(System.Text.Json.JsonElement?), odata)
        {
            this.offset_ = null;
            this.label_ = null;
            this.style_ = new StyleOption(default(System.Text.Json.JsonElement?), default(bool?));
            this.position_ = GrapeCity.DataVisualization.Options.AnnotationPosition.Outside;
            this.pointPath_ = null;
            this.placement_ = GrapeCity.DataVisualization.Options.Placement.Auto;
            // Loading last lets JSON keys win over the defaults; with json null, placement stays
            // Auto, position Outside and style a default StyleOption.
            if (json.HasValue) {
                OptionHelper.LoadOptions<Annotation2>(this, json, odata);
            }
        }
    }
    /// <summary>
    /// Animation settings whose defaults, set in the constructor, match the defaults named in each
    /// converter attribute.
    /// </summary>
    internal class Animation : OptionBase, IAnimation, IChartOption
    {
        private GrapeCity.DataVisualization.Options.AnimationMode mode_;
        private double duration_;
        private GrapeCity.DataVisualization.Options.AnimationEasing easing_;
        /// <summary>
        /// The delays sit in protected fields behind virtual properties, so a derived type can
        /// override the properties or write these fields directly, which bypasses the validator.
        /// </summary>
        protected double startDelayValue;
        protected double endDelayValue;
        private bool staggering_;
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.AnimationMode), GrapeCity.DataVisualization.Options.AnimationMode.All })]
        public GrapeCity.DataVisualization.Options.AnimationMode mode {
            get {
                return this.mode_;
            }
            set {
                if (this.mode_ != value) {
                    this.mode_ = value;
                }
            }
        }
        
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 200d })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public double duration {
            get {
                return this.duration_;
            }
            set {
                // Built with the attribute's arguments (false, 0, null, true) plus a trailing
                // false; the stored duration is the result of validate, which may differ from
                // value.
                this.duration_ = new DoubleValidator(false, new double?(0d), default(double?), true, false).validate(value, TextResources.DecodeText("", 58376), this);
            }
        }
        
        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.AnimationEasing), GrapeCity.DataVisualization.Options.AnimationEasing.Linear })]
        public GrapeCity.DataVisualization.Options.AnimationEasing easing {
            get {
                return this.easing_;
            }
            set {
                if (this.easing_ != value) {
                    this.easing_ = value;
                }
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0d })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public virtual double startDelay {
            get {
                return this.startDelayValue;
            }
            set {
                // Same validator setup as duration, so start and end delays are checked by the
                // same rule.
                this.startDelayValue = new DoubleValidator(false, new double?(0d), default(double?), true, false).validate(value, TextResources.DecodeText("", 61200), this);
            }
        }

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0d })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public virtual double endDelay {
            get {
                return this.endDelayValue;
            }
            set {
                this.endDelayValue = new DoubleValidator(false, new double?(0d), default(double?), true, false).validate(value, TextResources.DecodeText("", 60658), this);
            }
        }

        [ValueConverter(typeof(NullableBoolJsonConverter), new object[] { true, false })]
        public bool staggering {
            get {
                return this.staggering_;
            }
            set {
                if (this.staggering_ != value) {
                    this.staggering_ = value;
                }
            }
        }

        public Animation(System.Text.Json.JsonElement? json = null, bool? odata = null) : base(default(System.Text.Json.JsonElement?), odata)
        {
            this.mode_ = GrapeCity.DataVisualization.Options.AnimationMode.All;
            this.easing_ = GrapeCity.DataVisualization.Options.AnimationEasing.Linear;
            this.staggering_ = false;
            this.startDelayValue = 0d;
            // 200 here matches the converter default on duration; change both together.
            this.duration_ = 200d;
            this.endDelayValue = 0d;
            if (json.HasValue) {
                OptionHelper.LoadOptions<Animation>(this, json, odata);
            }
        }
    }
}
