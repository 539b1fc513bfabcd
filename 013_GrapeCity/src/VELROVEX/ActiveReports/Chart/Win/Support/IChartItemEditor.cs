using System.Collections;
using GrapeCity.ActiveReports.Chart.Win.Designer;

namespace VELROVEX.ActiveReports.Chart.Win.Support
{
	/// <summary>A designer page that edits the items a CollectionEditor lists.</summary>
	internal interface IChartItemEditor
	{
		CollectionEditor CollMgr { set; }

		ChartDesignerForm Form { set; }

		SharpGraph Control { set; }

		void OnCollectionChange(CollectionType type);

		void OnSelectionChange(object selectedItem);

		void OnItemAddEvent(out object newItem);

		bool ActivateItem(ArrayList parentCollection);
	}
}
