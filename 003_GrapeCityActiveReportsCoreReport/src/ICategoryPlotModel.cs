using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Represent the cartesian plot model.
	/// </summary>
	/// <see cref="ICartesianPlotDefinition"/>
	internal interface ICategoryPlotModel : ICartesianPlotDataModel, IPlotData, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Get multiple category groups by hierarchical category dimensions.
		/// </summary>
		/// <see cref="IDimension"/>
		List<ICategoryModel> categoryModels { get; }

		/// <summary>
		/// Returns the hierarchical category dimensions.
		/// </summary>
		List<IDimension> _getHierarchicalDimensions();
	}
	/// <summary>
	/// A category node in a tree, keyed by an aggregate value.
	/// </summary>
	internal interface ICategoryModel : IKeyed<AggregateValue>, ITreeNode<ICategoryModel>, IDataItemsHost, IInterfaceQuery
	{
		/// <summary>
		/// Returns the keys of this category.
		/// </summary>
		List<AggregateValue> _getKeys();
		/// <summary>
		/// Returns the data field definitions of this category.
		/// </summary>
		List<IDataFieldDefinition> _definitions { get; }
		/// <summary>
		/// Aggregate values keyed by string.
		/// </summary>
		IValueStore<string, AggregateValue> _aggregateValues { get; }
	}
}
