/*
 * Abstract formula evaluator: the binding code creates an engine, registers formulas, commits it,
 * then releases it after use.
 */
namespace ActiveReports.Chart.Internal
{
	internal abstract class FormulaEngine
	{
		public abstract void Commit();

		public abstract void Release();

		public abstract int GetCount();

		public abstract void SetIndex(int index);

		public abstract void GetValues(int index, object[] arguments, out object result);

		public abstract void SetName(int index, string name);
	}
}
