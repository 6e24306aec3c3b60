/*
 * Query helpers over a surface line's characteristic points. One selects the points whose X must
 * rise in the order of their types; the other two test whether a type is annotated at all, and
 * whether that annotation also has a numeric X. The validator builds its ordering and dike shape
 * checks on these.
 */
using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability.Data.Standard;

namespace Quarovan.WTIStability.Data.Geo
{
    [XmlOldName("Quarovan.Geotechnics.SurfaceLine2Extensions")]
    public static class SurfaceLine2Extensions
    {
        public static IEnumerable<CharacteristicPoint> GetCharacteristicPointsRequiringAscendingX(
            this SurfaceLine2 line)
        {
            // Leaves out points with a NaN X and the None and traffic load types, which are exempt
            // from ordering. Sorting by the enum value gives the sequence whose X values must
            // ascend.
            return line.CharacteristicPoints
                .Where(p => !double.IsNaN(p.X)
                            && p.CharacteristicPointType != CharacteristicPointType.None
                            && p.CharacteristicPointType != CharacteristicPointType.TrafficLoadInside
                            && p.CharacteristicPointType != CharacteristicPointType.TrafficLoadOutside)
                .OrderBy(p => p.CharacteristicPointType);
        }

        public static bool HasAnnotation(this SurfaceLine2 line, CharacteristicPointType type)
        {
            return line.CharacteristicPoints.GetGeometryPoint(type) != null;
        }

        public static bool IsDefined(this SurfaceLine2 line, CharacteristicPointType characteristicPointType)
        {
            // A type can be annotated yet undefined when its point's X is NaN. HasAnnotation is
            // evaluated first, so the second lookup is only read when the first one found a point.
            return line.HasAnnotation(characteristicPointType) &&
                   !double.IsNaN(line.CharacteristicPoints.GetGeometryPoint(characteristicPointType).X);
        }
    }
}
