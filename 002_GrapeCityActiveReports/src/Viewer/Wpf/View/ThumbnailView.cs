/*
 * A selectable item for a VirtualViewsControl that marks itself selected when a mouse button is
 * released over it, after the base handling has run. It also carries a PaperBrush dependency
 * property, transparent unless set, that callers or styles can assign.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Media;
using GrapeCity.ActiveReports.Viewer.Wpf.View.MultiPage;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View
{
    [DesignTimeVisible(false)]
    public class ThumbnailView : VirtualViewsControlItem
    {
        public ThumbnailView()
        {
            DefaultStyleKey = typeof(ThumbnailView);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            // Releasing any mouse button selects the item, not only the left button.
            IsSelected = true;
        }

        public static readonly System.Windows.DependencyProperty PaperBrushProperty =
            System.Windows.DependencyProperty.Register("PaperBrush", typeof(System.Windows.Media.Brush), typeof(ThumbnailView),
                new System.Windows.PropertyMetadata(System.Windows.Media.Brushes.Transparent));

        public System.Windows.Media.Brush PaperBrush
        {
            get { return (System.Windows.Media.Brush)this.GetValue(PaperBrushProperty); }
            set { this.SetValue(PaperBrushProperty, value); }
        }
    }
}
