/*
 * A list that calls an optional callback for each item placed in it through Add, Insert or the
 * indexer setter; Remove and Clear do not call it. Clear removes items one by one through Remove,
 * so any per-item removal handling in the base list still runs.
 */
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    /// <summary>
    /// This class is a <see cref="VirtualList&lt;T&gt;"/> that invokes a delegate
    /// if a <typeparamref name="T"/> is added or set.
    /// </summary>
    /// <typeparam name="T">The type of items the list contains.</typeparam>
    public class DelegatedList<T> : VirtualList<T> where T : class
    {
        private SingleArgumentDelegate<T> addMethod;

        public DelegatedList() { }

        public DelegatedList(SingleArgumentDelegate<T> addMethod)
        {
            AddMethod = addMethod;
        }

        #region Properties

        public SingleArgumentDelegate<T> AddMethod
        {
            // Write-only. Setting null turns notifications off, because InvokeAddMethod checks for
            // null.
            set { addMethod = value; }
        }

        #endregion

        #region Private

        private void InvokeAddMethod(T newItem)
        {
            if (addMethod != null)
            {
                addMethod(newItem);
            }
        }

        #endregion

        #region Overrides of VirtualList<T>

        public override T this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                base[index] = value;
                // The callback runs after the base store and receives the new value; the item it
                // replaced is not reported.
                InvokeAddMethod(value);
            }
        }

        public override void Add(T item)
        {
            base.Add(item);
            InvokeAddMethod(item);
        }

        public override void Clear()
        {
            var itemArray = ToArray();
            // Loops over a ToArray snapshot because Remove changes the list during iteration.
            foreach (var t in itemArray)
                Remove(t);
        }

        public override bool Remove(T item)
        {
            return base.Remove(item);
        }

        #endregion


        public override void Insert(int index, T item)
        {
            base.Insert(index, item);
            InvokeAddMethod(item);
        }
    }
}
