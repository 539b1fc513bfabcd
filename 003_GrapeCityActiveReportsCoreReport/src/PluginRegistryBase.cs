/*
 * Supplies chart-legend helpers and a plugin registry. BorderStyles lazily builds and caches four
 * default styles, and walks a view's owner chain up to its chart view. TypeConversionHelper picks
 * constructors and converts values between lists, enums, ints and doubles. PluginCollection stores
 * registered plugins as PluginOption records. A PluginRegistryBase subclass calls Resolve to merge
 * its own models with plugins taken first from a supplied collection and then from the shared
 * default collection, wrapping each in a PluginEntry and sorting by priority, config order and
 * position; plugin validation failures are raised as PluginArgumentException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	internal class BorderStyles
	{
		/// <summary>
		/// Each of the four cached styles starts null and is built on the first call to its
		/// accessor, after which the same instance is returned, so changes made to a returned style
		/// are seen by every later caller.
		/// </summary>
		private static IStyle2 defaultStyle;

		private static IStyle2 defaultTextStyle;

		private static IStyle2 defaultLineStyle;

		private static IStyle2 defaultBorderStyle;

		public static IStyle2 _defaultStyle()
		{
			if (defaultStyle == null)
			{
				defaultStyle = StyleBuilder._buildStyle(null, TextResources.DecodeText("", 58485), null, TextResources.DecodeText("", 58485), 1.0, null, null);
			}
			return defaultStyle;
		}

		public static IStyle2 _defaultTextStyle()
		{
			if (defaultTextStyle == null)
			{
				double? num = default(double?);
				double? num2 = default(double?);
				double? num3 = default(double?);
				defaultTextStyle = StyleBuilder._buildStyle(num, null, num2, null, num3, null, null);
				// The text style is built with every numeric and string argument empty, and only
				// its text fill is set afterwards.
				defaultTextStyle.textFill = TextResources.DecodeText("", 58369);
			}
			return defaultTextStyle;
		}

		public static IStyle2 _defaultLineStyle()
		{
			if (defaultLineStyle == null)
			{
				defaultLineStyle = StyleBuilder._buildStrokeStyle(null, TextResources.DecodeText("", 58023), 1.0, null, null);
			}
			return defaultLineStyle;
		}

		public static IStyle2 _defaultBorderStyle()
		{
			if (defaultBorderStyle == null)
			{
				defaultBorderStyle = StyleBuilder._buildStrokeStyle(null, TextResources.DecodeText("", 62208), ChartDataLoader.GetDoubleValue(0), null, null);
			}
			return defaultBorderStyle;
		}

		/// <summary>
		/// Recurses through _getOwnerView until it reaches an IChartView, returning the argument
		/// itself when it already is one and null when the owner chain ends before one is found.
		/// </summary>
		public static IChartView FindDataView(IView plot)
		{
			if (!(plot is IChartView))
			{
				plot = plot._getOwnerView();
				if (plot == null)
				{
					return null;
				}
				return FindDataView(plot);
			}
			return plot as IChartView;
		}
	}
	internal class TypeConversionHelper
	{
		/// <summary>
		/// With zero or one public constructor the first is returned at once; otherwise it returns
		/// the first constructor whose parameter count equals args.Length and whose per-argument
		/// check passes, falling back to the first constructor when none matches, and null
		/// arguments always pass that check.
		/// </summary>
		public static ConstructorInfo FindMatchingConstructor(Type type, object[] args)
		{
			ConstructorInfo[] constructors = type.GetConstructors();
			ConstructorInfo result = constructors[0];
			if (constructors.Length <= 1)
			{
				return result;
			}
			for (int i = 0; i < constructors.Length; i++)
			{
				ConstructorInfo constructorInfo = constructors[i];
				ParameterInfo[] parameters = constructorInfo.GetParameters();
				if (parameters.Length != args.Length)
				{
					continue;
				}
				bool flag = true;
				for (int j = 0; j < parameters.Length; j++)
				{
					if (args[j] != null && !parameters[j].ParameterType.Equals(args[j]))
					{
						flag = false;
						break;
					}
				}
				if (flag)
				{
					result = constructorInfo;
					break;
				}
			}
			return result;
		}

		public static bool IsEnumType(Type a)
		{
			return GetEnumType(a) != null;
		}

		/// <summary>
		/// Returns the enum type itself, or the underlying enum for a Nullable of an enum (a
		/// nullable E yields E); any other type yields null, which IsEnumType turns into false.
		/// </summary>
		public static Type GetEnumType(Type a)
		{
			if (a.IsEnum)
			{
				return a;
			}
			Type underlyingType = Nullable.GetUnderlyingType(a);
			if (underlyingType != null && underlyingType.IsEnum)
			{
				return underlyingType;
			}
			return null;
		}

		/// <summary>
		/// Tries the cases in order and returns the result of the first that applies; null always
		/// yields null, and a value matching no case is returned unchanged.
		/// </summary>
		public static object ConvertValue(object value, Type type)
		{
			if (value == null)
			{
				return null;
			}
			// A list whose type differs from the target is rebuilt: a new target instance is
			// created through its parameterless constructor, and a method looked up by name on it
			// is invoked once per element, in list order.
			if (type != value.GetType() && value is IList list)
			{
				object obj = Activator.CreateInstance(type);
				MethodInfo method = type.GetMethod(TextResources.DecodeText("", 62510));
				for (int i = 0; i < list.Count; i++)
				{
					method.Invoke(obj, new object[1]
					{
						list[i]
					});
				}
				return obj;
			}
			// An int becomes a member of the enum, or of the enum underlying a nullable target.
			if (IsEnumType(type) && value is int)
			{
				int num = (int)value;
				return Enum.ToObject(GetEnumType(type), num);
			}
			if (IsEnumType(value.GetType()) && (type == typeof(int) || type == typeof(int?)))
			{
				return Convert.ToInt32(value);
			}
			if ((type == typeof(double) || type == typeof(double?)) && value is int)
			{
				double num2 = (int)value;
				return num2;
			}
			// Convert.ToInt32 rounds to the nearest integer with ties to even rather than
			// truncating, so 2.5 becomes 2 and 3.5 becomes 4.
			if ((type == typeof(int) || type == typeof(int?)) && value is double)
			{
				double num3 = (double)value;
				return Convert.ToInt32(num3);
			}
			return value;
		}
	}
	/// <summary>
	/// Subclasses supply CreateItem to turn a registered plugin into a model, and may return null
	/// to have it skipped.
	/// </summary>
	internal abstract class PluginRegistryBase<T0> where T0 : IInterfaceQuery
	{
		private readonly List<T0> pluginModels;

		private readonly string pluginType;

		protected abstract T0 CreateItem(IPlugin plugin);

		public PluginRegistryBase(List<T0> pluginModels, string pluginType)
		{
			this.pluginModels = pluginModels;
			this.pluginType = pluginType;
		}

		protected List<PluginEntry<T0>> Resolve(List<IPluginConfig> configs, PluginCollection collection = null)
		{
			return ResolveEntries(pluginModels, collection, configs, pluginType);
		}

		private List<PluginEntry<T0>> ResolveEntries(List<T0> models, PluginCollection collection, List<IPluginConfig> configs, string type)
		{
			List<IPluginConfig> options = new List<IPluginConfig>();
			models = ArrayExtensions.slice(models);
			if (configs != null)
			{
				// Only configs whose type matches this registry's plugin type count; with null
				// configs the list stays empty, so only plugins registered without needing an
				// option are collected.
				options = ArrayExtensions.filter(configs, (IPluginConfig config) => config.type == type);
			}
			List<string> optionNames = ArrayExtensions.Map(options, (Func<IPluginConfig, string>)((IPluginConfig o) => o.name));
			// Plugins from the supplied collection are appended before those from the default
			// collection, so at equal priority the supplied ones get lower indices and sort first;
			// an item already found in models is not added again.
			foreach (T0 item in CollectPlugins(collection, type, optionNames))
			{
				if (ArrayExtensions.indexOf(models, item) < 0)
				{
					ArrayExtensions.Push(models, new T0[1]
					{
						item
					});
				}
			}
			foreach (T0 item2 in CollectPlugins(PluginCollection.defaultPluginCollection, type, optionNames))
			{
				if (ArrayExtensions.indexOf(models, item2) < 0)
				{
					ArrayExtensions.Push(models, new T0[1]
					{
						item2
					});
				}
			}
			List<PluginEntry<T0>> list = new List<PluginEntry<T0>>();
			for (int i = 0; i < models.Count; i++)
			{
				T0 arg = ArrayExtensions.Get(models, i);
				if ((object)arg is IPlugin)
				{
					IPlugin pluginModel = (object)arg as IPlugin;
					bool flag = false;
					double priority = pluginModel.priority;
					// The option index is the position of the first config whose name equals the
					// plugin name, and that config is also stored on the entry.
					if (options.Count > 0)
					{
						for (int j = 0; j < options.Count; j++)
						{
							if (ArrayExtensions.Get(options, j).name == pluginModel.Name)
							{
								ArrayExtensions.Push(list, new PluginEntry<T0>[1]
								{
									new PluginEntry<T0>(arg, i, priority, j, ArrayExtensions.Get(options, j))
								});
								flag = true;
								break;
							}
						}
					}
					// Plugins named in no config get a fixed fallback option index from
					// ChartDataLoader, and items that are not IPlugin get that same fallback for
					// both priority and option index.
					if (!flag)
					{
						ArrayExtensions.Push(list, new PluginEntry<T0>[1]
						{
							new PluginEntry<T0>(arg, i, priority, ChartDataLoader.GetDoubleValue(26), null)
						});
					}
				}
				else
				{
					ArrayExtensions.Push(list, new PluginEntry<T0>[1]
					{
						new PluginEntry<T0>(arg, i, ChartDataLoader.GetDoubleValue(26), ChartDataLoader.GetDoubleValue(26), null)
					});
				}
			}
			// Orders by priority descending, then option index ascending, then original position
			// ascending; for example, priorities 1 and 2 put the priority 2 entry first, and two
			// priority 1 entries with option indices 0 and 3 keep 0 before 3.
			ArrayExtensions.Sort(list, (PluginEntry<T0> a, PluginEntry<T0> b) => (a.priority == b.priority) ? ((a.optionIndex == b.optionIndex) ? (a.index - b.index) : (a.optionIndex - b.optionIndex)) : (b.priority - a.priority));
			return list;
		}

		private List<T0> CollectPlugins(PluginCollection collection, string type, List<string> optionNames)
		{
			List<T0> list = new List<T0>();
			// A null collection contributes nothing, which is what happens when Resolve is called
			// without a collection.
			if (collection == null)
			{
				return list;
			}
			foreach (IPluginOption item in collection._pluginModelsFromType(type))
			{
				// A plugin is taken when it was registered without needing an option, or when some
				// matching config names it.
				if (item._withoutOption || ArrayExtensions.indexOf(optionNames, item._plugin.Name) >= 0)
				{
					T0 val = CreateItem(item._plugin);
					if (val != null)
					{
						ArrayExtensions.Push(list, new T0[1]
						{
							val
						});
					}
				}
			}
			return list;
		}
	}
	/// <summary>
	/// Holds one resolved model with its position in the merged model list, its priority, the index
	/// of the config that named it, and that config, which is null when no config did.
	/// </summary>
	internal class PluginEntry<T0>
	{
		private T0 itemValue;

		private double indexValue;

		private double priorityValue;

		private double optionIndexValue;

		private IPluginConfig optionValue;

		public PluginEntry(T0 item, double index, double priority, double optionIndex, IPluginConfig option)
		{
			this.item = item;
			this.index = index;
			this.priority = priority;
			this.option = option;
			this.optionIndex = optionIndex;
		}

		public T0 item
		{
			get
			{
				return itemValue;
			}
			set
			{
				itemValue = value;
			}
		}

		public double index
		{
			get
			{
				return indexValue;
			}
			set
			{
				indexValue = value;
			}
		}

		public double priority
		{
			get
			{
				return priorityValue;
			}
			set
			{
				priorityValue = value;
			}
		}

		public double optionIndex
		{
			get
			{
				return optionIndexValue;
			}
			set
			{
				optionIndexValue = value;
			}
		}

		public IPluginConfig option
		{
			get
			{
				return optionValue;
			}
			set
			{
				optionValue = value;
			}
		}
	}
	internal class PluginCollection
	{
		public const string defaultPluginName = "Default";

		/// <summary>
		/// Shared instance that every registry searches after its own collection.
		/// </summary>
		public static readonly PluginCollection defaultPluginCollection = new PluginCollection();

		private readonly List<IPluginOption> plugins;

		public PluginCollection()
		{
			plugins = new List<IPluginOption>();
		}

		/// <summary>
		/// Rejects a missing plugin, type or name with a PluginArgumentException carrying the
		/// specific error code; registering the same plugin again leaves the list unchanged, so its
		/// original withoutOption flag is kept.
		/// </summary>
		public void register(IPlugin plugin, bool? withoutOption = null)
		{
			if (plugin == null)
			{
				throw new PluginArgumentException(ErrorCode.Argument_PluginNotDefined);
			}
			if (plugin.Type == null)
			{
				throw new PluginArgumentException(ErrorCode.Argument_PluginTypeNotDefined);
			}
			if (plugin.Name == null)
			{
				throw new PluginArgumentException(ErrorCode.Argument_PluginNameNotDefined);
			}
			if (ArrayExtensions.indexOf(ArrayExtensions.Map(plugins, (IPluginOption p) => p._plugin), plugin) < 0)
			{
				ArrayExtensions.Push(plugins, new IPluginOption[1]
				{
					new PluginOption(plugin, EnumHelpers._toNonNullBoolean(withoutOption, true))
				});
			}
		}

		/// <summary>
		/// Removes the plugin if it is registered and does nothing otherwise.
		/// </summary>
		public void unregister(IPlugin plugin)
		{
			if (plugin == null)
			{
				throw new PluginArgumentException(ErrorCode.Argument_PluginNotDefined);
			}
			int num = ArrayExtensions.indexOf(ArrayExtensions.Map(plugins, (IPluginOption p) => p._plugin), plugin);
			if (num >= 0)
			{
				ArrayExtensions.splice(plugins, num, 1, new IPluginOption[0]);
			}
		}

		/// <summary>
		/// Returns every registered plugin whose type and name both match, in registration order,
		/// or an empty list if none do; a null name is replaced with a fixed decoded name.
		/// </summary>
		public List<IPlugin> plugin(string type, string name = null)
		{
			if (name == null)
			{
				name = TextResources.DecodeText("", 58967);
			}
			List<IPlugin> list = new List<IPlugin>();
			foreach (IPluginOption item in plugins)
			{
				if (item._plugin.Type == type && item._plugin.Name == name)
				{
					ArrayExtensions.Push(list, new IPlugin[1]
					{
						item._plugin
					});
				}
			}
			return list;
		}

		/// <summary>
		/// Keeps registration order, which is the order in which CollectPlugins visits plugins.
		/// </summary>
		public List<IPluginOption> _pluginModelsFromType(string type)
		{
			List<IPluginOption> list = new List<IPluginOption>();
			foreach (IPluginOption item in plugins)
			{
				if (item._plugin.Type == type)
				{
					ArrayExtensions.Push(list, new IPluginOption[1]
					{
						item
					});
				}
			}
			return list;
		}
	}
	internal class PluginArgumentException : ChartException
	{
		/// <summary>
		/// The message always comes from the general invalid-argument text, while the passed code
		/// and objects identify the specific problem.
		/// </summary>
		public PluginArgumentException(ErrorCode code, params object[] objs)
			: base(ErrorMessages._errorMessage(ErrorCode.Argument_Invalid), code, objs)
		{
		}
	}
	/// <summary>
	/// Pairs a plugin with its flag; both are set only by the constructor.
	/// </summary>
	internal class PluginOption : IPluginOption
	{
		private IPlugin pluginValue;

		private bool withoutOptionValue;

		public PluginOption(IPlugin p, bool withoutOption)
		{
			_plugin = p;
			_withoutOption = withoutOption;
		}

		public IPlugin _plugin
		{
			get
			{
				return pluginValue;
			}
			private set
			{
				pluginValue = value;
			}
		}

		public bool _withoutOption
		{
			get
			{
				return withoutOptionValue;
			}
			private set
			{
				withoutOptionValue = value;
			}
		}
	}
}
