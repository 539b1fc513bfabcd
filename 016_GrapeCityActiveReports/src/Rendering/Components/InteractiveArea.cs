namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A part of a laid-out item that reacts to the reader (an action or a tooltip over a region of the item, as part
    /// 003's charts give them). The engine's layout gives none: the viewer's detached areas list none.
    /// </summary>
    public class InteractiveArea
    {
        /// <summary>The number of the page the area is on.</summary>
        /// <summary>
        /// An area with its id, its region of the page (null when regions were not asked for), its action and tooltip.
        /// </summary>
        public InteractiveArea(string id, GrapeCity.ActiveReports.Drawing.RegionEx region, GrapeCity.ActiveReports.Extensibility.Rendering.Components.IAction action, Tooltip tooltip = null)
        {
            Id = id;
            Region = region;
            Action = action;
            Tooltip = tooltip;
        }

        public string Id { get; }

        public GrapeCity.ActiveReports.Drawing.RegionEx Region { get; }

        public GrapeCity.ActiveReports.Extensibility.Rendering.Components.IAction Action { get; }

        public Tooltip Tooltip { get; }

        /// <summary>
        /// The number of the page the area is on.
        /// </summary>
        public int PageNumber { get; set; }
    }
}
