using ActiveReports.Chart.Internal;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// An item the chart draws through an engine object. The object is made once per refresh
	/// number, so a chart built again without a refresh reuses it, and it is brought up to date
	/// with the item each time it is asked for.
	/// </summary>
	public abstract class DrawCustomizableItem : Item
	{
		private object engineObject;
		private int engineSeqNum;

		internal object GetEngineObject(int seqNum)
		{
			if (engineObject == null || engineSeqNum != seqNum)
			{
				engineObject = CreateEngineObject();
				engineSeqNum = seqNum;
			}
			UpdateEngineObject(engineObject, seqNum);
			return engineObject;
		}

		internal void ClearEngineObject(bool disposing)
		{
			engineObject = null;
		}

		public override object Clone()
		{
			DrawCustomizableItem copy = (DrawCustomizableItem)base.Clone();
			copy.engineObject = null;
			return copy;
		}

		internal abstract object CreateEngineObject();

		/// <summary>The chart's AreaCustomBorderDrawer, for the areas and legends it goes around; null without one.</summary>
		internal IDrawTarget AreaCustomBorder
		{
			get
			{
				for (IGraphItem item = ((IGraphItem)this).Parent; item != null; item = item.Parent)
				{
					SharpGraphPropertyHolder holder = item as SharpGraphPropertyHolder;
					if (holder != null && holder.Owner != null && holder.Owner.AreaCustomBorderDrawer != null)
						return new BorderDrawerAdapter(holder.Owner.AreaCustomBorderDrawer);
				}
				return null;
			}
		}

		internal virtual void UpdateEngineObject(object engineObject, int seqNum)
		{
		}
	}
}
