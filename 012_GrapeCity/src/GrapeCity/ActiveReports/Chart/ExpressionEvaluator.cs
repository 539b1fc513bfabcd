using System;
using System.Linq.Expressions;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Base of helpers that reduce a lambda over an instance to the value it reads.
	/// </summary>
	internal class ExpressionEvaluator
	{
		/// <summary>
		/// Compiles the lambda and returns what it gives for the instance.
		/// </summary>
		protected TResult yv<T, TResult>(T instance, Expression<Func<T, TResult>> expression)
		{
			return expression.Compile()(instance);
		}
	}
}
