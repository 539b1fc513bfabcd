/*
 * Draws one bar of a bar series as symbols placed inside the bar's rectangle. _render checks the
 * view, looks up the symbol definition named by the configured shape among the plot's providers,
 * and opens a drawing group with a region built from the bar's rectangle. Inside that group,
 * DrawRepeated tiles symbols along the bar or DrawSingle places one symbol. Both get their size
 * from GetSymbolWidth and GetSymbolHeight and their angle from GetRotation. All options are read
 * once in the constructor and kept in readonly fields.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class SymbolBarRenderer : IRenderer3, IInterfaceQuery
	{
		/// <summary>
		/// Name used to pick the symbol definition from the plot's providers.
		/// </summary>
		readonly string symbolShape;
		/// <summary>
		/// The first entry sizes the width. The second sizes the height, or the first again when
		/// the list has one entry.
		/// </summary>
		readonly List<Dimension> symbolSize;
		readonly bool symbolRepeat;
		readonly System.Nullable<double> symbolMargin;
		readonly System.Nullable<double> symbolRotate;

		/// <summary>
		/// When the options are null, every field takes its default, so no shape name is set and
		/// symbols are not repeated.
		/// </summary>
		public SymbolBarRenderer(ISymbolOptions a)
		{
			if (a != null)
			{
				this.symbolShape = a.symbolShape;
				this.symbolSize = a.symbolSize;
				this.symbolMargin = a.symbolMargin;
				this.symbolRotate = a.symbolRotate;
				this.symbolRepeat = a.symbolRepeat;
			}
			else
			{
				this.symbolShape = null;
				this.symbolSize = null;
				this.symbolMargin = default(System.Nullable<double>);
				this.symbolRotate = default(System.Nullable<double>);
				this.symbolRepeat = false;
			}
		}

		public void _render(IView a, IRenderSurface b, IRenderState c)
		{
			// Views that are not both point kinds get nothing drawn.
			if (!(a is IChartPointView) || !(a is IBaseLinePointView))
			{
				return;
			}

			var d = a as IBaseLinePointView;
			IRectangle rectangle = d._getRectangle();
			ICartesianPlotDefinition plotDefinition = (d._getPlotView() as IBarSeriesView)._getCartesianPlotDefinition();
			List<ISymbolDefinitionProvider> providers = plotDefinition._getSymbolDefinitionProviderList();
			// When no provider offers a definition for the shape name, nothing is drawn for this
			// bar.
			ISymbolDefinition symbolDefinition = SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinitionWithName(providers, this.symbolShape);
			if (symbolDefinition == null)
			{
				return;
			}

			bool swapAxes = plotDefinition._plotConfigOption.swapAxes;
			bool reversed = d._reversed();
			bool positive = d._isPositive();
			IRegion region = RegionBuilder.defaultRegionBuilder.buildRectangleRegion(rectangle.Left, rectangle.Top, rectangle.width, rectangle.height);
			// Drawing happens in the callback so the symbols land on the group's surface rather
			// than directly on b.
			b.drawGroup(null, region, null, (IRenderSurface surface) =>
			{
				if (this.symbolRepeat)
				{
					this.DrawRepeated(surface, c, symbolDefinition, rectangle, swapAxes, reversed, positive);
					return;
				}

				this.DrawSingle(surface, c, symbolDefinition, rectangle, swapAxes, reversed, positive);
			});
		}

		void DrawRepeated(IRenderSurface surface, IRenderState state, ISymbolDefinition definition, IRectangle rect, bool swapAxes, bool reversed, bool positive)
		{
			// Size is worked out against the bar's length, because symbolRepeat is true on this
			// path.
			double rotate = GetRotation(this.symbolRotate, swapAxes, reversed);
			double w = GetSymbolWidth(this.symbolSize, rect, swapAxes, this.symbolRepeat);
			double h = GetSymbolHeight(this.symbolSize, rect, swapAxes, this.symbolRepeat);
			double margin = this.symbolMargin.HasValue ? this.symbolMargin.Value : ChartDataLoader.GetDoubleValue(0);
			// Symbols smaller than the threshold in either direction are skipped entirely, so no
			// loop runs.
			if (w < ChartDataLoader.GetDoubleValue(1) || h < ChartDataLoader.GetDoubleValue(1))
			{
				return;
			}

			if (swapAxes)
			{
				// With swapped axes the bar runs horizontally. The loop bound is ceil(width / w),
				// so width 100 and w 30 give 4, and the last symbol can overhang the bar's edge.
				double columns = MathHelper.ceil(rect.width / w);
				for (int i = ChartDataLoader.GetIntValue(0); i < columns; i += ChartDataLoader.GetIntValue(1))
				{
					double y = rect.center.y - h / ChartDataLoader.GetDoubleValue(16);
					double x;
					// The start edge depends on direction: symbols are laid out from the left edge
					// rightward, or from the right edge leftward. Each step also adds one margin,
					// so i = 2 with w 30 and margin 5 gives Left + 70.
					if (reversed != positive)
					{
						x = rect.Left + i * w + i * margin;
					}
					else
					{
						x = rect.right - (i + ChartDataLoader.GetIntValue(1)) * w - i * margin;
					}

					ISymbol symbol = definition.createSymbol(new Rectangle(x, y, w, h), surface, rotate, (SymbolLayout)ChartDataLoader.GetIntValue(1));
					if (symbol != null)
					{
						symbol.render(surface, state);
					}
				}

				return;
			}

			// Unswapped bars run vertically, so the tiling count comes from the height instead.
			double rows = MathHelper.ceil(rect.height / h);
			for (int i = ChartDataLoader.GetIntValue(0); i < rows; i += ChartDataLoader.GetIntValue(1))
			{
				double x = rect.center.x - w / ChartDataLoader.GetDoubleValue(16);
				double y;
				// The sense of this test is the opposite of the swapped case: here equal flags
				// mean tiling from the top down, otherwise from the bottom up.
				if (reversed == positive)
				{
					y = rect.Top + i * h + i * margin;
				}
				else
				{
					y = rect.bottom - (i + ChartDataLoader.GetIntValue(1)) * h - i * margin;
				}

				ISymbol symbol = definition.createSymbol(new Rectangle(x, y, w, h), surface, rotate, (SymbolLayout)ChartDataLoader.GetIntValue(1));
				if (symbol != null)
				{
					symbol.render(surface, state);
				}
			}
		}

		/// <summary>
		/// The result starts from the reference length. One dimension type replaces it with an
		/// absolute value, and another scales it, so value 0.5 on a reference of 80 gives 40. Any
		/// other type keeps the reference. The result is then clamped from below.
		/// </summary>
		double GetSymbolWidth(List<Dimension> sizes, IRectangle a, bool b, bool c)
		{
			var d = GetReferenceWidth(a, b, c);
			double e = d;
			if (sizes != null && sizes.Count > ChartDataLoader.GetIntValue(0))
			{
				var f = ArrayExtensions.Get(sizes, ChartDataLoader.GetIntValue(0));
				if (f != null)
				{
					var t = f.type;
					if ((int)t == ChartDataLoader.GetIntValue(14))
					{
						e = f.value;
					}
					else if ((int)t == ChartDataLoader.GetIntValue(3))
					{
						e = d*f.value;
					}

					if (e < ChartDataLoader.GetDoubleValue(0))
					{
						e = ChartDataLoader.GetDoubleValue(0);
					}
				}
			}

			return e;
		}

		double GetSymbolHeight(List<Dimension> sizes, IRectangle a, bool b, bool c)
		{
			var d = GetReferenceHeight(a, b, c);
			double e = d;
			if (sizes != null && sizes.Count > ChartDataLoader.GetIntValue(0))
			{
				// A single-entry list reuses its only entry, so the symbol keeps the same size
				// rule in both directions.
				var f = sizes.Count == ChartDataLoader.GetIntValue(1) ? ArrayExtensions.Get(sizes, ChartDataLoader.GetIntValue(0)) : ArrayExtensions.Get(sizes, ChartDataLoader.GetIntValue(1));
				if (f != null)
				{
					var t = f.type;
					if ((int)t == ChartDataLoader.GetIntValue(14))
					{
						e = f.value;
					}
					else if ((int)t == ChartDataLoader.GetIntValue(3))
					{
						e = d*f.value;
					}

					if (e < ChartDataLoader.GetDoubleValue(0))
					{
						e = ChartDataLoader.GetDoubleValue(0);
					}
				}
			}

			return e;
		}

		/// <summary>
		/// For repeated symbols with swapped axes, the bar's length is its height. For example, a
		/// 40 by 100 rectangle gives 100 here and 40 from GetReferenceHeight.
		/// </summary>
		double GetReferenceWidth(IRectangle a, bool b, bool c)
		{
			if (c)
			{
				if (!b)
				{
					return a.width;
				}

				return a.height;
			}

			return a.width;
		}

		double GetReferenceHeight(IRectangle a, bool b, bool c)
		{
			if (c)
			{
				if (b)
				{
					return a.height;
				}

				return a.width;
			}

			return a.height;
		}

		/// <summary>
		/// Because symbolRepeat is false here, the reference lengths are simply the rectangle's own
		/// width and height.
		/// </summary>
		void DrawSingle(IRenderSurface a, IRenderState b, ISymbolDefinition c, IRectangle d, bool e, bool f, bool g)
		{
			double size = GetRotation(symbolRotate, e, f);
			double w = GetSymbolWidth(symbolSize, d, e, symbolRepeat);
			double h = GetSymbolHeight(symbolSize, d, e, symbolRepeat);
			double x;
			double y;
			// With swapped axes the symbol starts at the left edge. Otherwise it sits on the
			// bottom edge, with its top at bottom minus h.
			if (e)
			{
				x = d.Left;
				y = d.center.y - h/ChartDataLoader.GetDoubleValue(16);
			}
			else
			{
				x = d.center.x - w/ChartDataLoader.GetDoubleValue(16);
				y = d.bottom - h;
			}

			var rect = new Rectangle(x, y, w, h);
			var groupDef = c.createSymbol(rect, a, size, (SymbolLayout)ChartDataLoader.GetIntValue(1));
			if (groupDef == null)
			{
				return;
			}

			groupDef.render(a, b);
		}

		double GetRotation(System.Nullable<double> a, bool b, bool c)
		{
			// An unset rotation starts from the base value. The extra turn is added only when the
			// axes are not swapped and the bar is reversed.
			var d = a.HasValue ? a.Value : ChartDataLoader.GetDoubleValue(0);
			if (!b)
			{
				if (c)
				{
					d += ChartDataLoader.GetDoubleValue(20);
				}
			}

			return d;
		}

	    public IInterfaceQuery queryInterface(string a)
		{
			// Answers with itself for one interface name and returns null for every other.
			if (a == TextResources.DecodeText("", 60344))
			{
				return this;
			}

			return null;
		}
	}
}
