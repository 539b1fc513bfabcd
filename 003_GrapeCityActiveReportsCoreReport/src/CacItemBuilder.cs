/*
 * Conditional formatting for chart legend views. A binder holds one rule and builds a calculation
 * engine for it only when the rule has both a condition and actions. Its _evaluate stores the view
 * as the target, evaluates the condition and, when the result is true, runs each action through an
 * applier. The applier evaluates embedded expressions in the action's properties and writes each
 * value onto the view through cached property accessors. Binders and appliers both pass themselves
 * to their engine builders as identity resolvers, which turn names into template expressions
 * cached by name and evaluated against the current target.
 */
using __Styles = GrapeCity.DataVisualization.Chart.Styles;
using GrapeCity.DataVisualization.Chart.Painter;
using GrapeCity.DataVisualization.Chart.Styles;
using GrapeCity.DataVisualization.Drawing;
using GrapeCity.DataVisualization.Options;
using GrapeCity.DataVisualization.Scale;
using GrapeCity.DataVisualization.Scale.Axis;
using GrapeCity.DataVisualization.Expression;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  /// <summary>
  /// Binder for chart point views that acts only on actions aimed at "Selector"; for those it swaps
  /// in a point-specific applier when the view supports it.
  /// </summary>
  internal class PlotElementBinder : ElementBinderBase<IChartPointView>
  {
    public PlotElementBinder(OverlayRule option, List<IPluginConfig> expSet, PluginCollection context = null) : base(option, expSet, context)
    {
    }

    /// <summary>
    /// A null return makes _applyActions skip the action, so actions aimed at any other element
    /// leave the view unchanged.
    /// </summary>
    protected override IChartPointView SelectTarget(ActionDefinition action)
    {
      if (action.targetElement == "Selector")
      {
        return GetTarget();
      }
      return null;
    }

    /// <summary>
    /// Queries the given view for a keyed accessor under a fixed interface key and reads the option
    /// from it, passing false as the second argument. Returns null when the view does not expose
    /// such an accessor.
    /// </summary>
    protected ValueBox LookupValue(IChartPointView identityItem, string option)
    {
      var vehicle = (identityItem.queryInterface("Data\aZ]`\"D]VSXU") as IKeyedValueAccessor);

      if (vehicle != null)
      {
        return vehicle.ReadValue(option, false);
      }

      return null;
    }

    /// <summary>
    /// The point-specific applier is used only when the current target exposes a keyed accessor
    /// under "Selector". Otherwise the generic PropertyApplier from the base class handles the
    /// action.
    /// </summary>
    protected override IApplicable<IChartPointView> CreateApplier(ActionDefinition action, List<IPluginConfig> expSet, PluginCollection context)
    {
      var vehicle = (GetTarget().queryInterface("Selector") as IKeyedValueAccessor);

      if (vehicle != null)
      {
        return new PlotElementApplier(action, vehicle, expSet, context);
      }

      return base.CreateApplier(action, expSet, context);
    }
  }

  internal class PlotElementApplier : PropertyApplier<IChartPointView>
  {
    public PlotElementApplier(ActionDefinition action, IKeyedValueAccessor vehicle, List<IPluginConfig> expSet, PluginCollection context) : base(action, expSet, context)
    {
    }

    /// <summary>
    /// The option name is tested against four fixed patterns. A match on the first means the
    /// property is ignored, and in that case no accessor is ever created or cached for it. The
    /// second and third patterns write the raw value. The last one converts the value to a paint
    /// option first. Because the two raw-value patterns are tested before the paint pattern, an
    /// option matching both kinds keeps its raw value. Any other option is also written unchanged.
    /// </summary>
    protected override void ApplyProperty(IChartPointView vehicle, string option, object value)
    {
      IColorOption colorOption;

      PatternMatcher __r__algorithm = new PatternMatcher("jrs&\\qbES`Qex", "");

      PatternMatcher __r__regex1 = new PatternMatcher("jpv(Xmv]SiWyusr", "");

      PatternMatcher __r__regex2 = new PatternMatcher("jpv(Xmv]SiWyvsrp^wurPqzc`d`", "");

      PatternMatcher __r__regex3 = new PatternMatcher("jpv(Xmv]SiWyvsrp^wurPqzcbe`", "");

      if (__r__algorithm.test(option))
      {
        return;
      }

      IValueAccessor<object> item = GetBinding(option);

      if (__r__regex2.test(option))
      {
        item._setValue(vehicle, value);
        return;
      }

      if (__r__regex3.test(option))
      {
        item._setValue(vehicle, value);
        return;
      }

      if (__r__regex1.test(option))
      {
        colorOption = ToPaintOrNull(value);
        item._setValue(vehicle, colorOption);
        return;
      }

      item._setValue(vehicle, value);
    }

    /// <summary>
    /// Does anything only when the value's script type is "boolean". It converts the view to a plot
    /// view, looks up a symbol definition by name among the definition's providers (using value as
    /// string) and returns that definition's SymbolType. If the conversion or the lookup yields
    /// nothing, it returns null.
    /// </summary>
    protected string GetSymbolType(IChartPointView vehicle, object value)
    {
      if (DoubleHelper.TypeOf(value) == "boolean")
      {
        var plotView = PlotViewConverter._toPointView(vehicle);

        if (plotView != null)
        {
          var symbol = (SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinitionWithName(plotView._getPlotView()._getDefinition()._getSymbolDefinitionProviderList(), value as string));

          if (symbol != null)
          {
            return symbol.SymbolType;
          }
        }
      }

      return null;
    }

    /// <summary>
    /// A null value gives a null double. Any other value is handed to
    /// ValueConverter.ToNullableDouble together with the fixed extra arguments shown.
    /// </summary>
    protected double? ConvertToDouble(object value)
    {
      if ((value == null ? 0 : 1) == 0)
      {
        return default(double?);
      }

      return ValueConverter.ToNullableDouble(value, (double?)0.012, default(double?), true);
    }
  }

  /// <summary>
  /// Binder for series views. It uses the same "Selector" target check as the point binder but
  /// always creates a SeriesStyleApplier.
  /// </summary>
  internal class SeriesBinder : ElementBinderBase<ISeriesPointView>
  {
    public SeriesBinder(OverlayRule option, List<IPluginConfig> expSet, PluginCollection context = null) : base(option, expSet, context)
    {
    }

    protected override ISeriesPointView SelectTarget(ActionDefinition action)
    {
      if (action.targetElement == "Selector")
      {
        return GetTarget();
      }

      return null;
    }

    protected override IApplicable<ISeriesPointView> CreateApplier(ActionDefinition action, List<IPluginConfig> expSet, PluginCollection context)
    {
      return new SeriesStyleApplier(action, expSet, context);
    }
  }

  internal class SeriesStyleApplier : PropertyApplier<ISeriesPointView>
  {
    public SeriesStyleApplier(ActionDefinition action, List<IPluginConfig> expSet, PluginCollection context) : base(action, expSet, context)
    {
    }

    /// <summary>
    /// Only IStyledPoint views are changed; any other view is ignored completely, not even reaching
    /// the generic binding. "color" is converted to an IColor and set on the point. The five stroke
    /// and fill names are converted to paint options and set on its style, with null input clearing
    /// the style entry.
    /// </summary>
    protected override void ApplyProperty(ISeriesPointView vehicle, string option, object value)
    {
      IColor strokeOption;

      if (vehicle is IStyledPoint)
      {
        IStyledPoint baseSelector = (vehicle as IStyledPoint);

        if (option == "color")
        {
          strokeOption = ToColorOrNull(value);
          baseSelector.color = strokeOption;
          return;
        }

        if (option == "stroke")
        {
          IColorOption storkOption = ToPaintOrNull(value);
          baseSelector.style.stroke = storkOption;
          return;
        }

        if (option == "fill")
        {
          IColorOption fillOption = ToPaintOrNull(value);
          baseSelector.style.Fill = fillOption;
          return;
        }

        if (option == "backgroundColor")
        {
          IColorOption backgroundColorOption = ToPaintOrNull(value);
          baseSelector.style.backgroundColor = backgroundColorOption;
          return;
        }

        if (option == "symbolStroke")
        {
          IColorOption symbolStrokeOption = ToPaintOrNull(value);
          baseSelector.style.symbolStroke = symbolStrokeOption;
          return;
        }

        if (option == "symbolFill")
        {
          IColorOption symbolFillOption = ToPaintOrNull(value);
          (baseSelector.style.symbolFill) = symbolFillOption;
          return;
        }

        // The line-aspect name is only handled specially for line aspect holders. On other styled
        // views that name falls through to the generic binding.
        if (vehicle is ILineAspectHolder)
        {
          if (option == "GxzqtvzXV{o%M|zx||\x7f''>")
          {
            var selector = (vehicle as ILineAspectHolder);
            System.Nullable<int> aspectOption = ToLineAspectValue(value);

            // A null here means the value could not be mapped to a LineAspect, so the current
            // aspect is kept.
            if (aspectOption == null)
            {
              return;
            }
            selector.lineAspect = EnumHelpers._enumValueToEnum<LineAspect>(aspectOption.Value, typeof(LineAspect));

            return;
          }
        }

        // Fallback for every other name: the value is written through an accessor that is created
        // once per name and cached.
        GetBinding(option)._setValue(vehicle, value);
      }
    }

    /// <summary>
    /// Numbers and strings are mapped to a LineAspect enum value through the script operators,
    /// which can themselves return null. Values of any other type give null.
    /// </summary>
    private int? ToLineAspectValue(object value)
    {
      if (DoubleHelper.TypeOf(value) == "number")
      {
        return ScriptOperators._toEnumValueOrNull((double)value, typeof(LineAspect));
      }

      if (DoubleHelper.TypeOf(value) == "string")
      {
        return ScriptOperators._toEnumValueOrNull((string)value, typeof(LineAspect));
      }

      return default(int?);
    }
  }

  internal class ElementBinderBase<T0> : IConditionalFormattingRule, IIdentityResolver where T0 : IView
  {
    private readonly List<IPluginConfig> expressionSet;

    private readonly PluginCollection pluginContext;

    private readonly ICalculationEngine calculationEngine;

    /// <summary>
    /// Set by _evaluate before the condition runs and read afterwards by SelectTarget and
    /// EvaluateBuilder. It keeps the last evaluated view until the next call.
    /// </summary>
    private T0 target;

    /// <summary>
    /// Parsed template expressions keyed by option text, so each name is normally parsed once per
    /// binder.
    /// </summary>
    protected readonly IValueStore<string, IExpression> builderCache;
    private OverlayRule optionValue;

    public ElementBinderBase(OverlayRule option, List<IPluginConfig> expSet, PluginCollection context)
    {
      _option = option;

      pluginContext = context;

      builderCache = new IValueStore<string, IExpression>();

      expressionSet = expSet;

      // Without a condition or without actions the engine stays null, and _evaluate then does
      // nothing for any view.
      if (option.condition == null || option.condition.Length <= 0 || option.actions == null || option.actions.Count <= 0)
      {
        calculationEngine = null;
        return;
      }

      calculationEngine = CalculationEngineRegistry._defaultBuildInCalculationEngineBuilders()._calculationEngine("bg=1", this, expSet, context);
    }

    protected T0 GetTarget()
    {
      return target;
    }

    /// <summary>
    /// Actions run in list order. A new applier is created for each action on every run, so the
    /// applier caches do not carry over between evaluations.
    /// </summary>
    public void _applyActions()
    {
      using (var enumerator = _option.actions.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          ActionDefinition action = enumerator.Current;

          var item = SelectTarget(action);

          if (item != null)
          {
            CreateApplier(action, expressionSet, pluginContext)._apply(item);
          }
        }
      }
    }

    protected virtual T0 SelectTarget(ActionDefinition action)
    {
      return GetTarget();
    }

    protected virtual IApplicable<T0> CreateApplier(ActionDefinition action, List<IPluginConfig> expSet, PluginCollection context)
    {
      return new PropertyApplier<T0>(action, expSet, context);
    }

    /// <summary>
    /// Returns the cached expression when present. Otherwise it builds one with the default
    /// template builder and stores it. Only a non-null cached entry short-circuits the build.
    /// </summary>
    protected virtual IExpression ResolveBuilder(string option)
    {
      IExpression node = builderCache._get(option);

      if (node != null)
      {
        return node;
      }

      node = TemplateBuilder._defaultBuilder().build(option);

      builderCache._set(option, node);

      return node;
    }

    /// <summary>
    /// Evaluates against the current target. An expression that is not evaluable yields null.
    /// </summary>
    protected object EvaluateBuilder(IExpression item)
    {
      if (item is IEvaluableExpression)
      {
        var itemValue = (item as IEvaluableExpression)._evaluate(GetTarget());

        return itemValue;
      }

      return null;
    }

    public OverlayRule _option
    {
      get
      {
        return optionValue;
      }

      private set
      {
        optionValue = value;
      }
    }

    /// <summary>
    /// The target must be assigned before the condition is evaluated, because the engine resolves
    /// identity values against it. A null result skips the actions. A non-null result that is not a
    /// boolean makes the (bool) cast throw InvalidCastException.
    /// </summary>
    public void _evaluate(IView item)
    {
      object conditionValue = default;

      if (calculationEngine != null)
      {
        target = (T0)(object)item;

        conditionValue = calculationEngine.evaluate("condition", _option.condition);

        if (conditionValue != null && (bool)conditionValue)
        {
          _applyActions();
        }
      }
    }

    /// <summary>
    /// A name counts as an identity expression exactly when the template builder produces an
    /// expression for it.
    /// </summary>
    public bool isIdentityExpression(string option)
    {
      return ResolveBuilder(option) != null;
    }

    public object getIdentityValue(string option)
    {
      IExpression item = ResolveBuilder(option);

      if (item != null)
      {
        return EvaluateBuilder(item);
      }

      return null;
    }
  }
  /// <summary>
  /// Applies one action's property list to a view. It builds its own engine with itself as the
  /// identity resolver, so embedded expressions resolve names against the view being changed.
  /// </summary>
  internal class PropertyApplier<T0> : IApplicable<T0>, IIdentityResolver where T0 : IView
  {
    private readonly ActionDefinition ruleAction;

    private readonly ICalculationEngine calculationEngine;

    private readonly IValueStore<string, IExpression> builderCache;

    private readonly IValueStore<string, IValueAccessor<object>> bindingCache;

    /// <summary>
    /// Assigned at the start of _apply so that identity lookups during property evaluation see the
    /// view being modified.
    /// </summary>
    private T0 target;

    public PropertyApplier(ActionDefinition action, List<IPluginConfig> expSet, PluginCollection context)
    {
      ruleAction = action;

      bindingCache = new IValueStore<string, IValueAccessor<object>>();

      builderCache = new IValueStore<string, IExpression>();

      calculationEngine = CalculationEngineRegistry._defaultBuildInCalculationEngineBuilders()._calculationEngine("bg=2", this, expSet, context);
    }

    protected IValueAccessor<object> CreateBinding(string option)
    {
      var item = new PropertyAccessor(option);

      return item;
    }

    /// <summary>
    /// Caches one PropertyAccessor per property name for the lifetime of this applier.
    /// </summary>
    protected IValueAccessor<object> GetBinding(string option)
    {
      IValueAccessor<object> node = bindingCache._get(option);

      if (node != null)
      {
        return node;
      }

      node = CreateBinding(option);

      bindingCache._set(option, node);

      return node;
    }

    protected IExpression GetBuilder(string option)
    {
      IExpression node = builderCache._get(option);

      if (node != null)
      {
        return node;
      }

      node = TemplateBuilder._defaultBuilder().build(option);

      builderCache._set(option, node);

      return node;
    }

    /// <summary>
    /// Solid colors are unwrapped to their color value, so expressions receive a plain color. All
    /// other results are returned as they are.
    /// </summary>
    protected object EvaluateIdentity(IExpression item)
    {
      if (item is IEvaluableExpression)
      {
        var itemValue = (item as IEvaluableExpression)._evaluate(target);

        if (itemValue != null && itemValue is ISolidColor)
        {
          itemValue = ((itemValue as ISolidColor).color);
        }

        return itemValue;
      }

      return null;
    }

    /// <summary>
    /// Properties with a null name are skipped. Non-string values are applied unchanged. A string
    /// is matched against a fixed pattern. On a match, the first match is trimmed and its first two
    /// characters are dropped (a 7-character trimmed match leaves a 5-character expression). The
    /// engine then evaluates that expression. Numbers, booleans and strings replace the value,
    /// while any other result becomes the result cast to ScriptDate, which is null for non-dates.
    /// With no match or no engine, the original value is kept.
    /// </summary>
    public void _apply(T0 item)
    {
      string findOption;

      PatternMatch __r__result = default;

      target = item;

      using (var enumerator = ruleAction.properties.GetEnumerator())
      {
        while (enumerator.MoveNext())
        {
          PropertyDefinition property = enumerator.Current;

          if (property.name != null)
          {
            object finalValue = property.value;

            if (DoubleHelper.TypeOf(property.value) == "string")
            {
              findOption = NullableConversions._toStringOrNull(property.value);

              PatternMatcher reg = new PatternMatcher("jpwvXumWPp^&+))ޥ,-+пoIAHJ", "");

              __r__result = reg.exec(findOption);

              if (__r__result != null)
              {
                var value = ArrayExtensions.Get(__r__result, 0);

                findOption = StringExtensions.substring(TemplateStringHelper._trim(value), 2);

                if (calculationEngine != null)
                {
                  object evaluateOption = calculationEngine.evaluate("condition", findOption);

                  if (DoubleHelper.TypeOf(evaluateOption) == "number" || DoubleHelper.TypeOf(evaluateOption) == "boolean" || DoubleHelper.TypeOf(evaluateOption) == "string")
                  {
                    finalValue = evaluateOption;
                  }
                  else
                  {
                    finalValue = evaluateOption as ScriptDate;
                  }
                }
              }
            }

            ApplyProperty(item, property.name, finalValue);
          }
        }
      }
    }

    protected virtual void ApplyProperty(T0 item, string option, object value)
    {
      GetBinding(option)._setValue(item, value);
    }

    public bool isIdentityExpression(string option)
    {
      return GetBuilder(option) != null;
    }

    public object getIdentityValue(string option)
    {
      IExpression item = GetBuilder(option);

      if (item != null)
      {
        var itemValue = EvaluateIdentity(item);
        return itemValue;
      }

      return null;
    }

    /// <summary>
    /// Null gives null. Values that are already solid, gradient or pattern colors are returned
    /// unchanged. Anything else is converted to color options and then to a color.
    /// </summary>
    protected IColor ToColorOrNull(object value)
    {
      if ((value == null ? 0 : 1) == 0)
      {
        return null;
      }

      if (value is ISolidColor || value is ILinearGradient || value is IRadialGradient || value is IPatternColor)
      {
        return (IColor)value;
      }

      return ChartOptionConverter._colorFromOption(ValueConverter.ToColorOptions(value));
    }

    /// <summary>
    /// Null gives null, and any other value is converted to color options without further checks.
    /// </summary>
    protected IColorOption ToPaintOrNull(object value)
    {
      if ((value == null ? 0 : 1) == 0)
      {
        return null;
      }
      return ValueConverter.ToColorOptions(value);
    }
  }
}
