namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Interface to be implemented by objects in geometry.
    /// </summary>
    public interface IGeometryObject
    {
        /// <summary>
        /// Name of the geometry object.
        /// </summary>
        string Name { get; set; }
    }
}
