/*
 * Holds one named, typed data column for a chart, made of a list of raw values and optional date
 * formats. The constructor starts with a null name and type, an empty values list and null
 * dateFormats, then loads from JSON through OptionHelper.LoadOptions when an element is given.
 * Only values is guarded against null, so code reading it after construction or any assignment
 * gets a list.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class DataSet : OptionBase, IDataColumn, IChartOption
  {
    private string _name;
    private string _type;
    private System.Collections.Generic.List<object> _values;
    private System.Collections.Generic.List<string> _dateFormats;
    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
    public string name
    {
      get
      {
        return _name;
      }

      set
      {
        if (_name != value)
        {
          _name = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(StringConverter), new object[]{true})]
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

    [ValueConverterAttribute(typeof(DynamicJsonConverter), new object[]{false, "object"})]
    public System.Collections.Generic.List<object> values
    {
      get
      {
        return _values;
      }

      set
      {
        // A null field is replaced by an empty list first, so the property always ends up holding
        // a list.
        if (_values == null)
        {
          _values = new System.Collections.Generic.List<object>();
        }

        // A null assignment is ignored and keeps the current list instead of clearing it; only a
        // different non-null list replaces it.
        if ((object) _values != (object) value && value != null)
        {
          _values = value;
        }
      }
    }

    [ValueConverterAttribute(typeof(StringListJsonConverter), new object[]{true})]
    public System.Collections.Generic.List<string> dateFormats
    {
      get
      {
        return _dateFormats;
      }

      set
      {
        // Any different reference, including null, replaces the list, so unlike values this option
        // can be cleared.
        if (_dateFormats == null || (object) _dateFormats != (object) value)
        {
          _dateFormats = value;
        }
      }
    }

    public DataSet(System.Nullable<System.Text.Json.JsonElement> element = default, System.Nullable<bool> strict = default) : base(default(System.Nullable<System.Text.Json.JsonElement>), strict)
    {
      _name = null;
      _type = null;
      // Starting with an empty list means reading values before any JSON load gives an empty list,
      // not null.
      _values = new System.Collections.Generic.List<object>();
      _dateFormats = null;
      if (element.HasValue)
      {
        OptionHelper.LoadOptions<DataSet>(this, element, strict);
      }
    }
  }
}
