namespace GrapeCity.ActiveReports.Core.Rendering.Bookmarks
{
    using GrapeCity.ActiveReports.Extensibility.Rendering.Components.Matrix;
    using System.Linq;

    /// <summary>
    /// Provides helperfunctions to layout matrixes.
    /// </summary>
    internal static class MatrixLayoutExtensions
    {
        /// <summary>
        /// Produces the matrix layout for a given matrix. The matrix layout is a array, which
        /// elements span over the whole page from left to right and top to bottom.
        /// </summary>
        /// <param name="context">layout context is used for measuring</param>
        /// <param name="matrix">matrix component</param>
        /// <returns>the matrix layout of n x m elements, where n*m is the total number of elements</returns>
        public static LayoutList<LayoutList<LayoutCell>> MatrixLayout(this RenderContext context, IMatrix matrix)
        {
            // Only a matrix with at least one data cell goes through the builder; with none there
            // is nothing to measure, so the grid falls back to blank cells.
            if(matrix.DataCells.Any())
            {
                var layout = new MatrixLayoutBuilder(context, matrix);
                return layout.BuildLayout();
            }

            // Width and height are converted to twips and truncated to whole numbers before
            // partitioning. Every cell is the same shared empty instance, whatever its position.
            var injectableElementCellSize = GridPartitioner.Divisible<LayoutCell>((int)matrix.Width.ToTwips(), (int)matrix.Height.ToTwips(), (x, y) => EmptyLayoutCell.Instance);
            return injectableElementCellSize;

        }
    }
}
