/*
 * Manages a horizontal and a vertical scrollbar obtained from the host and turns their value
 * changes into host _scrollTo calls. When the chart view offers an event bridge, it also
 * subscribes to a fixed set of motion events and relays them to OnMotionEvent. _active and
 * _inactive switch both bars on or off. dispose releases the bars and drops the subscriptions.
 */
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
internal partial class ScrollbarManager : IScrollable, IDisposableView
  {
  private IScrollbar hScrollbar;
  private IScrollbar vScrollbar;
  /// <summary>
  /// Stays null when no data view or event bridge was found, which lets dispose skip unsubscribing.
  /// </summary>
  private Dictionary<string, EventSubscription> subscriptions;
  public const double VSCROLLBAR_WIDTH_OR_HSCROLLBAR_HEIGHT = 11;
  private IScrollHost owner;
  public IScrollHost _owner
    {
    get { return this.owner; }
    private set { this.owner = value; }
    }
  public ScrollbarManager(IScrollHost owner)
    {
    // The owner must be set first, because creating the scrollbars and subscribing to events both
    // read it.
    this._owner = owner;
    this.CreateScrollbars();
    this.SubscribeEvents();
    }
  private void SubscribeEvents()
    {
    List<string> events = null;
    IChartView view = BorderStyles.FindDataView(this._owner);
    if (view != null)
      {
      IElementEventBridge proxy = ControlService._elementEventHandlerProxy(view);
      if (proxy != null)
        {
        EventRelay relay = new EventRelay();
        relay.host = this;
        events = new List<string>() { blo.cy.ai, blo.cz.ai, blo.da.ai, blo.bm.ai, blo.bk.ai };
        // The returned subscriptions are kept so dispose can hand them back to the bridge.
        this.subscriptions = proxy._subscribeEvents(events, new MotionEventHandler(relay.HandleEvent));
        }
      }
    }
  private void CreateScrollbars()
    {
    // One callback object serves both bars and holds a back-reference to this manager.
    ScrollCallbacks callbacks = new ScrollCallbacks();
    callbacks.host = this;

    this.hScrollbar = this._owner._createScrollbar(Orientation.Horizontal);

    if (this.hScrollbar != null)
      {
      // A horizontal-bar change reaches _scrollTo as the first argument, paired with the vertical
      // bar's current value, or 0 when there is no vertical bar.
      this.hScrollbar._scrollCallback = new ScrollChangedHandler(callbacks.OnVerticalScroll);
      }

    this.vScrollbar = this._owner._createScrollbar(Orientation.Vertical);

    if (this.vScrollbar != null)
      {
      // A vertical-bar change reaches _scrollTo as the second argument, with the horizontal bar's
      // value (or 0) first.
      this.vScrollbar._scrollCallback = new ScrollChangedHandler(callbacks.OnHorizontalScroll);
      }
    }
  public IScrollbar _hScrollbar
    {
    get { return this.hScrollbar; }
    }
  public IScrollbar _vScrollbar
    {
    get { return this.vScrollbar; }
    }
  /// <summary>
  /// Returns true if at least one bar went from inactive to active; bars already active are neither
  /// touched nor refreshed.
  /// </summary>
  public bool _active()
    {
    bool result = false;

    if (this.hScrollbar != null && !this.hScrollbar._isActive)
      {
      this.hScrollbar._isActive = true;

      this.hScrollbar._refresh();

      result = true;
      }

    if (this.vScrollbar != null && !this.vScrollbar._isActive)
      {
      this.vScrollbar._isActive = true;

      this.vScrollbar._refresh();

      result = true;
      }

    return result;
    }
  /// <summary>
  /// Refreshes only the bars that were active, so calling it again has no effect.
  /// </summary>
  public void _inactive()
    {
    if (this.hScrollbar != null && this.hScrollbar._isActive)
      {
      this.hScrollbar._isActive = false;

      this.hScrollbar._refresh();
      }

    if (this.vScrollbar != null && this.vScrollbar._isActive)
      {
      this.vScrollbar._isActive = false;

      this.vScrollbar._refresh();
      }
    }
  /// <summary>
  /// Fields are nulled after disposal, so a repeat call finds nothing to release.
  /// </summary>
  public void dispose()
    {
    if (this.hScrollbar != null)
      {
      this.hScrollbar.dispose();

      this.hScrollbar = null;
      }

    if (this.vScrollbar != null)
      {
      this.vScrollbar.dispose();

      this.vScrollbar = null;
      }

    if (this.subscriptions != null)
      {
      // The view and bridge are looked up again here, and subscriptions are cleared even when no
      // bridge is found.
      IElementEventBridge proxy = ControlService._elementEventHandlerProxy(BorderStyles.FindDataView(this._owner));

      if (proxy != null)
        {
        proxy._unsubscribeEvents(this.subscriptions);
        }

      this.subscriptions = null;
      }
    }
  private sealed class ScrollCallbacks
    {
    public ScrollbarManager host;
    internal void OnVerticalScroll(double value, double previous)
      {
      double other = host._vScrollbar != null ? host._vScrollbar._value : 0;
      host._owner._scrollTo(value, other);
      }
    internal void OnHorizontalScroll(double value, double previous)
      {
      double other = host._hScrollbar != null ? host._hScrollbar._value : 0;
      host._owner._scrollTo(other, value);
      }
    }
  /// <summary>
  /// Wraps the manager so that the bridge's handler delegate calls back into it.
  /// </summary>
  private sealed class EventRelay
    {
    public ScrollbarManager host;
    internal void HandleEvent(IMotionEvent e)
      {
      host.OnMotionEvent(e);
      }
    }
  }
}
