/*
 * Previews keys on the page's scroll viewer; on Ctrl+C it takes the bitmap of the graphics page
 * shown, wraps its GDI handle in a WPF bitmap source for the clipboard, then frees the handle and
 * the bitmap.
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GrapeCity.ActiveReports.Viewer.Common.Internal;
using GrapeCity.Viewer.Common.Implementation;

namespace GrapeCity.ActiveReports.Framework.Behaviors
{
	/// <summary>
	/// Ctrl+C copies the page shown to the clipboard as a picture, at the screen's resolution.
	/// </summary>
	public class CopySelectBehavior : ScrollBehavior
	{
		protected override void OnAttached(ScrollViewer host) => host.PreviewKeyDown += OnKeyDown;

		protected override void OnDetaching(ScrollViewer host) => host.PreviewKeyDown -= OnKeyDown;

		private void OnKeyDown(object sender, KeyEventArgs e)
		{
			// Another modifier held, or a page not drawn as graphics, leaves the key unhandled.
			if (e.Key != Key.C || Keyboard.Modifiers != ModifierKeys.Control || !(ViewModel?.PageView is GraphicsPageView page))
				return;
			var bitmap = ((BitmapPageView)page.AsCachable(CacheFormat.Bitmap)).Bitmap;
			var handle = bitmap.GetHbitmap();
			try
			{
				Clipboard.SetImage(System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(handle, System.IntPtr.Zero, Int32Rect.Empty,
					System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions()));
			}
			finally
			{
				// GetHbitmap leaves freeing the handle to the caller; this runs even when SetImage
				// throws.
				DeleteObject(handle);
				bitmap.Dispose();
			}
			e.Handled = true;
		}

		[System.Runtime.InteropServices.DllImport("gdi32.dll")]
		private static extern bool DeleteObject(System.IntPtr handle);
	}
}
