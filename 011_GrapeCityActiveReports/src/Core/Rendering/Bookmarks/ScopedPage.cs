using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.PageReportModel;
using GrapeCity.ActiveReports.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    /// <summary>
    /// A page of a fixed page in one content's scope: its items rendered there, each at its place on the page.
    /// </summary>
    internal sealed class ScopedPage : IDefinedPage
    {
        private readonly IReportRenderingContext _context;
        private readonly IDataScopeInternal _dataScope;

        public ScopedPage(IReportRenderingContext context, Page definition, IDataScopeInternal dataScope)
        {
            _context = context;
            Definition = definition;
            _dataScope = dataScope;
        }

        public Page Definition { get; }

        /// <summary>A page of the template is never hidden.</summary>
        public bool Hidden => false;

        public bool ThrowIfPlaceHoldersEmpty => false;

        public IEnumerable<IReportItem> ReportItems => Definition.ReportItems.Select(item => ReportItemInstance.Create(_context, item, _dataScope));
    }
}
