namespace GrapeCity.ActiveReports.Document.Section.Adapter
{
    /// <summary>
    /// The canvas of a page of a section document, as formatted content draws on it: the page's draw canvas
    /// and the compatibility mode the report draws in.
    /// </summary>
    public sealed class RdfCanvas
    {
        public RdfCanvas(DrawCanvas canvas, CompatibilityModes compatibilityMode)
        {
            Canvas = canvas;
            CompatibilityMode = compatibilityMode;
        }

        public DrawCanvas Canvas { get; }

        public CompatibilityModes CompatibilityMode { get; }
    }
}
