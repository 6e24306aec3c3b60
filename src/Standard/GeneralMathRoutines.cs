/*
 * Linear interpolation: fraction 0 gives v0 and 1 gives v1, so 0.25 between 2 and 6 gives 3;
 * fractions outside 0 to 1 extrapolate.
 */
using System;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class GeneralMathRoutines
    {
        public static Double LinearInterpolate(Double v0, Double v1, Double fraction)
        {
            return (1 - fraction) * v0 + fraction * v1;
        }
    }
}
