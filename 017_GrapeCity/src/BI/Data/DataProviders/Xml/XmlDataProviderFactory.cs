/*
 * Each CreateConnection call on the shared Instance returns a new XmlDbConnection; the other
 * DbProviderFactory members are left as inherited.
 */
using System.Data.Common;

using GrapeCity.ActiveReports.Core.DataProviders.Implementation;

namespace GrapeCity.BI.Data.DataProviders.Xml
{
    public sealed class XmlDataProviderFactory : DbProviderFactory
    {
        public static XmlDataProviderFactory Instance { get; } = new XmlDataProviderFactory();

        public override DbConnection CreateConnection()
        {
            return new XmlDbConnection();
        }
    }
}
