/*
 * Wraps a Graphics surface and a PointF offset, both set by the constructor and exposed read-only,
 * as an IRenderContext.
 */
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Core.Document.DDLib;
using GrapeCity.ActiveReports.Core.Document.DDLib.Table;

namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <summary>
	/// This class is an internal implementation class.
	/// DO NOT USE IT!
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	sealed internal class GraphicsRenderContext : IRenderContext
	{
		private readonly Graphics _graphics;

		/// <summary>
		/// PointF is a struct, so this field holds its own copy, which cannot change after
		/// construction.
		/// </summary>
		private readonly PointF _offset;

		public GraphicsRenderContext(Graphics graphics, PointF offset)
		{
			_graphics = graphics;
			_offset = offset;
		}

		/// <summary>
		/// Returns the instance passed to the constructor; this class never disposes it.
		/// </summary>
		public Graphics Graphics
		{
			get
			{
				return _graphics;
			}
		}

		public PointF Offset
		{
			get
			{
				return _offset;
			}
		}
	}
}
