using System;
using System.Collections.ObjectModel;

namespace HeroesVLobby.Extensions;

public static class CollectionExtensions
{
    /// <summary>
    /// Inserts the item before the first item that the comparison puts after it, so a sorted list
    /// stays sorted and equal items keep their arrival order.
    /// </summary>
    public static void InsertSorted<T>(this ObservableCollection<T> collection, T item, Comparison<T> comparison)
    {
        var index = 0;
        while (index < collection.Count && comparison(collection[index], item) <= 0)
        {
            index++;
        }

        collection.Insert(index, item);
    }
}
