/*
 * IList extensions: an in-place sort that uses the list's own sort where one exists, and AddRange
 * for lists that lack it.
 */
using System;
using System.Collections.Generic;

namespace Quarovan.WTIStability.Data.Standard
{
    public static class ListExtensions
    {
        public static void Sort<T>(this IList<T> sortList)
        {
            // ISortableList and List<T> sort themselves. Any other IList is copied, sorted with
            // the default comparer, cleared and refilled through Add, so any hooks on Clear and
            // Add run too; a DelegatedList, for example, calls its callback again for every
            // re-added item.
            var sortableList = sortList as ISortableList;
            if (sortableList != null)
            {
                //avoid boxing;
                sortableList.Sort();
            }
            else if (sortList is List<T>)
            {
                ((List<T>) sortList).Sort();
            }
            else
            {
                var converterList = new List<T>();
                foreach (var item in sortList)
                {
                    converterList.Add(item);
                }
                converterList.Sort();
                sortList.Clear();
                foreach (var item in converterList)
                {
                    sortList.Add(item);
                }
            }
        }

        public static void AddRange<T>(this IList<T> theListToAddTo, IEnumerable<T> collection)
        {
            // Both arguments are checked before anything is added, so a null argument never leaves
            // the list partly filled.
            if (theListToAddTo == null)
            {
                throw new ArgumentNullException("theListToAddTo");
            }
            if (collection == null)
            {
                throw new ArgumentNullException("collection");
            }
            foreach (var item in collection)
            {
                theListToAddTo.Add(item);
            }
        }
    }
}
