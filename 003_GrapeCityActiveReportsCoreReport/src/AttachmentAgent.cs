/*
 * Answers interface queries for a chart element by asking each registered proxy in list order and
 * returning the first non-null answer. If none answers, it falls back to the proxy passed in.
 * Subclasses supply the type string and the attach behaviour, and _filter accepts every proxy
 * unless overridden.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal abstract class AttachmentAgent : IAttachmentAgent
    {
        private List<IInterfaceQuery> proxies;
        public AttachmentAgent()
        {
            proxies = new List<IInterfaceQuery>();
        }

        public abstract string _type();
        public virtual bool _filter(IInterfaceQuery proxy) => true;
        /// <summary>
        /// The passed proxy is asked only after every registered proxy has returned null.
        /// </summary>
        public IInterfaceQuery _queryInterface(IInterfaceQuery proxy, string pstrInterfaceName)
        {
            foreach (var rv in proxies)
            {
                var interface_ = rv.queryInterface(pstrInterfaceName);
                if (interface_ != null)
                {
                    return interface_;
                }
            }
            return proxy.queryInterface(pstrInterfaceName);
        }
        public void _addProxy(IInterfaceQuery proxy) => this.proxies.unshift(proxy);

        public void _clearAllProxy() => proxies = new List<IInterfaceQuery>();

        public abstract void _onAttached(IOverlayView2 overlayItemView);
    }
}
