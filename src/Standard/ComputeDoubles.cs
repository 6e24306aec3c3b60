using System;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class ComputeDoubles
    {
        /// <summary>
        /// Heap-accuracy
        /// </summary>
        private const double cEpsilon = 0.001;

        #region Comparison

        /// <summary>
        /// Returns true if the one value is nearly equal to the other value.
        /// </summary>
        public static bool IsNearEqual(this double aValue1, double aValue2)
        {
            return IsNearEqual(aValue1, aValue2, cEpsilon);
        }

        /// <summary>
        /// Returns true if value 1 is greater than value 2.
        /// </summary>
        private static bool IsGreaterThan(this double aValue1, double aValue2)
        {
            // Greater only when ahead by more than 0.001; for example 1.0005 is not greater than
            // 1.0.
            if ((aValue1 - aValue2) > cEpsilon)
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Returns true if value 1 is greater than or equal to value 2.
        /// </summary>
        public static bool IsGreaterThanOrEqualTo(this double aValue1, double aValue2)
        {
            // Values down to 0.001 below still count as greater or equal, so 0.9995 >= 1.0 is
            // true.
            if ((aValue1 - aValue2) > -cEpsilon)
            {
                return (true);
            }
            return (false);
        }

        /// <summary>
        /// Returns true if value 1 is smaller than value 2.
        /// </summary>
        public static bool IsLessThan(this double aValue1, double aValue2)
        {
            // Less only when behind by at least 0.001, the inverse of the tolerant
            // greater-or-equal.
            return !IsGreaterThanOrEqualTo(aValue1, aValue2);
        }

        /// <summary>
        /// Returns true if value 1 is smaller than or equal to value 2.
        /// </summary>
        public static bool IsLessThanOrEqualTo(this double aValue1, double aValue2)
        {
            // Values up to 0.001 above still count as less or equal.
            return !IsGreaterThan(aValue1, aValue2);
        }

        /// <summary>
        /// Returns true if the one value is nearly equal to the other value.
        /// </summary>
        /// <param name="aValue1"></param>
        /// <param name="aValue2"></param>
        /// <param name="aTolerance"></param>
        private static bool IsNearEqual(this double aValue1, double aValue2, double aTolerance)
        {
            // The bound is strict: a difference of exactly the tolerance is not equal.
            if (Math.Abs(aValue1 - aValue2) < aTolerance)
            {
                return (true);
            }
            return (false);
        }

        #endregion Comparison

    }
}
