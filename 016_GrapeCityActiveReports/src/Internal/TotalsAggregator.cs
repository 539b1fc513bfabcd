using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrapeCity.ActiveReports.SectionReportModel;

namespace GrapeCity.ActiveReports.Internal
{
    /// <summary>
    /// Adds up the summary text boxes of a report as its records go by. Each text box with a summary type
    /// gets a <see cref="SummaryTotal"/> in the totals of its section; the binding layer adds each record's
    /// value to it (page totals and running grand totals in group headers are queued until their page is
    /// known), and the text box is given the result of its summary function when its section is formatted.
    /// </summary>
    internal sealed class TotalsAggregator : IDisposable
    {
        private readonly SectionReport _report;
        private readonly ReportProcess _process;

        public TotalsAggregator(SectionReport report, ReportProcess process)
        {
            _report = report;
            _process = process;
        }

        /// <summary>The totals in force for the current piece of the report.</summary>
        public List<SummaryTotal> Totals { get; } = new List<SummaryTotal>();

        /// <summary>Every total of the report, in the order they were made.</summary>
        public List<SummaryTotal> TotalsForGlobalStored { get; } = new List<SummaryTotal>();

        /// <summary>Makes the totals of the summary text boxes of every section.</summary>
        public void PrepareTotalsArray()
        {
            Clear();
            TotalsForGlobalStored.Clear();
            var sections = _report.Sections;
            for (int s = 0; s < sections.Count; s++)
            {
                var section = sections[s];
                section.m_totalsInfo = new ArrayList();
                section.m_bGlobalNeedsFixUp = false;
                foreach (ARControl control in section.Controls)
                {
                    var totals = new List<SummaryTotal>();
                    if (control is TextBox textBox && textBox.SummaryType != SummaryType.None)
                        totals.Add(new SummaryTotal(textBox, s, GroupIndexOf(textBox, section, s)));
                    else if (control is ReportInfo reportInfo)
                    {
                        // The pages of the report, or of the group its SummaryGroup names; a running one gives the page number in that group.
                        int group = HeaderIndexOf(reportInfo.SummaryGroup);
                        if (reportInfo.FormatString.Contains("{PageCount}"))
                            totals.Add(new SummaryTotal(reportInfo, s, group, SummaryRunning.None));
                        if (reportInfo.SummaryRunning != SummaryRunning.None && reportInfo.FormatString.Contains("{PageNumber}"))
                            totals.Add(new SummaryTotal(reportInfo, s, group, reportInfo.SummaryRunning));
                    }
                    foreach (var total in totals)
                    {
                        section.m_totalsInfo.Add(total);
                        Totals.Add(total);
                        TotalsForGlobalStored.Add(total);
                        section.m_bGlobalNeedsFixUp |= !KnownWhenFormatted(total.GetSMType(), section.Type);
                    }
                }
            }
        }

        // Whether a total's value is complete when its section is formatted: a grand total in the report footer,
        // a subtotal after its group's details, a page total in the page footer. Others (page counts among them)
        // are drawn once the report, group or page is done.
        private static bool KnownWhenFormatted(SummaryType type, Document.Section.SectionType sectionType)
        {
            switch (type)
            {
                case SummaryType.GrandTotal: return sectionType == Document.Section.SectionType.ReportFooter;
                case SummaryType.SubTotal: return sectionType == Document.Section.SectionType.GroupFooter || sectionType == Document.Section.SectionType.Detail;
                case SummaryType.PageTotal: return sectionType == Document.Section.SectionType.PageFooter;
                default: return false;
            }
        }

        // The group a subtotal is taken over: the header its SummaryGroup names, else the header of the
        // section it is in (its footer's header), counting from the outermost group; -1 for no group.
        private int GroupIndexOf(TextBox textBox, Section section, int sectionIndex)
        {
            var headers = _report.Sections.Cast<Section>().Where(x => x.Type == Document.Section.SectionType.GroupHeader).ToList();
            if (!string.IsNullOrEmpty(textBox.SummaryGroup))
                return HeaderIndexOf(textBox.SummaryGroup);
            if (textBox.SummaryType != SummaryType.SubTotal)
                return -1;
            if (section.Type == Document.Section.SectionType.GroupHeader)
                return headers.IndexOf(section);
            if (section.Type == Document.Section.SectionType.GroupFooter)
            {
                int footersAfter = _report.Sections.Cast<Section>().Skip(sectionIndex + 1).Count(x => x.Type == Document.Section.SectionType.GroupFooter);
                return headers.Count - 1 - footersAfter;
            }
            return headers.Count - 1;
        }

