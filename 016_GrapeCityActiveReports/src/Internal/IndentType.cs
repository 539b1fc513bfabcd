namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Which indent of a paragraph of rich text.
    /// </summary>
    public enum IndentType
    {
        Left,
        Right,
        Hanging
    }
}
