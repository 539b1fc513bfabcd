/*
 * Parses a text list of filter criteria into index, range and condition elements. RegisterToken
 * first swaps each match of one pattern for a placeholder and stores the matched text in
 * FilterParseState.Items. Another pattern is then removed, the whole text is validated, and an
 * item pattern walks it, requiring each match to start exactly where the previous one ended. Each
 * item gets its placeholders restored by LookupToken and is then classified, in order, as an
 * index, a range or a condition. An unknown item, a gap between items or leftover text makes
 * _build return null. The resulting elements hold values that are set once and read later through
 * their interfaces.
 */
using System;
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    /// <summary>
    /// 条件Criterion。
    /// </summary>
    internal class ConditionFilterElement : ICondition, IFilterElement
    {
        /// <summary>
        /// Set only by the constructor, through the private setter.
        /// </summary>
        private string conditionText;


        public ConditionFilterElement(string condition)
        {
            _condition = condition;
        }

        public string _condition
        {
            get
            {
                return conditionText;
            }
            private set
            {
                conditionText = value;
            }
        }

    }

    /// <summary>
    /// 値コレクションの解析器。
    /// </summary>
    internal class FilterParser : IRangeParser
    {
        /// <summary>
        /// 値コレクションの指定から値コレクションに対するビルダを生成する。
        /// </summary>
        /// <param name="spec">値の指定。</param>
        /// <returns>値コレクションのビルダ。</returns>
        public System.Collections.Generic.List<IFilterElement> _build(string spec)
        {
            // Created fresh on each call so that the stored texts and the cached delegate from one
            // spec never reach another.
            FilterParseState state = new FilterParseState();
            
            // A null spec returns null before any pattern runs.
            if (spec == null)
            {
                return null;
            }
            state.Items = new System.Collections.Generic.List<string>();
            // Each match becomes a placeholder that carries its position in Items. This hides the
            // matched text from the removal, validation and item patterns until LookupToken puts
            // it back.
            string text = StringExtensions.replace(spec, new PatternMatcher(TextResources.DecodeText("", 60049), TextResources.DecodeText("", 62909)), new System.Func<string, string, string, string>(state.RegisterToken));
            text = StringExtensions.replace(text, new PatternMatcher(TextResources.DecodeText("", 60546), TextResources.DecodeText("", 62909)), "");
            // The validator judges the whole tokenized text at once. If it fails, nothing is
            // parsed and null is returned.
            PatternMatcher validator = new PatternMatcher(TextResources.DecodeText("", 58345), "");
            if (!validator.test(text))
            {
                return null;
            }
            System.Collections.Generic.List<IFilterElement> elements = new System.Collections.Generic.List<IFilterElement>();
            PatternMatcher itemPattern = new PatternMatcher(TextResources.DecodeText("", 57766), TextResources.DecodeText("", 62909));
            // Holds the offset where the next item must begin. It is compared with match.index and
            // advanced by each full match length.
            double position = ChartDataLoader.GetDoubleValue(1);
            PatternMatch match = default;
            // The loop ends when exec returns null, and the checks after the loop decide whether
            // all of the text was used.
            while ((match = itemPattern.exec(text)) != null)
            {
                // A match that starts anywhere other than position means unparsed text was
                // skipped, so the whole spec is rejected.
                if (match.index != position)
                {
                    return null;
                }
                string item = ArrayExtensions.Get((System.Collections.Generic.List<string>)match, ChartDataLoader.GetIntValue(1));
                // The lookup delegate is created on the first item, cached in state.Replacer and
                // reused for every later item.
                System.Func<string, string, string> lookup = state.Replacer;
                if (lookup == null)
                {
                    state.Replacer = lookup = new System.Func<string, string, string>(state.LookupToken);
                }
                // Restores the stored texts by reading the index inside each placeholder.
                item = StringExtensions.replace(item, new PatternMatcher(TextResources.DecodeText("", 58489), TextResources.DecodeText("", 62909)), lookup);
                PatternMatch indexMatch;
                PatternMatch rangeMatch;
                PatternMatch conditionMatch;
                // Classifiers are tried in a fixed order, index then range then condition, and the
                // first that accepts the item decides its kind.
                if (IsIndexCriterion(item))
                {
                    indexMatch = new PatternMatcher(TextResources.DecodeText("", 62066), "").exec(item);
                    if (indexMatch != null)
                    {
                        // An absent or empty capture adds no element, yet the item still advances
                        // position, so it is dropped without rejecting the spec.
                        if (ArrayExtensions.Get((System.Collections.Generic.List<string>)indexMatch, ChartDataLoader.GetIntValue(1)) != null)
                        {
                            if (ArrayExtensions.Get((System.Collections.Generic.List<string>)indexMatch, ChartDataLoader.GetIntValue(1)) != "")
                            {
                                ArrayExtensions.Push(elements, new IFilterElement[] { new IndexFilterElement(DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)indexMatch, ChartDataLoader.GetIntValue(1)))) });
                            }
                        }
                    }
                }
                else
                {
                    if (IsRangeCriterion(item))
                    {
                        rangeMatch = new PatternMatcher(TextResources.DecodeText("", 58299), "").exec(item);
                        if (rangeMatch != null)
                        {
                            // Each part stays null when its capture group is absent or empty, so a
                            // range can leave out its start, end or step.
                            double? start = new double?();
                            double? end = new double?();
                            double? step = new double?();

                            if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(1)) != null)
                            {
                                if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(1)) != "")
                                {
                                    start = new double?(DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(1))));
                                }
                            }
                            if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(3)) != null)
                            {
                                if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(3)) != "")
                                {
                                    end = new double?(DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(3))));
                                }
                            }
                            if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(14)) != null)
                            {
                                if (ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(14)) != "")
                                {
                                    step = new double?(DoubleHelper.parseFloat(ArrayExtensions.Get((System.Collections.Generic.List<string>)rangeMatch, ChartDataLoader.GetIntValue(14))));
                                }
                            }
                            // A matched range item always adds an element, even when all three
                            // parts are null.
                            ArrayExtensions.Push(elements, new IFilterElement[] { new RangeFilterElement(start, end, step) });
                        }
                    }
                    else
                    {
                        if (IsConditionCriterion(item))
                        {
                            conditionMatch = new PatternMatcher(TextResources.DecodeText("", 58656), "").exec(item);
                            if (conditionMatch != null)
                            {
                                string condition = ArrayExtensions.Get((System.Collections.Generic.List<string>)conditionMatch, ChartDataLoader.GetIntValue(1));
                                // An absent or empty condition capture adds nothing, as with index
                                // items.
                                if (condition != null)
                                {
                                    if (condition != "")
                                    {
                                        ArrayExtensions.Push(elements, new IFilterElement[] { new ConditionFilterElement(condition) });
                                    }
                                }
                            }
                        }
                        else
                        {
                            // An item that none of the three classifiers accepts rejects the
                            // entire spec.
                            return null;
                        }
                    }
                }
                // Advances by the full match length. For example, a 5-character match starting at
                // offset p means the next match must start at p + 5.
                position += ArrayExtensions.Get((System.Collections.Generic.List<string>)match, ChartDataLoader.GetIntValue(0)).Length;
            }
            // Text left after the last match means position falls short of text.Length, and the
            // spec is rejected.
            if (position != text.Length)
            {
                return null;
            }
            return elements;
        }

        /// <summary>
        /// A null or empty item skips the pattern and returns the fixed
        /// ChartDataLoader.GetIntValue(0) test instead.
        /// </summary>
        private bool IsIndexCriterion(string item)
        {
            if (item != null)
            {
                if (item != "")
                {
                    return new PatternMatcher(TextResources.DecodeText("", 59554), "").test(item);
                }
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Same null and empty handling as IsIndexCriterion, tested with the range pattern.
        /// </summary>
        private bool IsRangeCriterion(string item)
        {
            if (item != null)
            {
                if (item != "")
                {
                    return new PatternMatcher(TextResources.DecodeText("", 57558), "").test(item);
                }
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        /// <summary>
        /// Same null and empty handling as IsIndexCriterion, tested with the condition pattern.
        /// </summary>
        private bool IsConditionCriterion(string item)
        {
            if (item != null)
            {
                if (item != "")
                {
                    return new PatternMatcher(TextResources.DecodeText("", 60468), "").test(item);
                }
            }
            return ChartDataLoader.GetIntValue(0) != 0;
        }

        public FilterParser()
        {
        }

        public static readonly FilterParser _defaultBuilder = new FilterParser();
        /// <summary>
        /// 閉包クラス
        /// </summary>
        private sealed class FilterParseState
        {
            /// <summary>
            /// Texts stored in the order they were registered; the number in each placeholder
            /// indexes into this list.
            /// </summary>
            public System.Collections.Generic.List<string> Items;

            /// <summary>
            /// Null until _build caches LookupToken here while handling the first item.
            /// </summary>
            public System.Func<string, string, string> Replacer;

            public FilterParseState() 
            { 
            }

            /// <summary>
            /// A non-empty quoted group is stored unchanged; otherwise other is stored behind a
            /// resource prefix. The placeholder embeds the number derived from Push's return value,
            /// which LookupToken later parses back as the Items index.
            /// </summary>
            internal string RegisterToken(string matched, string quoted, string other)
            {
                if (quoted != null && quoted != "")
                {
                    return TextResources.DecodeText("", 58165) + (ArrayExtensions.Push(Items, new string[] { quoted }) - ChartDataLoader.GetIntValue(1)).ToString() + TextResources.DecodeText("", 60119);
                }
                return TextResources.DecodeText("", 58165) + (ArrayExtensions.Push(Items, new string[] { TextResources.DecodeText("", 60328) + other }) - ChartDataLoader.GetIntValue(1)).ToString() + TextResources.DecodeText("", 60119);
            }

            /// <summary>
            /// Parses the number captured from a placeholder and returns that Items entry. It
            /// therefore depends on placeholders keeping the numbers RegisterToken wrote.
            /// </summary>
            internal string LookupToken(string matched, string index)
            {
                return ArrayExtensions.Get(Items, DoubleHelper.parseFloat(index));
            }
        }
    }

    /// <summary>
    /// Indexで指定されるCriterion。
    /// </summary>
    internal class IndexFilterElement : IIndexCondition, IFilterElement
    {
        /// <summary>
        /// 添字
        /// </summary>    
        private double indexValue;

        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="index">添字。</param>
        public IndexFilterElement(double index)
        {
            // Written once here; the setter is private.
            _index = index;
        }

        /// <summary>
        /// 添字
        /// </summary>
        public double _index
        {
            get
            {
                return indexValue;
            }
            private set
            {
                indexValue = value;
            }
        }
    }

    /// <summary>
    /// 範囲Criterion。
    /// </summary>
    internal class RangeFilterElement : IRangeCondition, IFilterElement
    {
        /// <summary>
        /// スタート
        /// </summary>
        private double? startValue;

        /// <summary>
        /// エンド
        /// </summary>
        private double? endValue;

        /// <summary>
        /// ステップ
        /// </summary>
        private double? stepValue;


        /// <summary>
        /// 初期化する。
        /// </summary>
        /// <param name="start">スタート</param>
        /// <param name="end">エンド</param>
        /// <param name="step">ステップ</param>
        public RangeFilterElement(double? start, double? end, double? step)
        {
            // Any of the three may be null, meaning that part was absent or empty in the spec.
            _start = start;
            End = end;
            Step = step;
        }

        /// <summary>
        /// スタート
        /// </summary>
        public double? _start
        {
            get
            {
                return startValue;
            }
            private set
            {
                startValue = value;
            }
        }

        /// <summary>
        /// エンド
        /// </summary>
        public double? End
        {
            get
            {
                return endValue;
            }
            private set
            {
                endValue = value;
            }
        }

        /// <summary>
        /// ステップ
        /// </summary>
        public double? Step
        {
            get
            {
                return stepValue;
            }
            private set
            {
                stepValue = value;
            }
        }
    }
}
