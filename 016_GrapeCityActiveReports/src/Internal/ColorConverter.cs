/*
 * Converts between text and System.Drawing.Color for property editing, and offers the named Color
 * properties as a sorted list of standard values. Text is parsed by trying ColorExtension.ToColor
 * first, then the standard Color converter, then ToColor again with a leading "#". Colors are
 * written back as a known name or an RGB string. The protected constructor's flag decides whether
 * Transparent appears in the list, and ColorWithTransparentConverter sets it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using GrapeCity.ActiveReports.Rendering.Tools;
using System.Linq;
using System.Reflection;
using System.Globalization;

namespace GrapeCity.ActiveReports.Internal
{
	internal class ColorConverter : TypeConverter
	{
		/// <summary>
		/// Read only by GetStandardValues; when false, Color.Transparent is dropped from the list.
		/// </summary>
		private bool _supportsTransparent;

		protected ColorConverter(bool supportsTransparent)
		{
			_supportsTransparent = supportsTransparent;
		}

		public ColorConverter() : this(false)
		{
		}

		public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
		{
			return new TypeConverter.StandardValuesCollection(GetColors(_supportsTransparent));
		}

		public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			if (sourceType == typeof(string))
				return true;
			return base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			if (destinationType == typeof(Color))
			{
				return true;
			}
			return base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			string s1 = value as string;
            // try to convert from hex color value with or without #
            if (s1 != null)
            {
                string s = (string)value;
                // n is the trimmed length, so the loop body runs only for non-blank text, and
                // every path inside it returns or throws on the first pass; blank text falls
                // through to the DefaultValueAttribute lookup below.
                int n = s.Trim().Length;
                int i = 0;
                while (n > i)
                {
                    Color color  = Color.Empty;

                    // For example "FF0000" fails int.TryParse and is left as is, while "123456"
                    // becomes "#123456".
                    int result;
                    // a plain number is treated as a hex color value
                    if (int.TryParse(s, out result))
                        s = "#" + s;

                    bool failed = false;
                    // try to convert color string as hex of possible colors
                    try
                    {
                        color = ColorExtension.ToColor(s);
                    }
                    catch (Exception)
                    {
                        failed = true;
                    }

                    // The named-color attempt runs only when ToColor threw or gave Color.Empty;
                    // any other ToColor result is kept.
                    if ((failed || color == Color.Empty) && !string.IsNullOrEmpty(s))
                    {
                        try
                        {
                            // it still could be a color name, try parse it again through the Color type converter
                            color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFrom(null, CultureInfo.InvariantCulture, s);
                            failed = false;
                        }
                        catch (Exception)
                        {
                            failed = true;
                        }
                    }
                    // From here s always starts with "#", so the retry and the final fallback see
                    // the hex form, e.g. "ff8800" becomes "#ff8800".
                    if (s[0] != '#') s = "#" + s;

                    if (failed)
                    {
                        try
                        {
                            color = ColorExtension.ToColor(s);
                            failed = false;
                        }
                        catch (Exception)
                        {
                            failed = true;
                        }
                    }

                    if (!failed)
                    {
                        return color;
                    }
                    else
                    {
                        // Reached only when all three attempts failed; the standard converter is
                        // called once more on the "#" form, and whatever it returns or throws
                        // becomes the outcome.
                        color = (Color)TypeDescriptor.GetConverter(typeof(Color)).ConvertFrom(null, CultureInfo.InvariantCulture, s);

                        return color;
                    }
                }

                // if contains DefaultValueAttribute, return the DefaultValue
                if (context.PropertyDescriptor.Attributes[typeof(DefaultValueAttribute)] != null)
                    if (((DefaultValueAttribute)context.PropertyDescriptor.Attributes[typeof(DefaultValueAttribute)]).Value is Color)
                        return ((DefaultValueAttribute)context.PropertyDescriptor.Attributes[typeof(DefaultValueAttribute)]).Value;
            }

            return base.ConvertFrom(context, culture, value);
		}
		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object val, Type destinationType)
		{
			if (destinationType == typeof(string) && val is Color)
			{
				return ToHtml((Color)val);
			}
			return base.ConvertTo(context, culture, val, destinationType);
		}
		/// <summary>
		/// Empty gives an empty string; LightGray always takes the RGB string path without the
		/// known-color check; other known colors use their name and the rest an RGB string.
		/// </summary>
		private static string ToHtml(Color color)
		{
			string result = string.Empty;
			result = color.IsEmpty ?
				string.Empty :
				color == Color.LightGray ?
					ColorExtension.ToRgbString(color) :
					ColorExtension.IsKnownColor(color) ? color.Name : ColorExtension.ToRgbString(color);
			return result;
		}

		private sealed class HslColorComparer : IComparer<Color>
		{
			public static readonly HslColorComparer Singleton = new HslColorComparer();

			private HslColorComparer()
			{
			}

            public int Compare(Color x, Color y)
            {
                // Each component is scaled by 10,000,000 and truncated, so hues 120.5 and 120.4
                // compare as 1205000000 against 1204000000; hue reaches 360 and needs long, while
                // saturation and brightness lie in 0..1 and fit in int.
                int result = ((long)(x.GetHue() * 10000000)).CompareTo((long)(y.GetHue() * 10000000));
                if (result == 0)
                {
                    result = (int)(x.GetSaturation() * 10000000) - (int)(y.GetSaturation() * 10000000);
                    if (result == 0)
                    {
                        result = (int)(x.GetBrightness() * 10000000) - (int)(y.GetBrightness() * 10000000);
                    }
                }
                return result;
            }
		}

		/// <summary>
		/// Reflects over Color's public static properties and keeps those whose getter returns
		/// Color, i.e. the named colors, then sorts them by hue, saturation and brightness so the
		/// editor list is grouped by shade.
		/// </summary>
		private static ICollection GetColors(bool supportsTransparent)
		{
			var propertyInfos = typeof(Color).GetProperties(BindingFlags.Static | BindingFlags.Public | BindingFlags.GetProperty);
			var colors = new List<Color>(propertyInfos.Length);
			foreach (var info in propertyInfos)
			{
				var methodInfo = info.GetGetMethod();
				if (methodInfo != null && methodInfo.ReturnType == typeof(Color))
				{
					var c = (Color)info.GetValue(null, null);
					if (supportsTransparent || (c != Color.Transparent))
						colors.Add(c);
				}
			}
			colors.Sort(HslColorComparer.Singleton);
			return colors;
		}
	}
}
