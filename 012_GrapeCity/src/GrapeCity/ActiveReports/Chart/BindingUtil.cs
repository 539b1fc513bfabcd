/*
 * Turns a series' X and Y member expressions into per-point data. Member strings are parsed into
 * node trees, and each expression becomes an item collection: a constant, a data-source member, a
 * series reference, a point, or a FormulaItem whose embedded references become numbered arguments.
 * FillPointData resolves these items and records them on the series. It then commits a formula
 * engine for any formula items and builds one PointData per row, up to the longest item count. The
 * class also lists the column names of common data sources and lays out group items used as
 * formula arguments.
 */
using ActiveReports.Chart.Internal;
using System;
using System.Collections;
using System.Data;
using System.Globalization;

namespace GrapeCity.ActiveReports.Chart
{
	/// <summary>
	/// Binds a <see cref="T:GrapeCity.ActiveReports.Chart.Series" /> object to a data source.
	/// </summary>
	public static class BindingUtil
	{
		/// <summary>
		/// Each access builds a new BindingFactory, so no parser state carries over from one Parse
		/// call to the next.
		/// </summary>
		private static BindingFactory Factory {
			get {
				return new BindingFactory();
			}
		}

		/// <summary>
		/// Reserved for checking whether a data source is set correctly; performs no check.
		/// </summary>
		/// <param name="dataSource" type="Object">A data source to check.</param>
		public static void CheckDataSource(object dataSource)
		{
		}

		internal static PointData[] BuildPointData(Series series, object dataSource)
		{
			return BuildPointDataFromSeries(series, dataSource, series.ValueMemberX, dataSource, series.ValueMembersY);
		}

		internal static PointData[] BuildPointDataFromSeries(Series series, object xDataSource, string xMember, object yDataSource, string yMembers)
		{
			SeriesCollection seriesCollection = ((IGraphItem)series).Parent as SeriesCollection;
			// Without a SeriesCollection parent there is nowhere to look up series named in the
			// expressions, so no points are built.
			if (seriesCollection == null)
			{
				return null;
			}
			return FillPointData(series, seriesCollection, xDataSource, xMember, yDataSource, yMembers);
		}

