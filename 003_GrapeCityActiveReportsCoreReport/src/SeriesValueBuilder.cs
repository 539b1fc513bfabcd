/*
 * Builds the conditions and styles for a chart's interactive overlay rules. For each data point,
 * SeriesValueBuilder gathers the values that identify it into a SeriesDataPoint: the value
 * definition, X/Y, high/low/open/close, upper/lower, category and series group. It then flattens a
 * set of these into one condition string. RuleBuilder.CreateRules walks every series/category
 * point and groups points by the style rule id returned from RuleStyleExtensions. It emits one
 * Group rule per data series when no data transform applies, then one DataPoint rule per style
 * group. A condition is a target name followed by values, each ended by '\0', and several target
 * segments are joined with "\0AND\0".
 */
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.RenderComponent;
using GrapeCity.ActiveReports.Core.Rendering;
using GrapeCity.Enterprise.Data.Expressions;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	///     Contains methods to build rule conditions, to be used in interactive/dynamic effects.
	///     One method for each DataPoint/Plot “seriesGrouping” and DataPoint/Plot “Group” rule.
	/// </summary>
	internal static class SeriesValueBuilder
	{
		/// <summary>
		/// ContainerDelimeter joins target segments, while ValueDelimeter follows the target name
		/// and ends each value, e.g. "current.value\01\02\0" + "\0AND\0" +
		/// "current.dimension\0A\0".
		/// </summary>
		internal const string ContainerDelimeter = "\0AND\0";
		internal const char ValueDelimeter = '\0';

		#region Methods used to collect rule point information

		/// <summary>
		///     Collects the values and the value definition that identify a concrete DataPoint or Group.
		/// </summary>
		public static SeriesDataPoint AddSeriesValuesInfos(Plot plot, IPlotDataPoint point,
			IExpressionEvaluatorService evaluator)
		{
			// The zero-for-null flag is set only for non-XY plots whose ShowNulls is Zeros.
			bool isDefaultSeriesTypeValueUsed = plot.Config.ShowNulls == ShowNulls.Zeros;
			var rulePointInfo = new SeriesDataPoint(!plot.IsXYType() && isDefaultSeriesTypeValueUsed);

			// With no data values, every identifying property stays null, so the condition
			// builders later write "null" or skip the segment.
			if (point.DataValues.Length == 0)
				return rulePointInfo;

			// XY charts use the Y expression as value definition
			if (plot.IsXYType())
			{
				// XY plots describe the point by the Y expression (Values[1]) and read X and Y
				// from the first two data values, so at least two values are expected here.
				var value = DvOptionBuilder.GetCaptionOrValueText(point.DataSeriesDefinition.Values[1], evaluator, false, false);
				rulePointInfo.ValueDefinition = value;
				rulePointInfo.X = point.DataValues[0];
				rulePointInfo.Y = point.DataValues[1];
			}
			// HighLowOpenClose, HighLowClose and Candlesticks need to evaluate High-Low-Open-Close expressions
			else if (plot.Type == PlotType.HighLowOpenClose || plot.Type == PlotType.HighLowClose ||
					 plot.Type == PlotType.Candlestick)
			{
				// HighLowClose has three expressions and the other two types have four.
				// Expressions with an empty value are dropped before the "-" join, so High, Low,
				// empty Open and Close give "High-Low-Close".
				int valuesCount = plot.Type == PlotType.HighLowClose ? 3 : 4;
				var allValues = point.DataSeriesDefinition.Values
					.Take(valuesCount)
					.Where(val => !val.Value.IsNullOrEmpty())
					.Select(val => DvOptionBuilder.GetCaptionOrValueText(val, evaluator, false, false));
				var valueDefinition = string.Join("-", allValues);
				rulePointInfo.ValueDefinition = valueDefinition;
				if (plot.Type == PlotType.Candlestick || plot.Type == PlotType.HighLowOpenClose)
				{
					rulePointInfo.High = point.DataValues[0];
					rulePointInfo.Low = point.DataValues[1];
					// Open and Close are set only when the data value exists and its expression is
					// non-empty; otherwise they stay null and appear as "null" in the condition.
					rulePointInfo.Open = point.DataValues.Count() > 2 &&
										 !point.DataSeriesDefinition.Values[2].Value.IsNullOrEmpty()
						? point.DataValues[2]
						: null;
					rulePointInfo.Close = point.DataValues.Count() > 3 &&
										  !point.DataSeriesDefinition.Values[3].Value.IsNullOrEmpty()
						? point.DataValues[3]
						: null;
				}
				else if (plot.Type == PlotType.HighLowClose)
				{
					rulePointInfo.High = point.DataValues[0];
					rulePointInfo.Low = point.DataValues[1];
					rulePointInfo.Close = point.DataValues.Count() > 2 &&
										  !point.DataSeriesDefinition.Values[2].Value.IsNullOrEmpty()
						? point.DataValues[2]
						: null;
				}
			}
			else if (plot.Type == PlotType.Gantt || plot.Type == PlotType.RangeArea ||
					 plot.Type == PlotType.RangeColumn || plot.Type == PlotType.RangeBar)
			{
				// The query is deferred, so Join, First and Last each enumerate it again and call
				// GetCaptionOrValueText again. The first and last texts become the Lower and Upper
				// names used as condition targets for range plots.
				var allValues = point.DataSeriesDefinition.Values
					.Take(2)
					.Select(val => DvOptionBuilder.GetCaptionOrValueText(val, evaluator, false, false));

				var valueDefinition = string.Join("-", allValues);
				rulePointInfo.ValueDefinition = valueDefinition;
				rulePointInfo.Lower = point.DataValues[0];
				rulePointInfo.LowerName = allValues.First();
				rulePointInfo.Upper = point.DataValues[1];
				rulePointInfo.UpperName = allValues.Last();
			}
			// Chart is XY and the plot isn't (combination of both)
			else if (plot.IsXYSupported && !plot.IsXYType() && point.DataSeriesDefinition.Values.Count > 1)
			{
				// The second value stands for the Y value
				rulePointInfo.ValueDefinition = DvOptionBuilder.GetCaptionOrValueText(point.DataSeriesDefinition.Values[1], evaluator, false, false);
				// In a mixed chart, the second data value is the Y value that matches the second
				// expression.
				rulePointInfo.Value = point.DataValues[1];
			}
			else if (point.DataSeriesDefinition.Values.Count > 0)
			{
				// Without a data transform, the point is identified by its own first expression
				// and value.
				if (!plot.AppyDataTranform)
				{
					rulePointInfo.ValueDefinition =
						DvOptionBuilder.GetCaptionOrValueText(point.DataSeriesDefinition.Values[0], evaluator, false, false);
					rulePointInfo.Value = point.DataValues[0];
				}
				else
				{
					// With a data transform, every point gets the same definition: the
					// first-expression texts of all series with a non-null first value,
					// concatenated without a separator.
					var allValues = plot.DataSeries.Where(s => s.Values.FirstOrDefault() != null)
						.Select(s => DvOptionBuilder.GetCaptionOrValueText(s.Values[0], evaluator, false, false));
					rulePointInfo.ValueDefinition = string.Join("", allValues);
					rulePointInfo.Value = point.DataValues[0];
				}
			}

			return rulePointInfo;
		}

		/// <summary>
		///     Collects the value definition of a series, used for determining the group (for DataPoints)
		///     that each DataPoint belongs to.
		///     i.e.: [Current.Parent:ValueDefinition=’Sales Amount’]’
		/// </summary>
		public static SeriesDataPoint AddSeriesValueDefinitinoInfo(Plot plot, DataSeries series,
			IExpressionEvaluatorService evaluator)
		{
			// The parameterless constructor is used here, so the zero-for-null flag from
			// AddSeriesValuesInfos is not set.
			var rulePointInfo = new SeriesDataPoint();
			// The Y expression is used for XY plots, and for XY-capable plots only when the series
			// has more than one expression. Otherwise all non-empty expression texts are joined
			// with "-".
			if (plot.IsXYType() || (!plot.IsXYType() && plot.IsXYSupported && series.Values.Count > 1))
			{
				var value = DvOptionBuilder.GetCaptionOrValueText(series.Values[1], evaluator, false, false);
				rulePointInfo.ValueDefinition = value;
			}
			else
			{
				var allValues = series.Values
					.Where(val => !val.Value.IsNullOrEmpty())
					.Select(val => DvOptionBuilder.GetCaptionOrValueText(val, evaluator, false, false));
				var valueDefinition = string.Join("-", allValues);
				rulePointInfo.ValueDefinition = valueDefinition;
			}

			return rulePointInfo;
		}

		/// <summary>
		///     Adds series group information for all plots except HighLowOpenClose, Candlestick and HighLowClose
		/// </summary>
		public static SeriesDataPoint AddSeriesGroupInfo(Plot plot, IPlotDataPoint point,
			SeriesDataPoint rulePointInfo)
		{
			// Financial plot types get no series group, so their conditions never include a
			// current.detail segment from this step.
			if (plot.Type != PlotType.HighLowOpenClose &&
				plot.Type != PlotType.Candlestick &&
				plot.Type != PlotType.HighLowClose)
			{
				if (point.SeriesGroupInfo != null)
				{
					var currentGroup = point.SeriesGroupInfo;
					List<object> values = new List<object>();
					// Walks from the innermost group up through its parents, so the list is
					// ordered innermost first. Two levels give "inner - outer" via ToString, and a
					// single level keeps its original object.
					while (currentGroup != null)
					{
						values.Add(currentGroup.InternalGroupingValues);
						currentGroup = currentGroup.Parent;
					}

					var value = values.Count > 1
						? string.Join(" - ", values)
						: (values.Count == 1 ? values[0] : null);
					rulePointInfo.SeriesGroup = value;
				}
			}

			return rulePointInfo;
		}

		/// <summary>
		///     Adds Category information for all charts, except XY charts
		/// </summary>
		public static SeriesDataPoint AddCategoryInfo(Plot plot, IPlotDataPoint point,
			SeriesDataPoint rulePointInfo)
		{
			if (!plot.IsXYType())
			{
				// Category stays null when there is no category group or its grouping value is
				// null.
				if (point.CategoryGroupInfo?.InternalGroupingValue != null)
				{
					rulePointInfo.Category = point.CategoryGroupInfo.InternalGroupingValue;
				}
			}

			return rulePointInfo;
		}

		/// <summary>
		///     Builds the rule point information of a data point based on the plot.
		/// </summary>
		public static SeriesDataPoint GetPointValues(Plot plot, IPlotDataPoint point, IExpressionEvaluatorService evaluator)
		{
			// Order matters because each step fills fields on the object returned by
			// AddSeriesValuesInfos. With a data transform, the last step overwrites any series
			// group with the first expression's text.
			SeriesDataPoint rulePointInfo = AddSeriesValuesInfos(plot, point, evaluator);
			rulePointInfo = AddCategoryInfo(plot, point, rulePointInfo);
			rulePointInfo = AddSeriesGroupInfo(plot, point, rulePointInfo);
			if (plot.AppyDataTranform)
				rulePointInfo.SeriesGroup = DvOptionBuilder.GetCaptionOrValueText(point.DataSeriesDefinition.Values[0], evaluator, false, false);

			return rulePointInfo;
		}
		#endregion

		#region Methods used to create conditions

		/// <summary>
		///     Converts into a single condition containing the ValueDefinition for identify a series Group.
		/// </summary>
		public static string ConvertValueDefitionToRuleCondition(IEnumerable<SeriesDataPoint> rulePointInfo)
		{
			var condition = string.Empty;

			// The segment appears only if at least one definition is non-null; null entries among
			// others are written as "null". An empty result means no Group condition.
			var valueDefinitions = rulePointInfo.Any(v => v.ValueDefinition != null)
				? rulePointInfo.Select(p => p.ValueDefinition)
				: null;

			condition += valueDefinitions != null
				? ConvertToRuleCondition("current.parent.valueDefinition", valueDefinitions)
				: string.Empty;
			return condition;
		}

		/// <summary>
		///     Converts into a single condition containing the all plot values that serve to identify a DataPoint/Group.
		/// </summary>
		public static string ConvertToRuleCondition(IEnumerable<SeriesDataPoint> rulePointInfo, IPlot plot)
		{
			var condition = string.Empty;
			// XY is checked on the definition, before the Type checks below, so an XY plot of any
			// type uses dimension/value.
			if (plot.Definition.IsXYType())
			{
				condition += ConvertToRuleCondition("current.dimension",
					rulePointInfo.Select(v => v.X)) + ContainerDelimeter;
				condition += ConvertToRuleCondition("current.value",
					rulePointInfo.Select(v => v.Y)) + ContainerDelimeter;
			}
			else if (plot.Type == PlotType.Candlestick || plot.Type == PlotType.HighLowOpenClose ||
					 plot.Type == PlotType.HighLowClose)
			{
				// The segment order is high, low, close, then open; HighLowClose has no open
				// segment.
				condition += ConvertToRuleCondition("current.high",
					rulePointInfo.Select(v => v.High)) + ContainerDelimeter;
				condition += ConvertToRuleCondition("current.low",
					rulePointInfo.Select(v => v.Low)) + ContainerDelimeter;
				condition += ConvertToRuleCondition("current.close",
					rulePointInfo.Select(v => v.Close)) + ContainerDelimeter;
				if (plot.Type != PlotType.HighLowClose)
				{
					condition += ConvertToRuleCondition("current.open",
						rulePointInfo.Select(v => v.Open)) + ContainerDelimeter;
				}
			}
			else if (plot.Type == PlotType.Gantt)
			{
				// Gantt uses fixed upper/lower target names, unlike the range plots below.
				condition += ConvertToRuleCondition("current.upper",
					rulePointInfo.Select(v => v.Upper)) + ContainerDelimeter;
				condition += ConvertToRuleCondition("current.lower",
					rulePointInfo.Select(v => v.Lower)) + ContainerDelimeter;
			}
			else if (plot.Type == PlotType.RangeArea || plot.Type == PlotType.RangeBar ||
					 plot.Type == PlotType.RangeColumn)
			{
				// Range targets take their names from the first point info only; an empty set
				// yields "current.item." with no name.
				condition += ConvertToRuleCondition($"current.item.{rulePointInfo.FirstOrDefault()?.UpperName}",
					rulePointInfo.Select(v => v.Upper)) + ContainerDelimeter;
				condition += ConvertToRuleCondition($"current.item.{rulePointInfo.FirstOrDefault()?.LowerName}",
					rulePointInfo.Select(v => v.Lower)) + ContainerDelimeter;
			}
			else
			{
				var o = rulePointInfo.Select(v => v.Value);
				condition += ConvertToRuleCondition("current.value",
					o) + ContainerDelimeter;
			}

			// Optional segments are added only when some point has a non-null value. The value
			// definition segment is last and has no trailing delimiter, so without it the string
			// ends with ContainerDelimeter.
			var categoryValues = rulePointInfo.Any(v => v.Category != null)
				? rulePointInfo.Select(p => p.Category)
				: null;
			var groupValues = rulePointInfo.Any(v => v.SeriesGroup != null)
				? rulePointInfo.Select(p => p.SeriesGroup)
				: null;
			var valueDefinitions = rulePointInfo.Any(v => v.ValueDefinition != null)
				? rulePointInfo.Select(p => p.ValueDefinition)
				: null;
			condition += categoryValues != null
				? ConvertToRuleCondition("current.dimension",
					categoryValues) + ContainerDelimeter
				: string.Empty;
			condition += groupValues != null
				? ConvertToRuleCondition("current.detail",
					groupValues) + ContainerDelimeter
				: string.Empty;
			condition += valueDefinitions != null
				? ConvertToRuleCondition("current.parent.valueDefinition", valueDefinitions)
				: string.Empty;
			return condition;
		}

		/// <summary>
		///     Create a rule condition like: current.dimension\01\02\03\0
		/// </summary>
		private static string ConvertToRuleCondition(string target, IEnumerable<object> values)
		{
			var sb = new StringBuilder();

			sb.Append(target + ValueDelimeter);
			// Distinct uses default equality, so boxed equal numbers merge. Values 1, 2, 2, null
			// give "current.value\01\02\0null\0", and no values give "current.value\0\0".
			var distinctValues = values.Distinct();
			if (distinctValues.Count() == 0)
				return sb.Append(ValueDelimeter).ToString();
			foreach (var value in distinctValues)
			{
				if (value == null)
				{
					sb.Append("null");
				}
				else if (value is DateTime dateTime)
				{
					// DateTime is written as its tick count so it does not depend on culture
					// formatting.
					sb.Append(string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0}", dateTime.Ticks));
				}
				else
				{
					sb.Append(string.Format(CultureInfo.InvariantCulture.NumberFormat, "{0}", value));
				}

				sb.Append(ValueDelimeter);
			}

			return sb.ToString();
		}
		#endregion
	}

	/// <summary>
	///     Contains methods to build Interactive/Dynamic Effects rules
	/// </summary>
	internal static class RuleBuilder
	{
		#region Private fields

		/// <summary>
		/// These strings are used both as rule types and, for series rules, as the style target
		/// element.
		/// </summary>
		private const string defaultRuleTarget = "DataPoint";
		private const string groupRuleTarget = "Group";
		#endregion


		/// <summary>
		///     Creates all rules for the specified chart
		/// </summary>
		public static List<OverlayRule> CreateRules(IChart chart, IPlot plot,
			IExpressionEvaluatorService evaluator)
		{
			var seriesCount = plot.SeriesCount;
			var categoriesCount = plot.CategoriesCount;

			var ret = new List<OverlayRule>();
			// Groups are keyed by the style rule id, so points that share a style end up in one
			// DataPoint rule whose condition lists all their values.
			var ruleGroups = new Dictionary<int, List<RuleBinding>>();
			for (int categoryIndex = 0; categoryIndex < categoriesCount; categoryIndex++)
			{
				// With no series, no point rules are built even when categories exist.
				if (seriesCount > 0)
				{
					for (int seriesIndex = 0; seriesIndex < seriesCount; seriesIndex++)
					{
						// This per-point rule never gets a condition; only its actions are reused
						// by the final group rule.
						var rule = new ChartRuleDefinition(null, null);
						rule.type = defaultRuleTarget;
						rule.actions = new List<ActionDefinition>();
						var currPoint = plot.DataPointCollection[seriesIndex, categoryIndex];
						// Missing points and series without value expressions get neither style
						// nor condition.
						if (currPoint != null && currPoint.DataSeriesDefinition.Values.Count > 0)
						{
							var rulePointInfo = SeriesValueBuilder.GetPointValues(plot.Definition, currPoint, evaluator);
							var pointStyle = new ActionRuleOptions(null, null);
							int ruleId = RuleStyleExtensions.AddDataPointRuleStyles(pointStyle, currPoint, plot, chart);
							rule.actions.Add(pointStyle);

							if (ruleGroups.ContainsKey(ruleId))
								ruleGroups[ruleId].Add(new RuleBinding
								{
									Rule = rule,
									RulePointInfo = rulePointInfo
								});
							else
								ruleGroups.Add(ruleId, new List<RuleBinding>
								{
									new RuleBinding
									{
										Rule = rule,
										RulePointInfo = rulePointInfo
									}
								});
						}
					}
				}
			}

			//setup the rules for the DataSeries Group
			if (plot.Definition.AppyDataTranform == false)
				foreach (var series in plot.Definition.DataSeries.Where(s => s.Values.Count > 0))
				{
					// One Group rule per series with at least one expression, and only when no
					// data transform is applied.
					var groupRule = new ChartRuleDefinition(null, null);
					groupRule.type = groupRuleTarget;
					groupRule.actions = new List<ActionDefinition>();
					//get condition
					var rulePointInfo = SeriesValueBuilder.AddSeriesValueDefinitinoInfo(plot.Definition, series, evaluator);
					// The single value definition is wrapped as a one-item sequence so the shared
					// condition builder can be reused.
					groupRule.condition =
						SeriesValueBuilder.ConvertValueDefitionToRuleCondition(new SingleItemList<SeriesDataPoint>(rulePointInfo));

					//get styles
					var groupStyle = new ActionRuleOptions(null, null);
					groupStyle.targetElement = groupRuleTarget;
					RuleStyleExtensions.AddDataSeriesRuleStyles(groupStyle, series, plot.Definition, evaluator);
					groupRule.actions.Add(groupStyle);

					ret.Add(groupRule);
				}

			//setup the rules for the DataPoints Group
			foreach (var ruleGroup in ruleGroups)
			{
				var finalGroupRule = new ChartRuleDefinition(null, null);
				finalGroupRule.type = defaultRuleTarget;
				// Each list is created with one binding, so FirstOrDefault is never null. The
				// actions come from the first binding, since every binding in a group has the same
				// rule id.
				finalGroupRule.actions = ruleGroup.Value.FirstOrDefault().Rule.actions;
				finalGroupRule.condition =
					SeriesValueBuilder.ConvertToRuleCondition(ruleGroup.Value.Select(v => v.RulePointInfo), plot);
				ret.Add(finalGroupRule);
			}
			// The returned list has the series Group rules first, followed by the DataPoint rules
			// in the order their rule ids first appeared.
			return ret.ToList();
		}

	}
}
