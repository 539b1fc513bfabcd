/*
 * Tracks loadable items that are still running and notifies waiters once none remain. load
 * registers an unfinished item in pending and starts it with a callback bound to a LoadContext.
 * When that callback fires, the item is removed, and if pending is then empty every queued wait
 * callback runs and the queue is replaced. wait runs its callback at once when nothing is pending;
 * otherwise it queues it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class PendingLoader : IWaitable
    {
        private System.Collections.Generic.List<WaitCallback> waiters ;

private readonly System.Collections.Generic.List<ILoadable> pending;

public bool completed    => (pending.Count > ChartDataLoader.GetIntValue(0) ? 1 : 0) == ChartDataLoader.GetIntValue(0);

public PendingLoader()
{
waiters        = new     System.Collections.Generic.List<    WaitCallback>();
pending = new     System.Collections.Generic.List<    ILoadable>();
}

public         void        load(ILoadable item)
{
PendingLoader.LoadContext   context = new PendingLoader.LoadContext  ();
context.Owner      = this;
int       status;
// Items already complete are never added to pending, so they cannot hold up waiters.
if (item._isCompleted())
{
status = 0;
}
else
{
status = 1;
}

if (status == 0)
{
return;
}

System.Collections.Generic.List<    ILoadable>           list = pending;
ILoadable[]         items = new   ILoadable  [ChartDataLoader.GetIntValue(1)];
items[ChartDataLoader.GetIntValue(0)] = item;
// The item is pushed before _load starts, so a completion callback fired synchronously inside
// _load still finds and removes it.
ArrayExtensions.Push<ILoadable>(list, items);
context.Observer      = this;
item._load(new   LoadCallback  (context.HandleItemCompleted));
}

public        void wait       (WaitCallback callback)
{
if (pending.Count <= ChartDataLoader.GetIntValue(0))
{
callback.Invoke(this);
return;
}

System.Collections.Generic.List<    WaitCallback>           list = waiters;
WaitCallback[]         items = new   WaitCallback  [ChartDataLoader.GetIntValue(1)];
items[ChartDataLoader.GetIntValue(0)] = callback;
ArrayExtensions.Push<WaitCallback>(list, items);
}
        private sealed class
LoadContext
        {
            public PendingLoader Owner;
            public IWaitable Observer;
            public LoadContext()
            {
            }

            internal  void HandleItemCompleted(ILoadable item)
{
int           index = ArrayExtensions.indexOf<ILoadable>(Owner.pending, item);
if (index >= ChartDataLoader.GetIntValue(0))
{
ArrayExtensions.splice<ILoadable>(Owner.pending, new   System.Nullable<int>(index), new             System.Nullable<int>(ChartDataLoader.GetIntValue(1)), System.Array.Empty<ILoadable>());
}

if (Owner.pending.Count <= ChartDataLoader.GetIntValue(0))
{
using (System.Collections.Generic.List<WaitCallback>.Enumerator enumerator = Owner.waiters.GetEnumerator())
{
while ((!enumerator.MoveNext() ? 0 : 1) != 0)
{
enumerator.Current.Invoke(Observer);
}
}

// Replacing the list after invoking means each queued callback runs for only one drain of pending.
Owner.waiters        = new         System.Collections.Generic.List<        WaitCallback>();
}
}
        }
    }
}
