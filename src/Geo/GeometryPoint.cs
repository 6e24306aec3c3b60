/*
 * Represents a point by X and a vertical Z coordinate. Points can be compared by location within a
 * tolerance and ordered by X.
 */
using System;
using System.ComponentModel;
using Quarovan.WTIStability.Data.Standard;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    [TypeConverter(typeof(ExpandableObjectConverter))]
    [Serializable]
    public class GeometryPoint : GeometryObject, ICloneable,
                                 IComparable
    {
        /// <summary>
        /// Default tolerance used by LocationEquals.
        /// </summary>
        public const double Precision = 0.001;
        private object owner;

        public GeometryPoint()
            : this(0.0, 0.0) {}

        public GeometryPoint(GeometryPoint aPoint)
            : this(aPoint.X, aPoint.Z) {}

        /// <summary>
        /// Assigns through the virtual X and Z, so subclass setters run during construction.
        /// </summary>
        public GeometryPoint(double aX, double aZ)
        {
            X = aX;
            Z = aZ;
        }

        [Unit(UnitType.Length)]
        public virtual double X
        {
            get;
            set;
        }

        [Unit(UnitType.Depth)]
        public virtual double Z
        {
            get;
            set;
        }

        [XmlIgnore]
        public object Owner
        {
            get
            {
                return owner;
            }
            set
            {
                owner = value;
            }
        }

        public bool LocationEquals(GeometryPoint other)
        {
            return LocationEquals(other, Precision);
        }

        public bool LocationEquals(GeometryPoint other, double precision)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            // The same instance counts as equal without comparing. Otherwise both X and Z must
            // agree within precision.
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            return X.AlmostEquals(other.X, precision) &&
                   Z.AlmostEquals(other.Z, precision);
        }

        public override GeometryBounds GetGeometryBounds()
        {
            return new GeometryBounds(X, X, Z, Z);
        }

        public override string ToString()
        {
            // Three decimals each, e.g. X 1.5 and Z -2 print as (1.500;-2.000) under a culture
            // whose decimal separator is a period.
            return "(" + X.ToString("F3") + ";" + Z.ToString("F3") + ")";
        }

        public virtual object Clone()
        {
            // Copies only X and Z into a plain GeometryPoint; Name and Owner are not carried over.
            return new GeometryPoint(this);
        }

        public int CompareTo(object obj)
        {
            var other = obj as GeometryPoint;

            if (other != null)
            {
                // Orders by X only, so points with the same X compare as equal whatever their Z.
                // Anything that is not a GeometryPoint is compared by its ToString text.
                return X.CompareTo(other.X);
            }
            return ToString().CompareTo(obj.ToString());
        }
    }
}