        // The index of the group header of that name, counting from the outermost group; -1 for none.
        private int HeaderIndexOf(string name)
            => string.IsNullOrEmpty(name) ? -1 : _report.Sections.Cast<Section>().Where(x => x.Type == Document.Section.SectionType.GroupHeader).ToList().FindIndex(h => h.Name == name);

        /// <summary>
        /// The items of the layout that its next output draws, in order. A repeated group header among them takes
        /// its own copy of the header's data, for its own page number.
        /// </summary>
        public List<Layout.PageLayout.LayoutItem> ItemsReadyForOutput(Layout.PageLayout layout)
        {
            var items = Enumerable.Range(0, layout.GetListCount()).Select(layout.GetItem).Where(i => i.m_bReadyForOutput).ToList();
            foreach (var item in items.Where(i => i.bRepeatPiece))
            {
                var live = item.pSection.BackupData();
                item.pSection.RestoreData(item.m_SectionData);
                item.m_SectionData = item.pSection.BackupData();
                item.pSection.RestoreData(live);
            }
            return items;
        }

        /// <summary>
        /// After the items are output: a group header's first piece starts its group's pages (the process's
        /// groupPageCounters), each item fixes up the running page counts up to it, and a group footer's last
        /// piece the page counts of its group.
        /// </summary>
        public void FixUpPageCounts(List<Layout.PageLayout.LayoutItem> output)
        {
            foreach (var item in output)
            {
                int group = item.pSection.m_groupIndex;
                if (item.m_sectType == Document.Section.SectionType.GroupHeader && !item.bRepeatPiece && item.m_splitStart <= 0)
                    _process.groupPageCounters[group] = _report.GetRunningPageNo();
                _process.FixupGroupPageCounts(item.m_instanceID, -1, true);
                if (item.m_sectType == Document.Section.SectionType.GroupFooter && item.m_bLastPiece)
                    _process.FixupGroupPageCounts(item.m_instanceID, group, false);
            }
        }

        /// <summary>Gives the summary text boxes of the section the results of their totals.</summary>
        public void ApplyLevel0TotalFields(int sectionIndex)
        {
            if (sectionIndex < 0 || sectionIndex >= _report.Sections.Count)
                return;
            var totals = _report.Sections[sectionIndex].m_totalsInfo;
            if (totals == null)
                return;
            foreach (SummaryTotal total in totals)
            {
                if (total.m_pField != null)
                    ((WatermarkImage)total.Control).SetDefaultBoundValue(total.Result());
            }
        }

        /// <summary>Gives the summary text boxes of the section the results of the totals of groups from the one given inwards.</summary>
        public void ApplyLevel0TotalFields(int sectionIndex, int groupIndex)
        {
            if (sectionIndex < 0 || sectionIndex >= _report.Sections.Count)
                return;
            var totals = _report.Sections[sectionIndex].m_totalsInfo;
            if (totals == null)
                return;
            foreach (SummaryTotal total in totals)
            {
                if (total.m_pField != null && (total.groupIndex >= groupIndex || total.groupIndex == -1))
                    ((WatermarkImage)total.Control).SetDefaultBoundValue(total.Result());
            }
        }

        /// <summary>Starts the page totals of a new page.</summary>
        public void ResetPageTotals()
        {
            foreach (var total in Totals.Where(t => t.GetSMType() == SummaryType.PageTotal))
                total.Reset();
        }

        /// <summary>Starts the subtotals of a group (and of the groups inside it) anew; those running over the whole report go on.</summary>
        public void ResetGroupTotals(int groupIndex)
        {
            foreach (var total in Totals.Where(t => t.GetSMType() == SummaryType.SubTotal && t.groupIndex >= groupIndex && t.GetSMRunning() != (int)SummaryRunning.All))
                total.Reset();
        }

