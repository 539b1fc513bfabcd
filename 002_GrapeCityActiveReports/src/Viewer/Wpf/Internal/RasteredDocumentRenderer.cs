/*
 * Turns report pages into raster images for WPF display. CreatePageView wraps a GraphicsPageView
 * in a RasteredPageView at screen DPI, and Unwrap returns the inner page again. When asked for an
 * image, the wrapper draws its page into an offscreen GDI bitmap at the current zoom, converts it
 * to PNG and caches the result for that scale. The result goes onto a Canvas sized in
 * device-independent units, gated by a guid held in the shared PageViewerRenderContext.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.ActiveReports.Viewer.Wpf;
using GrapeCity.Viewer.Common;
using GrapeCity.Viewer.Common.Model;
using GrapeCity.Viewer.Common.Model.Document;
using GrapeCity.Viewer.Common.Model.PageSetup;
using Point = GrapeCity.Viewer.Common.Point;
using Size = GrapeCity.Viewer.Common.Size;

namespace GrapeCity.ActiveReports.Viewer.Wpf.Internal
{
	/// <summary>
	/// Renders any <see cref="PageView"/> as an <see cref="System.Windows.Controls.Image"/>.
	/// </summary>
	internal partial class RasteredDocumentRenderer : IRasteredRenderer, IDocumentRenderer
	{
		private readonly IDocumentRenderer _baseRenderer;
		private readonly Func<ViewType> _viewType;

		/// <summary>
		/// Initializes new instance of the  <see cref="RasteredDocumentRenderer"/> class.
		/// </summary>
		/// <param name="baseRenderer"></param>
		public RasteredDocumentRenderer(IDocumentRenderer baseRenderer, Func<ViewType> viewType)
		{
			if (baseRenderer == null)
				throw new ArgumentNullException(nameof(baseRenderer));
			_baseRenderer = baseRenderer;
			_viewType = viewType;
		}

		/// <summary>
		/// Returns PageView instance for specified page index.
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public PageView RenderPage(int index)
		{
			return RenderPage(index, 1);
		}

		/// <summary>
		/// Both resolution axes use ScreenDpi, so the wrapper's imageScale later equals its Zoom.
		/// </summary>
		private PageView CreatePageView(GraphicsPageView view, double screenDpiFactor)
		{
			return new RasteredPageView(view, new Point(DpiHelper.ScreenDpi, DpiHelper.ScreenDpi)) { Zoom = screenDpiFactor };
		}

		/// <summary>
		/// Unwraps underlying RDL PageView instance.
		/// </summary>
		/// <param name="pageView"></param>
		/// <returns></returns>
		public static PageView Unwrap(PageView pageView)
		{
			// Any IImagePageView yields its OriginalPage; any other view is returned unchanged.
			if (pageView is IImagePageView v)
			{
				return v.OriginalPage;
			}
			return pageView;
		}

		private class RasteredPageView : GraphicsPageView, IOrientedPageView, IImagePageView, IRasteredPageView
		{
			private readonly GraphicsPageView _originalPage;
			private readonly GrapeCity.Viewer.Common.Point _resolution;
			/// <summary>
			/// Holds the scale used for _source; GetImage reuses _source only while the requested
			/// scale matches.
			/// </summary>
			private double _lastScale;
			private BitmapSource _source;
			private readonly Guid _guid;
			private const int LargeBitmapSize = 10000000;

			[DllImport("user32.dll")]
			private static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

			public double Zoom { get; set; } = 1.0;

			/// <summary>
			/// Initialize a new wrapperer of GraphicsPageView.
			/// </summary>
			/// <param name="source"></param>
			/// <param name="resolution"></param>
			public RasteredPageView(GraphicsPageView source, GrapeCity.Viewer.Common.Point resolution) : base(source.Device)
			{
				_originalPage = source;
				_resolution = resolution;
				_guid = Guid.NewGuid();
			}

			public override bool Equals(object obj)
			{
				// The per-instance _guid is not compared, so two wrappers of the same page at the
				// same zoom count as equal.
				return (obj is RasteredPageView v ? (v.Device == Device && 
				                             v.Size == Size && 
				                             v._resolution == _resolution &&
				                             v.Zoom == Zoom &&
				                             v._originalPage.Equals(_originalPage)) : false);
			}

			public GraphicsPageView OriginalPage => _originalPage;

			public override Size Size => _originalPage.Size;

			public UIElement CreateImage(PageViewerRenderContext context, Action<Exception> errorHandling = null)
			{
				// Sizes come from PixelSize divided by ScreenDpi/96. For example, a PixelSize
				// width of 1200 at 144 DPI gives a scale of 1.5 and a canvas width of 800.
				var canvas = new Canvas();
				var scale = DpiHelper.ScreenDpi / 96f;
				var imageScale = (float) (_resolution.X * Zoom / DpiHelper.ScreenDpi);
				canvas.Width = PixelSize.Width / scale;
				canvas.Height = PixelSize.Height / scale;
				Action<Guid> action = delegate (Guid guid)
				{
					if (!context.IsStoredViewGuid(guid))
					{
						return;
					}
					var image = new System.Windows.Controls.Image
					{
						SnapsToDevicePixels = true,
						Width = PixelSize.Width / scale,
						Height = PixelSize.Height / scale,
						Source = GetImage(imageScale)
					};
					canvas.Children.Add(image);
				};
				// The guid must be stored before the action runs, because the action adds the
				// image only while the context still holds this page's guid.
				context.StoreViewGuid(_guid);
				try
				{
					action(_guid);
				}
				catch (Exception e)
				{
					// On failure the error goes to errorHandling, or is dropped when none is
					// given, and the canvas is returned without an image.
					if (errorHandling != null)
						errorHandling(e);
				}
				return canvas;
			}

			/// <summary>
			/// Floors the page size times resolution times zoom. For example, 8.5 by 11 at 96 with
			/// Zoom 1 gives 816 by 1056.
			/// </summary>
			private Size PixelSize => new Size(
				Math.Floor(Size.Width * _resolution.X * Zoom),
				Math.Floor(Size.Height * _resolution.Y * Zoom));

			/// <summary>
			/// Requries FullTrust.
			/// </summary>
			/// <returns></returns>
			[System.Security.SecuritySafeCritical]
			private BitmapSource GetImage(float scale)
			{
				if (_source != null && _lastScale == scale)
				{
					return _source;
				}
				_lastScale = scale;
				Size ps = PixelSize;
				var width = (int)ps.Width;
				ps = PixelSize;
				var height = (int)ps.Height;
				if (width == 0 || height == 0)
				{
					// An empty BitmapImage is returned without being cached, so a zero-sized page
					// is retried on every call.
					return new BitmapImage();
				}
				// Caps the bitmap near ten million pixels. At 4000 by 5000 the ratio is 2, so each
				// side is divided by the square root of 2, giving about 2829 by 3536, and the
				// drawing scale is reduced to match.
				var ratio = (float)width * height / LargeBitmapSize;
				if (ratio > 1)
				{
					// Forces a full collection and runs finalizers before the oversized bitmap is
					// allocated.
					GC.Collect();
					GC.WaitForPendingFinalizers();
					var factor = (float)Math.Sqrt(ratio);
					width = (int)Math.Ceiling(width / factor);
					height = (int)Math.Ceiling(height / factor);
					scale /= factor;
				}
				var windowDc = IntPtr.Zero;
				var bitmap = IntPtr.Zero;
				var ptr = IntPtr.Zero;
				var selectOjbect = IntPtr.Zero;
				Bitmap b = null;
				try
				{
					windowDc = DC.GetWindowDC(IntPtr.Zero);
					bitmap = DC.CreateCompatibleBitmap(windowDc, width, height);
					ptr = DC.CreateCompatibleDC(windowDc);
					selectOjbect = DC.SelectObject(ptr, bitmap);
					using (var graphics = System.Drawing.Graphics.FromHdc(ptr))
					{
						// A white fill first gives the page an opaque background, and the scale
						// transform then maps page drawing to the possibly reduced pixel size.
						graphics.FillRectangle(System.Drawing.Brushes.White, 0, 0, width, height);
						graphics.ScaleTransform(scale, scale);
						_originalPage.Render(graphics);
					}
					b = System.Drawing.Image.FromHbitmap(bitmap);
				}
				finally
				{
					if (ptr != IntPtr.Zero && selectOjbect != IntPtr.Zero)
					{
						DC.SelectObject(ptr, selectOjbect);
					}
					if (ptr != IntPtr.Zero)
					{
						DC.DeleteDC(ptr);
					}
					if (bitmap != IntPtr.Zero)
					{
						DC.DeleteObject(bitmap);
					}
					if (windowDc != IntPtr.Zero)
					{
						ReleaseDC(IntPtr.Zero, windowDc);
					}
				}
				var ms = new System.IO.MemoryStream();
				if (b != null)
				{
					b.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
					b.Dispose();
				}
				// Rewinds the stream so BitmapFrame reads the PNG from its start. The frame is
				// cached in _source for the next call with the same scale.
				ms.Position = 0;
				return _source = BitmapFrame.Create(ms);
			}

			/// <summary>
			/// Null when the wrapped page does not implement IOrientedPageView.
			/// </summary>
			public GrapeCity.Viewer.Common.Model.PageSetup.Orientation? Orientation => (_originalPage as IOrientedPageView)?.Orientation;

			/// <summary>
			/// Effective resolution after zoom. For example, 96 with Zoom 1.5 reports 144 on each
			/// axis.
			/// </summary>
			public GrapeCity.Viewer.Common.Point Resolution => new GrapeCity.Viewer.Common.Point(_resolution.X * Zoom, _resolution.Y * Zoom);

			/// <summary>
			/// Draws the original page straight into the given graphics, with no rasterising and no
			/// zoom.
			/// </summary>
			public override void Render(System.Drawing.Graphics graphics)
			{
				_originalPage.Render(graphics);
			}

		}

		public interface IImagePageView
		{
			UIElement CreateImage(PageViewerRenderContext context, Action<Exception> errorHandling = null);
			GraphicsPageView OriginalPage { get; }
			double Zoom { get; set; }
		}
	}
}
