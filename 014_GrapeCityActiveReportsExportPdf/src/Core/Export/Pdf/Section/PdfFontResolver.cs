using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PdfSharp.Fonts;

namespace GrapeCity.ActiveReports.Core.Export.Pdf.Section
{
	/// <summary>
	/// Hands PDFsharp the TrueType files of the fonts that the pages use, found by file name in the font folders
	/// of the system (the Windows fonts folder, /usr/share/fonts, ~/.fonts). A family without a file of its own
	/// gets a serif, monospace or sans-serif family that is there (DejaVu on Linux), and a missing bold or italic
	/// face is simulated.
	/// </summary>
	internal sealed class PdfFontResolver : PdfSharp.Fonts.IFontResolver
	{
		private readonly Dictionary<string, string> _files = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

		public PdfFontResolver()
		{
			var folders = new[]
			{
				Environment.GetFolderPath(Environment.SpecialFolder.Fonts),
				"/usr/share/fonts", "/usr/local/share/fonts",
				Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".fonts")
			};
			foreach (var folder in folders.Where(f => !string.IsNullOrEmpty(f) && Directory.Exists(f)))
				foreach (var file in Directory.GetFiles(folder, "*.ttf", SearchOption.AllDirectories))
				{
					var key = Path.GetFileNameWithoutExtension(file);
					if (!_files.ContainsKey(key))
						_files[key] = file;
				}
		}

		public FontResolverInfo ResolveTypeface(string familyName, bool isBold, bool isItalic)
		{
			var key = Find(familyName.Replace(" ", string.Empty)) ?? Find(Substitute(familyName)) ?? _files.Keys.FirstOrDefault();
			if (key == null)
				return null;
			var boldNames = new[] { "-Bold", "bd", "b" };
			var italicNames = new[] { "-Italic", "-Oblique", "i" };
			var boldItalicNames = new[] { "-BoldItalic", "-BoldOblique", "bi", "z" };
			var face = isBold && isItalic ? FindFace(key, boldItalicNames) : isBold ? FindFace(key, boldNames) : isItalic ? FindFace(key, italicNames) : null;
			return face != null ? new FontResolverInfo(face) : new FontResolverInfo(key, isBold, isItalic);
		}

		public byte[] GetFont(string faceName) => File.ReadAllBytes(_files[faceName]);

		private string Find(string name)
		{
			foreach (var candidate in new[] { name, name + "-Regular", name + "-Book", name + "MT" })
				if (_files.ContainsKey(candidate))
					return _files.Keys.First(k => string.Equals(k, candidate, StringComparison.OrdinalIgnoreCase));
			return null;
		}

		private string FindFace(string key, IEnumerable<string> suffixes)
		{
			var stem = key.EndsWith("-Regular", StringComparison.OrdinalIgnoreCase) ? key.Substring(0, key.Length - 8) : key;
			return suffixes.Select(s => stem + s).Select(n => _files.Keys.FirstOrDefault(k => string.Equals(k, n, StringComparison.OrdinalIgnoreCase))).FirstOrDefault(k => k != null);
		}

		private static string Substitute(string familyName)
		{
			var name = familyName.ToLowerInvariant();
			if (name.Contains("mono") || name.Contains("courier") || name.Contains("consol"))
				return "DejaVuSansMono";
			if (name.Contains("times") || name.Contains("serif") && !name.Contains("sans") || name.Contains("georgia") || name.Contains("roman"))
				return "DejaVuSerif";
			return "DejaVuSans";
		}
	}
}
