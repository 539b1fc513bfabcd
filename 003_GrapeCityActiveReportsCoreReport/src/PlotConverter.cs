/*
 * Converts a legacy chart plot description into the newer Definition.Plot model. Convert builds
 * the plot config first and then adjusts series arrangement and plot type on it. It then fills
 * data series, category groupings and series groupings from the legacy encodings, and maps the
 * color, shape and size encodings onto the plot's legend series. Action, labels and tooltips are
 * applied last, per data series. Values are turned into aggregated expressions through
 * AggregateConverter, and label and tooltip text through TemplateConverter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition;
using GrapeCity.ActiveReports.Core.ReportItems.Chart.Rendering;
using GrapeCity.ActiveReports.Rdl.Tools;
using GrapeCity.Enterprise.Data.Expressions;
using GrapeCity.Enterprise.Data.DataEngine.Expressions;
using p = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.PlotChartType;
using ea = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.AggregateType;
using Action = GrapeCity.ActiveReports.PageReportModel.Action;
using SortType = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.SortType;
using TextEncodingTarget = GrapeCity.ActiveReports.Core.ReportItems.Chart.Legacy.Definition.TextEncodingTarget;
using Line = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.Line;
using DataValue = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.DataValue;
using CategoryGrouping = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.CategoryGrouping;
using SeriesGrouping = GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition.SeriesGrouping;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal static class PlotConverter
	{
		/// <summary>
		/// Returns null for a null source. The config must be created before anything else, because
		/// the arrangement and unpivot logic below reads and writes plot.Config. When the first
		/// values field is a two-item dictionary, the plot becomes Gantt unless its type name
		/// contains "Range". For example, a Bar with lower and upper items turns into Gantt, while
		/// a range type keeps its own type.
		/// </summary>
		public static Definition.Plot Convert(LegacyChartPlot source)
		{
			if (source == null)
				return null;
			var plot = new Definition.Plot { Config = ConvertConfig(source.Config), Name = source.Name, Type = EnumConverter.ConvertPlotType(source.Type, source.PlotChartType) };
			// Arrangement comes from the Group of the first details encoding only. With no details
			// encoding it falls back to GroupType.None.
			plot.Config.SeriesArrangement = EnumConverter.ConvertArrangement(source.Encodings.Details.FirstOrDefault()?.Group ?? LegacyEncodings.LegacySeriesEncoding.GroupType.None);
			// Legacy pie, pyramid and funnel charts cannot keep a grouped arrangement, so Group is
			// switched to Stack for them.
			if (source.Type == LegacyPlotKind.Legacy && plot.Config.SeriesArrangement == Arrangement.Group && (source.PlotChartType == p.Pie || source.PlotChartType == p.Pyramid || source.PlotChartType == p.Funnel))
				plot.Config.SeriesArrangement = Arrangement.Stack;
			var valueField3 = source.Encodings.Values.FirstOrDefault()?.Field as LegacyDictionaryField;
			if (valueField3 != null && valueField3.Items.Count == 2 && plot.Type != PlotType.Gantt)
			{
				if (!(plot.Type.ToString().Contains("Range")))
					plot.Type = PlotType.Gantt;
			}
			plot.DataSeries.AddRange(ConvertDataSeries(source.Encodings.Values, source));
			plot.CategoryGroupings.AddRange(ConvertCategoryGroupings(source.Encodings.Category, source));
			plot.SeriesGroupings.AddRange(ConvertSeriesGroupings(source.Encodings.Details, source));
			var colorExpression = source.Encodings.Color?.Field?.Items.FirstOrDefault()?.Value;
			var shapeExpression = source.Encodings.Shape?.Field?.Items.FirstOrDefault()?.Value;
			var detailsExpression = source.Encodings.Details?.FirstOrDefault()?.Field?.Items.FirstOrDefault()?.Value;
			// The literal "VALUESNAME" as the color field makes the color legend follow data
			// values. Only the encoding's action is kept, and no color field is assigned.
			if(source.Encodings.Color?.Field?.Items.FirstOrDefault()?.Value == "VALUESNAME")
			{
				plot.ColorSeries.Mode = LegendMode.DataValues;
				var colors = ConvertValueEncoding(source.Encodings.Color);
				plot.ColorSeries.Action = colors.Item1;
			}
			else
			{
				// A color expression identical to the details expression means colors follow the
				// series groups. Otherwise the mode is left as it was and then forced to Custom
				// with the aggregated color field, unless it already was SeriesGroups.
				plot.ColorSeries.Mode = ExpressionsEqual(colorExpression, detailsExpression) ? LegendMode.SeriesGroups : plot.ColorSeries.Mode;
				var colors = ConvertValueEncoding(source.Encodings.Color);
				plot.ColorSeries.Action = colors.Item1;
				if(plot.ColorSeries.Mode != LegendMode.SeriesGroups)
				{
					plot.ColorSeries.Field = colors.Item2;
					plot.ColorSeries.Mode = LegendMode.Custom;
				}
			}
			var shapes = ConvertValueEncoding(source.Encodings.Shape);
			// Shape uses the same rule as color. It matches the details expression for
			// SeriesGroups, otherwise it becomes a Custom legend with the aggregated shape field.
			plot.ShapeSeries.Mode = ExpressionsEqual(shapeExpression, detailsExpression) ? LegendMode.SeriesGroups : plot.ShapeSeries.Mode;
			plot.ShapeSeries.Action = shapes.Item1;
			if (plot.ShapeSeries.Mode != LegendMode.SeriesGroups)
			{
				plot.ShapeSeries.Field = shapes.Item2;
				plot.ShapeSeries.Mode = LegendMode.Custom;
			}
			// Size has no aggregate of its own when it is None, so Sum is supplied as the default
			// aggregate. Unlike color and shape, size is never compared with the details
			// expression.
			var sizes = ConvertValueEncoding(source.Encodings.Size, source.Encodings.Size.Aggregate == ea.None ? ea.Sum : source.Encodings.Size.Aggregate);
			plot.SizeSeries.Action = sizes.Item1;
			if (plot.SizeSeries.Mode != LegendMode.SeriesGroups)
			{
				plot.SizeSeries.Field = sizes.Item2;
				plot.SizeSeries.Mode = LegendMode.Custom;
			}
			// Unpivoted data discards the series groupings built above and overrides whatever
			// color mode was chosen earlier.
			if(source.Config.UnpivotData)
			{
				plot.SeriesGroupings.Clear();
				plot.ColorSeries.Mode = LegendMode.DataValues;
			}
			// These three run after the data series exist, since each returns immediately when the
			// plot has no data series.
			ApplyAction(source, plot);
			ApplyLabels(source, plot);
			ApplyToolTips(source, plot);
			return plot;
		}
		/// <summary>
		/// Scalar settings are copied only when a source config exists; otherwise the new
		/// PlotConfig keeps its defaults. The Radial flag wins over the legacy AxisMode.
		/// </summary>
		static PlotConfig ConvertConfig(LegacyPlotConfig source)
		{
			var config = new PlotConfig();
			if (source != null)
			{
				config.AxisMode = source.Radial ? AxisMode.Radial : EnumConverter.ConvertAxisMode(source.AxisMode);
				config.Bar = BarConverter.Convert(source.Bar);
				config.BarLines = source.BarLines;
				// Only the border part of the legacy bar line style is carried over into the
				// config's line.
				ApplyLineStyle(source.BarLineStyle.Border, config.BarLineStyle);
				config.ClippingMode = EnumConverter.ConvertClippingMode(source.ClippingMode);
				config.InnerRadius = source.InnerRadius;
				config.LineAspect = EnumConverter.ConvertLineAspect(source.LineAspect);
				config.Offset = source.Offset;
				config.OverlappingLabels = EnumConverter.ConvertOverlappingLabels(source.Text.OverlappingLabels);
				config.ShowNulls = EnumConverter.ConvertShowNulls(source.ShowNulls);
				config.StartAngle = source.StartAngle;
				config.SwapAxes = source.SwapAxes;
				config.Sweep = source.Sweep;
			}
			config.CustomLabels.AddRange(CollectionConverter.Convert(source.CustomLabels, ConvertCustomLabel));
			config.Overlays.AddRange(CollectionConverter.Convert(source.Overlays, ConvertOverlay));
			config.Pointers.AddRange(CollectionConverter.Convert(source.Pointers, ConvertPointer));
			// Unnamed overlays get "Overlay" plus their 1-based position. The counter advances for
			// named overlays too. With three overlays where only the second is named, the others
			// become Overlay1 and Overlay3.
			var overlayNumber = 1;
			foreach (var overlay in config.Overlays)
			{
				if (string.IsNullOrEmpty(overlay.Name))
				{
					overlay.Name = "Overlay" + overlayNumber.ToString();
				}
				overlayNumber++;
			}
			return config;
		}
		/// <summary>
		/// Copies only border parts that are neither empty nor inherited, so the line keeps its
		/// existing style, color and width otherwise. If assigning the style throws, the line falls
		/// back to "Solid".
		/// </summary>
		static void ApplyLineStyle(Border border, Line line)
		{
			if (!border.Style.IsEmptyString && !border.Style.IsInheritedValue())
			{
				try
				{
					line.Style = border.Style;
				}
				catch
				{
					line.Style = "Solid";
				}
			}
			if (!border.Color.IsEmptyString)
			{
				if (!border.Color.IsInheritedValue())
				{
					line.Color = border.Color;
				}
			}
			if (!border.Width.IsEmptyString && !border.Width.IsInheritedValue())
			{
				line.Width = border.Width;
			}
		}
		/// <summary>
		/// Maps a legacy custom label field by field, and returns null for a null label.
		/// </summary>
		static CustomLabel ConvertCustomLabel(LegacyCustomLabel label)
		{
			if (label != null)
			{
				return new CustomLabel { OffsetX = label.OffsetX, OffsetY = label.OffsetY, Style = label.Style, Text = label.Text };
			}
			return null;
		}
		/// <summary>
		/// The enum mappings are two-way. A Primary axis becomes X and any other becomes Y. A List
		/// detail level stays List and anything else becomes Item. Axis display stays Axis and
		/// anything else becomes Plot.
		/// </summary>
		static Overlay ConvertOverlay(LegacyOverlay source)
        {
			if (source != null)
			{
				var overlay = new Overlay { AggregateType = EnumConverter.ConvertReferenceLineAggregateType(source.AggregateType) };
				overlay.Axis = source.Axis == ReferenceLineAxis.Primary ? AxisType.X : AxisType.Y;
				overlay.BackwardForecastPeriod = source.BackwardForecastPeriod;
				overlay.DetailLevel = source.DetailLevel == ReferenceLineDetailLevel.List ? DetailLevel.List : DetailLevel.Item;
				overlay.Display = source.Display == ReferenceLineDisplay.Axis ? DisplayType.Axis : DisplayType.Plot;
				overlay.End = source.End;
				overlay.Field = source.Field;
				overlay.ForwardForecastPeriod = source.ForwardForecastPeriod;
				overlay.Intercept = source.Intercept;
				overlay.LegendLabel = source.LegendLabel;
				overlay.Name = source.Name;
				overlay.Order = source.Order;
				overlay.Period = source.Period;
				overlay.Start = source.Start;
				overlay.Style = source.Style;
				overlay.Type = EnumConverter.ConvertOverlayType(source.Type);
				// A string value is taken as an expression, and a double is stored as its ToString
				// text. Values of any other type leave overlay.Value unset.
				if (source.Value is string)
				{
					overlay.Value = (ExpressionInfo)(string)source.Value;
				}
				if (source.Value is double)
				{
					double expressionValue = (double)source.Value;
					overlay.Value = expressionValue.ToString();
				}
				return overlay;
			}
			return null;
		}
		/// <summary>
		/// Maps a legacy pointer field by field, and returns null for a null pointer.
		/// </summary>
		static Pointer ConvertPointer(LegacyPointer pointer)
        {
			if (pointer != null)
			{
				return new Pointer { End = pointer.End, NeedlePinWidth = pointer.NeedlePinWidth, NeedleWidth = pointer.NeedleWidth, Style = pointer.Style };
			}
			return null;
		}
		/// <summary>
		/// Builds one DataSeries per values encoding. List fields contribute at most two values.
		/// Dictionary fields contribute range bands (lower and upper) or stock-style values (high,
		/// low, open, close).
		/// </summary>
		static DataSeriesCollection ConvertDataSeries(System.Collections.ObjectModel.Collection<LegacyEncodings.LegacyValuesEncoding> values, LegacyChartPlot plot)
        {
			var dataSeries = new DataSeriesCollection();
			if (values != null && values.Count > 0)
            {
				var isScatter = EnumConverter.ConvertPlotType(plot.Type, plot.PlotChartType).isScatter();
				var isLine = EnumConverter.ConvertPlotType(plot.Type, plot.PlotChartType).isLine();
				// Creates a series that starts from the plot config's style and symbol settings
				// and adds it to the collection right away. That is why dataSeries.Count already
				// includes the new series when it is read later. Styles are cloned so each series
				// holds its own style object. Inherited border and background colors are cleared
				// to empty.
				Func<DataSeriesCollection, DataSeries> getDataSeries = xx =>
				{
					var series = new DataSeries();
					series.Style = plot.Config.Style.Clone();
					series.Opacity = plot.Config.Opacity;
					series.Marker.Style = plot.Config.SymbolStyle.Clone();
					series.Marker.Opacity = plot.Config.SymbolOpacity;
					series.Marker.BorderOpacity = plot.Config.SymbolOpacity;
					series.Marker.Size = plot.Config.SymbolSize;
					series.Marker.Shape = (MarkerShape)plot.Config.SymbolShape;
					// Markers are always visible for scatter and bubble types, and otherwise only
					// when the config enables symbols.
					series.Marker.Visible = isScatter || plot.Config.Symbols;
					xx.Add(series);
					if (series.Style.BorderColor.Default.IsInheritedValue())
						series.Style.BorderColor.Default = ExpressionInfo.EmptyString;
					if (series.Style.BackgroundColor.IsInheritedValue())
						series.Style.BackgroundColor = ExpressionInfo.EmptyString;
					return series;
				};
				// Generated captions get a numeric suffix when earlier values in any series
				// already have captions starting with the same name. With captions "Sales" and
				// "Sales1" present, a third "Sales" becomes "Sales2". Because the check uses
				// StartsWith, a caption such as "SalesTotal" is counted as well.
				Func<ExpressionInfo, string> getDisplayName = expression =>
				{
					var displayName = expression.GetDisplayName();
					var sameNamed = dataSeries.SelectMany(s => s.Values.Where(x => x.Caption.ToString().StartsWith(displayName)));
					return sameNamed.Any() ? string.Format("{0}{1}", displayName, sameNamed.Count()) : displayName;
				};

				// An explicit item caption wins over the generated display name. The value is the
				// item expression wrapped by the requested aggregate, with defaultAggregate passed
				// along as the fallback.
				var createDataValue = (DataSeries yy, LegacyFieldItem v, ea aggregate, ea defaultAggregate = ea.Sum) => yy.Values.Add(new DataValue {
					Caption = string.IsNullOrEmpty(v.Caption) ? getDisplayName(v.Value) : v.Caption,
					Value = AggregateConverter.Convert(v.Value, aggregate, defaultAggregate, null)
				});

				foreach (var v in values)
				{
					var newSeries = getDataSeries(dataSeries);
					if (v.Field is LegacyListField)
					{
						var valueField = v.Field as LegacyListField;
						foreach (var w in valueField.Items.Take(2))
                        {
							// An empty item adds a placeholder value "Series" plus the series
							// count. For the first series this yields "Series1", because the
							// series was added to the collection before this point.
							if(w.Value.IsNullOrEmpty())
                            {
								newSeries.Values.Add(new DataValue{ Value = string.Format("Series{0}", dataSeries.Count)});
								continue;
                            }
							// Scatter and line plots without category items and with several
							// values get None as the default aggregate, so no Sum is applied to
							// them by default.
							if ((isScatter || isLine) && plot.Encodings.Category.Field.Items?.Count == 0 && valueField.Items.Count > 1)
							{
								createDataValue(newSeries, w, v.Aggregate, ea.None);
							}
							else if(plot.PlotChartType == p.Pie || plot.PlotChartType == p.Pyramid || plot.PlotChartType == p.Funnel)
							{
								// Pie, pyramid and funnel need a single number per slice, so a
								// List aggregate is replaced by Sum.
								if (v.Aggregate == ea.List)
									createDataValue(newSeries, w, ea.Sum, ea.Sum);
								else
									createDataValue(newSeries, w, v.Aggregate, ea.Sum);
							}
							else
								createDataValue(newSeries, w, v.Aggregate, ea.Sum);

							// The series is named after its latest value, using the caption's
							// display name or, without a caption, the value's display name.
							newSeries.Name = newSeries.Values.Last().Caption.IsEmptyString ? newSeries.Values.Last().Value.GetDisplayName() : newSeries.Values.Last().Caption.GetDisplayName();

							// With categories present, scatter and line plots keep only the first
							// list item.
							if (plot.Encodings.Category.Field.Items?.Count > 0 && (isScatter || isLine))
								break;
						}
					}
					else if(v.Field is LegacyDictionaryField)
                    {
						var bandsField = v.Field as LegacyDictionaryField;

						// A two-item dictionary is treated as a lower and upper band. The series
						// is named after the upper value.
						if(bandsField.Items.Count == 2)
                        {
							if (bandsField.Items.ContainsKey("lower"))
							{
								createDataValue(newSeries, bandsField.Items["lower"], ea.None, ea.Min);
							}

							if (bandsField.Items.ContainsKey("upper"))
							{
								createDataValue(newSeries, bandsField.Items["upper"], ea.None, ea.Max);
								newSeries.Name = (newSeries.Values.Last().Caption.IsEmptyString ? newSeries.Values.Last().Value.GetDisplayName() : newSeries.Values.Last().Caption.GetDisplayName());
							}
						}
						else
                        {
							// Otherwise high, low, open and close are added in that order, each
							// with a default aggregate (Max, Min, List, Last) and an emptied
							// caption. The series name comes from the high value.
							if (bandsField.Items.ContainsKey("high"))
							{
								createDataValue(newSeries, bandsField.Items["high"], ea.None, ea.Max);
								newSeries.Name = (newSeries.Values.Last().Caption.IsEmptyString ? newSeries.Values.Last().Value.GetDisplayName() : newSeries.Values.Last().Caption.GetDisplayName());
								newSeries.Values.Last().Caption = string.Empty;
							}
							if (bandsField.Items.ContainsKey("low"))
							{
								createDataValue(newSeries, bandsField.Items["low"], ea.None, ea.Min);
								newSeries.Values.Last().Caption = string.Empty;
							}
							if (bandsField.Items.ContainsKey("open"))
							{ 
								createDataValue(newSeries, bandsField.Items["open"], ea.None, ea.List);
								newSeries.Values.Last().Caption = string.Empty;
							}
							else if(plot.PlotChartType == p.HighLowOpenClose)
							{
								if (bandsField.Items.ContainsKey("close"))
									newSeries.Values.Add(new DataValue());
							}
							if (bandsField.Items.ContainsKey("close"))
							{
								createDataValue(newSeries, bandsField.Items["close"], ea.None, ea.Last);
								newSeries.Values.Last().Caption = string.Empty;
							}
						}
                    }
				}
			}
			return dataSeries;
        }
		/// <summary>
		/// True for the line plot types handled here: Line and RadarLine.
		/// </summary>
		static bool isLine(this PlotType type)
        {
			return type == PlotType.Line || type == PlotType.RadarLine;
		}
		/// <summary>
		/// True for the point-based plot types: Scatter, Bubble, RadarBubble and RadarScatter.
		/// </summary>
		static bool isScatter(this PlotType type)
        {
			return type == PlotType.Scatter || type == PlotType.Bubble || type == PlotType.RadarBubble || type == PlotType.RadarScatter;
        }
		/// <summary>
		/// Creates one category grouping per category field item, each grouped by that item's
		/// expression.
		/// </summary>
		static CategoryGroupingCollection ConvertCategoryGroupings(LegacyEncodings.LegacyCategoryEncoding category, LegacyChartPlot plot)
        {
			var groupings = new CategoryGroupingCollection();
			if (category != null)
            {
				foreach (var v in category.Field.Items)
				{
					var newGrouping = new CategoryGrouping();
					newGrouping.Grouping.GroupExpressions.Add(v.Value);

					// Naming uses the item caption first. Failing that, an empty expression gives
					// "<plot>_CategoryGroup<n>", where n is the total number of category items.
					// Any other expression gives "<plot>_<field>_Group", with the plot name passed
					// through GetValidName.
					newGrouping.Grouping.Name = string.IsNullOrEmpty(v.Caption) ? (newGrouping.Grouping.GroupExpressions[0].IsNullOrEmpty() ? 
						string.Format("{0}_CategoryGroup{1}", NameHelper.GetValidName(plot.Name), category.Field.Items.Count) : string.Format("{0}_{1}_Group", NameHelper.GetValidName(plot.Name), newGrouping.Grouping.GroupExpressions[0].GetFieldName()))
						: v.Caption;

					// Descending maps to Desc and any other non-None sort maps to Asc. Without a
					// sorting field the grouping sorts by its own group expression. With one, it
					// sorts by that field under the category's sorting aggregate.
					if(category.Sort != SortType.None)
					{
						newGrouping.Sorting.Add(new SortBy
						{
							Direction = category.Sort == SortType.Descending ? SortByDirection.Desc : SortByDirection.Asc,
							SortExpression = category.SortingField.IsNullOrEmpty() ? newGrouping.Grouping.GroupExpressions[0] : AggregateConverter.Convert(category.SortingField, category.SortingAggregate, ea.None, null)
						});
					}
					groupings.Add(newGrouping);
				}
			}
			return groupings;
        }
		/// <summary>
		/// Two expressions count as equal only when both are non-empty and their expression texts
		/// match exactly, so two empty encodings are never treated as equal.
		/// </summary>
		static bool ExpressionsEqual(ExpressionInfo first, ExpressionInfo second)
        {
			if (!first.IsNullOrEmpty() && !second.IsNullOrEmpty())
				return first.Expression == second.Expression;
			return false;
        }
		/// <summary>
		/// Returns the encoding's action together with its first field item, wrapped in the
		/// encoding's aggregate, with defaultAggregate as the fallback.
		/// </summary>
		static Tuple<Action, ExpressionInfo> ConvertValueEncoding(LegacyEncodings.LegacyValueEncoding encoding, ea defaultAggregate = ea.None)
        {
			var fieldExpression = encoding?.Field?.Items.FirstOrDefault()?.Value;
			return new Tuple<Action, ExpressionInfo>(encoding.Action, AggregateConverter.Convert(fieldExpression, encoding.Aggregate, defaultAggregate, null));
		}
		/// <summary>
		/// Only the first details encoding and its first field item are used, so the result has
		/// either no grouping or exactly one.
		/// </summary>
		static SeriesGroupingCollection ConvertSeriesGroupings(System.Collections.ObjectModel.Collection<LegacyEncodings.LegacySeriesEncoding> details, LegacyChartPlot plot)
        {
			var seriesGroupings = new SeriesGroupingCollection();
			if (details != null)
			{
				if (details.Count > 0)
                {
					var detailsField = details.First();
					var fieldItem = detailsField.Field.Items.FirstOrDefault();
					if(fieldItem != null)
					{
						var grouping = new SeriesGrouping();
						grouping.Grouping.GroupExpressions.Add(fieldItem.Value);

						// Uses the same naming rule as category groupings, except that an empty
						// expression always gives the suffix "_SeriesGroup0".
						grouping.Grouping.Name = string.IsNullOrEmpty(fieldItem.Caption) ? (grouping.Grouping.GroupExpressions[0].IsNullOrEmpty() ? 
							string.Format("{0}_SeriesGroup0", NameHelper.GetValidName(plot.Name)) : string.Format("{0}_{1}_Group", NameHelper.GetValidName(plot.Name), grouping.Grouping.GroupExpressions[0].GetFieldName()))
							: fieldItem.Caption;

						if (detailsField.Sort != SortType.None)
						{
							grouping.Sorting.Add(new SortBy
							{
								Direction = detailsField.Sort == SortType.Descending ? SortByDirection.Desc : SortByDirection.Asc,
								SortExpression = detailsField.SortingField.IsNullOrEmpty() ? grouping.Grouping.GroupExpressions[0] : AggregateConverter.Convert(detailsField.SortingField, detailsField.SortingAggregate, ea.None, null)
							});
						}
						// Excluding nulls adds a NotEqual filter on the grouping expression
						// against the filter value "null".
						if (detailsField.ExcludeNulls)
						{
							var filter = new Filter { 
								FilterExpression = fieldItem.Value, 
								Operator = FilterOperator.NotEqual
							};
							filter.FilterValues.Add("null");
							grouping.Grouping.Filters.Add(filter);
						}
						seriesGroupings.Add(grouping);
					}
				}
			}
			return seriesGroupings;
		}
		/// <summary>
		/// Copies the legacy action once into a new Action and assigns that same object to every
		/// series. Editing it through one series therefore shows in all of them. Nothing is set
		/// when there are no series or no legacy action.
		/// </summary>
		static void ApplyAction(LegacyChartPlot source, Definition.Plot plot)
        {
			if (plot.DataSeries.Count == 0 || source.Config.Action == null)
				return;
			var action = new Action();

			if(source.Config.Action.ApplyParameters != null)
            {
				action.ApplyParameters = new ApplyParametersAction();
				foreach (var parameter in source.Config.Action.ApplyParameters.Parameters)
				{
					action.ApplyParameters.Parameters.Add(new ApplyParameter { Name = parameter.Name, Type = parameter.Type, Value = parameter.Value });
				}
			}
			action.BookmarkLink = source.Config.Action.BookmarkLink;
			action.Drillthrough.ReportName = source.Config.Action.Drillthrough.ReportName;
			foreach (var parameter in source.Config.Action.Drillthrough.Parameters)
            {
				action.Drillthrough.Parameters.Add(new GrapeCity.ActiveReports.PageReportModel.Parameter { Name = parameter.Name, Omit = parameter.Omit, Value = parameter.Value });
			}
			action.Hyperlink = source.Config.Action.Hyperlink;

			foreach(var series in plot.DataSeries)
            {
				series.Action = action;
            }
		}
		/// <summary>
		/// A non-empty trimmed template is converted through TemplateConverter, which may also
		/// return a number format. Without a template, the label-targeted text encodings are joined
		/// instead. Every series then receives the connecting line, position, offset and style
		/// settings from the legacy text config.
		/// </summary>
		static void ApplyLabels(LegacyChartPlot source, Definition.Plot plot)
        {
			if (plot.DataSeries.Count == 0)
				return;
			var template = source.Config.Text.Template.Trim();
			var format = string.Empty;
			string encodingTemplate;
			if (!string.IsNullOrEmpty(template))
			{
				encodingTemplate = TemplateConverter.ConvertEncodingTemplates(template, source, plot, out format);
			}
			else
			{
				encodingTemplate = JoinTextEncodings(source.Encodings.Texts, TextEncodingTarget.Label);
			}
			foreach (var v in plot.DataSeries)
			{
				var fieldValueTemplate = TemplateConverter.ConvertFieldValueTemplates(encodingTemplate, v, plot);
				var l = v.Label;
				ApplyLineStyle(source.Config.Text.ConnectingLine.Border, l.ConnectingLineStyle);
				l.LinePosition = source.Config.Text.LinePosition == TextLinePosition.Inside ? LinePosition.Inside : LinePosition.Outside;
				l.Offset = source.Config.Text.Offset;
				l.Style = source.Config.Text.Style;
				l.TextPosition = EnumConverter.ConvertTextPosition(source.Config.Text.TextPosition);
				if (!string.IsNullOrEmpty(fieldValueTemplate))
				{
					// If conversion changed the text, it is made into an expression with a leading
					// "=". An unchanged result is used as the literal template.
					l.Value = fieldValueTemplate != template ? ExpressionInfo.FromString("=" + fieldValueTemplate) : template;
				}
				if (!string.IsNullOrEmpty(format))
				{
					l.Style.Format = ExpressionInfo.FromString(format);
				}
			}
		}
		/// <summary>
		/// Uses the same flow as labels but reads the tooltip template and tooltip-targeted text
		/// encodings. It sets only the tooltip value and format.
		/// </summary>
		static void ApplyToolTips(LegacyChartPlot source, Definition.Plot plot)
        {
			if (plot.DataSeries.Count == 0)
				return;
			var template = source.Config.Tooltip.Template.Trim();
			string encodingTemplate;
			var format = string.Empty;
			if (!string.IsNullOrEmpty(template))
			{
				encodingTemplate = TemplateConverter.ConvertEncodingTemplates(template, source, plot, out format);
			}
			else
			{
				encodingTemplate = JoinTextEncodings(source.Encodings.Texts, TextEncodingTarget.ToolTip);
			}
			foreach (var v in plot.DataSeries)
			{
				var fieldValueTemplate = TemplateConverter.ConvertFieldValueTemplates(encodingTemplate, v, plot);
				if (!string.IsNullOrEmpty(fieldValueTemplate))
				{
					v.ToolTip.Value = fieldValueTemplate != template ? ExpressionInfo.FromString("=" + fieldValueTemplate) : template;
				}
				if (!string.IsNullOrEmpty(format))
				{
					v.ToolTip.Format = ExpressionInfo.FromString(format);
				}
			}
		}
		/// <summary>
		/// Joins the aggregated expressions of every text encoding with the given target. The
		/// separator places a quoted semicolon between them, so expressions X and Y give X &amp;
		/// ";" &amp; Y. Null expressions contribute an empty string, and an empty string is
		/// returned when no encoding matches.
		/// </summary>
		static string JoinTextEncodings(System.Collections.ObjectModel.Collection<LegacyEncodings.LegacyTextEncoding> texts, TextEncodingTarget target)
        {
			if (texts != null)
			{
				if (texts.Count(v => v.Target == target) > 0)
				{
					return string.Join(" & \";\" & ", texts.Where(y => y.Target == target).Select(z => AggregateConverter.Convert(z.Field.Items.FirstOrDefault()?.Value, z.Aggregate, ea.None, null).Expression ?? ""));
				}
			}
			return string.Empty;
		}
	}
}
