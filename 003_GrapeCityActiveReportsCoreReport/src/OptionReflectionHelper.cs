/*
 * Reflection helpers that link loaded option values to .NET types. One finds enums through
 * Nullable, one converts a raw value to a property type, and one searches for a constructor that
 * can take a given argument list. ConvertValue and Accepts admit the same kinds of value:
 * instances of the type, values for enum targets, and IConvertible values for IConvertible
 * targets.
 */
using System.Linq;
using System.Reflection;
using System;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    // Reflection helpers of the option loader: value conversion to a property's type, and the converter constructor that takes given arguments.
    internal static class OptionReflectionHelper
    {
        public static bool IsEnumType(Type type) => GetEnumType(type) != null;

        public static Type GetEnumType(Type type)
        {
            // Nullable<T> is unwrapped first, so both an enum E and E? give E.
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            return underlying.IsEnum ? underlying : null;
        }

        public static object ConvertValue(object value, Type type)
        {
            // Null and values already of the target type pass through unchanged.
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum)
            {
                // Text is parsed by member name, and any other value is read as the underlying
                // number, so 2 gives the member whose value is 2.
                return value is string text ? Enum.Parse(target, text) : Enum.ToObject(target, Convert.ToInt64(value));
            }
            if (value is IConvertible && typeof(IConvertible).IsAssignableFrom(target))
            {
                return Convert.ChangeType(value, target);
            }
            // Values that fit none of the cases above come back as given.
            return value;
        }

        // The constructor with at least as many parameters as arguments, whose leading parameters accept them and whose others are optional.
        public static ConstructorInfo FindMatchingConstructor(Type type, object[] arguments)
        {
            foreach (ConstructorInfo constructor in type.GetConstructors(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = constructor.GetParameters();
                // For two arguments, a constructor (a, b, c = null) qualifies, but (a, b, c) and
                // (a) do not.
                if (parameters.Length < arguments.Length || parameters.Skip(arguments.Length).Any(p => !p.IsOptional))
                {
                    continue;
                }
                // Constructors are tried in reflection order, and the first whose leading
                // parameters all accept their arguments is returned.
                if (arguments.Select((a, i) => Accepts(parameters[i].ParameterType, a)).All(ok => ok))
                {
                    return constructor;
                }
            }
            // With no match the search throws rather than returning null.
            throw new MissingMethodException(type.FullName, ".ctor");
        }

        private static bool Accepts(Type type, object argument)
        {
            if (argument == null)
            {
                // Null fits reference types and Nullable value types only.
                return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            // Any non-null argument passes for an enum parameter, and IConvertible arguments pass
            // for IConvertible parameters, so 1 passes for a double.
            return target.IsInstanceOfType(argument) || target.IsEnum || argument is IConvertible && typeof(IConvertible).IsAssignableFrom(target);
        }
    }
}
