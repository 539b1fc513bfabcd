/*
 * Inserts aggregate rows into data sources when the data definition is a group transform. For each
 * selected source, it either aggregates all items into one row (no groupby) or groups items by
 * their groupby field values and aggregates each group. Each resulting row is spliced into the
 * source's item list at a position chosen by the concat type. After insertion, the source is
 * reindexed and its schema gains fields for any property names it did not know. The constructor is
 * private, so _defaultPlugin is the only instance.
 */
using System;
using System.Collections.Generic;
using ConcatType = GrapeCity.DataVisualization.Options.ConcatType;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  class GroupAggregatePlugin : ITransformer, IInterfaceQuery, IPlugin
  {
    GroupAggregatePlugin()
    {
      Name = TextResources.DecodeText("",58673);
      Type = TextResources.DecodeText("",62023);
      priority = ChartDataLoader.GetDoubleValue(0);
    }
    
    public void transform( IDataSourceCollection a,  DataDefinition b,  PluginCollection c = null)
    {
      // Definitions that are not group transforms leave every source untouched.
      if (b is IGroupTransform)
      {
        var d = b.names;

        foreach (var f in a._dataSources)
        {
          // When names is null every source is processed. Otherwise a source with no schema name,
          // or with a name absent from the list, is skipped.
          if (d != null)
          if (f._schema.Name == null || ArrayExtensions.indexOf(d,f._schema.Name) < 0)
          continue;

          var g = b as IGroupTransform;
          IConcatOptions k;
          List<string> h;
          List<object> i;
          List<IAggregateOperation> j;
          List<object> l;

          k = g.concat;
          h = g.groupby;
          i = f._items;
          j = g.aggregate;
          l = new List<object>();
          // For Custom concat, customArray holds item indices and PickItems turns them into anchor
          // items. For every other concat type, l stays empty.
          if (k.type == ConcatType.Custom)
          l = PickItems(i,k.customArray);

          // Without groupby, the whole item list is one group. Each operation runs over all items,
          // and its result is keyed by outputAs or, failing that, by field; an operation with
          // neither produces no entry.
          if (h == null)
          {
            Dictionary<string, AggregateValue> m;
            ConstantValueAccessor p;
            AggregateValue q;

            m = new Dictionary<string,AggregateValue>();

            foreach (var o in g.aggregate)
            {
              p = new ConstantValueAccessor(o.field);
              q = AggregateCalculator._defaultAggregator._aggregate(o.Operation,i,p);
              string r = o.outputAs != null ? o.outputAs : o.field;

              if (r != null)
              {
                // Two operations writing the same output name raise ChartTypeException instead of
                // overwriting each other.
                if (EnumHelpers.hasProperty(m,r,false))
                throw new ChartTypeException(
                GrapeCity.DataVisualization.Chart.ErrorCode.AggregateOutputAsPropertyIsDuplicated
                ,r,TextResources.DecodeText("",58887));
                else
                DictionaryExtensions.SetEntry(m,r,q);
              }
            }

            // The single whole-set row uses the first picked anchor.
            InsertAggregate( i,new FieldAggregator(m),m,k.type,ArrayExtensions.Get(l,0));
          }
          else
          {
            // Each group that yields an aggregate consumes the next anchor in order, so the first
            // such group takes customArray[0] and the second customArray[1]. Once anchors run out,
            // v is null and the row goes to the end. Groups whose _aggregate returns null consume
            // no anchor.
            foreach (var s in GroupItems(f,h))
            {
              Dictionary<string, AggregateValue> u = s._aggregate(j);

              if (u != null)
              {
                object v = l.Count > 0 ? ArrayExtensions.shift(l) : null;
                InsertAggregate( i,s,u,k.type,v);
              }
            }
          }

          // Inserted rows shift item positions, so the source is reindexed before its schema is
          // extended.
          f._reIndexes(null);
          UpdateSchema(f);
        }
      }
    }
    
    public string Name
    {
      get
      {
        return _name;
      }
      private set
      {
        _name = value;
      }
    }
    
    public string Type
    {
      get
      {
        return _type;
      }
      private set
      {
        _type = value;
      }
    }
    
    public double priority
    {
      get
      {
        return _priority;
      }
      private set
      {
        _priority = value;
      }
    }
    
    public IInterfaceQuery queryInterface( string  a)
    {
      // Answers two fixed interface names with itself; any other name yields null.
      if (a == TextResources.DecodeText("",58372))
      return this;
      if (a == TextResources.DecodeText("",59432))
      return this;
      return null;
    }
    
    /// <summary>
    /// Groups form in order of first appearance. Each item's key holds only the groupby fields it
    /// has, with values read through the schema field's Name. The key is compared against existing
    /// groups with _isDuplicate, a linear scan, and the item and its index are appended to the
    /// match or start a new group.
    /// </summary>
    List<FieldAggregator> GroupItems( IDataSource a,  List<string> b)
    {
      List<FieldAggregator> c = new List<FieldAggregator>();

      for (int d = 0; d < a._items.Count; d++)
      {
        object e = ArrayExtensions.Get(a._items,d);
        Dictionary<string, AggregateValue> f = new Dictionary<string,AggregateValue>();

        foreach (var h in b)
        if (EnumHelpers.hasProperty(e,h,true))
        DictionaryExtensions.SetEntry(f,h,DataValueConverter.FromObject(EnumHelpers.getPropertyValue(e,DictionaryExtensions.GetOrDefault(a._schema._fields,h).Name)));

        bool g = false;
        foreach (var j in c)
        if (j._isDuplicate(f))
        {
          g = true;
          j._append(e,d);
          break;
        }

        if (!g)
        {
          FieldAggregator l = new FieldAggregator(f);
          l._append(e,d);
          ArrayExtensions.Push(c,l);
        }
      }

      return c;
    }
    
    /// <summary>
    /// Start gives 0, End gives the count, GroupStart gives the index of the group's first item,
    /// GroupEnd gives one past its last item, and Custom gives the anchor's index or the end when
    /// there is no anchor. Example: with items [A,B,C] and a group ending at C, GroupEnd gives
    /// 2+1=3, so the row lands after C. Positions are looked up by item each time, so rows inserted
    /// earlier do not misplace later ones.
    /// </summary>
    void InsertAggregate( List<object> a,  FieldAggregator b,  Dictionary<string, AggregateValue> c,  ConcatType d,  object e)
    {
      int g;
      List<object> f = a;

      switch (d)
      {
        case ConcatType.Start :
        g = 0;
        break;
        case ConcatType.End :
        g = a.Count;
        break;
        case ConcatType.GroupStart :
        g = b._startItem == null ? 0 : ArrayExtensions.indexOf(a,b._startItem);
        break;
        case ConcatType.GroupEnd :
        g = b._endItem == null ? a.Count : ArrayExtensions.indexOf(a,b._endItem) + 1;
        break;
        case ConcatType.Custom :
        g = e == null ? a.Count : ArrayExtensions.indexOf(a,e);
        break;
        default :
        g = 0;
        break;
      }
      
      // A delete count of 0 makes this a pure insertion of the converted aggregate dictionary.
      ArrayExtensions.splice(f,g,0,DataValueConverter.ToObjectDictionary(c));
    }
    
    /// <summary>
    /// Maps indices to items, with negative or too-large indices giving null so the output stays
    /// aligned with the input. Example: 3 items and [1,5,-1] give [item1,null,null].
    /// </summary>
    List<object> PickItems( List<object> a,  List<int> b)
    {
      List<object> c = new List<object>();

      foreach (var e in b)
      {
        object f;

        if (e < 0)
        f = null;
        else      
        if (e >= a.Count)
        f = null;
        else
        f = ArrayExtensions.Get(a,e);

        ArrayExtensions.Push(c,f);
      }

      return c;
    }
    
    /// <summary>
    /// Every property of every item is scanned. Names missing from the schema get an
    /// UnknownDataField. An unknown field is replaced by a NumberDataField when DoubleHelper.TypeOf
    /// of any item's value matches a fixed type name. Fields of other kinds are never changed.
    /// </summary>
    void UpdateSchema( IDataSource a)
    {
      var b = a._schema._fields;
      var j = a._items;
      string c = a._schema.Name;

      foreach (var e in j)
      {
        foreach (var g in EnumHelpers.properties(e,true,true,true,false,false))
        {
          IFieldDefinition h = DictionaryExtensions.GetOrDefault(b,g);
          if (h == null)
          {
            h = new UnknownDataField(g,c);
            DictionaryExtensions.SetEntry(b,g,h);
          }

          object i = EnumHelpers.getPropertyValue(e,g);
          if (h is UnknownDataField)
          if (DoubleHelper.TypeOf(i) == TextResources.DecodeText("",61308))
          DictionaryExtensions.SetEntry(b,g,new NumberDataField(g,c));
        }
      }
    }

    public static readonly GroupAggregatePlugin _defaultPlugin = new GroupAggregatePlugin();
    string _name;
    string _type;
    double _priority;
  }
}
