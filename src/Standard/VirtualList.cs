using System.Collections;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    /// <summary>
    /// A list over an inner List&lt;T&gt; whose indexer, Add, Clear, Remove and Insert can be
    /// overridden.
    /// </summary>
    /// <typeparam name="T">The type of items the list contains.</typeparam>
    public class VirtualList<T> : IList<T>
    {
        private readonly List<T> items = new List<T>();

        /// <summary>
        /// Gets or sets the item at index.
        /// </summary>
        public virtual T this[int index]
        {
            get
            {
                return items[index];
            }
            set
            {
                items[index] = value;
            }
        }

        /// <summary>
        /// The number of items.
        /// </summary>
        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        /// <summary>
        /// Always false.
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Adds item at the end.
        /// </summary>
        public virtual void Add(T item)
        {
            items.Add(item);
        }

        /// <summary>
        /// Removes all items.
        /// </summary>
        public virtual void Clear()
        {
            items.Clear();
        }

        /// <summary>
        /// Removes the first occurrence of item; false when it is not in the list.
        /// </summary>
        public virtual bool Remove(T item)
        {
            return items.Remove(item);
        }

        /// <summary>
        /// Inserts item at index.
        /// </summary>
        public virtual void Insert(int index, T item)
        {
            items.Insert(index, item);
        }

        /// <summary>
        /// Removes the item at index.
        /// </summary>
        public void RemoveAt(int index)
        {
            items.RemoveAt(index);
        }

        /// <summary>
        /// True when item is in the list.
        /// </summary>
        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        /// <summary>
        /// The index of item, or -1.
        /// </summary>
        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        /// <summary>
        /// Copies the items into array from arrayIndex on.
        /// </summary>
        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// The items as a new array.
        /// </summary>
        public T[] ToArray()
        {
            return items.ToArray();
        }

        /// <summary>
        /// Enumerates the items.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
