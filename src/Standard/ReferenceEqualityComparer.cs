using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quarovan.WTIStability.Data.Standard
{
    /// <summary>
    /// Comparison is by identity, and hashing follows the reference, not the value, so an object
    /// keeps its hash when its value changes.
    /// </summary>
    public class ReferenceEqualityComparer : EqualityComparer<object>
    {
        public override bool Equals(object x, object y)
        {
            return ReferenceEquals(x, y);
        }

        public override int GetHashCode(object obj)
        {
            if(obj == null)
                return 0;
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
