namespace GrapeCity.BI.Data.DataProviders.DataSet
{
	/// <summary>
	/// What an ordinal of a DataSet reader resolves to.
	/// </summary>
	internal enum OrdinalMapKind
	{
		/// <summary>A column of the current table.</summary>
		FieldOnly,
		/// <summary>A child relation, read as a nested reader.</summary>
		RelationOnly,
		/// <summary>A column of the parent row through one relation.</summary>
		FieldWithSingleRelation,
		/// <summary>A column reached through a path of parent relations.</summary>
		FieldWithNestedRelations
	}
}
