using System.Runtime.InteropServices;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
namespace GrapeCity.ActiveReports.Win.Internal
{
	/// <exclude/>
	/// <summary>
	/// Converts images to Windows metafile bits.
	/// </summary>
	internal class WmfMetafileConverter
	{
		/// <summary>
		/// The first call with a zero-size buffer returns only the needed size; the second call
		/// fills the buffer.
		/// </summary>
		[DllImport("gdi32", EntryPoint = "GetWinMetaFileBits", SetLastError = true)]
		private static extern uint GetWinMetaFileBitsExtern (nint hemf, uint cbBuffer, nint lpBuffer, int fnMapMode, nint hdcRef);

		[DllImport("kernel32", EntryPoint = "GlobalLock", SetLastError = true)]
		private static extern nint GlobalLockExtern(nint hMem);

		[DllImport("kernel32", EntryPoint = "GlobalUnlock", SetLastError = true)]
		private static extern bool GlobalUnlockExtern(nint hMem);

		[DllImport("gdi32", EntryPoint = "DeleteEnhMetaFile", SetLastError = true)]
		private static extern bool DeleteEnhMetaFileExtern(nint hemf);

		public static byte[] UnmanagedWmfFromImage(Image image, int mappingMode)
		{
			Bitmap tempBitmap = null;
			Graphics graphics = null;
			nint graphicsContext = System.IntPtr.Zero;
			nint result = System.IntPtr.Zero;
			Metafile tempMeta = null;
			nint tempMetaHandle = System.IntPtr.Zero;
			try
			{
				MemoryStream tempMetaStream = new MemoryStream();

				// A 1x1 bitmap is used only to obtain a reference device context; the metafile
				// takes its resolution from it.
				tempBitmap = new Bitmap(1, 1);

				graphics = Graphics.FromImage(tempBitmap);
				graphicsContext = graphics.GetHdc(); // get a handle to our reference

				// Create a meta file device context, with our reference
				tempMeta = new Metafile(tempMetaStream, graphicsContext, EmfType.EmfOnly);

				// Get device context for our actual image data, to be written to our unmanaged buffer
				Graphics g = Graphics.FromImage(tempMeta);

				// The image is drawn into the metafile; disposing g afterwards completes the
				// recording before the handle is read.
				g.DrawImageUnscaled (image, 0, 0);

				try
				{
					g.Dispose();
				}
				catch (System.Exception){} // image already disposed -- being disposed as part of the incoming chart object
			
				uint dwSize = 0;
				// get the size of the metafile so we know how much to copy
                tempMetaHandle = tempMeta.GetHenhmetafile(); // get the meta file handle

				dwSize = GetWinMetaFileBitsExtern (tempMetaHandle, 0, System.IntPtr.Zero, mappingMode, graphicsContext);

				// A zero size means the conversion failed, so the method stops before allocating
				// anything.
				if(dwSize <= 0)
					throw new System.ApplicationException ("Error converting image to specialized metafile.");
				
				// allocate our global (architecture safe) buffer
				result = Marshal.AllocHGlobal((int)dwSize);
				
				// acquire a pointer to the buffer

				nint resultLocked = GlobalLockExtern (result);
				
				// register bits for our output in this buffer

				dwSize= GetWinMetaFileBitsExtern (tempMetaHandle, dwSize, resultLocked, mappingMode, graphicsContext);
				
				// copy them to a managed buffer
				
				byte[] bytesWmf = new byte [dwSize];
				
				// dwSize comes from the second call, so only the bytes actually written are
				// copied.
				Marshal.Copy(resultLocked,  bytesWmf, 0, (int)dwSize);

				// return the buffer to our reporting service
				return bytesWmf;
			}
			finally
			{
				// clean up
				try
				{
					// Teardown runs in reverse order of creation: unlock and free the buffer,
					// dispose the metafile, release the HDC before disposing its Graphics, then
					// the bitmap.
					if(result != System.IntPtr.Zero)
					{
						GlobalUnlockExtern (result);
						Marshal.FreeHGlobal (result);
					}
					if(tempMeta != null)
						tempMeta.Dispose();
					if(tempMetaHandle != System.IntPtr.Zero)
						DeleteEnhMetaFileExtern (tempMetaHandle);
					// The HDC must be released before graphics is disposed; reversing the two
					// would dispose a Graphics that still holds its device context.
					if(graphicsContext != System.IntPtr.Zero)
						graphics.ReleaseHdc (graphicsContext);
					graphics?.Dispose();
					tempBitmap?.Dispose();
				}
				catch (System.Exception){} // object already disposed -- meta file releases all refs -- need only do this once for image
			}
		}
	}
}
