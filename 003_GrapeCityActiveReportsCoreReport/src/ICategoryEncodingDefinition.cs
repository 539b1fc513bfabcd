/*
 * Declares three encoding contracts. A category encoding definition carries an optional date mode.
 * A source yields the cartesian category encoding and lists of detail and value encodings. A
 * writable variant lets the category, detail and value encodings all be replaced.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal interface ICategoryEncodingDefinition : IMultiFieldCategoryEncoding, ICategoryEncoding, EncodingDefinition, IPlotDefinitionHost, IEncodingLabelSource
	{
		DateMode? _dateMode { get; }
	}
	internal interface IEncodingsDefinitionSource : IEncodingsDefinition2
	{
		ICategoryEncodingDefinition _getCartesianCategoryEncodingDefinition();

		System.Collections.Generic.List<IDetailEncoding> _detailEncodingDefinitions { get; }

		System.Collections.Generic.List<IValueEncoding> _valueEncodingDefinitions { get; }
	}
	internal interface IEncodingsDefinition : IEncodingsDefinitionWritable
	{
		ICategoryEncodingDefinition _categoryEncodingDefinition { set; get; }

		System.Collections.Generic.List<IDetailEncoding> _detailEncodingDefinitions { set; get; }

		System.Collections.Generic.List<IValueEncoding> _valueEncodingDefinitions { set; get; }
	}
}
