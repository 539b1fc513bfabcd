using System;
using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The view model of a way of showing pages; errors met while drawing them go to the viewer model.
	/// </summary>
	public abstract class ViewTypeViewModel : ActiveModel
	{
		protected ViewTypeViewModel(ViewerModel model)
		{
			Model = model;
		}

		public ViewerModel Model { get; }

		public void HandleError(Exception exception) => Model.HandleError(exception);
	}
}
