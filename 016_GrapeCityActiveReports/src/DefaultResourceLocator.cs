using System;
using System.IO;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Finds resources as files, relative names against <see cref="ResourceLocator.BaseUri"/> or else the current directory.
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

		public override Resource GetResource(ResourceInfo resourceInfo)
		{
			if (string.IsNullOrEmpty(resourceInfo.Name))
				return new Resource(null);
			Uri uri;
			if (!Uri.TryCreate(resourceInfo.Name, UriKind.Absolute, out uri))
			{
				var baseUri = BaseUri != null && BaseUri.IsAbsoluteUri
					? BaseUri
					: new Uri(Directory.GetCurrentDirectory() + Path.DirectorySeparatorChar);
				uri = new Uri(baseUri, resourceInfo.Name);
			}
			return new Resource(uri.IsFile && File.Exists(uri.LocalPath) ? File.OpenRead(uri.LocalPath) : null);
		}
	}
}
