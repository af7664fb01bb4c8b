/*
 * Fits a polynomial to sample points by least squares, using a Householder QR factorization.
 * Aproxima copies the points into 1-based arrays and builds the Vandermonde matrix with creaA. It
 * reduces that matrix to upper-triangular R one column at a time through norm, fact and
 * column_Modif, then rebuilds each reflector with ObtieneP and multiplies them into Q. Back
 * substitution then solves R x = Qᵀy, leaving the coefficients in x with the lowest power first.
 * ValorAprox reads x, so it is meaningful only after Aproxima; every array is a field reused
 * across calls, and index 0 is never used.
 */
using System;
namespace BRADERIA
{
    public class leastSquare 
    {
        /// <summary>
        /// These constants only size the arrays; Aproxima's parameters of the same names shadow
        /// them. Because indexing starts at 1, the puntos argument can be at most 29 and the grado
        /// argument at most 6, since x has 7 slots.
        /// </summary>
        private const int puntos = 30;
        private const int grado = 7;
        /// <summary>
        /// Av holds the sample x values and column 1 of b holds the y values; a is the Vandermonde
        /// matrix, which the factorization overwrites; v, sigma and beta hold each reflector's
        /// data, and pa and pb are scratch for building Q.
        /// </summary>
        double[] Av;
        double[,] a;
        double[,] q;
        double[,] qt;
        double[,] b;
        double[,] c;
        /// <summary>
        /// x[k] is the coefficient of the power k-1, valid for k from 1 to the grado passed to
        /// Aproxima; entries above that keep values from earlier calls.
        /// </summary>
        public double[] x;
        double[] sigma;
        double[] beta;
        double[,] ganma;
        double[,] v;
        double[,] r;
        double[,] rinv;
        double[,] pa;
        double[,] pb;
        public double a3;
        public double a2;
        public double a1;
        public double a0;
        public leastSquare()
        {
            Av = new double[puntos];
            a = new double[puntos, puntos];
            q = new double[puntos, puntos];
            qt = new double[puntos, puntos];
            b = new double[puntos, puntos];
            c = new double[puntos, puntos];

            x = new double[grado];
            sigma = new double[puntos];
            beta = new double[puntos];
            ganma = new double[puntos, puntos];
            v = new double[puntos, puntos];
            r = new double[puntos, puntos];
            rinv = new double[grado, grado];
            pa = new double[puntos, puntos];
            pb = new double[puntos, puntos];
        }

        /// <summary>
        /// grado is the number of coefficients, so 4 gives a cubic. At least grado distinct x
        /// values are needed, or a column below the diagonal becomes zero, beta is 0, and fact
        /// divides by it.
        /// </summary>
        public void Aproxima(double[] xVal, double[] yval, int puntos, int grado)
        {
            int i, a, b, c, e, al, l, f;
            double d;
            for (i = 1; i <= puntos; i++)
            {
                Av[i] = xVal[i - 1];
                this.b[i, 1] = yval[i - 1];
            }
            for (a = 1; a <= puntos; a++)
            {
                for (b = 1; b <= grado; b++)
                {
                    r[a, b] = 0;

                }
            }
            e = grado;
            al = puntos;
            // Each step j applies the reflector I - v vᵀ/beta to columns j..e, zeroing column j
            // below the diagonal, so the upper triangle of a ends up as R.
            creaA(grado, puntos, this.a, Av);
            for (i = 1; i <= e; i++)
            {
                norm(e, al, this.a, sigma, beta, v, i);
                for (c = i; c <= e; c++)
                {
                    fact(e, al, beta, ganma, v, this.a, i, c);
                    column_Modif(e, al, ganma, v, this.a, i, c);
                }

            }
            for (i = 1; i <= e; i++)
            {
                for (c = 1; c <= e; c++)
                {
                    if (c >= i)
                        r[i, c] = this.a[i, c];
                    else
                        r[i, c] = 0;
                }
            }

            d = r[1, 1];
            for (a = 2; a <= grado; a++)
            {
                d = d * r[a, a];
            }

            for (a = 1; a <= grado; a++)
            {
                for (b = 1; b <= grado; b++)
                {
                    if (a == b)
                        rinv[b, a] = 1 / r[b, a];
                    else
                        rinv[b, a] = -r[b, a] / d;

                }
            }

            // The factorization overwrote this.a, so it is rebuilt here.
            creaA(grado, puntos, this.a, Av);

            for (i = 1; i <= grado; i++)
            {
                if (i == 1)
                {
                    ObtieneP(puntos, i, v, beta, this.q);
                }
                else
                {
                    ObtieneP(puntos, i, v, beta, this.pa);
                    // matrizpormatriz writes its output while it is still reading its inputs, so q
                    // is copied to pb first; the accumulated product is H1·H2·…·Hj.
                    for (l = 1; l <= puntos; l++)
                    {
                        for (f = 1; f <= puntos; f++)
                        {
                            pb[f, l] = this.q[f, l];
                        }
                    }
                    matrizpormatriz(puntos, puntos, puntos, puntos, pb, pa, this.q);
                }
            }
            transpuesta(puntos, this.q, this.qt);
            creaA(grado, puntos, this.a, Av);
            // The other columns of b were never written and stay zero, so only column 1 of c,
            // which is Qᵀy, is used.
            matrizpormatriz(puntos, puntos, puntos, puntos, this.qt, this.b, this.c);

            // Back substitution on the top grado rows: x[a] = (c[a] - Σ r[a,b]x[b]) / r[a,a],
            // working upward from the last row.
            for (a = grado; a >= 1; a--)
            {
                x[a] = this.c[a, 1];
                for (b = grado; b >= a + 1; b--)
                {
                    x[a] = x[a] - r[a, b] * x[b];
                }
                x[a] = x[a] / r[a, a];
            }
        }

