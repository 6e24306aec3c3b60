/*
 * Lets an object expose a one-dimensional soil profile through a read-only property.
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public interface ISoilProfileProvider
    {
        SoilProfile1D SoilProfile { get; }
    }
}
