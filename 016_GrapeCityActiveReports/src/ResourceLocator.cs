using System;

namespace GrapeCity.ActiveReports
{
	/// <summary>
	/// Finds the resources a report names (data files, subreports, images).
	/// </summary>
	public abstract class ResourceLocator
	{
		/// <summary>
		/// Gets or sets the base that relative resource names are resolved against.
		/// </summary>
		public Uri BaseUri { get; set; }

		/// <summary>
		/// Gets the resource; its value is null when it is not found.
		/// </summary>
		public abstract Resource GetResource(ResourceInfo resourceInfo);

		/// <summary>The locator for the resources of a part of the report (a subreport) named name: the same base.</summary>
		public virtual ResourceLocator Fork(string name) => this;
	}
}
