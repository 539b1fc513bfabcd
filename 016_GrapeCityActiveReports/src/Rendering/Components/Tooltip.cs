namespace GrapeCity.ActiveReports.Rendering.Components
{
    /// <summary>
    /// The tooltip of an interactive area: its id, title and (HTML) content.
    /// </summary>
    public class Tooltip
    {
        public Tooltip(string id, string title, string content)
        {
            Id = id;
            Title = title;
            Content = content;
        }

        public string Id { get; }

        public string Title { get; }

        public string Content { get; }
    }
}
