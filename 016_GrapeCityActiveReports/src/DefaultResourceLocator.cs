using System;
using System.IO;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Finds resources as files, relative names in the folder of <see cref="ResourceLocator.BaseUri"/> or else the current directory.
	/// </summary>
	public class DefaultResourceLocator : ResourceLocator
	{
		public DefaultResourceLocator()
		{
		}

		public DefaultResourceLocator(Uri baseUri)
		{
			BaseUri = baseUri;
		}

		/// <summary>
		/// Opens the named file; a relative name is taken in the folder <see cref="ResourceLocator.BaseUri"/> names, or in the
		/// current directory. The value is null when there is no such file.
		/// </summary>
		public override Resource GetResource(ResourceInfo resourceInfo)
		{
			if (string.IsNullOrEmpty(resourceInfo.Name))
				return new Resource(null);
			string path;
			if (Uri.TryCreate(resourceInfo.Name, UriKind.Absolute, out var uri))
				path = uri.IsFile ? uri.LocalPath : null;
			else
				path = Path.Combine(BaseUri != null && BaseUri.IsAbsoluteUri && BaseUri.IsFile ? BaseUri.LocalPath : Directory.GetCurrentDirectory(), resourceInfo.Name);
			return new Resource(path != null && File.Exists(path) ? File.OpenRead(path) : null);
		}
	}
}
