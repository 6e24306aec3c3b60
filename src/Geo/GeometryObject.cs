/*
 * Base for geometry items, giving each a name and a bounding box that defaults to none.
 */
using System;
using Quarovan.WTIStability.Data.Standard;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    [Serializable]
    public abstract class GeometryObject : IGeometryObject, IName
    {
        private string name = "";

        /// <summary>
        /// Sets the name directly.
        /// </summary>
        /// <param name="newName">The new name.</param>
        public virtual void SetName(string newName)
        {
            // Writes the field directly, bypassing any override of the Name setter.
            name = newName;
        }

        public virtual GeometryBounds GetGeometryBounds()
        {
            // Null means the object reports no extent; subclasses override this.
            return null;
        }

        /// <summary>
        /// Gets/sets the name.
        /// </summary>
        public virtual string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
