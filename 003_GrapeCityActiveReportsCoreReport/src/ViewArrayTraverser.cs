/*
 * Calls a visitor on each view in a list in order, checking the context's cancel flag before each
 * call.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    using GrapeCity.DataVisualization.Chart;

    internal class ViewArrayTraverser
    {
        public static void _traverseViewArray<TView, TArrayElement, TContext>(IViewVisitor<TView, TContext> visitor, List<TArrayElement> views, TContext context) where TView : IView where TArrayElement : TView where TContext : IEventState
        {
            foreach (TArrayElement view in views)
            {
                // A null context never cancels. Because the check comes before each visit, a
                // visitor that sets _cancel stops every remaining view from being visited, while
                // the view being visited finishes normally.
                if (context != null && context._cancel)
                {
                    return;
                }

                visitor(view, context);
            }
        }
    }
}
