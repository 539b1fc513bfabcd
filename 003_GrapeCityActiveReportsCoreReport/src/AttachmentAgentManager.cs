/*
 * Holds attachment agents in constructor order and picks one by its layer type string and its own
 * proxy filter.
 */
using System.Collections.Generic;
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class AttachmentAgentManager : IAttachmentAgentFactory
    {
        private readonly List<AttachmentAgent> agents;
        public AttachmentAgentManager(params AttachmentAgent[] layers)
        {
            agents = new List<AttachmentAgent>();
            agents.Push(layers);
        }
        public IAttachmentAgent _queryAttachmentAgent(string layerType, IInterfaceQuery proxy)
        {
            // The first agent whose type matches and whose filter accepts the proxy wins, so
            // earlier constructor arguments take precedence; with no match the result is null.
            foreach (var layer in agents)
            {
                if (layer._type() == layerType && layer._filter(proxy))
                {
                    return layer;
                }
            }
            return null;
        }
        public List<AttachmentAgent> _attachmentAgents()
        {
            // This is the live list, so changes made by a caller affect later lookups.
            return agents;
        }
    }
}
