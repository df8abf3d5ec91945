using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LabelCloud.WPFUI
{
    /// <summary>
    /// An observable list whose Add places each item by one key of its record (e.g. "FOrder"),
    /// ascending or descending; items of equal key keep the order they were added in.
    /// </summary>
    public class SortedCollection<T> : ObservableCollection<T> where T : ValueInfo
    {
        public void Add<TKey>(T item, string key, bool ascending)
        {
            var comparer = Comparer<TKey>.Default;
            var value = item.GetValue<TKey>(key);
            var index = 0;
            while (index < Count)
            {
                var order = comparer.Compare(value, this[index].GetValue<TKey>(key));
                if (ascending ? order < 0 : order > 0)
                    break;
                index++;
            }
            InsertItem(index, item);
        }
    }
}
