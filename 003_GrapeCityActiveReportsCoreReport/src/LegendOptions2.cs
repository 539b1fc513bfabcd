/*
 * Holds the settings of a chart legend: placement, orientation, wrapping, text and icon styles,
 * paddings, margin and item spacing, each as a property backed by a private field. The constructor
 * first gives every field its default. Only when a JSON element is passed does it then hand the
 * instance to OptionHelper.LoadOptions, so that the supplied values win over those defaults.
 * Attributes on each property name the converter, and for some a validator, that go with it. The
 * setters for left, top and itemSpace pass the incoming value through a validator before storing
 * it, and three of the four style setters replace null with a fresh empty option object.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  using System.Text.Json;
  using GrapeCity.DataVisualization.Chart;
  using GrapeCity.DataVisualization.Options;
  /// <summary>
  /// Apart from the three style objects and labelPosition, every field is null right after
  /// construction unless the options JSON supplies a value.
  /// </summary>
  internal class LegendOptions2 : OptionBase, ILegend2, IChartOption, ILayoutOptions
  {
    private Orientation? orientationValue;
    private LegendPosition? positionValue;
    private Position? titlePositionValue;
    private bool? wrappingValue;
    /// <summary>
    /// Declared as the IIconOption interface, but the constructor and the setter only ever put in
    /// an IconColorOption when nothing else is given.
    /// </summary>
    private IIconOption styleValue;
    private TextStyle textStyleValue;
    private TextStyle titleStyleValue;
    /// <summary>
    /// Unlike the text and title styles, this field starts as null and may stay null.
    /// </summary>
    private TextStyle hoverStyleValue;
    private PaddingOption3 itemPaddingValue;
    private PaddingOption3 paddingValue;
    private Position? labelPositionValue;
    private HAlign? groupHAlignValue;
    private VAlign? groupVAlignValue;
    private double? leftValue;
    private double? topValue;
    private Orientation? groupOrientationValue;
    private PaddingOption3 groupPaddingValue;
    private Margin marginValue;
    private Dimension itemSpaceValue;
    [ValueConverter(typeof(PixelOrValueConverter), new object[]
      {false})]
    [Validator(typeof(PixelValueValidator), new object[]
      {false})]
    public Dimension itemSpace
    {
      get
      {
        return this.itemSpaceValue;
      }
      set
      {
        // What gets stored is the validator's result, not the raw input. The validator's flag
        // comes from whether ChartDataLoader.GetIntValue(0) is nonzero, and the name passed along
        // with the value comes from TextResources.DecodeText.
        value = new PixelValueValidator(ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 60376), this);
        // This is a reference comparison, so the field is written only when a different object
        // arrives; assigning the same instance again does nothing.
        if ((object)this.itemSpaceValue != (object)value)
        {
          this.itemSpaceValue = value;
        }
      }
    }
    [ValueConverter(typeof(PaddingConverter), new object[]
      {false})]
    public Margin margin
    {
      get
      {
        return this.marginValue;
      }
      set
      {
        if ((object)this.marginValue != (object)value)
        {
          this.marginValue = value;
        }
      }
    }
    [ValueConverter(typeof(BoxSpacingConverter), new object[]
      {false})]
    public PaddingOption3 groupPadding
    {
      get
      {
        return this.groupPaddingValue;
      }
      set
      {
        if ((object)this.groupPaddingValue != (object)value)
        {
          this.groupPaddingValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(Orientation)})]
    public Orientation? groupOrientation
    {
      get
      {
        return this.groupOrientationValue;
      }
      set
      {
        // The lifted != on nullable enums treats null and any value as different and two nulls as
        // equal, so clearing a set value to null does take effect.
        if (this.groupOrientationValue != value)
        {
          this.groupOrientationValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableDoubleConverter), new object[]
      {true})]
    [Validator(typeof(NullableDoubleValidator), new object[]
      {true, 0, 1})]
    public double? left
    {
      get
      {
        return this.leftValue;
      }
      set
      {
        // The validator is built from seven ChartDataLoader lookups and its result replaces the
        // value before the comparison below. A null assignment also goes through validate, so what
        // is stored is whatever validate returns for null.
        value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 57450), this);
        if (this.leftValue != value)
        {
          this.leftValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableDoubleConverter), new object[]
      {true})]
    [Validator(typeof(NullableDoubleValidator), new object[]
      {true, 0, 1})]
    public double? top
    {
      get
      {
        return this.topValue;
      }
      set
      {
        // Built exactly like the validator in the left setter; only the name text passed to
        // validate differs.
        value = new NullableDoubleValidator(ChartDataLoader.GetIntValue(1) != 0, new double?(ChartDataLoader.GetDoubleValue(0)), new double?((double)ChartDataLoader.GetIntValue(1)), ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0, ChartDataLoader.GetIntValue(0) != 0).validate(value, TextResources.DecodeText("", 59254), this);
        if (this.topValue != value)
        {
          this.topValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(HAlign)})]
    public HAlign? groupHAlign
    {
      get
      {
        return this.groupHAlignValue;
      }
      set
      {
        if (this.groupHAlignValue != value)
        {
          this.groupHAlignValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(VAlign)})]
    public VAlign? groupVAlign
    {
      get
      {
        return this.groupVAlignValue;
      }
      set
      {
        if (this.groupVAlignValue != value)
        {
          this.groupVAlignValue = value;
        }
      }
    }
    /// <summary>
    /// This converter attribute carries an extra Position.Right argument. The field's starting
    /// value is set separately in the constructor from ChartDataLoader.GetIntValue(3), not taken
    /// from this attribute.
    /// </summary>
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(Position), Position.Right})]
    public Position? labelPosition
    {
      get
      {
        return this.labelPositionValue;
      }
      set
      {
        if (this.labelPositionValue != value)
        {
          this.labelPositionValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(Orientation)})]
    public Orientation? orientation
    {
      get
      {
        return this.orientationValue;
      }
      set
      {
        if (this.orientationValue != value)
        {
          this.orientationValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(LegendPosition)})]
    public LegendPosition? position
    {
      get
      {
        return this.positionValue;
      }
      set
      {
        if (this.positionValue != value)
        {
          this.positionValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableIntJsonConverter), new object[]
      {true, typeof(Position)})]
    public Position? titlePosition
    {
      get
      {
        return this.titlePositionValue;
      }
      set
      {
        if (this.titlePositionValue != value)
        {
          this.titlePositionValue = value;
        }
      }
    }
    [ValueConverter(typeof(NullableBoolJsonConverter), new object[]
      {true})]
    public bool? wrapping
    {
      get
      {
        return this.wrappingValue;
      }
      set
      {
        if (this.wrappingValue != value)
        {
          this.wrappingValue = value;
        }
      }
    }
    [ValueConverter(typeof(ObjectConverter), new object[]
      {true, "_LegendStyleOption"})]
    public IIconOption style
    {
      get
      {
        return this.styleValue;
      }
      set
      {
        if ((object)this.styleValue != (object)value)
        {
          // A null assignment is swapped for a new IconColorOption built with no JSON, so this
          // setter never stores null into style.
          if ((value == null ? 0 : 1) == 0)
          {
            value = new IconColorOption((JsonElement?)null, (bool?)null);
          }
          this.styleValue = value;
        }
      }
    }
    [ValueConverter(typeof(ObjectConverter), new object[]
      {false, "_TextStyleOption"})]
    public TextStyle textStyle
    {
      get
      {
        return this.textStyleValue;
      }
      set
      {
        if ((object)this.textStyleValue != (object)value)
        {
          // Same null substitution as for style, but with TextStyleOptions. Reading textStyle
          // after assigning null gives an empty options object, not null.
          if ((value == null ? 0 : 1) == 0)
          {
            value = new TextStyleOptions((JsonElement?)null, (bool?)null);
          }
          this.textStyleValue = value;
        }
      }
    }
    [ValueConverter(typeof(ObjectConverter), new object[]
      {false, "_TextStyleOption"})]
    public TextStyle titleStyle
    {
      get
      {
        return this.titleStyleValue;
      }
      set
      {
        if ((object)this.titleStyleValue != (object)value)
        {
          // Same substitution as textStyle, so titleStyle cannot be cleared to null through this
          // setter either.
          if ((value == null ? 0 : 1) == 0)
          {
            value = new TextStyleOptions((JsonElement?)null, (bool?)null);
          }
          this.titleStyleValue = value;
        }
      }
    }
    [ValueConverter(typeof(ObjectConverter), new object[]
      {false, "_TextStyleOption"})]
    public TextStyle hoverStyle
    {
      get
      {
        return this.hoverStyleValue;
      }
      set
      {
        // There is no null substitution here, so hoverStyle can hold null and code that reads it
        // must allow for that.
        if ((object)this.hoverStyleValue != (object)value)
        {
          this.hoverStyleValue = value;
        }
      }
    }
    [ValueConverter(typeof(BoxSpacingConverter), new object[]
      {false})]
    public PaddingOption3 padding
    {
      get
      {
        return this.paddingValue;
      }
      set
      {
        if ((object)this.paddingValue != (object)value)
        {
          this.paddingValue = value;
        }
      }
    }
    [ValueConverter(typeof(BoxSpacingConverter), new object[]
      {false})]
    public PaddingOption3 itemPadding
    {
      get
      {
        return this.itemPaddingValue;
      }
      set
      {
        if ((object)this.itemPaddingValue != (object)value)
        {
          this.itemPaddingValue = value;
        }
      }
    }
    /// <summary>
    /// The base constructor receives a default JsonElement? instead of options, while strict is
    /// forwarded both there and to LoadOptions. The options JSON is applied only at the end of this
    /// body.
    /// </summary>
    public LegendOptions2(
      JsonElement? options = default,
      bool? strict = default) : base(default(JsonElement?), strict)
    {
      this.orientationValue = default(Orientation?);
      this.positionValue = default(LegendPosition?);
      this.titlePositionValue = default(Position?);
      this.wrappingValue = default(bool?);
      // The three style fields start as separate empty option instances with no JSON, matching
      // what their setters put in place of null.
      this.styleValue = new IconColorOption((JsonElement?)null, (bool?)null);
      this.textStyleValue = new TextStyleOptions((JsonElement?)null, (bool?)null);
      this.titleStyleValue = new TextStyleOptions((JsonElement?)null, (bool?)null);
      this.hoverStyleValue = null;
      this.itemPaddingValue = null;
      this.paddingValue = null;
      // labelPosition is the only enum-typed field given a non-null starting value; the integer
      // from ChartDataLoader.GetIntValue(3) is cast straight to Position without a range check
      // here.
      this.labelPositionValue = new Position?((Position)ChartDataLoader.GetIntValue(3));
      this.groupHAlignValue = default(HAlign?);
      this.groupVAlignValue = default(VAlign?);
      this.leftValue = default(double?);
      this.topValue = default(double?);
      this.groupOrientationValue = default(Orientation?);
      this.groupPaddingValue = null;
      this.marginValue = null;
      this.itemSpaceValue = null;
      // When options is null the instance keeps exactly the defaults assigned above.
      if (options.HasValue)
      {
        // Loading runs after every default assignment so that values from the JSON overwrite them.
        // Moving this call above those assignments would let them reset whatever was loaded.
        OptionHelper.LoadOptions<LegendOptions2>(this, options, strict);
      }
    }
  }
}