        /// <summary>
        /// Adds the queued values of the first count records (those of the page ending) to the totals that queue;
        /// a page total keeps only these.
        /// </summary>
        public void UnQueuePageTotals(int count)
        {
            foreach (var total in Totals)
            {
                if (total.GetSMType() == SummaryType.PageTotal)
                    total.ResetFigures();
                total.UnQueue(count);
            }
        }

        public void SaveTotalsData(BinaryWriter writer, int sectionIndex)
        {
            var totals = _report.Sections[sectionIndex].m_totalsInfo;
            writer.Write(totals?.Count ?? 0);
            if (totals == null)
                return;
            foreach (SummaryTotal total in totals)
                total.Save(writer);
        }

        public void LoadTotalsData(BinaryReader reader, int sectionIndex)
        {
            int count = reader.ReadInt32();
            var totals = _report.Sections[sectionIndex].m_totalsInfo;
            for (int i = 0; i < count; i++)
                ((SummaryTotal)totals[i]).Load(reader);
        }

        public void Clear() => Totals.Clear();

        public void Dispose()
        {
            Totals.Clear();
            TotalsForGlobalStored.Clear();
        }

        /// <summary>
        /// The running figures of one summary text box: count, sum, sum of squares, minimum and maximum, for all
        /// values and for the distinct ones (keyed by the distinct field), and the queue of values waiting for
        /// their page.
        /// </summary>
        internal sealed class SummaryTotal
        {
            private readonly Queue<Tuple<double, string>> _queue = new Queue<Tuple<double, string>>();
            private readonly Dictionary<string, double> _distinct = new Dictionary<string, double>();

            public SummaryTotal(TextBox textBox, int sectionIndex, int groupIndex)
            {
                Control = textBox;
                m_pField = textBox;
                this.sectionIndex = sectionIndex;
                this.groupIndex = groupIndex;
                Reset();
            }

            /// <summary>
            /// The page count of a report info control ({PageCount}), known when the report or its group ends; a
            /// running one gives its page number ({PageNumber}) when its page is output.
            /// </summary>
            public SummaryTotal(ReportInfo reportInfo, int sectionIndex, int groupIndex, SummaryRunning running)
            {
                Control = reportInfo;
                m_reportInfo = reportInfo;
                this.sectionIndex = sectionIndex;
                this.groupIndex = groupIndex;
                _running = running;
                Reset();
            }

            private readonly SummaryRunning _running;

            public ARControl Control { get; }

            /// <summary>The text box whose data field and distinct field the total reads.</summary>
            public TextBox m_pField;

            public ReportInfo m_reportInfo;
            public int sectionIndex;
            public int groupIndex;
            public bool isDate;
            public double count;
            public double total;
            public double sqTotal;
            public double min;
            public double max;
            public double dcount;
            public double dtotal;
            public double dsqTotal;

            public SummaryType GetSMType() => m_pField?.SummaryType ?? SummaryType.PageCount;

            /// <summary>0 when the total starts anew with each group or page, else how far it runs on.</summary>
            public int GetSMRunning() => (int)(m_pField?.SummaryRunning ?? _running);

            /// <summary>Whether null values count as records; only for counts.</summary>
            public bool GetCountNullValues() => false;

            /// <summary>A count with no data field counts every record.</summary>
            public bool IsCountWithoutDataField()
                => m_pField != null && string.IsNullOrEmpty(m_pField.DataField) && (m_pField.SummaryFunc == SummaryFunc.Count || m_pField.SummaryFunc == SummaryFunc.DCount);

            public void Reset()
            {
                ResetFigures();
                _queue.Clear();
            }

            /// <summary>Forgets the values added; those queued stay.</summary>
            public void ResetFigures()
            {
                count = total = sqTotal = 0;
                dcount = dtotal = dsqTotal = 0;
                min = double.MaxValue;
                max = double.MinValue;
                _distinct.Clear();
            }

            public void AddNew(double value)
            {
                count++;
                total += value;
                sqTotal += value * value;
                min = Math.Min(min, value);
                max = Math.Max(max, value);
            }

            public void UndoAddNew(double value)
            {
                count--;
                total -= value;
                sqTotal -= value * value;
            }

