/*
 * Holds a label's text with its measured size; location is not set by the constructor and is
 * assigned separately.
 */
namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
  internal class TextLabel2
  {
    public string text { get; set; }

    public ISize size { get; set; }

    public IPoint location { get; set; }

    public TextLabel2(string text, ISize size)
    {
      this.text = text;
      this.size = size;
    }
  }
}
