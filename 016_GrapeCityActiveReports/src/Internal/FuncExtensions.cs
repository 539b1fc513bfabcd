using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Internal
{
	/// <summary>
	/// Caches the results of functions.
	/// </summary>
	internal static class FuncExtensions
	{
		/// <summary>
		/// Gives a function that calls <paramref name="func"/> once per argument and then returns the kept result.
		/// </summary>
		public static Func<TArg, TResult> Memoize<TArg, TResult>(this Func<TArg, TResult> func)
		{
			var results = new Dictionary<TArg, TResult>();
			return arg =>
			{
				if (arg == null)
					return func(arg);
				lock (results)
				{
					if (!results.TryGetValue(arg, out var result))
						results[arg] = result = func(arg);
					return result;
				}
			};
		}
	}
}
