/*
 * Lays out, draws and hit-tests the symbol marker of one parallel chart data point.
 * ResetLayoutData gets the location through _getLocation, which caches what the derived class's
 * CreateLocation returns until the next layout pass. It then builds a square rectangle around that
 * location and sets visibility, and _setRectangle resets the adorner positions to match.
 * RenderContent draws only when the plot's symbols setting allows it. _renderSymbol resolves the
 * symbol definition, builds an ISymbol for the scaled rectangle and keeps it, so contains and
 * _hitTest test against the drawn shape. The symbol size and shape come from the style search in
 * the base class.
 */
using GrapeCity.DataVisualization.Options;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends{
/// <summary>
///パラレルチャートシンボルデータポイントレイアウトビュー
///    </summary>
    internal abstract partial class SymbolPoint<T0, T1> : SymbolPointBase<T0, T1>, IParallelSymbolPointView, IParallelPointView, IChartPointView, IView, IInterfaceQuery, IHoverable, IAdornedView, ISelectable, IIdentifiable, IConditionalFormattingHost, ILegendColorStyle, ILegendShapeStyle, ILegendSizeStyle, ILegendLightnessStyle, ILegendBackgroundStyle, IAnimatable, IElementView, IChartBinding, IMarkerView, IRectangleView, ICurvePointView, IPosition where T0 : IParallelSeriesView where T1 : IParallelPointDataModel {
/// <summary>
///アドーンレイアウトクラスです。
///    </summary>
        private readonly AdornerLocator adornerLocator;
/// <summary>
///シンボル定義です。
///    </summary>
        private ISymbolDefinition symbolDefinition;
/// <summary>
///シンボル描画オブジェクトです。
///    </summary>
        private ISymbol symbol;
/// <summary>
///シンボル長方形です。
///    </summary>
        private IRectangle symbolRectangle;
/// <summary>
///スタイル定義です。
///    </summary>
        private IStyle2 style;
/// <summary>
///位置です。
///    </summary>
        private IPoint cachedLocation;
        /// <summary>
        /// _getLocation caches a non-null result until ResetLayoutData clears the cache. A null
        /// result is not cached, so this is called again on the next request.
        /// </summary>
        protected abstract IPoint CreateLocation();
        protected bool ShowSymbols(){
            // Uses the plot configuration's nullable symbols flag when it is set. When it is
            // unset, the result comes from comparing a loader-supplied integer with zero.
            return EnumHelpers._toNonNullBoolean(_getPlotView()._getDefinition()._plotConfigOption.symbols, ChartDataLoader.GetIntValue(0) != 0);
        }
/// <summary>
///シンボル定義を取得します。
///    </summary>
        private ISymbolDefinition ResolveSymbolDefinition(){
            // aggregateValue stays null unless the shape encoding is a DataFieldBinding, and in
            // that case the resolver receives null for it.
            AggregateValue aggregateValue = null;
            ILegendDefinition shapeEncoding;
            IPlotDataModel plotModel = _getParallelSeriesView()._getParallelPlotView()._getDefinition() as IPlotDataModel;
            shapeEncoding = plotModel._getEncodingsDefinition()._getShapeEncodingDefinition();
            if(shapeEncoding is DataFieldBinding) {
                DataFieldBinding binding = (DataFieldBinding) shapeEncoding;
                // Looks up this point's aggregated value for the bound field and its aggregate,
                // and hands it to the resolver along with the shape names.
                aggregateValue = _getAggregateValue(binding._getFieldDefinition()._dataField, binding._aggregate);
            }
            string styleShape = _getStyleSymbolShape();
            string legendShape = _getLegendShape();
            string defaultShape = _getDefaultShape();
            // The provider list, the aggregate value and the three shape names all go to the
            // default resolution policy, which decides their precedence.
            return SymbolDefinitionResolver.defaultSymbolDefinitionGetPolicy().getSymbolDefinition(plotModel._getSymbolDefinitionProviderList(), aggregateValue, styleShape, legendShape, defaultShape);
        }
/// <summary>
///    アドーンを構築します。
///    </summary>
/// <returns>アドーン位置リスト</returns>
        protected override System.Collections.Generic.List<IPoint> CreateAdornerLocations(){
            // Passes this view to the adorner locator so positions are computed from the current
            // symbol rectangle; _setRectangle resets them whenever the rectangle changes.
            return adornerLocator._buildAdornerLocations(this);
        }
/// <summary>
///マーカー長方形を作成します。
///    </summary>
/// <param name="location">位置</param>
/// <returns>結果の長方形</returns>
        protected IRectangle CreateSymbolRectangle(IPoint location){
            // When the legend size is null, the style symbol size is used as is; otherwise the
            // legend size is a multiplier. Example: style size 10 with legend size 1.5 gives a 15
            // by 15 square.
            System.Nullable<double> legendSize = _getLegendSize();
            double symbolSize = _getStyleSymbolSize();
            double size;
            if(legendSize.HasValue == false) {
                size = symbolSize;
            }
            else {
                size = symbolSize * legendSize.Value;
            }
            // Each side is the full size, and the corner is moved left and up from the location by
            // size divided by a loader-supplied constant.
            return new Rectangle(location.X - size / ChartDataLoader.GetDoubleValue(16), location.Y - size / ChartDataLoader.GetDoubleValue(16), size, size);
        }
/// <summary>
///レイアウトを更新します。
///    </summary>
/// <param name="graphics">描画コンテキスト</param>
/// <param name="options">更新オプション</param>
        protected override void ResetLayoutData(IRenderSurface graphics, IRenderState options){
            base.ResetLayoutData(graphics, options);
            // Clearing the cache makes _getLocation call CreateLocation again, so a location from
            // the previous pass is not reused.
            cachedLocation = null;
            IPoint location = _getLocation();
            if(location != null) {
                // A null location, or NaN in either coordinate, skips the rectangle update and
                // falls through to the visibility below; the rectangle keeps its earlier value.
                if(!(DoubleHelper.isNaN(location.X))) {
                    if(!(DoubleHelper.isNaN(location.Y))) {
                        _setRectangle(CreateSymbolRectangle(location));
                        // Visibility on success here, and on the fall-through below, both come
                        // from comparing a loader-supplied integer with zero.
                        _visible = ChartDataLoader.GetIntValue(1) != 0;
                        return;
                    }
                }
            }
            _visible = ChartDataLoader.GetIntValue(0) != 0;
        }
/// <summary>
///位置を取得します。
///  </summary>
/// <returns>位置</returns>
        public override IPoint _getLocation(){
            // Within one layout pass, repeated calls from _getX, _getY and ResetLayoutData return
            // the same object.
            if(cachedLocation != null) {
                return cachedLocation;
            }
            IPoint location = CreateLocation();
            cachedLocation = location;
            return location;
        }
/// <summary>
///指定位置が範囲に含まれているかどうかを判断します。
///    </summary>
/// <param name="location">ヒットテスト位置情報</param>
/// <returns>含まれていれば true</returns>
        public override bool contains(IPoint location){
            // After a render, hit testing uses the exact outline of the stored symbol; before any
            // render it uses the layout rectangle.
            if(symbol != null) {
                return symbol.contains(location);
            }
            return _getRectangle().contains(location);
        }
/// <summary>
///レイアウトを描画します。
///    </summary>
/// <param name="graphics">描画コンテキスト</param>
/// <param name="options">描画オプション</param>
        protected override void RenderContent(IRenderSurface graphics, IRenderState options){
            if(ShowSymbols()) {
                // The layout rectangle is scaled by _scale before drawing, so the symbol that
                // contains later uses has the scaled bounds.
                _renderSymbol(graphics, RectangleUtil._scaleRectangle(_getRectangle(), _scale), options);
            }
        }
/// <summary>
///指定座標へのヒットテストを行います。
///  </summary>
/// <param name="location">ヒットテスト位置情報</param>
/// <param name="level">レポートコンポーネン階層</param>
/// <returns>ヒットテスト結果</returns>
        public override PlotElementInfo _hitTest(IPoint location, int level, IPredicate<PlotElementInfo> predicate){
            // Only an element on the requested z level can answer the hit test.
            if(_zLevel != level) {
                return null;
            }
            if(contains(location)) {
                // A hit on this point's data label takes priority and is returned before the point
                // itself.
                IDataLabelContent labelContent = _pointLayoutListView();
                PlotElementInfo info = labelContent == null ? null : labelContent._hitTest(location, level, predicate);
                if(info != null) {
                    return info;
                }
                // Otherwise the point reports itself as both the view and the element, with an
                // element type cast from a loader-supplied integer.
                info = new PlotElementInfo(location, this, this, (ElementType)ChartDataLoader.GetIntValue(19), null);
                // When a predicate is given and it rejects the result, null is returned instead of
                // the point.
                if(predicate != null) {
                    if(predicate == null || predicate.predicate(info) == false) {
                        return null;
                    }
                }
                return info;
            }
            return null;
        }
/// <summary>
///シンボル描画を表示します。
///    </summary>
/// <param name="graphics">描画コンテキスト</param>
/// <param name="rectangle">描画長方形</param>
/// <param name="options">描画オプション</param>
        public void _renderSymbol(IRenderSurface graphics, IRectangle rectangle, IRenderState options){
            // All drawing for the symbol happens between beginTransform and restoreTransform.
            graphics.beginTransform();
            IStyle2 calculatedStyle = _calculateStyle(options);
            // The symbol is rebuilt on every render and stored in the field, which contains and
            // _symbol then read.
            symbol = _symbolDefinition().createSymbol(rectangle, calculatedStyle, null, null);
            ApplyExternalStyle(calculatedStyle);
            // The calculated style is applied externally and the surface's styles are cleared
            // before the symbol renders.
            StyleBuilder._clearAllStyle(graphics);
            if(symbol != null) {
                symbol.render(graphics, options);
            }
            graphics.restoreTransform();
        }
/// <summary>
///シェイプを取得します。
///    </summary>
/// <returns>シェイプ</returns>
        public override IShape _shape(){
            // Builds the shape from the symbol rectangle's center and size, with the rotation
            // taken from a loader-supplied value.
            return new RotatedShape(_getRectangle().center.X, _getRectangle().center.Y, _getRectangle().width, _getRectangle().height, ChartDataLoader.GetDoubleValue(0));
        }
/// <summary>
///デフォルトのシェイプ名を取得します。
///    </summary>
/// <returns>デフォルトのシェイプ名</returns>
        public string _getDefaultShape(){
            return TextResources.DecodeText("", 57744);
        }
/// <summary>
///シェイプ定義を取得します。
///    </summary>
        public ISymbolDefinition _symbolDefinition(){
            // With no internal style, the definition is resolved once and reused. A point with its
            // own internal style re-resolves it on every call.
            if(symbolDefinition == null || _internalStyle() != null) {
                symbolDefinition = ResolveSymbolDefinition();
            }
            return symbolDefinition;
        }
/// <summary>
///シンボルオブジェクトを取得します。
///    </summary>
        public ISymbol _symbol(){
            return symbol;
        }
/// <summary>
///長方形を取得します。
///    </summary>
        public IRectangle _getRectangle(){
            return symbolRectangle;
        }
/// <summary>
///長方形を設定します。
///    </summary>
/// <param name="rectangle">長方形</param>
        public void _setRectangle(IRectangle rectangle){
            symbolRectangle = rectangle;
            // Adorner positions depend on the rectangle, so they are reset along with it.
            ResetAdornerLocations();
        }
/// <summary>
///スタイルオブジェクトを取得します。
///    </summary>
        public IStyle2 _getStyle(){
            if(style == null) {
                // Built once on first access by applying the point's internal style options to a
                // new style. Later calls return the same object even if the internal style
                // changes.
                style = StyleBuilder._buildStyle(null, null, null, null, null, null, null);
                ChartOptionConverter._applyDataPointStyleOption(style, _internalStyle());
            }
            return style;
        }
/// <summary>
///X位置を取得します。
///    </summary>
        public System.Nullable<double> _getX(){
            // Goes through the cached location, so null comes back when no location exists, and
            // NaN coordinates pass through unchanged; _getY works the same way.
            IPoint location = _getLocation();
            if(location == null) {
                return null;
            }
            return location.X;
        }
/// <summary>
///Y位置を取得します。
///    </summary>
        public System.Nullable<double> _getY(){
            IPoint location = _getLocation();
            if(location == null) {
                return null;
            }
            return location.Y;
        }
    }
}
