/*
 * Converts a notification collection of page views into a live collection of page models for
 * binding, with one PageModel per view and an empty caption. Setting a model's Zoom raises its
 * change. The callback registered through Listen then pushes the value into the view when it is an
 * image page view, and signals PageView as changed so bindings redraw the page.
 */
using System.Collections.ObjectModel;
using GrapeCity.ActiveReports.Viewer.Wpf.Internal;
using GrapeCity.ActiveReports.Viewer.Wpf.View.MultiPage;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Implementation;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.ActiveReports.Converters
{
    public class PagesCollectionConverter : AdapterConverter<INotificationCollection<PageView>, ObservableCollection<IPageModel>>
    {
        public PagesCollectionConverter() : base(Convert)
        {
        }

        private class PageModel : ActiveModel, IPageModel
        {
          private double _zoom = 1d;

          public PageModel() {
            this.Listen(vm => vm.Zoom, () => {
              var imageView = PageView as RasteredDocumentRenderer.IImagePageView;
              if (imageView != null)
                imageView.Zoom = this._zoom;
              this.RaisePropertyChanged(() => this.PageView);
            });
          }

          public PageView PageView { get; set; }

          public double Zoom {
            get => this._zoom;
            set {
              this._zoom = value;
              this.RaisePropertyChanged(() => this.Zoom);
            }
          }

          public string Caption { get; set; }

          public override bool Equals(object obj)
          {
            var typed = obj as PageModel;
            return typed != null && typed.Caption == Caption && typed.PageView.Equals(PageView);
          }

          public override int GetHashCode()
          {
            // A null Caption hashes like the empty string, and a null PageView contributes the
            // constant 397, so models without a view still produce a hash.
            return (Caption ?? string.Empty).GetHashCode() ^ (PageView != null ? PageView.GetHashCode() : 397);
          }
        }

        private static NotificationCollectionAdapter<PageView, IPageModel> Convert(INotificationCollection<PageView> views)
        {
          return new NotificationCollectionAdapter<PageView, IPageModel>(views, (view, i) => new PageModel()
            {
              Caption = string.Empty,
              PageView = view
            });
        }
    }
}
