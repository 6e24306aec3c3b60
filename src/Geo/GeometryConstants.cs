/*
 * Holds shared constants: the default left, right and bottom geometry limits, a coordinate
 * accuracy, and the volumic weight of water (9.81).
 */
namespace Quarovan.WTIStability.Data.Geo
{
    public static class GeometryConstants
    {
        public const double DefaultLeftLimitGeometry = 0;
        public const double DefaultRightLimitGeometry = 50;
        public const double DefaultBottomLimitGeometry = -10;
        public const double Accuracy = 0.001;

        public const double VolumicWeightOfWater = 9.81;
    }
}
