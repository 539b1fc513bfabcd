using System.Drawing;
using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.Viewer.Common
{
	/// <summary>
	/// A page view whose drawing was taken once and is kept: it draws again without its source.
	/// </summary>
	public abstract class CachedPageView : PageView, IGraphicsRenderer
	{
		private readonly Size _size;

		protected CachedPageView(PageView source)
			: base(source.Device)
		{
			_size = source.Size;
		}

		public override Size Size => _size;

		public override CachedPageView AsCachable(CacheFormat format) => this;

		public abstract void Render(Graphics graphics);
	}
}
