namespace GrapeCity.ActiveReports.FormattedText.Layout.Boxes
{
    /// <summary>
    /// The space around a block's content (twips), each side in CSS order: top, right, bottom, left.
    /// </summary>
    internal sealed class BoxModel
    {
        public float[] Margins { get; } = new float[4];

        public float[] Paddings { get; } = new float[4];
    }

    /// <summary>
    /// The part of a block's size that its content does not fill: its margins and paddings (twips).
    /// </summary>
    internal sealed class StaticSize
    {
        public float Width { get; private set; }

        public float Height { get; private set; }

        public void Set(float width, float height)
        {
            Width = width;
            Height = height;
        }
    }
}
