namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// How a box is laid out: in a line with others (inline) or on lines of its own (block).
    /// </summary>
    internal enum BoxType
    {
        Inline,
        Block
    }
}
