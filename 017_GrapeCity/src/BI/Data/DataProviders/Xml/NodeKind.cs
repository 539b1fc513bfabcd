namespace GrapeCity.BI.Data.DataProviders.Xml
{
	/// <summary>
	/// How the value of an XML field is read from the current node.
	/// </summary>
	internal enum NodeKind
	{
		/// <summary>One value, the first node of the selection or the XPath result.</summary>
		SingleValue,
		/// <summary>The values of all selected nodes, as a string array.</summary>
		ArrayOfValues,
		/// <summary>The selected nodes, read as a nested reader.</summary>
		ChildDataSet
	}
}
