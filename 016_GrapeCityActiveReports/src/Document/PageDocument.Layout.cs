/*
 * Gives GetService a new layout engine factory, bound to this document, each time
 * ILayoutEngineFactory is asked for.
 */
using System;
using GrapeCity.ActiveReports.Extensibility.Layout;
using GrapeCity.ActiveReports.Layout;

namespace GrapeCity.ActiveReports.Document
{
    public partial class PageDocument
    {
        partial void FindLayoutService(Type serviceType, ref object service)
        {
            // Any other type leaves service unset, so GetService returns null for it.
            if (serviceType == typeof(ILayoutEngineFactory))
                service = new LayoutEngineFactory(this);
        }
    }
}
