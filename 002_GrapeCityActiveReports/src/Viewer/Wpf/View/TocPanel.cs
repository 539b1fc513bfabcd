/*
 * Hosts a table of contents in a TreeView template part named TreeView and reports that tree's
 * selected item to internal code. SelectedItem reads the field set in OnApplyTemplate, so the
 * template must already be applied and must contain that part.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View
{
    /// <summary>
    /// Represents TocPanel control.
    /// </summary>
    [DesignTimeVisible(false)]
    [TemplatePart(Name = TreeView, Type = typeof(System.Windows.Controls.TreeView))]
    public class TocPanel : Control
    {
        private const string TreeView = "TreeView";
        private System.Windows.Controls.TreeView _treeView;
        public TocPanel()
        {
            DefaultStyleKey = typeof(TocPanel);
        }


        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _treeView = GetTemplateChild(TreeView) as System.Windows.Controls.TreeView;
        }

        internal object SelectedItem
        {
            get { return _treeView.SelectedItem; }
        }
    }
}
