namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal partial class ScrollbarManager
  {
  /// <summary>
  /// Shows the scrollbars while the pointer is over the scrolled view and hides them when it leaves.
  /// </summary>
  private void OnMotionEvent(IMotionEvent e)
    {
    if (this._owner._isHitTested(e.x, e.y))
      {
      this._active();
      }
    else
      {
      this._inactive();
      }
    }
  }
}
