/*
 * Base for legend values: subclasses supply the text, and queryInterface returns null unless
 * overridden.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{   
    internal abstract class ValueBase : IStringFormatter, IInterfaceQuery
    {
        public abstract string _toString(string format, string locale);

        public virtual IInterfaceQuery queryInterface(string intf)
        {
            return null;
        }
    }
}
