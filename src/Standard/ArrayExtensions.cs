using System;
using System.Diagnostics.CodeAnalysis;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// Executes the <paramref name="action"/> for each element in <paramref name="array"/>.
        /// </summary>
        /// <param name="array">The array to traverse.</param>
        /// <param name="action">The action that will be executed. The first argument is the array as provided to this function. 
        /// The second argument is the position of the element in the array.</param>
        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Not required")]
        public static void ForEach(this Array array, Action<Array, int[]> action)
        {
            // Any zero-length dimension gives no calls, since the walker would otherwise visit
            // index 0 once.
            if (array.LongLength == 0) return;
            var walker = new ArrayTraverse(array);
            do
            {
                // The same Position array is passed on each call and changed by Step, so the
                // action must copy it to keep it.
                action(array, walker.Position);
            } while (walker.Step());
        }
    }

    internal class ArrayTraverse
    {
        internal int[] Position;
        private readonly int[] maxLengths;

        internal ArrayTraverse(Array array)
        {
            maxLengths = new int[array.Rank];
            for (int i = 0; i < array.Rank; ++i)
            {
                // Upper bounds are held inclusive, one less than each length.
                maxLengths[i] = array.GetLength(i) - 1;
            }
            Position = new int[array.Rank];
        }

        internal bool Step()
        {
            // The first dimension changes fastest, like an odometer: after each increment all
            // lower dimensions go back to 0. For a 2x3 array the order is (0,0), (1,0), (0,1),
            // (1,1), (0,2), (1,2).
            for (int i = 0; i < Position.Length; ++i)
            {
                if (Position[i] < maxLengths[i])
                {
                    Position[i]++;
                    for (int j = 0; j < i; j++)
                    {
                        Position[j] = 0;
                    }
                    return true;
                }
            }
            return false;
        }
    }
}
