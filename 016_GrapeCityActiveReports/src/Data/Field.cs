using System;
using System.ComponentModel;
using GrapeCity.ActiveReports.Internal;

namespace GrapeCity.ActiveReports.Data
{
    /// <summary>
    /// A field of a report's data: a column of the data source (read from the current record by its ordinal
    /// and kept until the record changes), a field of a list source, or a calculated field whose value comes
    /// from its formula or the report's script.
    /// </summary>
    public class Field : IComponent
    {
        /// <summary>Where the value of a field comes from.</summary>
        public enum Type
        {
            /// <summary>A column of the data source.</summary>
            Default,
            /// <summary>A calculated field.</summary>
            Unbound,
            /// <summary>Bound to the data source: the data layer names it Default.</summary>
            Internal = Default,
            /// <summary>A property of the items of a list source.</summary>
            List
        }

        private readonly ReportDataLayer _dataLayer;
        private object _value;
        private bool _cached;

        internal Type type = Type.Unbound;
        internal int ordinal = -1;
        internal string expressionString;

        public Field()
        {
        }

        internal Field(ReportDataLayer dataLayer, string name)
        {
            _dataLayer = dataLayer;
            Name = name;
        }

        public event EventHandler Disposed;

        public ISite Site { get; set; }

        public string Name { get; set; }

        /// <summary>The formula of a calculated field ("=UnitPrice * Quantity").</summary>
        public string Formula { get; set; }

        /// <summary>The value a calculated field has before anything sets it.</summary>
        public object DefaultValue { get; set; }

        /// <summary>The value of the field for the current record.</summary>
        public object Value
        {
            get
            {
                if (type == Type.Unbound || _dataLayer == null)
                    return _value;
                if (!_cached)
                {
                    _value = type == Type.List ? _dataLayer.GetListFieldValue(Name, ordinal) : _dataLayer.GetFieldValue(ordinal);
                    _cached = true;
                }
                return _value;
            }
            set
            {
                _value = value;
                _cached = true;
            }
        }

        /// <summary>Forgets the value read, so the next read takes the current record's.</summary>
        internal void ResetCachedValue()
        {
            if (type != Type.Unbound)
                _cached = false;
        }

        internal Field Clone() => (Field)MemberwiseClone();

        public void Dispose() => Disposed?.Invoke(this, EventArgs.Empty);

        public override string ToString() => Name;
    }
}
