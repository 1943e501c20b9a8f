using System.Collections.ObjectModel;

namespace Alterix.Common.PCL.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Raises a replace change for every item, so that bound views read each item again.
        /// </summary>
        public static void TriggerChangeOnAll<T>(this ObservableCollection<T> collection)
        {
            for (int i = 0; i < collection.Count; i++)
            {
                collection[i] = collection[i];
            }
        }
    }
}
