/*
 * Chooses automatic or hydrostatic water pressure interpolation; values start at 1, so 0 is no
 * named member.
 */
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    public enum WaterpressureInterpolationModel
    {
        Automatic = 1,
        Hydrostatic = 2,
    };
}
