/*
 * Resolves a file name against a root folder and reports whether the result stays inside that
 * root. A blank name returns Empty and echoes the input. Non-file URIs and malformed paths return
 * Invalid, and paths outside the root return Prohibited. Only an Ok result carries a usable
 * absolute path.
 */
using System;
using System.IO;

namespace GrapeCity.ActiveReports.Internal
{
	internal static class PathValidator
	{
		public enum ValidationResult
		{
			Ok,
			Empty,
			Prohibited,
			Invalid
		}

		public static ValidationResult ValidatePath(string root, string fileName, out string absolutePath)
		{
			if (string.IsNullOrWhiteSpace(fileName))
			{
				absolutePath = fileName;
				return ValidationResult.Empty;
			}
			if (Uri.TryCreate(fileName, UriKind.Absolute, out var result))
			{
				if (!result.IsFile)
				{
					absolutePath = null;
					return ValidationResult.Invalid;
				}
				fileName = result.LocalPath;
			}
			string fullRoot;
			try
			{
				fullRoot = Path.GetFullPath(root);
				// A rooted fileName overrides root in Path.Combine, but the result is still
				// checked. With root C:\r, "..\x.csv" resolves to C:\x.csv and returns Prohibited.
				absolutePath = Path.GetFullPath(Path.Combine(root, fileName));
			}
			catch (ArgumentException)
			{
				absolutePath = null;
				return ValidationResult.Invalid;
			}
			if (!IsWithinRoot(fullRoot, absolutePath))
			{
				absolutePath = null;
				return ValidationResult.Prohibited;
			}
			return ValidationResult.Ok;
		}

		private static bool IsWithinRoot(string fullRoot, string fullPath)
		{
			string trimmedRoot = fullRoot.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			if (string.Equals(fullPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), trimmedRoot, StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			// The appended separator keeps C:\r2\a.csv from matching root C:\r. The comparison
			// ignores case.
			return fullPath.StartsWith(trimmedRoot + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase);
		}
	}
}
