/*
 * Adds derived binned fields to data source schemas when a chart data definition is a bin
 * transform. transform walks the data sources, optionally limited to the schema names listed in
 * the definition, and asks CreateStepsField for a steps field. CreateStepsField builds that field
 * over the source field named by the transform: ChartFieldSteps for a NumberDataField,
 * DataSourceSteps for a DateDataField, and nothing for any other kind. The result is stored in the
 * schema's field dictionary. queryInterface answers for two names, and _defaultPlugin holds a
 * shared instance.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class AggregationPlugin : ITransformer, IInterfaceQuery, IPlugin {
    private string nameValue;
    private string typeValue;
    private double priorityValue;
    
    public AggregationPlugin() {
      Name = "groupingTransform";
      Type = "analyze";
      priority = 3.0;
    }
    
    /// <summary>
    /// Only acts when b is a bin transform; any other definition leaves every schema untouched, and
    /// c is not read.
    /// </summary>
    public void transform(IDataSourceCollection a, DataDefinition b, PluginCollection c = null)
    {
      BinTransform d = default(BinTransform);
      System.Collections.Generic.List<string> e = default(System.Collections.Generic.List<string>);
      if (b is IBinTransform)
      {
        d = (object)b as BinTransform;
        e = b.names;
        foreach (var g in a._dataSources)
        {
          // A null names list means every data source is processed; otherwise a schema is skipped
          // if it has no name or its name is not in the list.
          if (e != null)
          {
            if (g._schema.Name == null || ArrayExtensions.indexOf<string>(e, g._schema.Name) < 0)
            {
              continue;
            }
          }
          IOriginalFieldSteps h = CreateStepsField(d, g._schema);
          if (h != null)
          {
            // An entry already stored under this name is kept, never replaced.
            if (DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(g._schema._fields, h.Name) == null)
            {
              DictionaryExtensions.SetEntry<string, IFieldDefinition>(g._schema._fields, h.Name, h);
            }
          }
        }
      }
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
    
    /// <summary>
    /// Returns this plugin for "groupingTransform" or "analyzeTransform" and null for any other
    /// name, including null.
    /// </summary>
    public IInterfaceQuery queryInterface(string a)
    {
      if (a == "groupingTransform" || a == "analyzeTransform")
      {
        return this;
      }
      return null;
    }
    
    /// <summary>
    /// A null transform throws. A missing field or bin, an empty or null outputAs, a source field
    /// absent from the schema, or a source field that is neither numeric nor date all yield null,
    /// so the caller adds nothing.
    /// </summary>
    private IOriginalFieldSteps CreateStepsField(IBinTransform a, ISchema b)
    {
      IFieldDefinition c = default(IFieldDefinition);
      if (a == null)
      {
        throw new ChartException2((GrapeCity.DataVisualization.Chart.ErrorCode)16, System.Array.Empty<object>());
      }
      if (a.@field == null)
      {
        return null;
      }
      if (a.bin == null)
      {
        return null;
      }
      if (a.outputAs != null && a.outputAs.Length > 0)
      {
        if (a.@field != null)
        {
          if (a.@field.Length > 0)
          {
            c = DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(b._fields, a.@field);
            if (c != null)
            {
              if (c is NumberDataField)
              {
                // If outputAs already names a field in this schema, this throws rather than
                // shadowing that field; the date branch below does the same.
                if (DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(b._fields, a.outputAs) != null)
                {
                  throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)77, new object[] { a.outputAs, "", null });
                }
                return new ChartFieldSteps(a, c as NumberDataField);
              }
              if (c is DateDataField)
              {
                if (DictionaryExtensions.GetOrDefault<string, IFieldDefinition>(b._fields, a.outputAs) != null)
                {
                  throw new ChartTypeException((GrapeCity.DataVisualization.Chart.ErrorCode)77, new object[] { a.outputAs, "", null });
                }
                return new DataSourceSteps(a, c as DateDataField);
              }
            }
          }
        }
      }
      return null;
    }
    
    /// <summary>
    /// Shared instance built with the constructor defaults.
    /// </summary>
    public static readonly AggregationPlugin _defaultPlugin = new AggregationPlugin();
  }
}
