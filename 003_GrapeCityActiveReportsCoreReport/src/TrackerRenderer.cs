/*
 * Keeps a list of hit trackers and draws them on a render surface in the order they were appended;
 * its hit test never reports an element.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    using System.Collections.Generic;

    internal class TrackerRenderer : IRenderHitTest
    {
        private List<IHitTracker> trackers;

        public TrackerRenderer()
        {
            trackers = new List<IHitTracker>();
        }

        public void render(IRenderSurface surface)
        {
            foreach (var tracker in trackers)
            {
                tracker.Draw(surface);
            }
        }

        public PlotElementInfo hitTest(IPoint point)
        {
            return null;
        }

        public void _appendTracker(IHitTracker tracker)
        {
            ArrayExtensions.Push(trackers, new[] { tracker });
        }

        public void _removeTracker(IHitTracker tracker)
        {
            // Removes one entry at the position indexOf finds for the tracker.
            ArrayExtensions.splice(trackers, ArrayExtensions.indexOf(trackers, tracker), 1);
        }

        public void _reset()
        {
            // Replaces the list with a new empty one rather than clearing it.
            trackers = new List<IHitTracker>();
        }
    }
}
