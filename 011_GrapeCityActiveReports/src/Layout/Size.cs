namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A width and a height (in layout units, twips, for Size&lt;int&gt;).
    /// </summary>
    internal struct Size<T>
    {
        public Size(T width, T height)
        {
            Width = width;
            Height = height;
        }

        public T Width { get; }

        public T Height { get; }
    }
}
