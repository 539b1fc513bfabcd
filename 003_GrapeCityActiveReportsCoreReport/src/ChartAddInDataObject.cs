/*
 * Builds composite value encodings for chart legends from comma-separated "addIn" field options,
 * fills unset axis options from a parallel axis option, and orders views for hover handling.
 * ValueEncodingDefinitionBuilder splits the field and label lists and pairs them by position. It
 * resolves each field through FieldDefinitionBuilder and wraps the surviving definitions in a
 * CompositeFieldDefinition only when there are at least two. CompositeFieldDefinition builds its
 * identifier and label on first request and caches them. HoverOrderComparer chains an optional
 * configured comparer with SelectedStateComparer, and the first comparer that reports a difference
 * decides.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Encoding over several data fields at once; identifier and label are derived from the member
  /// fields unless a label was supplied.
  /// </summary>
  internal class CompositeFieldDefinition : EncodingBase, IFieldEncodingDefinition, IValueEncoding, IEncodingLabelSource, EncodingDefinition, IPlotDefinitionHost
  {
    /// <summary>
    /// Copied from the constructor's list by ToArray, so later changes to that list do not reach
    /// this definition.
    /// </summary>
    private readonly IDataFieldDefinition[] _fieldDefinitions;
    /// <summary>
    /// Set from the constructor and may be null; when null it is filled on the first _getLabel call
    /// and reused afterwards.
    /// </summary>
    private string _label;
    /// <summary>
    /// Lazy cache for _getIdentifier; null until the first call.
    /// </summary>
    private string _identifier;

    public CompositeFieldDefinition(IPlotDefinition2 context, List<IDataFieldDefinition> fieldDefinitions, bool excludeNulls, string label) : base(context, excludeNulls, null)
    {
      this._label = label;
      this._fieldDefinitions = fieldDefinitions.ToArray();
    }

    /// <summary>
    /// Returns the internal array itself, so callers that modify elements change this definition.
    /// </summary>
    public IDataFieldDefinition[] _getFieldDefinitions()
    {
      return this._fieldDefinitions;
    }

    /// <summary>
    /// Joins the data field names of all members in their order, with a separator from
    /// TextResources, and caches the result so later calls skip the join.
    /// </summary>
    public override string _getIdentifier()
    {
      if (this._identifier == null)
      {
        List<string> list = this._fieldDefinitions.Select(f => f._dataField._name).ToList();
        this._identifier = list.Join(TextResources.DecodeText("", 59350));
      }
      return this._identifier;
    }

    /// <summary>
    /// When the builder passed the raw label option, that whole string is returned as is. Only a
    /// null label falls back to joining the members' own labels.
    /// </summary>
    public override string _getLabel()
    {
      if (this._label == null)
      {
        List<string> list = this._fieldDefinitions.Select(f => f._label).ToList();
        this._label = list.Join(TextResources.DecodeText("", 61954));
      }
      return this._label;
    }
  }

  internal class ValueEncodingDefinitionBuilder : IValueEncodingBuilder
  {
    /// <summary>
    /// Shared stateless instance; the builder keeps no fields, so one instance serves all callers.
    /// </summary>
    public static readonly ValueEncodingDefinitionBuilder _valueEncodingDefinitionBuilder = new ValueEncodingDefinitionBuilder();

    /// <summary>
    /// Returns null unless the option is of type "addIn" and at least two of its fields resolve to
    /// definitions. The caller must therefore handle null for single-field and other options.
    /// </summary>
    public IValueEncoding _buildValueEncodingDefinition(IPlotDefinition2 context, IFieldAggregate option)
    {
      if (option != null && option.type == "addIn")
      {
        IDetailSortField sortField = option as IDetailSortField;
        string label = sortField.label;
        // Fields and labels are split separately and matched by index. For field "a,b,c" with
        // label "X,Y", a gets X, b gets Y and c gets a null label.
        List<string> list1 = TemplateStringHelper._split(sortField.field, ",");
        // A missing label gives an empty list, so every field receives a null label.
        List<string> list2 = label != null ? TemplateStringHelper._split(label, ",") : new List<string>();
        List<IDataFieldDefinition> fieldDefinitions = new List<IDataFieldDefinition>();
        for (int index = 0; index < list1.Count; ++index)
        {
          string str = index < list2.Count ? list2.Get(index) : null;
          IDataFieldDefinition definition = FieldDefinitionBuilder._dataFieldDefinitionBuilder._buildDataFieldDefinition(list1.Get(index), context._dataSchema, str);
          // Fields that the builder cannot resolve against the data schema are dropped, so
          // composite members can be fewer than the listed fields.
          if (definition != null)
            fieldDefinitions.Push(new IDataFieldDefinition[1]
            {
              definition
            });
        }
        // A single resolved field is not wrapped and the method falls through to null. The unsplit
        // label string is passed on and becomes the composite's label.
        if (fieldDefinitions.Count > 1)
          return new CompositeFieldDefinition(context, fieldDefinitions, sortField.excludeNulls, label);
      }
      return null;
    }
  }

  /// <summary>
  /// Merging treats the target axis as the stronger side: a source value only fills a target option
  /// that is still unset.
  /// </summary>
  internal class AxisOptionMerger
  {
    /// <summary>
    /// Mutates target in place. Nullable and reference options are copied only when the target
    /// lacks a value and the source has one. Rules are prepended, and style objects are merged by
    /// the helpers below.
    /// </summary>
    public static void _mergeFromParallelAxisOption(IAxis2 target, ParallelAxisOption source)
    {
      if (!target.axisLine.HasValue)
      {
        bool? axisLine = source.axisLine;
        // The comparison with 1 and 0 is a plain HasValue test; the same form repeats for each
        // nullable option below.
        if ((axisLine.HasValue ? 1 : 0) != 0)
          target.axisLine = source.axisLine;
      }
      if (!target.dateMode.HasValue)
      {
        DateMode? dateMode = source.dateMode;
        if ((dateMode.HasValue ? 1 : 0) != 0)
          target.dateMode = source.dateMode;
      }
      if (target.labelTemplate == null && source.labelTemplate != null)
        target.labelTemplate = source.labelTemplate;
      if (!target.labels.HasValue)
      {
        AxisPosition? labels = source.labels;
        if ((labels.HasValue ? 1 : 0) != 0)
          target.labels = source.labels;
      }
      if (!target.logBase.HasValue)
      {
        double? logBase = source.logBase;
        if ((logBase.HasValue ? 1 : 0) != 0)
          target.logBase = source.logBase;
      }
      if (!target.majorTickSize.HasValue)
      {
        double? majorTickSize = source.majorTickSize;
        if ((majorTickSize.HasValue ? 1 : 0) != 0)
          target.majorTickSize = source.majorTickSize;
      }
      if (!target.majorTicks.HasValue)
      {
        TickMark? majorTicks = source.majorTicks;
        if ((majorTicks.HasValue ? 1 : 0) != 0)
          target.majorTicks = source.majorTicks;
      }
      // A unit counts as set when either its date mode or its value is present. It is copied whole
      // only when the source has both, so a target unit with value 5 and no date mode stays as it
      // is.
      if (!target.majorUnit.dateMode.HasValue && !target.majorUnit.value.HasValue)
      {
        if (source.majorUnit.dateMode.HasValue && source.majorUnit.value.HasValue)
          target.majorUnit = source.majorUnit;
      }
      if (!target.minorTickSize.HasValue)
      {
        double? minorTickSize = source.minorTickSize;
        if ((minorTickSize.HasValue ? 1 : 0) != 0)
          target.minorTickSize = source.minorTickSize;
      }
      if (!target.minorTicks.HasValue)
      {
        TickMark? minorTicks = source.minorTicks;
        if ((minorTicks.HasValue ? 1 : 0) != 0)
          target.minorTicks = source.minorTicks;
      }
      if (!target.minorUnit.dateMode.HasValue && !target.minorUnit.value.HasValue)
      {
        if (source.minorUnit.dateMode.HasValue && source.minorUnit.value.HasValue)
          target.minorUnit = source.minorUnit;
      }
      if (target.max == null && source.max != null)
        target.max = source.max;
      if (target.min == null && source.min != null)
        target.min = source.min;
      if (!target.overlappingLabels.HasValue)
      {
        OverlappingLabels? overlappingLabels = source.overlappingLabels;
        if ((overlappingLabels.HasValue ? 1 : 0) != 0)
          target.overlappingLabels = source.overlappingLabels;
      }
      if (!target.reversed.HasValue)
      {
        bool? reversed = source.reversed;
        if ((reversed.HasValue ? 1 : 0) != 0)
          target.reversed = source.reversed;
      }
      // Source rules go ahead of the target's existing rules, keeping both sets.
      if (source.rules != null)
        target.rules.InsertRange(0, source.rules);
      if (target.scale == null && source.scale != null)
        target.scale = source.scale;
      if (!target.percentage.HasValue)
      {
        bool? percentage = source.percentage;
        if ((percentage.HasValue ? 1 : 0) != 0)
          target.percentage = source.percentage;
      }
      if (!target.scrollbarVisible.HasValue)
      {
        bool? scrollbarVisible = source.scrollbarVisible;
        if ((scrollbarVisible.HasValue ? 1 : 0) != 0)
          target.scrollbarVisible = source.scrollbarVisible;
      }
      if (target.title == null && source.title != null)
        target.title = source.title;
      if (!target.useActualMax.HasValue)
      {
        bool? useActualMax = source.useActualMax;
        if ((useActualMax.HasValue ? 1 : 0) != 0)
          target.useActualMax = source.useActualMax;
      }
      if (!target.useActualMin.HasValue)
      {
        bool? useActualMin = source.useActualMin;
        if ((useActualMin.HasValue ? 1 : 0) != 0)
          target.useActualMin = source.useActualMin;
      }
      if (target.format == null && source.format != null)
        target.format = source.format;
      if (!target.viewSize.HasValue)
      {
        double? viewSize = source.viewSize;
        if ((viewSize.HasValue ? 1 : 0) != 0)
          target.viewSize = source.viewSize;
      }
      if (!target.position.HasValue)
      {
        AxisPosition? position = source.position;
        if ((position.HasValue ? 1 : 0) != 0)
          target.position = source.position;
      }
      // Text and label styles come back as new option objects, while line styles are the target
      // objects modified in place.
      target.hoverStyle = AxisOptionMerger.mergeTextStyles(target.hoverStyle, source.hoverStyle);
      target.lineStyle = AxisOptionMerger.mergeLineStyles(target.lineStyle, source.lineStyle);
      target.minorTickStyle = AxisOptionMerger.mergeLineStyles(target.minorTickStyle, source.minorTickStyle);
      target.textStyle = AxisOptionMerger.mergeTextStyles(target.textStyle, source.textStyle);
      target.titleStyle = AxisOptionMerger.mergeAxisTitleStyles(target.titleStyle, source.titleStyle);
      target.majorTickStyle = AxisOptionMerger.mergeLineStyles(target.majorTickStyle, source.majorTickStyle);
      target.style = AxisOptionMerger.mergeLineStyles(target.style, source.style);
      target.labelStyle = AxisOptionMerger.mergeAxisTitleStyles(target.labelStyle, source.labelStyle);
    }

    /// <summary>
    /// Starts from an empty options object and merges source first and target second. Where a later
    /// merge overwrites fields, the target's values win.
    /// </summary>
    private static TextStyle mergeTextStyles(TextStyle target, TextStyle source)
    {
      TextStyleOptions options = new TextStyleOptions(new System.Text.Json.JsonElement?(), new bool?());
      TextStyleMerger._mergeToInternalTextStyleOption(options, source);
      TextStyleMerger._mergeToInternalTextStyleOption(options, target);
      return options;
    }

    /// <summary>
    /// Same two-pass merge as mergeTextStyles into a new LabelStyleOption, with padding merged
    /// separately. The result is a new object, not the target.
    /// </summary>
    private static ILabelStyleOption mergeAxisTitleStyles(ILabelStyleOption target, ILabelStyleOption source)
    {
      LabelStyleOption order = new LabelStyleOption(new System.Text.Json.JsonElement?(), new bool?());
      TextStyleMerger._mergeToInternalTextStyleOption(order, source);
      TextStyleMerger._mergeToInternalTextStyleOption(order, target);
      order.padding = AxisOptionMerger.mergePaddings(target.padding, source.padding);
      return order;
    }

    /// <summary>
    /// When only one side exists, that object is returned unchanged. When both exist, target is
    /// modified and returned.
    /// </summary>
    private static PaddingOption3 mergePaddings(PaddingOption3 target, PaddingOption3 source)
    {
      if (target == null && source == null)
        return null;
      if (target == null)
        return source;
      if (source == null)
        return target;
      // A target side whose type matches the code from GetIntValue(14) and whose value equals
      // GetDoubleValue(0) is replaced by the source's side. The other three sides are checked the
      // same way.
      if ((int) target.left.type == ChartDataLoader.GetIntValue(14) && target.left.value == ChartDataLoader.GetDoubleValue(0))
        target.left = source.left;
      if ((int) target.right.type == ChartDataLoader.GetIntValue(14) && target.right.value == ChartDataLoader.GetDoubleValue(0))
        target.right = source.right;
      if ((int) target.top.type == ChartDataLoader.GetIntValue(14) && target.top.value == ChartDataLoader.GetDoubleValue(0))
        target.top = source.top;
      if ((int) target.bottom.type == ChartDataLoader.GetIntValue(14) && target.bottom.value == ChartDataLoader.GetDoubleValue(0))
        target.bottom = source.bottom;
      return target;
    }

    /// <summary>
    /// Fills each unset stroke and fill property of target from source and returns the same target
    /// instance.
    /// </summary>
    private static BackgroundStyle mergeLineStyles(BackgroundStyle target, BackgroundStyle source)
    {
      if (target.stroke == null && source.stroke != null)
        target.stroke = source.stroke;
      if (!target.strokeWidth.HasValue)
      {
        double? strokeWidth = source.strokeWidth;
        if ((strokeWidth.HasValue ? 1 : 0) != 0)
          target.strokeWidth = source.strokeWidth;
      }
      if (target.strokeDasharray == null && source.strokeDasharray != null)
        target.strokeDasharray = source.strokeDasharray;
      if (target.fill == null && source.fill != null)
        target.fill = source.fill;
      if (!target.fillOpacity.HasValue)
      {
        double? fillOpacity = source.fillOpacity;
        if ((fillOpacity.HasValue ? 1 : 0) != 0)
          target.fillOpacity = source.fillOpacity;
      }
      if (!target.strokeOpacity.HasValue)
      {
        double? strokeOpacity = source.strokeOpacity;
        if ((strokeOpacity.HasValue ? 1 : 0) != 0)
          target.strokeOpacity = source.strokeOpacity;
      }
      return target;
    }
  }

  internal class HoverOrderComparer : IOrderComparer<IView>
  {
    /// <summary>
    /// Evaluated in insertion order: the hover policy's comparer when present, then selection
    /// state.
    /// </summary>
    private readonly List<IOrderComparer<IView>> _comparers = new List<IOrderComparer<IView>>();

    public HoverOrderComparer(IPlotDataModel options)
    {
      // The policy comparer is optional; without it only selection state affects ordering.
      IOrderComparer<IView> order = options._hoverBehaviorPolicy._visualViewOrderComparer;
      if (order != null)
        this._comparers.Push(new IOrderComparer<IView>[1]
        {
          order
        });
      this._comparers.Push(new IOrderComparer<IView>[1]
      {
        SelectedStateComparer.Instance
      });
    }

    /// <summary>
    /// Returns the first comparer result that differs from GetDoubleValue(0). If every comparer
    /// agrees, or none exist, that value itself is returned.
    /// </summary>
    public double _compare(IView a, IView b)
    {
      using (List<IOrderComparer<IView>>.Enumerator enumerator = this._comparers.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          double num = enumerator.Current._compare(a, b);
          if (num != ChartDataLoader.GetDoubleValue(0))
            return num;
        }
      }
      return ChartDataLoader.GetDoubleValue(0);
    }
  }

  internal class SelectedStateComparer : IOrderComparer<IView>
  {
    /// <summary>
    /// Stateless singleton shared by every HoverOrderComparer.
    /// </summary>
    public static readonly SelectedStateComparer Instance = new SelectedStateComparer();

    /// <summary>
    /// Views that are not both ISelectable compare as equal, leaving the order to other comparers.
    /// </summary>
    public double _compare(IView a, IView b)
    {
      if (a is ISelectable && b is ISelectable)
        return this.compareSelection((ISelectable) a, (ISelectable) b);
      return 0.0;
    }

    /// <summary>
    /// The first argument is a and the second is b. The result is 1 when only a is selected, -1
    /// when only b is, and 0 when both or neither are.
    /// </summary>
    private int compareSelection(ISelectable b, ISelectable c)
    {
      if (b._isSelected())
        return c._isSelected() ? 0 : 1;
      if (!c._isSelected())
        return 0;
      return -1;
    }
  }
}
