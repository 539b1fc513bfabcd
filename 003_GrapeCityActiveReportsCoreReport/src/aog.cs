using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class DataLabelPlugin2 : IDataLabelDefinitionBuilder, IInterfaceQuery, IPlugin
	{
		private string nameValue;
		private string typeValue;
		private double priorityValue;

		/// <summary>
		/// Returns a definition only when options.scope equals the text decoded from resource
		/// 59633; any other scope, null included, gives null. The comparison is ordinal string
		/// equality, so case differences count as a mismatch.
		/// </summary>
		public IDataLabelDefinition _buildDataLabelDefinition(IPlotDefinition2 plotDefinition, DataLabelOptions2 options, IPluginConfig config)
		{
			// isMatch is 1 for a matching scope and 0 otherwise, and only the 0 case returns null.
			int isMatch;
			if (options.scope != TextResources.DecodeText("", 59633))
			{
				isMatch = 0;
			}
			else
			{
				isMatch = 1;
			}
			if (isMatch == 0)
			{
				return null;
			}
			return new DataLabelDefinition(plotDefinition, options);
		}

		/// <summary>
		/// Shared instance of the builder, created once when the class is first used.
		/// </summary>
		public static readonly DataLabelPlugin2 _defaultPlugin = new DataLabelPlugin2();
		public string Name
		{
			get
			{
				return nameValue;
			}

			private set
			{
				nameValue = value;
			}
		}

		public string Type
		{
			get
			{
				return typeValue;
			}

			private set
			{
				typeValue = value;
			}
		}

		public double priority
		{
			get
			{
				return priorityValue;
			}

			private set
			{
				priorityValue = value;
			}
		}

		/// <summary>
		/// Answers with this object when interfaceName equals either of two decoded names
		/// (resources 60604 and 61276) and with null for any other name, null included.
		/// </summary>
		public IInterfaceQuery queryInterface(string interfaceName)
		{
			// The ternary maps a match to 1, so the second name is checked only when the first one
			// failed.
			if ((!(interfaceName == TextResources.DecodeText("", 60604)) ? 0 : 1) == 0)
			{
				if (interfaceName != TextResources.DecodeText("", 61276))
				{
					return null;
				}
			}
			return this;
		}
	}

	internal class DataLabelDefinition : DataLabelViewBase<DataLabelOptions2>, IPlotConfigTextOwner, IDataLabelDefinition, IChartPluginHost, IAxisProvider, IPlotDefinitionHost
	{
		public DataLabelDefinition(IPlotDefinition2 plotDefinition, DataLabelOptions2 options) : base(plotDefinition, options)
		{
		}

		public DataLabelOptions2 _getPlotConfigTextOption()
		{
			return labelOption;
		}

		public override ICloneFactory<ILabelBase> _getDataLabelOptionCloneMarker()
		{
			return PlotConfigTextOptionCloner._plotConfigTextOptionCloneMarker;
		}

		/// <summary>
		/// Each call builds a new container view bound to this definition, which the view later
		/// reads back as its definition.
		/// </summary>
		public override IDataLabelView _buildLabelContainerView(IPlotViewBase plotView)
		{
			return new DataLabelContainerView(plotView, this);
		}
	}

	internal class DataLabelContainerView : PointDataLabelViewBase<IPlotViewBase, IPlotConfigTextOwner, ILabelView>
	{
		public DataLabelContainerView(IPlotViewBase plotView, IPlotConfigTextOwner labelDefinition) : base(plotView, labelDefinition)
		{
		}

		public IPlotConfigTextOwner _nativeDataLabelDefinition()
		{
			return definition;
		}

		/// <summary>
		/// The as cast yields null when the point's Text is not a DataLabelOptions2, and that null
		/// is passed on to _createDataLabelView.
		/// </summary>
		protected override ILabelView CreateLabelView(IChartPointView pointView)
		{
			return pointView._createDataLabelView(pointView.Text as DataLabelOptions2);
		}

		/// <summary>
		/// Asks the registry for a layouter from the plot's configured plugin list and its plugin
		/// collection; the result can be null.
		/// </summary>
		private IDataLabelLayouter GetLayouter()
		{
			IPlotDefinition2 plotDefinition = Owner._getDefinition();
			return DataLabelLayoutRegistry._builders()._nativeDataLabelLayout(Owner, plotDefinition._plotConfigOption.plugins, plotDefinition._pluginCollection);
		}

		protected override void LayoutLabels(IRenderSurface surface, IRenderState state)
		{
			IDataLabelLayouter layouter = GetLayouter();
			int hasLayouter;
			// hasLayouter is 0 when a layouter exists; with none, layout is skipped without error.
			if (layouter != null)
			{
				hasLayouter = 0;
			}
			else
			{
				hasLayouter = 1;
			}
			if (hasLayouter == 0)
			{
				layouter._layoutDataLabelViewList(surface, labelViews, state);
			}
		}

		/// <summary>
		/// Layout runs before the render call, so the renderer receives labelViews after the
		/// layouter has processed them.
		/// </summary>
		protected override void RenderContent(IRenderSurface surface, IRenderState state)
		{
			int shouldRender;
			// shouldRender is 0 when state._renderLabel is true, so layout and drawing happen only
			// when label rendering is requested.
			if (state._renderLabel)
			{
				shouldRender = 0;
			}
			else
			{
				shouldRender = 1;
			}
			if (shouldRender == 0)
			{
				LayoutLabels(surface, state);
				Owner._getDataLabelsRender()._render(surface, labelViews, state);
			}
		}
	}
}
