namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// One-dimensional soil profile, as supplied by an ISoilProfileProvider.
    /// </summary>
    public class SoilProfile1D {}
}
