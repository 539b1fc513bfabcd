/*
 * Wraps one chart annotation as an overlay view on a plot. It holds the annotation object and the
 * plot view it came from, and passes layout, rendering, hit testing and some interface queries on
 * to the annotation. _refresh is the common path after a change: it runs OnAnnotationChanged, then
 * ApplyAnnotationStyle. That style starts from the owner's annotation style plus this view's
 * data-point style, and fill and stroke are overridden while the view is hovered. Most members do
 * nothing until an annotation is set, either through _updateAnnotation or by a subclass writing
 * the protected Annotation field.
 */
using GrapeCity.DataVisualization.Chart;
using grapecity.ec.viewmodel.i;
using grapecity.ec.viewmodel.i.i;
using GrapeCity.ActiveReports.Core.I.I.I;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class AnnotationBase : OverlayViewBase2<IAnnotationViewDefinition>, IAnnotationView, IOverlayView2, IView, IInterfaceQuery, IHoverable, IIdentifiable, IConditionalFormattingHost, IElementView, IChartBinding
    {
		/// <summary>
		/// Taken once from the definition's _getPlotView in the constructor and returned as the
		/// parent view; no code in this class reassigns it.
		/// </summary>
		protected IView PlotView;
		protected IAnnotation Annotation = null;
		private string attachmentId = null;

		public AnnotationBase(IAnnotationViewDefinition view) : base(view)
		{
			PlotView = view._getPlotView();
		}
		public override IView _getParentView()
		{
			return PlotView;
		}
		public IAnnotation _getAnnotation()
		{
			return Annotation;
		}
		public void _updateAnnotation(IAnnotation annotation)
		{
			// A null argument is ignored, so the current annotation is kept rather than cleared.
			if(annotation != null)
			{
				Annotation = annotation;
			}
		}
		/// <summary>
		/// Text that does not parse comes back unchanged. Parsed text is evaluated with this view's
		/// formatter as the identifier resolver and with the owner's plot and plugin collections,
		/// and a null result becomes an empty string.
		/// </summary>
		public string _parseExcelExpression(string expr)
		{
			ExpressionParser syntaxEngine = ExpressionParser._defaultSyntaxEngine();
			IExpressionSyntax exp = syntaxEngine.parse(expr);
			if(exp == null)
			{
				return expr;
			}
			IIdentifierResolver context = GetFormatter();
			AggregateValue value = syntaxEngine.evaluate(exp, context, Owner._getDefinition()._getPlotDefinition()._plotConfigOption.plugins, Owner._getDefinition()._pluginCollection);
			if(value != null)
			{
				return value.toString();
			}
			return "";
		}
		protected string Text {
			get { return this.attachmentId; }
		}
		public void _destruct()
		{
			if(this.Annotation != null)
			{
				this.Annotation._destruct();
			}
		}
		/// <summary>
		/// Returns true only when an annotation and a manager both exist and Bind yields a node.
		/// Only then is _onAttached called and cid recorded, which the Text property later returns.
		/// </summary>
		public bool _bindAttachmentManager(AttachmentAgentManager manager, string cid)
		{
			var rtr = false;
			if(this.Annotation != null)
			{
				if(manager != null)
				{
					var n = this.Annotation.Bind(new AttachmentAgentGroup(manager, this));
					if(n != null)
					{
						n._onAttached(this);
						rtr = true;
						this.attachmentId = cid;
					}
				}
			}
			return rtr;
		}
		public override void _runConditionalFormatRules()
		{
			var f = new ConditionalFormattingApplier2();
			f._apply(this);
			// Refreshing after the rules run lets the formatting they applied reach the
			// annotation's style.
			this._refresh();
		}
		/// <summary>
		/// True whenever an annotation exists, except when the plot view is an IChartPointView
		/// whose _isFiltered reports true.
		/// </summary>
		protected virtual bool IsFilteredOut()
		{
			if(this.Annotation == null)
			{
				return false;
			}
			IView pv = this.PlotView;
			if(pv is IChartPointView)
			{
				if(((IChartPointView)pv)._isFiltered())
				{
					return false;
				}
			}
			return true;
		}
		protected virtual void OnAnnotationChanged(IAnnotation a)
		{
		}
		protected virtual void ApplyAnnotationStyle(IAnnotation a)
		{
			ChartColor hoverColor = default;
			// The hover fill and stroke go onto the style that _cloneOf returns, not onto the
			// style the owner returns.
			IStyle2 st = ShapeStyleCloner._styleCloneMaker._cloneOf(Owner._annotationStyle());
			ChartOptionConverter._applyDataPointStyleOption(st, internalStyleModel);
			if(this._isHover())
			{
				hoverColor = new ChartColor(TextResources.DecodeText("ғҐ籜翀", 61862));
				StyleBuilder._applyFill(st, hoverColor);
				StyleBuilder._applyStroke(st, hoverColor);
			}
			a._applyCustomStyle(st);
		}
		public void _refresh()
		{
			this.OnAnnotationChanged(this.Annotation);
			this.ApplyAnnotationStyle(this.Annotation);
		}
		protected virtual void OnLayoutChanged()
		{
		}
		/// <summary>
		/// When IsFilteredOut is true, the annotation is laid out and OnLayoutChanged runs.
		/// Otherwise a matrix annotation only has its matrix set to null, which stops
		/// MatrixAnnotation from rendering.
		/// </summary>
		protected override void LayoutContent(IRenderSurface a, IRenderState b)
		{
			if(this.IsFilteredOut())
			{
				Annotation._layout(a, b);
				OnLayoutChanged();
				return;
			}
			if(Annotation is IMatrixAnnotation matrixAnnotation)
			{
				matrixAnnotation._updateMatrix(null);
			}
		}
		protected virtual bool HasAnnotation()
		{
			if(this.Annotation == null)
			{
				return false;
			}
			return true;
		}
		protected override void RenderContent(IRenderSurface a, IRenderState b)
		{
			if(this.HasAnnotation())
			{
				Annotation._render(a, b);
			}
		}
		public override IInterfaceQuery queryInterface(string z)
		{
			// Only for this one key is the annotation asked first; a null answer falls back to the
			// base lookup.
			if(z == TextResources.DecodeText("", 60246))
			{
				if(this.Annotation != null)
				{
					IInterfaceQuery zz = this.Annotation.queryInterface(z);
					if(zz != null)
					{
						return zz;
					}
				}
			}
			return base.queryInterface(z);
		}
		/// <summary>
		/// A hit needs a matching z level and a point on the annotation's stroke. A non-null
		/// predicate that rejects the built element info also yields null.
		/// </summary>
		public override PlotElementInfo _hitTest(IPoint a, int b, IPredicate<PlotElementInfo> c)
		{
			if(this._zLevel != b)
			{
				return null;
			}
			var anno = this.Annotation;
			if(anno != null)
			{
				if(anno._containStroke(a))
				{
					PlotElementInfo f = new PlotElementInfo(a, this, this, GrapeCity.DataVisualization.Options.ElementType.Annotation, null);
					if(c != null && !c.predicate(f))
					{
						return null;
					}
					return f;
				}
			}
			return null;
		}
		public IAnnotationViewDefinition _getAnnotationOverlayView()
		{
			return Owner;
		}
		public override IOverlayViewBase _getOverlayView()
		{
			return Owner;
		}
	}
}
