/*
 * Registers a series with each non-null attachment agent of a manager when the group is built,
 * then answers agent lookups by forwarding them to that manager.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AttachmentAgentGroup : IAttachmentAgentFactory
    {
        private readonly AttachmentAgentManager _chart;

        public AttachmentAgentGroup( AttachmentAgentManager chart, IInterfaceQuery series )
        {
            _chart = chart;

            // With a null series nothing is registered, but lookups through _queryAttachmentAgent
            // still reach the manager.
            if ( series != null )
            {
                foreach (AttachmentAgent proxy in _chart._attachmentAgents())
                {
                    if ( proxy != null )
                    {
                        proxy._addProxy( series );
                    }
                }
            }
        }

        public IAttachmentAgent _queryAttachmentAgent( string type, IInterfaceQuery series )
        {
            if ( _chart != null )
            {
                return _chart._queryAttachmentAgent( type, series );
            }

            return null;
        }
    }
}
