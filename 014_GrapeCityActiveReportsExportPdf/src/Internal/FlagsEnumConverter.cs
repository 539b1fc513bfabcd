/*
 * Lets a property grid show a flags enum as one bool sub-property per member. Each sub-property
 * reads and writes a single bit of the boxed value, then pushes the changed value back to the
 * owning object.
 */
using System;
using System.ComponentModel;
using System.Reflection;

namespace GrapeCity.ActiveReports.Export.Pdf.Internal
{
    internal sealed class FlagsEnumConverter : EnumConverter
    {
        public FlagsEnumConverter(Type type)
            : base(type)
        {
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, System.Attribute[] attributes)
        {
            // Uses the runtime type of the value, and the int casts below require an enum whose
            // underlying type is int.
            var type = value.GetType();
            var enumValues = System.Enum.GetValues(type);
            var enumNames = System.Enum.GetNames(type);
            if (enumNames == null || enumValues == null) return base.GetProperties(context, value, attributes);

            PropertyDescriptorCollection result = new PropertyDescriptorCollection(null);
            for (var i = 0; i < enumNames.Length; i++)
            {
                // Zero-valued members are skipped, because they have no bit that could be tested
                // or toggled.
                if ((int)enumValues.GetValue(i) == 0) continue;
                result.Add(new FlagPropertyDescriptor(type, enumNames[i], context));
            }
            return result;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        private sealed class FlagPropertyDescriptor : SimplePropertyDescriptor
        {
            private readonly ITypeDescriptorContext _context;

            public FlagPropertyDescriptor(Type componentType, string name, ITypeDescriptorContext context)
                : base(componentType, name, typeof(bool))
            {
                _context = context;
            }

            public override string DisplayName
            {
                get { return Resources.ResourceManager.GetString(ComponentType.Name + "_" + Name) ?? base.DisplayName; }
            }

            public override object GetValue(object component)
            {
                // For component 5 and a member valued 4, 5 & 4 is 4, so the flag reads true.
                return ((int)component & (int)Enum.Parse(ComponentType, Name)) != 0;
            }

            public override void SetValue(object component, object value)
            {
                var newValue = (bool)value;
                // Setting member 2 on 5 gives 7; clearing member 4 on 5 gives 1.
                var newEnumValue = newValue ? (int)component | (int)Enum.Parse(ComponentType, Name) : (int)component & ~(int)Enum.Parse(ComponentType, Name);
                // Overwrites the boxed enum's backing field in place, then hands that same box to
                // the parent property so the owning instance receives the new value. This requires
                // a non-null context.
                component.GetType().GetField("value__", BindingFlags.Public | BindingFlags.Instance).SetValue(component, newEnumValue);
                _context.PropertyDescriptor.SetValue(_context.Instance, component);
            }
        }
    }
}
