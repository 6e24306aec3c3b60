/*
 * Checks how SurfaceLine2 keeps its characteristic points tied to its geometry. Each
 * AddCharacteristicPoint call adds a geometry point, and the point's types refer to that same
 * point object. The facts also show how annotations are moved or cleared, and how
 * Validator.Validate and line.Validate report dike-shape and X-order faults. The class is in the
 * LocalizationCollection test collection, so xUnit runs it one at a time with the other classes in
 * that collection.
 */
using System.Linq;
using Quarovan.WTIStability.Data.Geo;
using Quarovan.WTIStability.Data.Standard;
using Xunit;

namespace Quarovan.WTIStability.Data.Tests
{
    [Collection(LocalizationCollection.Name)]
    public class SurfaceLineTests
    {
        /// <summary>
        /// Builds a dike in ascending X with one type per point: flat at Z 0 from X 0 to 10, up to
        /// a crest at Z 5 from X 20 to 25, down to the polder toe at X 35, then flat to X 50.
        /// </summary>
        private static SurfaceLine2 CreateDike()
        {
            var line = new SurfaceLine2();
            line.AddCharacteristicPoint(0, 0, CharacteristicPointType.SurfaceLevelOutside);
            line.AddCharacteristicPoint(10, 0, CharacteristicPointType.DikeToeAtRiver);
            line.AddCharacteristicPoint(20, 5, CharacteristicPointType.DikeTopAtRiver);
            line.AddCharacteristicPoint(25, 5, CharacteristicPointType.DikeTopAtPolder);
            line.AddCharacteristicPoint(35, 0, CharacteristicPointType.DikeToeAtPolder);
            line.AddCharacteristicPoint(50, 0, CharacteristicPointType.SurfaceLevelInside);
            return line;
        }

        [Fact]
        public void SoundDikeHoldsItsPointsInItsGeometryAndValidatesClean()
        {
            SurfaceLine2 line = CreateDike();

            // A line that is never named reports this default name.
            Assert.Equal("Surface line", line.Name);
            // The Z values come back in the order the points were added, so each
            // AddCharacteristicPoint call added exactly one geometry point.
            Assert.Equal(new[] { 0.0, 0, 5, 5, 0, 0 }, line.Geometry.Points.Select(p => p.Z));
            GeometryBounds bounds = line.GetGeometryBounds();
            // The bounds span the outer points: X runs from 0 to 50, and Z from the toes at 0 to
            // the crest at 5.
            Assert.Equal(new[] { 0.0, 50, 0, 5 }, new[] { bounds.Left, bounds.Right, bounds.Bottom, bounds.Top });
            GeometryPoint top = line.Geometry.Points[2];
            // Assert.Same proves that the type refers to the stored point object itself, not to a
            // copy of it.
            Assert.Same(top, line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver));
            Assert.Equal(new[] { CharacteristicPointType.DikeTopAtRiver }, line.GetCharacteristicPoints(top));
            // A new point with the crest's coordinates has no types, because points are matched by
            // reference and not by value.
            Assert.Empty(line.GetCharacteristicPoints(new GeometryPoint(20, 5)));
            Assert.Empty(Validator.Validate(line));
        }

        [Fact]
        public void ATypeBelongsToOnePointAndAPointMayCarrySeveral()
        {
            var line = new SurfaceLine2();
            var crest = new GeometryPoint(20, 5);
            // One point can carry two types at once, and a point added without any type still
            // counts as geometry, which gives 2 points.
            line.AddCharacteristicPoint(crest, CharacteristicPointType.DikeTopAtRiver, CharacteristicPointType.DikeLine);
            line.AddCharacteristicPoint(30, 5);

            Assert.Equal(2, line.Geometry.Points.Count);
            Assert.Equal(new[] { CharacteristicPointType.DikeTopAtRiver, CharacteristicPointType.DikeLine },
                         line.GetCharacteristicPoints(crest));
            // None is never reported as a present annotation.
            Assert.False(line.HasAnnotation(CharacteristicPointType.None));

            // A type belongs to only one point. Annotating DikeTopAtRiver again moves it to the
            // point at X 30, and the crest keeps None in its place while DikeLine stays on the
            // crest.
            line.CharacteristicPoints.Annotate(2, CharacteristicPointType.DikeTopAtRiver);

            Assert.Equal(new[] { CharacteristicPointType.None, CharacteristicPointType.DikeLine },
                         line.GetCharacteristicPoints(crest));
            Assert.Equal(30, line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeTopAtRiver).X);

