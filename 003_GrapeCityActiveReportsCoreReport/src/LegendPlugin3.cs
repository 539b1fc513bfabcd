/*
 * Builds the colour legend definition for OHLC and high-low stock plots, and answers interface
 * queries as a legend plugin. _buildLegendDefinition checks the plot kind and legend type, then
 * reads the legend's comma-separated field string through __getFields. When that list starts with
 * the "Empty" marker, __extractDataFieldDefinitionsFromView matches the remaining names against
 * the plot's detail, category and X-value encodings, and the result is wrapped with a sort
 * definition in a LegendDefinitionWithData. Otherwise a CategoryEncoding over the model is
 * returned. A shared default instance is exposed through _defaultPlugin.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;
using StringList = System.Collections.Generic.List<System.String>;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class LegendPlugin3 : LegendBuilderBase3, IPlugin, IInterfaceQuery
  {
    /// <summary>
    /// Shared instance, holding only the fixed configuration set in the constructor.
    /// </summary>
    public static readonly LegendPlugin3 _defaultPlugin = new LegendPlugin3();

    private readonly string _emptyFieldName;

    public LegendPlugin3()
    {
      // Marker compared with the first parsed field name to choose the data-backed legend.
      _emptyFieldName = "Empty";
      Name = "";
      Type = "Symbol";
      priority = 2;
    }


    public string Name { get; private set; }
    public string Type { get; private set; }
    public double priority { get; private set; }

    /// <summary>
    /// Splits on commas, then trims and normalizes each item in place, so "Empty, Open" gives two
    /// entries with the surrounding space removed before _normalize runs.
    /// </summary>
    private StringList __getFields(string fieldStr)
    {
      var result = TemplateStringHelper._split(fieldStr, ",");
      for (int i = 0; i < result.Count; i += 1)
      {
        string itemi = TemplateStringHelper._trim(ArrayExtensions.Get(result, i));
        ArrayExtensions.Set(result, i, TemplateStringHelper._normalize(itemi));
      }
      return result;
    }

    private List<IDataFieldDefinition> __extractDataFieldDefinitionsFromView(StringList sortFieldNames, List<IDetailEncoding> detailEncodingDefinitions, ICategoryEncoding categoryEncodingDefinition, List<IValueEncoding> valueEncodingDefinitions)
    {
      // Returns null only for a null or empty name list; otherwise it returns a list, which may be
      // empty.
      if (sortFieldNames != null && sortFieldNames.Count > 0)
      {
        // Only single-field detail encodings can match, and their field definitions are kept in
        // encoding order.
        var matchedDetails = ArrayExtensions.filter(detailEncodingDefinitions, detail => detail is ISingleFieldDetailEncoding &&
          sortFieldNames.IndexOf((detail as ISingleFieldDetailEncoding)._dataFieldDefinition._dataField._name) != -1);
        var result = ArrayExtensions.Map<IDataFieldDefinition, IDetailEncoding>(matchedDetails, detail => (detail as ISingleFieldDetailEncoding)._dataFieldDefinition);


        if (categoryEncodingDefinition != null)
        {
          // A multi-field category ends the search here, so value encodings are not checked when
          // such a category exists.
          if (categoryEncodingDefinition is IMultiFieldCategoryEncoding)
          {
            foreach (var dataFieldDefinition in (categoryEncodingDefinition as IMultiFieldCategoryEncoding)._dataFieldDefinitions)
            {
              if (sortFieldNames.IndexOf(dataFieldDefinition._dataField._name) != -1)
              {
                ArrayExtensions.Push(result, new[] { dataFieldDefinition });
              }
            }
            return result;
          }
        }


        // Reached with no category or a single-field category; the first value encoding whose X
        // field name is listed adds that one definition and stops the search.
        foreach (var valueEncodingDefinition in valueEncodingDefinitions)
        {
          if (valueEncodingDefinition is IXDataFieldEncoding)
          {
            var xFieldEncodingDefinition = (valueEncodingDefinition as IXDataFieldEncoding)._getXFieldEncodingDefinition();
            if (xFieldEncodingDefinition != null)
            {
              if (xFieldEncodingDefinition._getXDataFieldDefinition() != null)
              {
                if (sortFieldNames.IndexOf(xFieldEncodingDefinition._getXDataFieldDefinition()._dataField._name) != -1)
                {
                  ArrayExtensions.Push(result, new[] { xFieldEncodingDefinition._getXDataFieldDefinition() });
                  return result;
                }
              }
            }
          }
        }

        return result;
      }
      else
      {
        return null;
      }
    }

    public override ILegendDefinition _buildLegendDefinition(IPlotDefinition2 model, IFieldLabel definition, IEncodingsDefinitionWritable option, IPluginConfig builderOption)
    {
      // Only OHLC and high-low plots are handled; any other model, and any legend type other than
      // Color, yields null.
      if (!(model is IOhlcSeriesDefinition) && !(model is IHiLoSeriesDefinition))
      {
        return null;
      }

      LegendType? requiredLegend = ResolveLegendType(definition);
      if (!requiredLegend.HasValue)
      {
        return null;
      }
      if (requiredLegend.Value != LegendType.Color)
      {
        return null;
      }

      // Options that are not an IEncodingsDefinition produce no legend.
      if (option is IEncodingsDefinition)
      {
        var field = definition.field;
        if (field != null)
        {
          var widgetProperties = (definition as IGroupedItems);
          string fieldStr = field;

          StringList sortFieldNames = __getFields(fieldStr);

          var plotOption = (option as IEncodingsDefinition);
          var detailEncodingDefinitions = plotOption._detailEncodingDefinitions;
          var categoryEncodingDefinition = plotOption._categoryEncodingDefinition;
          var valueEncodingDefinitions = plotOption._valueEncodingDefinitions;

          // Example: a parsed list ["Empty", "Close"] loses its first item, leaving ["Close"] to
          // match against the encodings.
          if (sortFieldNames.Count > 0 && sortFieldNames[0] == _emptyFieldName)
          {
            ArrayExtensions.shift(sortFieldNames);

            // The sort comes from the grouped-items sort settings and the model's data schema,
            // with both remaining arguments null.
            ISortDefinition sortDefinition = SortDefinitionBuilder._sortDefinitionBuilder._buildSortDefinition(widgetProperties.sort, model._dataSchema, null, null);

            var dataFieldDefinitions = __extractDataFieldDefinitionsFromView(sortFieldNames, detailEncodingDefinitions, categoryEncodingDefinition, valueEncodingDefinitions);


            if (dataFieldDefinitions != null)
            {
              if (dataFieldDefinitions.Count > 0)
              {
                return new LegendDefinitionWithData(model, valueEncodingDefinitions, dataFieldDefinitions, sortDefinition);
              }
            }
            // When no field matches, including a list that held only the marker, the result is
            // still a data legend with an empty field list rather than the category fallback.
            return new LegendDefinitionWithData(model, valueEncodingDefinitions, new List<IDataFieldDefinition>(), sortDefinition);
          }
        }

        // Reached when the field is null or its first item is not the marker.
        return new CategoryEncoding(model);
      }
      return null;
    }

    public override IInterfaceQuery queryInterface(string interfaceName)
    {
      // Any other name returns null, including ones this class implements such as IInterfaceQuery.
      if (interfaceName == "IPlugin" || interfaceName == "ILegendDefinitionBuilder")
      {
        return this;
      }
      return null;
    }
  }
}
