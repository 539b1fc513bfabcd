/*
 * Provides the cartesian itemized legend view, which lays out CartesianLegendItemView entries in
 * an ItemizedLegendLayout. The item view decides a symbol's size by checking several cases in a
 * fixed order.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class CartesianItemizedLegendView : ItemizedLegendView
	{
		public CartesianItemizedLegendView(IPlotView2 plotView, IItemizedLegend legend)
			: base(plotView, legend)
		{
		}

		protected override ILegendContainerView CreateContentView()
		{
			return new ItemizedLegendLayout(this, CreateItemViews());
		}

		protected override ILegendItemView CreateItemView(ILegendItemData data)
		{
			return new CartesianLegendItemView(this, data);
		}
	}

	internal class CartesianLegendItemView : LegendItemModel2
	{
		public CartesianLegendItemView(ILegendView legendView, ILegendItemData data)
			: base(legendView, data)
		{
		}

		/// <summary>
		/// Cases in order: a data size with a shown symbol measures at that size. Next, a shown
		/// symbol whose related series style sets symbolSize measures at a loaded scale. Next, a
		/// data size on an ICartesianCoordinatePlot definition measures at that size. Failing
		/// those, a maxSize height above a loaded threshold gives height maxSize.height times a
		/// factor, with width derived from it and a loaded minimum. Otherwise the result is a
		/// square of the default.
		/// </summary>
		protected override ISize MeasureSymbolSize(IRenderSurface renderSurface, ISize maxSize)
		{
			double num = ChartDataLoader.GetDoubleValue(43);
			if (Data.Size.HasValue)
			{
				if (Data._getSymbol()._showSymbol())
				{
					return Data._getSymbol()._measureSymbolSize(renderSurface, Data.Size.Value);
				}
			}

			if (Data._getSymbol()._showSymbol())
			{
				var symbolStyle = LegendTypeChecker._getRelativedSeriesViewStyle(Data._getSymbol());
				if (symbolStyle is null == false)
				{
					if (symbolStyle.symbolSize.HasValue)
					{
						return Data._getSymbol()._measureSymbolSize(renderSurface, ChartDataLoader.GetDoubleValue(1));
					}
				}
			}

			if (Data.Size.HasValue)
			{
				if (_getLegendView()._getDefinition()._getPlotDefinition() is ICartesianCoordinatePlot)
				{
					return Data._getSymbol()._measureSymbolSize(renderSurface, Data.Size.Value);
				}
			}

			if (maxSize.height > ChartDataLoader.GetDoubleValue(0))
			{
				num = maxSize.height * ChartDataLoader.GetDoubleValue(44);
				return new RegionSize(MathHelper.larger(ChartDataLoader.GetDoubleValue(16) * num, ChartDataLoader.GetDoubleValue(43)), num);
			}

			return new RegionSize(num, num);
		}
	}
}
