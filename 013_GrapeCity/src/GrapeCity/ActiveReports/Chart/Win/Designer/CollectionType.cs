namespace GrapeCity.ActiveReports.Chart.Win.Designer
{
	/// <summary>How a collection shown in a CollectionEditor changed.</summary>
	internal enum CollectionType
	{
		ItemAdded, ItemRemoved, ItemMoved
	}
}