        /// <summary>
        /// Subtracts ganma times the reflector vector from rows j.. of column k, which completes
        /// applying H_j to that column.
        /// </summary>
        private void column_Modif(int xx, int yy, double[,] ganma, double[,] v, double[,] a, int j, int k)
        {
            int i;
            for (i = j; i <= yy; i++)
            {
                a[i, k] = a[i, k] - ganma[j, k] * v[j, i];
            }
        }
        /// <summary>
        /// Row i becomes 1, Av[i], Av[i]², and so on for x columns; for Av[i]=2 and x=4 it is 1, 2,
        /// 4, 8.
        /// </summary>
        private void creaA(int x, int y, double[,] a, double[] Av)
        {
            int j;
            int i;
            for (i = 1; i <= y; i++)
            {
                double k = 1;
                for (j = 1; j <= x; j++)
                {
                    a[i, j] = k;
                    k = k * Av[i];
                }
            }
        }
        /// <summary>
        /// ganma is vᵀa_k divided by beta, the scale factor used by column_Modif.
        /// </summary>
        private void fact(int xx, int yy, double[] beta, double[,] ganma, double[,] v, double[,] a, int j, int k)
        {
            int i;
            double s = 0;
            for (i = j; i <= yy; i++)
            {
                s = s + v[j, i] * a[i, k];
            }
            ganma[j, k] = s / beta[j];
        }
        /// <summary>
        /// The inner sum runs to xx2, and all calls pass the same n for every size, so this
        /// computes the n×n product c = a·b.
        /// </summary>
        private void matrizpormatriz(int xx, int yy, int xx2, int yy2, double[,] a, double[,] b, double[,] c)
        {
            int k, i, j;
            for (j = 1; j <= xx2; j++)
            {
                for (i = 1; i <= yy; i++)
                {
                    c[i, j] = 0;
                    for (k = 1; k <= xx2; k++)
                    {
                        c[i, j] = c[i, j] + a[i, k] * b[k, j];
                    }
                }
            }
        }
        /// <summary>
        /// This reads the field this.a, not the parameter A. For a column (3,4) from row j, s=5 and
        /// sigma=5, so beta=40 and v=(8,4); applying the reflector turns the column into (-5,0).
        /// </summary>
        private void norm(int xx, int yy, double[,] A, double[] sigma, double[] beta, double[,] v, int j)
        {
            int i;
            double s = 0;
            for (i = j; i <= yy; i++)
            {
                s = s + Math.Pow(this.a[i, j], 2);
            }
            s = Math.Sqrt(s);
            // Giving sigma the sign of the diagonal element avoids cancellation in sigma + a[j,j].
            if (this.a[j, j] == 0)
                sigma[j] = s;
            else
                sigma[j] = (Math.Abs(this.a[j, j]) / this.a[j, j]) * s;
            beta[j] = sigma[j] * (sigma[j] + this.a[j, j]);
            for (i = 1; i <= yy; i++)
            {
                if (i < j)
                    v[j, i] = 0;
                else
                    v[j, i] = this.a[i, j];
                if (i == j)
                    v[j, i] = v[j, i] + sigma[j];
            }

        }
        /// <summary>
        /// Writes the full lado×lado Householder matrix I - v_j v_jᵀ/beta_j, which is symmetric.
        /// </summary>
        private void ObtieneP(int lado, int j, double[,] v, double[] beta, double[,] p)
        {
            int i, k;
            for (i = 1; i <= lado; i++)
            {
                for (k = 1; k <= lado; k++)
                {
                    double g = 0;
                    if (i == k)
                        g = 1;
                    double h = v[j, k] * v[j, i];
                    p[k, i] = g - h / beta[j];
                }
            }
        }
        private void transpuesta(int lado, double[,] m, double[,] mt)
        {
            int i, j;
            for (i = 1; i <= lado; i++)
            {
                for (j = 1; j <= lado; j++)
                {
                    mt[i, j] = m[j, i];
                }
            }
        }
        /// <summary>
        /// Uses only x[1..4], so Aproxima must have been called with grado 4 for this to match the
        /// fit. It also stores those four coefficients in a0..a3.
        /// </summary>
        public double ValorAprox(double argumento)
        {
            a3 = this.x[4];
            a2 = this.x[3];
            a1 = this.x[2];
            a0 = this.x[1];
            return this.x[4] * Math.Pow(argumento, 3) + this.x[3] * Math.Pow(argumento, 2) + this.x[2] * argumento + this.x[1];
        }
    }
}
