/*
 * Tags a point with a CharacteristicPointType and hands its coordinates to a separate
 * GeometryPoint it wraps, so X and Z read and written here belong to that wrapped point. A
 * CharacteristicPointSet sets itself as PointSet when the point is inserted. The set then uses the
 * type and the geometry point to keep its type lookup and its geometry in step.
 */
using Quarovan.WTIStability.Data.Standard;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    [XmlOldName(new[] { "Quarovan.Geotechnics.CharacteristicPoint" })]
    public class CharacteristicPoint : GeometryPoint
    {
        private CharacteristicPointType characteristicPointType;
        private GeometryPoint geometryPoint;

        // The base constructor sets X and Z to 0 through the overridden setters while no
        // GeometryPoint exists yet. The null checks in those setters absorb that.
        public CharacteristicPoint() {}

        public CharacteristicPoint(CharacteristicPointSet set, GeometryPoint point)
            : this()
        {
            PointSet = set;
            SetGeometryPoint(point);
        }

        public CharacteristicPointType CharacteristicPointType
        {
            get
            {
                return characteristicPointType;
            }
            set
            {
                characteristicPointType = value;
            }
        }

        public GeometryPoint GeometryPoint
        {
            get
            {
                return geometryPoint;
            }
            set
            {
                SetGeometryPoint(value);
            }
        }

        [XmlIgnore]
        public CharacteristicPointSet PointSet { get; set; }

        [XmlIgnore]
        [Translation("L")]
        public override double X
        {
            get
            {
                return GeometryPoint.X;
            }
            set
            {
                if (GeometryPoint != null)
                {
                    GeometryPoint.X = value;
                }
            }
        }

        [XmlIgnore]
        public override double Z
        {
            get
            {
                return GeometryPoint.Z;
            }
            set
            {
                if (GeometryPoint != null)
                {
                    GeometryPoint.Z = value;
                }
            }
        }

        public override string ToString()
        {
            // Looks up display text keyed by this type and the enum name, so the text follows the
            // point's role, not its coordinates.
            return LocalizationManager.GetTranslatedText(GetType(),
                CharacteristicPointType.ToString());
        }

        private void SetGeometryPoint(GeometryPoint point)
        {
            geometryPoint = point;
        }
    }
}
