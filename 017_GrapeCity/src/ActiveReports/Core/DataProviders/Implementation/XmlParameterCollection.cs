/*
 * Keeps command parameters in an ordered list and answers DbParameterCollection calls against it.
 * Lookups by name use ordinal, case-sensitive equality and take the first match. Adding,
 * inserting, locating and removing by object require an XmlParameter, while Contains, SetParameter
 * and AddRange take any DbParameter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    internal class XmlParameterCollection : DbParameterCollection
    {
        private readonly List<DbParameter> parameters = new List<DbParameter>();
        public override int Add(object value)
        {
            // The cast throws InvalidCastException for anything that is not an XmlParameter; the
            // result is the new item's index, for example 2 after two earlier adds.
            parameters.Add((DbParameter)(XmlParameter)value);
            return parameters.Count - 1;
        }

        public override void Clear()
        {
            parameters.Clear();
        }

        public override bool Contains(object value)
        {
            return parameters.Contains(value);
        }

        public override int IndexOf(object value)
        {
            // A value that is not an XmlParameter, null included, raises ArgumentException with a
            // localized message; Insert and Remove behave the same way.
            return parameters.IndexOf((DbParameter)(value as XmlParameter ?? throw new ArgumentException(ResourceLoader.LookupResource(5389))));
        }

        public override void Insert(int index, object value)
        {
            parameters.Insert(index, (DbParameter)(value as XmlParameter ?? throw new ArgumentException(ResourceLoader.LookupResource(5434))));
        }

        public override void Remove(object value)
        {
            parameters.Remove((DbParameter)(value as XmlParameter ?? throw new ArgumentException(ResourceLoader.LookupResource(5450))));
        }

        public override void RemoveAt(int index)
        {
            parameters.RemoveAt(index);
        }

        public override void RemoveAt(string parameterName)
        {
            // A missing name gives index -1, which List.RemoveAt rejects with
            // ArgumentOutOfRangeException.
            parameters.RemoveAt(parameters.FindIndex(i => i.ParameterName == parameterName));
        }

        protected override void SetParameter(int index, DbParameter parameter)
        {
            parameters[index] = parameter;
        }

        protected override void SetParameter(string parameterName, DbParameter parameter)
        {
            parameters.Add(parameter);
        }

        public override int Count => parameters.Count;

        private readonly object syncRoot = new object();

        public override object SyncRoot => syncRoot;

        public override int IndexOf(string parameterName)
        {
            return parameters.FindIndex(i => i.ParameterName == parameterName);
        }

        public override bool Contains(string value)
        {
            return parameters.Any(i => i.ParameterName == value);
        }

        public override void CopyTo(Array array, int index)
        {
            // The target must be castable to DbParameter[]; any other array throws
            // InvalidCastException.
            parameters.CopyTo((DbParameter[])array, index);
        }

        public override IEnumerator GetEnumerator()
        {
            return parameters.GetEnumerator();
        }

        protected override DbParameter GetParameter(int index)
        {
            return parameters[index];
        }

        protected override DbParameter GetParameter(string parameterName)
        {
            // Returns null when no parameter has that name.
            return parameters.FirstOrDefault(i => i.ParameterName == parameterName);
        }

        public override void AddRange(Array values)
        {
            // Elements that are not DbParameter are skipped silently instead of failing.
            parameters.AddRange(values.OfType<DbParameter>());
        }
    }
}
