using System;
using System.Collections.Generic;
using System.IO;
using OpenMcdf;

namespace GrapeCity.CompoundDocument
{
	/// <summary>
	/// A storage of a compound file (the OLE structured storage format): it holds named streams
	/// and storages. The root storage is built in memory and written out with WriteToStream. The
	/// file format itself is handed on to the OpenMcdf package.
	/// </summary>
	public class CompoundStorage : IDisposable
	{
		readonly Storage _storage;
		readonly CompoundStorage _root;
		readonly RootStorage _rootStorage;
		readonly MemoryStream _buffer;
		readonly List<Stream> _streams = new List<Stream>();

		CompoundStorage(Storage storage, CompoundStorage root)
		{
			_storage = storage;
			_root = root ?? this;
		}

		CompoundStorage(MemoryStream buffer, RootStorage rootStorage) : this(rootStorage, null)
		{
			_buffer = buffer;
			_rootStorage = rootStorage;
		}

		internal static CompoundStorage CreateRoot()
		{
			var buffer = new MemoryStream();
			return new CompoundStorage(buffer, RootStorage.Create(buffer, OpenMcdf.Version.V3, StorageModeFlags.LeaveOpen));
		}

		public CompoundStorage CreateStorage(string name) => new CompoundStorage(_storage.CreateStorage(name), _root);

		public Stream CreateStream(string name)
		{
			var stream = _storage.CreateStream(name);
			_root._streams.Add(stream);
			return stream;
		}

		/// <summary>
		/// Writes the whole compound file; called on the root storage.
		/// </summary>
		public void WriteToStream(Stream output)
		{
			foreach (var stream in _root._streams)
				stream.Dispose();
			_root._streams.Clear();
			_root._rootStorage.Flush(true);
			output.Write(_root._buffer.GetBuffer(), 0, (int)_root._buffer.Length);
		}

		public void Dispose()
		{
			if (_rootStorage == null)
				return;
			foreach (var stream in _streams)
				stream.Dispose();
			_rootStorage.Dispose();
			_buffer.Dispose();
		}
	}
}
