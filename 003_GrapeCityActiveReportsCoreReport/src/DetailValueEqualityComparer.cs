/*
 * Compares point keys. Two keys are equal when both are null, when they are the same instance, or
 * when their key values match under the data-value comparer and their detail encodings match. The
 * comparer is shared through one static instance.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends {
	internal class DetailValueEqualityComparer:IValueEquality<IPointKeyProvider> {
		public static readonly DetailValueEqualityComparer _detailValueEqualityComparer = new DetailValueEqualityComparer();
		public bool _equalsWith(IPointKeyProvider first,IPointKeyProvider second) {
			if(first==null && second==null) {
				return true;
			}
			if(first==null || second==null) {
				return false;
			}
			if(first==second) {
				return true;
			}
			// Key values are compared first, and the definitions are checked only when those
			// match.
			if(DataValueEqualityComparer._dataValueTypeEqualityComparer._equalsWith(first._key(),second._key())) {
				return AreDefinitionsEqual(first._definition(),second._definition());
			}
			return false;
		}
		private bool AreDefinitionsEqual(ISingleFieldDetailEncoding first,ISingleFieldDetailEncoding second) {
			if(first==second) {
				return true;
			}
			// Plot definition and group must be the same objects. The sort definitions must match
			// under their comparer, the exclude-nulls flags must agree, and the data field
			// definitions must compare equal.
			if(first._getPlotDefinition()==second._getPlotDefinition()) {
				if(first._group==second._group) {
					if(SortDefinitionEqualityComparer._sortDefinitionEqualityComparer._equalsWith(first._sortDefinition,second._sortDefinition)) {
						if(first._excludeNulls==second._excludeNulls) {
							return first._dataFieldDefinition.equalsWith(second._dataFieldDefinition);
						}
					}
				}
			}
			return false;
		}
	}
}
