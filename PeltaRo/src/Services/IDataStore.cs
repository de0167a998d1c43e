/*
 * Generic asynchronous add, update, delete and lookup contract for items of type T, keyed by
 * string id, with an optional refresh flag.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace PeltaRo.Services
{
    public interface IDataStore<T>
    {
        Task<bool> AddItemAsync(T item);
        Task<bool> UpdateItemAsync(T item);
        Task<bool> DeleteItemAsync(string id);
        Task<T> GetItemAsync(string id);
        Task<IEnumerable<T>> GetItemsAsync(bool forceRefresh = false);
    }
}
