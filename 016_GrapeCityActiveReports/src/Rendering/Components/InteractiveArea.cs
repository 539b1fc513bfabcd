namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// A part of a laid-out item that reacts to the reader (an action or a tooltip over a region of the item, as part
    /// 003's charts give them). The engine's layout gives none: the viewer's detached areas list none.
    /// </summary>
    public class InteractiveArea
    {
        /// <summary>The number of the page the area is on.</summary>
        public int PageNumber { get; set; }
    }
}
