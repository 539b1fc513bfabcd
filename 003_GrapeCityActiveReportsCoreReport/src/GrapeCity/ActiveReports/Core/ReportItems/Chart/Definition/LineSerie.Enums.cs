namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies the line aspect of a serie. 
    /// </summary>
    public enum LineAspect
    {
        /// <summary>
        /// Uses default line aspect.
        /// </summary>
        Default,
        /// <summary>
        /// Uses smooth curve.
        /// </summary>
        Spline,
        /// <summary>
        /// Uses vertical and horizontal line segments in the middle of each step to connect points.
        /// </summary>
        StepCenter,
        /// <summary>
        /// Uses vertical and horizontal line segments on the left of each step to connect points.
        /// </summary>
        StepLeft,
        /// <summary>
        /// Uses vertical and horizontal line segments on the right of each step to connect points.
        /// </summary>
        StepRight,
    }

    /// <summary>
    /// Specifies the position of a line serie items on the category axis.
    /// </summary>
    public enum LinePosition
    {
        /// <summary>
        /// Lines positioned automatically between category ticks.
        /// </summary>
        Auto,
        /// <summary>
        /// Lines positioned center at category ticks.
        /// </summary>
        Center,
        Inside,
        Outside,
    }

    /// <summary>
    /// Specifies the line serie's line style.
    /// </summary>
    public enum LineStyle
    {
        /// <summary>
        /// No line
        /// </summary>
        None,
        /// <summary>
        /// Dotted
        /// </summary>
        Dotted,
        /// <summary>
        /// Dashed
        /// </summary>
        Dashed,
        /// <summary>
        /// Solid
        /// </summary>
        Solid,
        /// <summary>
        /// Dash-dot
        /// </summary>
        DashDot,
        /// <summary>
        /// Dash-dot-dot
        /// </summary>
        DashDotDot,
    }

    /// <summary>
    /// Specifies the line serie's marker shape.
    /// </summary>
    public enum MarkerShape
    {
        /// <summary>
        /// Use default marker shape.
        /// </summary>
        Auto,
        /// <summary>
        /// Dot (round)
        /// </summary>
        Dot,
        /// <summary>
        /// Box (rectangle)
        /// </summary>
        Box,
        /// <summary>
        /// Diamond
        /// </summary>
        Diamond,
        /// <summary>
        /// Triangle
        /// </summary>
        Triangle,
        /// <summary>
        /// X
        /// </summary>
        X,
        /// <summary>
        /// Dash (horizontal bar)
        /// </summary>
        Dash,
        /// <summary>
        /// Plus (it looks like X lying on side)
        /// </summary>
        Plus,
    }
}
