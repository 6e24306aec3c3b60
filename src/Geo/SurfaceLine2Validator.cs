/*
 * Checks a surface line against three rules and reports one error per broken rule: geometry X
 * values ascend, characteristic point X values ascend in type order, and on each dike side the toe
 * lies below the top. Validate chains three lazy iterators, so no check runs until the result is
 * enumerated. The ascending check can snap near-duplicate points onto their predecessor, so
 * enumerating the results may change the points being checked.
 */
using Quarovan.WTIStability.Data.Standard;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;

namespace Quarovan.WTIStability.Data.Geo
{
    public class SurfaceLine2Validator
    {
        public IEnumerable<ValidationResult> Validate(SurfaceLine2 surfaceline)
        {
            // Each check yields at most one result, so the sequence holds zero to three errors; an
            // empty sequence means the line passed.
            return ValidateGeometryPointsAreOrdered(surfaceline)
                .Concat(ValidateCharacteristicPointsAreOrdered(surfaceline))
                .Concat(ValidateDikeShape(surfaceline));
        }

        private IEnumerable<ValidationResult> ValidateGeometryPointsAreOrdered(SurfaceLine2 surfaceline)
        {
            if (!ArePointsAscending(surfaceline))
            {
                // The error carries the member name of Geometry, taken from the lambda, so a
                // consumer can link the message to that property; the text is looked up by key.
                yield return new ValidationResult(ValidationResultType.Error,
                                                  TranslateHelper.Translate(this, "SurfacePointsNotAscending"),
                                                  surfaceline,
                                                  StaticReflection.GetMemberName<SurfaceLine2>(surfaceline,
                                                                                               sl => sl.Geometry),
                                                  "");
            }
        }

        private IEnumerable<ValidationResult> ValidateCharacteristicPointsAreOrdered(
            SurfaceLine2 surfaceline)
        {
            if (!AreAllCharacteristicPointsXCoordinatesAscending(surfaceline))
            {
                yield return new ValidationResult(ValidationResultType.Error,
                                                  TranslateHelper.Translate(this, "ChartPointsNotAscending"),
                                                  surfaceline,
                                                  StaticReflection.GetMemberName<SurfaceLine2>(surfaceline,
                                                                                               sl =>
                                                                                               sl.CharacteristicPoints),
                                                  "");
            }
        }

        public static bool AreAllCharacteristicPointsXCoordinatesAscending(SurfaceLine2 line)
        {
            // ToArray materialises the filtered, type-ordered points so the pairwise check can
            // index them by position.
            var relevantCharacteristicPoints = line.GetCharacteristicPointsRequiringAscendingX().ToArray();

            return AreGeometryPointsXCoordinatesAscending(relevantCharacteristicPoints);
        }

        private IEnumerable<ValidationResult> ValidateDikeShape(SurfaceLine2 surfaceline)
        {
            if (!AreAllCharacteristicPointsInCorrectShape(surfaceline))
            {
                yield return new ValidationResult(ValidationResultType.Error,
                                                  TranslateHelper.Translate(this, "ImproperDikeShape"),
                                                  surfaceline);
            }
        }

        public static bool AreAllCharacteristicPointsInCorrectShape(SurfaceLine2 line)
        {
            // Starts true so that a side whose toe or top is missing or has a NaN X passes; only a
            // side with both points defined is compared.
            var areAllCharacteristicPointsInCorrectShape = true;

            if(line.IsDefined(CharacteristicPointType.DikeToeAtRiver) && line.IsDefined(CharacteristicPointType.DikeTopAtRiver))
            {
                // Toe Z must be strictly below top Z; for example, a toe at 1.0 and a top at 1.0
                // fail.
                areAllCharacteristicPointsInCorrectShape = line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtRiver).Z <
                 line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).Z;
            }

            if (line.IsDefined(CharacteristicPointType.DikeToeAtPolder) && line.IsDefined(CharacteristicPointType.DikeTopAtPolder))
            {
                // The && keeps a river-side failure from being overwritten by a passing polder
                // side.
                areAllCharacteristicPointsInCorrectShape = areAllCharacteristicPointsInCorrectShape &&
                    line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeToeAtPolder).Z <
                     line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtPolder).Z;
            }

            return areAllCharacteristicPointsInCorrectShape;
        }

        private bool ArePointsAscending(SurfaceLine2 line)
        {
            var points = line.Geometry.Points;

            return AreGeometryPointsXCoordinatesAscending(points);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Not required")]
        private static bool AreGeometryPointsXCoordinatesAscending(IList<GeometryPoint> points)
        {
            // Each point is compared with its predecessor, so a list of zero or one point counts
            // as ascending.
            for (var j = 1; j < points.Count; j++)
            {
                // A point that is not at least Accuracy to the right of its predecessor is either
                // a near-duplicate or out of order. If both X and Z lie within Accuracy of the
                // predecessor, it is merged onto it. A small X step with a larger Z difference
                // fails, and so does any X that goes back.
                if (points[j].X < points[j - 1].X + GeometryConstants.Accuracy)
                {
                    if (Math.Abs(points[j].X - points[j - 1].X) < GeometryConstants.Accuracy &&
                        Math.Abs(points[j].Z - points[j - 1].Z) < GeometryConstants.Accuracy)
                    {
                        // This writes into the passed points, so a validation pass also snaps
                        // near-duplicates together, and the next point is compared against the
                        // snapped value.
                        points[j].X = points[j - 1].X;
                        points[j].Z = points[j - 1].Z;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
