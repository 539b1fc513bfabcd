/*
 * Plugin that decides whether a trendline gets an equation label box and builds that box.
 * buildTrendlineExpression uses options directly when they are already IEquationOptions; otherwise
 * it rebuilds them as EquationOptions and keeps the label only if some label setting is present. A
 * shared instance is kept in defaultPlugin.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class TrendlineOptionsPlugin : ITrendlineExpressionBuilder, IInterfaceQuery, IPlugin
	{
		string nameValue;
		string typeValue;
		double priorityValue;

		public TrendlineOptionsPlugin()
		{
			this.Name = TextResources.DecodeText("", 58358);
			this.Type = TextResources.DecodeText("", 63575);
			this.priority = ChartDataLoader.GetDoubleValue(36);
		}

		public string Name
		{
			get
			{
				return this.nameValue;
			}
			private set
			{
				this.nameValue = value;
			}
		}

		public string Type
		{
			get
			{
				return this.typeValue;
			}
			private set
			{
				this.typeValue = value;
			}
		}

		public double priority
		{
			get
			{
				return this.priorityValue;
			}
			private set
			{
				this.priorityValue = value;
			}
		}

		/// <summary>
		/// The shared instance is built once and can be reused instead of constructing a new
		/// plugin.
		/// </summary>
		public static readonly TrendlineOptionsPlugin defaultPlugin = new TrendlineOptionsPlugin();

		public ITrendlineView buildTrendlineExpression(ITrendlineLabelView exp, List<MathExpression> evaluators, IPositioned options)
		{
			if (options is IEquationOptions)
			{
			    return new LabelBoxView(exp, evaluators, options as IEquationOptions);
			}

		    // The strict-mode flag is passed through only when the options expose it. Otherwise it
		    // stays unset.
		    var strictMode = options is IStrictModeOption ? ((IStrictModeOption)options)._strictMode : new System.Nullable<bool>();
			var trendlineOption = new EquationOptions(options.option(), strictMode);

		    // A label is built only when text, a style holding a value, or a left or top position
		    // is given. With none of these, null means no label box.
		    if (trendlineOption.equationText != null || trendlineOption.style != null && trendlineOption.style.option().HasValue || trendlineOption.left.HasValue || trendlineOption.top.HasValue)
		    {
                return new LabelBoxView(exp, evaluators, trendlineOption);
            }

		    return null;
		}

		public IInterfaceQuery queryInterface(string a)
		{
			// Returns itself for either of two interface names and returns null otherwise.
			if (a == TextResources.DecodeText("", 61016) || a == TextResources.DecodeText("", 62600)) 
			{
				return this;
			}
			return null;
		}
	}
}
