using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;




namespace HIDnLync
{
    #region HIDnLyncEventCollection Sort Hack for .NET 4.0
    /// <summary>
    /// A collection of event objects.
    /// </summary>
    public class HIDnLyncEventCollection : System.Collections.ObjectModel.ObservableCollection<HIDnLyncEvent>
    {
        /// <summary>
        /// Sorts the history items using the passed key and direction.
        /// </summary>
        /// <typeparam name="TKey">The type of the value to sort on.</typeparam>
        /// <param name="keySelector">The key selector used to retrieve the value from the item.</param>
        /// <param name="direction">The order to sort the items in.</param>
        public void Sort<TKey>(Func<HIDnLyncEvent, TKey> keySelector, ListSortDirection direction)
        {
            switch (direction)
            {
                case ListSortDirection.Ascending:
                    ApplySort(Items.OrderBy(keySelector));
                    break;
                case ListSortDirection.Descending:
                    ApplySort(Items.OrderByDescending(keySelector));
                    break;
            }
        }

        /// <summary>
        /// Sorts the history items using the passed key selector and comparer.
        /// </summary>
        /// <typeparam name="TKey">The type of the value to sort on.</typeparam>
        /// <param name="keySelector">The key selector used to retrieve the value from the item.</param>
        /// <param name="comparer">The comparer used to sort the items.</param>
        public void Sort<TKey>(Func<HIDnLyncEvent, TKey> keySelector, IComparer<TKey> comparer)
        {
            ApplySort(Items.OrderBy(keySelector, comparer));
        }

        /// <summary>
        /// Applies the sort to the items in the collection.
        /// </summary>
        /// <param name="sortedItems">The sorted items.</param>
        private void ApplySort(IEnumerable<HIDnLyncEvent> sortedItems)
        {
            var sortedItemsList = sortedItems.ToList();

            foreach (var item in sortedItemsList)
            {
                Move(IndexOf(item), sortedItemsList.IndexOf(item));
            }
        }
    }
    #endregion // HIDnLyncEventCollection Sort Hack for .NET 4.0
}
