using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Quarovan.WTIStability.Data.Standard
{
    /// <summary>
    /// Comparison is by identity. Hashing with the object's own hash code still agrees, since one
    /// reference always hashes alike.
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
            return obj.GetHashCode();
        }
    }
}
