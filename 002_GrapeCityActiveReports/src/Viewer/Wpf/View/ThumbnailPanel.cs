/*
 * Hosts thumbnails in a templated VirtualViewsControl found under the part name Views.
 * OnApplyTemplate looks the part up, and ViewsInternal hands it to internal callers. The reference
 * stays null before the template is applied, or when the template has no VirtualViewsControl with
 * that name, so callers must allow for null.
 */
using GrapeCity.ActiveReports.Viewer.Wpf.View.MultiPage;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.ViewModel;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View
{
    /// <summary>
    /// Represents control for the thumbnail panel container.
    /// </summary>
	using System;
	using System.ComponentModel;
	using System.Windows;
	using System.Windows.Controls;
    [DesignTimeVisible(false)]
    [TemplatePart(Name = Views, Type = typeof(VirtualViewsControl))]
    public class ThumbnailPanel : Control
    {
        private const string Views = "Views";
        
        private VirtualViewsControl _views;

        /// <summary>
        /// Creates the instance of <see cref="ThumbnailPanel"/>.
        /// </summary>
        public ThumbnailPanel()
        {
            DefaultStyleKey = typeof(ThumbnailPanel);
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            _views = GetTemplateChild(Views) as VirtualViewsControl;
        }

        internal VirtualViewsControl ViewsInternal
        {
            get { return _views; }
        }
    }
}
