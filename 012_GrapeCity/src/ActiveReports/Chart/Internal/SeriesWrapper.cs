/*
 * Adapts an ISeriesData source so chart code can read it with bounds checks and aggregate over it.
 * Count and Offset read the source's LastIndex and FirstIndex, and the explicit interface members
 * pass them back out, so the wrapper can stand in wherever an ISeriesData is expected. Point
 * checks treat any index outside 0 to Count - 1 as null and treat null points as empty, and the
 * min/max and aggregate loops skip empty points. The Wrapped setter swaps null for
 * NullSeries.Instance, and the getter turns that placeholder back into null.
 */
using System;
using GrapeCity.ActiveReports.Chart.Core;
namespace ActiveReports.Chart.Internal
{
	internal sealed class SeriesWrapper : ISeriesData
	{
		private ISeriesData wrapped = NullSeries.Instance;

		public ISeriesData Wrapped
		{
			get
			{
                if (!wrapped.Equals(NullSeries.Instance))
                {
                    return wrapped;
                }
                return null;
			}
			set
			{
				wrapped = value ?? NullSeries.Instance;
			}
		}

		public double this[int index] => wrapped[index];

		public int Count => wrapped.LastIndex;

		public int Offset => wrapped.FirstIndex;

		public bool HasData => !wrapped.IsEmpty;

		int ISeriesData.FirstIndex => Offset;

		int ISeriesData.LastIndex => Count;

		bool ISeriesData.IsEmpty => wrapped.IsEmpty;

		public SeriesWrapper(ISeriesData data)
		{
			wrapped = data;
		}

        /// <summary>
        /// With no non-empty points, min stays at double.MaxValue and max at double.MinValue, so
        /// callers can detect that case by min being greater than max.
        /// </summary>
        public void GetMinMax(out double min, out double max)
        {
            max = double.MinValue;
            min = double.MaxValue;
            for (int index = Count - 1; index >= 0; index--)
            {
                if (!IsPointEmpty(index))
                {
                    double value = this[index];
                    if (value > max)
                    {
                        max = value;
                    }
                    if (value < min)
                    {
                        min = value;
                    }
                }
            }
        }

        public double Aggregate(AggregateFunc function)
		{
			return AggregateRange(function, 0, Count);
		}

        public double AggregateRange(AggregateFunc function, int start, int count)
        {
            // Default ignores the range and returns the point count.
            if (function == AggregateFunc.Default)
            {
                return Count;
            }
            // A negative start is clamped to 0, a count of -1 means up to the end, and the count
            // is capped at what remains. With Count 10, start 3 and count -1, the loops cover
            // indices 3 to 9; with start 8 and count 5, they cover 8 and 9.
            start = Math.Max(0, start);
            if (count == -1)
            {
                count = Count - start;
            }
            count = Math.Min(count, Count - start);
            switch (function)
            {
                case AggregateFunc.Max:
                    {
                        double result = double.MinValue;
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!IsPointEmpty(i + start))
                            {
                                result = Math.Max(result, this[i + start]);
                            }
                        }
                        return result;
                    }
                case AggregateFunc.Min:
                    {
                        double result = double.MaxValue;
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!IsPointEmpty(i + start))
                            {
                                result = Math.Min(result, this[i + start]);
                            }
                        }
                        return result;
                    }
                case AggregateFunc.Sum:
                    {
                        double result = 0.0;
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!IsPointEmpty(i + start))
                            {
                                result += this[i + start];
                            }
                        }
                        return result;
                    }
                // Negative values add nothing, so values 3, -2 and 4 give 7.
                case AggregateFunc.PosSum:
                    {
                        double result = 0.0;
                        for (int i = count - 1; i >= 0; i--)
                        {
                            if (!IsPointEmpty(i + start))
                            {
                                result += Math.Max(0.0, this[i + start]);
                            }
                        }
                        return result;
                    }
                default:
                    return 0.0;
            }
        }

		public bool IsPointNull(int index)
		{
			if (index < 0 || index >= Count)
			{
				return true;
			}
			return wrapped.IsPointNull(index);
		}

		/// <summary>
		/// The source is asked about emptiness only for points that are in range and not null.
		/// </summary>
		public bool IsPointEmpty(int index)
		{
			if (!IsPointNull(index))
			{
				return wrapped.IsPointEmpty(index);
			}
			return true;
		}
	}
}
