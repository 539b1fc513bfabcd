namespace GrapeCity.ActiveReports.Layout
{
    /// <summary>
    /// A rectangle: its left and top, its width and height (in layout units, twips, for Rect&lt;int&gt;).
    /// </summary>
    internal struct Rect<T>
    {
        public Rect(T left, T top, T width, T height)
        {
            Left = left;
            Top = top;
            Width = width;
            Height = height;
        }

        public Rect(Point<T> location, Size<T> size)
            : this(location.X, location.Y, size.Width, size.Height)
        {
        }

        public T Left { get; }

        public T Top { get; }

        public T Width { get; }

        public T Height { get; }

        public Size<T> Size => new Size<T>(Width, Height);
    }
}
