/*
 * Keeps an ordered list of characteristic points over an optional GeometryPointString. When
 * GeometryMustContainPoint is on, it mirrors each insert, removal and clear into the geometry's
 * point list. Add, the indexer setter and the geometry sync all reach the list through Insert,
 * which claims the point, places its geometry point beside its neighbour, derives its height and
 * records its type. A type cache maps each non-None type to a geometry point, and UpdateTypeCache
 * resets the first other point holding that type to None. Setting Geometry or
 * GeometryMustContainPoint re-runs a full sync, so the order in which they are set changes the
 * result.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quarovan.WTIStability.Data.Standard;
using System.Xml.Serialization;

namespace Quarovan.WTIStability.Data.Geo
{
    [XmlOldName(new[] { "Quarovan.Geotechnics.CharacteristicPointSet" })]
    public class CharacteristicPointSet : IList<CharacteristicPoint>, IList
    {
        private readonly List<CharacteristicPoint> annotations;
        // Holds the geometry point last given each non-None type. None never enters because
        // UpdateTypeCache skips it.
        private readonly Dictionary<CharacteristicPointType, GeometryPoint> typeCache;
        private readonly object syncRoot = new object();
        private GeometryPointString geometry;
        // While false, inserts and removals leave Geometry.Points untouched.
        private bool geometryMustContainPoint;

        public CharacteristicPointSet()
        {
            typeCache = new Dictionary<CharacteristicPointType, GeometryPoint>();
            annotations = new List<CharacteristicPoint>();
            geometryMustContainPoint = false;
        }

        public GeometryPointString Geometry
        {
            get
            {
                return geometry;
            }
            set
            {
                geometry = value;
                // With GeometryMustContainPoint on, this discards all current points and their
                // types and rebuilds one None point per geometry point.
                FullSyncWithGeometry();
            }
        }

        public bool GeometryMustContainPoint
        {
            get
            {
                return geometryMustContainPoint;
            }
            set
            {
                geometryMustContainPoint = value;

                FullSyncWithGeometry();
            }
        }

        public GeometryPoint GetGeometryPoint(CharacteristicPointType characteristicPointType)
        {
            // Returns null for a type no point carries. None is never cached, so it always yields
            // null.
            if (!typeCache.ContainsKey(characteristicPointType))
            {
                return null;
            }
            return typeCache[characteristicPointType];
        }

        public void Sort()
        {

            // Geometry points are reordered only when they belong to this set. The annotations
            // then sort through GeometryPoint.CompareTo, which orders by the wrapped X alone.
            if (GeometryMustContainPoint && Geometry != null)
            {
                Geometry.SortPointsByXAscending();
                Geometry.Points.Sort();
            }

            annotations.Sort();
        }

        // index must address an existing point, or the list indexer throws
        // ArgumentOutOfRangeException.
        public void Annotate(int index, CharacteristicPointType characteristicPointType)
        {
            // Changing the type here can clear the same type on another point through
            // UpdateTypeCache. The old type leaves the cache, since this point no longer carries
            // it.
            typeCache.Remove(annotations[index].CharacteristicPointType);
            annotations[index].CharacteristicPointType = characteristicPointType;
            UpdateTypeCache(annotations[index]);
        }

        public object SyncRoot
        {
            get
            {
                return syncRoot;
            }
        }

        public bool IsSynchronized
        {
            get
            {
                // Reports unsynchronized, so code sharing the set across threads has to lock
                // SyncRoot itself.
                return false;
            }
        }

        public bool IsFixedSize
        {
            get
            {
                return false;
            }
        }      

        object IList.this[int index]
        {
            get
            {
                return this[index];
            }
            set
            {
                // The cast throws InvalidCastException for a value that is not a
                // CharacteristicPoint.
                this[index] = (CharacteristicPoint)value;
            }
        }

        #region IList<CharacteristicPoint> Members

        public int Count
        {
            get
            {
                return annotations.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public CharacteristicPoint this[int index]
        {
            get
            {
                return annotations[index]; 
            }
            set
            {
                // Replacing goes through RemoveAt and Insert, so the old point leaves the type
                // cache and geometry, and the new one is placed, measured and cached like any
                // insert.
                RemoveAt(index);
                Insert(index, value);
            }
        }

        public int Add(object value)
        {
            Add((CharacteristicPoint)value);
            // Add always appends, so the new item sits at Count - 1.
            return Count - 1;
        }

        public bool Contains(object value)
        {
            var characteristicPoint = value as CharacteristicPoint;
            // Values that are not points, including null, are reported absent instead of throwing.
            if (characteristicPoint == null)
            {
                return false;
            }
            return Contains(characteristicPoint);
        }

        public void CopyTo(System.Array array, int index)
        {
            // Only a CharacteristicPoint[] is accepted; other array types fail the cast.
            CopyTo((CharacteristicPoint[])array, index);
        }

        public int IndexOf(object value)
        {
            return IndexOf((CharacteristicPoint)value);
        }

        public void Insert(int index, object value)
        {
            Insert(index, (CharacteristicPoint)value);
        }

        public void Remove(object value)
        {
            Remove((CharacteristicPoint) value);
        }

        public bool Remove(CharacteristicPoint item)
        {
            bool removed = PerformCollectionRemove(annotations, item);
            if (removed)
            {
                typeCache.Remove(item.CharacteristicPointType);
                // The geometry point stays in Geometry while any remaining annotation refers to
                // that same instance. This way, two annotations sharing one geometry point do not
                // strip it from each other.
                if (GeometryMustContainPoint && Geometry != null && Geometry.Points.Contains(item.GeometryPoint)
                    && !annotations.Any(cp => ReferenceEquals(cp.GeometryPoint, item.GeometryPoint)))
                {
                    PerformCollectionRemove(Geometry.Points, item.GeometryPoint);
                }
            }
            return removed;
        }

        public void Add(CharacteristicPoint item)
        {
            // Appends through Insert, so added points get the same geometry, height and type
            // handling.
            Insert(Count, item);
        }

        public void Clear()
        {
            // Unlike Remove, clearing in must-contain mode also empties the geometry's CalcPoints.
            ClearCharacteristicPointSet();

            if (GeometryMustContainPoint && Geometry != null)
            {
                Geometry.Points.Clear();
                Geometry.CalcPoints.Clear();
            }
        }

        public bool Contains(CharacteristicPoint item)
        {
            return annotations.Contains(item);
        }

        public void CopyTo(CharacteristicPoint[] array, int arrayIndex)
        {
            annotations.CopyTo(array, arrayIndex);
        }

        public int IndexOf(CharacteristicPoint item)
        {
            return annotations.IndexOf(item);
        }

        public void Insert(int index, CharacteristicPoint item)
        {
            // Claims the item by pointing its PointSet at this set. It is not taken out of any
            // previous set.
            if (!ReferenceEquals(item.PointSet, this))
            {
                item.PointSet = this;
            }
            // Captured before the insert, because the point now at index is the neighbour the new
            // geometry point must precede. Example: with points A, B, C and an insert at 1, the
            // new geometry point goes just before B's point in Geometry.Points, or at the end if
            // B's point is not there. At index Count it is always appended.
            var geometryPointAtIndex = index < annotations.Count ? annotations[index].GeometryPoint : null;
            PerformListInsert(annotations, item, index);

            //make sure to add the characteristicpoint point to the point string in the participating series

            if (GeometryMustContainPoint && Geometry != null &&
                !Geometry.Points.Contains(item.GeometryPoint))
            {
                var i = Geometry.Points.Count;
                if (geometryPointAtIndex != null)
                {
                    for (var j=0; j < Geometry.Points.Count; j++)
                    {
                        if (ReferenceEquals(Geometry.Points[j], geometryPointAtIndex))
                        {
                            i = j;
                            break;
                        }
                    }
                }
                PerformListInsert(Geometry.Points, item.GeometryPoint, i);
            }

            // Height is derived after the geometry insert, so a point now in Geometry keeps its
            // own Z.
            UpdateCharacteristicPointHeight(item);

            // Type bookkeeping comes last, once the point is in annotations.
            UpdateTypeCache(item);
        }

        public void RemoveAt(int index)
        {
            // An invalid index throws ArgumentOutOfRangeException here, before anything is
            // changed.
            Remove(annotations[index]);
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<CharacteristicPoint> GetEnumerator()
        {
            return annotations.GetEnumerator();
        }

        #endregion

        #region private helper methods
        private static void PerformListInsert<T>(IList<T> list, T item, int index)
        {
            list.Insert(index, item);
        }

        /// <summary>
        /// Removes the item from the collection.
        /// </summary>
        /// <typeparam name="T">The type of item to remove.</typeparam>
        /// <param name="list">The list.</param>
        /// <param name="item">The item to remove.</param>
        /// <returns><c>true</c> if the item was removed; otherwise <c>false</c>.</returns>
        private static bool PerformCollectionRemove<T>(ICollection<T> list, T item)
        {
            return list.Remove(item);
        }

        private void UpdateCharacteristicPointHeight(CharacteristicPoint characteristicPoint)
        {
            // With no geometry there is nothing to read a height from, so Z becomes NaN.
            if (geometry == null)
            {
                characteristicPoint.Z = double.NaN;
                return;
            }
            // Points that are part of the geometry keep their stored Z. Only free points read a
            // height from the geometry at their X; for example, a free point at X = 12 takes the
            // geometry's Z at 12.
            if (!geometry.Points.Contains(characteristicPoint.GeometryPoint))
            {
                if (double.IsNaN(characteristicPoint.X))
                {
                    characteristicPoint.Z = double.NaN;
                    return;
                }
                characteristicPoint.Z = geometry.GetZAtUnsortedX(characteristicPoint.X);
            }
        }

        /// <summary>
        /// Updates this characteristic point set based on the contents of the geometry. 
        /// </summary>
        /// <remarks>
        /// This method is run after setting the geometry or changing whether the geometry must contain the points.
        /// </remarks>
        private void FullSyncWithGeometry()
        {

            if (GeometryMustContainPoint)
            {
                // In must-contain mode the set is rebuilt from scratch, losing every earlier type.
                ClearCharacteristicPointSet();

                if (geometry == null)
                {
                    return;
                }

                // Each Add finds its geometry point already present, so Geometry.Points is not
                // modified while it is being enumerated.
                foreach (var geometryPoint in geometry.Points)
                {
                    Add(new CharacteristicPoint
                    {
                        GeometryPoint = geometryPoint,
                        CharacteristicPointType = CharacteristicPointType.None
                    });
                }
            }
            else
            {
                // Iterates a copy because Remove changes annotations. Points whose geometry point
                // belongs to the geometry are dropped; the remaining free points get fresh
                // heights.
                foreach (var characteristicPoint in annotations.ToArray())
                {
                    if (geometry != null &&
                        geometry.Points.Contains(characteristicPoint.GeometryPoint))
                    {
                        Remove(characteristicPoint);
                    }
                    else
                    {
                        UpdateCharacteristicPointHeight(characteristicPoint);
                    }
                }
            }
        }

        private void ClearCharacteristicPointSet()
        {
            // Resets only this set's own state and leaves the geometry as it is.
            ClearAnnotations();
            typeCache.Clear();
        }

        private void ClearAnnotations()
        {
            annotations.Clear();
        }

        private void UpdateTypeCache(CharacteristicPoint item)
        {
            // None marks a point without a role and is never cached or deduplicated.
            if (item.CharacteristicPointType != CharacteristicPointType.None)
            {
                //Reset other annotation of the same type
                CharacteristicPoint candidate = annotations.FirstOrDefault(
                    cp => (cp.CharacteristicPointType == item.CharacteristicPointType) &&
                          !ReferenceEquals(cp.GeometryPoint, item.GeometryPoint));
                // Points sharing the item's geometry point are excluded, so the item itself is not
                // reset. Only the first other holder of the type is cleared.
                if (candidate != null)
                {
                    candidate.CharacteristicPointType = CharacteristicPointType.None;
                }
                typeCache[item.CharacteristicPointType] = item.GeometryPoint;
            }
        }

        #endregion
    }
}
