/*
 * Combines compatible chart legends so that several legends can be shown as one. Subclasses supply
 * the policy through the abstract _buildLegendMergePolicy and _merge, and can call four protected
 * passes that scan a legend list. Each pass finds a partner for the current legend by comparing
 * descriptors and plot definitions (data schema, definition type, plot config option, color
 * iterator, value color provider). It then puts a combined legend in the current slot and removes
 * the partner. MergeAdjacentLegendItems and WrapMergedLegendItems work on a copy, while
 * GroupLegendItems and GroupMergeableLegendItems remove partners from the list passed in.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal abstract class LegendMergePolicyBase : ILegendMergePolicyBuilderHost, IInterfaceQuery, ILegendMergePolicy
  {
    public abstract ILegendMergePolicy _buildLegendMergePolicy(List<ILegend> a);

    public abstract List<ILegend> _merge(List<ILegend> a, ILegendOptionPicker b);

    /// <summary>
    /// For each slot, finds the first legend that passes AreLegendsMergeable, is both a definition
    /// host and itemized, shares the same plot definition object, and has the legend type from
    /// GetIntValue(0) while the candidate has the one from GetIntValue(3), or the other way round.
    /// The pair becomes a ChartContext in the candidate's slot and the partner is removed. The
    /// index then advances, so each slot takes at most one partner per call.
    /// </summary>
    protected List<ILegend> MergeAdjacentLegendItems(List<ILegend> a)
    {
      // Merging happens on this copy, so the caller's list keeps its items.
      List<ILegend> list = ArrayExtensions.slice<ILegend>(a);
      for (int index1 = 0; index1 < list.Count; ++index1)
      {
        ILegend candidate = ArrayExtensions.Get<ILegend>(list, index1);
        int index2 = EnumHelpers._findIndex<ILegend>(list, (Predicate<ILegend>) (c => {
          ILegend first = candidate;
          ILegend second = c;
          if (this.AreLegendsMergeable(first, second) && first is ILegendDefinitionHost && second is ILegendDefinitionHost && first is IItemizedLegend && second is IItemizedLegend && this.PlotDefinitionsReferenceEqual(first._getDefinition()._getPlotDefinition(), second._getDefinition()._getPlotDefinition()))
          {
            if (LegendTypeChecker._isType(first, (LegendType) ChartDataLoader.GetIntValue(0)) && LegendTypeChecker._isType(second, (LegendType) ChartDataLoader.GetIntValue(3)))
              return true;
            return LegendTypeChecker._isType(first, (LegendType) ChartDataLoader.GetIntValue(3)) && LegendTypeChecker._isType(second, (LegendType) ChartDataLoader.GetIntValue(0));
          }
          return false;
        }));
        // _findIndex returns -1 when no legend qualifies, and the slot is left as it is.
        if (index2 != -1)
        {
          ArrayExtensions.Set<ILegend>(list, index1, (ILegend) new ChartContext(candidate, ArrayExtensions.Get<ILegend>(list, index2)));
          ArrayExtensions.splice<ILegend>(list, new int?(index2), new int?(1));
        }
      }
      return list;
    }

    /// <summary>
    /// Keeps merging into the current slot every other legend that passes AreLegendsMergeable and
    /// has the same GetLegendTypeFlags value. index1 advances only when no partner remains, so one
    /// slot can absorb any number of legends. Each merge shortens the list by one, which ensures
    /// the loop ends.
    /// </summary>
    protected List<ILegend> WrapMergedLegendItems(List<ILegend> a)
    {
      List<ILegend> list = ArrayExtensions.slice<ILegend>(a);
      int index1 = 0;
      while (index1 < list.Count)
      {
        ILegend candidate = ArrayExtensions.Get<ILegend>(list, index1);
        int index2 = EnumHelpers._findIndex<ILegend>(list, (Predicate<ILegend>) (c => {
          ILegend first = candidate;
          ILegend second = c;
          // Without the identity check the candidate would match itself, because its flags always
          // equal its own.
          if (first == second || !this.AreLegendsMergeable(first, second))
            return false;
          return this.GetLegendTypeFlags(first) == this.GetLegendTypeFlags(second);
        }));
        if (index2 == -1)
        {
          ++index1;
          continue;
        }
        // The wrapper is picked from the candidate's kind. A wrapper produced here matches its own
        // branch on the next round, so later partners join the same wrapper type.
        if (candidate is LegendItemRefresher || candidate is SeriesCollection)
          ArrayExtensions.Set<ILegend>(list, index1, (ILegend) new SeriesCollection(candidate, ArrayExtensions.Get<ILegend>(list, index2)));
        else if (candidate is ChartLegendContainer || candidate is LegendModel2)
          ArrayExtensions.Set<ILegend>(list, index1, (ILegend) new LegendModel2(candidate, ArrayExtensions.Get<ILegend>(list, index2)));
        else if (candidate is SymbolDefinitionHolder || candidate is ChartContext)
          ArrayExtensions.Set<ILegend>(list, index1, (ILegend) new ChartContext(candidate, ArrayExtensions.Get<ILegend>(list, index2)));
        ArrayExtensions.splice<ILegend>(list, new int?(index2), new int?(1));
      }
      return list;
    }

    /// <summary>
    /// The descriptors must first accept each other through _canMergeWith. After that, all five
    /// plot definition checks must hold, and the &amp;&amp; chain stops at the first one that
    /// fails.
    /// </summary>
    private bool AreLegendsMergeable(ILegend a, ILegend b)
    {
      ILegendDescriptor definition1 = a._getDefinition();
      ILegendDescriptor definition2 = b._getDefinition();
      if (definition1._canMergeWith(definition2))
      {
        IPlotDefinition2 plotDefinition1 = definition1._getPlotDefinition();
        IPlotDefinition2 plotDefinition2 = definition2._getPlotDefinition();
        if (this.HaveEqualDataSchema(plotDefinition1, plotDefinition2) && this.HaveSameDefinitionType(plotDefinition1, plotDefinition2) && this.HaveEqualPlotConfigOption(plotDefinition1, plotDefinition2) && this.HaveEqualColorIterators(plotDefinition1, plotDefinition2) && this.HaveEqualValueColorProviders(plotDefinition1, plotDefinition2))
          return true;
      }
      return false;
    }

    /// <summary>
    /// Builds a new list in which each linear color legend absorbs the later ones it can merge
    /// with, removing them from a. Example: for [A, B, C] where only A and C qualify, index1 0
    /// yields LinearColorLegendModel(A, C) and a becomes [A, B]. index1 1 then pushes B, giving
    /// [merged, B].
    /// </summary>
    protected List<ILegend> GroupLegendItems(List<ILegend> a)
    {
      List<ILegend> list = new List<ILegend>();
      for (int index1 = 0; index1 < a.Count; ++index1)
      {
        int index2 = index1 + 1;
        LinearColorLegendModel merged = (LinearColorLegendModel) null;
        while (index2 < a.Count)
        {
          // After the first merge, the accumulated legend is compared with later items, so a chain
          // A, C, E nests as a model of (model of A and C) and E.
          ILegend first = merged ?? ArrayExtensions.Get<ILegend>(a, index1);
          ILegend second = ArrayExtensions.Get<ILegend>(a, index2);
          if (first is ILinearColorLegend && second is ILinearColorLegend)
          {
            ILegendDescriptor definition1 = first._getDefinition();
            ILegendDescriptor definition2 = second._getDefinition();
            if (definition1._canMergeWith(definition2))
            {
              IPlotDefinition2 plotDefinition1 = definition1._getPlotDefinition();
              IPlotDefinition2 plotDefinition2 = definition2._getPlotDefinition();
              // These checks leave out the definition type and plot config option comparisons that
              // AreLegendsMergeable also needs.
              if (this.HaveEqualDataSchema(plotDefinition1, plotDefinition2) && this.HaveEqualColorIterators(plotDefinition1, plotDefinition2) && this.HaveEqualValueColorProviders(plotDefinition1, plotDefinition2))
              {
                merged = new LinearColorLegendModel(first, second);
                ArrayExtensions.splice<ILegend>(a, new int?(index2), new int?(1));
                // index2 is not incremented because the splice has moved the next item into that
                // position.
                continue;
              }
            }
          }
          ++index2;
        }
        List<ILegend> objList = list;
        ILegend[] objArray = new ILegend[1];
        int index3 = 0;
        objArray[index3] = merged ?? ArrayExtensions.Get<ILegend>(a, index1);
        ArrayExtensions.Push<ILegend>(objList, objArray);
      }
      return list;
    }

    /// <summary>
    /// Turns a legend's types into bit flags: one type for a definition host, or every descriptor's
    /// type for an overlay legend. Color sets bit value 1 and the other cases OR in values from
    /// ChartDataLoader. Types outside the switch add nothing, and a legend of neither kind gives 0.
    /// Two legends compare equal only when their combined sets of flags match.
    /// </summary>
    private int GetLegendTypeFlags(ILegend a)
    {
      int num1 = 0;
      List<LegendType> legendTypeList1 = new List<LegendType>();
      if (a is ILegendDefinitionHost)
      {
        List<LegendType> legendTypeList2 = legendTypeList1;
        LegendType[] legendTypeArray = new LegendType[1];
        int num2 = 0;
        LegendType legendType = (a as ILegendDefinitionHost)._getDefinition()._legendType;
        legendTypeArray[num2] = legendType;
        ArrayExtensions.Push<LegendType>(legendTypeList2, legendTypeArray);
      }
      else if (a is IOverlayLegend)
      {
        List<ILegendDescriptor> definitions = (a as IOverlayLegend)._definitions;
        List<LegendType> legendTypes = ArrayExtensions.Map<LegendType, ILegendDescriptor>(definitions, (Func<ILegendDescriptor, LegendType>) (item => item._legendType));
        ArrayExtensions.Push<LegendType>(legendTypeList1, ArrayExtensions.toArray<LegendType>(legendTypes));
      }
      foreach (LegendType legendType in legendTypeList1)
      {
        switch (legendType)
        {
          case LegendType.Color:
            num1 |= 1;
            break;
          case LegendType.Shape:
            num1 |= ChartDataLoader.GetIntValue(3);
            break;
          case LegendType.Size:
            num1 |= ChartDataLoader.GetIntValue(21);
            break;
          case LegendType.BackgroundColor:
            num1 |= ChartDataLoader.GetIntValue(32);
            break;
          case LegendType.Overlay:
            num1 |= ChartDataLoader.GetIntValue(26);
            break;
        }
      }
      return num1;
    }

    /// <summary>
    /// Compares identity only, so two structurally equal but separate plot definitions count as
    /// different.
    /// </summary>
    protected bool PlotDefinitionsReferenceEqual(IPlotDefinition2 a, IPlotDefinition2 b) => (object) a == (object) b;

    private bool HaveEqualDataSchema(IPlotDefinition2 a, IPlotDefinition2 b) => a._dataSchema.equalsWith(b._dataSchema);

    protected bool HaveSameDefinitionType(IPlotDefinition2 a, IPlotDefinition2 b) => a._getType() == b._getType();

    /// <summary>
    /// The comparer is taken from a alone and then applied to both plot config options.
    /// </summary>
    protected bool HaveEqualPlotConfigOption(IPlotDefinition2 a, IPlotDefinition2 b) => a._legendSymbolViewBuilder._plotConfigOptionUsageEqualityComparer._equalsWith(a._plotConfigOption, b._plotConfigOption);

    protected bool HaveEqualColorIterators(IPlotDefinition2 a, IPlotDefinition2 b)
    {
      IColorIterator iterator1 = a._getColorIterator();
      IColorIterator iterator2 = b._getColorIterator();
      // Two null iterators count as equal through the reference check, and a single null one gives
      // false.
      return iterator1 == iterator2 || iterator1 != null && iterator2 != null && iterator1._equalsWith(iterator2);
    }

    protected bool HaveEqualValueColorProviders(IPlotDefinition2 a, IPlotDefinition2 b)
    {
      IValueColorProvider valueColorProvider = a._valueColorProvider;
      IValueColorProvider other = b._valueColorProvider;
      // Beyond reference equality, including the null cases, the result is left to the shared
      // comparer.
      return valueColorProvider == other || ValueColorProviderEqualityComparer._valueColorProviderEqualityComparer._equalsWith(valueColorProvider, other);
    }

    /// <summary>
    /// Works like GroupLegendItems but builds nested PointCollection groups and also removes merged
    /// items from a. A partner must have the same definition type, equal schema, iterators, value
    /// color providers and plot config option, and at least one matching encoding. Every item, and
    /// every group built along the way, must provide a definition through _getDefinition.
    /// </summary>
    protected List<ILegend> GroupMergeableLegendItems(List<ILegend> a)
    {
      List<ILegend> list = new List<ILegend>();
      for (int index1 = 0; index1 < a.Count; ++index1)
      {
        int index2 = index1 + 1;
        PointCollection group = (PointCollection) null;
        while (index2 < a.Count)
        {
          ILegend definition1 = group ?? ArrayExtensions.Get<ILegend>(a, index1);
          ILegend legend = ArrayExtensions.Get<ILegend>(a, index2);
          IPlotDefinition2 plotDefinition1 = definition1._getDefinition()._getPlotDefinition();
          IPlotDefinition2 plotDefinition2 = legend._getDefinition()._getPlotDefinition();
          if (this.HaveSameDefinitionType(plotDefinition1, plotDefinition2))
          {
            if (this.HaveEqualDataSchema(plotDefinition1, plotDefinition2) && this.HaveEqualColorIterators(plotDefinition1, plotDefinition2) && (this.HaveEqualValueColorProviders(plotDefinition1, plotDefinition2) && this.HaveEqualPlotConfigOption(plotDefinition1, plotDefinition2)) && this.HaveMatchingEncodings(definition1, legend))
            {
              group = new PointCollection(definition1, legend);
              ArrayExtensions.splice<ILegend>(a, new int?(index2), new int?(1));
              continue;
            }
          }
          ++index2;
        }
        List<ILegend> objList = list;
        ILegend[] objArray = new ILegend[1];
        int index3 = 0;
        objArray[index3] = group ?? ArrayExtensions.Get<ILegend>(a, index1);
        ArrayExtensions.Push<ILegend>(objList, objArray);
      }
      return list;
    }

    /// <summary>
    /// Gathers one descriptor from a LegendOwner or all descriptors from a PointCollection for each
    /// side. If any pair across the two sides is compatible, the result is true. A legend of
    /// neither kind contributes no descriptors, so the result is false.
    /// </summary>
    private bool HaveMatchingEncodings(ILegend a, ILegend b)
    {
      List<ILegendDescriptor> definitionList1 = new List<ILegendDescriptor>();
      if (a is LegendOwner)
      {
        ArrayExtensions.Push<ILegendDescriptor>(definitionList1, new ILegendDescriptor[1] { (a as LegendOwner)._getDefinition() });
      }
      else if (a is PointCollection)
      {
        ArrayExtensions.Push<ILegendDescriptor>(definitionList1, ArrayExtensions.toArray<ILegendDescriptor>((a as PointCollection)._definitions));
      }
      List<ILegendDescriptor> definitionList2 = new List<ILegendDescriptor>();
      if (b is LegendOwner)
      {
        ArrayExtensions.Push<ILegendDescriptor>(definitionList2, new ILegendDescriptor[1] { (b as LegendOwner)._getDefinition() });
      }
      else if (b is PointCollection)
      {
        ArrayExtensions.Push<ILegendDescriptor>(definitionList2, ArrayExtensions.toArray<ILegendDescriptor>((b as PointCollection)._definitions));
      }
      foreach (ILegendDescriptor definition1 in definitionList1)
      {
        foreach (ILegendDescriptor definition2 in definitionList2)
        {
          if (this.AreEncodingsCompatible(definition1, definition2))
            return true;
        }
      }
      return false;
    }

    /// <summary>
    /// Both descriptors must be value encoded and share at least one encoding identifier. After
    /// that, they match if neither has data field definitions or if some pair of data fields is
    /// equal. When exactly one side has no data fields, no pair exists and the result is false.
    /// </summary>
    private bool AreEncodingsCompatible(ILegendDescriptor a, ILegendDescriptor b)
    {
      if (a is IValueEncodedLegend && b is IValueEncodedLegend)
      {
        IValueEncodedLegend legend1 = a as IValueEncodedLegend;
        IValueEncodedLegend legend2 = b as IValueEncodedLegend;
        bool flag = false;
        foreach (IValueEncoding valueEncodingDefinition1 in legend1._valueEncodingDefinitions)
        {
          foreach (IValueEncoding valueEncodingDefinition2 in legend2._valueEncodingDefinitions)
          {
            if (valueEncodingDefinition1._getIdentifier() == valueEncodingDefinition2._getIdentifier())
            {
              flag = true;
              break;
            }
          }
          if (flag)
            break;
        }
        if (!flag)
          return false;
        if (legend1._dataFieldDefinitions.Count == 0 && legend2._dataFieldDefinitions.Count == 0)
          return true;
        foreach (IDataFieldDefinition dataFieldDefinition1 in legend1._dataFieldDefinitions)
        {
          foreach (IDataFieldDefinition dataFieldDefinition2 in legend2._dataFieldDefinitions)
          {
            if (dataFieldDefinition1.equalsWith(dataFieldDefinition2))
              return true;
          }
        }
        return false;
      }
      return false;
    }

    /// <summary>
    /// Returns this instance for exactly the two listed identifiers and null for any other string.
    /// </summary>
    public IInterfaceQuery queryInterface(string a)
    {
      if (a == "asl.asa.dynamicmeasures.IMeasureSeries" || a == "asl.asa.dynamicmeasures.IMeasureLegendSeries")
        return (IInterfaceQuery) this;
      return null;
    }

    protected LegendMergePolicyBase()
    {
    }
  }
}
