/*
 * Holds one plot's settings for a chart: a name, a type, a data reference, an encodings object, a
 * config object and an optional points object. The constructor gives every field a default. When a
 * JSON element is passed, it then hands the instance to OptionHelper.LoadOptions to fill it in.
 * The encodings and config setters never store null, while data, type and points accept null as
 * given.
 */
using System.Text.Json;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class ChartLayout : OptionBase, PlotOption2, IChartOption
  {
    private string _name;
    private string _type;
    private IEncodingsOption _encodings;
    private PlotConfigOption _config;
    private string _data;
    private IPlotPointsOption _points;

    [ValueConverter(typeof(StringConverter), true)]
    public string data
    {
      get
      {
        return _data;
      }
      set
      {
        if (_data != value)
        {
          _data = value;
        }
      }
    }

    [ValueConverter(typeof(StringConverter), true)]
    public string name
    {
      get
      {
        return _name;
      }
      set
      {
        // Null is turned into an empty string, so name is never null after construction or after a
        // set.
        if (value == null)
        {
          value = "";
        }
        if (_name != value)
        {
          _name = value;
        }
      }
    }

    [ValueConverter(typeof(StringConverter), true)]
    public string type
    {
      get
      {
        return _type;
      }
      set
      {
        if (_type != value)
        {
          _type = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_PlotEncodingsOption")]
    public IEncodingsOption encodings
    {
      get
      {
        return _encodings;
      }
      set
      {
        // The comparison is by reference, so assigning the instance already held does nothing.
        // Assigning null while an object is present swaps in a new PlotEncodings rather than
        // clearing the field.
        if (_encodings != value)
        {
          if (value == null)
          {
            value = new PlotEncodings();
          }
          _encodings = value;
        }
      }
    }

    [ValueConverter(typeof(PlainValueConverter), true)]
    public PlotConfigOption config
    {
      get
      {
        return _config;
      }
      set
      {
        if (_config != value)
        {
          // Same null handling as encodings: a null assignment installs a fresh PlotOption, so
          // config never reads as null.
          if (value == null)
          {
            value = new PlotOption();
          }
          _config = value;
        }
      }
    }

    [ValueConverter(typeof(ObjectConverter), false, "_PlotPointsOption")]
    public IPlotPointsOption points
    {
      get
      {
        return _points;
      }
      set
      {
        // Unlike encodings and config, points keeps null as given, and the constructor also starts
        // it at null.
        if (_points != value)
        {
          _points = value;
        }
      }
    }

    public ChartLayout(JsonElement? json = null, bool? strict = null) : base(null, strict)
    {
      _name = "";
      _type = null;
      _encodings = new PlotEncodings();
      _config = new PlotOption();
      _data = null;
      _points = null;
      // Loading runs only when a JSON element is supplied, and only after every default is in
      // place. A parameterless construction therefore yields the default object.
      if (json.HasValue)
      {
        OptionHelper.LoadOptions<ChartLayout>(this, json, strict);
      }
    }
  }
}
