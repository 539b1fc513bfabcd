/*
 * Base class for chart legends built from a legend descriptor of type T. The constructor stores
 * the descriptor, starts the label list with the descriptor's single label, derives a numeric kind
 * from its legend type and marks the legend available. Init first looks for an initializer that a
 * plugin supplies for this legend and otherwise falls back to the subclass's CreateInitializer.
 * The other members read the descriptor's plot definition for the adopter, the options and the
 * plot views that belong to it.
 */
using GrapeCity.DataVisualization.Chart;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal abstract class LegendBase<T> : ILegendDefinitionHost, ILegend, IInterfaceQuery where T : ILegendDescriptor
	{
		#region Fields (3) 

		private bool available;

		private int kind;

		private ILegendDescriptor linkedDefinition;

		#endregion Fields 

		#region Constructors (1) 

		public LegendBase(T definition)
		{
			this.definition = definition;
			_labels = new List<string>() { definition._label };
			kind = (int)LegendTypeChecker._typeToKind(definition._legendType);
			available = true;
		}

		#endregion Constructors 

		#region Properties (2) 

		public ILegendDescriptor _definition1111
		{
			get
			{
				return linkedDefinition;
			}
		}

		public List<string> _labels { get; private set; }

		#endregion Properties 

		#region Methods (13) 

		// Virtual Methods (3) 

		protected virtual ILegendInitializer CreateInitializer()
		{
			return null;
		}

		public virtual void _refresh(IPlotView2 args)
		{ }

		public virtual IInterfaceQuery queryInterface(string name)
		{
			return null;
		}

		// Public Methods (10) 

		public ILegendAdopter _getLegendAdopter()
		{
			return _getDefinition()._getPlotDefinition()._legendAdopter;
		}

		public LegendOption3 _getOption()
		{
			return _getDefinition()._getLegendOption();
		}

		public ILegendDescriptor _getDefinition()
		{
			return definition;
		}

		public void Init(IPlotView2 args)
		{
			var opt = args._getDefinition()._plotAreaOption;
			ILegendInitializer adopter;
			// The lookup uses the plugin configs and plugin collection from the plot area's
			// definition.
			if ((adopter = LegendInitializerBuilders._buildInLegnedInitializerBuilders()._findLegendInitializer(this, opt.plugins, args._getDefinition()._pluginCollection)) != null)
				adopter.Init(args);
			else
			{
				// The base CreateInitializer returns null, and Init calls the result without
				// checking it. A subclass that can reach this branch must therefore return a real
				// initializer.
				adopter = CreateInitializer();
				adopter.Init(args);
			}
		}

		public LegendVisualType _visualType()
		{
			return definition._legendVisualType;
		}

		public List<IPlotViewBase> _findRelatedPlotViews(IPlotView2 args)
		{
			// Keeps only the plot views whose definition is the same object, compared by
			// reference, as the plot definition of this legend's descriptor.
			return ArrayExtensions.filter<IPlotViewBase>(args._getPlotViews(), plotView => plotView._getDefinition() == _getDefinition()._getPlotDefinition());
		}

		public void _applyKind(int kind)
		{
			// Bits are only OR-ed in and are never cleared here. For example, a kind of 1 followed
			// by _applyKind(4) gives 5.
			this.kind |= kind;
		}

		public int Kind()
		{
			return kind;
		}

		public bool _getAvailable()
		{
			return available;
		}

		public void _setAvailable(bool v)
		{
			available = v;
		}

		#endregion Methods 

		#region Fields (1) 

		protected readonly T definition;

		#endregion Fields 
	}
}
