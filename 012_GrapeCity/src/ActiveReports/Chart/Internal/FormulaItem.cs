using System.Collections;

namespace ActiveReports.Chart.Internal
{
	/// <summary>
	/// Values computed by a formula over other items, its arguments, through a formula engine.
	/// </summary>
	internal sealed class FormulaItem : IItemCollection
	{
		/// <summary>The formula's text.</summary>
		internal string Formula;

		/// <summary>The argument items, by their index in the formula.</summary>
		internal readonly ArrayList Arguments = new ArrayList();

		private FormulaEngine engine;
		private int formulaIndex;

		/// <summary>Adds an argument, or finds it, and gives its index.</summary>
		internal int AddArgument(IItemCollection item)
		{
			int index = Arguments.IndexOf(item);
			return index >= 0 ? index : Arguments.Add(item);
		}

		/// <summary>Registers the formula with the engine that computes it.</summary>
		internal void Register(FormulaEngine formulaEngine)
		{
			engine = formulaEngine;
			formulaIndex = engine.GetCount();
			engine.SetName(formulaIndex, Formula);
		}

		/// <summary>The longest of the arguments.</summary>
		public int Count
		{
			get
			{
				int count = 0;
				foreach (IItemCollection item in Arguments)
					if (item.Count > count)
						count = item.Count;
				return count;
			}
		}

		public object this[int index]
		{
			get
			{
				object[] arguments = new object[Arguments.Count];
				for (int i = 0; i < arguments.Length; i++)
					arguments[i] = ((IItemCollection)Arguments[i])[index];
				engine.SetIndex(index);
				object result;
				engine.GetValues(formulaIndex, arguments, out result);
				return result;
			}
		}
	}
}
