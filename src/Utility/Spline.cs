namespace Utility
{
    /// <summary>
    /// A natural cubic spline through the points (x[i], y[i]), x rising.
    /// </summary>
    public static class Spline
    {
        /// <summary>
        /// Returns the spline's second derivative at each knot; both ends are 0.
        /// </summary>
        public static double[] initializeSpline(double[] x, double[] y)
        {
            int n = x.Length;
            double[] second = new double[n];
            double[] upper = new double[n];
            double[] rhs = new double[n];

            // Forward sweep of the tridiagonal system h[i-1] m[i-1] + 2(h[i-1] + h[i]) m[i] + h[i] m[i+1] = r[i].
            for (int i = 1; i < n - 1; i++)
            {
                double left = x[i] - x[i - 1];
                double right = x[i + 1] - x[i];
                double r = 6.0 * ((y[i + 1] - y[i]) / right - (y[i] - y[i - 1]) / left);
                double pivot = 2.0 * (left + right) - left * upper[i - 1];
                upper[i] = right / pivot;
                rhs[i] = (r - left * rhs[i - 1]) / pivot;
            }
            for (int i = n - 2; i > 0; i--)
                second[i] = rhs[i] - upper[i] * second[i + 1];
            return second;
        }

        /// <summary>
        /// Returns the spline's value at value; outside the knots the end piece goes on.
        /// </summary>
        public static double getNewSpline(double[] x, double[] y, double[] coefficients, double value)
        {
            int low = 0;
            int high = x.Length - 1;
            while (high - low > 1)
            {
                int middle = (low + high) / 2;
                if (x[middle] > value)
                    high = middle;
                else
                    low = middle;
            }

            double h = x[high] - x[low];
            double a = (x[high] - value) / h;
            double b = (value - x[low]) / h;
            return a * y[low] + b * y[high]
                + ((a * a * a - a) * coefficients[low] + (b * b * b - b) * coefficients[high]) * h * h / 6.0;
        }
    }
}
