namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// A content range given by fixed offsets (twips) into an item of known size.
    /// </summary>
    public interface IStaticContentRange : IContentRange
    {
        float StartVertRange { get; }

        float EndVertRange { get; }

        float StartHorzRange { get; }

        float EndHorzRange { get; }

        bool CompleteItemHorizontally { get; }

        bool CompleteItemVertically { get; }

        int ItemWidth { get; }

        int ItemHeight { get; }
    }
}
