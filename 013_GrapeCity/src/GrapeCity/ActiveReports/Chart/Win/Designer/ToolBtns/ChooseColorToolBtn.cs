using System.Drawing;
using System.Windows.Forms;

namespace GrapeCity.ActiveReports.Chart.Win.Designer.ToolBtns
{
	/// <summary>Drop-down of colors; choosing one sets Color and raises Picked.</summary>
	internal class ChooseColorToolBtn : ToolStripDropDown
	{
		private static readonly Color[] colors =
		{
			Color.Black, Color.Gray, Color.Silver, Color.White, Color.Maroon, Color.Red, Color.Olive, Color.Yellow,
			Color.Green, Color.Lime, Color.Teal, Color.Aqua, Color.Navy, Color.Blue, Color.Purple, Color.Fuchsia
		};

		public delegate void PickedHandler(object sender, PickerEventArgs e);

		public event PickedHandler Picked;

		public ChooseColorToolBtn()
		{
			foreach (Color color in colors)
			{
				Color choice = color;
				var swatch = new Bitmap(16, 16);
				using (var g = System.Drawing.Graphics.FromImage(swatch))
					g.Clear(choice);
				Items.Add(new ToolStripMenuItem(choice.Name, swatch, (sender, e) =>
				{
					Color = choice;
					Picked?.Invoke(this, new PickerEventArgs());
				}) { Name = choice.Name });
			}
		}

		public Color Color { get; set; }
	}
}
