/*
 * Holds a numbered group of Sankey node views and adds up their weights.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Collections.Generic;
    
    
    internal class NodeGroup {
        private List<ISankeyXyNodeView> _members = new List<ISankeyXyNodeView>();

        private int _index = 0;

        public NodeGroup(int index) {
            _index = index;
        }

        public List<ISankeyXyNodeView> Members {
            get {
                return _members;
            }

            private set {
                _members = value;
            }
        }

        public int Index {
            get {
                return _index;
            }

            // The index can change after construction, unlike the member list reference.
            set {
                _index = value;
            }
        }

        /// <summary>
        /// Sums each member's _weight(). An empty group returns 0.
        /// </summary>
        public double GetTotalWeight() {
            double _total;
            _total = 0;
            foreach (var _child in Members) {
                _total += _child._weight();
            }

            return _total;
        }
    }
}
