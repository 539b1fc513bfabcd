/*
 * Displays one report page inside a templated ZoomView, draws search-hit rectangles over it on a
 * Canvas, and connects a fixed set of scroll behaviors to the ZoomView's scroll viewer. A
 * SinglePageViewModel arrives through DataContext. Its property changes are subscribed to and
 * routed to scroll resets, behavior enabling and highlight redraws. Those subscriptions are
 * released when the data context changes again or Dispose is called. Template parts are looked up
 * in OnApplyTemplate, so most updates check them for null and do nothing until the template
 * exists. Setting PageView recomputes the border thickness, the highlight rectangles and
 * PageViewSize.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using GrapeCity.ActiveReports.Framework;
using GrapeCity.ActiveReports.Viewer.Wpf.Internal;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.ViewModel;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using GrapeCity.ActiveReports.Framework.Behaviors;
using GrapeCity.ActiveReports.Framework.Implementation;
using Point = System.Windows.Point; using Rect = System.Windows.Rect; using Size = System.Windows.Size;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View
{
    /// <summary>
    /// Represents control for the single page viewer.
    /// </summary>
    [DesignTimeVisible(false)]
    [TemplatePart(Name = PageBorder, Type = typeof(Border))]
    [TemplatePart(Name = ZoomView, Type = typeof(ZoomView))]
    [TemplatePart(Name = HighlightPage, Type = typeof(ContentControl))]
    public class SinglePageViewer: Control, IDisposable
    {
        private const string PageBorder = "PageBorder";
        private const string ZoomView = "ZoomView";
        private const string HighlightPage = "HighlightPage";

        /// <summary>
        /// Name of an optional template part; when it is present, OnApplyTemplate sets its bitmap
        /// scaling and edge mode.
        /// </summary>
        private const string Content = "Content";
        private const double StrokeThickness = 1;
        private ZoomView _zoomView;
        private Border _border;
        /// <summary>
        /// With StrokeThickness of 1 this is one unit per side; UpdateBorderThickness scales it by
        /// zoom, while PageViewChanged adds it unscaled to PageViewSize.
        /// </summary>
        private static readonly Thickness PageViewBorderThickness = new Thickness(StrokeThickness);
        private static readonly Thickness DashboardPageViewBorderThickness = new Thickness(0);

        private PageViewerRenderContext _renderContext;

        
        /// <summary>
        /// AttachBehaviors rebuilds this list each time the template is applied; UpdateBehaviors
        /// points every entry at the ZoomView's scroll viewer and sets IsEnabled.
        /// </summary>
        private readonly IList<ScrollBehavior> _behaviors = new List<ScrollBehavior>();
        private ContentControl _highlightPage;
        private PanModeBehavior _panModeBehavior;
        private NavigationBehavior _navigationBehavior;

        private SinglePageViewModel _viewModel;

        /// <summary>
        /// Holds the subscriptions to the current view model; it is disposed and replaced whenever
        /// DataContext changes.
        /// </summary>
        private DisposablesCollection _disposables = new DisposablesCollection();

        /// <summary>
        /// Creates the instance of <see cref="SinglePageViewer"/>.
        /// </summary>
        public SinglePageViewer()
        {
            DefaultStyleKey = typeof(SinglePageViewer);
            // In the designer no DataContext handler is attached, so no view model is ever picked
            // up.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            DataContextChanged += OnDataContextChanged;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _zoomView = GetTemplateChild(ZoomView) as ZoomView;
            _border = GetTemplateChild(PageBorder) as Border;
            _highlightPage = GetTemplateChild(HighlightPage) as ContentControl;
            // The empty Canvas is where UpdateHighlightPage places its rectangles; if the part is
            // missing, highlighting is skipped.
            if (_highlightPage != null)
                _highlightPage.Content = new Canvas();
            // The ZoomView's scroll viewer may exist only after the ZoomView's own template is
            // applied, so behaviors are refreshed again at that point.
            if (_zoomView != null)
                _zoomView.ApplyTemplate += OnZoomViewApplyTemplate;

            AttachBehaviors(out _panModeBehavior, out _navigationBehavior);
            UpdateBehaviors();

            var contentControl = GetTemplateChild(Content);
            if (contentControl != null)
            {
                // Page bitmaps scaled by zoom are drawn with nearest-neighbor sampling and without
                // antialiased edges, instead of being smoothed.
                RenderOptions.SetBitmapScalingMode(contentControl, BitmapScalingMode.NearestNeighbor);
                RenderOptions.SetEdgeMode(contentControl, EdgeMode.Aliased);
            }
        }

        private void OnZoomViewApplyTemplate(object sender, EventArgs e)
        {
            UpdateBehaviors();
        }

        /// <summary>
        /// The flag is copied only when it differs, so an unchanged value does not reassign the
        /// ZoomView property.
        /// </summary>
        private void UpdateScrollbarEnabled()
        {
            if(_zoomView != null && _viewModel != null)
                if(_zoomView.ScrollbarEnabled != _viewModel.ScrollbarEnabled)
                    _zoomView.ScrollbarEnabled = _viewModel.ScrollbarEnabled;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs dependencyPropertyChangedEventArgs)
        {
            _viewModel = DataContext as SinglePageViewModel;

            // Previous subscriptions are released before the new view model is used, so an old
            // view model no longer drives this control.
            _disposables.Dispose();
            _disposables = new DisposablesCollection();

            // A data context that is not a SinglePageViewModel leaves the control without view
            // model subscriptions.
            if (_viewModel != null)
            {
                _disposables = new DisposablesCollection {
                    _viewModel.Listen(m => m.ScrollbarEnabled, () => { UpdateScrollbarEnabled(); }),
                    _viewModel.Listen(m => m.Document, () =>
                    {
                        if (_zoomView != null)
                            _zoomView.ResetScroll();
                    }),
                    _viewModel.Listen(m => m.PageView, () =>
                    {
                        // A page change resets scrolling only when the view model asks for it
                        // through RepositionPage, whereas a document change always resets it.
                        if (_viewModel.RepositionPage)
                            _zoomView.ResetScroll();
                    }),
                    _viewModel.Listen(m => m.MouseMode, UpdateBehaviors),
                    _viewModel.Listen(m => m.IsUIEnabled, UpdateBehaviors),
                    _viewModel.Observe(m => m.ScrollArea, null, r =>
                    {
                        if (_zoomView != null)
                            _zoomView.ScrollTo(r);
                    }),
                    _viewModel.ListenCollection(m => m.Highlight,
                        (NotifyCollectionChangedEventArgs args) => UpdateHighlightPage())
                };
                // These delegates let the view model read and set the ZoomView's scroll offset
                // without holding a reference to it.
                _viewModel.SetScrollPositionGetter(() => _zoomView.ScrollOffset);
                _viewModel.SetScrollPositionSetter((point) => { _zoomView.ScrollOffset = point; });
                UpdateScrollbarEnabled();
                UpdateBehaviors();
            }
        }

        /// <summary>
        /// Rebuilds every highlight rectangle from scratch on each call; it runs when the Highlight
        /// collection changes and when PageView changes while the control is visible.
        /// </summary>
        private void UpdateHighlightPage()
        {
            if (_highlightPage == null)
                return;

            var canvas = _highlightPage.Content as Canvas;

            if (canvas == null)
                return;

            // The canvas is cleared first, so a null highlight page removes the previous
            // rectangles from the screen.
            canvas.Children.Clear();

            var highlightPage = _viewModel.HighlightPage;
            if (highlightPage == null)
                return;

            var pageView = _viewModel.PageView;
            if (pageView == null)
                return;

            Brush foregroundBrush = new SolidColorBrush(_viewModel.SearchResultForeColor.ToWpfSystem());
            Brush backgroundBrush = new SolidColorBrush(_viewModel.SearchResultBackColor.ToWpfSystem());

            var isRightToLeft = FlowDirection == FlowDirection.RightToLeft;

            foreach (var area in highlightPage.Areas)
            {
                // Each area is clipped to the page rectangle, so a hit that extends past the page
                // edge is drawn only up to that edge.
                var bounds = new Rect(new Point(), pageView.Size.ToWpfSystem());
                var rect = area.Bounds.ToWpfSystem();
                rect.Intersect(bounds);
                // In right-to-left layout the rectangle is mirrored across the page width: on a
                // page 8.5 wide, an area at X 1 with width 2 moves to X 8.5 - 1 - 2 = 5.5.
                if (isRightToLeft)
                    rect.X = bounds.Width - rect.Left - rect.Width;
                var rect2 = rect.ToWpfRenderSystem();
                var rectangle = new System.Windows.Shapes.Rectangle()
                {
                    Height = rect2.Height * _viewModel.Zoom,
                    Width = rect2.Width * _viewModel.Zoom,
                    StrokeThickness = StrokeThickness,
                    Stroke = foregroundBrush,
                    Fill = backgroundBrush,
                };
                var left = rect2.Left * _viewModel.Zoom;
                if(isRightToLeft)
                    left = Math.Floor(left);//for avoid .5 value
                Canvas.SetLeft(rectangle, left);
                Canvas.SetTop(rectangle, rect2.Top * _viewModel.Zoom);
                canvas.Children.Add(rectangle);
            }
        }

        /// <summary>
        /// Identifies the <see cref="IsUIEnabled"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty IsUIEnabledProperty = DependencyProperty.Register("IsUIEnabled", typeof(bool), typeof(SinglePageViewer), new PropertyMetadata(false));

        /// <summary>
        /// Gets or sets a value indicating whether it is possible to interact with the viewer UI.
        /// </summary>
        public bool IsUIEnabled
        {
            get { return (bool)GetValue(IsUIEnabledProperty); }
            set { SetValue(IsUIEnabledProperty, value); }
        }

        /// <summary>
        /// Dashboard pages get no border. Otherwise each side is the base thickness times zoom, so
        /// zoom 1.5 gives 1.5 per side; without the PageBorder template part the property is left
        /// unchanged.
        /// </summary>
        private void UpdateBorderThickness()
        {
            if (_viewModel.IsDashboard)
            {
                PageBorderThickness = DashboardPageViewBorderThickness;
                return;
            }
            
            if (_border == null)
                return;

            var zoom = _viewModel.Zoom;
            
            PageBorderThickness = new Thickness(PageViewBorderThickness.Left * zoom,
                PageViewBorderThickness.Top * zoom,
                PageViewBorderThickness.Right * zoom,
                PageViewBorderThickness.Bottom * zoom);
        }

        /// <summary>
        /// Pan is enabled only in Pan mouse mode; every other behavior is enabled whenever the UI
        /// is enabled and the ZoomView has a scroll viewer. Without a view model nothing changes.
        /// It also copies the view model's IsUIEnabled onto this control's IsUIEnabled.
        /// </summary>
        private void UpdateBehaviors()
        {
            if (_viewModel == null)
                return;
            IsUIEnabled = _viewModel.IsUIEnabled;
            var hasScrollViewer = _zoomView?.ScrollViewer != null;
            foreach (var behavior in _behaviors)
            {
                // HostObject is set even when ScrollViewer is null; in that case hasScrollViewer
                // keeps the behavior disabled.
                if (_zoomView != null)
                    behavior.HostObject = _zoomView.ScrollViewer;

                if (behavior is PanModeBehavior)
                {
                    behavior.IsEnabled = hasScrollViewer && _viewModel.IsUIEnabled && _viewModel.MouseMode == MouseMode.Pan;
                    continue;
                }
                behavior.IsEnabled = hasScrollViewer && _viewModel.IsUIEnabled;
            
            }
        }

        private void AttachBehaviors(out PanModeBehavior panModeBehavior, out NavigationBehavior navigationBehavior)
        {
            // Clearing first means that reapplying the template replaces the behaviors instead of
            // adding duplicates.
            _behaviors.Clear();
            var copyBehavior = new CopySelectBehavior();
            _behaviors.Add(copyBehavior);
            
            var documentBehavior = new DocumentBehavior();
            _behaviors.Add(documentBehavior);
            
            var wheelZoomBehavior = new MouseWheelZoomBehavior();
            _behaviors.Add(wheelZoomBehavior);

            var changeViewTypeBehavior = new ChangeViewTypeBehavior();
            _behaviors.Add(changeViewTypeBehavior);

            // The navigation and pan behaviors are also returned through out parameters, so the
            // control keeps direct references to them.
            navigationBehavior = new NavigationBehavior();
            _behaviors.Add(navigationBehavior);

            panModeBehavior = new PanModeBehavior();
            _behaviors.Add(panModeBehavior);
        }

        /// <summary>
        /// Dispose control
        /// </summary>
        public void Dispose()
        {
            // Releases the view model subscriptions; the DataContextChanged handler stays
            // attached, so a later data context change subscribes again.
            _disposables.Dispose();
        }
        
        /// <summary>
        /// Identifies the <see cref="PageView"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PageViewProperty = DependencyProperty.Register("PageView", typeof(PageView), typeof(SinglePageViewer), new PropertyMetadata(PageViewChanged));

        /// <summary>
        /// Identifies the <see cref="PageViewSize"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PageViewSizeProperty = DependencyProperty.Register("PageViewSize", typeof(Size), typeof(SinglePageViewer), new PropertyMetadata(Size.Empty));
        
        /// <summary>
        /// Identifies the <see cref="PageBorderThickness"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty PageBorderThicknessProperty = DependencyProperty.Register("PageBorderThickness", typeof(Thickness), typeof(SinglePageViewer), new PropertyMetadata(PageViewBorderThickness));

        /// <summary>
        /// Runs on every PageView change, including a change to null.
        /// </summary>
        private static void PageViewChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var viewer = (SinglePageViewer)d;
            var value = (PageView)e.NewValue;

            viewer.UpdateBorderThickness();

            // update highlight
            if (viewer.Visibility == Visibility.Visible)
            {
                viewer.UpdateHighlightPage();
            }

            // When the border part is present, the page size is multiplied by 96 and the unscaled
            // border is added: an 8.5 by 11 page gives 8.5*96 + 2 = 818 by 11*96 + 2 = 1058.
            if (value != null && viewer._border != null && value.Size.Width > 0 && value.Size.Height > 0 && viewer._zoomView != null)
            {
                var borderHeight = PageViewBorderThickness.Bottom + PageViewBorderThickness.Top;
                var borderWidth = PageViewBorderThickness.Left + PageViewBorderThickness.Right;
                viewer.PageViewSize = new Size(value.Size.Width * 96 + borderWidth, value.Size.Height * 96 + borderHeight);
                return;
            }

            // Without the border part, the scaled size is used alone, such as 816 by 1056; a null
            // page, a zero or negative dimension, or a missing ZoomView leaves PageViewSize empty.
            if (value != null && value.Size.Width > 0 && value.Size.Height > 0 && viewer._zoomView != null)
            {
                viewer.PageViewSize = new Size(value.Size.Width * 96, value.Size.Height * 96);
                return;
            }
            viewer.PageViewSize = Size.Empty;
        }

        public PageViewerRenderContext RenderContext
        {
            // The context is created on the first read, and the same instance is returned
            // afterwards.
            get { return _renderContext ?? (_renderContext = new PageViewerRenderContext()); }

        }

        /// <summary>
        /// Gets or sets the current page of the viewer.
        /// </summary>
        public PageView PageView
        {
            get { return (PageView)GetValue(PageViewProperty); }
            set { SetValue(PageViewProperty, value); }
        }

        /// <summary>
        /// Gets or sets the size of the page in the viewer.
        /// </summary>
        public Size PageViewSize
        {
            get { return (Size)GetValue(PageViewSizeProperty); }
            set { SetValue(PageViewSizeProperty, value); }
        }

        /// <summary>
        /// Gets or sets the border thickness of the page to the viewer.
        /// </summary>
        public Thickness PageBorderThickness
        {
            get { return (Thickness)GetValue(PageBorderThicknessProperty); }
            set { SetValue(PageBorderThicknessProperty, value); }
        }

        /// <summary>
        /// These internal accessors expose template parts and the view model to tests; they return
        /// null until the template or the data context supplies them.
        /// </summary>
        internal ContentControl HighlightPageForTests
        {
            get { return _highlightPage; }
        }

        internal ZoomView ZoomViewForTest
        {
            get { return _zoomView; }
        }

        internal SinglePageViewModel ViewModelForTest
        {
            get { return _viewModel; }
        }
    }
}
