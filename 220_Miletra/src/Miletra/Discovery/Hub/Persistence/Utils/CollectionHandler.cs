using Miletra.Discovery.Model.Common;
using Microsoft.EntityFrameworkCore;

namespace Miletra.Discovery.Hub.Persistence.Utils;

public static class CollectionHandler
{
    public static void HandleLinkedItemsChanges<T>(IList<T> dbLinkedItems,
        IList<T> modifiedLinkedItems,
        DbContext? context = null)
        where T : class, IEntity
    {
        var entityComparer = new EntityEqualityComparer<T>();
        var itemsToRemove = dbLinkedItems.Except(modifiedLinkedItems, entityComparer).ToList();
        foreach (var itemToRemove in itemsToRemove)
        {
            dbLinkedItems.Remove(itemToRemove);
        }

        var itemsToAdd = modifiedLinkedItems.Except(dbLinkedItems, entityComparer).ToList();
        foreach (var itemToAdd in itemsToAdd)
        {
            context?.Attach(itemToAdd);
            dbLinkedItems.Add(itemToAdd);
        }
    }
}
