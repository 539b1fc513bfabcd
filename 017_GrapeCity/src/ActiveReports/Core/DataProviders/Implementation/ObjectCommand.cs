/*
 * Turns an object, either held by a LocatingConnection or found through it, into an
 * ObjectDataReader. The source comes from GivenDataSource at construction. If there is none, the
 * first execution gets it from the connection's LocateDataSource delegate, which receives the
 * command text and parameters. A non-empty CommandText then names a public property or
 * parameterless method whose value replaces the source, and the final value must be enumerable.
 */
namespace GrapeCity.ActiveReports.Core.DataProviders.Implementation
{
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Reflection;
    using GrapeCity.BI.Data.DataProviders;
    using GrapeCity.BI.Data.DataProviders.ObjectDataSource;
    using GrapeCity.BI.Data.DataProviders.TextProvidersBase;

    internal sealed class ObjectCommand : TextDbCommand, IExDbCommand
    {
        /// <summary>
        /// Holds the current source object; execution overwrites it with the value of the member
        /// CommandText selects, and Dispose clears it.
        /// </summary>
        private object dataSource;

        public ObjectCommand(LocatingConnection connection)
        {
            // A value already held in GivenDataSource becomes the source, and the locator is then never asked.
            DbConnection = connection ?? throw new ArgumentNullException(nameof(connection));
            if (connection.GivenDataSource != null)
                dataSource = connection.GivenDataSource;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            if (dataSource == null)
            {
                if (dataSourceLocator == null) throw ObjectProviderException.NoDataNoLocateException;
                dataSource = dataSourceLocator();
                if (dataSource == null) throw ObjectProviderException.LocatedNoDataException;
            }

            if (CommandText.Length > 0)
            {
                // Properties are tried before methods, so when a property and a method share the
                // name, the property wins.
                var p = dataSource.GetType()
                    .GetProperty(CommandText, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public);
                if (p != null)
                {
                    // It is a property.
                    if (p.GetIndexParameters().Length == 0)
                        dataSource = p.GetValue(dataSource, null);
                    else throw ObjectProviderException.MemberWithParametersException(CommandText);
                }
                else
                {
                    // Type.EmptyTypes limits the lookup to public instance or static methods that
                    // take no arguments; when no member matches, the source is kept as it is.
                    var m = dataSource.GetType().GetMethod(CommandText, Type.EmptyTypes);
                    if (m != null)
                    {
                        // It is a method.
                        if (m.GetParameters().Length == 0)
                            dataSource = m.Invoke(dataSource, null);
                        else throw ObjectProviderException.MemberWithParametersException(CommandText);
                    }
                }
            }

            // For example, CommandText "Orders" on an object whose Orders property returns a List
            // yields a reader over that list.
            if (!(dataSource is System.Collections.IEnumerable e))
                throw ObjectProviderException.NotEnumerableException;
            return new ObjectDataReader(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                dataSource = null;
        }

        private Func<object> dataSourceLocator => (DbConnection as LocatingConnection)?.LocateDataSource is { } locator
            ? () =>
            {
                LocateDataSourceArgs arg = new LocateDataSourceArgs(this.CommandText, this.Parameters);
                locator(arg);
                // A locator that leaves hasData false yields null, which the caller reports as
                // LocatedNoDataException.
                return (arg.hasData) ? arg.Data : null;
            }
            : (Func<object>)null;

        public bool CanBeCached => false;
    }
}
