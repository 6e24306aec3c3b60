using System.Diagnostics.CodeAnalysis;
using Quarovan.WTIStability.Data.Standard;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Quarovan.WTIStability.Data.Geo
{
    [XmlOldName("Quarovan.Geotechnics.SurfaceLine2")]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
    public class SurfaceLine2 : GeometryObject
    {
        private CharacteristicPointSet characteristicPoints;
        private GeometryPointString geometry;

        /// <summary>
        /// Creates SurfaceLine2 object.
        /// </summary>
        public SurfaceLine2()
        {
            // The geometry is created before the point set so the set can be given it right away,
            // through the CharacteristicPoints setter rule that ties the two together.
            geometry = new GeometryPointString();
            // GeometryMustContainPoint is set on the point set here, before any points are added.
            CharacteristicPoints = new CharacteristicPointSet()
            {GeometryMustContainPoint = true};
            LandwardDirection = LandwardDirection.PositiveX;
            Name = LocalizationManager.GetTranslatedText(this, "DefaultNameSurfaceLine2");
        }

        /// <summary>
        /// Geometry data.
        /// </summary>
        [XmlOldName("SurfaceLine")]
        public GeometryPointString Geometry
        {
            get
            {
                return geometry;
            }
            set
            {
                // The point set keeps its own reference to the geometry, so replacing the geometry
                // must also hand it to the point set, or the two would drift apart.
                geometry = value;
                CharacteristicPoints.Geometry = geometry;
            }
        }

        /// <summary>
        /// Characteristic point info.
        /// </summary>
        public CharacteristicPointSet CharacteristicPoints
        {
            get
            {
                return characteristicPoints;
            }
            set
            {
                characteristicPoints = value;
                // A point set assigned from outside is rebound to this line's geometry, replacing
                // whatever geometry it held before.
                characteristicPoints.Geometry = geometry;
            }
        }

        /// <summary>
        /// Direction of the land inwards the polder.
        /// </summary>
        public LandwardDirection LandwardDirection { get; set; }

        /// <summary>
        /// Adds the specified <paramref name="geometryPoint"/> as the indicated <paramref name="annotations"/> to the surface line.
        /// </summary>
        /// <param name="geometryPoint">The <see cref="GeometryPoint"/> to which the <paramref name="annotations"/> refer.</param>
        /// <param name="annotations">The <see cref="CharacteristicPointType"/> of the <paramref name="geometryPoint"/>.</param>
        public void AddCharacteristicPoint(GeometryPoint geometryPoint, params CharacteristicPointType[] annotations)
        {
            // With no annotations the point is still added once, as type None, so a plain profile
            // point can be registered.
            if (annotations == null || annotations.Length == 0)
            {
                CharacteristicPoints.Add(new CharacteristicPoint {GeometryPoint = geometryPoint, CharacteristicPointType = CharacteristicPointType.None});
            }
            else
            {
                // One point with several annotations gives one characteristic point entry per
                // annotation, all sharing the same GeometryPoint instance.
                foreach (var annotation in annotations)
                {
                    CharacteristicPoints.Add(new CharacteristicPoint {GeometryPoint = geometryPoint, CharacteristicPointType = annotation});
                }
            }
        }

        /// <summary>
        /// Adds a geometry point with a certain characteristic point type to the <see cref="SurfaceLine2"/> object.
        /// </summary>
        /// <param name="x">X-coordinate of the geometry point.</param>
        /// <param name="z">Z-coordinate of the geometry point.</param>
        /// <param name="annotations">The characteristic point type of this geometry point.</param>
        public void AddCharacteristicPoint(double x, double z, params CharacteristicPointType[] annotations)
        {
            var point = new GeometryPoint(x, z);
            AddCharacteristicPoint(point, annotations);
        }

        /// <summary>
        /// Gets the <see cref="CharacteristicPointType"/>s of the requested <paramref name="geometryPoint"/>
        /// </summary>
        /// <param name="geometryPoint">The <see cref="GeometryPoint"/> for which the <see cref="CharacteristicPointType"/>s should be retrieved.</param>
        /// <returns>The <see cref="CharacteristicPointType"/>s of the <paramref name="geometryPoint"/>.</returns>
        public IEnumerable<CharacteristicPointType> GetCharacteristicPoints(GeometryPoint geometryPoint)
        {
            // Matching is by reference, not by coordinates, so an equal but separate GeometryPoint
            // finds nothing.
            return CharacteristicPoints.Where(cp => ReferenceEquals(cp.GeometryPoint, geometryPoint))
                .Select(cp => cp.CharacteristicPointType);
        }

        /// <summary>
        /// Sorts the <see cref="CharacteristicPoint"/>s of this <see cref="SurfaceLine2"/> according to their <see cref="CharacteristicPointType"/>.
        /// </summary>
        public void SortPoints()
        {
            CharacteristicPoints.Sort();
        }

        /// <summary>
        /// The validate method (method with the ValidateAttribute custom attribute) will be extracted
        /// and validation will occur during <see cref="Validator"/> Validation
        /// </summary>
        [Validate]
        public ValidationResult[] Validate()
        {
            return new SurfaceLine2Validator().Validate(this).ToArray();
        }
 
        /// <summary>
        /// Gets the unique name of the <see cref="SurfaceLine2"/>
        /// </summary>
        /// <returns>The name of the <see cref="SurfaceLine2"/>.</returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Gets the <see cref="GeometryBounds"/> from the <see cref="Geometry"/>.
        /// </summary>
        /// <returns>The <see cref="GeometryBounds"/> as defined in the <see cref="Geometry"/> property.</returns>
        public override GeometryBounds GetGeometryBounds()
        {
            // Bounds come from the point set's geometry, which the setters keep equal to this
            // line's geometry; null means there are no bounds.
            if (CharacteristicPoints.Geometry != null)
            {
                return CharacteristicPoints.Geometry.GetGeometryBounds();
            }
            return null;
        }
    }
}
