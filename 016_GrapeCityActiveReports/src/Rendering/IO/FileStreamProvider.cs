using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;
using GrapeCity.ActiveReports.Extensibility.Rendering.IO;
using System.Threading;

namespace GrapeCity.ActiveReports.Rendering.IO
{
	#region FileStreamProvider

	/// <summary>
	/// Implements a streamprovider that resolves to files on disk.
	/// </summary>
	public class FileStreamProvider : StreamProvider
	{
		#region Fields

		private FileStreamInfo _primaryStream;

		private readonly List<FileStreamInfo> _secondaryStreams;

		private readonly DirectoryInfo _baseOutputDirectory;

		private readonly string _outputFileNamePrefix;

		#endregion Fields 

		#region Constructors

		/// <summary>
		/// Initializes a new instance of <see cref="FileStreamProvider"/>.
		/// </summary>
		/// <param name="baseOutputDirectory">Base directory that will be used to store files. Must not be null.</param>
		/// <param name="outputFileNamePrefix">Base file name for all output files including fullpath information;
		/// may also be null (or set to an empty string).</param>
		/// <exception cref="ArgumentNullException">When <paramref name="baseOutputDirectory"/> is null.</exception>
		public FileStreamProvider(DirectoryInfo baseOutputDirectory, string outputFileNamePrefix)
		{
			if (baseOutputDirectory == null)
			{
				throw new ArgumentNullException("baseOutputDirectory");
			}
			// A null or empty prefix becomes an empty string, so later concatenation with relative
			// names never sees null.
			_outputFileNamePrefix = string.IsNullOrEmpty(outputFileNamePrefix) ? string.Empty : outputFileNamePrefix;
			_baseOutputDirectory = baseOutputDirectory;
			_primaryStream = null;
			_secondaryStreams = new List<FileStreamInfo>();
		}

		#endregion Constructors 

		#region Properties

		/// <summary>
		/// Gets or sets a value indicating whether the renderer is free to overwrite the output files.
		/// </summary>
		/// <remarks>A renderer may decide for itself, if it wants to try to write to a file that does exists,
		/// or if it tries writing to a new unique file instead. When this property is set to <see langword="true" />
		/// the renderer should try to open existing files and overwrite the contents. After using the streams opened for
		/// writing one <see cref="StreamProvider"/> instance will be released, so after all write operations have been
		/// done, each stream has to be closed by the renderer.</remarks>
		/// <value>
		/// 	<see langword="true"/> if the renderer may overwrite the contents of output files; otherwise, <see langword="false"/>.
		/// </value>
		public bool OverwriteOutputFile { get; set; }
		#endregion Properties 

		#region Methods

		/// <summary>
		/// Creates a hierarchical root stream.
		/// </summary>
		/// <param name="mimeType">MIME type that will match the contents of the stream.</param>
		/// <param name="fileExtension">File extension to be appended to the stream, when
		/// resolved to an external resource.</param>
		/// <returns>A StreamInfo instance.</returns>
		public override StreamInfo CreatePrimaryStream(string mimeType, string fileExtension)
		{
			// Both naming paths need an extension, so an empty one is rejected before any name is
			// built.
			if (string.IsNullOrEmpty(fileExtension))
			{
				throw new InvalidOperationException("A file extension has not been specified.");
			}
			// Only one primary stream may exist per provider; a second call throws instead of
			// replacing the first.
			if (_primaryStream != null)
			{
				throw new InvalidOperationException("primary stream already created.");
			}

			// Overwrite mode reuses the plain name; otherwise a name not yet on disk is searched
			// for.
			FileInfo primaryFile = OverwriteOutputFile ? //
				GetFile(fileExtension, OutputFileNamePrefix) : //
				GetUniqueFile(mimeType, fileExtension, OutputFileNamePrefix);
			FileStreamInfo rval = new FileStreamInfo(primaryFile, mimeType, OverwriteOutputFile);
			_primaryStream = rval;
			return rval;
		}

		/// <summary>
		/// Creates a hierarchical secondary stream.
		/// </summary>
		/// <param name="relativeName">Name of the stream relative to the base stream. Used for providing names
		/// for sub streams (subreports, images in reports)</param>
		/// <param name="mimeType">MIME type that will match the contents of the stream.</param>
		/// <param name="fileExtension">File extension to be appended to the stream, when
		/// resolved to an external resource.</param>
		/// <returns>A StreamInfo instance.</returns>
		public override StreamInfo CreateSecondaryStream(string relativeName, string mimeType, string fileExtension)
		{
			// A null relative name is treated as empty, so the file is named from the prefix
			// alone.
			if (relativeName == null)
			{
				relativeName = string.Empty;
			}
			if (string.IsNullOrEmpty(fileExtension))
			{
				throw new InvalidOperationException("A file extension has not been specified.");
			}

			// Secondary names are the prefix followed directly by the relative name, with no
			// separator; prefix "out" and name "img1" give "outimg1.png".
			FileInfo secondaryFile = OverwriteOutputFile ? //
				GetFile(fileExtension, OutputFileNamePrefix + relativeName) : //
				GetUniqueFile(mimeType, fileExtension, OutputFileNamePrefix + relativeName);

			FileStreamInfo rval = new FileStreamInfo(secondaryFile, mimeType, OverwriteOutputFile);
			// Secondary streams are kept so that GetSecondaryStreams and CleanUpOnError can reach
			// every one of them.
			_secondaryStreams.Add(rval);
			return rval;
		}

