/*
 * A filter that is also its own builder: build returns this, and filter keeps a value only when
 * the property found at path on that value is not null.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class NotNullFilter : IFilterable, IInterfaceQuery, ITextBuilder
    {
        public IFilterable build()
        {
            return this;
        }
        
        public bool filter(object value, string path)
        {
            return null != EnumHelpers.getPropertyValue(value, path);
        }

        /// <summary>
        /// Answers with itself for either of two interface names and with null for any other name.
        /// </summary>
        public IInterfaceQuery queryInterface(string interfaceName)
        {
            if (!(interfaceName == TextResources.DecodeText("", 58859)))
            {
                if (!(interfaceName == TextResources.DecodeText("", 60950)))
                {
                    return null;
                }
            }

            return this;
        }
    }
}
