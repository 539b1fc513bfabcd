/*
 * Detects whether a directed graph over node indices 0 to n-1 contains a cycle, using a recursive
 * depth-first search with three-state marking. Callers add edges with AddEdge and then call
 * IsAcyclic. The search stops early once a back edge clears the shared acyclic flag, and nothing
 * resets that flag afterwards.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
    using System.Collections.Generic;
    
    internal class FlowGraph {
        private readonly int _size;
        
        private List<List<int>> _adjacency_list;
        
        private bool _isAcyclicGraph;
        
        public FlowGraph(int n) {
            int _i;
            _size = n;
            _adjacency_list = new List<List<int>>();
            for (_i = 0; _i < n; _i++) {
                _adjacency_list.Add(new List<int>());
            }

            _isAcyclicGraph = true;
        }
        
        public void AddEdge(int first, int second) {
            _adjacency_list[first].Add(second);
        }
        
        public bool IsAcyclic() {
            int _i;
            List<int> _visited = ArrayExtensions.initialize<int>(new List<int>(), _size);
            // Every entry becomes 0, meaning unvisited, before the search starts.
            _fill(_visited, 0);

            // The loop ends as soon as a cycle has been found, so the remaining components are not
            // searched.
            for (_i = 0; _isAcyclicGraph && _i < _size; _i++) {
                if (_visited[_i] == 0) {
                    _markVisited(_i, _visited);
                }
            }

            return _isAcyclicGraph;
        }
        
        private void _markVisited(int index, List<int> visited) {
            int _i;
            // A 1 marks a node on the current recursion path and a 3 marks a finished node.
            // Reaching a 1 is a back edge, which means a cycle. For example, with edges 0→1 and
            // 1→0, visiting 0 and then 1 finds 0 still marked 1. Reaching a 3 is only a cross
            // edge.
            visited[index] = 1;
            for (_i = 0; _i < _adjacency_list[index].Count; _i++) {
                if (visited[_adjacency_list[index][_i]] == 0) {
                    _markVisited(_adjacency_list[index][_i], visited);
                    if (!_isAcyclicGraph) {
                        return;
                    }
                } else {
                    if (visited[_adjacency_list[index][_i]] == 1) {
                        _isAcyclicGraph = false;
                        return;
                    }
                }
            }

            visited[index] = 3;
        }
        
        private void _fill(List<int> values, int value) {
            int _i;
            for (_i = 0; _i < values.Count; _i++) {
                values[_i] = value;
            }
        }
    }
}