		internal static IItemCollection ResolveItemByPath(string path, object dataSource, SeriesCollection seriesCollection)
		{
			// The parsed path must hold exactly one top-level expression; any other count raises
			// an ArgumentException carrying that count.
			TextNode node = Factory.Parse(path);
			if (node.Children.Count != 1)
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, ResourceStrings.GetString(15307), node.Children.Count), ResourceStrings.GetString(15125));
			}
			return CreateItem((TextNode)node.Children[0], dataSource, seriesCollection);
		}

		internal static PointData[] FillPointData(Series series, SeriesCollection seriesCollection, object xDataSource, string xMember, object yDataSource, string yMembers)
		{
			// Bound items are cleared before the empty check, so a series whose Y members are null
			// or empty also loses the items bound by an earlier call.
			ArrayList seriesItems = series.BoundItems;
			seriesItems.Clear();
			if (string.IsNullOrEmpty(yMembers))
			{
				return null;
			}
			ArrayList allItems = new ArrayList();
			ArrayList yItems;
			// allItems receives the Y items in order and then the X item last; yItems holds only
			// the Y items.
			IItemCollection xItem = ResolveRowItem(xMember, xDataSource, seriesCollection, yMembers, yDataSource, out yItems, allItems);
			series.BoundItems.AddRange(allItems);
			// Points are sized by the longest item: an X item with 4 values and Y items with 6 and
			// 3 values give 6 points.
			int count = GetMaxCount(allItems);
			int yCount = yItems.Count;
			// The engine is created and committed before any item is indexed, and it stays live
			// until every point is built.
			FormulaEngine engine = CreateFormulaEngine(allItems);
			PointData[] points = new PointData[count];
			for (int index = 0; index < count; index++)
			{
				object xValue = null;
				// Plain X items are read before the point exists; handler items are read only
				// after SetPoint has given them the point.
				if (xItem != null && !(xItem is IPointDataHandler))
				{
					xValue = xItem[index];
				}
				// PointData keeps this same array as YValues, so writes to it after construction
				// still change the point.
				object[] yValues = new object[yCount];
				for (int y = 0; y < yCount; y++)
				{
					IItemCollection yItem = (IItemCollection)yItems[y];
					if (!(yItem is IPointDataHandler))
					{
						object yValue = yItem[index];
						yValues[y] = yValue;
					}
				}
				PointData point = new PointData(xValue, yValues);
				// Handler items receive the point first, so when indexed they can see the X and Y
				// values already gathered from plain items.
				if (xItem != null && xItem is IPointDataHandler)
				{
					((IPointDataHandler)xItem).SetPoint(point);
					point.XValue = xItem[index];
				}
				for (int y = 0; y < yCount; y++)
				{
					IItemCollection yItem = (IItemCollection)yItems[y];
					if (yItem is IPointDataHandler)
					{
						((IPointDataHandler)yItem).SetPoint(point);
						object yValue = yItem[index];
						yValues[y] = yValue;
					}
				}
				points[index] = point;
			}
			if (engine != null)
			{
				engine.Release();
				engine = null;
			}
			return points;
		}

		/// <summary>
		/// Collects only FormulaItem instances; with none, no engine is created and null is
		/// returned, which FillPointData checks before calling Release.
		/// </summary>
		internal static FormulaEngine CreateFormulaEngine(ArrayList items)
		{
			ArrayList formulas = new ArrayList();
			foreach (IItemCollection item in items)
			{
				if (item is FormulaItem)
				{
					formulas.Add(item);
				}
			}
			FormulaEngine engine = null;
			if (formulas.Count > 0)
			{
				engine = new VbFormulaEngine(CalcEngines.VB);
			}
			// Every formula is registered before the single Commit call.
			foreach (object formula in formulas)
			{
				((FormulaItem)formula).Register(engine);
			}
			if (engine != null)
			{
				engine.Commit();
			}
			return engine;
		}

		internal static IItemCollection ResolveRowItem(string xMember, object xDataSource, SeriesCollection seriesCollection, string yMembers, object yDataSource, out ArrayList yItems, ArrayList allItems)
		{
			// A null or whitespace-only X member leaves X unresolved, so every point gets a null X
			// value.
			IItemCollection xItem = null;
			if (xMember != null && xMember.Trim().Length > 0)
			{
				xItem = ResolveItemByPath(xMember, xDataSource, seriesCollection);
			}
			yItems = new ArrayList();
			TextNode node = null;
			if (yMembers != null && yMembers.Trim().Length > 0)
			{
				node = Factory.Parse(yMembers);
			}
			// Y members form a chain: at each level the first child with the member node name is
			// the member, and the child after it, if any, is the next level; a chain of three
			// levels yields three Y items in source order.
			while (node != null)
			{
				TextNode member;
				int index = 0;
				do
				{
					member = (TextNode)node.Children[index];
					index++;
				}
				while (member.Name != ResourceStrings.GetString(15217));
				// When the member is the last child, the chain ends.
				if (index < node.Children.Count)
				{
					node = (TextNode)node.Children[index];
				}
				else
				{
					node = null;
				}
				yItems.Add(CreateItem(member, yDataSource, seriesCollection));
			}
			allItems.AddRange(yItems);
			if (xItem != null)
			{
				allItems.Add(xItem);
			}
			return xItem;
		}

		/// <summary>
		/// Returns 0 for an empty list, which makes FillPointData build an empty point array.
		/// </summary>
		internal static int GetMaxCount(ArrayList items)
		{
			int maxCount = 0;
			foreach (object item in items)
			{
				int count = ((IItemCollection)item).Count;
				if (count > maxCount)
				{
					maxCount = count;
				}
			}
			return maxCount;
		}

		private static IItemCollection CreateItem(TextNode node, object dataSource, SeriesCollection seriesCollection)
		{
			// Every expression root must have the expected node name; anything else raises an
			// ArgumentException.
			if (node.Name != ResourceStrings.GetString(15178))
			{
				throw new ArgumentException(ResourceStrings.GetString(15026), ResourceStrings.GetString(15097));
			}
			int count = node.Children.Count;
			if (count == 1)
			{
				TextNode child = (TextNode)node.Children[0];
				// A single child wrapping a single literal leaf becomes a ConstantItem: one leaf
				// kind keeps the raw text, while the other is parsed as a double with invariant
				// culture, so "2.5" gives 2.5 in any locale.
				if (child.Name == ResourceStrings.GetString(15079) && child.Children.Count == 1)
				{
					TextNode leaf = (TextNode)child.Children[0];
					if (leaf.Name == ResourceStrings.GetString(15072))
					{
						return new ConstantItem(leaf.Content);
					}
					if (leaf.Name == ResourceStrings.GetString(15062))
					{
						return new ConstantItem(double.Parse(leaf.Content, CultureInfo.InvariantCulture));
					}
				}
				// If the lone child is a recognised reference shape, it is used directly;
				// otherwise control falls through to the formula path.
				IItemCollection item = ResolveItem(child, dataSource, seriesCollection);
				if (item != null)
				{
					return item;
				}
			}
			// Anything that is not a constant or a single reference becomes a formula: references
			// inside the tree are first swapped for argument placeholders, and the rewritten
			// tree's text becomes the formula.
			FormulaItem formula = new FormulaItem();
			ReplaceReferences(formula, node, dataSource, seriesCollection);
			formula.Formula = node.ToString();
			return formula;
		}

		/// <summary>
		/// Walks the tree depth first and changes it in place.
		/// </summary>
		private static void ReplaceReferences(FormulaItem formula, TextNode node, object dataSource, SeriesCollection seriesCollection)
		{
			bool descend = true;
			// A reference node that resolves to an item is added as a formula argument and
			// replaced by a placeholder node whose text is built from the index AddArgument
			// returns; its children are dropped and not visited.
			if (node.Name == ResourceStrings.GetString(14637))
			{
				IItemCollection item = ResolveItem(node, dataSource, seriesCollection);
				if (item != null)
				{
					descend = false;
					int index = formula.AddArgument(item);
					node.Name = ResourceStrings.GetString(14630);
					node.Children.Clear();
					node.Content = string.Format(CultureInfo.InvariantCulture, ResourceStrings.GetString(14610), index);
				}
			}
			// Nodes that are not references, or whose reference did not resolve, have their
			// children searched instead.
			if (descend)
			{
				foreach (TextNode child in node.Children)
				{
					ReplaceReferences(formula, child, dataSource, seriesCollection);
				}
			}
		}

		/// <summary>
		/// Tries tree shapes in order and returns the item for the first that matches, or null when
		/// none does; null lets callers fall back to a formula or keep descending.
		/// </summary>
		private static IItemCollection ResolveItem(TextNode node, object dataSource, SeriesCollection seriesCollection)
		{
			// A specific name with one argument holding a three-part call whose middle is a list:
			// the list is parsed as numbers, and only exactly three values give a Point3Item, so
			// values 1, 2, 3 give a point at (1, 2, 3).
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 2)
			{
				TextNode first = (TextNode)node.Children[0];
				if (first.Name == ResourceStrings.GetString(14524) && first.Content == ResourceStrings.GetString(14505))
				{
					TextNode arguments = (TextNode)node.Children[1];
					if (arguments.Name == ResourceStrings.GetString(14476) && arguments.Children.Count == 1)
					{
						TextNode call = (TextNode)arguments.Children[0];
						if (call.Name == ResourceStrings.GetString(14588) && call.Children.Count == 3)
						{
							TextNode list = (TextNode)call.Children[1];
							if (list.Name == ResourceStrings.GetString(14574))
							{
								double[] values = ParseVector(list);
								if (values != null && values.Length == 3)
								{
									return new Point3Item(values[0], values[1], values[2]);
								}
							}
						}
					}
				}
			}
			// A single identifier with one specific content gives an EmptyItem; this check
			// precedes the data-source check below, which would otherwise treat the same
			// identifier as a member name.
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 1)
			{
				TextNode child = (TextNode)node.Children[0];
				if (child.Name == ResourceStrings.GetString(14524) && child.Content == ResourceStrings.GetString(14378))
				{
					return new EmptyItem();
				}
			}
			// An identifier with one argument that is a two-part access ending in that same
			// content gives a SeriesRefItem for the series the identifier names.
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 2)
			{
				TextNode first = (TextNode)node.Children[0];
				if (first.Name == ResourceStrings.GetString(14524))
				{
					string seriesName = first.Content;
					TextNode arguments = (TextNode)node.Children[1];
					if (arguments.Name == ResourceStrings.GetString(14476) && arguments.Children.Count == 1)
					{
						TextNode access = (TextNode)arguments.Children[0];
						if (access.Name == ResourceStrings.GetString(14376) && access.Children.Count == 2)
						{
							TextNode member = (TextNode)access.Children[1];
							if (member.Name == ResourceStrings.GetString(14524) && member.Content == ResourceStrings.GetString(14378))
							{
								// FindSeries throws when no series has that name, so an unknown
								// series name stops binding instead of falling back to a formula.
								return new SeriesRefItem(FindSeries(seriesName, seriesCollection));
							}
						}
					}
				}
			}
			// A specific identifier whose single argument wraps an integer node gives an
			// IntegerItem, parsed with invariant culture.
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 2)
			{
				TextNode first = (TextNode)node.Children[0];
				if (first.Name == ResourceStrings.GetString(14524) && first.Content == ResourceStrings.GetString(14362))
				{
					TextNode arguments = (TextNode)node.Children[1];
					if (arguments.Name == ResourceStrings.GetString(14476) && arguments.Children.Count == 1)
					{
						TextNode call = (TextNode)arguments.Children[0];
						if (call.Name == ResourceStrings.GetString(14360) && call.Children.Count == 3)
						{
							TextNode number = (TextNode)call.Children[1];
							if (number.Name == ResourceStrings.GetString(14343))
							{
								return new IntegerItem(int.Parse(number.Content, CultureInfo.InvariantCulture));
							}
						}
					}
				}
			}
			// Like the series reference shape, but the access has three parts, its middle member
			// has the integer-item content, and its third part wraps an integer; this gives a
			// SeriesIntItem for that series and index.
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 2)
			{
				TextNode first = (TextNode)node.Children[0];
				if (first.Name == ResourceStrings.GetString(14524))
				{
					string seriesName = first.Content;
					TextNode arguments = (TextNode)node.Children[1];
					if (arguments.Name == ResourceStrings.GetString(14476) && arguments.Children.Count == 1)
					{
						TextNode access = (TextNode)arguments.Children[0];
						if (access.Name == ResourceStrings.GetString(14376) && access.Children.Count == 3)
						{
							TextNode member = (TextNode)access.Children[1];
							if (member.Name == ResourceStrings.GetString(14524) && member.Content == ResourceStrings.GetString(14362))
							{
								TextNode indexArguments = (TextNode)access.Children[2];
								if (indexArguments.Name == ResourceStrings.GetString(14476) && indexArguments.Children.Count == 1)
								{
									TextNode call = (TextNode)indexArguments.Children[0];
									if (call.Name == ResourceStrings.GetString(14360) && call.Children.Count == 3)
									{
										TextNode number = (TextNode)call.Children[1];
										if (number.Name == ResourceStrings.GetString(14343))
										{
											int index = int.Parse(number.Content, CultureInfo.InvariantCulture);
											return new SeriesIntItem(FindSeries(seriesName, seriesCollection), index);
										}
									}
								}
							}
						}
					}
				}
			}
			// A remaining single identifier, or a single node of the other leaf kind, names a
			// member of the data source; the first gives a DataProviderItem, the second an
			// XmlDataProvider, and both give null when there is no data source.
			if (node.Name == ResourceStrings.GetString(14679) && node.Children.Count == 1)
			{
				TextNode child = (TextNode)node.Children[0];
				string memberName = child.Content;
				if (child.Name == ResourceStrings.GetString(14524))
				{
					if (dataSource == null)
					{
						return null;
					}
					return new DataProviderItem(dataSource, memberName);
				}
				if (child.Name == ResourceStrings.GetString(14447))
				{
					if (dataSource == null)
					{
						return null;
					}
					return new XmlDataProvider(dataSource, memberName);
				}
			}
			return null;
		}

		/// <summary>
		/// Looks the series up by name; a null result raises an InvalidOperationException whose
		/// message includes the name.
		/// </summary>
		private static Series FindSeries(string name, SeriesCollection seriesCollection)
		{
			Series series = seriesCollection[name];
			if (series == null)
			{
				throw new InvalidOperationException(ResourceStrings.GetString(16262) + name + ResourceStrings.GetString(16364));
			}
			return series;
		}

		/// <summary>
		/// Walks a list chain the same way as the Y members: at each level the first element node
		/// must hold one wrapper holding one numeric leaf, and the child after that element
		/// continues the chain. An element of any other shape makes the whole vector null rather
		/// than partial.
		/// </summary>
		private static double[] ParseVector(TextNode node)
		{
			TextNode current = node;
			ArrayList values = new ArrayList();
			while (current != null)
			{
				TextNode element;
				int index = 0;
				do
				{
					element = (TextNode)current.Children[index];
					index++;
				}
				while (element.Name != ResourceStrings.GetString(16168));
				if (element.Children.Count == 1)
				{
					TextNode inner = (TextNode)element.Children[0];
					if (inner.Name == ResourceStrings.GetString(16159) && inner.Children.Count == 1)
					{
						TextNode leaf = (TextNode)inner.Children[0];
						if (leaf.Name == ResourceStrings.GetString(16223))
						{
							values.Add(double.Parse(leaf.Content, CultureInfo.InvariantCulture));
						}
						else
						{
							return null;
						}
					}
					else
					{
						return null;
					}
				}
				else
				{
					return null;
				}
				if (index < current.Children.Count)
				{
					current = (TextNode)current.Children[index];
				}
				else
				{
					current = null;
				}
			}
			// ToArray with typeof(double) yields a typed array because every added value is a
			// boxed double.
			return (double[])values.ToArray(typeof(double));
		}

		/// <summary>
		/// Acquires the list of columns in the specified data source.
		/// </summary>
		/// <param name="dataSource" type="Object">A data source object.</param>
		/// <param name="forYValue" type="System.Boolean">A value indicating whether the columns are for Y-value.</param>
		/// <returns type="ArrayList">
		/// An ArrayList containing the columns in the specified data source. Inner objects are 
		/// strings, each is the name of a column.
		/// </returns>
		public static ArrayList GetDataMembers(object dataSource, bool forYValue)
		{
			ArrayList members = new ArrayList();
			if (dataSource != null)
			{
				// Only one table is inspected: a DataView contributes its underlying Table, a
				// DataSet its first table, and a DataSet with no tables yields no names.
				DataTable table = null;

				if (dataSource is DataTable)
				{
					table = (DataTable)dataSource;
				}
				else if (dataSource is DataView)
				{
					table = ((DataView)dataSource).Table;
				}
				else if (dataSource is DataSet && ((DataSet)dataSource).Tables.Count > 0)
				{
					table = ((DataSet)dataSource).Tables[0];
				}
				else if (dataSource is System.Data.Common.DbDataAdapter)
				{
					// FillSchema loads the adapter's mapped schema without rows, and the table it
					// returns replaces the local one.
					table = new DataTable();
					table.Locale = CultureInfo.InvariantCulture;
					table =
						((System.Data.Common.DbDataAdapter)dataSource).FillSchema(
							table, SchemaType.Mapped);
				}
				else if (dataSource is IDataReader)
				{
					AddFieldNames(members, dataSource as IDataReader, forYValue);
				}
				else if (dataSource is IDbCommand)
				{
					IDbCommand command = (IDbCommand)dataSource;
					// A command without a connection yields an empty list.
					if (command.Connection != null)
					{
						try
						{
							if (command.Connection.State != ConnectionState.Open)
							{
								command.Connection.Open();
							}
							// CloseConnection ties the connection to the reader, so disposing the
							// reader at the end of the using block closes the connection again;
							// any exception while opening or reading is caught, leaving the names
							// added before it.
							using (IDataReader reader = command.ExecuteReader(
								CommandBehavior.CloseConnection))
							{
								AddFieldNames(members, reader, forYValue);
							}
						}
						catch
						{
						}
					}
				}

				if (table != null)
				{
					foreach (DataColumn dc in table.Columns)
					{
						// For Y values string columns are skipped; for X every column is listed.
						bool acceptTable = !forYValue || dc.DataType != typeof(string);
						if (acceptTable)
						{
							members.Add(dc.ColumnName);
						}
					}
				}
			}
			return members;
		}

		/// <exclude/>
		private static void AddFieldNames(IList getCandidates, IDataRecord reader, bool forYValues)
		{
			// A null record raises ArgumentNullException rather than producing an empty list.
			if (reader == null)
			{
				throw new ArgumentNullException(ResourceStrings.GetString(16053));
			}

			for (int i = 0; i < reader.FieldCount; i++)
			{
				bool acceptField = true;
				if (forYValues)
				{
					Type type = reader.GetFieldType(i);
					if (type == typeof(string))
					{
						acceptField = false;
					}
				}
				if (acceptField)
				{
					string fieldName = reader.GetName(i);
					// A reader that implements IChartMemberNameProvider supplies the name for
					// field i, which replaces the one from GetName.
					if (reader is IChartMemberNameProvider)
					{
						fieldName = ((IChartMemberNameProvider)reader).GetName(i);
					}
					getCandidates.Add(fieldName);
				}
			}
		}

		/// <exclude/>
		internal static void ApplyLayout(ISharpGraph sharpGraph, IItemCollection root, int overloadCount, int argCount)
		{
			// This is checked first, so equal counts throw even when root is neither a formula nor
			// a group.
			if (argCount == overloadCount)
			{
				throw new ArgumentException(ResourceStrings.GetString(16068));
			}

			ArrayList arrayList = new ArrayList();
			// A formula's arguments are laid out, a bare GroupItem root is laid out alone, and any
			// other root does nothing.
			FormulaItem formula = root as FormulaItem;
			if (formula != null)
			{
				arrayList.AddRange(formula.Arguments);
			}
			else if (root is GroupItem)
			{
				arrayList.Add(root);
			}
			else
			{
				return;
			}

			foreach (object o in arrayList)
			{
				// Arguments that are not groups are skipped; each group is laid out with argCount
				// + 1, so argCount 2 passes 3.
				GroupItem group = (IItemCollection)o as GroupItem;
				if (group == null)
				{
					continue;
				}
				group.Layout.LayOut(sharpGraph, argCount + 1);
			}
		}
	}
}
