/*
 * Lists the three dilatancy choices, each tagged with an XmlOldName alias.
 */
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    public enum DilatancyType 
    {
        [XmlOldName("diPhi")]
        Phi = 1,

        [XmlOldName("diZero")]
        Zero = 2,

        [XmlOldName("diMinusPhi")]
        MinusPhi = 3,
    }
}
