using System.Runtime.InteropServices;

namespace GrapeCity.Documents.Factories
{
	/// <summary>
	/// Copies of unmanaged bytes.
	/// </summary>
	internal static class UnsafeBytes
	{
		/// <summary>A new array holding the length bytes from data.</summary>
		internal static unsafe byte[] Copy(byte* data, int length)
		{
			var bytes = new byte[length];
			Marshal.Copy((System.IntPtr)data, bytes, 0, length);
			return bytes;
		}
	}
}
