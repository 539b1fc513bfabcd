/*
 * Renders a rectangle whose child items are produced through the shared factory, each in the
 * rectangle's own data scope.
 */
using System.Collections.Generic;
using System.Linq;
using GrapeCity.ActiveReports.Extensibility.Rendering.Components;
using GrapeCity.ActiveReports.Rendering.Components.Interfaces;

namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A rendered rectangle: its items in its scope, each at its place in the rectangle.
    /// </summary>
    internal sealed class RectangleInstance : ReportItemInstance, IReportItemContainer
    {
        private readonly IReportRenderingContext _context;
        private readonly PageReportModel.Rectangle _definition;

        public RectangleInstance(IReportRenderingContext context, PageReportModel.Rectangle definition, IDataScopeInternal dataScope)
            : base(context, definition, dataScope)
        {
            _context = context;
            _definition = definition;
        }

        /// <summary>
        /// Each enumeration creates new instances: a nested table or tablix gets its own region
        /// scope, and a nested rectangle recurses the same way.
        /// </summary>
        public IEnumerable<IReportItem> ReportItems => _definition.ReportItems.Select(item => Create(_context, item, DataScope));
    }
}
