/*
 * Sits between the sidebar UI and a shared ViewerModel. It builds the four child pane view models
 * and exposes visible/enabled flags per pane, most of which read and write the model directly. It
 * also maps the active tab to and from a numeric index. The TOC flags count only when the
 * document's bookmarks are a TocTreeNode with children, and the parameter flags only when the
 * report has parameters. Outside the design tool, the constructor subscribes to the model. Model
 * changes then re-raise the matching property-changed events, and the active tab falls back to the
 * first visible pane when the report changes or loses its parameters.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.ActiveReports.Rendering.Components.ToC;

namespace GrapeCity.Viewer.Common.ViewModel
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SidebarViewModel : ActiveModel
    {
        readonly ViewerModel _viewerModel;

        public SidebarViewModel(IApplicationContext applicationContext, ViewerModel model)
        {
            // Only the model is checked, because every property here reads through it;
            // applicationContext is handed to the child panes as given.
            if (model == null)
                throw new ArgumentNullException(nameof(model));
            _viewerModel = model;
            Toc = new TocViewModel(_viewerModel);
            ThumbnailsPane = new ThumbnailsViewModel(_viewerModel, applicationContext);
            SearchPane = new SearchPanelViewModel(_viewerModel, applicationContext);
            ParamsViewModel = new ParametersViewModel(_viewerModel);
            // In the design tool no listeners are registered, so none of the flags below raise
            // change notifications there.
            if (DesignToolEnvironment.NotInDesignTool)
                SubscribeToModelChanges();
        }

        private void SubscribeToModelChanges()
        {
            // Both parameter flags fold in HasParameters, so they are re-announced whenever it
            // flips. If the report lost its parameters while that tab was open, the tab moves to
            // the first remaining visible pane.
            _viewerModel.Listen(m => m.Report, r => r.HasParameters, () =>
            {
                if (!_viewerModel.Report.HasParameters)
                {
                    if (ActiveTab == SidebarTabs.Parameters)
                        ActiveTab = DefaultTab;
                }
                RaisePropertyChanged(() => ParamsPanelVisible);
                RaisePropertyChanged(() => ParamsPanelEnabled);
            });
            // Any new report resets the active tab to DefaultTab, whatever tab was open before.
            _viewerModel.Listen(m => m.Report, () => ActiveTab = DefaultTab);
            // Adding or removing bookmarks can change whether the root is a non-leaf TocTreeNode,
            // which the TOC flags depend on.
            _viewerModel.ListenCollection(m => m.Document, d => d.Bookmarks, (NotifyCollectionChangedEventArgs _) =>
            {
                RaisePropertyChanged(() => TocPanelVisible);
                RaisePropertyChanged(() => TocPanelEnabled);
            });
            // ActiveTab and ActiveTabIndex are both derived from ActiveSidebarPane, so each pane
            // change must notify both.
            _viewerModel.Listen(m => m.ActiveSidebarPane, () => RaisePropertyChanged(() => ActiveTab));
            _viewerModel.Listen(m => m.ActiveSidebarPane, () => RaisePropertyChanged(() => ActiveTabIndex));

            // Each model flag is re-raised under this class's property name so bindings to the
            // view model see the change.
            _viewerModel.Listen(m => m.IsParamsPanelEnabled, () => RaisePropertyChanged(() => ParamsPanelEnabled));
            _viewerModel.Listen(m => m.IsParamsPanelVisible, () => RaisePropertyChanged(() => ParamsPanelVisible));
            _viewerModel.Listen(m => m.IsTocVisible, () => RaisePropertyChanged(() => TocPanelVisible));
            _viewerModel.Listen(m => m.IsTocEnabled, () => RaisePropertyChanged(() => TocPanelEnabled));
            _viewerModel.Listen(m => m.IsSearchPanelVisible, () => RaisePropertyChanged(() => SearchPanelVisible));
            _viewerModel.Listen(m => m.IsSearchPanelEnabled, () => RaisePropertyChanged(() => SearchPanelEnabled));
            _viewerModel.Listen(m => m.IsThumbnailPanelVisible, () => RaisePropertyChanged(() => ThumbnailPanelVisible));
            _viewerModel.Listen(m => m.IsThumbnailPanelEnabled, () => RaisePropertyChanged(() => ThumbnailPanelEnabled));
        }

        /// <summary>
        /// Toc is an auto-property that raises no change notification, so a binding that already
        /// read Toc keeps the old instance until it reads again.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public void ReplaceTocViewModel(TocViewModel toc)
        {
            Toc = toc;
        }

        public TocViewModel Toc { get; private set; }

        public ThumbnailsViewModel ThumbnailsPane { get; private set; }

        public SearchPanelViewModel SearchPane { get; private set; }

        public ParametersViewModel ParamsViewModel { get; private set; }

        /// <summary>
        /// Visibility of the Table of contents pane
        /// </summary>
        public bool TocPanelVisible
        {
            get
            {
                // Null bookmarks, a non-TocTreeNode value or a leaf root all give false, even when
                // the model's IsTocVisible is true.
                if (!(_viewerModel.Document.Bookmarks is TocTreeNode node && !node.IsLeaf))
                    return false;
                return _viewerModel.IsTocVisible;
            }
            set
            {
                // Writes are dropped while there is no TOC, so the model flag keeps its previous
                // value.
                if (!(_viewerModel.Document.Bookmarks is TocTreeNode node && !node.IsLeaf))
                    return;
                _viewerModel.IsTocVisible = value;
            }
        }

        /// <summary>
        /// Enabled state of the Table of contents pane
        /// </summary>
        public bool TocPanelEnabled
        {
            get
            {
                if (!(_viewerModel.Document.Bookmarks is TocTreeNode node && !node.IsLeaf))
                    return false;
                return _viewerModel.IsTocEnabled;
            }
            set
            {
                if (!(_viewerModel.Document.Bookmarks is TocTreeNode node && !node.IsLeaf))
                    return;
                _viewerModel.IsTocEnabled = value;
            }
        }

        /// <summary>
        /// Visibility of the Thumbnails pane
        /// </summary>
        public bool ThumbnailPanelVisible
        {
            get => _viewerModel.IsThumbnailPanelVisible;
            set => _viewerModel.IsThumbnailPanelVisible = value;
        }

        /// <summary>
        /// Enabled state of the Thumbnails pane
        /// </summary>
        public bool ThumbnailPanelEnabled
        {
            get => _viewerModel.IsThumbnailPanelEnabled;
            set => _viewerModel.IsThumbnailPanelEnabled = value;
        }

        /// <summary>
        /// Visibility of the Search pane
        /// </summary>
        public bool SearchPanelVisible
        {
            get => _viewerModel.IsSearchPanelVisible;
            set => _viewerModel.IsSearchPanelVisible = value;
        }

        /// <summary>
        /// Enabled state of the search pane
        /// </summary>
        public bool SearchPanelEnabled
        {
            get => _viewerModel.IsSearchPanelEnabled;
            set => _viewerModel.IsSearchPanelEnabled = value;
        }

        /// <summary>
        /// Visibility of the parameters panel
        /// </summary>
        public bool ParamsPanelVisible
        {
            // True only when the model flag is set and the current report has parameters.
            get => _viewerModel.IsParamsPanelVisible && _viewerModel.Report.HasParameters;
            set
            {
                // Writes are ignored for a report without parameters, leaving the model flag
                // unchanged.
                if (_viewerModel.Report.HasParameters)
                    _viewerModel.IsParamsPanelVisible = value;
            }
        }

        /// <summary>
        /// Enabled state of the parameters panel
        /// </summary>
        public bool ParamsPanelEnabled
        {
            get => _viewerModel.IsParamsPanelEnabled && _viewerModel.Report.HasParameters;
            set
            {
                if (_viewerModel.Report.HasParameters)
                    _viewerModel.IsParamsPanelEnabled = value;
            }
        }

        /// <summary>
        /// Active tab
        /// </summary>
        public SidebarTabs ActiveTab
        {
            // Stored on the model rather than locally, so the model's ActiveSidebarPane listener
            // is what raises the change events.
            get => _viewerModel.ActiveSidebarPane;
            set => _viewerModel.ActiveSidebarPane = value;
        }

        public int ActiveTabIndex
        {
            get => SidebarTabToIndex(ActiveTab);
            set => ActiveTab = IndexToSidebar(value);
        }

        private SidebarTabs IndexToSidebar(int index)
        {
            // Indices outside 0 to 3 resolve to the current tab, so setting ActiveTabIndex to -1
            // or 4 writes the same tab back.
            if (index < 0 || index > 3)
                return ActiveTab;
            switch (index)
            {
                case 0:
                    return SidebarTabs.Thumbs;
                case 1:
                    return SidebarTabs.Toc;
                case 2:
                    return SidebarTabs.Search;
                case 3:
                    return SidebarTabs.Parameters;
            }
            return ActiveTab;
        }

        /// <summary>
        /// Thumbs, Toc and Search map to 0, 1 and 2; every other value, None included, maps to 3.
        /// Reading index 3 for None and writing it back therefore selects Parameters.
        /// </summary>
        static int SidebarTabToIndex(SidebarTabs tab)
        {
            switch (tab)
            {
                case SidebarTabs.Thumbs:
                    return 0;
                case SidebarTabs.Toc:
                    return 1;
                case SidebarTabs.Search:
                    return 2;
            }
            return 3;
        }

        /// <summary>
        /// Picks the first visible pane in the order Thumbs, Toc, Search, Parameters. For example,
        /// with thumbnails hidden, no TOC bookmarks and search visible, the result is Search. With
        /// nothing visible it is None.
        /// </summary>
        SidebarTabs DefaultTab
        {
            get
            {
                if (ThumbnailPanelVisible)
                    return SidebarTabs.Thumbs;
                if (TocPanelVisible)
                    return SidebarTabs.Toc;
                if (SearchPanelVisible)
                    return SidebarTabs.Search;
                if (ParamsPanelVisible)
                    return SidebarTabs.Parameters;
                return SidebarTabs.None;
            }
        }
    }
}