		/// <summary>
		/// Gets the primary stream that was previously created through <see cref="CreatePrimaryStream"/>/>.
		/// </summary>
		/// <returns>A StreamInfo instance if the stream exists, otherwise null.</returns>
		public override StreamInfo GetPrimaryStream()
		{
			return _primaryStream;
		}

		/// <summary>
		/// Gets an enumerable list of secondary streams.
		/// </summary>
		/// <returns>An array of StreamInfo.</returns>
		public override StreamInfo[] GetSecondaryStreams()
		{
			var rval = _secondaryStreams.ToArray();
			return rval;
		}

		/// <summary>
		/// Tries "prefix.ext", then "prefix_00.ext" through "prefix_99.ext", then a tick-based
		/// suffix until a free name is found. The check and the later open are separate steps, so
		/// another writer may still take the name in between.
		/// </summary>
		protected virtual FileInfo GetUniqueFile(string mimeType, string fileExtension, string prefix)
		{
			if (!fileExtension.StartsWith("."))
			{
				fileExtension = "." + fileExtension;
			}
			// A prefix that already ends in the extension is stripped of it, so "report.pdf" with
			// "pdf" does not become "report.pdf.pdf". GetFileNameWithoutExtension also drops any
			// directory part of the prefix.
			if (Path.GetExtension(prefix) == fileExtension)
			{
				prefix = Path.GetFileNameWithoutExtension(prefix);

			}
			string fullPathName = prefix + fileExtension;
			string outFile = Path.Combine(BaseOutputDirectory.FullName, fullPathName);
			if (!File.Exists(outFile))
			{
				return new FileInfo(outFile);
			}
			for (int i = 0; i < 100; i++)
			{
				// Two-digit counter, for example i = 7 gives "prefix_07.pdf".
				fullPathName = String.Format("{0}_{1:d2}{2}", prefix, i, fileExtension);
				fullPathName = Path.Combine(BaseOutputDirectory.FullName, fullPathName);
				if (!File.Exists(fullPathName))
				{
					return new FileInfo(fullPathName);
				}
			}
			bool exists;
			do
			{
				// The hex tick count serves as a suffix; when it collides, the spin wait lets the
				// clock advance before the next attempt.
				string uid = DateTime.Now.Ticks.ToString("x", CultureInfo.InvariantCulture);
				fullPathName = prefix + uid + fileExtension;
				fullPathName = Path.Combine(BaseOutputDirectory.FullName, fullPathName);
				exists = File.Exists(fullPathName);
				if (exists)
				{
					Thread.SpinWait(1000000);
				}
			} while (exists);
			return new FileInfo(fullPathName);
		}

		/// <summary>
		/// Ensures that all streams that were created are closed and finalized.
		/// </summary>
		public override void CleanUpOnError()
		{
			if (_primaryStream != null)
			{
				_primaryStream.CleanUp();
			}
			// Null entries are skipped so that one missing stream does not stop the rest from
			// being deleted.
			foreach (var ss in _secondaryStreams)
			{
				if (ss == null)
				{
					continue;
				}
				ss.CleanUp();
			}

			// This is last after cleaning up other streams.
			base.CleanUpOnError();
		}

		/// <summary>
		/// Used in overwrite mode: the extension is appended only when the prefix does not already
		/// end with it, and no existence check is made.
		/// </summary>
		private FileInfo GetFile(string fileExtension, string prefix)
		{
			if (!fileExtension.StartsWith("."))
			{
				fileExtension = "." + fileExtension;
			}
			var fileName = prefix;
			if (Path.GetExtension(prefix) != fileExtension)
			{
				fileName += fileExtension;
			}
			return new FileInfo(Path.Combine(BaseOutputDirectory.FullName, fileName));
		}

		// Protected Properties

		protected DirectoryInfo BaseOutputDirectory => _baseOutputDirectory;

		protected string OutputFileNamePrefix => _outputFileNamePrefix;

		#endregion Methods 

		#region Nested Classes

		/// <summary>
		/// Implements a <see cref="StreamInfo"/> that streams to a file on a disk.
		/// </summary>
		private sealed class FileStreamInfo : StreamInfo
		{
			private readonly FileInfo _file;

			private readonly bool _overwrite;

			private FileStream _stream;

			/// <summary>
			/// Initializes a new instance of the <see cref="FileStreamInfo"/> class.
			/// </summary>
			/// <param name="fileInfo">The file info.</param>
			/// <param name="mimeType">Type of the mime.</param>
			/// <param name="overwrite">if set to <c>true</c> [overwrite].</param>
			public FileStreamInfo(FileInfo fileInfo, string mimeType, bool overwrite)
				: base(new Uri(fileInfo.FullName), mimeType)
			{
				if (fileInfo == null)
				{
					throw new ArgumentNullException("fileInfo");
				}
				_file = fileInfo;
				_overwrite = overwrite;
			}

			/// <summary>
			/// Gets the stream that can be used to write to.
			/// </summary>
			/// <returns>A <see cref="Stream"/> of the contents, null if no stream is present.</returns>
			public override Stream OpenStream()
			{
				// CreateNew throws if the file exists, which protects a name picked by
				// GetUniqueFile; Create truncates an existing file.
				_stream = _file.Open(
					_overwrite ? FileMode.Create : FileMode.CreateNew,
					FileAccess.ReadWrite
				);
				return _stream;
			}

			/// <summary>
			/// Closes the stream, if one was opened, and deletes the file, even when it was never
			/// opened.
			/// </summary>
			internal void CleanUp()
			{
				if (_stream != null)
				{
					_stream.Close();
				}
				_file.Delete();
			}
		}
		#endregion Nested Classes 
	}
	#endregion FileStreamProvider
}
