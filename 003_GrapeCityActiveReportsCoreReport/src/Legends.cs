/*
 * Defines chart option objects for data labels, label shapes, size ranges and label padding, each
 * keeping its settings in private fields. Each constructor fills those fields with defaults and
 * then, when a JSON element is given, hands it to OptionHelper.LoadOptions. Every public property
 * carries a ValueConverter attribute; some also carry a Validator attribute, and their setters run
 * the same validator inline before storing. PointLabelOptions2 holds a ShapeOptions2 through its
 * shape property, and its constructor and setter never leave that property null. For enum and
 * plain double properties, the default written in the constructor is the same value the converter
 * attribute names as its last argument.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Diagnostics.CodeAnalysis;

    using System.Text.Json;





    /// <summary>
    /// Label settings on top of AnnotationOptionBase: position, two optional angles, an optional
    /// shape, placement, an offset string and a connecting-line style. No setter in this class runs
    /// a validator, so any value of the declared type is stored.
    /// </summary>
    internal class AnnotationLabelOptions : AnnotationOptionBase, IPieDataLabel, ILabelBase, IChartOption
    {
        /// <summary>
        /// Backing field for position; it starts as Outside, the same value the converter attribute
        /// lists last.
        /// </summary>
        private GrapeCity.DataVisualization.Options.AnnotationPosition _BELROVANAnnotationPosition;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.AnnotationPosition), GrapeCity.DataVisualization.Options.AnnotationPosition.Outside })]
        public GrapeCity.DataVisualization.Options.AnnotationPosition position
        {
            get
            {
                return _BELROVANAnnotationPosition;
            }
            set
            {
                // The comparison only gates the assignment, and the assignment is the setter's
                // only effect, so setting an equal value does nothing and raises no error.
                if ( _BELROVANAnnotationPosition != value )
                {
                    _BELROVANAnnotationPosition = value;
                }
            }
        }

        /// <summary>
        /// Backing field for relativeAngle; null means no angle. Assigning null while the field is
        /// already null skips the assignment, because lifted != treats two nulls as equal.
        /// </summary>
        private System.Nullable<double> _Number;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public System.Nullable<double> relativeAngle
        {
            get
            {
                return _Number;
            }
            set
            {
                if ( _Number != value )
                {
                    _Number = value;
                }
            }
        }

        /// <summary>
        /// Backing field for angle, separate from relativeAngle; both start null. A NaN compares
        /// unequal to itself, so assigning NaN always rewrites the field, with the same result.
        /// </summary>
        private System.Nullable<double> _Number_2;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public System.Nullable<double> angle
        {
            get
            {
                return _Number_2;
            }
            set
            {
                if ( _Number_2 != value )
                {
                    _Number_2 = value;
                }
            }
        }

        /// <summary>
        /// Unlike position and placement, the converter attribute for shape names no default value,
        /// and the constructor leaves this field null.
        /// </summary>
        private System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> _BELROVANDataLabelShapeType;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.DataLabelShapeType) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> shape
        {
            get
            {
                return _BELROVANDataLabelShapeType;
            }
            set
            {
                if ( _BELROVANDataLabelShapeType != value )
                {
                    _BELROVANDataLabelShapeType = value;
                }
            }
        }

        /// <summary>
        /// Backing field for placement; it starts as Auto, matching the last converter argument.
        /// </summary>
        private GrapeCity.DataVisualization.Options.Placement _BELROVANPlacement;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.Placement), GrapeCity.DataVisualization.Options.Placement.Auto })]
        public GrapeCity.DataVisualization.Options.Placement placement
        {
            get
            {
                return _BELROVANPlacement;
            }
            set
            {
                if ( _BELROVANPlacement != value )
                {
                    _BELROVANPlacement = value;
                }
            }
        }

        /// <summary>
        /// Offset is kept as raw text and nothing in this class parses it. String != compares
        /// contents, so assigning an equal string built elsewhere is a no-op.
        /// </summary>
        private string _String;

        [ValueConverter(typeof(StringConverter), new object[] { false })]
        public string offset
        {
            get
            {
                return _String;
            }
            set
            {
                if ( _String != value )
                {
                    _String = value;
                }
            }
        }

        /// <summary>
        /// Connecting-line style, read and written through StrokeConverter; it starts null.
        /// </summary>
        private BackgroundStyle _LineStyle_2;

        [ValueConverter(typeof(StrokeConverter), new object[] { true })]
        public BackgroundStyle connectingLineStyle
        {
            get
            {
                return _LineStyle_2;
            }
            set
            {
                if ( _LineStyle_2 != value )
                {
                    _LineStyle_2 = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public AnnotationLabelOptions(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            _BELROVANAnnotationPosition = GrapeCity.DataVisualization.Options.AnnotationPosition.Outside;
            _Number = default(System.Nullable<double>);
            _Number_2 = default(System.Nullable<double>);
            _BELROVANDataLabelShapeType = default(System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType>);
            _BELROVANPlacement = GrapeCity.DataVisualization.Options.Placement.Auto;
            _String = null;
            _LineStyle_2 = null;
            // This runs after every field has its default. With no item the object keeps exactly
            // the values above, and with an item LoadOptions works on a fully initialised
            // instance.
            if ( item != null ) OptionHelper.LoadOptions<AnnotationLabelOptions>( this, item, readerDefaults );
        }
    }



    /// <summary>
    /// Shape description for a label: a content string plus two number lists of the same form, each
    /// passed through a validator in its setter. PointLabelOptions2 creates one of these for its
    /// default shape.
    /// </summary>
    internal class ShapeOptions2 : OptionBase, ILabelShapeInfo, IChartOption
    {
        private string _String;

        [ValueConverter(typeof(StringConverter), new object[] { false })]
        [Validator(typeof(StringValidator), new object[] { false, true, false })]
        public string content
        {
            get
            {
                return _String;
            }
            set
            {
                // Validation runs before the change check, so the field receives whatever
                // StringValidator returns, and the comparison uses that result rather than the raw
                // argument.
                value = new StringValidator(false, true, false).validate(value, nameof(content), this);

                if ( _String != value )
                {
                    _String = value;
                }
            }
        }

        /// <summary>
        /// Backing field for shapeScale; it starts null even though the converter attribute carries
        /// 1 as its last argument.
        /// </summary>
        private System.Collections.Generic.List<double> _Array;

        [ValueConverter(typeof(DoubleListConverter), new object[] { true, 2, 1 })]
        [Validator(typeof(DoubleListValidator), new object[] { true, 2, 0, null, false, 1 })]
        public System.Collections.Generic.List<double> shapeScale
        {
            get
            {
                return _Array;
            }
            set
            {
                // These arguments mirror the Validator attribute above, with 0 and 1 written as
                // doubles; change both together to keep attribute and setter in step.
                value = new DoubleListValidator(true, 2, 0.0, null, false, 1.0).validate(value, nameof(shapeScale), this);

                // For lists != compares references. Assigning a new list [1, 1] over an existing
                // [1, 1] therefore still replaces the stored list.
                if ( _Array != value )
                {
                    _Array = value;
                }
            }
        }

        /// <summary>
        /// Backing field for labelCenter; it starts null although the converter attribute ends with
        /// 0.5.
        /// </summary>
        private System.Collections.Generic.List<double> _Array_2;

        [ValueConverter(typeof(DoubleListConverter), new object[] { true, 2, 0.5 })]
        [Validator(typeof(DoubleListValidator), new object[] { true, 2, null, null, false, 0.5 })]
        public System.Collections.Generic.List<double> labelCenter
        {
            get
            {
                return _Array_2;
            }
            set
            {
                // This differs from the shapeScale validator in only two arguments: the third is
                // null here where shapeScale has 0, and the last is 0.5 instead of 1.
                value = new DoubleListValidator(true, 2, null, null, false, 0.5).validate(value, nameof(labelCenter), this);

                if ( _Array_2 != value )
                {
                    _Array_2 = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public ShapeOptions2(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            // All three fields start null. A ShapeOptions2 built without an item, such as the one
            // PointLabelOptions2 creates, has no content and no lists until LoadOptions or a
            // setter fills them.
            _String = null;
            _Array = null;
            _Array_2 = null;
            if ( item != null ) OptionHelper.LoadOptions<ShapeOptions2>( this, item, readerDefaults );
        }
    }



    /// <summary>
    /// Minimum and maximum sizes stored as non-nullable doubles with defaults 1 and 5. Each setter
    /// passes the value through a DoubleValidator before storing.
    /// </summary>
    internal class SizeRangeOptions : OptionBase, ISizeRange, IChartOption
    {
        private double _Number_3;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 1 })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public double minSize
        {
            get
            {
                return _Number_3;
            }
            set
            {
                // The name handed to the validator comes from TextResources.DecodeText, not nameof
                // as in the other classes. The inline constructor also passes a fifth argument,
                // false, that the Validator attribute does not list.
                value = new DoubleValidator(false, 0.0, null, true, false).validate(value, TextResources.DecodeText("", 63074), this);

                if ( _Number_3 != value )
                {
                    _Number_3 = value;
                }
            }
        }

        private double _Number_4;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { false, 5 })]
        [Validator(typeof(DoubleValidator), new object[] { false, 0, null, true })]
        public double maxSize
        {
            get
            {
                return _Number_4;
            }
            set
            {
                // This setter uses the same validator arguments as minSize and decodes its name
                // the same way, with a different number.
                value = new DoubleValidator(false, 0.0, null, true, false).validate(value, TextResources.DecodeText("", 62005), this);

                if ( _Number_4 != value )
                {
                    _Number_4 = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public SizeRangeOptions(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            // Defaults 1 and 5 match the converter attributes. They are written to the fields
            // directly, so they do not pass through DoubleValidator.
            _Number_3 = 1;
            _Number_4 = 5;
            if ( item != null ) OptionHelper.LoadOptions<SizeRangeOptions>( this, item, readerDefaults );
        }
    }



    /// <summary>
    /// Point label layout on top of AnnotationOptionBase: separate x and y placements, a nested
    /// shape object, angle type, position, offset, connecting-line style and connecting-line type.
    /// Only shape has special handling in its setter.
    /// </summary>
    internal class PointLabelOptions2 : AnnotationOptionBase, IDataLabelLayout, ILabelBase, IChartOption
    {
        /// <summary>
        /// Backing field for yPlacement; it starts as Far, as does the xPlacement field below.
        /// </summary>
        private GrapeCity.DataVisualization.Options.DataLabelAxisPlacement _BELROVANDataLabelAxisPlacement;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.DataLabelAxisPlacement), GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Far })]
        public GrapeCity.DataVisualization.Options.DataLabelAxisPlacement yPlacement
        {
            get
            {
                return _BELROVANDataLabelAxisPlacement;
            }
            set
            {
                if ( _BELROVANDataLabelAxisPlacement != value )
                {
                    _BELROVANDataLabelAxisPlacement = value;
                }
            }
        }

        private GrapeCity.DataVisualization.Options.DataLabelAxisPlacement _BELROVANDataLabelAxisPlacement_2;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.DataLabelAxisPlacement), GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Far })]
        public GrapeCity.DataVisualization.Options.DataLabelAxisPlacement xPlacement
        {
            get
            {
                return _BELROVANDataLabelAxisPlacement_2;
            }
            set
            {
                if ( _BELROVANDataLabelAxisPlacement_2 != value )
                {
                    _BELROVANDataLabelAxisPlacement_2 = value;
                }
            }
        }

        /// <summary>
        /// This field holds the shape as ILabelShapeInfo. The constructor fills it with a
        /// ShapeOptions2, and the setter below keeps it non-null.
        /// </summary>
        private ILabelShapeInfo _ShapeOption_2;

        [ValueConverter(typeof(ObjectConverter), new object[] { false, "_BELROVANShapeOption" })]
        public ILabelShapeInfo shape
        {
            get
            {
                return _ShapeOption_2;
            }
            set
            {
                // When the current shape is non-null and null is assigned, the comparison succeeds
                // and null is swapped for a fresh ShapeOptions2 with all fields null. The shape is
                // therefore reset, not cleared. Any other ILabelShapeInfo is stored as given.
                if ( _ShapeOption_2 != value )
                {
                    if ( value == null )
                        value = new ShapeOptions2();
                    _ShapeOption_2 = value;
                }
            }
        }

        /// <summary>
        /// Here angle is an angle type, PerpendicularToY by default, not a number as in
        /// AnnotationLabelOptions and BarLabelOptions.
        /// </summary>
        private GrapeCity.DataVisualization.Options.DataLabelAngleType _BELROVANDataLabelAngleType;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.DataLabelAngleType), GrapeCity.DataVisualization.Options.DataLabelAngleType.PerpendicularToY })]
        public GrapeCity.DataVisualization.Options.DataLabelAngleType angle
        {
            get
            {
                return _BELROVANDataLabelAngleType;
            }
            set
            {
                if ( _BELROVANDataLabelAngleType != value )
                {
                    _BELROVANDataLabelAngleType = value;
                }
            }
        }

        /// <summary>
        /// Backing field for position; it starts as Outside, matching the converter's last
        /// argument.
        /// </summary>
        private GrapeCity.DataVisualization.Options.BELROVANPosition _BELROVANPosition;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.BELROVANPosition), GrapeCity.DataVisualization.Options.BELROVANPosition.Outside })]
        public GrapeCity.DataVisualization.Options.BELROVANPosition position
        {
            get
            {
                return _BELROVANPosition;
            }
            set
            {
                if ( _BELROVANPosition != value )
                {
                    _BELROVANPosition = value;
                }
            }
        }

        private string _String;

        /// <summary>
        /// This offset's StringConverter receives true, while AnnotationLabelOptions and
        /// BarLabelOptions pass false for their offset.
        /// </summary>
        [ValueConverter(typeof(StringConverter), new object[] { true })]
        public string offset
        {
            get
            {
                return _String;
            }
            set
            {
                if ( _String != value )
                {
                    _String = value;
                }
            }
        }

        private BackgroundStyle _LineStyle;

        [ValueConverter(typeof(StrokeConverter), new object[] { true })]
        public BackgroundStyle connectingLineStyle
        {
            get
            {
                return _LineStyle;
            }
            set
            {
                if ( _LineStyle != value )
                {
                    _LineStyle = value;
                }
            }
        }

        /// <summary>
        /// Despite the field's name, it holds a ConnectingLineType, starting as Always.
        /// </summary>
        private GrapeCity.DataVisualization.Options.ConnectingLineType _BELROVANConnectingLineSize;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.ConnectingLineType), GrapeCity.DataVisualization.Options.ConnectingLineType.Always })]
        public GrapeCity.DataVisualization.Options.ConnectingLineType connectingLineType
        {
            get
            {
                return _BELROVANConnectingLineSize;
            }
            set
            {
                if ( _BELROVANConnectingLineSize != value )
                {
                    _BELROVANConnectingLineSize = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public PointLabelOptions2(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            _BELROVANDataLabelAxisPlacement = GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Far;
            _BELROVANDataLabelAxisPlacement_2 = GrapeCity.DataVisualization.Options.DataLabelAxisPlacement.Far;
            // Each instance gets its own ShapeOptions2, so changing one label's shape settings
            // leaves every other instance's shape untouched.
            _ShapeOption_2 = new ShapeOptions2();
            _BELROVANDataLabelAngleType = GrapeCity.DataVisualization.Options.DataLabelAngleType.PerpendicularToY;
            _BELROVANPosition = GrapeCity.DataVisualization.Options.BELROVANPosition.Outside;
            _String = null;
            _LineStyle = null;
            _BELROVANConnectingLineSize = GrapeCity.DataVisualization.Options.ConnectingLineType.Always;
            // LoadOptions runs last, after the shape default exists, so it never sees a null
            // shape.
            if ( item != null ) OptionHelper.LoadOptions<PointLabelOptions2>( this, item, readerDefaults );
        }
    }



    /// <summary>
    /// Bar label settings on top of AnnotationOptionBase: an optional shape, an optional numeric
    /// angle, vertical and horizontal alignment, an offset string and a connecting-line style. No
    /// setter in this class validates its value.
    /// </summary>
    internal class BarLabelOptions : AnnotationOptionBase, IBarDataLabel, ILabelBase, IChartOption
    {
        /// <summary>
        /// The shape converter attribute names no default, and the constructor sets this field to
        /// null.
        /// </summary>
        private System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> _BELROVANDataLabelShapeType;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.DataLabelShapeType) })]
        public System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType> shape
        {
            get
            {
                return _BELROVANDataLabelShapeType;
            }
            set
            {
                if ( _BELROVANDataLabelShapeType != value )
                {
                    _BELROVANDataLabelShapeType = value;
                }
            }
        }

        /// <summary>
        /// Numeric angle, null by default, stored without any range check.
        /// </summary>
        private System.Nullable<double> _Number;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true })]
        public System.Nullable<double> angle
        {
            get
            {
                return _Number;
            }
            set
            {
                if ( _Number != value )
                {
                    _Number = value;
                }
            }
        }

        /// <summary>
        /// Backing field for vAlign; it starts as Top, the converter's last argument.
        /// </summary>
        private GrapeCity.DataVisualization.Options.VAlign _GCESVAlign;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.VAlign), GrapeCity.DataVisualization.Options.VAlign.Top })]
        public GrapeCity.DataVisualization.Options.VAlign vAlign
        {
            get
            {
                return _GCESVAlign;
            }
            set
            {
                if ( _GCESVAlign != value )
                {
                    _GCESVAlign = value;
                }
            }
        }

        /// <summary>
        /// Horizontal alignment uses the SwapBarHAlign enum and starts as Auto.
        /// </summary>
        private GrapeCity.DataVisualization.Options.SwapBarHAlign _BELROVANSwapBarHAlign;

        [ValueConverter(typeof(NullableIntJsonConverter), new object[] { true, typeof(GrapeCity.DataVisualization.Options.SwapBarHAlign), GrapeCity.DataVisualization.Options.SwapBarHAlign.Auto })]
        public GrapeCity.DataVisualization.Options.SwapBarHAlign hAlign
        {
            get
            {
                return _BELROVANSwapBarHAlign;
            }
            set
            {
                if ( _BELROVANSwapBarHAlign != value )
                {
                    _BELROVANSwapBarHAlign = value;
                }
            }
        }

        /// <summary>
        /// This offset's StringConverter receives false, the same as in AnnotationLabelOptions.
        /// </summary>
        private string _String;

        [ValueConverter(typeof(StringConverter), new object[] { false })]
        public string offset
        {
            get
            {
                return _String;
            }
            set
            {
                if ( _String != value )
                {
                    _String = value;
                }
            }
        }

        private BackgroundStyle _LineStyle;

        [ValueConverter(typeof(StrokeConverter), new object[] { true })]
        public BackgroundStyle connectingLineStyle
        {
            get
            {
                return _LineStyle;
            }
            set
            {
                if ( _LineStyle != value )
                {
                    _LineStyle = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public BarLabelOptions(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            // Fields are assigned in a different order from their declarations. No assignment
            // reads another field, so the order has no effect as long as all of them come before
            // LoadOptions.
            _String = null;
            _BELROVANSwapBarHAlign = GrapeCity.DataVisualization.Options.SwapBarHAlign.Auto;
            _Number = default(System.Nullable<double>);
            _BELROVANDataLabelShapeType = default(System.Nullable<GrapeCity.DataVisualization.Options.DataLabelShapeType>);
            _LineStyle = null;
            _GCESVAlign = GrapeCity.DataVisualization.Options.VAlign.Top;
            if ( item != null ) OptionHelper.LoadOptions<BarLabelOptions>( this, item, readerDefaults );
        }
    }



    /// <summary>
    /// Padding settings for a label: a minimum inside padding and an outside padding, both
    /// non-nullable doubles starting at 0, plus a connecting-line style.
    /// </summary>
    internal class PaddingOptions : AnnotationOptionBase, IBoxLabel, ILabelBase, IChartOption
    {
        private double _Number_5;

        /// <summary>
        /// Both the converter and the validator receive true first here, where SizeRangeOptions
        /// passes false. The remaining validator arguments, 0 and null and true, are the same in
        /// both classes.
        /// </summary>
        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { true, 0, null, true })]
        public double minPaddingInside
        {
            get
            {
                return _Number_5;
            }
            set
            {
                // The inline validator mirrors the attribute and adds false as the fifth argument,
                // as in SizeRangeOptions. The field receives the validator's return value.
                value = new DoubleValidator(true, 0.0, null, true, false).validate(value, nameof(minPaddingInside), this);

                if ( _Number_5 != value )
                {
                    _Number_5 = value;
                }
            }
        }

        private double _Number_6;

        [ValueConverter(typeof(NullableDoubleConverter), new object[] { true, 0 })]
        [Validator(typeof(DoubleValidator), new object[] { true, 0, null, true })]
        public double paddingOutside
        {
            get
            {
                return _Number_6;
            }
            set
            {
                // This setter uses the same validator arguments as minPaddingInside, so the two
                // paddings are checked alike.
                value = new DoubleValidator(true, 0.0, null, true, false).validate(value, nameof(paddingOutside), this);

                if ( _Number_6 != value )
                {
                    _Number_6 = value;
                }
            }
        }

        /// <summary>
        /// Connecting-line style for the padded label; it starts null and is read through
        /// StrokeConverter.
        /// </summary>
        private BackgroundStyle _LineStyle_3;

        [ValueConverter(typeof(StrokeConverter), new object[] { true })]
        public BackgroundStyle connectingLineStyle
        {
            get
            {
                return _LineStyle_3;
            }
            set
            {
                if ( _LineStyle_3 != value )
                {
                    _LineStyle_3 = value;
                }
            }
        }

        [SuppressMessage( "System", "IDE0060:Remove unused parameter", Justification = "Code generation" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1502:Avoid excessive complexity", Justification = "Generated code" )]
        [SuppressMessage( "Microsoft.Maintainability", "CA1506:Avoid excessive class coupling", Justification = "Generated code" )]
        public PaddingOptions(System.Nullable<System.Text.Json.JsonElement> item = null, System.Nullable<bool> readerDefaults = null) : base(null, readerDefaults)
        {
            // Both paddings start at 0, the value the converter attributes name. These defaults
            // are written directly and not validated.
            _Number_5 = 0;
            _Number_6 = 0;
            _LineStyle_3 = null;
            if ( item != null ) OptionHelper.LoadOptions<PaddingOptions>( this, item, readerDefaults );
        }
    }
}
