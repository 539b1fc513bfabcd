/*
 * Groups the encoding channels of one plot: value fields, category, details, color, size, shape,
 * background color, lightness, text, tooltip and layout. The constructor gives most channels a
 * fresh default object or an empty list. When a JSON element is passed, OptionHelper.LoadOptions
 * then fills the channels in. The setters handle null in two ways: single-object channels and
 * values swap in a new default instance, while details, text and tooltip ignore null and keep
 * their current list.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class PlotEncodings : OptionBase, IEncodingsOption, IChartOption
  {
    /// <summary>
    /// The getters hand out these lists by reference, so a caller that adds to values, details,
    /// text or tooltip changes the list this object holds.
    /// </summary>
    private List<IFieldAggregate> _values;
    private ISortOptions _category;
    private List<IGroupSort> _details;
    private IGroupedItems _color;
    private BinEncoding _size;
    private AggregateEncoding _shape;
    private IAggregateSort _backgroundColor;
    private ColorEncoding _lightness;
    private List<IAggregateOnly> _text;
    private List<IAggregateOnly> _tooltip;
    private ITypeOptions _layout;

    [ValueConverter(typeof(ValueItemListConverter), false)]
    public List<IFieldAggregate> values
    {
      get
      {
        return _values;
      }
      set
      {
        if (_values != value)
        {
          // A null assignment replaces the current list with a new empty one. For example, if
          // values holds two fields, setting it to null leaves zero.
          if (value == null)
          {
            value = new List<IFieldAggregate>();
          }
          _values = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_CategoryEncodingOption")]
    public ISortOptions category
    {
      get
      {
        return _category;
      }
      set
      {
        if (_category != value)
        {
          // Comparison is by reference, so re-assigning the same instance does nothing. Null
          // becomes a new DimensionOptions, so category stays non-null.
          if (value == null)
          {
            value = new DimensionOptions();
          }
          _category = value;
        }
      }
    }

    [ValueConverter(typeof(ItemListJsonConverter), false, "_DetailEncodingOption")]
    public List<IGroupSort> details
    {
      get
      {
        return _details;
      }
      set
      {
        // If the field is null, it is first given an empty list, and a null value is then ignored.
        // For example, setting details to null while it holds two groups leaves both groups in
        // place, so this setter cannot clear the list.
        if (_details == null)
        {
          _details = new List<IGroupSort>();
        }
        if (_details != value && value != null)
        {
          _details = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_ColorEncodingOption")]
    public IGroupedItems color
    {
      get
      {
        return _color;
      }
      set
      {
        if (_color != value)
        {
          if (value == null)
          {
            value = new AggregateOptions();
          }
          _color = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_SizeEncodingOption")]
    public BinEncoding size
    {
      get
      {
        return _size;
      }
      set
      {
        if (_size != value)
        {
          if (value == null)
          {
            value = new SizeEncoding();
          }
          _size = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_ShapeEncodingOption")]
    public AggregateEncoding shape
    {
      get
      {
        return _shape;
      }
      set
      {
        if (_shape != value)
        {
          if (value == null)
          {
            value = new ShapeEncoding();
          }
          _shape = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_BackgroundColorEncodingOption")]
    public IAggregateSort backgroundColor
    {
      get
      {
        return _backgroundColor;
      }
      set
      {
        if (_backgroundColor != value)
        {
          if (value == null)
          {
            value = new AggregateSortSettings();
          }
          _backgroundColor = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_LightnessEncodingOption")]
    public ColorEncoding lightness
    {
      get
      {
        return _lightness;
      }
      set
      {
        if (_lightness != value)
        {
          if (value == null)
          {
            value = new AggregateOption();
          }
          _lightness = value;
        }
      }
    }

    [ValueConverter(typeof(ItemListJsonConverter), false, "_ContentEncodingOption")]
    public List<IAggregateOnly> text
    {
      get
      {
        return _text;
      }
      set
      {
        // Same handling as details: the field is created lazily if null, and a null assignment
        // keeps the existing list.
        if (_text == null)
        {
          _text = new List<IAggregateOnly>();
        }
        if (_text != value && value != null)
        {
          _text = value;
        }
      }
    }

    [ValueConverter(typeof(ItemListJsonConverter), false, "_ContentEncodingOption")]
    public List<IAggregateOnly> tooltip
    {
      get
      {
        return _tooltip;
      }
      set
      {
        // Same handling as details and text: a null assignment leaves the current tooltip list
        // untouched.
        if (_tooltip == null)
        {
          _tooltip = new List<IAggregateOnly>();
        }
        if (_tooltip != value && value != null)
        {
          _tooltip = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_LayoutEncodingOption")]
    public ITypeOptions layout
    {
      get
      {
        return _layout;
      }
      set
      {
        // Unlike the other single-object channels, layout stores null as given; the constructor
        // also sets it to null.
        if (_layout != value)
        {
          _layout = value;
        }
      }
    }

    public PlotEncodings(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _values = new List<IFieldAggregate>();
      _category = new DimensionOptions();
      _details = new List<IGroupSort>();
      _color = new AggregateOptions();
      _size = new SizeEncoding();
      _shape = new ShapeEncoding();
      _backgroundColor = new AggregateSortSettings();
      _text = new List<IAggregateOnly>();
      _tooltip = new List<IAggregateOnly>();
      _layout = null;
      // Loading happens only when a JSON element is given, and only after all the defaults above
      // are assigned.
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<PlotEncodings>(this, json, strict);
      }
    }
  }
}
