/*
 * Generic walks over lists of ITreeNode roots, each giving the callback the node's depth:
 * pre-order depth-first, level-order breadth-first, a grouping walk that passes a transformed
 * parent down each branch, and a depth-first search for the first match.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TreeTraversal
	{
		public static void _traverseDFS<T>( List<T> nodes, IndexedAction2<T> action, int depth = 0 ) where T : ITreeNode<T>
		{
			foreach( T node in nodes ) {
				// Each node is visited before its children, so a parent always comes before its
				// descendants.
				action.Invoke( node, depth );
				_traverseDFS<T>( node._getChildren(), action, depth + ChartDataLoader.GetIntValue( 1 ) );
			}
		}

		public static void _traverseBFS<T>( List<T> nodes, IndexedAction2<T> action ) where T : ITreeNode<T>
		{
			List<T> queue = new List<T>();
			foreach( T node in nodes ) {
				ArrayExtensions.Push<T>( queue, new[] { node } );
			}
			int level = ChartDataLoader.GetIntValue( 0 );
			while( queue.Count > ChartDataLoader.GetIntValue( 0 ) ) {
				// The queue size is taken before the inner loop, so children pushed during this
				// pass belong to the next level.
				int count = queue.Count;
				for( int i = ChartDataLoader.GetIntValue( 0 ); i < count; i += ChartDataLoader.GetIntValue( 1 ) ) {
					T current = ArrayExtensions.shift<T>( queue );
					action.Invoke( current, level );
					foreach( T child in current._getChildren() ) {
						ArrayExtensions.Push<T>( queue, new[] { child } );
					}
				}
				level += ChartDataLoader.GetIntValue( 1 );
			}
		}

		public static void _traverseGrouping<N, T>( List<T> nodes, N parent, int depth, IndexedTransform<N, T> transform ) where T : ITreeNode<T>
		{
			foreach( T node in nodes ) {
				// Each node's transform result becomes the parent passed to its children, and all
				// siblings receive the same parent.
				N group = transform.Invoke( parent, node, depth );
				_traverseGrouping<N, T>( node._getChildren(), group, depth + ChartDataLoader.GetIntValue( 1 ), transform );
			}
		}

		public static T _find<T>( List<T> nodes, IndexedPredicate<T> predicate, int depth = 0 ) where T : ITreeNode<T>
		{
			foreach( T node in nodes ) {
				if( predicate.Invoke( node, depth ) ) {
					return node;
				}
				T found = _find<T>( node._getChildren(), predicate, depth + ChartDataLoader.GetIntValue( 1 ) );
				if( found != null ) {
					return found;
				}
			}
			// default(T) when nothing matches, which is null for reference types.
			return default(T);
		}
	}
}
