/*
 * Abstract base for a plot that keeps its source data, its plot definition and, through SliceView,
 * the slice taken from that data. Subclasses supply the points and may override _initialize. The
 * protected collectors walk the definition's encodings and turn each bound field into an
 * AggregateDefinition. Each definition's name joins the aggregate's string form, a separator text
 * and the field name.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Normal Plot
	/// </summary>
	internal abstract class ChartSeriesBase : SliceView, IPlotData, IDataItemsHost, IInterfaceQuery
	{
		/* private fields */
		private readonly IPlotDefinition2 plotDefinition;

		/* protected fields */
		protected readonly IDataSource sourceData;

		/// <summary>
		/// The base gets data._slice() once at construction, while sourceData keeps the whole
		/// source for subclasses.
		/// </summary>
		public ChartSeriesBase(IDataSource data, IPlotDefinition2 definition) : base(data._slice())
		{
			sourceData = data;
			plotDefinition = definition;
		}

		/* public methods */
		public abstract List<IDataPoint> _points();

		public IPlotDefinition2 _definition() => plotDefinition;

		/// <summary>
		/// Empty hook; subclasses override it when they need setup beyond the constructor.
		/// </summary>
		public virtual void _initialize()
		{
		}

		/* protected methods */
		protected List<AggregateDefinition> CollectFieldDefinitions()
		{
			List<AggregateDefinition> launchArgs = new List<AggregateDefinition>();

			IEncodingsDefinition2 encodings = _definition()._getEncodingsDefinition();
			// Only these five legend encodings are scanned, in this order, so color fields come
			// first and lightness fields last; text and tooltip encodings have their own
			// collectors below.
			foreach (ILegendDefinition encoding in new List<ILegendDefinition>() { encodings._getColorEncodingDefinition(), encodings._getShapeEncodingDefinition(), encodings._getSizeEncodingDefinition(), encodings._getBackgroundColorEncodingDefinition(), encodings._getLightnessEncodingDefinition() })
			{
				// A legend bound to several fields yields one definition per field, all sharing
				// the legend's single aggregate.
				if (encoding is IDataFieldsLegend)
				{
					IDataFieldsLegend valueEncoding = encoding as IDataFieldsLegend;
					GrapeCity.DataVisualization.Options.Aggregate aggregate = valueEncoding._getAggregate();
					foreach (IDataFieldDefinition fieldDefinition in valueEncoding._getDataFieldDefinitions())
					{
						// For an aggregate whose string form is S on field Price, the name is S,
						// then the separator text, then Price.
						string name = (ValueConverter.AggregateToString(aggregate) + TextResources.DecodeText("", 57358) + fieldDefinition._dataField.Name);
						ArrayExtensions.Push(launchArgs, new AggregateDefinition[] { new AggregateDefinition(fieldDefinition, aggregate, name) });
					}
				}
				else if (encoding is DataFieldBinding)
				{
					// A single-field binding adds exactly one definition with its own aggregate;
					// encodings matching neither type add nothing.
					DataFieldBinding valueEncoding = encoding as DataFieldBinding;
					GrapeCity.DataVisualization.Options.Aggregate aggregate = valueEncoding._aggregate;
					IDataFieldDefinition fieldDefinition = valueEncoding._getFieldDefinition();
					string name = (ValueConverter.AggregateToString(aggregate) + TextResources.DecodeText("", 57358) + fieldDefinition._dataField.Name);
					ArrayExtensions.Push(launchArgs, new AggregateDefinition[] { new AggregateDefinition(fieldDefinition, aggregate, name) });
				}
			}

			// Entries are not merged, so the same field and aggregate on two encodings give two
			// entries with equal names.
			return launchArgs;
		}

		protected List<AggregateDefinition> CollectTextFields()
		{
			List<AggregateDefinition> launchArgs = new List<AggregateDefinition>();
			// One definition per text encoding, in list order; no text encodings gives an empty
			// list.
			foreach (IAggregatedFieldEncoding encodingDefinition in _definition()._getEncodingsDefinition()._textEncodingDefinitions)
			{
				var aggregate = encodingDefinition._aggregate;
				IDataFieldDefinition fieldDefinition = encodingDefinition._getFieldDefinition();
				// Names here use their own separator text, built independently of
				// CollectFieldDefinitions.
				string name = (ValueConverter.AggregateToString(aggregate) + TextResources.DecodeText("", 60191) + fieldDefinition._dataField.Name);
				ArrayExtensions.Push(launchArgs, new AggregateDefinition[] { new AggregateDefinition(fieldDefinition, aggregate, name) });
			}
			return launchArgs;
		}

		protected List<AggregateDefinition> CollectTooltipFields()
		{
			List<AggregateDefinition> launchArgs = new List<AggregateDefinition>();
			// One definition per tooltip encoding, in list order; none gives an empty list.
			foreach (IAggregatedFieldEncoding encodingDefinition in _definition()._getEncodingsDefinition()._tooltipEncodingDefinitions)
			{
				var aggregate = encodingDefinition._aggregate;
				IDataFieldDefinition fieldDefinition = encodingDefinition._getFieldDefinition();
				// Names here use their own separator text, built independently of the other
				// collectors.
				string name = (ValueConverter.AggregateToString(aggregate) + TextResources.DecodeText("", 59876) + fieldDefinition._dataField.Name);
				ArrayExtensions.Push(launchArgs, new AggregateDefinition[] { new AggregateDefinition(fieldDefinition, aggregate, name) });
			}
			return launchArgs;
		}

		/// <summary>
		/// The plot answers no interface queries.
		/// </summary>
		public IInterfaceQuery queryInterface(string type) => null;
	}
}
