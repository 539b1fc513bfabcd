namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// Line overlay item view which describes a line annotation element between two coordinates.
    /// </summary>
    internal abstract class LineOverlayItemView :
        AnnotationOverlayBase,
        ILineSegment,
        IInterfaceQuery,
        ILinkOverlay,
        IOverlayItem,
        IElementView,
        IChartBinding
    {
        /// <summary>
        /// Start point.
        /// </summary>
        private IPoint2D _startPoint;

        /// <summary>
        /// End point.
        /// </summary>
        private IPoint2D _endPoint;

        /// <summary>
        /// Constructor method.
        /// </summary>
        /// <param name="plotDefinition">Annotation parent.</param>
        /// <param name="plotView">Plot view.</param>
        public LineOverlayItemView(IAnnotationParent plotDefinition, GroupView plotView) : base(plotDefinition, plotView)
        {
            AttachmentAgentManager engineAttachmentRuleManager = _getAttachmentAgentManager();
            _bindAttachmentManager(engineAttachmentRuleManager, TextResources.DecodeText("", 58460));
        }

        /// <summary>
        /// Compute the identifier of the view.
        /// </summary>
        protected override string ComputeId()
        {
            return PolygonHelper.SerializeValue(TextResources.DecodeText("", 60733) + Owner.GetId() + Owner._getAnnotationOverlayItemViews().Count.ToString());
        }

        /// <summary>
        /// Set start position.
        /// </summary>
        /// <param name="coordinate">Start position that has point of x axis and y axis.</param>
        public void _setStart(string coordinate)
        {
            IPoint2D coordinateValue = ChartGeometryHelpers._parseCoordinateValue(coordinate);
            if (coordinateValue != null)
            {
                _startPoint = coordinateValue;
            }
        }
        /// <summary>
        /// Set end position.
        /// </summary>
        /// <param name="coordinate">End position that has point of x axis and y axis.</param>
        public void _setEnd(string coordinate)
        {
            IPoint2D coordinateValue = ChartGeometryHelpers._parseCoordinateValue(coordinate);
            if (coordinateValue != null)
            {
                _endPoint = coordinateValue;
            }
        }

        /// <summary>
        /// Get start point info.
        /// </summary>
        /// <returns><para>Start point.</para>
        /// <para>起点。</para></returns>
        public IPoint2D _start()
        {
            var expression = GetStyleValue(TextResources.DecodeText("", 58024), null, ChartDataLoader.GetIntValue(0) != 0);
            if (expression != null)
            {
                var point = ChartGeometryHelpers._parseCoordinateValue(NullableConversions._toStringOrNull(expression));
                if (point != null)
                {
                    return point;
                }
            }
            return _startPoint;
        }
        /// <summary>
        /// Get end point info.
        /// </summary>
        /// <returns><para>End point.</para>
        /// <para>终点。</para></returns>
        public IPoint2D GetEnd()
        {
            var expression = GetStyleValue(TextResources.DecodeText("", 59669), null, ChartDataLoader.GetIntValue(0) != 0);
            if (expression != null)
            {
                var point = ChartGeometryHelpers._parseCoordinateValue(NullableConversions._toStringOrNull(expression));
                if (point != null)
                {
                    return point;
                }
            }
            return _endPoint;
        }

        /// <summary>
        /// Get start point info with string.
        /// </summary>
        public string start
        {
            get
            {
                var coordinate = _start();
                return coordinate != null ? coordinate._toString() : null;
            }
        }

        /// <summary>
        /// Get end point info with string.
        /// </summary>
        public string EndText
        {
            get
            {
                var coordinate = GetEnd();
                return coordinate != null ? coordinate._toString() : null;
            }
        }

        /// <summary>
        /// Get attachment manager.
        /// </summary>
        public AttachmentAgentManager _getAttachmentAgentManager()
        {
            return new AttachmentAgentManager(new AttachmentAgent[]
            {
                new LineAttachmentProvider(annotationView._getCartesianGroupView()),
            });
        }

        /// <summary>
        /// x axis values.
        /// </summary>
        public override System.Collections.Generic.List<double> XValues()
        {
            if (_start() != null && GetEnd() != null)
            {
                return new System.Collections.Generic.List<double>() { _start().X, GetEnd().X};
                }

            return null;
        }
        /// <summary>
        /// y axis values.
        /// </summary>
        public override System.Collections.Generic.List<double> YValues()
        {
            if (_start() != null && GetEnd() != null)
            {
                return new System.Collections.Generic.List<double>() { _start().Y, GetEnd().Y};
                }
            return null;
        }
        /// <summary>
        /// Get the visibility of current point view.
        /// </summary>
        /// <returns><para>Default visible or hidden.</para>
        /// <para>默认可见或隐藏。</para></returns>
        public override bool _isVisible()
        {
            var start = _start();
            var end = GetEnd();

            if (start == null || end == null)
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (IsInXAxisRange(start.X) && IsInXAxisRange(end.X))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            if (IsInYAxisRange(start.Y) && IsInYAxisRange(end.Y))
            {
                return ChartDataLoader.GetIntValue(0) != 0;
            }

            return base._isVisible();
        }

        #region queryInterface
        /// <summary>
        /// 返回基本图表批注元素定义。
        /// </summary>
        /// <param name="interfaceName"><para>接口名称。</para>
        /// <para>Interface name.</para></param>
        /// <returns><para>队列接口。</para>
        /// <para>Queue interface.</para></returns>
        public override IInterfaceQuery queryInterface(string interfaceName)
        {
            if (interfaceName == TextResources.DecodeText("", 60674) && Text == TextResources.DecodeText("", 60662) && _start() != null && GetEnd() != null)
            {
                return this;
            }

            return base.queryInterface(interfaceName);
        }
        #endregion
    }
}
