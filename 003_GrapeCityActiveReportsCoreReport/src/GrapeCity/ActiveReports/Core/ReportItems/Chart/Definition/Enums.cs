namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Definition
{
    /// <summary>
    /// Specifies a set of colors for Chart series.
    /// </summary>
    /// <remarks>The list of available colors was sourced from <see href="https://jscharting.com/javascript-data-visualization-library/docs/options/api/enums/palette/?v=2.8.2363.30#color-palettes">JavaScript Charting Library API documentation</see>.</remarks>
    public enum ChartPalette
    {
        /// <summary>
        /// Use the Aspect color palette.
        /// </summary>
        Aspect,
        /// <summary>
        /// Use the Blue color palette.
        /// </summary>
        Blue,
        /// <summary>
        /// Uses the Blue2 color palette.
        /// </summary>
        Blue2,
        /// <summary>
        /// Uses the BlueGreen color palette.
        /// </summary>
        BlueGreen,
        /// <summary>
        /// Uses the BlueWarm color palette.
        /// </summary>
        BlueWarm,
        /// <summary>
        /// Uses the Cerulan color palette.
        /// </summary>
        Cerulan,
        /// <summary>
        /// Uses the Cocoa color palette.
        /// </summary>
        Cocoa,
        /// <summary>
        /// Uses the Coral color palette.
        /// </summary>
        Coral,
        /// <summary>
        /// Uses the Cyborg color palette.
        /// </summary>
        Cyborg,
        /// <summary>
        /// Uses the Dark color palette.
        /// </summary>
        Dark,
        /// <summary>
        /// Uses the Darkly color palette.
        /// </summary>
        Darkly,
        /// <summary>
        /// Uses the Flatly color palette.
        /// </summary>
        Flatly,
        /// <summary>
        /// Uses the Grayscale color palette.
        /// </summary>
        Grayscale,
        /// <summary>
        /// Uses the Green color palette.
        /// </summary>
        Green,
        /// <summary>
        /// Uses the GreenYellow color palette.
        /// </summary>
        GreenYellow,
        /// <summary>
        /// Uses the HighContrast color palette.
        /// </summary>
        HighContrast,
        /// <summary>
        /// Uses the Light color palette.
        /// </summary>
        Light,
        /// <summary>
        /// Uses the Marquee color palette.
        /// </summary>
        Marquee,
        /// <summary>
        /// Uses the Median color palette.
        /// </summary>
        Median,
        /// <summary>
        /// Uses the Midnight color palette.
        /// </summary>
        Midnight,
        /// <summary>
        /// Uses the Modern color palette.
        /// </summary>
        Modern,
        /// <summary>
        /// Uses the Office color palette.
        /// </summary>
        Office,
        /// <summary>
        /// Uses the Office2010 color palette.
        /// </summary>
        Office2010,
        /// <summary>
        /// Uses the Orange color palette.
        /// </summary>
        Orange,
        /// <summary>
        /// Uses the OrangeRed color palette.
        /// </summary>
        OrangeRed,
        /// <summary>
        /// Uses the Organic color palette.
        /// </summary>
        Organic,
        /// <summary>
        /// Uses the Paper color palette.
        /// </summary>
        Paper,
        /// <summary>
        /// Uses the Red color palette.
        /// </summary>
        Red,
        /// <summary>
        /// Uses the RedOrange color palette.
        /// </summary>
        RedOrange,
        /// <summary>
        /// Uses the RedViolet color palette.
        /// </summary>
        RedViolet,
        /// <summary>
        /// Uses the Slate color palette.
        /// </summary>
        Slate,
        /// <summary>
        /// Uses the Slipstream color palette.
        /// </summary>
        Slipstream,
        /// <summary>
        /// Uses the Standard color palette.
        /// </summary>
        Standard,
        /// <summary>
        /// Uses the Superhero color palette.
        /// </summary>
        Superhero,
        /// <summary>
        /// Uses the Violet color palette.
        /// </summary>
        Violet,
        /// <summary>
        /// Uses the Violet2 color palette.
        /// </summary>
        Violet2,
        /// <summary>
        /// Uses the Yellow color palette.
        /// </summary>
        Yellow,
        /// <summary>
        /// Uses the YellowOrange color palette.
        /// </summary>
        YellowOrange,
        /// <summary>
        /// Uses the Zen color palette.
        /// </summary>
        Zen,
        /// <summary>
        /// Uses a custom palette, specified by the <see cref="ChartSelections.Palette"/>.
        /// </summary>
        Custom,
    }

    /// <summary>
    /// Specifies how content that exceeds its bounds is handled.
    /// </summary>
    public enum ClippingMode
    {
        /// <summary>
        /// Clip the content.
        /// </summary>
        Clip,
        /// <summary>
        /// Fit the content.
        /// </summary>
        Fit,
        /// <summary>
        /// No clipping.
        /// </summary>
        None,
    }

    /// <summary>
    /// Specifies the detail level of a calculation.
    /// </summary>
    public enum DetailLevel
    {
        /// <summary>
        /// Total level.
        /// </summary>
        Total,
        /// <summary>
        /// Group level.
        /// </summary>
        Group,
        List,
        Item,
    }

    /// <summary>
    /// Specifies the horizontal alignment.
    /// </summary>
    public enum HAlign
    {
        /// <summary>
        /// Center alignment.
        /// </summary>
        Center,
        /// <summary>
        /// Left alignment.
        /// </summary>
        Left,
        /// <summary>
        /// Right alignment.
        /// </summary>
        Right,
    }

    /// <summary>
    /// Specifies how null values are shown.
    /// </summary>
    public enum ShowNulls
    {
        /// <summary>
        /// Connect the neighbouring points.
        /// </summary>
        Connected,
        /// <summary>
        /// Leave gaps.
        /// </summary>
        Gaps,
        /// <summary>
        /// Show as zeros.
        /// </summary>
        Zeros,
    }

    /// <summary>
    /// Specifies the sort direction.
    /// </summary>
    public enum SortType
    {
        /// <summary>
        /// No sorting.
        /// </summary>
        None,
        /// <summary>
        /// Ascending order.
        /// </summary>
        Ascending,
        /// <summary>
        /// Descending order.
        /// </summary>
        Descending,
    }

    /// <summary>
    /// Specifies the tick mark placement.
    /// </summary>
    public enum TickMark
    {
        /// <summary>
        /// No tick marks.
        /// </summary>
        None,
        /// <summary>
        /// Tick marks cross the axis.
        /// </summary>
        Cross,
        /// <summary>
        /// Tick marks inside.
        /// </summary>
        Inside,
        /// <summary>
        /// Tick marks outside.
        /// </summary>
        Outside,
    }

    /// <summary>
    /// Specifies the vertical alignment.
    /// </summary>
    public enum VAlign
    {
        /// <summary>
        /// Bottom alignment.
        /// </summary>
        Bottom,
        /// <summary>
        /// Middle alignment.
        /// </summary>
        Middle,
        /// <summary>
        /// Top alignment.
        /// </summary>
        Top,
    }
}