            /// <summary>Adds a value for a distinct key: the distinct figures take each key's value once.</summary>
            public void DAddNew(double value, string key)
            {
                AddNew(value);
                if (_distinct.ContainsKey(key))
                    return;
                _distinct[key] = value;
                dcount++;
                dtotal += value;
                dsqTotal += value * value;
            }

            public void UndoDAddNew(double value, string key)
            {
                UndoAddNew(value);
                if (!_distinct.Remove(key))
                    return;
                dcount--;
                dtotal -= value;
                dsqTotal -= value * value;
            }

            public void QueueVal(double value) => _queue.Enqueue(Tuple.Create(value, (string)null));

            public void DQueueVal(double value, string key) => _queue.Enqueue(Tuple.Create(value, key));

            public void UndoQueueVal(double value) => UndoLast();

            public void UndoDQueueVal(double value, string key) => UndoLast();

            private void UndoLast()
            {
                var items = _queue.ToList();
                if (items.Count == 0)
                    return;
                items.RemoveAt(items.Count - 1);
                _queue.Clear();
                foreach (var item in items)
                    _queue.Enqueue(item);
            }

            /// <summary>Adds the first count queued values.</summary>
            public void UnQueue(int count)
            {
                for (int i = 0; i < count && _queue.Count > 0; i++)
                {
                    var item = _queue.Dequeue();
                    if (item.Item2 == null)
                        AddNew(item.Item1);
                    else
                        DAddNew(item.Item1, item.Item2);
                }
            }

            /// <summary>The value of the summary function over the values added (a date when the values were dates).</summary>
            public object Result()
            {
                double value;
                switch (m_pField.SummaryFunc)
                {
                    case SummaryFunc.Count: value = count; break;
                    case SummaryFunc.DCount: value = dcount; break;
                    case SummaryFunc.Avg: value = count == 0 ? 0 : total / count; break;
                    case SummaryFunc.DAvg: value = dcount == 0 ? 0 : dtotal / dcount; break;
                    case SummaryFunc.Min: value = count == 0 ? 0 : min; break;
                    case SummaryFunc.Max: value = count == 0 ? 0 : max; break;
                    case SummaryFunc.DSum: value = dtotal; break;
                    case SummaryFunc.Var: value = Variance(count, total, sqTotal, true); break;
                    case SummaryFunc.VarP: value = Variance(count, total, sqTotal, false); break;
                    case SummaryFunc.DVar: value = Variance(dcount, dtotal, dsqTotal, true); break;
                    case SummaryFunc.DVarP: value = Variance(dcount, dtotal, dsqTotal, false); break;
                    case SummaryFunc.StdDev: value = Math.Sqrt(Variance(count, total, sqTotal, true)); break;
                    case SummaryFunc.StdDevP: value = Math.Sqrt(Variance(count, total, sqTotal, false)); break;
                    case SummaryFunc.DStdDev: value = Math.Sqrt(Variance(dcount, dtotal, dsqTotal, true)); break;
                    case SummaryFunc.DStdDevP: value = Math.Sqrt(Variance(dcount, dtotal, dsqTotal, false)); break;
                    default: value = total; break;
                }
                if (isDate && (m_pField.SummaryFunc == SummaryFunc.Min || m_pField.SummaryFunc == SummaryFunc.Max))
                    return DateTime.FromOADate(value);
                return value;
            }

            // The variance of n values from their sum and sum of squares: of the sample (n - 1) or of the population.
            private static double Variance(double n, double sum, double sumOfSquares, bool sample)
            {
                double divisor = sample ? n - 1 : n;
                if (divisor <= 0)
                    return 0;
                return (sumOfSquares - sum * sum / n) / divisor;
            }

            public void Save(BinaryWriter writer)
            {
                foreach (var value in new[] { count, total, sqTotal, min, max, dcount, dtotal, dsqTotal })
                    writer.Write(value);
                writer.Write(isDate);
            }

            public void Load(BinaryReader reader)
            {
                count = reader.ReadDouble();
                total = reader.ReadDouble();
                sqTotal = reader.ReadDouble();
                min = reader.ReadDouble();
                max = reader.ReadDouble();
                dcount = reader.ReadDouble();
                dtotal = reader.ReadDouble();
                dsqTotal = reader.ReadDouble();
                isDate = reader.ReadBoolean();
            }
        }
    }
}
