/*
 * Supplies a DescriptionAttribute whose text comes from the Resources string table, looked up by
 * the key given to the constructor.
 */
using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Tools;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	[AttributeUsage(AttributeTargets.All)]
	internal class LocalizedDescriptionAttribute : DescriptionAttribute
	{
		private readonly string _resourceName;
		/// <summary>
		/// Runs once, before any instance exists, so InjectTo precedes every Description lookup.
		/// </summary>
		static LocalizedDescriptionAttribute() => EmbeddedResourceManager.InjectTo(typeof(Resources));

		internal LocalizedDescriptionAttribute(string resourceName)
		{
			_resourceName = resourceName;
		}

		public override string Description => Resources.ResourceManager.GetString(_resourceName);
	}
}
