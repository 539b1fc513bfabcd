using System.Windows;
using System.Windows.Controls;

namespace GrapeCity.ActiveReports.Viewer.Wpf.View.MultiPage
{
	/// <summary>
	/// A list of page views that creates the controls of only the views in sight; each view stands in a
	/// <see cref="VirtualViewsControlItem"/>.
	/// </summary>
	public class VirtualViewsControl : ListBox
	{
		public VirtualViewsControl()
		{
			VirtualizingPanel.SetIsVirtualizing(this, true);
		}

		protected override DependencyObject GetContainerForItemOverride() => new VirtualViewsControlItem();

		protected override bool IsItemItsOwnContainerOverride(object item) => item is VirtualViewsControlItem;
	}

	/// <summary>
	/// A page view in a <see cref="VirtualViewsControl"/>, which the user selects.
	/// </summary>
	public class VirtualViewsControlItem : ListBoxItem
	{
	}
}
