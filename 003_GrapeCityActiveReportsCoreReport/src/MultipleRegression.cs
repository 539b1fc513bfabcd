/*
 * Computes regression coefficients by matrix algebra. X comes from the equation's matrixX and Y
 * from matrixY. The code forms X·Xᵀ, inverts it by Gauss-Jordan elimination, and returns the first
 * row of Y·Xᵀ·(X·Xᵀ)⁻¹. That is the least-squares solution in row form when each row of X holds
 * one term at every point. Multiply, TMatrix and Inv build new lists instead of altering their
 * inputs, and a non-square or singular product makes the fit return null.
 */
using System.Collections.Generic;

namespace GrapeCity.ActiveReports.Core.ReportItems.Chart.Legends
{
    internal class MultipleRegression<TEquation> : TrendModelBase<TEquation> where TEquation : ITrendlineEquation
    {
        public MultipleRegression(TEquation equation, List<double?> x, List<double?> y)
            : base(equation, x, y)
        {
        }

        protected override List<double> SolveCoefficients(List<double?> x, List<double?> y)
        {
            var xMatrix = FittedEquation.matrixX(x);
            var yMatrix = FittedEquation.matrixY(y);
            var xT = TMatrix(xMatrix);
            var inverse = Inv(Multiply(xMatrix, xT));
            // A null inverse means elimination found no usable pivot in some column, so no
            // coefficients can be produced.
            if (inverse == null)
            {
                return null;
            }
            return Multiply(yMatrix, Multiply(xT, inverse)).Get(0);
        }

        /// <summary>
        /// Row-by-column product sized m1.Count by m2[0].Count; for example, a 2×3 times a 3×1
        /// gives a 2×1. It returns null when m1's column count differs from m2's row count.
        /// </summary>
        private List<List<double>> Multiply(List<List<double>> m1, List<List<double>> m2)
        {
            if (m1[0].Count != m2.Count)
            {
                return null;
            }
            var m = new List<List<double>>().initialize(m1.Count);
            for (int i = 0;i < m1.Count;i++)
            {
                m.Set(i, new List<double>().initialize(m2[0].Count));
                for (int j = 0;j < m2[0].Count;j++)
                {
                    // Each cell starts at zero so the k loop can accumulate the dot product of row
                    // i of m1 and column j of m2.
                    m[i].Set(j, 0.0);
                    for (int k = 0;k < m1[0].Count;k++)
                    {
                        m[i].Set(j, m[i].Get(j) + m1[i].Get(k) * m2[k].Get(j));
                    }
                }
            }
            return m;
        }

        private List<List<double>> TMatrix(List<List<double>> m)
        {
            // Takes the column count from the first row's length, so an r×c matrix becomes c×r; a
            // null matrix gives null.
            return m?[0].Map((_, j) => m.Map(row => row[j]));
        }

        /// <summary>
        /// eliminatedM starts as a copy of m and mInverse as the identity, and every row operation
        /// is applied to both, so when eliminatedM reaches the identity, mInverse holds m⁻¹. For
        /// example, [[0,1],[1,0]] needs a row swap at k=0 and comes back as itself.
        /// </summary>
        private List<List<double>> Inv(List<List<double>> m)
        {
            if (m.Count != m[0].Count)
            {
                return null;
            }
            var n = m.Count;
            var mInverse = new List<List<double>>();
            var eliminatedM = new List<List<double>>();
            for (int s = 0;s < n;s++)
            {
                mInverse.Push(new[] { new List<double>() });
                eliminatedM.Push(new[] { new List<double>() });
                for (int t = 0;t < n;t++)
                {
                    if (s == t)
                    {
                        mInverse[s].Push(new double[] { 1.0 });
                    }
                    else
                    {
                        mInverse[s].Push(new double[1]);
                    }
                    eliminatedM[s].Push(new double[] { m.Get(s).Get(t) });
                }
            }
            for (int k = 0;k < n;k++)
            {
                var a = eliminatedM[k][k];
                // Only an exact zero pivot triggers a search below row k for a row with a nonzero
                // entry in column k to swap in.
                if (a == 0.0)
                {
                    for (int r = k + 1;r < n;r++)
                    {
                        if (eliminatedM[r][k] != 0.0)
                        {
                            for (int j = 0;j < n;j++)
                            {
                                //swap i-th and j-th rows in both matrices
                                a = eliminatedM[k][j];
                                eliminatedM[k][j] = eliminatedM[r][j];
                                eliminatedM[r][j] = a;
                                a = mInverse[k][j];
                                mInverse[k][j] = mInverse[r][j];
                                mInverse[r][j] = a;
                            }
                            break;
                        }
                    }
                    // Reread the pivot because the swap loop used a as scratch; if no row was
                    // swapped it is still zero and m is singular.
                    a = eliminatedM[k][k];
                    if (a == 0.0)
                    {
                        return null;
                    }
                }
                for (int j = 0;j < n;j++)
                {
                    //divide the i-th row by the number on the i-th place
                    eliminatedM[k][j] = eliminatedM[k][j] / a;
                    mInverse[k][j] = mInverse[k][j] / a;
                }
                for (int l = 0;l < n;l++)
                {
                    if (l != k)
                    {
                        // Capture the multiplier first, since column k of row l is overwritten
                        // when c reaches k.
                        a = eliminatedM[l][k];
                        for (int c = 0;c < n;c++)
                        {
                            //subtractw from all other rows multiples of the i-th row so that all other rows have zero on the i-th place
                            eliminatedM[l][c] = eliminatedM[l][c] - a * eliminatedM[k][c];
                            mInverse[l][c] = mInverse[l][c] - a * mInverse[k][c];
                        }
                    }
                }

            }
            return mInverse;
        }


    }
}
