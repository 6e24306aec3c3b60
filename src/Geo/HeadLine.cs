namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Head (piezometric) line of a waternet.
    /// </summary>
    public class HeadLine : GeometryPointString {}
}
