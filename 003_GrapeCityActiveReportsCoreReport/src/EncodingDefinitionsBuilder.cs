/*
 * Turns an encodings option into an EncodingDefinitions2. These overrides supply a mutable
 * EncodingsHolder, fill it in AssignEncodings and convert it in CreateDefinition. After the base
 * has filled its encodings, this class adds details, values and the category, using a pluggable
 * category builder and detail builder that have shared defaults. At most one value field becomes
 * an encoding. It is tried first as a plain value encoding and then as an aggregate encoding. No
 * background color legend is built, and the color legend falls back to a category encoding when
 * the base returns none.
 */
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class EncodingDefinitionsBuilder : EncodingSetBuilder<IEncodingCollection, IMutableEncodingCollection>
	{
		protected readonly IDetailEncodingsBuilder detailBuilder;

		protected readonly ICategoryEncodingBuilder<ICategoryEncoding2> categoryBuilder;

		/// <summary>
		/// Either argument may be null. A null category builder falls back to the shared
		/// CategoryEncodingDefinitionBuilder2 instance, and a null detail builder falls back to a
		/// composite that wraps only the shared DetailEncodingBuilder.
		/// </summary>
		public EncodingDefinitionsBuilder(ICategoryEncodingBuilder<ICategoryEncoding2> a = null, IDetailEncodingsBuilder b = null)
		{
			this.categoryBuilder = a ?? CategoryEncodingDefinitionBuilder2._categoryEncodingDefinitionBuilder;
			this.detailBuilder = (b ?? new CompositeDetailEncodingBuilder(new List<IDetailEncodingBuilder>
			{
				(IDetailEncodingBuilder)DetailEncodingBuilder._detailEncodingDefinitionBuilder
			}, ChartDataLoader.GetIntValue(0) != 0));
		}

		protected override void AssignEncodings(IPlotDefinition2 communicationFormat, IEncodingsOption axisChartDefinition, IMutableEncodingCollection outline)
		{
			// The base call runs first, so the detail, value and category assignments below
			// overwrite anything it may have put in those slots.
			base.AssignEncodings(communicationFormat, axisChartDefinition, outline);
			outline._detailEncodingDefinitions = this.detailBuilder._buildDetailEncodingDefinitions(communicationFormat, axisChartDefinition.details);
			outline._valueEncodingDefinitions = this.BuildValueEncodings(communicationFormat, axisChartDefinition.values, outline);
			// The category is assigned last, from the option's category sort settings.
			outline._categoryEncodingDefinition = this.categoryBuilder._buildCategoryEncodingDefinition(communicationFormat, axisChartDefinition.category);
		}

		protected override IMutableEncodingCollection CreateEncodings()
		{
			return new EncodingsHolder();
		}

		protected override IEncodingCollection CreateDefinition(IMutableEncodingCollection a)
		{
			return new EncodingDefinitions2(a._categoryEncodingDefinition, a._detailEncodingDefinitions, a._valueEncodingDefinitions, a._colorEncodingDefinition, a._shapeEncodingDefinition, a._sizeEncodingDefinition, a._backgroundColorEncodingDefinition, a._lightnessEncodingDefinition, a._textEncodingDefinitions, a._tooltipEncodingDefinitions);
		}

		/// <summary>
		/// Returns at most one encoding. The element at the loader-supplied index is used only when
		/// the count exceeds that index, and an empty list comes back when nothing can be built.
		/// </summary>
		protected List<IValueEncoding> BuildValueEncodings(IPlotDefinition2 communicationFormat, List<IFieldAggregate> activeReportValues, IMutableEncodingCollection outline)
		{
			List<IValueEncoding> list = new List<IValueEncoding>();
			if (activeReportValues.Count > ChartDataLoader.GetIntValue(0))
			{
				IValueEncoding valueEncodingDefinition = this.BuildValueEncoding(communicationFormat, ArrayExtensions.Get<IFieldAggregate>(activeReportValues, ChartDataLoader.GetIntValue(0)), outline);
				if (valueEncodingDefinition != null)
				{
					list.Add(valueEncodingDefinition);
				}
			}
			return list;
		}

		/// <summary>
		/// Tries the shared value encoding builder first. If that yields null, it retries with an
		/// aggregate builder given the loader-supplied aggregate, and it returns null when both
		/// fail or when the input is null.
		/// </summary>
		protected IValueEncoding BuildValueEncoding(IPlotDefinition2 communicationFormat, IFieldAggregate activeReportValue, IMutableEncodingCollection outline)
		{
			if (activeReportValue == null)
			{
				return null;
			}
			IValueEncoding valueEncodingDefinition = ValueEncodingDefinitionBuilder._valueEncodingDefinitionBuilder._buildValueEncodingDefinition(communicationFormat, activeReportValue);
			if (valueEncodingDefinition != null)
			{
				return valueEncodingDefinition;
			}
			valueEncodingDefinition = new AggregateValueEncodingBuilder(new GrapeCity.DataVisualization.Options.Aggregate?((GrapeCity.DataVisualization.Options.Aggregate)ChartDataLoader.GetIntValue(1)))._buildValueEncodingDefinition(communicationFormat, activeReportValue);
			if (valueEncodingDefinition != null)
			{
				return valueEncodingDefinition;
			}
			return null;
		}

		protected override ILegendDefinition BuildBackgroundColorEncodingLegend(IPlotDefinition2 a, IAggregateSort b, IMutableEncodingCollection outline)
		{
			return null;
		}

		/// <summary>
		/// Never returns null: when the base gives no color legend, a CategoryEncoding over the
		/// plot definition is used instead.
		/// </summary>
		protected override ILegendDefinition BuildColorEncodingLegend(IPlotDefinition2 a, IGroupedItems b, IMutableEncodingCollection outline)
		{
			ILegendDefinition legendDefinition = base.BuildColorEncodingLegend(a, b, outline);
			if (legendDefinition == null)
			{
				return new CategoryEncoding(a);
			}
			return legendDefinition;
		}
	}
}
