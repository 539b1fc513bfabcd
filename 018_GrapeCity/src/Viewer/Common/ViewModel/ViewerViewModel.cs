using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// What the viewer's window binds to: the view models of its parts over one viewer model.
	/// </summary>
	public class ViewerViewModel : ActiveModel
	{
		public ViewerViewModel(ViewerModel model, IApplicationContext applicationContext)
		{
			Model = model;
			Sidebar = new SidebarViewModel(applicationContext, model);
			Toolbar = new ToolbarViewModel(model);
		}

		public ViewerModel Model { get; }

		public SidebarViewModel Sidebar { get; }

		public ToolbarViewModel Toolbar { get; }
	}
}
