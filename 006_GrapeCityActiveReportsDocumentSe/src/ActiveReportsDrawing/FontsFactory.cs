using System;
using System.Collections.Generic;
using System.Linq;
using GrapeCity.Documents.Text;

namespace GrapeCity.ActiveReports.Drawing.Core
{
	/// <summary>
	/// The library's own fonts factory: the fonts of the system, with a list of fallback families and whether
	/// end-user-defined characters are looked up. The fonts of this build (<see cref="Font"/>) carry no font data,
	/// so the factory finds no font files: it gives no fonts, and its callers go on to their next source
	/// (a document's font resolver, or the fonts of the system that the output device picks by family name).
	/// </summary>
	public sealed class FontsFactory : IFontsFactory, IFontScope, IGlobalFontsProvider
	{
		/// <summary>
		/// Creates the factory.
		/// </summary>
		/// <param name="withEudc">Whether end-user-defined characters are looked up.</param>
		/// <param name="fallbackFonts">Families that text falls back to, in order (with no font files found, none to fall back to).</param>
		/// <param name="filter">Which fonts may be used; null for all (with no font files found, nothing to filter).</param>
		/// <param name="allFontsFallback">Whether text may fall back to any font of the system.</param>
		public FontsFactory(bool withEudc, IEnumerable<string> fallbackFonts, Func<Font, bool> filter, bool allFontsFallback)
		{
			WithEudc = withEudc;
			FontFallbackScope = allFontsFallback ? FontFallbackScope.AllFonts : FontFallbackScope.PerDocument;
		}

		/// <inheritdoc/>
		public bool WithEudc { get; }

		/// <inheritdoc/>
		public FontFallbackScope FontFallbackScope { get; }

		/// <inheritdoc/>
		public FontCollection GetFonts(FontInfo fontInfo) => null;

		/// <inheritdoc/>
		public FontCollection GetFonts() => null;
	}

	/// <summary>
	/// The fonts that documents use unless they are given their own.
	/// </summary>
	public static class GlobalFonts
	{
		/// <summary>
		/// Gets or sets the fonts factory of all documents that have none of their own.
		/// </summary>
		public static IFontsFactory Fonts { get; set; } = new FontsFactory(true, Enumerable.Empty<string>(), null, true);

		/// <summary>
		/// Creates the fonts factory that a configuration names by its type name; null when the type is not
		/// found, is no fonts factory, or cannot be created.
		/// </summary>
		public static IFontsFactory CreateConfigFactory(string typeName)
		{
			try
			{
				var type = Type.GetType(typeName, false);
				return type == null ? null : Activator.CreateInstance(type) as IFontsFactory;
			}
			catch (Exception e) when (e is MissingMethodException || e is System.Reflection.TargetInvocationException || e is MemberAccessException)
			{
				return null;
			}
		}
	}

	/// <summary>
	/// A fonts factory over a document's font resolver: a description is resolved by its family, bold for
	/// weights from semi-bold up, and italic.
	/// </summary>
	public sealed class FontResolverFontsFactory : IFontsFactory
	{
		private readonly IFontResolver _resolver;

		public FontResolverFontsFactory(IFontResolver resolver)
		{
			_resolver = resolver;
		}

		/// <inheritdoc/>
		public FontCollection GetFonts(FontInfo fontInfo)
			=> _resolver.GetFonts(fontInfo.Family, fontInfo.Weight >= FontWeight.SemiBold, fontInfo.Style == FontStyle.Italic);
	}
}