            // Once the point's X is NaN, the annotation is still present but the type no longer
            // counts as defined.
            line.CharacteristicPoints.GetGeometryPoint(CharacteristicPointType.DikeLine).X = double.NaN;
            Assert.True(line.HasAnnotation(CharacteristicPointType.DikeLine));
            Assert.False(line.IsDefined(CharacteristicPointType.DikeLine));

            // Annotating with None removes DikeTopAtRiver from the point at X 30.
            line.CharacteristicPoints.Annotate(2, CharacteristicPointType.None);
            Assert.False(line.HasAnnotation(CharacteristicPointType.DikeTopAtRiver));
        }

        [Fact]
        public void ToeAboveTopIsAnImproperDikeShape()
        {
            // The X values still ascend, and only the river toe at Z 6 lies above the top at Z 5,
            // so the shape check is the only one that fails.
            var line = new SurfaceLine2();
            line.AddCharacteristicPoint(0, 0, CharacteristicPointType.SurfaceLevelOutside);
            line.AddCharacteristicPoint(10, 6, CharacteristicPointType.DikeToeAtRiver);
            line.AddCharacteristicPoint(20, 5, CharacteristicPointType.DikeTopAtRiver);

            IValidationResult result = Assert.Single(Validator.Validate(line));

            Assert.Equal(ValidationResultType.Error, result.MessageType);
            Assert.Equal("Improper dike shape: a dike toe does not lie below its dike top.", result.Text);
        }

        [Fact]
        public void CharacteristicPointsOutOfTypeOrderAreNotAscending()
        {
            var line = new SurfaceLine2();
            // The geometry ascends in X (10, 20), but the river toe comes after the river top.
            // Only the characteristic-point order fails, and the result names the
            // CharacteristicPoints property.
            line.AddCharacteristicPoint(10, 5, CharacteristicPointType.DikeTopAtRiver);
            line.AddCharacteristicPoint(20, 0, CharacteristicPointType.DikeToeAtRiver);

            ValidationResult result = Assert.Single(line.Validate());

            Assert.Equal("The characteristic points are not in ascending X order.", result.Text);
            Assert.Equal("CharacteristicPoints", result.InvalidProperties[0]);
        }

        [Fact]
        public void SortPointsPutsTheGeometryInAscendingOrder()
        {
            var line = new SurfaceLine2();
            // The geometry runs X 0, 20, 10, but the types in their own order (toe at 10, top at
            // 20) still ascend. So only the geometry-order error is reported.
            line.AddCharacteristicPoint(0, 0, CharacteristicPointType.SurfaceLevelOutside);
            line.AddCharacteristicPoint(20, 5, CharacteristicPointType.DikeTopAtRiver);
            line.AddCharacteristicPoint(10, 0, CharacteristicPointType.DikeToeAtRiver);

            ValidationResult result = Assert.Single(line.Validate());
            Assert.Equal("The points of the surface line are not in ascending X order.", result.Text);

            // Sorting reorders the geometry, and the characteristic points then also list in X
            // order 0, 10, 20, which clears the error.
            line.SortPoints();

            Assert.Equal(new[] { 0.0, 10, 20 }, line.Geometry.Points.Select(p => p.X));
            Assert.Equal(new[] { 0.0, 10, 20 }, line.CharacteristicPoints.Select(p => p.X));
            Assert.Empty(line.Validate());
        }
    }
}
