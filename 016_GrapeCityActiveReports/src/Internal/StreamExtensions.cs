/*
 * Lets a caller pass a stream to code that disposes what it is given, while the stream stays open
 * for later use.
 */
using System.IO;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class StreamExtensions
	{
		/// <summary>
		/// Wraps the stream so that disposing the wrapper leaves the stream open.
		/// </summary>
		public static Stream MakeUndisposable(this Stream stream) => new UndisposableStream(stream);

		/// <summary>
		/// Forwards every member to the inner stream except Dispose, which is not overridden, so
		/// disposing the wrapper never reaches the inner stream.
		/// </summary>
		private sealed class UndisposableStream : Stream
		{
			/// <summary>
			/// The caller keeps ownership of this stream and must dispose it itself.
			/// </summary>
			private readonly Stream _inner;

			public UndisposableStream(Stream inner)
			{
				_inner = inner;
			}

			public override bool CanRead => _inner.CanRead;
			public override bool CanSeek => _inner.CanSeek;
			public override bool CanWrite => _inner.CanWrite;
			public override long Length => _inner.Length;
			/// <summary>
			/// Setting the position moves the inner stream too, so reads after the wrapper is gone
			/// continue from there.
			/// </summary>
			public override long Position { get => _inner.Position; set => _inner.Position = value; }
			public override void Flush() => _inner.Flush();
			public override int Read(byte[] buffer, int offset, int count) => _inner.Read(buffer, offset, count);
			public override long Seek(long offset, SeekOrigin origin) => _inner.Seek(offset, origin);
			public override void SetLength(long value) => _inner.SetLength(value);
			public override void Write(byte[] buffer, int offset, int count) => _inner.Write(buffer, offset, count);
		}
	}
}
