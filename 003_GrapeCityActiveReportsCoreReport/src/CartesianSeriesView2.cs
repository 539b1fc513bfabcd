/*
 * Builds, styles and lays out the point views of one series in a cartesian chart group, and
 * decides which of those points should be joined by lines. The group view passed to the
 * constructor becomes Owner, and the plot view, axis settings and category data are all reached
 * through it. FillPointViews creates the point views. For category plots with a continuous x scale
 * it can also add empty placeholder views for categories that have no data. ApplyStyles layers
 * style options in a fixed order, and _getConnectedStatus uses the plot's null and NaN display
 * settings together with the points lying between two others. Identity content is computed once
 * and then cached.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;
using GrapeCity.DataVisualization.Options;
using DataScaleType = GrapeCity.DataVisualization.Options.ValueScaleType;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Subclasses supply CreatePointView; everything else here works through the Owner group view
	/// and the series data model given to the constructor.
	/// </summary>
	internal abstract class CartesianSeriesView2<TGroupView, TPointView> : SeriesViewBase<TGroupView, TPointView, ICartesianSeriesDataModel>, ICartesianSeriesView, ISeriesPointView, IView, IInterfaceQuery, IHoverable, ISelectable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding, IAxesSeries, ISeriesModel where TGroupView : ICartesianGroupView where TPointView : ICartesianPointView
	{
		/// <summary>
		/// Holds the cached identity string; it is null until ComputeIdentityContent first runs and
		/// is reused unchanged afterwards.
		/// </summary>
		private String idname;
		/// <summary>
		/// The model argument is null when FillPointViews asks for a placeholder for a category
		/// without data; a null result is skipped rather than added.
		/// </summary>
		protected abstract TPointView CreatePointView(ICartesianSeriesView seriesView, ICartesianPointDataModel pointModel);
		public CartesianSeriesView2(TGroupView _peer, ICartesianSeriesDataModel _me) : base(_peer, _me)
		{
			idname = null;
		}
		protected ICartesianPlotView GetCartesianPlotView()
		{
			return _getCartesianGroupView()._getCartesianPlotView();
		}
		protected AxisMode GetAxisMode()
		{
			TGroupView peer = Owner;
			return peer._getCartesianPlotView()._getCartesianPlotDefinition()._getAxisMode();
		}
		protected Boolean IsAxesSwapped()
		{
			TGroupView peer = Owner;
			return peer._getCartesianPlotView()._isSwapedAxes();
		}
		public String _getIdentityContent()
		{
			return ComputeIdentityContent();
		}
		public Int32 _index()
		{
			return _getCartesianSeriesDataModel()._index();
		}
		/// <summary>
		/// Concatenates, in order, the mirror dimension key (mirror groups only), the series
		/// detail, the x encoding identifier (only when x exists and is a label source), the value
		/// encoding identifier and its aggregate name, then serializes the result. Later model
		/// changes are not reflected once cached.
		/// </summary>
		protected override String ComputeIdentityContent()
		{
			if (!(idname == null))
			{
				return idname;
			}
			ICartesianSeriesDataModel me = _getCartesianSeriesDataModel();
			String reindex = "";
			if (_getCartesianGroupView() != null)
			{
				ICartesianGroupDataModel _groupModel = _getCartesianGroupView()._getCartesianGroupDataModel();
				if (_groupModel is IMirrorGroupDataModel)
				{
					IMirrorGroupDataModel _groupModel_ = _groupModel as IMirrorGroupDataModel;
					reindex += _groupModel_._mirrorDimension()._key();
				}
			}
			reindex += me._detail();
			if (me._group()._x() != null)
			{
				EncodingDefinition d = me._group()._xEncodingDefinition();
				if (d is IEncodingLabelSource)
				{
					IEncodingLabelSource d_ = d as IEncodingLabelSource;
					reindex += d_._getIdentifier();
				}
			}
			IValueEncoding _valueDefinition = me._valueDefinition();
			reindex += _valueDefinition._getIdentifier();
			if (_valueDefinition is IAggregatedValueEncoding)
			{
				Aggregate? _valueDefinition_ = ((IAggregatedValueEncoding)_valueDefinition)._getAggregate();
				if (_valueDefinition_.HasValue)
				{
					reindex += ValueConverter.AggregateToString(_valueDefinition_.Value);
				}
			}
			idname = PolygonHelper.SerializeValue((reindex != null ? reindex : ""));
			return idname;
		}
		protected override void FillPointViews(List<TPointView> roster, ICartesianSeriesDataModel toWhom)
		{
			ICartesianPlotView _plotView = GetCartesianPlotView();
			ICartesianPlotDataModel _plotModel = _plotView._getCartesianPlotDataModel();
			IDimension _xGroup = toWhom._group()._x();
			IDimension _yGroup = toWhom._group()._y();
			ShowNulls _showNulls = _plotView._showNulls();
			// Placeholder mode needs an x dimension whose default scale is continuous and a y
			// dimension whose default scale is not.
			Boolean _isOriginScale = _xGroup._getDefinition()._getDefaultScaleType() == DataScaleType.Continuous && _yGroup._getDefinition()._getDefaultScaleType() != DataScaleType.Continuous;
			if (_plotModel is ICategoryPlotModel && _isOriginScale && _showNulls == ShowNulls.Plot)
			{
				IList<IDimensionValue> _dimensionValues = toWhom._group()._x()._dimensionValues();
				Int32 index = 0;
				Int32 i = 0;
				IList<ICartesianPointDataModel> _pointModels = toWhom.points();
				// This walks the x dimension values and the points in step, and index advances
				// only on a match, so points must follow dimension order. Example: values A, B, C
				// with points for A and C give point A, a placeholder for B, then point C.
				while (i < _dimensionValues.Count)
				{
					ICartesianPointDataModel _pointModel = index < _pointModels.Count ? _pointModels[index] : null;
					if (_pointModel != null && DimensionValueComparer._dimensionValueEqualityComparer._equalsWith(_pointModel._xValue(), _dimensionValues[i]))
					{
						TPointView _pointView = CreatePointView(this, _pointModel);
						index++;
						if (_pointView != null)
						{
							roster.Add(_pointView);
						}
						i++;
						continue;
					}
					TPointView _pointView0 = CreatePointView(this, null);
					if (_pointView0 != null)
					{
						roster.Add(_pointView0);
						// A placeholder has no model to take its x value from, so the dimension
						// value is assigned directly.
						_pointView0._setXDimensionValue(_dimensionValues[i]);
					}
					i++;
				}
				return;
			}
			// In every other case, one view is created per data point, in model order, with no
			// placeholders.
			foreach (ICartesianPointDataModel _pointModel in toWhom.points())
			{
				TPointView _pointView = CreatePointView(this, _pointModel);
				if (_pointView != null)
				{
					roster.Add(_pointView);
				}
			}
		}
		public override IPlotViewBase _getPlotView()
		{
			TGroupView peer = Owner;
			return peer._getCartesianPlotView();
		}
		public IAxisOptionModel axisX
		{
			get
			{
				TGroupView peer = Owner;
				return peer._xAxisView();
			}
		}
		public IAxisOptionModel axisY
		{
			get
			{
				TGroupView peer = Owner;
				return peer._yAxisView();
			}
		}
		public String valueDefinition
		{
			get
			{
				return _getCartesianSeriesDataModel()._valueDefinition()._getIdentifier();
			}
		}
		public AggregateValue detail
		{
			get
			{
				IPointKeyProvider _detailValue0 = _getCartesianSeriesDataModel()._detailValue();
				if (_detailValue0 != null)
				{
					return _detailValue0._key();
				}
				return null;
			}
		}
		protected override ChartSeriesStyle CreateSeriesStyleBinding()
		{
			ChartSeriesStyle seriesStyle = new ChartSeriesStyle(_getCartesianSeriesDataModel()._seriesStyle());
			// Each named property change on the series style is copied, by name, onto the style of
			// every point view that has one; a null property name changes nothing.
			seriesStyle.propertyChanged = (sender, propertyName) =>
			{
				if (propertyName != null)
				{
					foreach (TPointView pointView in GetPointViews())
					{
						IMarkerStyle pointStyle = pointView.style;
						if (pointStyle != null)
						{
							EnumHelpers.setPropertyValue(pointStyle, propertyName, EnumHelpers.getPropertyValue(seriesStyle, propertyName));
						}
					}
				}
			};
			return seriesStyle;
		}
		protected override void LayoutPointViews(IRenderSurface context, IRectangle parentLayoutResult, IRenderState phase)
		{
			// Only points that survive both the filtered check and the viewport check are laid
			// out.
			SetRectangle(parentLayoutResult.clone());
			foreach (ICartesianPointView pointView in _viewportPointViews())
			{
				pointView._layout(context, phase);
			}
		}
		protected IStyle2 CreateDefaultStyle()
		{
			return BorderStyles._defaultStyle();
		}
		protected virtual void _applyItemSelector(IStyle2 style)
		{
		}
		/// <summary>
		/// Each application overlays the previous one, so the internal style wins over the plot
		/// options, which win over the series style and the global style option.
		/// </summary>
		protected virtual void ApplySeriesStyle(IStyle2 style, IRenderState plr)
		{
			ChartOptionConverter._applyStyleOption(style, GetDefinition()._getDvConfigOption().style);
			ChartOptionConverter._applyDataPointStyleOption(style, _getCartesianSeriesDataModel()._seriesStyle());
			ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.style);
			ChartOptionConverter._applyDataPointStyleOption(style, _internalStyle());
		}
		/// <summary>
		/// Selection styles apply only when something in the plot area is selected, and the
		/// API-selected style goes last among them. The hover style is applied after everything
		/// else.
		/// </summary>
		protected void ApplyPointStyle(IStyle2 style, IRenderState plr)
		{
			if (plr.hasSelectionInPlotArea)
			{
				if (_isSelected())
				{
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().selectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, InternalSelectedStyle());
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.selectedStyle);
					if (plr.apiSelectedStyle != null)
					{
						ChartOptionConverter._applyDataPointStyleOption(style, plr.apiSelectedStyle);
					}
				}
				else
				{
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._getDvConfigOption().unselectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.unselectedStyle);
					ChartOptionConverter._applyDataPointStyleOption(style, InternalUnselectedStyle());
				}
			}
			if (_isHover())
			{
				ChartOptionConverter._applyDataPointStyleOption(style, GetDefinition()._plotConfigOption.hoverStyle);
			}
		}
		/// <summary>
		/// The order sets precedence: defaults first, then the item-selector hook (empty here),
		/// then series styles, then selection and hover.
		/// </summary>
		protected void ApplyStyles(IStyle2 style, IRenderState plr)
		{
			StyleBuilder._applyStyle(style, CreateDefaultStyle());
			_applyItemSelector(style);
			ApplySeriesStyle(style, plr);
			ApplyPointStyle(style, plr);
		}
		public List<ICartesianPointView> _filterPointViews()
		{
			List<ICartesianPointView> pts = _getCartesianPointViews();
			return ArrayExtensions.filter(pts, (itm) => !itm._isFiltered());
		}
		/// <summary>
		/// Excludes points marked as viewport-filtered; points marked with the data-point filter
		/// type are still included.
		/// </summary>
		public List<ICartesianPointView> _viewportPointViews()
		{
			List<ICartesianPointView> pts = _filterPointViews();
			return ArrayExtensions.filter(pts, (itm) => itm._dataScaleFilteredType != _DataScaleFilteredType.Viewport);
		}
		/// <summary>
		/// Three or fewer visible points always allow appending; otherwise it depends on whether
		/// the last point connects back to the first.
		/// </summary>
		public Boolean _canAppendPointView()
		{
			List<ICartesianPointView> _points = _viewportPointViews();
			if (_points.Count <= 3)
			{
				return true;
			}
			ICartesianPointView first = ArrayExtensions.Get(_points, 0);
			ICartesianPointView last = ArrayExtensions.Get(_points, _points.Count - 1);
			return _getConnectedStatus(last, first);
		}
		/// <summary>
		/// Reports whether a segment should join itemA to itemB in point-view order, treating the
		/// step from the last view to the first as a wrap-around.
		/// </summary>
		public Boolean _getConnectedStatus(ICartesianPointView itemA, ICartesianPointView itemB)
		{
			ICartesianPlotView _view = GetCartesianPlotView();
			ICartesianPlotDataModel _plotModel = _view._getCartesianPlotDataModel();
			ShowNulls _showNulls = _view._showNulls();
			ShowNulls _showNaNs = _view._showNaNs();
			if (_plotModel is ICategoryPlotModel)
			{
				// Holds the number of x categories, used to recognise a wrap from the last
				// category step to step 1.
				Double itemACount = _getCartesianGroupView()._getCartesianGroupDataModel()._x()._dimensionValues().Count;
				Double? itemAStepIndex = itemA._getXValueIndex();
				Int32 itemBIndex = itemB._index();
				Double length = GetPointViews().Count;
				Double? itemBStepIndex = itemB._getXValueIndex();
				Int32 itemAIndex = itemA._index();
				if (!itemAStepIndex.HasValue || itemBIndex < 0 || itemAIndex < 0 || !itemBStepIndex.HasValue)
				{
					return false;
				}
				Double _itemAStepIndex = itemAStepIndex.Value;
				Double _itemBStepIndex = itemBStepIndex.Value;
				if (itemA._dataScaleFilteredType == _DataScaleFilteredType.DataPoint || itemB._dataScaleFilteredType == _DataScaleFilteredType.DataPoint)
				{
					return false;
				}
				if (itemAIndex == itemBIndex)
				{
					return true;
				}
				// Adjacent list positions connect only if their category steps are adjacent too.
				// Example: indices 2 and 3 with steps 3 and 4 give true; the last index with step
				// equal to the category count, followed by index 0 at step 1, also gives true.
				if (itemAIndex + 1 == itemBIndex || itemAIndex == length - 1 && itemBIndex == 0)
				{
					if (_itemAStepIndex + 1 == _itemBStepIndex || (_itemAStepIndex == itemACount && _itemBStepIndex == 1))
					{
						return true;
					}
				}
				// Collects the list indices strictly between A and B, wrapping past the end when A
				// comes after B. Example: with length 6, A=4 and B=1 give 5 and 0.
				List<Int32> rdrosterZ = new List<Int32>();
				if (itemAIndex <= itemBIndex)
				{
					for (Int32 i = itemAIndex + 1; i < itemBIndex; i++)
					{
						rdrosterZ.Add(i);
					}
				}
				else
				{
					for (Int32 i = itemAIndex + 1; i < length; i++)
					{
						rdrosterZ.Add(i);
					}
					for (Int32 i = 0; i < itemBIndex; i++)
					{
						rdrosterZ.Add(i);
					}
				}
				if (rdrosterZ.Count > 0)
				{
					// Any point in between that is data-point filtered breaks the link. So does a
					// null or NaN value, or a range start, when that kind is shown as gaps.
					foreach (Int32 item in rdrosterZ)
					{
						TPointView _itemView = GetPointViews()[item];
						_DataScaleFilteredType? dataScaleFilteredType = _itemView._dataScaleFilteredType;
						if (dataScaleFilteredType == _DataScaleFilteredType.DataPoint)
						{
							return false;
						}
						IPreviousValue _displayValue = _itemView._getDisplayValue();
						if (_displayValue != null)
						{
							Double? nullableValue = _displayValue.value;
							if (!nullableValue.HasValue && _showNulls == ShowNulls.Gaps)
							{
								return false;
							}
							if (DoubleHelper.isNaN(_displayValue.value) && _showNaNs == ShowNulls.Gaps)
							{
								return false;
							}
							if (_itemView._isRangePointView())
							{
								nullableValue = _displayValue.previous;
								if (!nullableValue.HasValue && _showNulls == ShowNulls.Gaps)
								{
									return false;
								}
								if (DoubleHelper.isNaN(_displayValue.previous) && _showNaNs == ShowNulls.Gaps)
								{
									return false;
								}
							}
						}
					}
					// Fewer points in between than category steps means some categories have no
					// point. Example: steps 2 and 6 expect 3 points between; finding 1 leaves the
					// result to ShowNulls, where Connect joins, Gaps breaks and any other setting
					// joins.
					if (rdrosterZ.Count != _itemBStepIndex - _itemAStepIndex - 1)
					{
						if (_showNulls == ShowNulls.Connect)
						{
							return true;
						}
						else if (_showNulls == ShowNulls.Gaps)
						{
							return false;
						}
					}
					return true;
				}
				// Reached when nothing lies between but the category steps are not adjacent, so
				// missing categories sit between them and ShowNulls decides.
				if (_showNulls == ShowNulls.Connect)
				{
					return true;
				}
				else if (_showNulls == ShowNulls.Gaps)
				{
					return false;
				}
				return true;
			}
			// Non-category plots use list order alone; category steps play no part.
			Int32 _itemAIndex = itemA._index();
			Int32 _itemBIndex = itemB._index();
			if (_itemAIndex < 0 || _itemBIndex < 0)
			{
				return false;
			}
			if (itemA._dataScaleFilteredType == _DataScaleFilteredType.DataPoint || itemB._dataScaleFilteredType == _DataScaleFilteredType.DataPoint)
			{
				return false;
			}
			// Neighbours in the list, or the last view followed by the first, are always
			// connected.
			if (_itemAIndex + 1 == _itemBIndex || _itemAIndex == GetPointViews().Count - 1 && _itemBIndex == 0)
			{
				return true;
			}
			List<Int32> lct = new List<Int32>();
			if (_itemAIndex <= _itemBIndex)
			{
				for (Int32 i = _itemAIndex + 1; i < _itemBIndex; i++)
				{
					lct.Add(i);
				}
			}
			else
			{
				for (Int32 i = _itemAIndex + 1; i < GetPointViews().Count; i++)
				{
					lct.Add(i);
				}
				for (Int32 i = 0; i < _itemBIndex; i++)
				{
					lct.Add(i);
				}
			}
			foreach (Int32 item in lct)
			{
				TPointView _itemView = GetPointViews()[item];
				_DataScaleFilteredType? dataScaleFilteredType = _itemView._dataScaleFilteredType;
				if (dataScaleFilteredType == _DataScaleFilteredType.DataPoint)
				{
					return false;
				}
				IPreviousValue _displayValue = _itemView._getDisplayValue();
				if (_displayValue != null)
				{
					Double? nullableValue = _displayValue.value;
					if (!nullableValue.HasValue && _showNulls == ShowNulls.Gaps)
					{
						return false;
					}
					if (DoubleHelper.isNaN(_displayValue.value) && _showNaNs == ShowNulls.Gaps)
					{
						return false;
					}
					if (_itemView._isRangePointView())
					{
						nullableValue = _displayValue.previous;
						if (!nullableValue.HasValue && _showNulls == ShowNulls.Gaps)
						{
							return false;
						}
						if (DoubleHelper.isNaN(_displayValue.previous) && _showNaNs == ShowNulls.Gaps)
						{
							return false;
						}
					}
				}
			}
			return true;
		}
		public override SeriesStyle _getSeriesStyle()
		{
			return model._seriesStyle();
		}
		public override IPointKeyProvider _getDetailValue()
		{
			return model._detailValue();
		}
		/// <summary>
		/// A filtered series is hidden whatever the base visibility says.
		/// </summary>
		public override Boolean _isVisible()
		{
			if (_isFiltered())
			{
				return false;
			}
			return base._isVisible();
		}
		public ICartesianSeriesDataModel _getCartesianSeriesDataModel()
		{
			return model;
		}
		public ICartesianGroupView _getCartesianGroupView()
		{
			return Owner;
		}
		public List<ICartesianPointView> _getCartesianPointViews()
		{
			return ArrayExtensions.asArray<ICartesianPointView>(GetPointViews());
		}
		public Boolean _hasSelectedPointView()
		{
			foreach (TPointView _pointView in GetPointViews())
			{
				if (_pointView._isSelected())
				{
					return true;
				}
			}
			return false;
		}
		/// <summary>
		/// Visits every point view, including filtered ones.
		/// </summary>
		public void _traverseCartesianPointView<TContext>(IViewVisitor<ICartesianPointView, TContext> traverser, TContext context) where TContext : IEventState
		{
			ViewArrayTraverser._traverseViewArray<ICartesianPointView, TPointView, TContext>(traverser, GetPointViews(), context);
		}
		/// <summary>
		/// Returns this series for one specific interface id and defers to the base class for every
		/// other id.
		/// </summary>
		public override IInterfaceQuery queryInterface(String id)
		{
			if (id == TextResources.DecodeText("", 59881))
			{
				return this;
			}
			return base.queryInterface(id);
		}
	}
}
