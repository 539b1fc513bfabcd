namespace GrapeCity.ActiveReports.Extensibility.Layout
{
    /// <summary>
    /// One laid-out page, sizes in twips (1440 per inch): its header, body and footer areas.
    /// </summary>
    public interface ILayoutPage
    {
        int PageNumber { get; }

        float Width { get; }

        float Height { get; }

        ILayoutArea Header { get; }

        ILayoutArea BodyArea { get; }

        ILayoutArea Footer { get; }
    }
}
