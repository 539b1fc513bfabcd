using GrapeCity.Viewer.Common.Model;

namespace GrapeCity.Viewer.Common.ViewModel
{
	/// <summary>
	/// The editors a parameter can be shown with.
	/// </summary>
	public enum VisualRepresentation
	{
		Simple,
		ComboBox,
		MultiValue,
		MultiLine
	}

	/// <summary>
	/// A parameter of the parameters pane and the editor it is shown with.
	/// </summary>
	public class ParameterViewModel : ActiveModel
	{
		public ParameterViewModel(IReportParameter parameter, VisualRepresentation representedWith)
		{
			Parameter = parameter;
			RepresentedWith = representedWith;
		}

		public IReportParameter Parameter { get; }

		public VisualRepresentation RepresentedWith { get; }
	}
}
