/*
 * Holds one legend item's view with its size, with negative width or height clamped to zero.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class LayoutCell
	{
        private double widthValue;
        private double heightValue;
        private ILegendItemView viewValue;

        public double width { get => widthValue; set => widthValue = value; }

        public double height { get => heightValue; set => heightValue = value; }

        public ILegendItemView View { get => viewValue; set => viewValue = value; }

		/// <summary>
		/// A size of (-5, 12) gives width 0 and height 12.
		/// </summary>
		public LayoutCell(ISize size, ILegendItemView view)
		{
			width = size.width;
			height = size.height;
			if (size.width < 0.0)
			{
				width = 0.0;
			}
			if (size.height < 0.0)
			{
				height = 0.0;
			}
			View = view;
		}
	}
}
