/*
 * Adapts database commands to report parameters. Scalar values become bound DbParameters, while
 * array values are spliced into the command text as literal lists. SetParameters drives the flow
 * and calls SetMultiValueParameter for arrays. That method builds a case-insensitive regex for the
 * parameter name and replaces each match with the text from the derived class's
 * MultivalueParameterValueToString. The credential and connection-string hooks throw
 * NotSupportedException unless a derived adapter overrides them along with their Is...Supported
 * flags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using System.Text.RegularExpressions;
using GrapeCity.ActiveReports.Core.Rendering.Data;
using GrapeCity.ActiveReports.Rendering.DataProcessing;

namespace GrapeCity.ActiveReports.Internal
{
	abstract class DbConnectionAdapterBase : IDbConnectionAdapter, IDbCommandParametersAdapter
	{
		/// <summary>
		/// Maximum replacements per Regex.Replace call; the default -1 replaces every occurrence of
		/// the parameter name.
		/// </summary>
		readonly int _countToReplace;

		protected DbConnectionAdapterBase(int maxCountToReplace = -1)
		{
			_countToReplace = maxCountToReplace;
		}

		public virtual bool IsCredentialsSupported => false;
		public virtual void SetCredentials(DbConnection connection, LoginPasswordCredentials credentials) =>
			throw new NotSupportedException();

		public virtual bool IsSetConnectionStringSupported => false;
		public virtual void SetConnectionString(DbConnection connection, string connectionString, DbConnectionAdapterContext context) =>
			throw new NotSupportedException();

		public virtual bool IsSetMultiValueParameterSupported => true;

		public void SetMultiValueParameter(DbCommand command, string parameterName, object[] value)
		{
			// An empty array uses EmptyMultivalueParameterValueToString instead, since there are
			// no values to format.
			var replaceOnString = value.Length == 0
				? EmptyMultivalueParameterValueToString()
				: MultivalueParameterValueToString(value);

			var regExp = new Regex(CreateParameterNamePattern(parameterName), RegexOptions.IgnoreCase);
			command.CommandText = regExp.Replace(command.CommandText, replaceOnString, _countToReplace);
		}

		protected virtual string CreateParameterNamePattern(string parameterName)
		{
			StringBuilder pattern = new StringBuilder("(");
			foreach (string s in DisectString(parameterName))
			{
				// A run starting with '_' is not wrapped, because IsLetterOrDigit is false for
				// '_'.
				if (Char.IsLetterOrDigit(s, 0))
				{
					pattern.Append(@"\b");
					pattern.Append(s);
					pattern.Append(@"\b");
				}
				else
				{
					pattern.Append(s);
				}
			}
			pattern.Append(")");
			return pattern.ToString();
		}

		/// <summary>
		/// Splits text into alternating runs of word characters (letters, digits and '_') and other
		/// characters, escaping each run for regex use.
		/// </summary>
		private static ICollection DisectString(string text)
		{
			ArrayList result = new ArrayList();
			int charIndex = NextNonCharacterIndex(text, 0);
			int pos = NextCharacterIndex(text, 0);
			while (text.Length > 0)
			{
				// At a run's start one index is 0 and the other is the run's end, so the maximum
				// is the run length. For "@Ids" it is 1, which takes "@" and leaves "Ids".
				int len = Math.Max(charIndex, pos);
				if (len < text.Length)
				{
					result.Add(Regex.Escape(text.Substring(0, len)));
					text = text.Remove(0, len);
					charIndex = NextNonCharacterIndex(text, 0);
					pos = NextCharacterIndex(text, 0);
				}
				else
				{
					// The remaining text is a single run.
					result.Add(Regex.Escape(text));
					break;
				}
			}
			return result;
		}

		private static int NextNonCharacterIndex(string text, int index)
		{
			for (int i = index; i < text.Length; i++) if (Char.IsLetterOrDigit(text, i) || text[i] == '_') continue; else return i;
			return text.Length;
		}
		private static int NextCharacterIndex(string text, int index)
		{
			for (int i = index; i < text.Length; i++) if (!Char.IsLetterOrDigit(text, i) && text[i] != '_') continue; else return i;
			return text.Length;
		}

		protected virtual string EmptyMultivalueParameterValueToString() => "(NULL)";

		protected abstract string MultivalueParameterValueToString(object[] value);

		/// <summary>
		/// Existing parameters are cleared first, so each call rebinds from scratch.
		/// </summary>
		public virtual void SetParameters(DbCommand command, IReadOnlyList<CommandParameter> queryParameters)
		{
			// A NotSupportedException from any step ends binding silently and keeps the parameters
			// already added.
			try
			{
				command.Parameters.Clear();
				foreach (var it in queryParameters)
				{
					var jtValue = it.Value;
					if (jtValue is object[] value && IsSetMultiValueParameterSupported)
					{
						SetMultiValueParameter(command, it.Name, value);
					}
					else
					{
						var param = command.CreateParameter();
						param.ParameterName = it.Name;
						// Null is bound as DBNull.Value, the ADO.NET marker for SQL NULL.
						param.Value = jtValue ?? DBNull.Value;
						command.Parameters.Add(param);
					}
				}
			}
			catch (NotSupportedException)
			{ }
		}
	}
}
