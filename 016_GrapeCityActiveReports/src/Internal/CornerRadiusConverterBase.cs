/*
 * Converts a CornersRadius to and from one line of five numbers (Default, TopLeft, TopRight,
 * BottomLeft, BottomRight) separated by the culture's list separator, and to an InstanceDescriptor
 * for designer serialization. Subclasses supply a unit symbol appended after the numbers and
 * stripped when parsing, plus the fallback for a missing or unreadable first value. The five
 * values are also exposed as sub-properties in that order and rebuilt through CreateInstance.
 * Reading goes through a reflection proxy that accesses the source object by property name.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using GrapeCity.ActiveReports.Controls;
using System.Linq;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Internal
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class CornerRadiusConverterBase : TypeConverter
	{
		/// <summary>
		/// Empty here, which skips unit stripping in ConvertFrom and adds nothing in ConvertTo.
		/// </summary>
		protected virtual string GetUnitSymbol()
		{
			return string.Empty;
		}

        /// <summary>
        /// Used for the Default entry when it is blank or fails to parse.
        /// </summary>
        protected virtual float GetDefaultValue()
        {
            return 0f;
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
		{
			return (sourceType == typeof(string)) ||
				   base.CanConvertFrom(context, sourceType);
		}

		public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
		{
			return (destinationType == typeof(InstanceDescriptor)) ||
				   base.CanConvertTo(context, destinationType);
		}

		public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
		{
			var strValue = value as string;
			if (strValue != null)
			{
				var inputStr = strValue;
				inputStr = inputStr.Trim();

				// Blank text gives null rather than a CornersRadius.
				if (inputStr.Length == 0)
				{
					return null;
				}

				if (culture == null)
				{
					culture = CultureInfo.CurrentCulture;
				}

				var unitSymbol = GetUnitSymbol();
				if (!string.IsNullOrEmpty(unitSymbol))
				{
					// Only the text before the first occurrence of the symbol is parsed, so the
					// trailing "%" in "10, 5, , , %" leaves "10, 5, , , ".
					var pos = inputStr.IndexOf(unitSymbol, StringComparison.Ordinal);
					if (pos != -1)
					{
						inputStr = inputStr.Substring(0, pos);
						// Text that is only the unit symbol, such as "%", gives null.
						if (inputStr == string.Empty)
						{
							return null;
						}
					}
				}
				else
				{
					inputStr = string.IsNullOrEmpty(unitSymbol) ? inputStr : inputStr.Replace(unitSymbol, "");
				}

                var defaultValue = GetDefaultValue();

                // Only the first character of the list separator splits the text; pieces are
                // trimmed, so the ", " written by ConvertTo reads back.
                var sep = culture.TextInfo.ListSeparator[0];
                var strs = inputStr.Split(sep).Select(substr => substr.Trim()).ToArray();

				var values = new float?[strs.Length];
				var converter = TypeDescriptor.GetConverter(typeof(float));

				for (var i = 0; i < values.Length; i++)
				{
					try
					{
						values[i] = string.IsNullOrEmpty(strs[i])
							? default(float?)
							: (float)converter.ConvertFromString(context, culture, strs[i]);
					}
                    catch (Exception)
                    {
                        // An unparsable piece becomes the subclass default in the first slot and
                        // null elsewhere; an empty piece stays null.
                        values[i] = i == 0 ?
                            (float?)defaultValue :
                            default(float?);
                    }
				}

				// Exactly five entries are required; in en-US "10, 5, , , " yields 10, 5, null,
				// null, null, while "10, 5" throws.
				if (values.Length != 5)
                    throw new ArgumentException(@"Cannot convert from " + inputStr + @" to CornersRadius", "value");
				// A blank Default falls back to the subclass default, while blank corners stay
				// null.
				var converted = new CornersRadius
				{
					Default = values[0] ?? defaultValue,
					TopLeft = values[1],
					TopRight = values[2],
					BottomLeft = values[3],
					BottomRight = values[4]
				};
				return converted;
			}

            return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object val, Type destinationType)
		{
			if (destinationType == null)
			{
				throw new ArgumentNullException();
			}

			if (val == null)
			{
                return base.ConvertTo(context, culture, val, destinationType);
			}
			// The proxy reads the five properties by name from val's runtime type, giving null for
			// any the type lacks.
			var value = new CornerRadiusPropertyProxy(val);
			if (destinationType == typeof(string))
			{
                if (culture == null)
                {
                    culture = CultureInfo.CurrentCulture;
                }
                // Writes ListSeparator plus a space, at most two decimals and the unit symbol once
                // at the end; in en-US with percent units, Default 10 and TopLeft 2.5 give "10,
                // 2.5, , , %", null corners printing as nothing.
                var sep = culture.TextInfo.ListSeparator + " ";

                return string.Format(culture, "{1:0.##}{0}{2:0.##}{0}{3:0.##}{0}{4:0.##}{0}{5:0.##}" + GetUnitSymbol(), sep,
                                                                value.Default,
                                                                value.TopLeft,
                                                                value.TopRight,
                                                                value.BottomLeft,
                                                                value.BottomRight);
            }

            if (destinationType == typeof(InstanceDescriptor))
			{
				// Looks up the constructor taking a float and four float? values so designer code
				// can recreate the value; without it, the base converter handles the request.
				var constructor = typeof(CornersRadius).GetConstructor(new [] {typeof(float), typeof(float?), typeof(float?), typeof(float?), typeof(float?)});
				if (constructor != null)
				{
					object[] args = {value.Default, value.TopLeft, value.TopRight, value.BottomLeft, value.BottomRight };
					return new InstanceDescriptor(constructor, args);
				}
			}
			return base.ConvertTo(context, culture, val, destinationType);
		}

		public override bool GetPropertiesSupported(ITypeDescriptorContext aContext)
		{
			return true;
		}

		public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
		{
			return true;
		}

		public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
		{
			// Values are read by the same names that GetProperties exposes.
			var defaultValue = (float?)propertyValues["Default"];
			var topLeft= (float?)propertyValues["TopLeft"];
			var topRight = (float?)propertyValues["TopRight"];
			var bottomRight = (float?)propertyValues["BottomRight"];
			var bottomLeft = (float?)propertyValues["BottomLeft"];
			return new CornersRadius
			{
				Default = defaultValue,
				TopLeft = topLeft,
				TopRight = topRight,
				BottomRight = bottomRight,
				BottomLeft = bottomLeft
			};
		}

		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] array)
		{
			// Sorts the sub-properties into the same order used by the string form.
			return TypeDescriptor.GetProperties(value).Sort(new []{"Default", "TopLeft", "TopRight", "BottomLeft", "BottomRight"});
		}

		private class CornerRadiusPropertyProxy
		{
            private readonly object _wrapper;
			public CornerRadiusPropertyProxy(object wrapper)
			{
				_wrapper = wrapper;
			}

			public float? Default
			{
				get
				{
					CornersRadius cr = default(CornersRadius);
					return GetPropertyValue<CornersRadius, float?>(_wrapper, (_ => cr.Default));
				}
			}

			public float? TopLeft
			{
				get
				{
                    CornersRadius cr = default(CornersRadius);
                    return GetPropertyValue<CornersRadius, float?>(_wrapper, (_ => cr.TopLeft));
				}
			}

			public float? TopRight
			{
				get
				{
                    CornersRadius cr = default(CornersRadius);
                    return GetPropertyValue<CornersRadius, float?>(_wrapper, (_ => cr.TopRight));
				}
			}

			public float? BottomRight
			{
				get
				{
                    CornersRadius cr = default(CornersRadius);
                    return GetPropertyValue<CornersRadius, float?>(_wrapper, (_ => cr.BottomRight));
				}
			}

			public float? BottomLeft
			{
				get
				{
                    CornersRadius cr = default(CornersRadius);
                    return GetPropertyValue<CornersRadius, float?>(_wrapper, (_ => cr.BottomLeft));
				}
			}

            /// <summary>
            /// The lambda is never run; only the property name in its body is taken and looked up
            /// on the component's runtime type. A null component, a body that is not a property
            /// access, or a missing property all give default(TProperty), here null.
            /// </summary>
            private static TProperty GetPropertyValue<TSource, TProperty>(
                 object component,
                 System.Linq.Expressions.Expression<Func<TSource, TProperty>> propertyLambda)
            {
                if (component == null)
                {
                    return default(TProperty);
                }
                PropertyInfo propInfo = GetPropertyInfo(component, propertyLambda);
                if (propInfo == null)
                {
                    return default(TProperty);
                }
                return (TProperty)propInfo.GetValue(component);
            }

            private static PropertyInfo GetPropertyInfo<TSource, TProperty>(
                object component,
                System.Linq.Expressions.Expression<Func<TSource, TProperty>> propertyLambda)
            {
                System.Linq.Expressions.MemberExpression member = propertyLambda.Body as System.Linq.Expressions.MemberExpression;
                if (member == null)
                {
                    return null;
                }
                PropertyInfo propInfo = member.Member as PropertyInfo;
                if (propInfo == null)
                {
                    return null;
                }
                return component.GetType().GetProperty(propInfo.Name);
            }
        }
	}
}
