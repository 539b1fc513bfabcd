using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Represents a key and value pair, where value is in generic format
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(KeyValuePairConverter))]
    [Serializable]
    public sealed class KeyValuePair
	{
        internal sealed class KeyValuePairConverter : TypeConverter
		{
			/// <summary>
			/// Indicates, can type be converted to another type.
			/// </summary>
			/// <remarks>
			/// Indicates, can type be converted to another type.
			/// </remarks>
			/// <param name="context">The ITypeDescriptorContext.</param>
			/// <param name="destinationType">The Type.</param>
			/// <returns>
			/// </returns>
			public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
			{
				if (destinationType == typeof(InstanceDescriptor))
				{
					return true;
				}
				return base.CanConvertTo(context, destinationType);
			}

			/// <summary>
			/// Convert value to another type.
			/// </summary>
			/// <remarks>
			/// Convert value to another type.
			/// </remarks>
            public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
			{
				// Designer code generation rebuilds a pair only through the (string, object)
				// constructor. The validator and IsPointOverridable are not emitted, so the
				// rebuilt pair uses the defaults: no validator and overridable.
				if (destinationType == typeof(InstanceDescriptor))
				{
                    InstanceDescriptorArguments current = new InstanceDescriptorArguments(value);
                    return new InstanceDescriptor(typeof(KeyValuePair).GetConstructor(new[] { typeof(string), typeof(object) }), 
                        new object[] { current.KeyGetter, current.ValueGetter });
				}
				return base.ConvertTo(context, culture, value, destinationType);
			}

			internal class InstanceDescriptorArguments : ExpressionEvaluator
			{
				private readonly object _instance;

				public InstanceDescriptorArguments(object instance)
				{
					_instance = instance;
				}

                /// <summary>
                /// KeyGetter and ValueGetter build lambdas that read Key and Value from a constant
                /// pair. The inherited evaluator reduces each lambda to the argument used in the
                /// InstanceDescriptor.
                /// </summary>
                public string KeyGetter
				{
					get
					{
						var pair = (KeyValuePair)_instance;
                        var keyParameter = System.Linq.Expressions.Expression.Parameter(typeof(KeyValuePair), ResourceStrings.GetString(15515));
                        return yv(pair, System.Linq.Expressions.Expression.Lambda<Func<KeyValuePair, string>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Constant(pair), typeof(KeyValuePair).GetMethod("get_Key")), keyParameter));
					}
				}

                public object ValueGetter
				{
					get
					{
						var pair = (KeyValuePair)_instance;
                        var valueParameter = System.Linq.Expressions.Expression.Parameter(typeof(KeyValuePair), ResourceStrings.GetString(15506));
                        return yv(pair, System.Linq.Expressions.Expression.Lambda<Func<KeyValuePair, object>>(System.Linq.Expressions.Expression.Property(System.Linq.Expressions.Expression.Constant(pair), typeof(KeyValuePair).GetMethod("get_Value")), valueParameter));
					}
				}
			}
		}

		private readonly string _key;
		private readonly object _value;
		private readonly ICustomPropertyValueValidator _validator;
		/// <summary>
		/// Pairs are overridable at point level unless a constructor passes false.
		/// </summary>
		private readonly bool _isPointOverridable = true;

		/// <summary>
		/// The private parameterless constructor leaves the key, value and validator null.
		/// </summary>
		private KeyValuePair()
		{
		}

		/// <summary>
		/// Creates an instance of KeyValuePair
		/// </summary>
		/// <param name="key">Parameter key</param>
		/// <param name="value">Parameter value</param>
		public KeyValuePair(string key, object value) : 
            this(key, value, true)
		{
		}

		/// <summary>
		/// Creates an instance of KeyValuePair
		/// </summary>
		/// <param name="key">Parameter key</param>
		/// <param name="value">Parameter value</param>
		/// <param name="validator">Value validator</param>
		public KeyValuePair(string key, object value, ICustomPropertyValueValidator validator)
            :this(key, value, validator, true)
		{
		}

		/// <summary>
		/// Creates an instance of KeyValuePair and allow to specify, whether a value can be 
		/// overridden at the chart point level.
		/// </summary>
		/// <param name="key">Parameter key</param>
		/// <param name="value">Parameter value</param>
		/// <param name="isPointOverridable"><b>true</b> if a value can be overridden at the chart point level, <b>false</b> otherwise.</param>
		public KeyValuePair(string key, object value, bool isPointOverridable)
		{
			_key = key;
			_value = value;
			_isPointOverridable = isPointOverridable;
		}

		/// <summary>
		/// Creates an instance of KeyValuePair and allow to specify, whether a value can be 
		/// overridden at the chart point level.
		/// </summary>
		/// <param name="key">Parameter key</param>
		/// <param name="value">Parameter value</param>
		/// <param name="validator">Value validator</param>
		/// <param name="isPointOverridable"><b>true</b> if a value can be overridden at the chart point level, <b>false</b> otherwise.</param>
		public KeyValuePair(string key, object value, ICustomPropertyValueValidator validator, bool isPointOverridable)
		{
			_key = key;
			_value = value;
			_validator = validator;
			_isPointOverridable = isPointOverridable;
		}

		/// <summary>
		/// Parameter value
		/// </summary>
		public object Value
		{
			get
			{
				return _value;
			}
		}
		/// <summary>
		/// Parameter key
		/// </summary>
		public string Key
		{
			get
			{
				return _key;
			}
		}
		/// <summary>
		/// Gets value validator
		/// </summary>
		public ICustomPropertyValueValidator Validator
		{
			get
			{
				return _validator;
			}
		}

        /// <summary>
        /// Gets a value indicating whether current property can be overriden at the point level.
        /// </summary>
        public bool IsPointOverridable
        {
            get
            {
                return _isPointOverridable;
            }
        }
    }
}
