using System;
using System.Drawing;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
	/// <summary>
	/// Font setting.
	/// </summary>
	internal struct FontSetting
	{
		/// <summary>
		///     FontName.
		/// </summary>
		internal string FontName;

		/// <summary>
		///     FontPath.
		/// </summary>
		internal string FontPath;

		/// <summary>
		///     Embed.
		/// </summary>
		internal bool Embed;

		/// <summary>
		///     FontSetting.
		/// </summary>
		/// <param name="settingKey"></param>
		/// <param name="settingValue"></param>
		internal FontSetting(string settingKey, string settingValue)
		{
			// The key has the form "prefix:name" or "prefix:embed:name", and the value is the font
			// file path. With three or more parts, the name comes from the third part and the rest
			// are ignored.
			var parts = settingKey.Split(':');
			if(parts.Length < 2)
			{
				var errorMessage = "Invalid font setting string '" + settingKey + "'";
				System.Diagnostics.Trace.TraceError(errorMessage);
			}
			if(parts.Length == 2)
			{
				Embed = false;
				FontName = parts[1];
			}
			else
			{
				// Only a second part equal to "embed", in any case, turns embedding on.
				Embed = string.Compare(parts[1], "embed", true) == 0;
				FontName = parts[2];
			}
			FontPath = settingValue;
		}

		/// <summary>
		///     FontSetting.
		/// </summary>
		/// <param name="fontName"></param>
		/// <param name="embed"></param>
		internal FontSetting(string fontName, bool embed)
		{
			FontName = fontName;
			Embed = embed;
			// The font name also serves as the path.
			FontPath = fontName;
		}
	}
}
