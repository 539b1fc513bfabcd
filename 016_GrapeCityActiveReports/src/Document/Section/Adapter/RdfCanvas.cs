namespace GrapeCity.ActiveReports.Document.Section.Adapter
{
    /// <summary>
    /// The canvas of a page of a section document, as formatted content draws on it: the page's draw canvas
    /// and the compatibility mode the report draws in.
    /// </summary>
    public class RdfCanvas
    {
        private readonly System.Collections.Generic.Stack<System.Numerics.Matrix3x2> _states = new System.Collections.Generic.Stack<System.Numerics.Matrix3x2>();
        public RdfCanvas(DrawCanvas canvas, CompatibilityModes compatibilityMode)
        {
            Canvas = canvas;
            CompatibilityMode = compatibilityMode;
        }

        public DrawCanvas Canvas { get; }

        public CompatibilityModes CompatibilityMode { get; }

        /// <summary>Where formatted content is drawn: its boxes' places (twips) are moved by this transform.</summary>
        public System.Numerics.Matrix3x2 Transform { get; set; } = System.Numerics.Matrix3x2.Identity;

        public void PushState() => _states.Push(Transform);

        public void PopState() => Transform = _states.Pop();
    }
}
