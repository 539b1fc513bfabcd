/*
 * Builds chart data queries and wraps text into lines. PivotQueryBase collects grouping, sort,
 * filter, aggregate and select specs through chained calls, and a subclass's query() turns them
 * into a DataQuery whose QueryInfo lists field names by role. Text wrapping starts at
 * WordWrapPolicyBuilderRegistry, a lazily created single instance that asks resolved plugins for a
 * policy and otherwise falls back to the shared CharacterCountWrapPolicy. That policy cuts text
 * after break characters and estimates how many characters fit from the average measured character
 * size. It then measures joined segments with the renderer, splitting overlong words, and returns
 * the lines with a canWrap flag in WrappedStrings.
 */
using System;
using System.Collections.Generic;
using GrapeCity.DataVisualization.Chart;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
	/// <summary>
	/// Holds the grouping fields together with an optional sort and filter; all three are set only
	/// through the constructor, and sort and filter stay null when omitted.
	/// </summary>
	internal class MultiGroupingDefinition : IMultiGroupingDefinition, ISortFilterDefinition
	{
		public MultiGroupingDefinition(List<IDataFieldDefinition> groupingFieldDefinitions, ISortDefinition sortDefinition = null, INamedTypedItem filterDefinition = null)
		{
			_groupingFieldDefinitions = groupingFieldDefinitions;
			_filterDefinition = filterDefinition;
			_sortDefinition = sortDefinition;
		}

		public ISortDefinition _sortDefinition { get; private set; }

		public List<IDataFieldDefinition> _groupingFieldDefinitions { get; private set; }

		public INamedTypedItem _filterDefinition { get; private set; }
	}

	/// <summary>
	/// The constructor starts every spec list empty, so each builder call can add to it and query()
	/// can read all five lists without null checks.
	/// </summary>
	internal abstract class PivotQueryBase : IQueryBuilder
	{
		public PivotQueryBase()
		{
			Groupings = new List<GroupingSpec>();
			SortItems = new List<SortSpec>();
			Filters = new List<DataFieldFilter>();
			AggregateFields = new List<AggregateDefinition>();
			SelectFields = new List<DataFieldSpec>();
		}

		public abstract DataQuery query();

		/// <summary>
		/// Each builder call pushes the given specs onto its list rather than replacing it and
		/// returns this; calling groupBy twice keeps both sets, and the calls can be chained in any
		/// order.
		/// </summary>
		public IQueryBuilder groupBy(List<GroupingSpec> specs)
		{
			ArrayExtensions.Push(Groupings, ArrayExtensions.toArray(specs));
			return this;
		}

		public IQueryBuilder orderBy(List<SortSpec> specs)
		{
			ArrayExtensions.Push(SortItems, ArrayExtensions.toArray(specs));
			return this;
		}

		public IQueryBuilder filter(List<DataFieldFilter> specs)
		{
			ArrayExtensions.Push(Filters, ArrayExtensions.toArray(specs));
			return this;
		}

		public IQueryBuilder aggregate(List<AggregateDefinition> specs)
		{
			ArrayExtensions.Push(AggregateFields, ArrayExtensions.toArray(specs));
			return this;
		}

		public IQueryBuilder select(List<DataFieldSpec> specs)
		{
			ArrayExtensions.Push(SelectFields, ArrayExtensions.toArray(specs));
			return this;
		}

		protected List<GroupingSpec> Groupings;

		protected List<SortSpec> SortItems;

		protected List<DataFieldFilter> Filters;

		protected List<AggregateDefinition> AggregateFields;

		protected List<DataFieldSpec> SelectFields;
	}

	/// <summary>
	/// A fresh instance has empty groups and items and an info object with empty name lists, so
	/// readers of a new result need no null checks.
	/// </summary>
	internal class DataQuery
	{
		public QueryInfo info { get; set; }
		public List<IDataNode> groups { get; set; }
		public List<IDataSliceSource> items { get; set; }

		public DataQuery()
		{
			groups = new List<IDataNode>();
			items = new List<IDataSliceSource>();
			info = new QueryInfo();
		}
	}

	internal class QueryInfo
	{
		public List<string> groupFields { get; set; }
		public List<string> aggregateFields { get; set; }
		public List<string> selectFields { get; set; }

		public QueryInfo()
		{
			groupFields = new List<string>();
			aggregateFields = new List<string>();
			selectFields = new List<string>();
		}
	}

	/// <summary>
	/// One measured line of text; clone builds a new item from the same Text and Size.
	/// </summary>
	internal class TextLineItem : ITextMetricsLine, ICloneable<ITextMetricsLine>
	{
		public string Text { get; private set; }

		public ISize Size { get; private set; }

		public TextLineItem(string text, ISize size)
		{
			Text = text;
			Size = size;
		}

		public ITextMetricsLine clone()
		{
			return new TextLineItem(Text, Size);
		}
	}

	internal class MultiLineMetricsResult : ITextMetricsResult
	{
		public MultiLineMetricsResult(List<ITextMetricsLine> lines, ISize size)
		{
			lineMetricsResults = ArrayExtensions.slice(lines);
			Size = size;
		}

		public ISize Size { get; private set; }

		public List<ITextMetricsLine> lineMetricsResults { get; private set; }
	}

	internal class WordWrapPolicyBuilderRegistry : PluginRegistryBase<ITextWrapPolicyBuilderHost>
	{
		public WordWrapPolicyBuilderRegistry(List<ITextWrapPolicyBuilderHost> builders, string pluginType) : base(builders, pluginType)
		{
		}

		/// <summary>
		/// Synchronized on a static method locks on the type, so concurrent first calls create a
		/// single registry, which starts with no builders.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
		public static WordWrapPolicyBuilderRegistry _buildInStringWrapPolicyBuilders()
		{
			if (WordWrapPolicyBuilderRegistry.instance == null)
			{
				WordWrapPolicyBuilderRegistry.instance = new WordWrapPolicyBuilderRegistry(new List<ITextWrapPolicyBuilderHost>(), "");
			}
			return WordWrapPolicyBuilderRegistry.instance;
		}

		/// <summary>
		/// The as-cast yields null for a plugin that does not implement ITextWrapPolicyBuilderHost.
		/// </summary>
		protected override ITextWrapPolicyBuilderHost CreateItem(IPlugin plugin)
		{
			return plugin as ITextWrapPolicyBuilderHost;
		}

		/// <summary>
		/// Walks the resolved entries in order and returns the first non-null policy; when none
		/// gives one, the shared CharacterCountWrapPolicy instance is used.
		/// </summary>
		public ITextWrapPolicy _stringWrapPolicy(List<IPluginConfig> configs = null, PluginCollection plugins = null)
		{
			foreach (PluginEntry<ITextWrapPolicyBuilderHost> entry in Resolve(configs, plugins))
			{
				ITextWrapPolicy policy = entry.item.buildStringWrapPolicy();
				if (policy != null)
				{
					return policy;
				}
			}
			return CharacterCountWrapPolicy._defaultWordWrapPolicy;
		}

		public const string _pluginType = "StringWrap";
		private static WordWrapPolicyBuilderRegistry instance;
	}

	internal class CharacterCountWrapPolicy : ITextWrapPolicy, IInterfaceQuery, ITextWrapPolicyBuilderHost
	{
		private ISize Measure(IRenderer2 renderer, string text)
		{
			return renderer.measureString(text);
		}

		/// <summary>
		/// Splits text after each break character and keeps that character at the end of its
		/// segment; a run of the same break character stays together and breaks only after its last
		/// one. Example: "ab-cd--e" gives "ab-", "cd--" and "e".
		/// </summary>
		private List<string> SplitAtBreakChars(string text, List<string> breakChars)
		{
			double index = 0.0;
			List<string> list = new List<string>();
			for (int i = 0; i < text.Length; i++)
			{
				if ((double)list.Count == index)
				{
					ArrayExtensions.Push(list, new string[]
					{
						""
					});
				}
				string current = StringExtensions.charAt(text, i);
				string next;
				if (i + 1 < text.Length)
				{
					next = StringExtensions.charAt(text, i + 1);
				}
				else
				{
					next = "";
				}
				bool isBreak = false;
				for (int j = 0; j < breakChars.Count; j++)
				{
					string breakChar = ArrayExtensions.Get(breakChars, j);
					if (current == breakChar && next != breakChar)
					{
						isBreak = true;
						break;
					}
				}
				if (isBreak)
				{
					ArrayExtensions.Set(list, index, ArrayExtensions.Get(list, index) + current);
					index += 1.0;
				}
				else
				{
					ArrayExtensions.Set(list, index, ArrayExtensions.Get(list, index) + current);
				}
			}
			return list;
		}

		/// <summary>
		/// Walks back from the last character while it is a space and cuts after the last non-space
		/// one, so "ab  " becomes "ab"; text without trailing spaces comes back unchanged.
		/// </summary>
		private string TrimTrailingSpaces(string text)
		{
			double index = (double)text.Length - 1.0;
			while (StringExtensions.charAt(text, index) == " ")
			{
				index -= 1.0;
			}
			if (index != (double)text.Length - 1.0)
			{
				text = StringExtensions.substring(text, 0.0, index + 1.0);
			}
			return text;
		}

		/// <summary>
		/// Cuts a word wider than maxSize into pieces. It starts from the length the average
		/// character size suggests, grows a piece while it is too narrow, and shrinks it one
		/// character at a time once it is too wide. It takes a piece that fits exactly or the first
		/// one that fits after shrinking.
		/// </summary>
		private List<string> BreakLongWord(string word, double maxSize, IRenderer2 renderer, bool vertical)
		{
			List<string> list = new List<string>();
			ISize wordSize = this.Measure(renderer, word);
			double remaining = vertical ? wordSize.height : wordSize.width;
			double charSize = remaining / (double)word.Length;
			// Example: a word measuring 100 over 10 characters gives a charSize of 10, so with a
			// maxSize of 60 the first guess is ceil(6) = 6 characters.
			double estimatedLength = MathHelper.ceil(maxSize / charSize);
			while (remaining > maxSize && word != null && word != "")
			{
				bool shrinking = false;
				double length = estimatedLength;
				for (;;)
				{
					// When the guessed length runs past the end of the word, the whole rest
					// becomes the last piece.
					if ((double)word.Length < length)
					{
						ArrayExtensions.Push(list, new string[]
						{
							word
						});
						word = "";
						break;
					}
					string piece = StringExtensions.substring(word, 0.0, length);
					ISize pieceSize = this.Measure(renderer, piece);
					double pieceLength = vertical ? pieceSize.height : pieceSize.width;
					// A trailing hyphen is not counted against the width in horizontal text.
					if (!vertical && StringExtensions.charAt(piece, piece.Length - 1) == "-")
					{
						pieceLength -= this.Measure(renderer, "-").width;
					}
					if (pieceLength == maxSize || (shrinking && pieceLength < maxSize))
					{
						ArrayExtensions.Push(list, new string[]
						{
							piece
						});
						word = StringExtensions.substring(word, length);
						remaining -= pieceLength;
						break;
					}
					if (pieceLength > maxSize)
					{
						// A single character that is already too wide cannot shrink further. It
						// becomes a piece by itself when more non-blank text follows; otherwise
						// the whole remaining word is kept as the last piece.
						if (piece.Length == 1)
						{
							string rest = StringExtensions.trim(StringExtensions.substring(word, (double)piece.Length));
							if (rest != null && rest != "")
							{
								ArrayExtensions.Push(list, new string[]
								{
									piece
								});
								word = StringExtensions.substring(word, length);
								remaining -= pieceLength;
								break;
							}
							ArrayExtensions.Push(list, new string[]
							{
								word
							});
							word = "";
							break;
						}
						length -= 1.0;
						shrinking = true;
					}
					else
					{
						// While the piece is narrower, it grows by the number of characters the
						// gap could hold, at least one; with a maxSize of 60, a 40-wide piece and
						// a charSize of 10, the step is 2.
						double step = (maxSize - pieceLength) / charSize;
						step = (step >= 1.0) ? step : 1.0;
						length += step;
					}
				}
			}
			// Leftover text that already measured within maxSize is added as a final piece only
			// when the pattern search returns -1 for it.
			if (word != null && word != "" && StringExtensions.search(word, new PatternMatcher("/[-_a-zA-Z0-9()%~#&=@!,:;\\^\\*\\+\\|\\?\\$<>\\{\\}/]/", "")) == -1)
			{
				ArrayExtensions.Push(list, new string[]
				{
					word
				});
			}
			return list;
		}

		/// <summary>
		/// Packs segments into lines. Segments are appended until their character count reaches the
		/// per-line estimate, then the joined line is measured. A line that is too long drops its
		/// last segment and is measured again; a line that fits exactly, or fits after such a drop,
		/// is emitted. A shorter line keeps collecting segments.
		/// </summary>
		public IWrappedStrings buildWrappedStrings(IRenderer2 renderer, string text, double maxSize, List<string> breakChars)
		{
			// A missing renderer, a width of zero or less, or empty text gives the text back as
			// one line with canWrap true.
			if (renderer == null || maxSize <= 0.0 || text.Length <= 0)
			{
				return new WrappedStrings(new List<string>
				{
					text
				}, true);
			}
			List<string> lines = new List<string>();
			// Only with the default break characters are overlong single segments cut by
			// BreakLongWord; with custom break characters such a segment stays whole.
			bool useDefaultBreakChars = breakChars == null;
			breakChars = breakChars != null ? breakChars : CharacterCountWrapPolicy.DefaultBreakChars;
			List<string> segments = this.SplitAtBreakChars(text, breakChars);

			TextWritingMode? textWritingMode = renderer.textWritingMode;
			bool vertical = textWritingMode.GetValueOrDefault() == TextWritingMode.TopDownVertical;
			ISize textSize = this.Measure(renderer, text);
			// Vertical text uses heights instead of widths throughout. The estimate uses the
			// average character size of the whole text: 80 wide over 8 characters with a maxSize
			// of 50 gives a charsPerLine of 5.
			double charSize = (vertical ? textSize.height : textSize.width) / (double)text.Length;
			double charsPerLine = MathHelper.floor(maxSize / charSize);
			bool canWrap = true;
			List<string> parts = new List<string>();
			double lineIndex = 0.0;
			double charCount = 0.0;
			bool reuseParts = false;
			double segmentIndex = 0.0;
			double savedCharCount = 0.0;
			while (segmentIndex < segments.Count)
			{
				// reuseParts is set after a segment was dropped from an overlong line, so the
				// remaining parts are measured again instead of collecting more.
				if (!reuseParts)
				{
					for (;;)
					{
						string segment = ArrayExtensions.Get(segments, segmentIndex);
						ArrayExtensions.Push(parts, new string[]
						{
							segment
						});
						charCount += (double)segment.Length;
						if (!(charCount < charsPerLine) || !(segmentIndex < segments.Count - 1))
						{
							break;
						}
						segmentIndex += 1.0;
					}
					// The count is parked in savedCharCount and reset to zero. It is restored only
					// when the line still has room, so counting continues across outer iterations
					// while a line grows.
					savedCharCount = charCount;
					charCount = 0.0;
				}
				string line = ArrayExtensions.Join(parts, "");
				ISize lineSize = this.Measure(renderer, this.TrimTrailingSpaces(line));
				double lineLength = vertical ? lineSize.height : lineSize.width;
				// Example: segments "ab-" and "cd-" at 10 per character measure 60, but the
				// trailing hyphen is discounted to 50, which fits a maxSize of 50 exactly and is
				// emitted as one line.
				if (!vertical && StringExtensions.charAt(line, line.Length - 1) == "-")
				{
					double hyphenWidth = this.Measure(renderer, "-").width;
					lineLength -= hyphenWidth;
				}
				if (lineLength > maxSize)
				{
					// Dropping the last segment and stepping segmentIndex back makes that segment
					// the first one read after the shorter line is emitted.
					string last = ArrayExtensions.Pop(parts);
					if (parts.Count == 0)
					{
						if (useDefaultBreakChars)
						{
							// Example: "abcdefghij" at 10 per character with a maxSize of 60 is
							// one segment measuring 100. If the pieces come back as "abcdef" and
							// "ghij", the first becomes a line, "ghij" replaces the current
							// segment and is collected again as the last line, and canWrap turns
							// false.
							List<string> pieces = this.BreakLongWord(last, maxSize, renderer, vertical);
							bool singlePiece = pieces.Count == 1;
							if (!singlePiece)
							{
								canWrap = singlePiece;
							}
							// All pieces but the last become lines. A lone piece becomes a line
							// itself, while the last of several pieces is written back into
							// segments to be packed with what follows.
							for (int j = 0; j < pieces.Count - 1; j++)
							{
								MathHelpers._assignValueToArray(lines, lineIndex, ArrayExtensions.Get(pieces, j), null);
								lineIndex += 1.0;
							}
							if (pieces.Count == 1)
							{
								MathHelpers._assignValueToArray(lines, lineIndex, ArrayExtensions.Get(pieces, 0), null);
								lineIndex += 1.0;
							}
							if (pieces.Count >= 2)
							{
								MathHelpers._assignValueToArray(segments, segmentIndex, ArrayExtensions.Get(pieces, pieces.Count - 1), null);
							}
							else
							{
								segmentIndex += 1.0;
							}
							reuseParts = false;
						}
						else
						{
							// With custom break characters, the overlong segment becomes its own
							// line as it is.
							ArrayExtensions.Push(lines, new string[]
							{
								last
							});
							canWrap = false;
							segmentIndex += 1.0;
						}
					}
					else
					{
						reuseParts = true;
						segmentIndex -= 1.0;
					}
				}
				else if ((lineLength < maxSize && reuseParts) || lineLength == maxSize)
				{
					reuseParts = false;
					MathHelpers._assignValueToArray(lines, lineIndex, this.TrimTrailingSpaces(line), null);
					lineIndex += 1.0;
					parts = new List<string>();
					segmentIndex += 1.0;
				}
				else if (lineLength < maxSize)
				{
					segmentIndex += 1.0;
					charCount = savedCharCount;
				}
			}
			// Whatever is still collected when the segments run out becomes the last line.
			if (parts.Count != 0)
			{
				MathHelpers._assignValueToArray(lines, lineIndex, this.TrimTrailingSpaces(ArrayExtensions.Join(parts, "")), null);
			}
			return new WrappedStrings(lines, canWrap);
		}

		public ITextWrapPolicy buildStringWrapPolicy()
		{
			return this;
		}

		/// <summary>
		/// Returns this instance for its two recognised names and null for any other.
		/// </summary>
		public IInterfaceQuery queryInterface(string name)
		{
			if (name == "CharacterCountStringWrapPolicy" || name == "BuildInStringWrapPolicy")
			{
				return this;
			}
			return null;
		}

		public CharacterCountWrapPolicy()
		{
		}

		public static readonly CharacterCountWrapPolicy _defaultWordWrapPolicy = new CharacterCountWrapPolicy();

		/// <summary>
		/// Used when buildWrappedStrings receives null break characters.
		/// </summary>
		private static readonly List<string> DefaultBreakChars = new List<string>
		{
			"-",
			"―"
		};
	}

	/// <summary>
	/// canWrap stays true unless buildWrappedStrings cut a single segment into several pieces or
	/// kept an overlong one whole under custom break characters.
	/// </summary>
	internal class WrappedStrings : IWrappedStrings
	{
		public WrappedStrings(List<string> lines, bool canWrap)
		{
			this.lines = lines;
			this.canWrap = canWrap;
		}

		public List<string> lines { get; private set; }

		public bool canWrap { get; private set; }
	}
}
