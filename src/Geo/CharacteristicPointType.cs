namespace Quarovan.WTIStability.Data.Geo
{
    /// <summary>
    /// Describes different characteristic points on a dike. Used by
    /// the dike profile context menu to determine at which position
    /// it will add a new point. The values don't represent the
    /// Z-pos of that surface line in XZ space.
    /// </summary>
    /// <remarks>The enum enumerates values from left (outside) to right(inside)</remarks> 
    public enum CharacteristicPointType
    {
        /// <summary>
        /// Nor defined
        /// </summary>
        None = 0,
        /// <summary>
        /// x = 0 on X or Y axis
        /// </summary>
        SurfaceLevelOutside = 1,
        /// <summary>
        /// Toe of the dike at river side
        /// </summary>
        DikeToeAtRiver = 5,
        /// <summary>
        /// Top of the shoulder on the dike at river side
        /// </summary>
        // ReSharper disable once InconsistentNaming
        ShoulderTopOutside = 6,
        /// <summary>
        /// Base of the shoulder on the dike at river side
        /// </summary>
        // ReSharper disable once InconsistentNaming
        ShoulderBaseOutside = 7,
        /// <summary>
        /// Top of the dike at river side
        /// </summary>
        DikeTopAtRiver = 8,
        /// <summary>
        /// Zero point of the dike geometry
        /// </summary>
        DikeLine = 9,
        /// <summary>
        /// Traffic load at river side
        /// </summary>
        TrafficLoadOutside = 10,
        /// <summary>
        /// Traffic load at polder side
        /// </summary>
        TrafficLoadInside = 11,
        /// <summary>
        /// Top of the dike at polder side
        /// </summary>
        DikeTopAtPolder = 12,
        /// <summary>
        /// Base of the shoulder on the dike at polder side
        /// </summary>
        // ReSharper disable once InconsistentNaming
        ShoulderBaseInside = 13,
        /// <summary>
        /// Top of the shoulder on the dike at polder side
        /// </summary>
        // ReSharper disable once InconsistentNaming
        ShoulderTopInside = 14,
        /// <summary>
        /// Toe of the dike at polder side
        /// </summary>
        DikeToeAtPolder = 15,
        /// <summary>
        /// Toe of the ditch on the dike side
        /// </summary>
        DitchDikeSide = 16,
        /// <summary>
        /// Bottom ditch dike side
        /// </summary>
        BottomDitchDikeSide = 17,
        /// <summary>
        /// Bottom ditch polder side
        /// </summary>
        BottomDitchPolderSide = 18,
        /// <summary>
        /// Toe of the ditch on the polder side
        /// </summary>
        DitchPolderSide = 19,
        /// <summary>
        /// Surface level at the inside, the rightmost point.
        /// </summary>
        SurfaceLevelInside = 25,
    }
}
